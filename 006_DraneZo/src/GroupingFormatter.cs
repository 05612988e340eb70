/// <summary>
/// Rewrites a number that is already text inside a StringBuilder, in place, in a grouping style
/// chosen by an integer code. Code 0 inserts commas, 2 inserts dots and turns the decimal point
/// into a comma, 3 only swaps the decimal point for a comma, 4 inserts apostrophes, and any other
/// code leaves the text unchanged. The three grouping styles share InsertGroupSeparators, and
/// LastIndexOfChar finds the decimal point for every step. AppendOrPrepend attaches a prefix or
/// suffix string.
/// </summary>
internal abstract class GroupingFormatter {
    protected void FormatNumber(System.Text.StringBuilder text, int style) {
        switch (style) {
        case 0:
            FormatWithCommas(text);
            return;
        case 2:
            FormatWithDotsAndDecimalComma(text);
            return;
        case 3:
            ReplaceDecimalPointWithComma(text);
            return;
        case 4:
            FormatWithApostrophes(text);
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// Counts digits leftward from the last '.' (or from the end when there is none), skipping a
    /// leading '-'. It inserts the separator before every third digit unless that digit is the
    /// first one. Inserting at i never shifts the positions still to be visited, because they lie
    /// left of i. Example: "-1234567.5" becomes "-1,234,567.5", while "123" stays as it is.
    /// </summary>
    private void InsertGroupSeparators(System.Text.StringBuilder text, char separator) {
        if (text == null || text.Length == 0) {
            return;
        }
        int end = LastIndexOfChar(text, '.');
        if (end == -1) {
            end = text.Length;
        }
        int start = text[0] == '-' ? 1 : 0;
        int digits = 0;
        for (int i = end - 1; i >= start; i--) {
            digits++;
            if (digits % 3 == 0 && i > start) {
                text.Insert(i, separator);
            }
        }
    }
    private void FormatWithCommas(System.Text.StringBuilder text) {
        InsertGroupSeparators(text, ',');
    }
    private void FormatWithDotsAndDecimalComma(System.Text.StringBuilder text) {
        // The decimal point is checked before grouping because the dots inserted as separators
        // would otherwise look like one. Separators only go left of the decimal point, so
        // afterwards the last '.' is still the original. Example: "1234.5" becomes "1.234.5" and
        // then "1.234,5", while "1234" stays "1.234".
        bool hasDecimalPoint = LastIndexOfChar(text, '.') != -1;
        InsertGroupSeparators(text, '.');
        if (!hasDecimalPoint) {
            return;
        }
        int index = LastIndexOfChar(text, '.');
        if (index != -1) {
            text[index] = ',';
        }
    }
    private void ReplaceDecimalPointWithComma(System.Text.StringBuilder text) {
        int index = LastIndexOfChar(text, '.');
        if (index != -1) {
            text[index] = ',';
        }
    }
    private void FormatWithApostrophes(System.Text.StringBuilder text) {
        InsertGroupSeparators(text, '\'');
    }
    protected void AppendOrPrepend(System.Text.StringBuilder text, string value, bool prepend) {
        if (prepend) {
            text.Insert(0, value);
        } else {
            text.Append(value);
        }
    }
    protected int LastIndexOfChar(System.Text.StringBuilder text, char value) {
        int result = -1;
        for (int i = text.Length - 1; i >= 0; i--) {
            if (text[i] == value) {
                result = i;
                break;
            }
        }
        return result;
    }
}
