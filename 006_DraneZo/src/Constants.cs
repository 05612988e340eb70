/// <summary>
/// Static holder for a shared border-side array and separator character array.
/// </summary>
internal static class Constants
{
	public static readonly BorderSide[] Entries;

	internal static readonly char[] Separators;
}
