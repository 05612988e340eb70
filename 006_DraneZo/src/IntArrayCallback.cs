/// <summary>
/// Callback that takes an index, an int array and a count, and returns an int.
/// </summary>
internal delegate int IntArrayCallback(int index, int[] values, int count);
