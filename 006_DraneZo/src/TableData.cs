/// <summary>
/// Static holder of a shared int table; readonly fixes the reference, not the elements.
/// </summary>
internal static class TableData
{
	internal static readonly int[] Values;
}
