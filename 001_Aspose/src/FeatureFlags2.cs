/// <summary>
/// Reports the check as never disabled; IsDisabled always returns false.
/// </summary>
internal static class FeatureFlags2
{
	internal static bool IsDisabled()
	{
		return false;
	}
}
