using System.Text;

internal static class ColumnNames
{
	/// <summary>
	/// True for the listed Thai combining code points, which are three separate ranges plus two
	/// single values.
	/// </summary>
	public static bool IsThaiMark(char ch)
	{
		int num = ch;
		if ((num >= 3636 && num <= 3639) || num == 3633 || num == 3655)
		{
			return true;
		}
		if (num >= 3656 && num <= 3660)
		{
			return true;
		}
		if (num >= 3640 && num <= 3641)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Turns a column name into a zero-based number, reading from the last letter with a weight of
    /// 1, 26, 676 and so on. "A" gives 0, "Z" gives 25 and "AA" gives 26. The case of the letters
    /// is ignored.
    /// </summary>
    public static int ColumnNameToNumber(string text)
    {
        int k = 1;
        int num = 0;
        for (int i = 0; i < text.Length; i++)
        {
            int num2 = text.Length - i - 1;
            int num3 = char.ToUpper(text[num2]) - 65;
            // Every letter but the last of a name with several letters counts one higher, so in
            // "AA" the first A is worth 1×26.
            int num4 = (num2 < text.Length - 1) ? 1 : 0;
            int num5 = num3 + num4;
            num += num5 * k;
            k *= 26;
        }

        return num;
    }

    /// <summary>
    /// This is the inverse of ColumnNameToNumber. 0 gives "A" and 26 gives "AA", because every
    /// digit after the first is shifted down by one.
    /// </summary>
    public static string NumberToColumnName(int index)
    {
        StringBuilder stringBuilder = new StringBuilder();
        if (index < 26)
        {
            stringBuilder.Append((char)(index + 65));
        }
        else
        {
            do
            {
                // Every digit above the least significant counts from one, so the quotient is
                // shifted by one. For 26 the loop first emits A (26%26), then index is 0 and it
                // emits A.
                int value = index % 26 + 65;
                stringBuilder.Append((char)value);
                index = index / 26 - 1;
            }
            while (index >= 0);
        }

        // Digits are produced least significant first, so they are reversed here.
        return Reverse(stringBuilder.ToString());
    }

    private static string Reverse(string text)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int num = text.Length - 1;
        while (num >= 0)
        {
            stringBuilder.Append(text[num]);
            num--;
            continue;
        }
        return stringBuilder.ToString();
    }
}
