/// <summary>
/// Delegate that maps an int value to an int result, given an int table and an index into it.
/// </summary>
internal delegate int ValueTransform(int value, int[] table, int index);
