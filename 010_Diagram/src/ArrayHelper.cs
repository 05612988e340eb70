/*
 * Compares two int arrays element by element; the same reference or both null counts as equal, and
 * one null as unequal.
 */
using Aspose.Diagram;

internal static class ArrayHelper
{
	// Functions
	public static bool ArraysEqual(int[] e, int[] f)
	{
		if (e == f)
		{
			return true;
		}
		if ((e == null) || (f == null))
		{
			return false;
		}
		if (e.Length != f.Length)
		{
			return false;
		}
		for (int i = 0; i < e.Length; i++)
		{
			if (e[i] != f[i])
			{
				return false;
			}
		}
		return true;
	}
}
