/*
 * Base for format-string tokenizers that work in place on a char buffer, where e is the current
 * index and g the end bound. Subclasses supply open and close token parsing and may override the
 * character tests and the default parse. The protected helpers measure runs of one letter, up to
 * five, and overwrite the consumed characters with a replacement so later passes see them as
 * handled. Results are packed through FormatOutcome.ardj. The quoted-string helpers first flush
 * pending literal text, from i up to e, into the StringBuilder.
 */
using System;
using System.Text;

internal abstract class BaseFormatter
{
    /// <summary>
    /// Parameters follow the helpers below: buffer, current index, end bound, start of pending
    /// literal text, and output builder.
    /// </summary>
    public abstract int ParseOpenToken(char[] c, int e, int g, int i, StringBuilder o);

    public abstract int ParseCloseToken(char[] c, int e, int g, int i, StringBuilder o);

    public virtual bool IsOpenChar(char c)
    {
        return false;
    }

    public virtual bool IsCloseChar(char c)
    {
        return false;
    }

    /// <summary>
    /// With no override, the result is FormatOutcome.ards(0).
    /// </summary>
    public virtual int ParseDefault(char[] c, int e, int g, int i, StringBuilder o)
    {
        return FormatOutcome.ards(0);
    }

    /// <summary>
    /// Assumes c[e] is already the first character of the run. Each matched character is replaced
    /// with o, and the count returned is from 1 to 5. Example: for "hhh" with e=0 and g=3,
    /// positions 0 to 2 become o and the result is 3.
    /// </summary>
    protected int ParseRepeatedChar(char[] c, int e, int g, char i, char o)
    {
        c[e] = o;
        e++;
        // The bound check comes before the read, so a run that ends the buffer stops without
        // indexing past g.
        if (e == g || c[e] != i)
        {
            return 1;
        }

        c[e] = o;
        e++;
        if (e == g || c[e] != i)
        {
            return 2;
        }

        c[e] = o;
        e++;
        if (e == g || c[e] != i)
        {
            return 3;
        }

        c[e] = o;
        e++;
        if (e == g || c[e] != i)
        {
            return 4;
        }

        // A run longer than five stops here; the sixth and later characters are neither counted
        // nor overwritten.
        c[e] = o;
        return 5;
    }

    /// <summary>
    /// Each character is ORed with 0x20 before the comparison, so upper and lower case ASCII
    /// letters both match. This only works when i is passed in lower case.
    /// </summary>
    protected int ParseRepeatedCharIgnoreCase(char[] c, int e, int g, char i, char o)
    {
        c[e] = o;
        e++;
        if (e == g || (c[e] | 0x20) != (int)i)
        {
            return 1;
        }

        c[e] = o;
        e++;
        if (e == g || (c[e] | 0x20) != (int)i)
        {
            return 2;
        }

        c[e] = o;
        e++;
        if (e == g || (c[e] | 0x20) != (int)i)
        {
            return 3;
        }

        c[e] = o;
        e++;
        if (e == g || (c[e] | 0x20) != (int)i)
        {
            return 4;
        }

        c[e] = o;
        return 5;
    }

    /// <summary>
    /// Returns ardj(run length, characters appended, code). The second value counts what this call
    /// adds to o after the flushed literal text.
    /// </summary>
    protected int ParseQuotedString(char[] c, int e, int g, int i, StringBuilder o)
    {
        // Literal text collected since i is written out before the run is handled.
        if (i < e)
        {
            o.Append(c, i, e - i);
        }

        e++;
        // A lone last character is emitted as a backslash plus the character, which is 2
        // characters appended.
        if (e == g)
        {
            o.Append('\\');
            o.Append(c[e - 1]);
            return FormatOutcome.ardj(1, 2, 822083584);
        }

        char c2 = c[e - 1];
        // A single character followed by a different one is also escaped with a backslash instead
        // of quoted.
        if (c[e] != c2)
        {
            o.Append('\\');
            o.Append(c2);
            return FormatOutcome.ardj(1, 2, 822083584);
        }

        // Runs of 2 to 5 are wrapped in double quotes. Example: "aab" gives "aa" in quotes, 4
        // characters appended, so the result is ardj(2, 4, ...).
        o.Append('"');
        e++;
        if (e == g || c[e] != c2)
        {
            o.Append(c, e - 2, 2);
            o.Append('"');
            return FormatOutcome.ardj(2, 4, 822083584);
        }

        e++;
        if (e == g || c[e] != c2)
        {
            o.Append(c, e - 3, 3);
            o.Append('"');
            return FormatOutcome.ardj(3, 5, 822083584);
        }

        e++;
        if (e == g || c[e] != c2)
        {
            o.Append(c, e - 4, 4);
            o.Append('"');
            return FormatOutcome.ardj(4, 6, 822083584);
        }

        // Run capped at five, taken from the original start e-4; the result is ardj(5, 7, ...).
        o.Append(c, e - 4, 5);
        o.Append('"');
        return FormatOutcome.ardj(5, 7, 822083584);
    }

