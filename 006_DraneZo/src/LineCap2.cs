/*
 * Wraps one of three accepted text values. Parse lowercases its input, compares it with three
 * strings from StringDecoder2, and returns an instance holding the match; any other input throws
 * ArgumentException carrying the text.
 */
using System;

internal sealed class LineCap2
{
    private string value;

    private LineCap2(string value)
    {
        this.value = value;
    }

    public string GetValue()
    {
        return value;
    }

    public static LineCap2 Parse(string text)
    {
        // The comparison uses the lowercased form, so letter case in the input never matters, and
        // a null text throws here.
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580722351))
        {
            return new LineCap2(StringDecoder2.GetString(1580722351));
        }
        if (lower == StringDecoder2.GetString(1579544960))
        {
            return new LineCap2(StringDecoder2.GetString(1579544960));
        }
        if (lower == StringDecoder2.GetString(1580226399))
        {
            return new LineCap2(StringDecoder2.GetString(1580226399));
        }
        throw new ArgumentException(StringDecoder2.GetString(1579544978) + text);
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1579545008) + GetValue();
    }
}
