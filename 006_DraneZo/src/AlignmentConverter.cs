/*
 * Maps five BorderStyle3 members to and from text for the EnumNameConverter base. ParseEnumCore
 * upper-cases its input and compares it with decoded strings. FormatEnumCore returns one decoded
 * string per member. Both throw a bare ArgumentException for anything they do not match.
 */
using System;

internal sealed class AlignmentConverter : EnumNameConverter
{
    protected override Enum ParseEnumCore(string value)
    {
        // ToUpper uses the current culture, so matching ignores case; a null value throws
        // NullReferenceException here.
        string upperValue = value.ToUpper();
        if (upperValue == StringDecoder2.GetString(1580268455))
        {
            return BorderStyle3.Center;
        }
        if (upperValue == StringDecoder2.GetString(1580886816))
        {
            return BorderStyle3.Inset;
        }
        if (upperValue == StringDecoder2.GetString(1580886836))
        {
            return BorderStyle3.Outset;
        }
        if (upperValue == StringDecoder2.GetString(1580886987))
        {
            return BorderStyle3.Left;
        }
        if (upperValue == StringDecoder2.GetString(1580887004))
        {
            return BorderStyle3.Right;
        }
        // Reached when no decoded string equals the upper-cased input; the first test that matches
        // above wins.
        throw new ArgumentException();
    }

    protected override string FormatEnumCore(Enum enumValue)
    {
        switch ((BorderStyle3)enumValue)
        {
            // Values outside the five cases, such as an integer cast to BorderStyle3, break out to
            // the throw below.
            default:
                break;
            case BorderStyle3.Center:
                {
                    return StringDecoder2.GetString(1581227037);
                }
            case BorderStyle3.Inset:
                {
                    return StringDecoder2.GetString(1580928136);
                }
            case BorderStyle3.Outset:
                {
                    return StringDecoder2.GetString(1580928156);
                }
            case BorderStyle3.Left:
                {
                    return StringDecoder2.GetString(1581166661);
                }
            case BorderStyle3.Right:
                {
                    return StringDecoder2.GetString(1581166686);
                }
        }
        throw new ArgumentException();
    }
}
