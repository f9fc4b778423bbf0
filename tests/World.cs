using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Test helper: a fresh world for each test (the engine's state and the game's event bus are static).
static class World
{
	static readonly Type[] s_Buses =
	{
		typeof(Messenger), typeof(Messenger<AchievementRequest>), typeof(Messenger<Nukontroller>), typeof(Messenger<SplorbTypes>),
		typeof(Messenger<bool>), typeof(Messenger<int>), typeof(Messenger<string>), typeof(Messenger<int, int, int, int, int>),
		typeof(Messenger<string, bool>), typeof(Messenger<string, float>), typeof(Messenger<string, string>),
	};

	public static readonly List<string> Calls = new List<string>();

	public static void Reset()
	{
		Host.Reset();
		foreach (Type bus in s_Buses)
			((IDictionary)bus.GetField("eventTable", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		Calls.Clear();
		InputManager.nukontroller = null;
		Host.ExternalCalled += (name, args) => Calls.Add(name + "(" + string.Join(",", args) + ")");
	}

	/// <summary>Records every invocation of the named events on the bus, as "event arg1 arg2".</summary>
	public static List<string> Listen(params string[] events)
	{
		List<string> heard = new List<string>();
		foreach (string name in events)
		{
			Messenger.AddListener(name, () => heard.Add(name));
			Messenger<string>.AddListener(name, a => heard.Add(name + " " + a));
			Messenger<int>.AddListener(name, a => heard.Add(name + " " + a));
			Messenger<bool>.AddListener(name, a => heard.Add(name + " " + a));
			Messenger<string, string>.AddListener(name, (a, b) => heard.Add(name + " " + a + " " + b));
			Messenger<string, bool>.AddListener(name, (a, b) => heard.Add(name + " " + a + " " + b));
		}
		return heard;
	}

	public static GameObject Object(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The object at that scene path ("/A/B"), made where the scene lacks it.</summary>
	public static GameObject At(string path)
	{
		GameObject go = null;
		foreach (string name in path.Trim('/').Split('/'))
		{
			Transform t = go == null ? GameObject.Find("/" + name)?.transform : go.transform.Find(name);
			go = t != null ? t.gameObject : Object(name, go);
		}
		return go;
	}

	/// <summary>Records the achievements written, as "questId,id".</summary>
	public static List<string> Written()
	{
		List<string> written = new List<string>();
		Messenger<AchievementRequest>.AddListener("achievement_complete", a => written.Add(a.QuestId + "," + a.Id));
		return written;
	}
}
