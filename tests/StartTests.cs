// The start: the loading scene, the page's answer, the achievement service (stand-in) and JSONTest's round trip.
using System;
using System.Collections.Generic;
using System.IO;
using AchievementService;
using UnityEngine;
using Xunit;

public class StartTests
{
	// The loading scene as the scene holds it, the page answering getIPForUnity with the service's three URL parts.
	static Func<string> Boot(AchievementServer server)
	{
		string level = null;
		Host.LevelLoading += name => level = name;
		Host.Load(() =>
		{
			LoadingScene loading = World.Object("LoadingScene").AddComponent<LoadingScene>();
			Texture2D[] t = { Host.Texture("a"), Host.Texture("b"), Host.Texture("c") };
			loading.m_QualityOptionTextures = loading.m_QualityCheckTextures = loading.m_QualityRadioTextures = t;
			loading.m_QualityBgTexture = t[0];
			World.Object("IpPortUtility").AddComponent<IpPortUtility>();
		});
		Assert.Equal(new[] { "getIPForUnity()" }, World.Calls);
		Host.SendMessage("IpPortUtility", "SetURL", server.BaseUrl);
		Host.SendMessage("IpPortUtility", "SetAchievementListURL", "/session/achievement/list");
		Host.SendMessage("IpPortUtility", "SetAddAchievementURL", "/session/achievement?json=");
		return () => level;
	}

	[Fact]
	public void BootLoadsTheLevelOfTheLastQuestWithItsSpawnPoint()
	{
		foreach (string[] c in new[] {
			new[] { "", "Cryon", "/PortalsAndSpawns/PlayerStartSpawn" },
			new[] { "0-3 1-1 1-4", "Carnival", "/Paths/Yellow2/Waypoint01" },
			new[] { "1-1 2-3", "Carnival_zone2", "" } }) // no 2-1 yet: the level's own start
		{
			World.Reset();
			using (AchievementServer server = AchievementServer.Start(0, c[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)))
			{
				Func<string> level = Boot(server);
				if (c[1] == "Cryon")
				{
					// A lost tablet holds the load until the player clicks the background.
					Messenger<Nukontroller>.Invoke("NUKONTROLLER_DISCONNECTED", null);
					Host.Run(1f);
					Assert.Null(level());
					Host.Click(10, 10);
				}
				Assert.True(Host.RunUntil(() => level() != null, 300), c[0]);
				Assert.Equal(c[1], level());
				Assert.Equal(c[2], PlayerData.SpawnLocation);
				Assert.Empty(Host.Exceptions);
			}
		}
	}

	[Fact]
	public void SavingAnAchievementReachesTheServiceAndPlayerData()
	{
		World.Reset();
		using (AchievementServer server = AchievementServer.Start(0))
		{
			Func<string> level = Boot(server);
			Host.RunUntil(() => level() != null, 300);
			List<string> heard = World.Listen(PlayerData.ACHIEVEMENT_LIST_UPDATE);
			AchievementSaver.Initialize().Write(1, 4);
			Assert.True(Host.RunUntil(() => server.Achievements.Length > 0, 300));
			WWW list = new WWW(server.BaseUrl + "/session/achievement/list"); // answered after the save's own reply
			Assert.True(Host.RunUntil(() => list.isDone, 300));
			Assert.Equal("{\"achievements\":[\"1-4\"]}", list.data);
			Assert.True(PlayerData.HasAchievement(1, 4));
			Assert.Equal(new[] { "PlayerDataAchievementListUpdate" }, heard);

			// The service goes down: a failed save stays queued and is retried, and after the saver
			// gives up a later achievement starts saving again.
			int port = new Uri(server.BaseUrl).Port;
			server.Dispose();
			AchievementSaver.Initialize().Write(2, 1);
			Host.Run(5, 1f);
			using (AchievementServer again = AchievementServer.Start(port))
				Assert.True(Host.RunUntil(() => again.Achievements.Length > 0, 60, 1f));
			AchievementSaver.Initialize().Write(2, 2);
			Host.Run(300, 1f);
			using (AchievementServer again = AchievementServer.Start(port))
			{
				AchievementSaver.Initialize().Write(2, 3);
				Assert.True(Host.RunUntil(() => again.Achievements.Length == 2, 60, 1f));
				Assert.Equal(new[] { "2-3", "2-2" }, again.Achievements);
			}
		}
	}

	[Fact]
	public void JsonTestLogsInAddsItsAchievementAndListsIt()
	{
		World.Reset();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		using (AchievementServer server = AchievementServer.Start(0))
		{
			Host.Load(() => World.Object("JSONTest").AddComponent<JSONTest>().url = server.BaseUrl);
			Console.SetOut(log);
			try { Host.Run(0.5f); }
			finally { Console.SetOut(console); }
			Assert.Equal(new[] { "55-3" }, server.Achievements);
		}
		Assert.Contains("Achievement List:\n{\"achievements\":[\"55-3\"]}", log.ToString());
	}
}
