/// <summary>
/// Process-wide flag, false until MarkInitialized sets it; nothing here clears it. GetLabel returns
/// a fixed table string.
/// </summary>
internal sealed class ProcessFlags
{
	private static bool initialized;

	public static string GetLabel()
	{
		return StringTable5.Lookup(-844222641);
	}

	internal static void MarkInitialized()
	{
		initialized = true;
	}

	internal static bool IsInitialized()
	{
		return initialized;
	}
}
