/// <summary>
/// Compares int arrays by content: the same reference, including both null, is equal, while one
/// null or differing lengths is unequal.
/// </summary>
internal static class ArrayEquality
{
	public static bool ArraysEqual(int[] first, int[] second)
	{
		if (first == second)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}
}
