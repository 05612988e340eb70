/*
 * Major, minor and build version parts, each an int that starts at 0.
 */
#nullable disable
internal sealed class VersionInfo
{
  internal int Major;
  internal int Minor;
  internal int Build;
}
