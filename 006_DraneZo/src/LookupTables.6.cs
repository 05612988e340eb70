/// <summary>
/// Static holder of one readonly field that refers to a short array.
/// </summary>
internal static class LookupTables
{
	public static readonly short[] Table;
}
