/// <summary>
/// Shared static int array; readonly fixes the reference, but the elements stay writable.
/// </summary>
internal static class Offsets
{
    internal static readonly int[] Values;
}
