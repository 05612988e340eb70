/// <summary>
/// Callback given an index, an int array and a count, which returns an int.
/// </summary>
internal delegate int IndexCallback(int index, int[] values, int count);
