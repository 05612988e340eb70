/// <summary>
/// Keeps a static flag that MarkInitialized sets and IsInitialized reads; the flag is never
/// cleared. GetTitle returns a constant decoded string.
/// </summary>
internal sealed class EnvironmentCheck
{
	private static bool initialized;

	// Returns: Constant.
	public static string GetTitle()
	{
		return StringDecoder2.DecodeString(1581225417);
	}

	internal static void MarkInitialized()
	{
		initialized = true;
	}

	internal static bool IsInitialized()
	{
		bool result = initialized;
		return result;
	}
}
