/*
 * A float parameter read from the text between a two-character prefix and a one-character suffix,
 * with a non-negative flag that Parse may set. WriteValue writes a truncated integer form to an
 * output buffer, and ToString fills a string-table template. Both read the flag, so what Parse did
 * to it shapes both outputs.
 */
using System.Globalization;

internal sealed class FloatParameter : ExtendedStringHandler
{
    private float value;
    private bool isNonNegative;

    public override string DisplayName()
    {
        return StringTable2.GetString2(2121771042);
    }

    public float get_Value()
    {
        return value;
    }

    public void set_Value(float newValue)
    {
        value = newValue;
    }

    public bool get_IsNonNegative()
    {
        return isNonNegative;
    }

    public void set_IsNonNegative(bool newValue)
    {
        isNonNegative = newValue;
    }

    public override int Parse(string text)
    {
        // Drops the first two characters and the last one; for a seven-character text, inner is
        // the four characters from index 2.
        string inner = text.Substring(2, text.Length - 1 - 2);
        // When the inner text contains '+', a leading '+' is skipped and the flag is left
        // unchanged. Otherwise a non-negative value sets the flag, and it is never cleared here.
        if (inner.IndexOf('+') > -1)
        {
            value = float.Parse(inner[0] == '+' ? inner.Substring(1) : inner, new CultureInfo(StringTable2.GetString2(2122315853)));
        }
        else
        {
            value = float.Parse(inner, AttributeBase.InvariantFormat);
            if (value >= 0f)
            {
                isNonNegative = true;
            }
        }
        return 0;
    }

    public override void WriteValue(IOutputBuffer output)
    {
        // Only values within plus or minus 32767 are written, and zero only when the flag is set;
        // the cast truncates, so 2.7 is written as 2.
        if (value >= -32767f && value <= 32767f && (value != 0f || isNonNegative))
        {
            output.LineTo(FloatFormatter.FromInt((int)value), isNonNegative);
        }
    }

    public override string ToString()
    {
        string text = FormatNumber(value, AttributeBase.NumberFormat);
        // Without the flag, a positive value gets a string-table prefix, while zero and negatives
        // are left as formatted.
        if (!isNonNegative)
        {
            if (value > 0f)
            {
                text = StringTable2.GetString2(2122282886) + text;
            }
        }
        return AttributeBase.Prefix + StringTable2.GetString2(2121771052).Replace(StringTable2.GetString2(2122302423), text);
    }
}
