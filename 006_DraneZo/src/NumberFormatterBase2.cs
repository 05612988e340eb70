/*
 * Applies digit grouping and decimal-mark changes in place to a StringBuilder holding a number
 * that uses '.' as its decimal point. FormatNumber picks the style by code, and any code other
 * than 0, 2, 3 or 4 leaves the text untouched.
 */
using System.Text;

internal abstract class NumberFormatterBase2
{
	protected void FormatNumber(StringBuilder builder, int format)
	{
		switch (format)
		{
			case 0:
				FormatWithCommaGroups(builder);
				break;
			case 2:
				FormatWithDotGroups(builder);
				break;
			case 3:
				ReplaceDecimalPoint(builder);
				break;
			case 4:
				FormatWithApostropheGroups(builder);
				break;
		}
	}

	private void InsertGroupSeparators(StringBuilder builder, char separator)
	{
		if (builder == null || builder.Length == 0)
		{
			return;
		}
		int end = LastIndexOfChar(builder, '.');
		if (end == -1)
		{
			end = builder.Length;
		}
		int start = builder[0] == '-' ? 1 : 0;
		int digits = 0;
		// Walks leftward from the decimal point, so each insert never shifts an index still to be
		// visited. For example, "-1234567.89" gets ',' at index 5 and then at index 2, giving
		// "-1,234,567.89". The i > start test prevents a leading separator in "123456".
		for (int i = end - 1; i >= start; i--)
		{
			digits++;
			if (digits % 3 == 0 && i > start)
			{
				builder.Insert(i, separator);
			}
		}
	}

	private void FormatWithCommaGroups(StringBuilder builder)
	{
		InsertGroupSeparators(builder, ',');
	}

	private void FormatWithDotGroups(StringBuilder builder)
	{
		// Checked before grouping, because afterwards the last '.' could be a group separator
		// instead of the decimal point.
		bool hasDecimalPoint = LastIndexOfChar(builder, '.') != -1;
		InsertGroupSeparators(builder, '.');
		if (hasDecimalPoint)
		{
			ReplaceDecimalPoint(builder);
		}
	}

	private void ReplaceDecimalPoint(StringBuilder builder)
	{
		int index = LastIndexOfChar(builder, '.');
		if (index != -1)
		{
			builder[index] = ',';
		}
	}

	private void FormatWithApostropheGroups(StringBuilder builder)
	{
		InsertGroupSeparators(builder, '\'');
	}

	protected void AppendOrPrefix(StringBuilder builder, string text, bool prefix)
	{
		if (prefix)
		{
			builder.Insert(0, text);
			return;
		}
		builder.Append(text);
	}

	protected int LastIndexOfChar(StringBuilder builder, char value)
	{
		int result = -1;
		for (int i = builder.Length - 1; i >= 0; i--)
		{
			if (builder[i] == value)
			{
				result = i;
				break;
			}
		}
		return result;
	}
}
