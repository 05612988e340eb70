/*
 * Holds one float operand that is parsed from text, applied as the blend width of a graphics
 * context and printed back through a formatted template.
 */
using System;

internal sealed class NumericOperator : NumberFormatterBase
{
    private float value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198094);
    }

    public float GetFloatValue()
    {
        return this.value;
    }

    public void SetFloatValue(float newValue)
    {
        this.value = newValue;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // The first two characters and the last one are dropped, so "xy12.5z" parses as 12.5. Text
        // shorter than three characters makes Substring throw.
        string number = text.Substring(2, text.Length - 1 - 2);
        this.value = float.Parse(number, NumberFormatterBase.bbsu);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.GetBlend().SetWidth(this.value);
    }

    public override string ToString()
    {
        string str = FormatNumber(this.value, NumberFormatterBase.FourDigitFormat);
        // The value is formatted with four digits and substituted into the template string after
        // the default label.
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198080).Replace(StringDecoder2.GetString(1580711850), str);
    }
}
