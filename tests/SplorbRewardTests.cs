// Splorb progress, badges and summoning, and the reward cards.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SplorbRewardTests
{
	/// <summary>
	/// Six textures per machine named by prefix and index, lever0 to lever5; the pulley badge read
	/// later must be pulley1.
	/// </summary>
	static Texture2D[] Badges(string name) { return Enumerable.Range(0, 6).Select(i => Host.Texture(name + i)).ToArray(); }

	[Fact]
	public void AScannedItemMovesItsCountLabelAndBadge()
	{
		World.Reset();
		List<string> earned = new List<string>();
		// The five ints of each SPLORB_EARNED are joined digit by digit, so (0, 0, 0, 1, 0) is
		// recorded as 00010.
		Messenger<int, int, int, int, int>.AddListener("SPLORB_EARNED", (a, b, c, d, e) => earned.Add("" + a + b + c + d + e));
		List<string> swiped = World.Listen("RfidCardSwiped");
		SplorbsGui badges = null;
		Host.Load(() =>
		{
			GameObject gui = World.Object("Main GUI");
			badges = gui.AddComponent<SplorbsGui>();
			badges.m_LeverFulcrumTextures = Badges("lever");
			badges.m_InclineTextures = Badges("incline");
			badges.m_ScrewTextures = Badges("screw");
			badges.m_PulleyTextures = Badges("pulley");
			badges.m_WheelAxleTextures = Badges("wheel");
			gui.AddComponent<Zone2SplorbProgress>();
		});
		Host.Step();
		Messenger<string>.Invoke("SplorbItemScanned", "pulleyFlag");
		// The same item is scanned twice: both scans must raise 00010, yet the label counts it
		// only once, as 1 of 4.
		Messenger<string>.Invoke("SplorbItemScanned", "pulleyFlag");
		Host.Run(2f);
		// The badge style is a private field, so it is read by reflection to see which texture it
		// now shows.
		GUIStyle pulley = (GUIStyle)typeof(SplorbsGui).GetField("m_PulleyStyle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(badges);

		Assert.Equal(new[] { "00010", "00010" }, earned);
		Assert.Contains("Label Pulley Splorb: 1 of 4 @(x:824, y:688, width:200, height:20)", Host.Drawn);
		Assert.Equal("pulley1", pulley.normal.background.name);
		// A click at (400, 40) must swipe card Splorb 3 with an empty second argument, which is
		// why the recorded line ends in a space.
		Host.Click(400, 40);
		Host.Step();
		Assert.Equal(new[] { "RfidCardSwiped Splorb 3 " }, swiped);
	}

	[Fact]
	public void AFullSplorbSummonsItsMachineAndAnEmptyOneShowsTheFailureIconForItsDuration()
	{
		World.Reset();
		Host.Register("GenericSplorbs/Pulley", new GameObject("Pulley"));
		Host.Register("RollWheel/SplorbParticle", new GameObject("SplorbParticle"));
		Host.Load(() =>
		{
			GameObject player = World.Object("Player");
			player.AddComponent<SplorbItemInstantiator>();
			World.Object("HeadBox", player);
			NoSplorbingAllowed failure = World.Object("Main GUI").AddComponent<NoSplorbingAllowed>();
			failure.m_AudioClips = new[] { "lever", "incline", "screw", "pulley", "wheel" }.Select(n => Host.Clip(n, 1)).ToArray();
			failure.m_Icon = Host.Texture("NoSplorb");
		});
		SplorbData.Initialize();
		// Setting indexes 0 to 3 fills all four pulley items.
		for (int i = 0; i < 4; i++) SplorbData.SetItemOnList(SplorbData.PULLEY_LIST, i);
		// With right shift held, 3 summons the pulley to (0, 4, 3); with shift still held, 1 asks
		// for the lever, whose list is empty.
		Host.Hold(KeyCode.RightShift, true);
		Host.Press(KeyCode.Alpha3);
		Host.Step();

		Assert.Equal(new Vector3(0, 4, 3), GameObject.Find("/Pulley").transform.position);
		Host.Press(KeyCode.Alpha1);
		Host.Step();
		// The icon is 71 square, and 476.5 + 35.5 = 512, 348.5 + 35.5 = 384, so its centre is at
		// (512, 384).
		string icon = "Texture NoSplorb @(x:476.5, y:348.5, width:71, height:71)";
		Assert.Contains(icon, Host.Drawn);
		Assert.Equal(new[] { "lever" }, Host.Played(GameObject.Find("/Player/HeadBox").GetComponent<AudioSource>()));
		// Still drawn after 1.9 but gone after 2.1, so the icon lasts about two units of run time.
		Host.Run(1.9f);
		Assert.Contains(icon, Host.Drawn);
		Host.Run(0.2f);
		Assert.DoesNotContain(icon, Host.Drawn);
	}

	[Fact]
	public void ARewardCardRunsItsRewardAndGivesThePlayerBackAndAbortEndsOneEarly()
	{
		World.Reset();
		// Both button messages go into one list so their order can be checked.
		List<string> heard = World.Listen("MainGuiDisableButtons", "MainGuiEnableButtons");
		Host.Register("Rewards/MaleJetpack", new GameObject("MaleJetpack"));
		Host.Register("Rewards/Boot", new GameObject("Boot"));
		GameObject hotFoot = new GameObject("HotFoot");
		// The hot foot prefab starts emitting, so the player's HotFootL showing false after the
		// abort is a change the reward made.
		hotFoot.AddComponent<ParticleEmitter>().emit = true;
		Host.Register("Rewards/HotFoot", hotFoot);
		GameObject player = null, skin = null;
		ThirdPersonController controller = null;
		Host.Load(() =>
		{
			player = World.Object("Player");
			controller = player.AddComponent<ThirdPersonController>();
			skin = World.Object("Skin1", player);
			World.Object("Skin2", player);
			// The full leg chains are built so the boot can later be found under LLeg4.
			World.At("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/LLeg5/LAnkle/LBall");
			World.At("/Player/Root/RHip/RLeg1/RLeg2/RLeg3Knee/RLeg4/RLeg5/RAnkle/RBall");
			World.Object("Rewards").AddComponent<RewardCards>();
		});
		Host.Step();
		// Reward 1 must hide the skin, lock the controller and spawn MaleJetpack at once, then
		// undo all three within 13.
		Messenger<string, string>.Invoke("RfidCardSwiped", "Reward 1", "");

		Assert.False(skin.active);
		Assert.False(controller.enabled);
		Assert.NotNull(GameObject.Find("/MaleJetpack"));
		Host.Run(13f);
		Assert.True(skin.active);
		Assert.True(controller.enabled);
		Assert.Null(GameObject.Find("/MaleJetpack"));
		Messenger.Invoke("ABORT_REWARD");
		// The abort with no reward running adds no button message, so only one disable and enable
		// pair is heard.
		Assert.Equal(new[] { "MainGuiDisableButtons", "MainGuiEnableButtons" }, heard);

		// The boots, aborted after a second, then worn again: the first boots' wait ends no one's.
		Messenger<string, string>.Invoke("RfidCardSwiped", "Reward 4", "");
		// The boots raise walkSpeed to 30; the abort after 1 must bring it back to 6 and remove
		// the boot, the hot foot emission and the player's audio source.
		Assert.Equal(30, controller.walkSpeed);
		Host.Run(1f);
		Messenger.Invoke("ABORT_REWARD");
		Host.Step();
		Assert.Equal(6, controller.walkSpeed);
		Assert.Null(GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/BootL"));
		Assert.False(GameObject.Find("/Player/HotFootL").particleEmitter.emit);
		Assert.Null(player.GetComponent<AudioSource>());
		Messenger<string, string>.Invoke("RfidCardSwiped", "Reward 4", "");
		// Checked 19.5 after the second swipe, the boots must still be on at speed 30.
		Host.Run(19.5f);
		Assert.Equal(30, controller.walkSpeed);
		Assert.NotNull(GameObject.Find("/Player/Root/LHip/LLeg1/LLeg2/LLeg3Knee/LLeg4/BootL"));
	}
}
