/*
 * Formats a positive number as a bijective base-N label built from the configured symbol list,
 * similar to spreadsheet column names. Zero and negative numbers go to the fallback formatter, and
 * a non-empty suffix is attached.
 */
using System.Text;

internal sealed class ColumnNameFormatter : FormatterBase2
{
    /// <returns>The formatted number.</returns>
    public override string Format(int number, bool addParentheses)
    {
        if (number <= 0)
        {
            return GetSettings().GetFallback().Format(number);
        }

        var listNumberBuilder = new StringBuilder();
        int symbolCount = GetSettings().GetSymbols().Count;
        while (number != 0)
        {
            // Decrementing before each step makes the count bijective: with 26 symbols starting at
            // A, 27 becomes 26, index 0 gives 'A', then 26/26=1 decrements to 0 and gives another
            // 'A', so the result is "AA".
            number--;
            int symbolIndex = number % symbolCount;
            listNumberBuilder.Insert(0, GetSettings().GetSymbols()[symbolIndex]);
            number = number / symbolCount;
        }

        if (!string.IsNullOrEmpty(GetSettings().GetSuffix()))
        {
            // With addParentheses the suffix is appended; otherwise it is placed in front of the
            // digits.
            if (addParentheses)
            {
                listNumberBuilder.Append(GetSettings().GetSuffix());
            }
            else
            {
                listNumberBuilder.Insert(0, GetSettings().GetSuffix());
            }
        }

        return listNumberBuilder.ToString();
    }
}
