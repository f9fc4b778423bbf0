// The HUD (MainGui, AudioManager), the page bridge, the quality menu, the idle reminders, the scene flow and the small behaviours.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests build scenes with Host.Load, drive them with clicks, messages and stepped frames, and then
/// check heard events, page calls and object state.
/// </summary>
public class HudTests
{
	/// <summary>
	/// With the stub's screen height of 768, this evaluates to 719.
	/// </summary>
	const float ROW_Y = 768 - 89 + 40; // the HUD's row at the bottom left: walk at x 0, look at 99, OSIT at 198

	/// <summary>
	/// Used both as a Load builder and as a LevelLoading handler, so each scene gets its own HUD.
	/// </summary>
	static void Hud()
	{
		MainGui gui = World.Object("Main GUI").AddComponent<MainGui>();
		// The inspector gives every style its own object.
		foreach (FieldInfo f in typeof(MainGui).GetFields())
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(gui, new GUIStyle());
		// AudioManager sits beside MainGui; the first test reads AudioListener.volume after OSIT
		// and after look.
		gui.gameObject.AddComponent<AudioManager>();
	}

	/// <summary>
	/// Each click is followed by one frame, the frame in which the GUI sees it.
	/// </summary>
	static void Click(float x, float y)
	{
		Host.Click(x, y);
		Host.Step();
	}

	/// <summary>
	/// Compared to two decimal places per axis, since positions come from float math.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}

