// The tablet controller (UDP 21567 and TCP 21569 on 127.0.0.1, the test plays the tablet) and the RFID card reader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each socket test builds the controller through WithController, plays the tablet over loopback
/// and checks replies, game events and commands. The card reader test needs no sockets or
/// controller.
/// </summary>
public class ControllerTests
{
	/// <summary>
	/// Tablet appends this twice after the real datagrams. Counting the pongs that come back tells
	/// it when every earlier reply has arrived.
	/// </summary>
	const string Ping = "{\"type\":\"ping\"}";

	// The prefab as the editor holds it: hub, servers and adapter on the root, touchables and the status icon below.
	// A loader in the scene instantiates it; the test quits the application at its end, which closes the sockets.
	static void WithController(Action<GameObject, UdpClient> test)
	{
		Host.Load(() =>
		{
			GameObject prefab = World.Object("mp429 Nukontroller");
			Nukontroller nukontroller = prefab.AddComponent<Nukontroller>();
			nukontroller.uid = "mp429";
			nukontroller.orientation = Orientation.horiz;
			// Maps the walk button onto the name Fire1, which the press test reads back through
			// GetButton.
			nukontroller.aliases = new[] { new Alias { name = "walk", alias = "Fire1" } };
			nukontroller.activeConnectionStatusIcon = World.Object("status", prefab).AddComponent<GUITexture>();
			foreach (string script in new[] { "MessageHub", "UdpServer", "TcpServer", "MediaServer", "MP429Adapter" }) prefab.AddComponent(script);
			// Five buttons plus the joystick give the six touchables that the layout test expects,
			// sorted by uid.
			foreach (string name in new[] { "walk", "look", "probe", "action", "cancel" })
			{
				Button button = World.Object(name, prefab).AddComponent<Button>();
				button.uid = button.buttonName = name;
				button.upTextureId = button.downTextureId = Host.Texture(name);
			}
			Joystick joystick = World.Object("joystick", prefab).AddComponent<Joystick>();
			joystick.uid = "joystick";
			joystick.horizontalAxisName = "Horizontal";
			joystick.verticalAxisName = "Vertical";
			joystick.textureId = Host.Texture("knob");
			// Registered under the Resources path, so the loader can find the prefab without a
			// file on disk.
			Host.Register("Nukontroller/mp429 Nukontroller", prefab);
			World.Object("Nukontroller Loader").AddComponent<NukontrollerLoader>();
		});
		// Looked up outside the builder, after the load, so the finally block can send
		// OnApplicationQuit to it even when an assertion fails.
		GameObject controller = GameObject.Find("mp429 Nukontroller");
		try
		{
			// One frame runs before the tablet sends anything.
			Host.Step();
			// Port 0 lets the system pick a free local port. The 2000 ms receive timeout keeps a
			// lost reply from blocking forever.
			using (UdpClient tablet = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				tablet.Client.ReceiveTimeout = 2000;
				// A connected UDP socket needs no address in Send and only takes datagrams from
				// the controller's port.
				tablet.Connect(IPAddress.Loopback, 21567);
				test(controller, tablet);
			}
		}
		finally { Host.Send(controller, "OnApplicationQuit"); }
	}

	// Sends the datagrams and two pings, stepping frames: the hub answers in its Update, in order, so every reply is in by the last pong.
	static List<Hashtable> Tablet(UdpClient tablet, params string[] datagrams)
	{
		// A whoshere is also answered with a pong, so each one raises the count. For example,
		// whoshere plus three other datagrams gives 1 + 2 = 3 pongs to wait for.
		int pongs = datagrams.Count(d => d.Contains("whoshere")) + 2;
		foreach (string datagram in datagrams.Concat(new[] { Ping, Ping }))
			tablet.Send(Encoding.ASCII.GetBytes(datagram), datagram.Length);
		List<Hashtable> replies = new List<Hashtable>();
		IPEndPoint from = null;
		// Each check polls for 20 ms (Poll takes microseconds) and drains every queued datagram.
		// After 100 checks without enough pongs, the assertion fails.
		Assert.True(Host.RunUntil(() =>
		{
			if (tablet.Client.Poll(20000, SelectMode.SelectRead))
				while (tablet.Available > 0) replies.Add((Hashtable)JSON.JsonDecode(Encoding.UTF8.GetString(tablet.Receive(ref from))));
			// The count must match exactly; an extra pong would keep the loop running until its
			// limit.
			return replies.Count(r => (string)r["type"] == "pong") == pongs;
		}, 100));
		return replies;
	}

	/// <summary>
	/// The pressed flag goes out as the JSON strings "true" or "false", not as booleans.
	/// </summary>
	static string Press(string uid, bool pressed)
	{
		return "{\"type\":\"status\",\"status\":[{\"uid\":\"" + uid + "\",\"pressed\":\"" + (pressed ? "true" : "false") + "\"}]}";
	}

