/// <summary>
/// Holds major, minor and build numbers as three separate integer fields.
/// </summary>
internal sealed class VersionTriple
{
    internal int Major;
    internal int Minor;
    internal int Build;
}
