/// <summary>
/// Holds a single static read-only int array; the reference is fixed once set, but its elements can
/// still be written.
/// </summary>
internal static class LookupTables
{
	internal static readonly int[] Indices;
}
