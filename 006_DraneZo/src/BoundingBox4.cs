/*
 * Holds four floats and moves them between a text form and a rectangle draw. The parse method
 * reads three or four numbers from the text after its first two characters. ToString writes them
 * back after the key, separated by commas and closed by a semicolon, and Accept passes them to
 * DrawRectangle on the context's drawing object. The getters and setters share the same four
 * fields, so every path sees the latest value.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class BoundingBox4 : NumberFormatterBase
{
    private float optionalValue;

    private float firstValue = -1.0737418E+09f;

    private float secondValue = -1.0737418E+09f;

    private float thirdValue = -32768f;

    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1580446593);
    }

    public float GetFirstValue()
    {
        return firstValue;
    }

    public void SetFirstValue(float value)
    {
        firstValue = value;
    }

    public float GetSecondValue()
    {
        return secondValue;
    }

    public void SetSecondValue(float value)
    {
        secondValue = value;
    }

    public float GetThirdValue()
    {
        return thirdValue;
    }

    public void SetThirdValue(float value)
    {
        thirdValue = value;
    }

    public float GetOptionalValue()
    {
        return optionalValue;
    }

    public void SetOptionalValue(float value)
    {
        optionalValue = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Text of two characters or fewer leaves every field at its current value, and the method
        // returns 0 on both paths.
        bool flag = text.Length > 2;
        if (flag)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            // Fields are assigned one after another, so if a later float.Parse throws, the earlier
            // fields keep their new values.
            firstValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            secondValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            thirdValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            // A fourth number is read only if the tokenizer still has one; otherwise optionalValue
            // keeps its previous value.
            flag = tokenizer.HasNext();
            if (flag)
            {
                optionalValue = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            }
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.__na319ac8a7cbbde6d27a2be11().DrawRectangle(firstValue, secondValue, thirdValue, optionalValue, false);
    }

    /// <summary>
    /// The third value is appended with FormatNumber, like the other values.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580446593));
        StringBuilder stringBuilder2 = stringBuilder.Append(FormatNumber(firstValue, null));
        stringBuilder2.Append(',');
        stringBuilder2 = stringBuilder.Append(FormatNumber(secondValue, null));
        stringBuilder2.Append(',');
        stringBuilder.Append(FormatNumber(thirdValue, null));
        // optionalValue starts at 0, which passes this test, so four numbers are written by
        // default; a value of -1 or below drops the fourth.
        bool flag = optionalValue > -1f;
        if (flag)
        {
            stringBuilder2.Append(',');
            stringBuilder2 = stringBuilder.Append(FormatNumber(optionalValue, null));
        }
        stringBuilder2.Append(';');
        return stringBuilder.ToString();
    }
}
