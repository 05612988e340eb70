/*
 * Holds shared settings in static fields behind plain getters and setters, plus one value kept per
 * thread. The static constructor and Initialize pass fixed strings to the engine that ScriptHost3
 * returns, and GetRevision casts that engine's result to int.
 */
using System;

internal sealed class RuntimeState2
{
	/// <summary>
	/// ThreadStatic gives each thread its own copy, and every thread starts at 0.
	/// </summary>
	[ThreadStatic]
	private static int threadValue = 0;

	private static int level;

	private static bool flagOne = false;

	private static bool flagTwo = false;

	/// <summary>
	/// Runs once, before the first use of any member of this type.
	/// </summary>
	static RuntimeState2()
	{
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "B#;I&`PffN", null);
	}

	internal static void Initialize()
	{
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "e&'#>`PffK", null);
	}

	internal static int GetRevision()
	{
		return (int)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "S&3([`PffK", null);
	}

	internal static int GetThreadValue()
	{
		return threadValue;
	}

	internal static void SetThreadValue(int value)
	{
		threadValue = value;
	}

	internal static int GetLevel()
	{
		return level;
	}

	internal static void SetLevel(int value)
	{
		level = value;
	}

	internal static bool IsFlagOneSet()
	{
		return flagOne;
	}

	internal static void SetFlagOne(bool value)
	{
		flagOne = value;
	}

	internal static bool IsFlagTwoSet()
	{
		return flagTwo;
	}

	internal static void SetFlagTwo(bool value)
	{
		flagTwo = value;
	}
}
