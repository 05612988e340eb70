using System;
using System.IO;

internal sealed class SessionState
{
	/// <summary>
	/// Each thread keeps its own value; a thread that never called SetThreadCode reads 0.
	/// </summary>
	[ThreadStatic]
	private static int threadCode;

	private static int code;

	private static bool flagA;

	private static bool flagB;

	/// <summary>
	/// Runs once per process before any member of the type is first used, so this entry is always
	/// invoked before Initialize or any getter.
	/// </summary>
	static SessionState()
	{
		ResourceInvoker invoker = ResourceHost2.GetInvoker();
		Stream stream = ResourceHost2.GetResourceStream();
		string entry = "paIaG.Ouq)";
		invoker.Invoke(stream, entry, null);
	}

	internal static void Initialize()
	{
		ResourceInvoker invoker = ResourceHost2.GetInvoker();
		Stream stream = ResourceHost2.GetResourceStream();
		string entry = "G:>'p.Ouq(";
		invoker.Invoke(stream, entry, null);
	}

	internal static int QueryStatus()
	{
		return (int)ResourceHost2.GetInvoker().InvokeForResult(ResourceHost2.GetResourceStream(), "O!uV3.Ouq(", null);
	}

	internal static int GetThreadCode()
	{
		return threadCode;
	}

	internal static void SetThreadCode(int value)
	{
		threadCode = value;
	}

	internal static int GetCode()
	{
		return code;
	}

	internal static void SetCode(int value)
	{
		code = value;
	}

	internal static bool GetFlagA()
	{
		return flagA;
	}

	internal static void SetFlagA(bool value)
	{
		flagA = value;
	}

	internal static bool GetFlagB()
	{
		return flagB;
	}

	internal static void SetFlagB(bool value)
	{
		flagB = value;
	}
}
