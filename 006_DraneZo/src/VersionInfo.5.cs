/// <summary>
/// Mutable major, minor and build integers, each zero until assigned.
/// </summary>
internal sealed class VersionInfo
{
	internal int Major;

	internal int Minor;

	internal int Build;
}