    /// <summary>
    /// Case-insensitive form of ParseQuotedString. The backslash escape and the quoted run keep the
    /// characters in their original case.
    /// </summary>
    protected int ParseQuotedStringIgnoreCase(char[] c, int e, int g, int i, StringBuilder o)
    {
        if (i < e)
        {
            o.Append(c, i, e - i);
        }

        e++;
        if (e == g)
        {
            o.Append('\\');
            o.Append(c[e - 1]);
            return FormatOutcome.ardj(1, 2, 822083584);
        }

        // Lowering the first character lets the |0x20 comparisons below match either case of the
        // same letter.
        char c2 = char.ToLower(c[e - 1]);
        if ((c[e] | 0x20) != (int)c2)
        {
            o.Append('\\');
            o.Append(c[e - 1]);
            return FormatOutcome.ardj(1, 2, 822083584);
        }

        o.Append('"');
        e++;
        if (e == g || (c[e] | 0x20) != (int)c2)
        {
            o.Append(c, e - 2, 2);
            o.Append('"');
            return FormatOutcome.ardj(2, 4, 822083584);
        }

        e++;
        if (e == g || (c[e] | 0x20) != (int)c2)
        {
            o.Append(c, e - 3, 3);
            o.Append('"');
            return FormatOutcome.ardj(3, 5, 822083584);
        }

        e++;
        if (e == g || (c[e] | 0x20) != (int)c2)
        {
            o.Append(c, e - 4, 4);
            o.Append('"');
            return FormatOutcome.ardj(4, 6, 822083584);
        }

        o.Append(c, e - 4, 5);
        o.Append('"');
        return FormatOutcome.ardj(5, 7, 822083584);
    }

    /// <summary>
    /// Handles a run of 'm' or 'M'. The run is counted with i as the replacement, and the result
    /// carries one of two outcome codes.
    /// </summary>
    protected int ParseDateToken(char[] c, int e, int g, char i, char o, bool v)
    {
        int num = ParseRepeatedCharIgnoreCase(c, e, g, 'm', i);
        // Runs longer than five keep counting past the helper's cap. The extra characters are
        // counted but not overwritten. 109 is the code of 'm', matched after |0x20.
        if (num > 4)
        {
            int num2 = e + num;
            while (num2 < g && (c[num2] | 0x20) == 109)
            {
                num2++;
            }

            return FormatOutcome.ardj(num2 - e, 301989888);
        }

        // Runs of 3 or 4 return the first outcome code directly.
        if (num > 2)
        {
            return FormatOutcome.ardj(num, 301989888);
        }

        // When v is set, runs of 1 or 2 are rewritten with o and take the second outcome code
        // without looking ahead.
        if (v)
        {
            c[e] = o;
            if (num > 1)
            {
                c[e + 1] = o;
            }

            return FormatOutcome.ardj(num, 436207616);
        }

        // num is 1 or 2 here. flag records which, because num is reused next as a scan index
        // starting just after the run.
        bool flag = num == 1;
        num += e;
        // Scans forward for the first D, H, Y (first code) or S (second code) in either case.
        // Every other character is skipped.
        while (num < g)
        {
            switch (c[num])
            {
                case 'D':
                case 'H':
                case 'Y':
                case 'd':
                case 'h':
                case 'y':
                    return FormatOutcome.ardj(flag ? 1 : 2, 301989888);
                case 'S':
                case 's':
                    // Before S, the run characters are rewritten as 'p', replacing the i written
                    // by the run count.
                    c[e] = 'p';
                    if (!flag)
                    {
                        c[e + 1] = 'p';
                    }

                    return FormatOutcome.ardj(flag ? 1 : 2, 436207616);
                default:
                    num++;
                    break;
            }
        }

        // If no deciding letter follows, the result falls back to the first outcome code.
        return FormatOutcome.ardj(flag ? 1 : 2, 301989888);
    }
}
