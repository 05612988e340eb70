/// <summary>
/// Holds the static readonly int array Codes; the field cannot be reassigned, but its elements can.
/// </summary>
internal static class LookupTables
{
    internal static readonly int[] Codes;
}
