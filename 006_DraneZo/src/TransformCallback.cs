/// <summary>
/// Callback that takes a value, an int table and an offset, and returns an int.
/// </summary>
internal delegate int TransformCallback(int value, int[] table, int offset);
