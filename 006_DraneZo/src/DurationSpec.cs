/*
 * Holds a duration as four optional integer parts: minutes, years, weeks and a 'v' count. It can
 * fill them by parsing text, write them to a graphics context, or print them back as text. Each
 * part starts at a sentinel that means "not set": -10 for minutes and years, -1 for weeks and the
 * 'v' count. The parse method fills only minutes, weeks and years; the 'v' count changes only if a
 * subclass or caller writes it, since this class has no setter for it.
 */
using System.Text;

/// <summary>
/// Duration made of minutes, years, weeks and a further unit count, parsed from and written as text.
/// </summary>
internal sealed class DurationSpec : NumberFormatterBase
{
    /// <summary>
    /// ToString uses these sentinels to decide which parts to print, and the parse method's return
    /// value uses the -1 sentinel. Changing a starting value changes what counts as unset.
    /// </summary>
    private int _minutes = -10;
    private int _weeks = -1;
    private int _vUnits = -1;
    private int _years = -10;

    public DurationSpec()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197996);
    }

    public int GetMinutes()
    {
        return _minutes;
    }

    public void SetMinutes(int value)
    {
        _minutes = value;
    }

    public int GetWeeks()
    {
        return _weeks;
    }

    public void SetWeeks(int value)
    {
        _weeks = value;
    }

    /// <summary>
    /// Walks the text after its first two characters and collects digits until a letter arrives.
    /// The letter then assigns the number. For example, "XX3w2m" leaves "3w2m", which sets weeks to
    /// 3 and minutes to 2, and the method returns 3. It returns the weeks if set, otherwise the 'v'
    /// count if set, otherwise 0.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Throws ArgumentOutOfRangeException for text shorter than two characters, and
        // NullReferenceException for null.
        text = text.Substring(2);
        StringBuilder digits = new StringBuilder();
        foreach (char ch in text.ToCharArray())
        {
            if (char.IsLetter(ch))
            {
                // A number takes effect only when a letter follows it. Characters that are neither
                // letters nor digits are skipped without clearing the collected digits.
                ApplyComponent(ch, digits);
                digits = new StringBuilder();
            }
            else if (char.IsDigit(ch))
            {
                digits.Append(ch);
            }
        }

        if (_weeks > -1)
        {
            return _weeks;
        }

        if (_vUnits > -1)
        {
            return _vUnits;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Each part is written only inside its accepted range: 0 to 5 for minutes, and 0 to 32767
        // for the others. An unset sentinel is negative, so it is always skipped.
        if (_minutes >= 0 && _minutes <= 5)
        {
            context.GetShadow().__n57d43e01fc0ea5067da91fcc(_minutes);
        }

        if (_years >= 0 && _years <= 32767)
        {
            context.GetShadow().__nc11f0d858863a346926552af(_years);
        }

        if (_weeks >= 0 && _weeks <= 32767)
        {
            context.WriteBytes(GetBytes(), _weeks, true);
        }

        if (_vUnits >= 0 && _vUnits <= 32767)
        {
            context.WriteBytes(GetBytes(), _vUnits, true);
        }
    }

    public override string ToString()
    {
        // Parts are appended in the order minutes, years, weeks, then the 'v' count, whatever
        // order the parsed text used. Weeks 3 and minutes 2 print as "...2m3W".
        StringBuilder builder = new StringBuilder(NumberFormatterBase.DefaultLabel);
        builder.Append(StringDecoder2.GetString(1581197996));
        if (_minutes != -10)
        {
            builder.Append(_minutes);
            builder.Append('m');
        }

        if (_years != -10)
        {
            builder.Append(_years);
            builder.Append('y');
        }

        if (_weeks != -1)
        {
            builder.Append(_weeks);
            builder.Append('w');
        }

        if (_vUnits != -1)
        {
            builder.Append(_vUnits);
            builder.Append('v');
        }

        // Only the final character is uppercased, and only if it is lowercase. When no part is
        // set, this check looks at the last character of the key.
        char last = builder[builder.Length - 1];
        if (char.IsLower(last))
        {
            builder.Replace(last, char.ToUpper(last), builder.Length - 1, 1);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Matches the unit letter case-insensitively and parses the collected digits with int.Parse,
    /// which throws on values beyond int range. A letter with no digits before it, or any other
    /// letter, changes nothing.
    /// </summary>
    private void ApplyComponent(char unit, StringBuilder digits)
    {
        if (digits.Length == 0)
        {
            return;
        }

        if (unit == 'M' || unit == 'm')
        {
            _minutes = int.Parse(digits.ToString());
            return;
        }

        if (unit == 'W' || unit == 'w')
        {
            _weeks = int.Parse(digits.ToString());
            return;
        }

        if (unit == 'Y' || unit == 'y')
        {
            _years = int.Parse(digits.ToString());
        }
    }

    public int GetYears()
    {
        return _years;
    }

    public void SetYears(int value)
    {
        _years = value;
    }
}
