/// <summary>
/// Holds one static readonly int array; the reference is fixed, but its elements are not.
/// </summary>
internal static class LookupTables2
{
    internal static readonly int[] Table;
}
