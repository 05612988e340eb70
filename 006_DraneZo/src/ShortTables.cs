/// <summary>
/// Holds one static readonly short array whose elements stay writable.
/// </summary>
internal static class ShortTables
{
	public static readonly short[] Values;
}
