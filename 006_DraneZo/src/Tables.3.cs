/// <summary>
/// Holds one static readonly int array; readonly fixes the reference, not the array's elements.
/// </summary>
internal static class Tables
{
    internal static readonly int[] Values;
}
