/// <summary>
/// Static holder of one shared integer array, Offsets; readonly fixes only the field's reference
/// after type initialization, and the array's elements can still be written.
/// </summary>
internal static class ArrayTables
{
	internal static readonly int[] Offsets;
}
