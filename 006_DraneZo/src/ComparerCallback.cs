/// <summary>
/// Delegate that takes a value, an int array and a count, and returns an int.
/// </summary>
internal delegate int ComparerCallback(int value, int[] items, int count);