	[Fact]
	public void TabletDiscoversConnectsGetsTheLayoutAndTimesOut()
	{
		World.Reset();
		List<string> heard = new List<string>();
		// The listeners are added before the controller exists, so the connect event raised during
		// the handshake is heard.
		Messenger<Nukontroller>.AddListener(NukontrollerEventType.NUKONTROLLER_CONNECTED, n => heard.Add("connected"));
		Messenger<Nukontroller>.AddListener(NukontrollerEventType.NUKONTROLLER_DISCONNECTED, n => heard.Add("disconnected"));
		WithController((controller, tablet) =>
		{
			List<Hashtable> replies = Tablet(tablet, "{\"type\":\"whoshere\"}", "{\"type\":\"con_req\"}", "{\"type\":\"kon_req\"}", "{\"type\":\"rdy\"}");

			// Replies follow datagram order: whoshere gives pong, con_req gives con_ack, kon_req
			// gives kon_def, rdy gives nothing, then the two pings give pongs.
			Assert.Equal(new[] { "pong", "con_ack", "kon_def", "pong", "pong" }, replies.Select(r => (string)r["type"]));
			Assert.Equal("0", replies[1]["slot"]);
			Assert.Equal("21569", replies[1]["mediaPort"]);
			// The layout travels as a JSON string inside the def field, so it is decoded a second
			// time.
			Hashtable layout = (Hashtable)JSON.JsonDecode((string)replies[1]["def"]);
			Assert.Equal("mp429", layout["uid"]);
			Assert.Equal(new[] { "action", "cancel", "joystick", "look", "probe", "walk" },
				((ArrayList)layout["touchables"]).Cast<Hashtable>().Select(t => (string)t["uid"]).OrderBy(u => u));
			Assert.Equal(replies[1]["def"], replies[2]["def"]);
			Assert.Equal(new[] { "connected" }, heard);
			// With no traffic, 4.9 s keeps the connection, but a further 0.2 s (5.1 s in all)
			// raises the disconnect.
			Host.Run(4.9f);
			Assert.Equal(new[] { "connected" }, heard);
			Host.Run(0.2f);
			Assert.Equal(new[] { "connected", "disconnected" }, heard);
		});
	}

	[Fact]
	public void PressesBecomeGameEventsAndLayerCommandsGoOutOnTheNextPing()
	{
		World.Reset();
		List<string> heard = World.Listen("MainGuiWalkClicked", "PulleyGameLift");
		WithController((controller, tablet) =>
		{
			// The handshake comes first, so the press arrives from a connected, ready tablet.
			Tablet(tablet, "{\"type\":\"con_req\"}", "{\"type\":\"rdy\"}");
			Tablet(tablet, Press("walk", true));
			// Two frames pass before the Fire1 alias is read.
			Host.Step();
			Host.Step();
			Assert.True(controller.GetComponent<Nukontroller>().GetButton("Fire1"));
			// The action press is heard as PulleyGameLift only after this start.
			Messenger<string>.Invoke("MINI_GAME_START", "MINI_GAME_ID_PULLEY");
			// Only cmd replies are kept; they go out with the pings, so they are all in by the
			// last pong.
			List<Hashtable> commands = Tablet(tablet, Press("action", true), Press("action", false)).Where(r => (string)r["type"] == "cmd").ToList();
			Host.Step();
			Host.Step();

			Assert.Equal(new[] { "MainGuiWalkClicked", "PulleyGameLift" }, heard);
			// JSON numbers decode as double, so the mode is compared as a double.
			Assert.Contains(commands, c => (string)c["cmd"] == "modeChg" && (double)c["mode"] == 1);
			Assert.Contains(commands, c => (string)c["cmd"] == "setVis" && (string)c["uid"] == "pulley layer" && (bool)c["visibility"]);
		});
	}

	[Fact]
	public void ImageRequestIsAnsweredWithThePngAsOneBase64Line()
	{
		World.Reset();
		WithController((controller, tablet) =>
		{
			using (TcpClient client = new TcpClient())
			{
				client.ReceiveTimeout = 2000;
				client.Connect(IPAddress.Loopback, 21569);
				// The request has no line end, and the answer is read as one line.
				byte[] request = Encoding.ASCII.GetBytes("{\"uid\":\"redcross\"}");
				client.GetStream().Write(request, 0, request.Length);
				StreamReader reader = new StreamReader(client.GetStream());
				string line = reader.ReadLine();

				Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Nukontroller", "redcross.png")), Convert.FromBase64String(line));
				// The tablet hangs up: the server closes its end too.
				client.Client.Shutdown(SocketShutdown.Send);
				// -1 means end of stream: the server closed after the tablet's half-close.
				Assert.Equal(-1, reader.Read());
			}
		});
	}

	[Fact]
	public void SwipedCardIsLookedUpInTheCardTable()
	{
		World.Reset();
		List<string> heard = World.Listen("RfidCardSwiped", "RfidCardUnknown");
		Host.Load(() => World.Object("RFID Reader").AddComponent<RfidReader>());
		// Each card id ends in a newline. Input.Clear empties inputString at frame end, so each
		// Step sees one card.
		Host.InputString("CARD120002\n");
		Host.Step();
		Host.InputString("CARD999999\n");
		Host.Step();

		// A known card reports a name with its id; an unknown one reports only the id.
		Assert.Equal(new[] { "RfidCardSwiped Lyria CARD120002", "RfidCardUnknown CARD999999" }, heard);
	}
}
