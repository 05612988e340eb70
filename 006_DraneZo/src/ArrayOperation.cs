/// <summary>
/// count is passed apart from the array, so it can be less than values.Length.
/// </summary>
internal delegate int ArrayOperation(int index, int[] values, int count);
