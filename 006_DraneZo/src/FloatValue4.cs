/*
 * A numeric formatter keyed "IndirectShortRef" that holds a float parsed from a token and passes
 * it through PageGeometry.DivideByTen to the output gradient.
 */
using System;

internal sealed class FloatValue4 : NumberFormatterBase
{
    private float value;

    public override string GetKey()
    {
        return "IndirectShortRef";
    }

    public float GetValue() { return value; }
    public void SetValue(float value) { this.value = value; }

    public override int Parse(String token)
    {
        // Drops the first two characters and the last one, so "ab12.5)" parses "12.5" with
        // ParseFormat; tokens shorter than three characters throw.
        value = float.Parse(token.Substring(2, token.Length - 1 - 2), NumberFormatterBase.ParseFormat);
        return 0;
    }

    public override void Accept(IGraphicsContext3 output)
    {
        // Values below 0 or above 32767 write nothing.
        if (value >= 0 && value <= 32767)
        {
            output.GetGradient().Write(PageGeometry.DivideByTen(value));
        }
    }

    public override String ToString()
    {
        string numberString = FormatNumber(value, NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198739).Replace(StringDecoder2.GetString(1580711850), numberString));
    }
}
