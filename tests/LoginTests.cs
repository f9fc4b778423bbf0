// The game-server login (AutomatedLogin on the SmartFox stand-in).
using System.Collections.Generic;
using System.Reflection;
using SmartFoxClientAPI;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void ConnectsToTheSettingLogsInOnceAndUnregistersOnTheRoomList()
	{
		World.Reset();
		// Clearing the static connection first means the IsConnected check below can only pass on
		// a connection made during this load.
		SmartFox.Connection = null;
		List<string> trace = new List<string>();
		// The delegate is held in a variable so that the same instance can be unsubscribed after
		// the run.
		OnDebugMessageDelegate watch = trace.Add;
		SFSEvent.onDebugMessage += watch;
		Host.Load(() => World.Object("Login").AddComponent<AutomatedLogin>().serverIP = "127.0.0.1");
		Host.Run(1f);
		SFSEvent.onDebugMessage -= watch;

		Assert.True(SmartFox.Connection.IsConnected());
		Assert.Equal("Connected to 127.0.0.1:9339", trace[0]);
		Assert.Single(trace, m => m.StartsWith("Login ") && m.EndsWith(" to zone nukoTest"));
		Assert.Contains("getIP()", World.Calls);
		// Each static event field is read by reflection, and null shows that its handler was
		// removed again.
		foreach (string name in new[] { "onConnection", "onConnectionLost", "onLogin", "onRoomListUpdate", "onDebugMessage" })
			Assert.Null(typeof(SFSEvent).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
	}
}
