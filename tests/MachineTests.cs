// The machine mini-games: the rocket ride machine, the strongman, the train repair and the viewer launchers.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MachineTests
{
	// The player as the scenes hold it: its controller, its skins, its head and the splorb summoner.
	static GameObject Player()
	{
		// All parts hang under one Player root, so tests can reach them by relative name, as
		// transform.Find("Skin1") does in the strongman checks.
		GameObject player = World.Object("Player");
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<SplorbItemInstantiator>();
		World.Object("Skin1", player).AddComponent<SkinnedMeshRenderer>();
		World.Object("Skin2", player).AddComponent<SkinnedMeshRenderer>();
		World.Object("blob shadow projector", player).AddComponent<Projector>();
		World.Object("HeadBox", player).AddComponent<AudioListener>();
		return player;
	}

	[Fact]
	public void FivePartsLetTheBallRunTheMachineAndTheNextVisitPlaysTheRide()
	{
		World.Reset();
		// Each listener list records every matching event as its name followed by its argument, in
		// arrival order, and the expected strings below follow that form.
		List<string> heard = World.Listen("MINI_GAME_START", "MINI_GAME_END", "INVALID_SWIPE");
		List<string> placed = World.Listen("RocketRideStationComplete", "RocketRideSplorbLeverFulcrum", "RocketRideSplorbWheelAxle", "RocketRideSplorbPulley", "RocketRideSplorbScrew", "RocketRideSplorbRamp");
		// Collects each achievement write as a comma-joined pair of numbers; this scenario expects
		// exactly one.
		List<string> written = World.Written();
		PlayerData.Initialize();
		string[] kinds = { "Lever", "Incline", "Screw", "Wheel", "Pulley" };
		// Four slots, indexes 0 to 3, are filled on each of the five splorb lists before the scene
		// loads.
		foreach (string list in new[] { "LeverFulcrum", "Incline", "Screw", "WheelAxle", "Pulley" })
			for (int i = 0; i < 4; i++) SplorbData.SetItemOnList(list + "SplorbList", i);
		PlayerPrefs.SetInt("WheelAndAxleParts", 1);
		GameObject player = null, activator = null, column = null, portal = null;
		GameObject[] stations = new GameObject[5];
		Host.Load(() =>
		{
			World.Object("Main Camera").AddComponent<Camera>();
			GameObject mainGui = World.Object("Main GUI");
			mainGui.AddComponent<MainGui>();
			SplorbsGui badges = mainGui.AddComponent<SplorbsGui>();
			// One six-element array is assigned to all five texture fields of the badge GUI.
			badges.m_LeverFulcrumTextures = badges.m_InclineTextures = badges.m_ScrewTextures = badges.m_PulleyTextures = badges.m_WheelAxleTextures = new Texture2D[6];
			player = Player();
			// Each machine part is created at its path under /IncredibleMachine_Faster with a
			// renderer.
			foreach (string part in new[] { "inside_rocket_ride/polySurface345", "inside_rocket_ride/polySurface395/polySurface462",
				"inside_rocket_ride/polySurface392/polySurface447", "inside_rocket_ride/group2/polySurface393", "pPipe1", "wheelandaxle/group3/polySurface465",
				"wheelandaxle/polySurface382", "inside_rocket_ride/polySurface362", "pasted__pCylinder14", "RopeFix/pCylinder14", "inside_rocket_ride/polySurface387",
				"polySurface454", "Pick_up_items/Hevy_gear2", "polySurface400", "inside_rocket_ride/polySurface238", "inside_rocket_ride/polySurface216",
				"inside_rocket_ride/group1", "inside_rocket_ride/polySurface384" })
				World.At("/IncredibleMachine_Faster/" + part).AddComponent<MeshRenderer>();
			// Each station gets one wrong-part mesh for every other kind: five stations times four
			// others gives twenty objects, such as /IncorrectLever/IncorrectLever-Incline.
			foreach (string station in kinds)
				foreach (string wrong in kinds)
					if (wrong != station) World.At("/Incorrect" + station + "/Incorrect" + station + "-" + wrong).AddComponent<MeshRenderer>();
			// Every ride camera starts disabled, so any camera left enabled after the run was
			// switched on by the game code.
			foreach (string camera in new[] { "/Camera", "/ColumnCamera", "/Cameras_Platform/Station_1_Camera", "/Cameras_Platform/Station_2_Camera",
				"/Cameras_Platform/Station_3_Camera", "/Cameras_Platform/Station_4_Camera", "/Cameras_Platform/Station_5_Camera" })
				World.At(camera).AddComponent<Camera>().enabled = false;
			World.At("/Camera").AddComponent<Animation>();
			GameObject machine = World.At("/IncredibleMachine_Faster");
			machine.AddComponent<Animation>();
			RocketRideAnimeManipulator balls = machine.AddComponent<RocketRideAnimeManipulator>();
			balls.m_BallOne = World.Object("Ball1", machine);
			balls.m_BallOne.AddComponent<MeshRenderer>();
			balls.m_BallThree = World.Object("Ball3", machine);
			balls.m_WheelAndAxle = World.At("/IncredibleMachine_Faster/wheelandaxle").AddComponent<Animation>();
			balls.m_RopeFix = World.At("/IncredibleMachine_Faster/RopeFix").AddComponent<Animation>();
			// Station i gets triggers[i], so this order fixes the order of the placed events
			// asserted below: lever, wheel, pulley, screw, ramp.
			System.Type[] triggers = { typeof(RocketRideSplorbLeverFulcrumTrigger), typeof(RocketRideSplorbWheelAxleTrigger),
				typeof(RocketRideSplorbPulleyTrigger), typeof(RocketRideSplorbScrewTrigger), typeof(RocketRideSplorbRampTrigger) };
			for (int i = 0; i < 5; i++) (stations[i] = World.Object("Station" + i)).AddComponent(triggers[i]);
			activator = World.Object("Activator");
			activator.AddComponent<RocketRideIncredibleGuiTrigger>();
			column = World.Object("ColumnTrigger");
			column.AddComponent<RocketRideColumnTrigger>().m_WinAudio = Host.Clip("win", 1);
			World.At("/CenterColumn/Center_Column_Faster").AddComponent<Animation>();
			World.At("/CenterColumn/Center_Column_Faster").AddComponent<RocketRideColumnSwapTrigger>();
			World.At("/CenterColumn/Center_Column_Loop").AddComponent<Animation>();
			portal = World.Object("Portal");
			portal.AddComponent<LoadSceneScript>().m_SceneToLoad = "Carnival_zone2";
		});
		// The ball prefab is registered after Load but before the first Step, so it is available
		// under RocketRide/Ball once the scene runs.
		Host.Register("RocketRide/Ball", new GameObject("Ball"));
		Host.Step();

		// Before the parts the machine shows its lock and tells the tablet it is inactive.
		Host.TriggerEnter(activator, player);
		Host.Step();
		// The drawn GUI calls are joined into one string so that a substring search can find the
		// lock label.
		Assert.Contains("Label ERROR! Parts needed.", string.Join("|", Host.Drawn));
		Host.TriggerExit(activator, player);
		// Each station refuses an unknown card and takes its own splorb; the last is left by the tablet's cancel.
		string[] cards = { "Splorb 1", "Splorb 5", "Splorb 3", "Splorb 4", "Splorb 2" };
		for (int i = 0; i < 5; i++)
		{
			Host.TriggerEnter(stations[i], player);
			// Splorb 9 matches no station, and this swipe puts one INVALID_SWIPE into every
			// station's block of expected events.
			Messenger<string, string>.Invoke("RfidCardSwiped", "Splorb 9", "");
			Messenger<string, string>.Invoke("RfidCardSwiped", cards[i], "");
			// Stations 0 to 3 close with a click at (1000, 40); station 4 is closed by the
			// tablet's MINI_GAME_END, which the listener also records.
			if (i < 4) Host.Click(1000, 40); else Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT");
			Host.Step();
		}
		Assert.Equal(new[] { "RocketRideStationComplete 0", "RocketRideSplorbLeverFulcrum True", "RocketRideStationComplete 1", "RocketRideSplorbWheelAxle True",
			"RocketRideStationComplete 2", "RocketRideSplorbPulley True", "RocketRideStationComplete 3", "RocketRideSplorbScrew True", "RocketRideStationComplete 4", "RocketRideSplorbRamp True" }, placed);
		Host.TriggerEnter(activator, player);
		Host.Step();
		Host.Click(522, 738); // Activate Rocket
		Host.Step();
		// Host.Send delivers the named message to the machine by hand, and then 27 seconds are run
		// for the machine to play out.
		Host.Send(World.At("/IncredibleMachine_Faster"), "ActivateWheelAndAxle");
		Host.Run(27);
		// The ball is looked up by its lowercase name, which the running machine must have created
		// by this point.
		Host.TriggerEnter(column, GameObject.Find("ball"));
		Host.Send(World.At("/CenterColumn/Center_Column_Faster"), "SwapColumns");
		Host.Run(5);

		string spot = "MINI_GAME_ID_ROCKET_RIDE_SPLORB_SPOT", on = "MINI_GAME_ID_ROCKET_RIDE_ACTIVATOR";
		// The inactive start and end pair comes from the first activator visit, while the parts
		// are still missing.
		List<string> expected = new List<string> { "MINI_GAME_START MINI_GAME_ID_ROCKET_RIDE_INACTIVE", "MINI_GAME_END MINI_GAME_ID_ROCKET_RIDE_INACTIVE" };
		// Five stations, each giving a start, an invalid swipe and an end, add fifteen entries,
		// for seventeen in all.
		for (int i = 0; i < 5; i++) expected.AddRange(new[] { "MINI_GAME_START " + spot, "INVALID_SWIPE", "MINI_GAME_END " + spot });
		// Inserting at Count - 1, which is index 16, places the extra end just before the fifth
		// station's own end.
		expected.Insert(expected.Count - 1, "MINI_GAME_END " + spot); // the tablet's cancel, then the station's own end
		// The activator run adds one start and two ends, for twenty-one expected entries.
		expected.AddRange(new[] { "MINI_GAME_START " + on, "MINI_GAME_END " + on, "MINI_GAME_END " + on });
		Assert.Equal(expected, heard);
		Assert.Equal(new[] { "6,7" }, written);
		// Host.Played lists the clip names an animation played, in order.
		Assert.Equal(new[] { "IncredibleMachineTake 001Duplicate" }, Host.Played(World.At("/IncredibleMachine_Faster").animation));
		Assert.Equal(new[] { "Take 001" }, Host.Played(World.At("/IncredibleMachine_Faster/wheelandaxle").animation));
		Assert.True(World.At("/IncredibleMachine_Faster/Ball1").renderer.enabled);
		Assert.Equal(new[] { "ColumnTake001Duplicate" }, Host.Played(World.At("/CenterColumn/Center_Column_Faster").animation));
		Assert.Equal(new[] { "idle" }, Host.Played(World.At("/CenterColumn/Center_Column_Loop").animation));
		Assert.True(GameObject.Find("/Main Camera").camera.enabled && player.GetComponent<ThirdPersonController>().enabled);
		// Find returns null because the activator object no longer exists once the machine has
		// run.
		Assert.Null(GameObject.Find("Activator"));

		// The next visit of the zone plays the ride, and its end gives the player back.
		AudioSource fling = null;
		// The handler is subscribed before the portal is entered, so it builds the scene that
		// LoadSceneScript loads as Carnival_zone2.
		Host.LevelLoading += level =>
		{
			World.Object("Main Camera").AddComponent<Camera>();
			player = Player();
			World.Object("ActivityMonitor").AddComponent<Zone2ActivityMonitor>();
			foreach (string camera in new[] { "/RocketRide/RideAndRiders/CloseUpCam", "/FarAwayCam", "/FlingCam" }) World.At(camera).AddComponent<Camera>();
			fling = World.Object("FlingGroup").AddComponent<AudioSource>();
			fling.clip = Host.Clip("fling", 1);
			fling.gameObject.AddComponent<FlingAudio>();
			World.Object("Freakout");
			World.At("/Environment/zone2/Carn_Zone_2/Rocket_ride/RideArm");
			World.At("/CameraParent/Dolly").AddComponent<AudioSource>();
			World.At("/CameraParent").AddComponent<GandZAudio>();
			World.At("/RocketRide").AddComponent<Animation>();
			World.At("/RocketRide").AddComponent<RocketCinematic>();
		};
		Host.TriggerEnter(portal, player);
		Host.Step();
		GameObject ride = GameObject.Find("/RocketRide");
		// Right after the load, the player's controller is off while the ride is shown.
		Assert.False(player.GetComponent<ThirdPersonController>().enabled);
		// These messages are delivered by hand in ride order: the start, the two audio cues, then
		// the camera exit, whose Step hands control back.
		Host.Send(ride, "RideStart");
		Host.Send(fling.gameObject, "PlayAudio");
		Host.Send(GameObject.Find("/CameraParent"), "PlayAudio");
		Host.Send(ride, "OnExitCamera");
		Host.Step();

		Assert.Equal(new[] { "spin upDUPE" }, Host.Played(ride.animation));
		Assert.Equal(new[] { "fling" }, Host.Played(fling));
		Assert.Single(Host.Played(GameObject.Find("/CameraParent/Dolly").audio));
		Assert.True(player.GetComponent<ThirdPersonController>().enabled && GameObject.Find("/Main Camera").camera.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("SpinRocketRide"));
		Assert.False(PlayerPrefs.HasKey("PlayIntro"));
		// Host.Exceptions holds any exception thrown in scene code, and every scenario here ends
		// by requiring it to be empty.
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StrongmanUnlockedByWinRingsTheBellAndOpensTheViewer()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "MINI_GAME_END", "SplorbItemScanned", "MainGuiOsitClicked");
		List<string> written = World.Written();
		PlayerData.Initialize();
		GameObject player = null, game = null, hammer = null, gui = null, bell = null, hitter = null;
		Camera mainCamera = null, gameCamera = null;
		Host.Load(() =>
		{
			World.Object("Flash").AddComponent<OpenOsit>();
			mainCamera = World.Object("Main Camera").AddComponent<Camera>();
			World.Object("Main GUI").AddComponent<MainGui>();
			World.Object("ActivityMonitor").AddComponent<ActivityMonitor>();
			player = Player();
			game = World.Object("StrongManGamePrefab");
			game.AddComponent<StrongManGravity>();
			gameCamera = World.Object("Game Camera", game).AddComponent<Camera>();
			gameCamera.enabled = false;
			gui = World.Object("StrongManGui", game);
			gui.AddComponent<Animation>();
			StrongManGui strongMan = gui.AddComponent<StrongManGui>();
			strongMan.enabled = false;
			strongMan.m_WedgeComponent = World.Object("Wedge", game);
			strongMan.m_WedgeComponent.AddComponent<Rigidbody>();
			strongMan.m_WedgeComponent.AddComponent<HingeJoint>();
			strongMan.m_HitBoardComponent = World.Object("HitBoard", game);
			strongMan.m_HitBoardComponent.AddComponent<Rigidbody>();
			hammer = World.Object("Hammer", game);
			hammer.AddComponent<StrongManGame>().m_Gui = gui;
			bell = World.Object("Bell", game);
			bell.AddComponent<AudioSource>();
			bell.AddComponent<StrongGameBellRung>();
			hitter = World.Object("BellHitter", game);
			hitter.AddComponent<BellHitter>();
		});
		// Both prefabs are registered under StrongManResources before the first Step, and the
		// hammer prefab carries its own StrongManGame.
		GameObject avatar = new GameObject("Male_Hammer");
		avatar.AddComponent<Animation>();
		Host.Register("StrongManResources/Male_Hammer", avatar);
		GameObject hammerPrefab = new GameObject("HammerPrefab");
		hammerPrefab.AddComponent<StrongManGame>();
		Host.Register("StrongManResources/HammerPrefab", hammerPrefab);
		Host.Step();

		Host.TriggerEnter(hammer, player);
		// Entering the hammer switches to the game camera and turns the player to a yaw of 196.966
		// degrees, checked to two decimals.
		Assert.True(gameCamera.enabled && !mainCamera.enabled);
		Assert.Equal(196.966f, player.transform.eulerAngles.y, 2);
		// Typing win is the input behind the strongman.win start event asserted below.
		Host.Type("win");
		Host.Step();
		Host.Click(895, 370); // the fulcrum slider, halfway
		Host.Step();
		Host.Click(850, 575); // swing
		Host.Step();
		// The swing starts exactly one clip on the GUI's animation.
		Assert.Single(Host.Played(gui.animation));
		// The force trigger is sent by hand, then 0.2 seconds run before the hitter strikes the
		// bell.
		Host.Send(gui, "OnApplyForceTrigger");
		Host.Run(0.2f);
		Host.CollisionEnter(bell, hitter);
		Host.Step();

		Assert.Equal(new[] { "MINI_GAME_START strongman.win", "SplorbItemScanned leverTest", "MainGuiOsitClicked", "MINI_GAME_END strongman.hammer" }, heard);
		Assert.Equal(new[] { "1,13", "1,14" }, written);
		Assert.Contains("$.u3dobject.callFlashFunction(flash_content,openSplorb(leverTest))", World.Calls);
		// Everything given back, and a new hammer to play again.
		Assert.True(mainCamera.enabled && !gameCamera.enabled && GameObject.Find("/Main GUI").GetComponent<MainGui>().enabled);
		Assert.True(player.GetComponent<ThirdPersonController>().enabled && player.transform.Find("Skin1").renderer.enabled);
		Assert.Null(GameObject.Find("StrongmanAvatar"));
		// There are two components: the hammer built in the scene plus one more from the
		// registered HammerPrefab.
		Assert.Equal(2, game.GetComponentsInChildren<StrongManGame>().Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SplorbFiveSwipeAtTheTrainFixesAndRunsIt()
	{
		World.Reset();
		List<string> heard = World.Listen("SplorbItemScanned", "INVALID_SWIPE");
		List<string> written = World.Written();
		PlayerData.Initialize();
		PlayerData.AddAchievement(new AchievementResponse(4, 2));
		// As in the rocket ride, slots 0 to 3 of the WheelAxle list are filled before the scene
		// loads.
		for (int i = 0; i < 4; i++) SplorbData.SetItemOnList("WheelAxleSplorbList", i);
		GameObject player = null, train = null;
		Host.Load(() =>
		{
			player = Player();
			train = World.Object("Train");
			train.AddComponent<Animation>();
			train.AddComponent<WheelAxleTrigger>().m_WinAudio = Host.Clip("win", 1);
		});
		Host.Step();

		Host.Press(KeyCode.Alpha5, true);	// Shift+5 pressed on the way in and let go inside: the release fixes nothing
		Host.Step();
		Host.TriggerEnter(train, player);
		Host.Step();
		// The label text starts with Fix Train followed by its position, so only that prefix is
		// matched.
		Assert.Contains("Label Fix Train @(x:", string.Join("|", Host.Drawn));
		Assert.Empty(Host.Played(train.animation));
		// Splorb 5 is swiped with the player inside, then 5.1 seconds run, long enough for both
		// train clips to have started.
		Messenger<string, string>.Invoke("RfidCardSwiped", "Splorb 5", "");
		Host.Run(5.1f);

		Assert.Equal(new[] { "SplorbItemScanned wheelGame" }, heard);
		Assert.Equal(new[] { "2,17" }, written);
		Assert.Equal(1, PlayerPrefs.GetInt("WheelAndAxleParts"));
		Assert.Equal(new[] { "splorbed", "Train_rolling_new" }, Host.Played(train.animation));
		Assert.True(player.GetComponent<SplorbItemInstantiator>().enabled);
		// The trigger component is gone afterwards, so the train cannot be fixed a second time.
		Assert.Null(train.GetComponent<WheelAxleTrigger>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LaunchersOpenTheViewerOnPalsMessage()
	{
		World.Reset();
		List<string> heard = World.Listen("MainGuiOsitClicked");
		List<string> written = World.Written();
		GameObject player = null;
		GameObject[] launchers = null;
		Host.Load(() =>
		{
			World.Object("Flash").AddComponent<OpenOsit>();
			player = World.Object("Player");
			launchers = new[] { World.Object("Pal1"), World.Object("Pal2"), World.Object("Pal3"), World.Object("Pal4") };
			launchers[0].AddComponent<LaunchVutron>();
			launchers[1].AddComponent<LaunchVutron2>();
			launchers[2].AddComponent<ReminderLauncher>();
			launchers[3].AddComponent<ReminderLauncherasdf>();
		});
		Host.Step();

		// Each of the four launchers is entered twice, eight entries in all, yet only seven viewer
		// opens and one MainGuiOsitClicked are expected.
		foreach (GameObject launcher in launchers)
		{
			Host.TriggerEnter(launcher, player);
			Host.TriggerEnter(launcher, player);
		}

		Assert.Equal(7, World.Calls.FindAll(c => c == "$.u3dobject.callFlashFunction(flash_content,openOsit(palMessage))").Count);
		Assert.Equal(new[] { "MainGuiOsitClicked" }, heard);
		Assert.Equal(new[] { "1,16" }, written);
		Assert.Empty(Host.Exceptions);
	}
}
