/// <summary>
/// Callback taking an index, an int array and a count, returning an int.
/// </summary>
internal delegate int SortCallback(int index, int[] values, int count);
