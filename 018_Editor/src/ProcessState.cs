/// <summary>
/// Holds process-wide flags and counters as static fields behind getter and setter pairs, and
/// forwards three calls through the object returned by ResourceProvider.GetCache, each with a
/// resource stream and a fixed key string. The static constructor makes its call once, before any
/// member of the class is first used.
/// </summary>
internal sealed class ProcessState
{
	static ProcessState()
	{
		ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "V51#dU%P1u", null);
	}

	internal static void ResetHandshake()
	{
		ResourceProvider.GetCache().Invoke(ResourceProvider.GetResourceStream(), "V51#dU\"H-,", null);
	}

	internal static int ReadHandshakeStatus()
	{
		return (int)ResourceProvider.GetCache().InvokeFunction(ResourceProvider.GetResourceStream(), "V51#dU\"Q2W", null);
	}

	internal static int GetThreadDepth()
	{
		return ProcessState.threadDepth;
	}

	internal static void SetThreadDepth(int value)
	{
		ProcessState.threadDepth = value;
	}

	internal static int GetRetryCount()
	{
		return ProcessState.retryCount;
	}

	internal static void SetRetryCount(int value)
	{
		ProcessState.retryCount = value;
	}

	internal static bool IsLicensed()
	{
		return ProcessState.licensed;
	}

	internal static void SetLicensed(bool value)
	{
		ProcessState.licensed = value;
	}

	internal static bool IsTrialActive()
	{
		return ProcessState.trialActive;
	}

	internal static void SetTrialActive(bool value)
	{
		ProcessState.trialActive = value;
	}

	/// <summary>
	/// ThreadStatic, so each thread sees its own value, starting at 0; the other three fields are
	/// shared by all threads.
	/// </summary>
	[System.ThreadStatic]
	private static int threadDepth;

	private static int retryCount;

	private static bool licensed;

	private static bool trialActive;
}
