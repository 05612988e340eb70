/// <summary>
/// Delegate that takes an index, an int array and a count, and returns an int.
/// </summary>
internal delegate int IndexedCompare(int index, int[] values, int count);
