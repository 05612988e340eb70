/// <summary>
/// Seven fixed ints: the first six are 2 and the last is 1.
/// </summary>
internal static class LookupTables
{
	internal static readonly int[] Lookup = new int[7] { 2, 2, 2, 2, 2, 2, 1 };
}
