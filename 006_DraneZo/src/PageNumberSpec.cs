// File: PageNumberSpec.cs
using System.Text.RegularExpressions;

internal sealed class PageNumberSpec : ValueBase3
{
    /// <summary>
    /// Built once from a table pattern. Parse builds its own Regex from the same table entry and
    /// does not read this field.
    /// </summary>
    public static readonly Regex NumberPattern;

    private int number;
    private bool isRange;
    /// <summary>
    /// -1 means no end value. Render skips it, and ToString prints it as -1.
    /// </summary>
    private int endNumber = -1;

    static PageNumberSpec()
    {
        NumberPattern = new Regex(StringTable5.Lookup(-844198613));
    }

    public PageNumberSpec()
    {
    }

    public PageNumberSpec(bool isRange)
    {
        this.isRange = isRange;
    }

    public override string Label
    {
        get { return StringTable5.Lookup(-844198440); }
    }

    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    /// <summary>
    /// Always returns 0. In range mode a failed match leaves both numbers unchanged. Group 1 sets
    /// number, and when the match has more than two groups, group 2 sets endNumber. An empty group
    /// gives 0, and text int.Parse cannot read makes it throw.
    /// </summary>
    public override int Parse(string text)
    {
        if (isRange)
        {
            Match match = new Regex(StringTable5.Lookup(-844198613)).Match(text);
            if (!match.Success)
            {
                return 0;
            }

            string value = match.Groups[1].Value;
            number = ParseNumber(value);
            if (match.Groups.Count > 2)
            {
                value = match.Groups[2].Value;
                // ParseNumber overwrites number as a side effect, so the start value is saved and
                // put back after the end value is parsed.
                int start = number;
                endNumber = ParseNumber(value);
                number = start;
            }
        }
        else
        {
            // Drops the first two characters and the last one, so "ab90c" gives "90". Text shorter
            // than three characters makes Substring throw. The result lands in number only through
            // ParseNumber's side effect.
            string value = text.Substring(2, text.Length - 1 - 2);
            ParseNumber(value);
        }

        return 0;
    }

    /// <summary>
    /// Writes the parsed value into number as well as returning it, and Parse depends on that
    /// write.
    /// </summary>
    private int ParseNumber(string text)
    {
        if (text.Length == 0)
        {
            number = 0;
        }
        else
        {
            number = int.Parse(text);
        }

        return number;
    }

    public override void Render(RenderContext2 context)
    {
        // Only multiples of 90 are applied: 0, 180 and -90 pass, 45 is ignored. The end value is
        // applied without this check.
        if (number % 90 == 0)
        {
            context.ApplyRotation(number);
        }

        if (isRange && endNumber != -1)
        {
            context.ApplyRotation(endNumber);
        }
    }

    public override string ToString()
    {
        if (isRange)
        {
            // In range form the placeholder becomes number, a separator and endNumber, so a
            // missing end shows as -1.
            return ValueBase3.Prefix + StringTable5.Lookup(-844198418).Replace(StringTable5.Lookup(-844751025), number.ToString() + StringTable5.Lookup(-844730138) + endNumber.ToString());
        }

        return ValueBase3.Prefix + StringTable5.Lookup(-844198418).Replace(StringTable5.Lookup(-844751025), number.ToString());
    }
}
