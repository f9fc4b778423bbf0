// The mini-games of the carnival: pulley crane, hook and weights, RC car ramp, water shoot.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	// What every mini-game takes and gives back: the main GUI, the cameras, the player and the activity monitor.
	static GameObject Carnival()
	{
		PlayerData.Initialize();
		ExternalInterface.flashID = "flash_content";
		GameObject gui = World.Object("Main GUI");
		gui.AddComponent<MainGui>();
		SplorbsGui splorbs = gui.AddComponent<SplorbsGui>();
		splorbs.m_LeverFulcrumTextures = splorbs.m_InclineTextures = splorbs.m_ScrewTextures = splorbs.m_PulleyTextures = splorbs.m_WheelAxleTextures = new Texture2D[6];
		gui.AddComponent<Zone2SplorbProgress>();
		World.Object("Main Camera").AddComponent<Camera>();
		GameObject player = World.Object("Player");
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<SplorbItemInstantiator>();
		World.Object("HeadBox", player);
		World.Object("ActivityMonitor").AddComponent<MinigameActivityMonitor>();
		return player;
	}

	static List<string> Written()
	{
		List<string> written = new List<string>();
		Messenger<AchievementRequest>.AddListener("achievement_complete", a => written.Add(a.QuestId + "," + a.Id));
		return written;
	}

	#region pulley crane

	class Pulley
	{
		public GameObject Trigger, Magnet, Top, Frame, Train;
		public PulleyGui Gui;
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
			p.Top = World.Object("pulleyBigTop", p.Frame);
			p.Magnet = World.Object("Magnet", World.Object("MagnetPositioner", p.Top));
			p.Magnet.AddComponent<Animation>();
			p.Magnet.AddComponent<AddObjectToMagnet>();
			p.Gui = World.Object("Gui", game).AddComponent<PulleyGui>();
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
				p.Items[i].AddComponent<Rigidbody>().isKinematic = true;
				p.Items[i].AddComponent<PulleyItem>();
			}
			p.Trigger = World.Object("PulleyTrigger");
			p.Trigger.AddComponent<TriggerPulleyGui>();
		});
		PlayerPrefs.SetInt("PulleyHoistingRope", 1);
		Host.Step();
		Host.TriggerEnter(p.Trigger, GameObject.Find("/Player"));
		Host.Step();
		return p;
	}

	// One lift through the play button; the magnet meets the item on its way down.
	static void Lift(Pulley p, GameObject item)
	{
		Host.Click(847, 611);
		Host.Step();
		if (item != null) Host.TriggerEnter(p.Magnet, item);
		Host.Run(5.1f);
	}

	[Fact]
	public void PulleyCraneFillsTheCartsAndTheThirdTrainMoveEarnsTheSplorb()
	{
		World.Reset();
		List<string> heard = World.Listen("MINI_GAME_START", "SplorbItemScanned");
		List<string> written = Written();
		Pulley p = PulleyScene();

		Host.Click(815, 378.5f);	// three quarters down the left slider
		Messenger<int>.Invoke("PulleyGameXSlider", 50);	// the tablet's right pad
		Host.Step();
		Assert.Equal(-0.726f, p.Top.transform.localPosition.z, 3);
		Assert.Equal(0.686f, p.Frame.transform.localPosition.x, 3);

		for (int i = 0; i < 6; i++)
		{
			Lift(p, p.Items[i]);
			Host.TriggerEnter(p.Items[i], p.Carts[i / 2]);
			Host.Run(3.1f);
		}

		Assert.Equal(new[] { "Train Move 1", "Train Move 2", "Train Move 3" }, Host.Played(p.Train.animation));
		Assert.Equal(new[] { "MINI_GAME_START MINI_GAME_ID_PULLEY", "SplorbItemScanned pulleyBigTop" }, heard);
		Assert.Equal(new[] { "4,2" }, written);
		Assert.Contains("$.u3dobject.callFlashFunction(flash_content,openSplorb(pulleyBigTop))", World.Calls);
		Assert.False(p.Gui.enabled);
	}

	[Fact]
	public void PulleyLiftWithAPickupLoadsTheCartAndGivesTheLiftButtonBack()
	{
		World.Reset();
		List<string> heard = World.Listen("PulleyGameCartLoadCount");
		Pulley p = PulleyScene();

		Lift(p, p.Items[0]);
		Assert.Null(p.Items[0].transform.parent);
		Assert.False(p.Items[0].rigidbody.isKinematic);
		Assert.Equal(new[] { "PulleyGameCartLoadCount 0", "PulleyGameCartLoadCount 1" }, heard);
		Assert.Contains(Host.Drawn, d => d.StartsWith("Texture cartHalf "));

		Lift(p, null);
		Assert.Equal(new[] { "Down", "Up", "Down", "Up" }, Host.Played(p.Magnet.animation));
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
			World.Object("HookNPulley", World.Object("HookNPulleyDONOTMOVE", rope)).SetActive(false);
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
			Host.Send(items[i], "OnMouseDown");
			Assert.False(items[i].rigidbody.isKinematic);
			Host.TriggerEnter(hookTrigger, items[i]);
			Assert.Same(items[i].rigidbody, hinge.connectedBody);
			Host.TriggerEnter(player, swap);
			Host.TriggerEnter(release, items[i]);
			Assert.Null(hinge.connectedBody);
		}
		Host.TriggerEnter(player, swap);
		Host.TriggerEnter(hookTrigger, items[3]);

		Assert.Equal(new[] { "PulleyAddObject True", "PulleyAddObject True", "PulleyAddObject True", "PulleySwapToHeavyHook", "PulleyAddObject False" }, heard);
		foreach (string e in new[] { "PulleyMoveAway", "PulleyMoveForward", "PulleyBottomToTop", "PulleyTopToMid", "PulleyMidToBottom", "PulleyTopToBottom" })
			Messenger.Invoke(e);
		Assert.Equal(new[] { "Front to Back", "Back to Front" }, Host.Played(horizontal));
		Assert.Equal(new[] { "Bottom to Top", "Top to Middle", "Middle to Bottom", "Top to Bottom" }, Host.Played(vertical));
		Assert.Empty(Host.Exceptions);
	}

	#endregion
}
