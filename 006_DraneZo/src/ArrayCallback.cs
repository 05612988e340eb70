/// <summary>
/// Callback signature taking an index, an int array and a count, and returning an int.
/// </summary>
internal delegate int ArrayCallback(int index, int[] values, int count);
