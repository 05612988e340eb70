/// <summary>
/// Static class that exposes one shared readonly short array. Readonly fixes the reference but not
/// the elements.
/// </summary>
internal static class CodecTables2
{
	public static readonly short[] ShortTable;
}
