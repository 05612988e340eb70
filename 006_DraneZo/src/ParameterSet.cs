/*
 * Holds three integer settings, mode, level and width, which read and write a compact text form in
 * which each number is followed by a letter suffix (q, g or w). The parse override reads that
 * text, Accept applies the values that are set to a graphics context, and ToString rebuilds the
 * text under the shared label and key.
 */
using System;
using System.Text;

internal sealed class ParameterSet : NumberFormatterBase
{
    /// <summary>
    /// -1 marks a setting as unset. ToString leaves out a setting whose value is -1, and Accept
    /// applies only values inside its valid ranges.
    /// </summary>
    private int mode = -1;

    private int level = -1;

    private int width = -1;

    public ParameterSet()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198726);
    }

    public int GetMode()
    {
        return mode;
    }

    public void SetMode(int value)
    {
        mode = value;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int value)
    {
        width = value;
    }

    /// <summary>
    /// The first two characters are always dropped, so a shorter input throws. Digits and '.' are
    /// collected until a letter ends the component. For example, "ab2q100w" gives mode 2 and width
    /// 100, and the method returns 100. Digits after the last letter are discarded, other
    /// characters are skipped, and the return value is -1 when no width is parsed.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        text = text.Substring(2);
        StringBuilder stringBuilder = new StringBuilder();
        foreach (char c in text.ToCharArray())
        {
            if (char.IsLetter(c))
            {
                ApplyComponent(c, stringBuilder);
                // A fresh buffer after each letter ties digits only to the next suffix. An
                // unrecognised letter still clears the digits before it.
                stringBuilder = new StringBuilder();
            }
            else if (char.IsDigit(c) || c == '.')
            {
                stringBuilder.Append(c);
            }
        }

        return width;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (mode > -1)
        {
            // Modes 0 to 2 each call a different context method, and modes 4 and 5 call the same
            // method with true and false. Mode 3, and any value above 5, changes nothing.
            switch (mode)
            {
                case 3:
                    break;
                case 0:
                    context.__n9637210baba5bdd3c43d880c().__n7cf5a8aed08c4b0b8c1e2872();
                    break;
                case 1:
                    context.__n9637210baba5bdd3c43d880c().__n311764052fc3dc7cb1c1ccd4();
                    break;
                case 2:
                    context.__n9637210baba5bdd3c43d880c().__ndd97341af058970c0d72548a();
                    break;
                case 4:
                    context.__n9637210baba5bdd3c43d880c().__n61ff0dec858c1a59f33fa9e4(true);
                    break;
                case 5:
                    context.__n9637210baba5bdd3c43d880c().__n61ff0dec858c1a59f33fa9e4(false);
                    break;
            }
        }

        // level is applied only within 0..32767 (short.MaxValue). For width, the value must be
        // greater than 0, and the result of GetBytes is sent rather than the width itself.
        if (level >= 0 && level <= short.MaxValue)
        {
            context.__n9637210baba5bdd3c43d880c().__nd9644f2861b3aa4c5d0df8fc(level);
        }

        if (width > 0 && width <= short.MaxValue)
        {
            context.__n9637210baba5bdd3c43d880c().__n5b76334f7e41d6639ef6871e(GetBytes());
        }
    }

    private void ApplyComponent(char suffix, StringBuilder digits)
    {
        // An empty buffer, as in a bare "q", leaves the setting unchanged. The suffixes match in
        // either case, and int.Parse rejects a collected '.', so "1.5q" throws FormatException.
        if (digits.Length == 0)
        {
            return;
        }

        if (suffix == 'Q' || suffix == 'q')
        {
            mode = int.Parse(digits.ToString());
        }
        else if (suffix == 'G' || suffix == 'g')
        {
            level = int.Parse(digits.ToString());
        }
        else if (suffix == 'W' || suffix == 'w')
        {
            width = int.Parse(digits.ToString());
        }
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(NumberFormatterBase.DefaultLabel);
        stringBuilder.Append(StringDecoder2.GetString(1581198726));
        if (mode != -1)
        {
            stringBuilder.Append(mode);
            stringBuilder.Append('q');
        }

        if (level != -1)
        {
            stringBuilder.Append(level);
            stringBuilder.Append('g');
        }

        if (width != -1)
        {
            stringBuilder.Append(width);
            stringBuilder.Append('w');
        }

        // Only the final character is upper-cased, so mode 2 with width 100 ends in "2q100W". If
        // nothing is set, the last character of the key is upper-cased instead.
        char c = stringBuilder[stringBuilder.Length - 1];
        stringBuilder.Replace(c, char.ToUpper(c), stringBuilder.Length - 1, 1);
        return stringBuilder.ToString();
    }
}
