/*
 * Holds one float that is parsed out of a format string, passed on to a graphics context only
 * while it lies in 0 to 32767, and written back as text through a decoded template.
 */
using System;

internal sealed class BoundedNumber : NumberFormatterBase
{
    float number;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581200817);
    }

    public float GetNumber()
    {
        float result = number;
        return result;
    }

    public void SetNumber(Single value)
    {
        number = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string format)
    {
        // Drops the first two characters and the last one before parsing with the shared format
        // provider, so "xy12.5z" yields 12.5.
        number = Single.Parse(format.Substring(2, format.Length - 1 - 2), NumberFormatterBase.bbsu);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (number >= 0 && number <= 32767)
        {
            context.__na319ac8a7cbbde6d27a2be11().__n5d58f441d0975f04983bffff(PageGeometry.DivideByTen(number));
        }
    }

    public override string ToString()
    {
        string text = number.ToString(NumberFormatterBase.TwoDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581200452).Replace(StringDecoder2.GetString(1580711850), text));
    }
}
