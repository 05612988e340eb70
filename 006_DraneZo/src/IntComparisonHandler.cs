/// <summary>
/// Takes a value, an int array and an index, and returns an int result.
/// </summary>
internal delegate int IntComparisonHandler(int value, int[] values, int index);
