/*
 * Parses a length string and stores it as a float attribute on an AttributeNamespace, either
 * replacing the stored value or adding to it, and one particular attribute name also updates the
 * target's Indent. Both setters share ParseLength, which tries the general measurement parser
 * first and falls back to reading a two-character unit suffix.
 */
using System;

internal sealed class LengthStyleSetter : IAttributeWriter
{
    public void SetAttribute(string name, string value, AttributeNamespace target)
    {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1579450656));
        ValidationHelpers.ThrowIfNull(target, StringDecoder2.GetString(1580720089));
        // Requires at least three characters, so the fallback parser can take a two-character unit
        // and still leave a number.
        if (value.Length < 3)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579450673));
        }
        float length = ParseLength(target, value);
        if (name == StringDecoder2.GetString(1579586391))
        {
            target.Indent = length;
        }
        target.SetFloat(name, length);
    }

    public void SetAttributeWithFlag(string name, string value, AttributeNamespace target)
    {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1579450876));
        ValidationHelpers.ThrowIfNull(target, StringDecoder2.GetString(1580720089));
        if (value.Length < 3)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579450765));
        }
        float length = ParseLength(target, value);
        // Adds to the value already stored, so applying the same input twice adds the length
        // twice.
        float current = target.GetFloat(name);
        if (name == StringDecoder2.GetString(1579586391))
        {
            target.Indent = current + length;
        }
        target.SetFloat(name, current + length);
    }

    private static float ParseLength(AttributeNamespace target, string value)
    {
        float result;
        try
        {
            result = LayoutUtils.ParseMeasurement(value);
        }
        catch (ArgumentException)
        {
            // Fallback: the last two characters are the unit and the rest is the number, so a
            // five-character value yields a three-character number.
            string unit = value.Substring(value.Length - 2);
            string number = value.Substring(0, value.Length - 2);
            float amount;
            try
            {
                // float.Parse uses the current culture, so the decimal separator it accepts
                // depends on that culture.
                amount = float.Parse(number);
            }
            catch (FormatException)
            {
                throw new ArgumentException(StringDecoder2.GetString(1579450808));
            }
            if (StringDecoder2.GetString(1580722358).Equals(unit))
            {
                // Scales the number by the measured width of a fixed sample string in the
                // document's metrics.
                result = amount * target.DocumentMetrics.MeasureText(StringDecoder2.GetString(1580565970)).Width;
            }
            else if (StringDecoder2.GetString(1580723017).Equals(unit))
            {
                result = amount * FontFactory3.CreateFontFamily(StringDecoder2.GetString(1580719855), target.DocumentMetrics).GetHeight();
            }
            else
            {
                throw new ArgumentException(string.Concat(StringDecoder2.GetString(1579450492), unit));
            }
        }
        return result;
    }
}
