/// <summary>
/// Reports the feature as enabled, since IsDisabled always returns false.
/// </summary>
internal static class FeatureFlags4
{
	internal static bool IsDisabled()
	{
		return false;
	}
}
