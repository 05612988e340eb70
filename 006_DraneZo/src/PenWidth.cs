/*
 * Parses, stores and writes a pen width made of a float width and an isSet flag. The parsing
 * method reads the number between Data's first two characters and its last one.
 */
using System.Text;

internal sealed class PenWidth : Placeholder {
    private float width;
    private bool isSet;
    [System.Runtime.CompilerServices.SpecialName]
    public override string Keyword() => StringDecoder2.GetString(1581199243);
    public float Width() => width;
    public void Width(float value)
    {
        width = value;
    }
    public bool IsSet() => isSet;
    public void IsSet(bool value)
    {
        isSet = value;
    }
    /// <summary>
    /// A Data of 3 characters means width 0 and isSet true. For longer input, a 6-character Data
    /// whose middle is 1.5 yields 1.5. With a '+' in the middle, its first character is skipped and
    /// isSet keeps its earlier value; without one, isSet becomes true only when the width is 0 or
    /// more.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string Data)
    {
        if (Data.Length == 3)
        {
            width = 0;
            isSet = true;
            return 0;
        }

        string numeric = Data.Substring(2, Data.Length - 1 - 2);
        if (numeric.IndexOf('+') > -1)
        {
            width = float.Parse(numeric.Substring(1), new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624)));
        }
        else
        {
            width = float.Parse(numeric, NumberFormatterBase.bbsu);
            if (width >= 0)
            {
                isSet = true;
            }
        }

        return 0;
    }
    public override void Write(IGraphicsContext3 Ledger)
    {
        // Writes only when width is at least -32767 and is either nonzero or explicitly set.
        if (width >= -32767 && (width != 0 || isSet))
        {
            Ledger.__nf2f3e225621edfa18e383181(PageGeometry.DivideByTen(width), isSet);
        }
    }
    public override string ToString()
    {
        string numeric = FormatNumber(width, NumberFormatterBase.TwoDigitFormat);
        if (!isSet)
        {
            if (width > 0)
            {
                numeric = StringDecoder2.GetString(1580665414) + numeric;
            }
        }

        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199261).Replace(StringDecoder2.GetString(1580711850), numeric);
    }
}
