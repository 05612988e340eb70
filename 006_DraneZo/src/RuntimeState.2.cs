/*
 * Keeps a per-thread counter, a shared counter and two shared flags behind plain getters and
 * setters. The static constructor and Initialize each hand the engine's resource stream and an
 * identifier to acfq. QueryCount returns acmn's result as an int.
 */
using System;
using System.IO;

internal sealed class RuntimeState
{
	/// <summary>
	/// ThreadStatic gives each thread its own copy, which starts at 0 and is not seen by other
	/// threads.
	/// </summary>
	[ThreadStatic]
	private static int threadCounter;
	private static int counter;
	private static bool flagOne;
	private static bool flagTwo;
	static RuntimeState()
	{
		ScriptEngine engine = ScriptHost3.GetEngine();
		Stream stream_ = ScriptHost3.GetResourceStream();
		string id_ = "BYq[(`PfeL";
		engine.acfq(stream_, id_, null);
	}
	internal static void Initialize()
	{
		ScriptEngine engine = ScriptHost3.GetEngine();
		Stream stream_ = ScriptHost3.GetResourceStream();
		string id_ = "e\\]5@`PfeM";
		engine.acfq(stream_, id_, null);
	}
	internal static int QueryCount()
	{
		return (int)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "S\\i:]`PfeM", null);
	}
	internal static int GetThreadCounter()
	{
		return RuntimeState.threadCounter;
	}
	internal static void SetThreadCounter(int value)
	{
		RuntimeState.threadCounter = value;
	}
	internal static int GetCounter()
	{
		return RuntimeState.counter;
	}
	internal static void SetCounter(int value)
	{
		RuntimeState.counter = value;
	}
	internal static bool GetFlagOne()
	{
		return RuntimeState.flagOne;
	}
	internal static void SetFlagOne(bool value)
	{
		RuntimeState.flagOne = value;
	}
	internal static bool GetFlagTwo()
	{
		return RuntimeState.flagTwo;
	}
	internal static void SetFlagTwo(bool value)
	{
		RuntimeState.flagTwo = value;
	}
}
