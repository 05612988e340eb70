/// <summary>
/// Holds process-wide int and flag values plus one per-thread int, none guarded by locks, and runs
/// routines from a resource stream through ResourceLoader2 in its static constructor, in Initialize
/// and in ReadVersion.
/// </summary>
internal sealed class RuntimeState
{
	/// <summary>
	/// Each thread sees its own copy, which starts at 0 on every thread because no initializer runs
	/// per thread.
	/// </summary>
	[System.ThreadStatic]
	private static int threadValue;

	/// <summary>
	/// Shared by all threads with no synchronization; concurrent writers can overwrite each other.
	/// </summary>
	private static int sharedValue;

	private static bool enabledFlag;

	private static bool activeFlag;

	/// <summary>
	/// Runs once, before the first access to any static member of this class.
	/// </summary>
	static RuntimeState()
	{
		ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iJ(-n0*c", null);
	}

	internal static void Initialize()
	{
		ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iK4-n/(F", null);
	}

	internal static int ReadVersion()
	{
		// The routine's result is cast to int before it is returned.
		return (int)ResourceLoader2.GetContext().bxs(ResourceLoader2.GetResourceStream(), "/1iKi-n/\"D", null);
	}

	internal static int GetThreadValue()
	{
		return threadValue;
	}

	internal static void SetThreadValue(int value)
	{
		threadValue = value;
	}

	internal static int GetSharedValue()
	{
		return sharedValue;
	}

	internal static void SetSharedValue(int value)
	{
		sharedValue = value;
	}

	internal static bool GetEnabledFlag()
	{
		return enabledFlag;
	}

	internal static void SetEnabledFlag(bool value)
	{
		enabledFlag = value;
	}

	internal static bool GetActiveFlag()
	{
		return activeFlag;
	}

	internal static void SetActiveFlag(bool value)
	{
		activeFlag = value;
	}
}