	[Fact]
	public void HudClicksSwitchWalkAndLookAndOsitShowsTheViewer()
	{
		World.Reset();
		List<string> heard = World.Listen("MainGuiWalkClicked", "MainGuiLookClicked", "MainGuiOsitClicked");
		// The page object id given here appears inside the callFlashFunction call that World.Calls
		// records.
		ExternalInterface.Initialize("flash_content");
		Host.Load(Hud);
		Host.Step();
		Click(10, ROW_Y);	// walking already: walk does nothing
		Click(110, ROW_Y);
		Click(10, ROW_Y);
		// OSIT mutes audio (volume 0 is checked next) and makes the page calls that hide the
		// player and show the viewer.
		Click(210, ROW_Y);
		Assert.Equal(0, AudioListener.volume);
		Messenger.Invoke("MainGuiDisableButtons");
		Click(210, ROW_Y);	// disabled: OSIT does nothing
		Messenger.Invoke("MainGuiEnableButtons");
		Click(110, ROW_Y);

		// Walk while already walking and OSIT while disabled add nothing, so six clicks give four
		// events.
		Assert.Equal(new[] { "MainGuiLookClicked", "MainGuiWalkClicked", "MainGuiOsitClicked", "MainGuiLookClicked" }, heard);
		Assert.Equal(new[] { "$.u3dobject.callFlashFunction(flash_content,updateMapWaypoints(-1,-1,-1,-1,-1))", "$.u3dobject.hide(div_unity)", "showSWF()" }, World.Calls);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void PageEventsReachTheGameOnceInEachScene()
	{
		World.Reset();
		List<string> heard = World.Listen("MainGuiLookClicked", "MainGuiWalkClicked");
		Messenger<string, float>.AddListener("CHARACTER_HELP", (name, seconds) => heard.Add(name + " " + seconds));
		ExternalInterface.Initialize("flash_content");
		Host.Load(Hud);
		Host.Step();
		// Every load builds a fresh HUD; the page events must still be heard once, not once per
		// HUD.
		Host.LevelLoading += level => Hud();
		// The stub loads only at frame end, so two Steps pass before messages are sent.
		Application.LoadLevel("Carnival");
		Host.Step();
		Host.Step();
		// exitMenu(look) gives one MainGuiLookClicked. swipeCharacterCard(lyria,2500) gives
		// CHARACTER_HELP with Lyria and 2500 ms as 2.5 s.
		Host.SendMessage("ExternalInterface", "OnExternalEvent", "exitMenu(look)");
		Host.SendMessage("ExternalInterface", "OnExternalEvent", "swipeCharacterCard(lyria,2500)");

		Assert.Equal(new[] { "MainGuiLookClicked", "Lyria 2.5" }, heard);
		// Leaving the menu shows the player div and hides the viewer.
		Assert.Equal(new[] { "$.u3dobject.show(div_unity)", "hideSWF()" }, World.Calls);
	}

	[Fact]
	public void QualityMenuAppliesFastAndLeavesTheExitButtonCornerToTheStations()
	{
		World.Reset();
		// The style is static and outlives World.Reset. Clearing it lets the end of the test check
		// it was built from this scene's textures.
		FieldInfo optionsStyle = typeof(GfxQualityDropdown).GetField("m_OptionsStyle", BindingFlags.Static | BindingFlags.NonPublic);
		optionsStyle.SetValue(null, null);
		MainGui hud = null;
		GameObject station = null;
		Host.Load(() =>
		{
			LoadingScene loading = World.Object("LoadingScene").AddComponent<LoadingScene>();
			loading.m_QualityOptionTextures = new[] { Host.Texture("OptionsUp"), Host.Texture("OptionsOver") };
			loading.m_QualityCheckTextures = new[] { Host.Texture("CheckUp"), Host.Texture("CheckOver") };
			loading.m_QualityRadioTextures = new[] { Host.Texture("RadioOff"), Host.Texture("RadioOn") };
			loading.m_QualityBgTexture = Host.Texture("QualityBg");
		});
		Host.Step();
		// the next scene holds a rocket ride splorb station, its exit button in the top right corner
		Host.LevelLoading += level =>
		{
			hud = World.Object("Main GUI").AddComponent<MainGui>();
			World.Object("Main Camera").AddComponent<Camera>();
			World.At("/Cameras_Platform/Station_3_Camera").AddComponent<Camera>();
			foreach (string part in new[] { "pasted__pCylinder14", "RopeFix/pCylinder14", "inside_rocket_ride/polySurface387" })
				World.At("/IncredibleMachine_Faster/" + part).AddComponent<MeshRenderer>();
			foreach (string wrong in new[] { "Incline", "Lever", "Screw", "Wheel" }) World.At("/IncorrectPulley/IncorrectPulley-" + wrong);
			GameObject player = World.Object("Player");
			player.AddComponent<ThirdPersonController>();
			player.AddComponent<SplorbItemInstantiator>();
			(station = World.Object("Station")).AddComponent<RocketRideSplorbPulleyTrigger>();
		};
		Application.LoadLevel("RocketRide");
		Host.Step();
		Host.Step();
		// Entering the station turns the HUD off; clicking the station's exit turns it back on.
		Host.TriggerEnter(station, GameObject.Find("/Player"));
		Host.Step();
		Assert.False(hud.enabled);
		Click(1000, 40);	// the station's exit
		Assert.True(hud.enabled);
		Click(610, 740);	// options, at the bottom right of the centre
		Click(620, 675);	// the third radio: Fast
		// Picking a radio only selects, so the level stays Good until the check is clicked.
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
		Click(700, 700);	// check

		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		// The rebuilt style uses the first option texture for normal and the second for hover.
		GUIStyle style = (GUIStyle)optionsStyle.GetValue(null);
		Assert.Equal("OptionsUp", style.normal.background.name);
		Assert.Equal("OptionsOver", style.hover.background.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RemindersPlayAfterThirtySecondsStandingAndNotWhileTheViewerIsOpen()
	{
		World.Reset();
		GameObject head = null;
		// Each clip lasts 2 s and is named by prefix and index, so the played list shows which
		// clip of which monitor ran.
		Func<string, int, AudioClip[]> clips = (name, count) => Enumerable.Range(0, count).Select(i => Host.Clip(name + i, 2)).ToArray();
		Host.Load(() =>
		{
			GameObject player = World.Object("Player");
			player.AddComponent<ThirdPersonController>();
			head = World.Object("HeadBox", player);
			World.Object("Monitor").AddComponent<ActivityMonitor>().m_InactivityClips = clips("Cyron", 2);
			World.Object("MinigameMonitor").AddComponent<MinigameActivityMonitor>().m_InactivityClips = clips("Minigame", 2);
			World.Object("Zone2Monitor").AddComponent<Zone2ActivityMonitor>().m_InactivityClips = clips("Zone2_", 5);
		});
		// Joins every clip played by each AudioSource on the head.
		Func<string> played = () => string.Join(",", head.GetComponents(typeof(AudioSource)).SelectMany(s => Host.Played(s)));
		Host.Step();
		Host.Axis("Vertical", 1);
		// Holding Vertical for 25 s counts as activity. The 25 s standing that follow stay under
		// thirty.
		Host.Run(25, 0.1f);
		Host.Axis("Vertical", 0);
		Host.Run(25, 0.1f);
		Messenger.Invoke("MainGuiOsitClicked");
		// Twenty more seconds with the viewer open still play nothing, though standing time passes
		// thirty.
		Host.Run(20, 0.1f);
		Assert.Equal("", played());
		Messenger.Invoke("MainGuiWalkClicked");
		Host.Run(31, 0.1f);

		// After the walk click, 31 s lets each monitor play exactly its first clip.
		Assert.Equal("Cyron0,Minigame0,Zone2_0", played());
	}

	[Fact]
	public void PortalLoadsTheSceneWherePlayerSpawnsVisitsAndPicksUp()
	{
		World.Reset();
		List<string> heard = World.Listen("MainGuiRemoveListeners", "P429SceneUnload");
		List<string> written = World.Written();
		// Registered as the resource at PlayerModels/MalePlayer for the new scene's
		// PlayerModelManager.
		Host.Register("PlayerModels/MalePlayer", new GameObject("MalePlayer"));
		GameObject portal = null, player = null;
		Host.Load(() =>
		{
			player = World.Object("Player");
			LoadSceneScript exit = (portal = World.Object("PortalToCarnival")).AddComponent<LoadSceneScript>();
			exit.m_SceneToLoad = "Carnival";
			exit.m_PointToSpawnAt = "/SpawnFromCyron";
		});
		Host.LevelLoading += level =>
		{
			World.Object("SpawnFromCyron").transform.position = new Vector3(5, 0, 7);
			World.Object("PlayerModel").AddComponent<PlayerModelManager>();
			World.Object("SpawnLocation").AddComponent<SpawnLocation>();
			OnZoneLoad visit = World.Object("ZoneVisit").AddComponent<OnZoneLoad>();
			visit.m_QuestId = 1;
			visit.m_Id = 1;
			SaveItemToPlayerPref item = World.Object("Flibuitar").AddComponent<SaveItemToPlayerPref>();
			item.m_Key = "HasFlibuitar";
			item.m_SceneId = 1;
			item.m_Id = 5;
		};
		Host.Step();
		// Entering the portal raises both unload events and asks for Carnival; the next Step
		// performs the load.
		Host.TriggerEnter(portal, player);
		Host.Step();
		Host.TriggerEnter(GameObject.Find("/Flibuitar"), GameObject.Find("/Player"));

		Assert.Equal(new[] { "MainGuiRemoveListeners", "P429SceneUnload" }, heard);
		Assert.Equal("Carnival", Application.loadedLevelName);
		Assert.Equal(new Vector3(5, 0, 7), GameObject.Find("/Player").transform.position);
		Assert.Null(GameObject.Find("/PlayerModel"));
		// The zone visit writes quest 1, id 1; the picked-up item writes scene 1, id 5.
		Assert.Equal(new[] { "1,1", "1,5" }, written);
		Assert.Equal(1, PlayerPrefs.GetInt("HasFlibuitar"));
	}

	[Fact]
	public void SmallBehavioursDoWhatTheirCodeSays()
	{
		World.Reset();
		string[] colours = { "Blue", "Red", "Green", "Yellow", "Purple", "Cyan", "Pink", "Orange" };
		// Eight balloon prefabs are registered by colour; the escape check later looks for the
		// first three.
		foreach (string c in colours) Host.Register("Carnival2/NewBalloon" + c, new GameObject(c));
		GameObject board = null, looker = null, spinner = null, drag = null, balloon = null, path = null;
		Host.Load(() =>
		{
			GameObject camera = World.Object("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			Transform target = World.Object("Target").transform;
			target.position = new Vector3(10, 5, 0);
			(board = World.Object("Board")).AddComponent<Billboard>().m_Target = target;
			(looker = World.Object("Looker")).AddComponent<Rigidbody>();
			looker.AddComponent<SmoothLookAt>().m_Target = target;
			(spinner = World.Object("Spinner")).AddComponent<RotateItem>();
			(drag = World.Object("Drag")).transform.position = new Vector3(0, 0, 10);
			drag.AddComponent<MouseMoveableObject>();
			GameObject bubble = World.Object("Bubble");
			bubble.transform.position = new Vector3(0, 0, 10);
			bubble.AddComponent<BubblePopup>().skin = new GUISkin();
			World.Object("Survivor").AddComponent<Survivor>();
			World.Object("BalloonStand").AddComponent<BalloonEscape>();
			(balloon = World.Object("Balloon")).AddComponent<Rigidbody>();
			balloon.AddComponent<BalloonFloat>();
			World.Object("Listeners").AddComponent<MessengerTestBtn>();
			path = World.Object("Path");
			// Four waypoints stand 10 apart along z under Path.
			for (int i = 0; i < 4; i++) World.Object("Waypoint" + i, path).AddComponent<Waypoint>().transform.position = new Vector3(0, 0, 10 * i);
			path.AddComponent<PathGizmos>();
		});
		Host.Step();
		Host.SendMessage("Bubble", "ShowBubble", "Hi!");
		// Pressing at the centre of the 1024 by 768 screen starts the drag, and the mouse then
		// moves 100 px right.
		Host.Mouse(512, 384, true);
		Host.Send(drag, "OnMouseDown");
		Host.Mouse(612, 384, true);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// The console is captured so the Messenger dump that the click at 20,20 prints can be
		// checked.
		Console.SetOut(log);
		Click(20, 20);
		Console.SetOut(console);
		Assert.Contains("Messenger contains:", log.ToString());
		Assert.Contains(Host.Drawn, d => d.StartsWith("Box Hi! @"));
		// The drag's target is the screen point at depth 10, the object's starting z.
		Vector3 dragged = Camera.main.ScreenToWorldPoint(new Vector3(612, 384, 10));
		Assert.True(drag.transform.position.x > 1);
		Near(dragged, drag.transform.position);
		// After release the object stays put through 4.5 s, and the bubble is gone by then.
		Host.Mouse(712, 384, false);
		Host.Run(4.5f);
		Near(dragged, drag.transform.position);
		Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("Box"));

		// The board faces +x level, while the looker points at the target including its height.
		Near(new Vector3(1, 0, 0), board.transform.forward);
		Near(new Vector3(10, 5, 0).normalized, looker.transform.forward);
		Assert.True(looker.rigidbody.freezeRotation);
		// Rotation at 50 degrees per second about y gives a forward of (sin, 0, cos) of the angle
		// turned so far.
		double spun = 50 * Time.time * Math.PI / 180;
		Near(new Vector3((float)Math.Sin(spun), 0, (float)Math.Cos(spun)), spinner.transform.forward);
		Host.Send(path, "OnDrawGizmos");
		balloon.transform.position = new Vector3(0, 100, 0);
		Host.Step();
		// Unity's == on a destroyed object is true against null: the lifted balloon was removed in
		// one frame.
		Assert.True(balloon == null);
		Assert.True(Host.RunUntil(() => new[] { "Blue", "Red", "Green" }.Any(c => GameObject.Find("EscapedBalloon" + c) != null), 300, 1f));
		Application.LoadLevel("Next");
		Host.Step();
		// The survivor persists through a load, while the board does not.
		Assert.NotNull(GameObject.Find("/Survivor"));
		Assert.Null(GameObject.Find("/Board"));
		Assert.Empty(Host.Exceptions);
	}
}
