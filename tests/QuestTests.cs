// Quests: the guide paths, the Cyron training stations, the ship launch, the objective tutorial, the zone intros and the glows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests
{
	// A guide path of four waypoints along x from x0, with the chevron art of its colour.
	static void Path(string name, string colour, float x0)
	{
		// Reuses an existing /Paths root so that every path built in one scene hangs under a
		// single parent; a new root is made only when Find returns null.
		GameObject paths = GameObject.Find("/Paths") ?? World.Object("Paths");
		GameObject path = World.Object(name, paths);
		// Waypoints are named Waypoint01 to Waypoint04 and placed at x0+1 to x0+4, so a path built
		// with x0 = 10 spans x 11 to 14.
		for (int i = 1; i <= 4; i++) World.Object("Waypoint0" + i, path).AddComponent<Waypoint>().transform.position = new Vector3(x0 + i, 0, 0);
		// The chevron prefab is registered only when none loads, so two paths of the same colour
		// share one registration.
		if (Resources.Load("Path/Chevron" + colour) == null) Host.Register("Path/Chevron" + colour, new GameObject());
	}

	// The chevrons drawn now: ten, along the path that starts at x0.
	static void AssertPath(float x0)
	{
		// Gathers the x of every child of every WaypathTag object, so chevrons from all drawn
		// paths are counted together.
		float[] xs = GameObject.FindGameObjectsWithTag("WaypathTag").SelectMany(p => p.transform.Cast<Transform>()).Select(t => t.position.x).ToArray();
		Assert.Equal(10, xs.Length);
		// With waypoints 1 to 3 at x0+1 to x0+3, this requires all ten chevrons to lie between the
		// path's first and third waypoints; for x0 = 10 that is 11 to 13.
		Assert.All(xs, x => Assert.InRange(x, x0 + 1, x0 + 3));
	}

	[Fact]
	public void Zone1PathAdvancesWhenItsGoalIsEarnedAndSaysWhenItsEndIsReached()
	{
		World.Reset();
		// Listening starts before the load, so the end message raised near the close of the test
		// lands in heard.
		List<string> heard = World.Listen("WaypathEndReached");
		PlayerData.Initialize();
		// With achievement (1, 1) held before load, the first check expects Yellow1, built at x0 =
		// 0, to be the drawn path.
		PlayerData.AddAchievement(new AchievementResponse(1, 1));
		GameObject player = null;
		Host.Load(() =>
		{
			Path("Yellow1", "Yellow", 0);
			Path("Yellow2", "Yellow", 10);
			World.Object("WaypointManager").AddComponent<Zone1WaypointManager>().m_Zone1AudioClips = new AudioClip[4];
			player = World.Object("Player");
		});
		Host.Step();
		AssertPath(0);

		// Writing achievement (1, 4) through the saver is the earned goal; one step later the
		// drawn chevrons must move to Yellow2 at x0 = 10.
		AchievementSaver.Initialize().Write(1, 4);
		Host.Step();
		AssertPath(10);

		// The one WaypointTrigger under the first tagged waypath is treated as the path's end, and
		// the player entering it must raise exactly one WaypathEndReached.
		GameObject last = GameObject.FindGameObjectsWithTag("WaypathTag")[0].GetComponentsInChildren<WaypointTrigger>().Single().gameObject;
		Host.TriggerEnter(player, last);
		Assert.Equal(new[] { "WaypathEndReached" }, heard);
		// Each test finishes by requiring that no exception was recorded while the host ran.
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void Zone2PathIsRestoredFromWaypointDataAndSavedOnUnload()
	{
		World.Reset();
		PlayerData.Initialize();
		WaypointData.Initialize();
		// With indexes (1, 2) stored before load, the first check expects Orange1, the path at x0
		// = 10, rather than White1 or Orange2.
		WaypointData.SetBothIndexes(1, 2);
		Host.Load(() =>
		{
			Path("White1", "White", 0);
			Path("Orange1", "Orange", 10);
			Path("Orange2", "Orange", 20);
			World.Object("WaypointManager").AddComponent<Zone2WaypointManager>().m_Zone2AudioClips = new AudioClip[13];
		});
		Host.Step();
		AssertPath(10);

		// Goal (2, 11) is written and the unload message sent; after one step Orange2 must be
		// drawn and the stored indexes must read (2, 3), each one past the earlier (1, 2).
		AchievementSaver.Initialize().Write(2, 11);
		Messenger.Invoke("P429SceneUnload");
		Host.Step();
		AssertPath(20);
		int start, end;
		WaypointData.GetBothIndexes(out start, out end);
		Assert.Equal(new[] { 2, 3 }, new[] { start, end });

		// The spawn point: the path after the last goal held in a row, the level's own start once the chain is done.
		List<AchievementResponse> chain = Zone2WaypointUtil.GetWaypointOrder().ToList();
		// Holding only the first two goals of the chain must place the spawn at Orange1's second
		// waypoint.
		PlayerData.SetAchievementList(chain.Take(2).ToList());
		Zone2WaypointUtil.SetPlayersSpawnPoint();
		Assert.Equal("/Paths/Orange1/Waypoint02", PlayerData.SpawnLocation);
		PlayerData.SetAchievementList(chain);
		Zone2WaypointUtil.SetPlayersSpawnPoint();
		Assert.Equal("", PlayerData.SpawnLocation);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Builds n clips named clip0 upward, all of the given length, 4 when none is passed; Clips(3)
	/// gives clip0, clip1 and clip2.
	/// </summary>
	static AudioClip[] Clips(int n, float length = 4)
	{
		return Enumerable.Range(0, n).Select(i => Host.Clip("clip" + i, length)).ToArray();
	}

	/// <summary>
	/// Builds n textures named texture0 upward, each cast to Texture to fit the Texture[] fields
	/// they are assigned to.
	/// </summary>
	static Texture[] Textures(int n)
	{
		return Enumerable.Range(0, n).Select(i => (Texture)Host.Texture("texture" + i)).ToArray();
	}

	// Cyron's hall as the stations need it: the waypoint manager, the dialog panel, Lyria's pad, the cameras, the player, the cards and White1.
	static GameObject Cyron()
	{
		CyronWaypointManager manager = World.Object("WaypointManager").AddComponent<CyronWaypointManager>();
		manager.m_RacuAudioClips = Clips(3);
		manager.m_SuccessAudioClip = Host.Clip("success", 1);
		GameObject tutorial = World.Object("Tutorial");
		// The text panel and Waypoint5 are made under Tutorial, so they sit at
		// /Tutorial/TextPanelGUI and /Tutorial/Waypoint5.
		World.Object("TextPanelGUI", tutorial).AddComponent<CyronTextPanelGUI>();
		World.Object("Waypoint5", tutorial).AddComponent<CyronWaypointFive>();
		World.Object("Main GUI");
		GameObject camera = World.Object("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AvatarCamera>();
		GameObject pad = World.Object("Lira_holo_pad");
		World.Object("LyriaCamera", pad).AddComponent<Camera>();
		World.Object("Hallogram", pad).AddComponent<MeshRenderer>();
		World.Object("CyronTutorialLight").AddComponent<MeshRenderer>();
		// Cards is made under a new Challenge object, giving /Challenge/Cards with its two
		// GUITexture children.
		GameObject cards = World.Object("Cards", World.Object("Challenge"));
		World.Object("TutorialController", cards).AddComponent<GUITexture>();
		World.Object("TutorialMouse", cards).AddComponent<GUITexture>();
		Path("White1", "White", 0);
		GameObject player = World.Object("Player");
		player.AddComponent<ThirdPersonController>();
		// The player is returned with its controller and HeadBox child so each station test can
		// trigger with it and check the controller.
		World.Object("HeadBox", player);
		return player;
	}

	[Fact]
	public void Station1CompletesAfterFiveSecondsOfWalking()
	{
		World.Reset();
		List<string> heard = World.Listen("CyronWaypointComplete");
		List<string> written = World.Written();
		GameObject player = null, terminal = null;
		Host.Load(() =>
		{
			player = Cyron();
			// The terminal is captured inside the expression so the test still holds it when the
			// player is made to enter it after load.
			CyronTerminalOne one = (terminal = World.Object("Terminal1")).AddComponent<CyronTerminalOne>();
			one.m_RacuAudioClips = Clips(6, 12);
			one.m_SuccessAudioClip = Host.Clip("success", 1);
			one.m_ControllerTextures = Textures(2);
		});
		Host.Step();
		Host.TriggerEnter(player, terminal);
		ThirdPersonController controller = player.GetComponent<ThirdPersonController>();
		// Walking is tried only after RunUntil sees the controller re-enabled within the limits
		// passed to it; otherwise the test fails here.
		Assert.True(Host.RunUntil(() => controller.enabled, 3000, 0.1f));
		Host.Axis("Vertical", 1);
		// Forward is held for 5.2, just past the five seconds in the test's name, and then
		// released.
		Host.Run(5.2f);
		Host.Axis("Vertical", 0);
		Assert.True(Host.RunUntil(() => heard.Count > 0, 3000, 0.1f));

		Assert.Equal(new[] { "CyronWaypointComplete 1" }, heard);
		// Exactly one record, 0,3, must be written, and the path drawn afterwards is still White1
		// at x0 = 0.
		Assert.Equal(new[] { "0,3" }, written);
		Host.Step();
		AssertPath(0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void Station2CompletesAfterTheFlibutarIsScanned()
	{
		World.Reset();
		List<string> heard = World.Listen("CyronWaypointComplete");
		List<string> written = World.Written();
		GameObject player = null, station = null;
		Host.Load(() =>
		{
			player = Cyron();
			// Terminal2 is made under /Tutorial, and the whole station object is what the player
			// enters.
			station = World.Object("Terminal2", GameObject.Find("/Tutorial"));
			CyronTerminalTwo two = station.AddComponent<CyronTerminalTwo>();
			two.m_RacuAudioClips = Clips(12, 10);
			two.m_ControllerTextures = Textures(5);
			// Where the station's forced look (pitch -8.3, yaw 268.6 from the player's head) points.
			GameObject flibutar = World.Object("Flibutar", station);
			flibutar.transform.position = new Vector3(25, 1.7f, 0);
			// The box collider gives the look-mode scan something to hit at that point.
			flibutar.AddComponent<BoxCollider>();
			flibutar.AddComponent<AudioSource>();
			World.Object("Glow", flibutar).AddComponent<ParticleEmitter>();
			foreach (string notes in new[] { "MusicNotes1", "MusicNotes2" })
				for (int i = 1; i <= 3; i++) World.Object("MusicNote" + i, World.Object(notes, flibutar)).AddComponent<ParticleEmitter>();
			GameObject terminal = World.Object("Terminal", station);
			World.Object("CyronTerminalTwoHologram", terminal);
			World.Object("HoloGlow", terminal);
			World.Object("Book", station);
		});
		Host.Step();
		Host.TriggerEnter(player, station);
		// The run of steps is: wait 25 after entering, switch to look mode, wait 60, hold Jump for
		// one step, wait 60, then switch back to walk mode.
		Host.Run(25f, 0.1f);
		Messenger.Invoke("MainGuiLookClicked");
		Host.Run(60f, 0.1f);
		Host.Button("Jump", true);
		Host.Step();
		Host.Button("Jump", false);
		Host.Run(60f, 0.1f);
		Messenger.Invoke("MainGuiWalkClicked");

		// One completion for station 2, one record 0,4, and control back with the player once walk
		// mode is chosen.
		Assert.Equal(new[] { "CyronWaypointComplete 2" }, heard);
		Assert.Equal(new[] { "0,4" }, written);
		Assert.True(player.GetComponent<ThirdPersonController>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShipLaunchLoadsItsScene()
	{
		World.Reset();
		List<string> written = World.Written();
		List<string> loaded = new List<string>();
		// Every level load request is added to loaded, so the check at the end can name the scene.
		Host.LevelLoading += loaded.Add;
		PlayerData.Initialize();
		PlayerData.AddAchievement(new AchievementResponse(0, 7));
		GameObject player = null, trigger = null, ship = null, takeoff = null;
		Animation flight = null;
		Host.Load(() =>
		{
			player = World.Object("Player");
			player.AddComponent<ThirdPersonController>();
			World.Object("HeadBox", player).AddComponent<AudioSource>();
			GameObject camera = World.Object("Main Camera");
			(takeoff = World.Object("TakeoffCamera")).AddComponent<Camera>().enabled = false;
			flight = (ship = World.Object("Ship")).AddComponent<Animation>();
			World.Object("Outer_glow", ship).AddComponent<Billboard>().m_Target = camera.transform;
			World.Object("Ship Hatch").AddComponent<Animation>();
			World.Object("Main GUI").AddComponent<MainGui>();
			CyronShipTrigger launch = (trigger = World.Object("ShipTrigger")).AddComponent<CyronShipTrigger>();
			launch.m_SceneToLoad = "Carnival";
			launch.m_PalAudioClips = Clips(3);
		});
		Host.Step();
		Host.TriggerEnter(player, trigger);
		Assert.True(takeoff.camera.enabled);
		Host.Run(20f);

		// Expects Ship Raise followed by Ship Takeoff, PlayIntro set to 1 (the flag the carnival
		// intro test reads), record 0,2, and a single load of the scene named on the trigger.
		Assert.Equal(new[] { "Ship Raise", "Ship Takeoff" }, Host.Played(flight));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayIntro"));
		Assert.Equal(new[] { "0,2" }, written);
		Assert.Equal(new[] { "Carnival" }, loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ObjectiveTutorialStartsAtPointFour()
	{
		World.Reset();
		List<string> written = World.Written();
		GameObject player = null, point = null;
		// The scene build is kept in a delegate so that the same build can run again when the
		// level is reloaded.
		System.Action scene = () =>
		{
			World.Object("Main Camera").AddComponent<Camera>();
			player = World.Object("Player");
			player.AddComponent<SplorbItemInstantiator>();
			World.Object("HeadBox", player);
			World.Object("Hallogram", World.Object("Lira_holo_pad"));
			// Objective 0.4 is made at its full path, so the later Find by that path can show it
			// was removed.
			point = World.At("/Challenge/Objectives/Objective 0.4");
			point.AddComponent<ObjectivePointFourTrigger>();
			World.Object("Tutorial").AddComponent<CyronTutorial>().m_RacuAudioClips = Clips(23);
		};
		Host.Load(scene);
		Host.Step();
		// Loading the scene alone must write the record 0,1.
		Assert.Equal(new[] { "0,1" }, written);
		Host.Run(1.5f);
		// Leaving on the ship before point 0.4 and coming back: the first visit's tutorial hears nothing more.
		AudioSource left = player.transform.Find("HeadBox").GetComponent<AudioSource>();
		Messenger.Invoke("P429SceneUnload");
		// Hooking LevelLoading to rebuild the scene makes the Cryon load build fresh objects, and
		// player and point are reassigned to them.
		Host.LevelLoading += level => scene();
		Application.LoadLevel("Cryon");
		Host.Run(1.5f);
		Host.TriggerEnter(player, point);
		Host.Step();

		Assert.Empty(Host.Played(left));
		Assert.Null(GameObject.Find("/Challenge/Objectives/Objective 0.4"));
		// The new HeadBox must play clip0, the first of the 23 tutorial clips, and nothing else.
		Assert.Equal(new[] { "clip0" }, Host.Played(player.transform.Find("HeadBox").GetComponent<AudioSource>()));
		Assert.Empty(Host.Exceptions);
	}

	// The carnival's arrival: the player, the cameras, the ship's glow, the GUI and the activity monitor.
	static GameObject Carnival()
	{
		GameObject player = World.Object("Player");
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<SplorbItemInstantiator>();
		World.Object("Skin1", player).AddComponent<SkinnedMeshRenderer>();
		World.Object("Skin2", player).AddComponent<SkinnedMeshRenderer>();
		World.Object("HeadBox", player).AddComponent<AudioListener>();
		GameObject camera = World.Object("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		World.Object("ShipCamera").AddComponent<Camera>();
		// World.At builds the whole Environment chain, so the ship glow sits at that full path.
		World.At("/Environment/go_miscellaneous/Ship_Land/Outer_glow").AddComponent<Billboard>().m_Target = camera.transform;
		World.Object("Main GUI");
		World.Object("ActivityMonitor").AddComponent<ActivityMonitor>().m_InactivityClips = Clips(1);
		GameObject ship = World.Object("Ship");
		// The ship carries the intro and is returned so the test can send BeginIntro to it.
		ship.AddComponent<CarnivalIntro>().m_PalAudioClips = Clips(3);
		return ship;
	}

	[Fact]
	public void CarnivalIntroPlaysOnlyWithPlayIntro()
	{
		World.Reset();
		PlayerPrefs.SetInt("PlayIntro", 1);
		GameObject ship = null;
		Host.Load(() => ship = Carnival());
		Host.Step();
		ThirdPersonController controller = GameObject.Find("/Player").GetComponent<ThirdPersonController>();
		// Before BeginIntro, the controller must be off and Main GUI must not be found.
		Assert.False(controller.enabled);
		Assert.Null(GameObject.Find("/Main GUI"));
		Host.Send(ship, "BeginIntro");
		Assert.True(GameObject.Find("/ShipCamera").camera.enabled);
		// After 15 of run time, control and the GUI must be back, the ship camera off, and the
		// PlayIntro key deleted.
		Host.Run(15f);
		Assert.True(controller.enabled);
		Assert.NotNull(GameObject.Find("/Main GUI"));
		Assert.False(GameObject.Find("/ShipCamera").camera.enabled);
		Assert.False(PlayerPrefs.HasKey("PlayIntro"));
		Assert.Empty(Host.Exceptions);

		// Second pass with no PlayIntro key: BeginIntro must leave control and the main camera on,
		// the ship camera off, and exactly one sound played on the main camera.
		World.Reset();
		Host.Load(() => ship = Carnival());
		Host.Step();
		Host.Send(ship, "BeginIntro");
		Assert.True(GameObject.Find("/Player").GetComponent<ThirdPersonController>().enabled);
		Assert.True(GameObject.Find("/Main Camera").camera.enabled);
		Assert.False(GameObject.Find("/ShipCamera").camera.enabled);
		Assert.Single(Host.Played(GameObject.Find("/Main Camera").GetComponent<AudioSource>()));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void Zone1GlowGoesForAHeldAchievementOnly()
	{
		World.Reset();
		PlayerData.Initialize();
		PlayerData.AddAchievement(new AchievementResponse(1, 4));
		ParticleEmitter book = null, magazine = null;
		Host.Load(() =>
		{
			GameObject osits = World.Object("OSITs");
			(book = World.Object("Glow", World.Object("bookGuide", osits)).AddComponent<ParticleEmitter>()).emit = true;
			(magazine = World.Object("Glow", World.Object("magazineGame", osits)).AddComponent<ParticleEmitter>()).emit = true;
			World.Object("GlowRemover").AddComponent<RemoveZone1Glows>();
		});

		// No step is taken after load, so the glow change must happen during the load itself.
		Assert.False(book.emit);
		Assert.True(magazine.emit);
		Assert.Empty(Host.Exceptions);
	}
}
