// The start: the host's part for the loading scene. It starts the achievement service stand-in, builds the
// loading scene's objects, answers the page's calls as the page would, and steps frames until the game loads
// its first level. Usage: dotnet run --project example -- [questId-id ...]
using System;
using AchievementService;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		using (AchievementServer server = AchievementServer.Start(0, args))
		{
			bool asked = false;
			string level = null;
			Host.ExternalCalled += (name, callArgs) => asked |= name == "getIPForUnity";
			Host.LevelLoading += name => level = name;
			Host.Load(() =>
			{
				LoadingScene loading = new GameObject("LoadingScene").AddComponent<LoadingScene>();
				loading.m_QualityOptionTextures = new[] { Host.Texture("Fantastic"), Host.Texture("Good"), Host.Texture("Fast") };
				loading.m_QualityCheckTextures = new[] { Host.Texture("CheckUp"), Host.Texture("CheckDown") };
				loading.m_QualityRadioTextures = new[] { Host.Texture("RadioOff"), Host.Texture("RadioOn") };
				loading.m_QualityBgTexture = Host.Texture("QualityBg");
				new GameObject("IpPortUtility").AddComponent<IpPortUtility>();
			});
			if (!asked)
			{
				Console.WriteLine("The game did not ask the page for the service's address.");
				return 1;
			}
			// The page's answer: the three parts of the service's address.
			Host.SendMessage("IpPortUtility", "SetURL", server.BaseUrl);
			Host.SendMessage("IpPortUtility", "SetAchievementListURL", "/session/achievement/list");
			Host.SendMessage("IpPortUtility", "SetAddAchievementURL", "/session/achievement?json=");
			Host.RunUntil(() => level != null, 300);
			Console.WriteLine("Level: " + (level ?? "none"));
			// Empty: no spawn point, the player starts where the level places it.
			Console.WriteLine("Spawn point: \"" + PlayerData.SpawnLocation + "\"");
			return level != null ? 0 : 1;
		}
	}
}
