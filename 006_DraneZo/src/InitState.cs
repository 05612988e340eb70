/// <summary>
/// Keeps one static flag; MarkReady sets it to true, IsReady reports it, and nothing here resets
/// it.
/// </summary>
internal sealed class InitState
{
	private static bool ready;

	public static string GetName()
	{
		return StringDecoder2.GetString(1581225417);
	}

	internal static void MarkReady()
	{
		ready = true;
	}

	internal static bool IsReady()
	{
		return ready;
	}
}
