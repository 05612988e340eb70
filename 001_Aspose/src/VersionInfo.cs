/// <summary>
/// Holds a major, minor and build number as unsigned integers.
/// </summary>
internal sealed class VersionInfo
{
	internal uint Major;

	internal uint Minor;

	internal uint Build;

	internal VersionInfo(uint major, uint minor, uint build)
	{
		Major = major;
		Minor = minor;
		Build = build;
	}
}
