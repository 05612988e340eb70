/*
 * Scans a format character array from a given start and returns an encoded FormatOutcome. The two
 * field parsers look at one letter, either pairing it with a partner letter through uqf or passing
 * it to uqh. ConsumeSpaces rewrites a run of spacing characters in place.
 */
using System.Text;

internal sealed class MinuteFormatter : BaseFormatter
{
    public override int ParseFirstField(char[] chars, int start, int end, int mode, StringBuilder output)
    {
        // Case is ignored. 'a' is paired with 'y', 'j' with 'd', and 'd' or 'y' go to uqh. Any
        // other character yields a skip length from CharSkipper.bbrx.
        switch (chars[start])
        {
            case 'A':
            case 'a':
                return FormatOutcome.ardj(this.uqf(chars, start, end, 'a', 'y'), 285212672);
            case 'J':
            case 'j':
                return FormatOutcome.ardj(this.uqf(chars, start, end, 'j', 'd'), 318767104);
            case 'D':
            case 'd':
            case 'Y':
            case 'y':
                return this.uqh(chars, start, end, mode, output);
        }
        return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
    }

    /// <summary>
    /// This mirrors ParseFirstField with the roles swapped: 'd' pairs with 'j', 'y' pairs with 'a',
    /// and 'a' or 'j' go to uqh.
    /// </summary>
    public override int ParseSecondField(char[] chars, int start, int end, int mode, StringBuilder output)
    {
        switch (chars[start])
        {
            case 'A':
            case 'a':
            case 'J':
            case 'j':
                return this.uqh(chars, start, end, mode, output);
            case 'D':
            case 'd':
                return FormatOutcome.ardj(this.uqf(chars, start, end, 'd', 'j'), 318767104);
            case 'Y':
            case 'y':
                return FormatOutcome.ardj(this.uqf(chars, start, end, 'y', 'a'), 285212672);
        }
        return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
    }

    /// <summary>
    /// Reads chars[start] unconditionally, so start must be less than end.
    /// </summary>
    public override int ConsumeSpaces(char[] chars, int start, int end, int mode, StringBuilder output)
    {
        char c = chars[start];
        // A space, a no-break space and a narrow no-break space all count as spacing.
        if (c == ' ' || c == '\u00A0' || c == '\u202F')
        {
            int pos = start;
            do
            {
                pos++;
                if (pos == end)
                {
                    chars[pos - 1] = ',';
                    return FormatOutcome.ardj(pos - start, 805306368);
                }
                c = chars[pos];
                if (c == '\u20AC')
                {
                    // A euro sign directly after a single spacing character returns ards(2) and
                    // rewrites no characters.
                    if (pos == start + 1)
                    {
                        return FormatOutcome.ards(2);
                    }
                    return FormatOutcome.ardj(pos - start + 1, 805306368);
                }
                // Each spacing character is overwritten with a comma once the character after it
                // is known not to be a euro sign. For example, "  €" scanned from 0: position 0
                // becomes ',', the euro is found at 2, position 1 stays a space, and the outcome
                // covers 3 characters.
                chars[pos - 1] = ',';
            }
            while (c == ' ' || c == '\u00A0' || c == '\u202F');
            return FormatOutcome.ardj(pos - start, 805306368);
        }
        return FormatOutcome.ards(0);
    }
}
