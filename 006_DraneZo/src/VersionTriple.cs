/// <summary>
/// Holds major, minor and patch integers for a three-part version number.
/// </summary>
internal sealed class VersionTriple
{
internal int Major;
internal int Minor;
internal int Patch;
}
