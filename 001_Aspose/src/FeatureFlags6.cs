/// <summary>
/// Always reports false, so a caller's skip branch never runs.
/// </summary>
internal static class FeatureFlags6
{
	internal static bool ShouldSkip()
	{
		return false;
	}
}
