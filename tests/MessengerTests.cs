// The event bus: every part of the game talks through it.
using System;
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
	[Fact]
	public void ListenersReceiveArgumentsUntilRemoved()
	{
		World.Reset();
		List<string> heard = new List<string>();
		// There is one callback per arity used here: none, one, two and five arguments.
		Callback none = () => heard.Add("none");
		Callback<int> one = a => heard.Add("one " + a);
		Callback<string, bool> two = (a, b) => heard.Add("two " + a + " " + b);
		Callback<int, int, int, int, int> five = (a, b, c, d, e) => heard.Add("five " + (a + b + c + d + e));
		// The same four invocations run twice, once before and once after the listeners are
		// removed.
		Action invoke = () =>
		{
			Messenger.Invoke("TestNone");
			Messenger<int>.Invoke("TestOne", 3);
			Messenger<string, bool>.Invoke("TestTwo", "walk", true);
			Messenger<int, int, int, int, int>.Invoke("TestFive", 1, 2, 3, 4, 5);
		};
		Messenger.AddListener("TestNone", none);
		Messenger<int>.AddListener("TestOne", one);
		Messenger<string, bool>.AddListener("TestTwo", two);
		Messenger<int, int, int, int, int>.AddListener("TestFive", five);
		invoke();
		// The five-argument listener sums 1 to 5, giving 15.
		Assert.Equal(new[] { "none", "one 3", "two walk True", "five 15" }, heard);

		// Each removal passes the same delegate instance that was added.
		Messenger.RemoveListener("TestNone", none);
		Messenger<int>.RemoveListener("TestOne", one);
		Messenger<string, bool>.RemoveListener("TestTwo", two);
		Messenger<int, int, int, int, int>.RemoveListener("TestFive", five);
		heard.Clear();
		invoke();
		// An event with no listener at all is invoked too, and it must neither throw nor add
		// anything.
		Messenger.Invoke("NobodyListens");
		Assert.Empty(heard);
	}
}
