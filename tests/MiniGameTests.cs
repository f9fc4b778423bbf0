// The mini-games of the carnival: pulley crane, hook and weights, RC car ramp, water shoot.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	// What every mini-game takes and gives back: the main GUI, the cameras, the player and the activity monitor.
	static GameObject Carnival()
	{
		// Sets up what every mini-game scene here shares; it is called inside Host.Load, so it
		// runs as part of the scene.
		PlayerData.Initialize();
		// The flash ID is the name that appears in every callFlashFunction string asserted in
		// these scenarios.
		ExternalInterface.flashID = "flash_content";
		GameObject gui = World.Object("Main GUI");
		gui.AddComponent<MainGui>();
		SplorbsGui splorbs = gui.AddComponent<SplorbsGui>();
		// All five texture fields share one six-element array, as in the rocket ride setup.
		splorbs.m_LeverFulcrumTextures = splorbs.m_InclineTextures = splorbs.m_ScrewTextures = splorbs.m_PulleyTextures = splorbs.m_WheelAxleTextures = new Texture2D[6];
		gui.AddComponent<Zone2SplorbProgress>();
		World.Object("Main Camera").AddComponent<Camera>();
		GameObject player = World.Object("Player");
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<SplorbItemInstantiator>();
		World.Object("HeadBox", player);
		World.Object("ActivityMonitor").AddComponent<MinigameActivityMonitor>().m_InactivityClips = new[] { Host.Clip("mom1", 1), Host.Clip("mom2", 1) };
		return player;
	}

	#region pulley crane

	/// <summary>
	/// Holds the pulley scene's objects so that each scenario and Lift can reach them after
	/// loading.
	/// </summary>
	class Pulley
	{
		public GameObject Trigger, Magnet, Top, Frame, Train;
		public PulleyGui Gui;
		/// <summary>
		/// Three carts take six items, two each: item i goes to cart i / 2.
		/// </summary>
		public GameObject[] Carts = new GameObject[3], Items = new GameObject[6];
	}

	static Pulley PulleyScene()
	{
		Pulley p = new Pulley();
		Host.Load(() =>
		{
			GameObject player = Carnival();
			GameObject game = World.Object("PulleyGame");
			World.Object("Camera", game).AddComponent<Camera>();
			p.Frame = World.Object("Pulley_Frame", game);
			// The magnet hangs under MagnetPositioner under the top, so moving the top with the
			// slider carries the magnet along.
			p.Top = World.Object("pulleyBigTop", p.Frame);
			p.Magnet = World.Object("Magnet", World.Object("MagnetPositioner", p.Top));
			p.Magnet.AddComponent<Animation>();
			p.Magnet.AddComponent<AddObjectToMagnet>();
			p.Gui = World.Object("Gui", game).AddComponent<PulleyGui>();
			// The GUI stays off until the trigger opens the game.
			p.Gui.enabled = false;
			p.Gui.m_CartEmpty = Host.Texture("cartEmpty");
			p.Gui.m_CartHalfEmpty = Host.Texture("cartHalf");
			p.Gui.m_CartFull = Host.Texture("cartFull");
			p.Train = World.Object("Train", game);
			p.Train.AddComponent<Animation>();
			p.Train.AddComponent<PulleyMoveTrain>();
			for (int i = 0; i < 3; i++)
			{
				p.Carts[i] = World.Object("Cart" + i, p.Train);
				p.Carts[i].AddComponent<PulleyCart>();
				World.Object("DropHelper", p.Carts[i]);
			}
			for (int i = 0; i < 6; i++)
			{
				p.Items[i] = World.Object("Item" + i, game);
				// Items start kinematic, and a lift that catches one must leave it non-kinematic,
				// as the second pulley scenario checks.
				p.Items[i].AddComponent<Rigidbody>().isKinematic = true;
				p.Items[i].AddComponent<PulleyItem>();
			}
			p.Trigger = World.Object("PulleyTrigger");
			p.Trigger.AddComponent<TriggerPulleyGui>();
		});
		// The rope flag is set before the first Step, so it is already in place when the scene
		// starts and the trigger is entered.
		PlayerPrefs.SetInt("PulleyHoistingRope", 1);
		Host.Step();
		// Every pulley scenario starts already inside the game, with the trigger entered and one
		// frame run.
		Host.TriggerEnter(p.Trigger, GameObject.Find("/Player"));
		Host.Step();
		return p;
	}

	// One lift through the play button; the magnet meets the item on its way down.
	static void Lift(Pulley p, GameObject item)
	{
		Host.Click(847, 611);
		Host.Step();
		// A null item makes an empty lift, with the magnet going down and up with nothing to
		// catch.
		if (item != null) Host.TriggerEnter(p.Magnet, item);
		// 5.1 seconds are run so that the lift plays out before the next click.
		Host.Run(5.1f);
	}

	[Fact]
	public void PulleyCraneFillsTheCartsAndTheThirdTrainMoveEarnsTheSplorb()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "SplorbItemScanned");
		List<string> written = World.Written();
		Pulley p = PulleyScene();

		Host.Click(815, 378.5f);	// three quarters down the left slider
		Messenger<int>.Invoke("PulleyGameXSlider", 50);	// the tablet's right pad
		Host.Step();
		// The top's z and the frame's x are compared to three decimals after both sliders have
		// moved.
		Assert.Equal(-0.726f, p.Top.transform.localPosition.z, 3);
		Assert.Equal(0.686f, p.Frame.transform.localPosition.x, 3);

		// Items 0 and 1 go to cart 0, items 2 and 3 to cart 1, and items 4 and 5 to cart 2; each
		// drop is followed by 3.1 seconds.
		for (int i = 0; i < 6; i++)
		{
			Lift(p, p.Items[i]);
			Host.TriggerEnter(p.Items[i], p.Carts[i / 2]);
			Host.Run(3.1f);
		}

		// Each filled cart moves the train once, giving three moves for three carts.
		Assert.Equal(new[] { "Train Move 1", "Train Move 2", "Train Move 3" }, Host.Played(p.Train.animation));
		Assert.Equal(new[] { "MINI_GAME_START MINI_GAME_ID_PULLEY", "SplorbItemScanned pulleyBigTop" }, heard);
		Assert.Equal(new[] { "4,2" }, written);
		Assert.Contains("$.u3dobject.callFlashFunction(flash_content,openSplorb(pulleyBigTop))", World.Calls);
		// After the splorb is earned, the pulley GUI is closed.
		Assert.False(p.Gui.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PulleyLiftWithAPickupLoadsTheCartAndGivesTheLiftButtonBack()
	{
		World.Reset();
		List<string> heard = World.Listen("PulleyGameCartLoadCount");
		Pulley p = PulleyScene();

		Lift(p, p.Items[0]);
		// After a lift with a catch, the item is no longer parented to the magnet and falls under
		// physics.
		Assert.Null(p.Items[0].transform.parent);
		Assert.False(p.Items[0].rigidbody.isKinematic);
		// The count is heard as 0 first, then as 1 after the one loaded item.
		Assert.Equal(new[] { "PulleyGameCartLoadCount 0", "PulleyGameCartLoadCount 1" }, heard);
		// With one item loaded, the GUI draws the half-full cart texture.
		Assert.Contains(Host.Drawn, d => d.StartsWith("Texture cartHalf "));

		Lift(p, null);
		// Two lifts give two Down, Up pairs, and the empty lift still animates the magnet.
		Assert.Equal(new[] { "Down", "Up", "Down", "Up" }, Host.Played(p.Magnet.animation));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PulleyExitGivesEverythingBackAndTheTabletsCancelClosesItToo()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "MINI_GAME_END");
		Pulley p = PulleyScene();
		GameObject gui = GameObject.Find("/Main GUI"), player = GameObject.Find("/Player");
		// Inside the game the main camera is off, which gives the later enabled check its meaning.
		Assert.False(GameObject.Find("/Main Camera").camera.enabled);

		Host.Click(975, 622);	// exit
		Host.Step();
		// A tablet lift sent after the exit must play nothing, because the GUI is already closed.
		Messenger.Invoke("PulleyGameLift");
		Host.Step();
		Assert.False(p.Gui.enabled);
		Assert.Empty(Host.Played(p.Magnet.animation));
		Assert.True(GameObject.Find("/Main Camera").camera.enabled);
		Assert.False(GameObject.Find("/PulleyGame/Camera").camera.enabled);
		Assert.True(player.GetComponent<ThirdPersonController>().enabled && player.GetComponent<SplorbItemInstantiator>().enabled);
		Assert.True(gui.GetComponent<MainGui>().enabled && gui.GetComponent<SplorbsGui>().enabled && gui.GetComponent<Zone2SplorbProgress>().enabled);
		Assert.True(GameObject.Find("/ActivityMonitor").GetComponent<MinigameActivityMonitor>().enabled);

		Host.TriggerEnter(p.Trigger, player);
		// The listener records this tablet MINI_GAME_END itself as well as the game's own, which
		// is why the expected list ends with two ends.
		Messenger<string>.Invoke("MINI_GAME_END", "MINI_GAME_ID_PULLEY");
		Assert.False(p.Gui.enabled);
		Assert.Equal(new[] { "MINI_GAME_START MINI_GAME_ID_PULLEY", "MINI_GAME_END MINI_GAME_ID_PULLEY",
			"MINI_GAME_START MINI_GAME_ID_PULLEY", "MINI_GAME_END MINI_GAME_ID_PULLEY", "MINI_GAME_END MINI_GAME_ID_PULLEY" }, heard);
		Assert.Empty(Host.Exceptions);
	}

	#endregion

	#region hook and weights

	[Fact]
	public void HookHangsItemsTheReleaseTriggerDropsThemAndTheThirdReleaseAsksForTheHeavyHook()
	{
		World.Reset();
		List<string> heard = World.Listen("PulleyAddObject", "PulleySwapToHeavyHook");
		GameObject hookTrigger = null, release = null, swap = null, player = null;
		HingeJoint hinge = null;
		Animation horizontal = null, vertical = null;
		GameObject[] items = new GameObject[4];
		Host.Load(() =>
		{
			PlayerData.Initialize();
			GameObject rope = World.Object("MainRopeNPulleys");
			GameObject hook = World.Object("Hook", World.Object("HookDONOTMOVE", rope));
			hinge = hook.AddComponent<HingeJoint>();
			hook.AddComponent<PulleyHook>();
			hookTrigger = World.Object("HookTrigger", hook);
			hookTrigger.AddComponent<AddObjectToHook>();
			release = World.Object("ReleaseTrigger");
			release.AddComponent<ReleaseObject>();
			swap = World.Object("SwapTrigger");
			swap.AddComponent<SwapPulleyTrigger>();
			player = World.Object("Player");
			for (int i = 0; i < 4; i++)
			{
				items[i] = World.Object("Weight" + i);
				items[i].AddComponent<Rigidbody>().isKinematic = true;
				items[i].AddComponent<PulleyItem>().m_Weight = i < 3 ? WeightTypeEnum.Light : WeightTypeEnum.Heavy;
				items[i].AddComponent<PulleyDrag>();
			}
			GameObject pulleys = World.Object("Pulleys", rope);
			horizontal = pulleys.AddComponent<Animation>();
			pulleys.AddComponent<PulleyHorizontalMove>();
			vertical = World.Object("Block", pulleys).AddComponent<Animation>();
			vertical.gameObject.AddComponent<PulleyVerticalMove>();
		});
		Host.Step();

		for (int i = 0; i < 3; i++)
		{
			// OnMouseDown is sent by hand, and picking a weight up makes it non-kinematic.
			Host.Send(items[i], "OnMouseDown");
			Assert.False(items[i].rigidbody.isKinematic);
			// In each round the weight and then the player enter the hook trigger, and the hinge
			// connects to the weight's rigidbody.
			Host.TriggerEnter(hookTrigger, items[i]);
			Host.TriggerEnter(hookTrigger, player);
			Assert.Same(items[i].rigidbody, hinge.connectedBody);
			// Entering the swap trigger during the light rounds sends no swap event; only the
			// entry after the third release does, as the heard list shows.
			Host.TriggerEnter(player, swap);
			// The release trigger disconnects the hinge and frees the weight.
			Host.TriggerEnter(release, items[i]);
			Assert.Null(hinge.connectedBody);
		}
		Host.TriggerEnter(player, swap);
		// The heavy weight at the light hook is refused, which is heard as PulleyAddObject False.
		Host.TriggerEnter(hookTrigger, items[3]);
		// the heavy hook in place of the light one
		hinge.gameObject.active = false;
		HingeJoint heavy = World.At("/MainRopeNPulleys/HookNPulleyDONOTMOVE/HookNPulley").AddComponent<HingeJoint>();
		GameObject heavyTrigger = World.Object("HookTrigger", heavy.gameObject);
		heavyTrigger.AddComponent<AddObjectToHook>();
		Host.Step();
		Host.TriggerEnter(heavyTrigger, items[3]);
		Assert.Same(items[3].rigidbody, heavy.connectedBody);

		Assert.Equal(new[] { "PulleyAddObject True", "PulleyAddObject True", "PulleyAddObject True", "PulleySwapToHeavyHook", "PulleyAddObject False", "PulleyAddObject True" }, heard);
		// Each pulley message plays one clip: the two horizontal ones on the pulleys and the four
		// vertical ones on the block, in order.
		foreach (string e in new[] { "PulleyMoveAway", "PulleyMoveForward", "PulleyBottomToTop", "PulleyTopToMid", "PulleyMidToBottom", "PulleyTopToBottom" })
			Messenger.Invoke(e);
		Assert.Equal(new[] { "Front to Back", "Back to Front" }, Host.Played(horizontal));
		Assert.Equal(new[] { "Bottom to Top", "Top to Middle", "Middle to Bottom", "Top to Bottom" }, Host.Played(vertical));
		Assert.Empty(Host.Exceptions);
	}

	#endregion

	#region RC car ramp

	/// <summary>
	/// Creates an object named by its path, adds the given components and registers it as the
	/// prefab under that path.
	/// </summary>
	static GameObject Prefab(string path, params System.Type[] components)
	{
		GameObject go = new GameObject(path);
		foreach (System.Type t in components) go.AddComponent(t);
		Host.Register(path, go);
		return go;
	}

	[Fact]
	public void RcRampPoweredSetAndLaunchedPopsTenBalloonsForPlaneRcThePrizeGateAndTheInclineRamp()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "MINI_GAME_END", "SplorbItemScanned");
		List<string> written = World.Written();
		GameObject player = null, power = null, box = null, rcTrigger = null, ramp = null, car = null, end = null, water = null, gate = null, incline = null;
		// Eleven balloons are built, each worth 100 points.
		GameObject[] balloons = new GameObject[11];
		Host.Load(() =>
		{
			player = Carnival();
			GameObject game = World.Object("RC Car Game");
			GameObject powerBox = World.Object("PowerBox", game);
			box = World.Object("Male_RC_Powerbox", powerBox);
			box.AddComponent<Animation>();
			box.AddComponent<Sparks>();
			World.Object("PowerBoxCamera", powerBox).AddComponent<Camera>();
			World.Object("Camera", game).AddComponent<Camera>();
			World.Object("GUI", game).AddComponent<RcCarGui>().enabled = false;
			GameObject objects = World.Object("GameObjects", game);
			ramp = World.Object("Ramp", objects);
			car = World.Object("RC_Car", objects);
			// A replacement car must appear at this same start position, as checked after the
			// first run.
			car.transform.position = new Vector3(20, 1, -1.335485f);
			car.AddComponent<Rigidbody>();
			car.AddComponent<RcCarScript>();
			for (int i = 0; i < balloons.Length; i++) balloons[i] = World.Object("Balloon" + i, objects);
			foreach (GameObject b in balloons) b.AddComponent<PopBalloon>().m_PointValue = 100;
			end = World.Object("EndThrustTrigger", objects);
			water = World.Object("Water", objects);
			water.AddComponent<WaterCollision>();
			World.Object("CAM_Prize_door_opening", World.Object("Prize_door")).AddComponent<Camera>();
			GameObject.Find("CAM_Prize_door_opening").AddComponent<Animation>();
			gate = World.Object("PrizeGate");
			gate.AddComponent<Animation>();
			gate.AddComponent<RcCarGateTrigger>();
			incline = World.Object("InclineTrigger", game);
			incline.AddComponent<RcCarInclineTrigger>();
			power = World.Object("RampPowerTrigger");
			power.AddComponent<RcRampPowerTrigger>();
			rcTrigger = World.Object("RcCarTrigger");
			// Entering the car trigger moves the player to this position.
			rcTrigger.transform.position = new Vector3(15, 0, 75);
			rcTrigger.AddComponent<TriggerGui>();
		});
		// The car prefab carries the same components as the scene car, so the replacement can run
		// as well.
		Prefab("RcCarGame/RcCar", typeof(Rigidbody), typeof(RcCarScript));
		foreach (string path in new[] { "RollWheel/SplorbParticle", "RcCarGame/PoppedBalloon", "RcCarGame/SummonedInclineRamp", "RcCarGame/RcCar Splash Particles", "RcCarGame/PowerSparks" })
			Prefab(path);
		Host.Step();

		// power the ramp: the power box's animation makes its sparks
		Host.TriggerEnter(power, player);
		Host.Click(522, 738);
		Host.Step();
		// The power box's sparks are started by sending its animation message by hand.
		Host.Send(box, "MakeSparks");
		Assert.NotNull(GameObject.Find("SparkParticles"));
		Host.Run(4.5f);
		Assert.Equal(new[] { "Take 001DUPE" }, Host.Played(box.animation));
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// detect; the power trigger is gone after 4.5 seconds.
		Assert.True(power == null);

		// the car game: place and angle, launch; the car runs out and another takes its place
		Host.TriggerEnter(rcTrigger, player);
		Assert.Equal(rcTrigger.transform.position, player.transform.position);
		Host.Click(129, 157.75f);	// the middle of the horizontal slider
		Host.Step();
		Messenger<int>.Invoke("RcCarGameYSlider", 50);
		Assert.Equal(13.235f, ramp.transform.localPosition.x, 3);
		// Euler angles come back in the range 0 to 360, so a tilt of -45.178 degrees reads as
		// 314.822.
		Assert.Equal(360 - 45.178f, ramp.transform.eulerAngles.z, 2);
		// This is the launch click; the car then reaches the end trigger and 5.1 seconds run.
		Host.Click(81, 625);
		Host.Step();
		Host.TriggerEnter(car, end);
		Host.Run(5.1f);
		// The first car is destroyed, again detected through Unity's ==, and a new RC_Car is found
		// at the same path.
		Assert.True(car == null);
		car = GameObject.Find("/RC Car Game/GameObjects/RC_Car");
		Assert.Equal(new Vector3(20, 1, -1.335485f), car.transform.position);

		// Driving into the water creates a SplashParticles object.
		Host.TriggerEnter(water, car);
		Assert.NotNull(GameObject.Find("SplashParticles"));
		// All eleven balloons are popped by the one car.
		foreach (GameObject b in balloons) Host.TriggerEnter(b, car);
		Host.Step();
		// The ramp game opens and ends first, then the car game: planeRC is scanned, and its end
		// comes before the rcGame scan.
		Assert.Equal(new[] { "MINI_GAME_START MINI_GAME_ID_RC_CAR_RAMP", "MINI_GAME_END MINI_GAME_ID_RC_CAR_RAMP", "MINI_GAME_START MINI_GAME_ID_RC_CAR",
			"SplorbItemScanned planeRC", "MINI_GAME_END MINI_GAME_ID_RC_CAR", "SplorbItemScanned rcGame" }, heard);
		Assert.Equal(new[] { "3,6", "3,3", "3,4" }, written);
		Assert.Contains("$.u3dobject.callFlashFunction(flash_content,openSplorb(planeRC))", World.Calls);
		Assert.Equal(new[] { "Door_swing_open" }, Host.Played(gate.animation));

		// the incline ramp can now be summoned, though eleven balloons were popped
		Host.TriggerEnter(incline, player);
		Host.Click(512, 738);
		Host.Step();
		// After the incline trigger and its button at (512, 738), an InclineRamp object exists.
		Assert.NotNull(GameObject.Find("InclineRamp"));
		Assert.Empty(Host.Exceptions);
	}

	#endregion

	#region water shoot

	// A mini-game's trigger and its GUI on one collider, the GUI off until the trigger enables it.
	static GameObject Station(string path, System.Type gui, System.Type trigger)
	{
		GameObject go = World.At(path);
		((Behaviour)go.AddComponent(gui)).enabled = false;
		go.AddComponent(trigger);
		return go;
	}

	static void Target(string path, Vector3 size)
	{
		// Only the box size varies between targets, and their thin sides make the aim checks
		// exact.
		World.At(path).AddComponent<BoxCollider>().size = size;
	}

	static void WaterShootScene()
	{
		Carnival();
		World.At("/Player/Skin1").AddComponent<SkinnedMeshRenderer>();
		World.At("/Player/Skin2").AddComponent<SkinnedMeshRenderer>();
		foreach (string c in new[] { "Green", "Purple", "Red" })
		{
			World.At("/Challenges/" + c + "Challenge/Cameras/ShootCamera").AddComponent<Camera>();
			World.At("/Challenges/" + c + "Challenge/Cameras/AnimationCamera").AddComponent<Camera>();
			World.At("/Challenges/" + c + "Challenge/Animations/Male_HitButton").AddComponent<Animation>();
		}
		foreach (string path in new[] { "/Challenges/GreenChallenge/Animations/Male_Ratchet", "/Challenges/PurpleChallenge/Animations/Male_Wrench",
			"/Challenges/RedChallenge/Animations/Male_Ratchet", "/Challenges/RedChallenge/Sprayer/Male_Wrench", "/Balloon Machine Part" })
			World.At(path).AddComponent<Animation>();
		// These objects are only created at their paths, with no components added.
		foreach (string path in new[] { "Go_bt_3", "Socket_1", "Socket_2", "Wrench_2", "Screws/Screw_vert_3" }) World.At("/Environment/clown_water_game/" + path);
		World.At("/Challenges/GreenChallenge/Sprayer/Cannon/RaycastBegins");
		World.At("/Challenges/PurpleChallenge/Sprayer/Cannon/RaycastBegins");
		World.At("/Challenges/PurpleChallenge/Sprayer/screwGun");
		World.At("/Challenges/RedChallenge/Sprayer/CannonMover/Cannon/RaycastBegins");
		World.At("/Challenges/RedChallenge/Sprayer/HorizontalScrew");
		// Green's target is 0.04 high and purple's is 0.0012 wide, so a single screw step decides
		// between hit and miss.
		Target("/Challenges/GreenChallenge/Clown/TargetCollider", new Vector3(1, 0.04f, 1));
		Target("/Challenges/PurpleChallenge/Clown/TargetCollider", new Vector3(0.0012f, 1, 1));
		Target("/Challenges/RedChallenge/Clown/TargetCollider", new Vector3(1, 1, 1));
		World.At("/Challenges/GreenChallenge/Clown/Balloon").AddComponent<GreenBalloon>();
		World.At("/Challenges/PurpleChallenge/Clown/Balloon").AddComponent<PurpleBalloon>();
		World.At("/Challenges/RedChallenge/Clown/Balloon").AddComponent<RedBalloon>();
		Station("/Challenges/GreenChallenge/Colliders/ScrewGuiCollider", typeof(GreenVerticalScrewGui), typeof(GreenVerticalScrewTrigger));
		Station("/Challenges/GreenChallenge/Colliders/ShootGuiCollider", typeof(GreenShootGui), typeof(GreenShootGuiTrigger));
		Station("/Challenges/PurpleChallenge/Colliders/ScrewGuiCollider", typeof(PurpleHorizontalScrewGui), typeof(PurpleHorizontalScrewTrigger));
		Station("/Challenges/PurpleChallenge/Colliders/ShootGuiCollider", typeof(PurpleShootGui), typeof(PurpleShootGuiTrigger));
		Station("/Challenges/RedChallenge/Colliders/VerticalScrewGuiCollider", typeof(RedVerticalScrewGui), typeof(RedVerticalScrewTrigger));
		Station("/Challenges/RedChallenge/Colliders/HorizontalScrewGuiCollider", typeof(RedHorizontalScrewGui), typeof(RedHorizontalScrewTrigger));
		Station("/Challenges/RedChallenge/Colliders/ShootGuiCollider", typeof(RedShootGui), typeof(RedShootGuiTrigger));
		World.At("/Challenges").AddComponent<ChallengesCompleted>();
		World.At("/Screw_Objects/screwValve").AddComponent<ValveWater>();
		// The valve's two emitters sit under Water Valve Water Jet, where the WaterOn check reads
		// the end splash.
		World.At("/Screw_Objects/screwValve/Water Valve Water Jet/Main Spray").AddComponent<ParticleEmitter>();
		World.At("/Screw_Objects/screwValve/Water Valve Water Jet/End Splash").AddComponent<ParticleEmitter>();
		// green is aimed a step too low, purple (off the origin) a step to the left, red at its balloon
		World.At("/Challenges/RedChallenge").transform.position = new Vector3(0, 20, 0);
		World.At("/Challenges/PurpleChallenge").transform.position = new Vector3(10, 0, 0);
		World.At("/Challenges/RedChallenge/Colliders/ShootGuiCollider").transform.position = new Vector3(3, 20, -30);
		// Green's sprayer at -3.03 sits 0.05 below its target at -2.98, beyond the target's 0.02
		// half height; one step up reaches -2.98.
		World.At("/Challenges/GreenChallenge/Sprayer").transform.localPosition = new Vector3(0, -3.03f, 0);
		// Purple's cannon is at world x 9.999 (the challenge's 10 plus -0.001), left of a target
		// spanning 10.0009 to 10.0021; one step to local 0.001 puts it at 10.001, inside.
		World.At("/Challenges/PurpleChallenge/Sprayer/Cannon").transform.localPosition = new Vector3(-0.001f, 2.91f, 0.05f);
		// Red's sprayer at 20 - 2.45 = 17.55 already matches its target's height.
		World.At("/Challenges/RedChallenge/Sprayer").transform.localPosition = new Vector3(0, -2.45f, 0);
		World.At("/Challenges/GreenChallenge/Clown/TargetCollider").transform.position = new Vector3(0, -2.98f, 5);
		World.At("/Challenges/PurpleChallenge/Clown/TargetCollider").transform.position = new Vector3(10.0015f, 2.91f, 5);
		World.At("/Challenges/RedChallenge/Clown/TargetCollider").transform.position = new Vector3(0, 17.55f, 5);
	}

	static void Enter(string station)
	{
		Host.TriggerEnter(GameObject.Find(station), GameObject.Find("/Player"));
		Host.Step();
	}

	static void ClickAndRun(float x, float y, float seconds)
	{
		Host.Click(x, y);
		Host.Step();
		Host.Run(seconds);
	}

	/// <summary>
	/// Screen positions shared by all screw and shoot panels: one column x and the y of each
	/// button.
	/// </summary>
	const float PanelX = 895, UpY = 207, FireY = 262, ShootExitY = 494, ScrewExitY = 563;

	[Fact]
	public void WaterShootScrewsAimTheCannonsAndTheirShotsPopTheBalloonsForTheScrewGun()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "SplorbItemScanned");
		List<string> written = World.Written();
		// The scene builder is passed to Host.Load directly, and the jet and confetti prefabs are
		// registered before the first Step.
		Host.Load(WaterShootScene);
		// The jet prefab is given a Main Spray child with a particle animator before it is
		// registered.
		GameObject jet = new GameObject("jet");
		World.Object("Main Spray", jet).AddComponent<ParticleAnimator>();
		Host.Register("ClownSquirtGame/Clown Water Jet", jet);
		Prefab("ClownSquirtGame/Confetti");
		Host.Step();

		// green: one step up, then a hit (the tablet's fire during a shot sprays no more, here and below)
		Enter("/Challenges/GreenChallenge/Colliders/ScrewGuiCollider");
		ClickAndRun(PanelX, UpY, 1);
		// One step up moves green's sprayer from -3.03 to -2.98, checked to four decimals.
		Assert.Equal(-2.98f, GameObject.Find("/Challenges/GreenChallenge/Sprayer").transform.localPosition.y, 4);
		ClickAndRun(PanelX, ScrewExitY, 0);
		Enter("/Challenges/GreenChallenge/Colliders/ShootGuiCollider");
		ClickAndRun(PanelX, FireY, 0);
		Messenger.Invoke("WaterShootFire");
		// Seven seconds let the shot land, and the popped balloon ends at zero scale.
		Host.Run(7);
		Assert.Equal(Vector3.zero, GameObject.Find("/Challenges/GreenChallenge/Clown/Balloon").transform.localScale);
		ClickAndRun(PanelX, ShootExitY, 0);

		// purple, from the tablet: one step sideways, then a hit
		List<string> ended = World.Listen("MINI_GAME_END");
		Enter("/Challenges/PurpleChallenge/Colliders/ScrewGuiCollider");
		Messenger.Invoke("WaterShootTopBtnClick");
		Host.Run(1);
		// The tablet's top button moves purple's cannon one step, from -0.001 to 0.001.
		Assert.Equal(0.001f, GameObject.Find("/Challenges/PurpleChallenge/Sprayer/Cannon").transform.localPosition.x, 5);
		ClickAndRun(PanelX, ScrewExitY, 0);
		Assert.Equal(new[] { "MINI_GAME_END MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR" }, ended);
		Enter("/Challenges/PurpleChallenge/Colliders/ShootGuiCollider");
		Messenger.Invoke("WaterShootFire");
		Messenger.Invoke("WaterShootFire");
		Host.Run(7);
		Assert.Equal(new[] { "5,6", "5,7", "5,2" }, written);
		Assert.Contains("$.u3dobject.callFlashFunction(flash_content,openSplorb(screwGun))", World.Calls);
		Assert.False(GameObject.Find("/Challenges/PurpleChallenge/Colliders/ShootGuiCollider").GetComponent<PurpleShootGui>().enabled);

		// red: left unmoved, its exit plays the lose clip; then each screw one step, its own trigger places the player,
		// the shot shows the machine part and the exit plays no lose clip
		RedShootGui red = GameObject.Find("/Challenges/RedChallenge/Colliders/ShootGuiCollider").GetComponent<RedShootGui>();
		// Both lose fields share one clip, so whichever one plays is heard as redLose.
		red.m_LoseAudio1 = red.m_LoseAudio2 = Host.Clip("redLose", 1);
		Enter("/Challenges/RedChallenge/Colliders/ShootGuiCollider");
		ClickAndRun(PanelX, ShootExitY, 0);
		// The player's last AudioSource is the one the red feedback is read from.
		Component[] sources = GameObject.Find("/Player").GetComponents(typeof(AudioSource));
		List<string> redFeedback = Host.Played(sources[sources.Length - 1]);
		Assert.Equal(new[] { "redLose" }, redFeedback);
		Enter("/Challenges/RedChallenge/Colliders/VerticalScrewGuiCollider");
		ClickAndRun(PanelX, UpY, 1);
		ClickAndRun(PanelX, ScrewExitY, 0);
		Enter("/Challenges/RedChallenge/Colliders/HorizontalScrewGuiCollider");
		ClickAndRun(PanelX, UpY, 1);
		ClickAndRun(PanelX, ScrewExitY, 0);
		// The vertical step gives -2.45 + 0.05 = -2.40, and the horizontal step moves the mover's
		// z from 0 to 0.002; the sum of both local positions shows both steps.
		Assert.Equal(new Vector3(0, -2.40f, 0.002f), GameObject.Find("/Challenges/RedChallenge/Sprayer").transform.localPosition + GameObject.Find("/Challenges/RedChallenge/Sprayer/CannonMover").transform.localPosition);
		Enter("/Challenges/RedChallenge/Colliders/ShootGuiCollider");
		// Entering red's shoot station moves the player to the collider's position set in the
		// scene.
		Assert.Equal(new Vector3(3, 20, -30), GameObject.Find("/Player").transform.position);
		ClickAndRun(PanelX, FireY, 0);
		Messenger.Invoke("WaterShootFire");
		Host.Run(8);
		Assert.Equal(new[] { "BalloonMachinePieceHop", "BalloonMachinePieceSpin" }, Host.Played(GameObject.Find("/Balloon Machine Part").animation));
		ClickAndRun(PanelX, ShootExitY, 0);
		Assert.Single(redFeedback);
		// No cannon spray object is left at the root for any of the three colours.
		Assert.All(new[] { "Green", "Purple", "Red" }, c => Assert.Null(GameObject.Find("/" + c + "CannonSpray")));

		// the valve's animation turns its water on
		Host.Send(GameObject.Find("/Screw_Objects/screwValve"), "WaterOn");
		// WaterOn is sent by hand, then one second runs before the emitter is checked.
		Host.Run(1);
		Assert.True(GameObject.Find("/Screw_Objects/screwValve/Water Valve Water Jet/End Splash").particleEmitter.emit);

		// Eight starts, from four screw stations and four shoot visits, plus the screwGun scan
		// after purple's hit.
		Assert.Equal(new[] { "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR", "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_CANNON",
			"MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR", "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_CANNON", "SplorbItemScanned screwGun",
			"MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_CANNON", "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_VER_ADJUSTOR", "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_HOR_ADJUSTOR", "MINI_GAME_START MINI_GAME_ID_WATER_SHOOT_CANNON" }, heard);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RedHorizontalScrewStepsOnFromWhereTheCannonStandsWhenEnteredAgain()
	{
		World.Reset();
		Host.Load(WaterShootScene);
		Transform mover = GameObject.Find("/Challenges/RedChallenge/Sprayer/CannonMover").transform;
		Host.Step();
		// The horizontal screw is entered, stepped once and left, twice over, with the mover's z
		// recorded after each visit.
		float[] z = new float[2];
		for (int i = 0; i < 2; i++)
		{
			Enter("/Challenges/RedChallenge/Colliders/HorizontalScrewGuiCollider");
			ClickAndRun(PanelX, UpY, 1);
			ClickAndRun(PanelX, ScrewExitY, 0);
			z[i] = mover.localPosition.z;
		}
		// The second step must build on the first instead of restarting from zero, and the message
		// shows both values on failure.
		Assert.True(z[1] > z[0] && z[0] > 0, z[0] + " then " + z[1]);
	}

	[Fact]
	public void WaterShootPathPastItsLastGoalIgnoresAFurtherAchievement()
	{
		World.Reset();
		PlayerData.Initialize();
		// Every waypoint achievement is added first, so the path has no goal left.
		foreach (AchievementResponse a in Zone2WaypointUtil.GetWaypointOrder()) PlayerData.AddAchievement(a);
		Host.Load(() => World.Object("WaypointManager").AddComponent<WaterShootWaypointManager>());
		Host.Step();
		// Writing 5,6 at that point must throw nothing.
		AchievementSaver.Initialize().Write(5, 6);
		Assert.Empty(Host.Exceptions);
	}

	#endregion
}
