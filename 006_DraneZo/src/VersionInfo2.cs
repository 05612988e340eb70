/// <summary>
/// Mutable version triple of major, minor and build numbers.
/// </summary>
internal sealed class VersionInfo2
{
    internal int Major;
    internal int Minor;
    internal int Build;
}
