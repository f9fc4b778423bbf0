using System.Collections;
using System.Linq;
using System.Reflection;
using SmartFoxClientAPI;
using UnityEngine;
using Xunit;

// The game-server login (AutomatedLogin on the SmartFox stand-in).
public class LoginTests
{
	[Fact]
	public void ConnectsToTheSettingLogsInOnceAndUnregistersOnTheRoomList()
	{
		World.Reset();
		SmartFox.Connection = null;
		Hashtable rooms = null;
		OnRoomListUpdateDelegate watch = r => rooms = r;
		SFSEvent.onRoomListUpdate += watch;
		AutomatedLogin login = null;
		Host.Load(() =>
		{
			login = World.Object("Login").AddComponent<AutomatedLogin>();
			login.serverIP = "127.0.0.1";
		});
		Host.Run(1f);
		SFSEvent.onRoomListUpdate -= watch;

		Assert.True(SmartFox.Connection.IsConnected());
		Assert.Equal(1, ((Hashtable)rooms[1])["userCount"]);
		Assert.Contains("getIP()", World.Calls);
		foreach (string name in new[] { "onConnection", "onLogin", "onRoomListUpdate", "onDebugMessage" })
		{
			System.Delegate handlers = (System.Delegate)typeof(SFSEvent).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			Assert.True(handlers == null || handlers.GetInvocationList().All(d => d.Target != login), name);
		}
	}
}
