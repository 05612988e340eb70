internal static partial class CharacterTables
{
	private static int[] firstValues;

	private static int[] secondValues;

	private static int[] thirdValues;

	private static int[] fourthValues;

	/// <summary>
	/// Each getter reads its table at the enum's integer value; a value past the table's end throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int GetFirstValue(CodeIndex index)
	{
		return CharacterTables.firstValues[(int)index];
	}

	public static int GetSecondValue(CodeIndex index)
	{
		return CharacterTables.secondValues[(int)index];
	}

	public static int GetFourthValue(CodeIndex index)
	{
		return CharacterTables.fourthValues[(int)index];
	}

	/// <summary>
	/// Only 0, 1 and 2 have their own codes; every other input, negatives included, falls back to
	/// Normal, so 7 gives Normal.
	/// </summary>
	public static CodeIndex FromIndex(int index)
	{
		int num = index;
		switch (num)
		{
		case 0:
			return CodeIndex.UltraCondensed;
		case 1:
			return CodeIndex.Condensed;
		case 2:
			return CodeIndex.SemiCondensed;
		default:
			return CodeIndex.Normal;
		}
	}
}
