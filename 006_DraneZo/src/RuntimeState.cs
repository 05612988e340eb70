/*
 * Holds process-wide static values plus one per-thread depth, and runs resource-based routines
 * through an ArgumentInvoker and a stream from ResourceLoader7.
 */
using System;
using System.IO;

internal sealed class RuntimeState
{
	/// <summary>
	/// Each thread sees its own value, which starts at 0.
	/// </summary>
	[ThreadStatic]
	private static Int32 threadDepth;

	/// <summary>
	/// Shared by all threads; the setters do no locking.
	/// </summary>
	private static Int32 counter;

	private static Boolean flagA;

	private static Boolean flagB;

	static RuntimeState()
	{
		// As a static constructor, this runs once before the class is first used.
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		Stream stream = ResourceLoader7.GetStream();
		invoker.Invoke(stream, ".W9';Ci+'V", null);
	}

	internal static void Bootstrap()
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		Stream stream = ResourceLoader7.GetStream();
		invoker.Invoke(stream, "X`%riCi+'V", null);
	}

	internal static Int32 QueryVersion()
	{
		// The Evaluate result is unboxed to Int32, so any other result type throws.
		return (Int32)ResourceLoader7.GetInvoker().Evaluate(ResourceLoader7.GetStream(), "AT)=!Ci+'U", null);
	}

	internal static Int32 GetThreadDepth()
	{
		return RuntimeState.threadDepth;
	}

	internal static void SetThreadDepth(Int32 value)
	{
		RuntimeState.threadDepth = value;
	}

	internal static Int32 GetCounter()
	{
		return RuntimeState.counter;
	}

	internal static void SetCounter(Int32 value)
	{
		RuntimeState.counter = value;
	}

	internal static Boolean GetFlagA()
	{
		return RuntimeState.flagA;
	}

	internal static void SetFlagA(Boolean value)
	{
		RuntimeState.flagA = value;
	}

	internal static Boolean GetFlagB()
	{
		return RuntimeState.flagB;
	}

	internal static void SetFlagB(Boolean value)
	{
		RuntimeState.flagB = value;
	}
}
