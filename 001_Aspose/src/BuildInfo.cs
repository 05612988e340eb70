/// <summary>
/// Builds a build label from two application values joined by a table string, and keeps one static
/// process-wide flag.
/// </summary>
internal sealed class BuildInfo
{
	private static bool enabledFlag;

	public static string BuildLabel()
	{
		return ApplicationInfo.belv() + StringTable.xjd(-301352415) + ApplicationInfo.belt();
	}

	internal static void SetEnabledFlag(bool enabled)
	{
		enabledFlag = enabled;
	}

	internal static bool GetEnabledFlag()
	{
		return enabledFlag;
	}
}
