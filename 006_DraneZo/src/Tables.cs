/// <summary>
/// Static holder of a shared read-only int array named Boundaries.
/// </summary>
internal static class Tables {
    internal static readonly int[] Boundaries;
}
