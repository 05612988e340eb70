/*
 * Holds four float values, parses them from text, writes them back as text, and passes the first
 * three to an arc-drawing call. Parsing skips the first two characters, then reads three required
 * numbers and an optional fourth with the base class's format provider. ToString writes the key
 * string, the comma-separated values and a closing semicolon, leaving out the fourth value when it
 * is not above -1. The fields keep their initial values until parsing overwrites them.
 */
using System.Text;
using System;
using DraneZo;

internal sealed class SpacingSpec : NumberFormatterBase
{
    private float left = -1073741824f;
    private float top = short.MinValue;
    private float right = -361f;
    /// <summary>
    /// Bottom starts at 5, which is above -1, so an unparsed instance prints all four values.
    /// </summary>
    private float bottom = 5;

    public SpacingSpec()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196351);
    }

    public float GetLeft()
    {
        return left;
    }
    public void SetLeft(float value)
    {
        left = value;
    }

    public float GetTop()
    {
        return top;
    }
    public void SetTop(float value)
    {
        top = value;
    }

    public float GetRight()
    {
        return right;
    }
    public void SetRight(float value)
    {
        right = value;
    }

    public float GetBottom()
    {
        return bottom;
    }
    public void SetBottom(float value)
    {
        bottom = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Text of two characters or fewer leaves every value unchanged and still returns 0.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            // An unparsable number makes float.Parse throw, and any fields assigned before it keep
            // their new values.
            left = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            top = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            right = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
            // The fourth value is optional; when it is absent, bottom keeps its previous value.
            if (tokenizer.HasNext())
                bottom = float.Parse(tokenizer.NextToken(), NumberFormatterBase.bbsu);
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Only left, top and right reach the arc call; bottom affects only the text output.
        context.__na319ac8a7cbbde6d27a2be11().DrawArc(left, top, right, true);
    }

    public override String ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581196351));
        builder.Append(FormatNumber(left, null));
        builder.Append(',');
        builder.Append(FormatNumber(top, null));
        builder.Append(',');
        builder.Append(FormatNumber(right, null));
        // Example: with bottom set to -1 only three numbers are written, since -1 is not greater
        // than -1; with bottom 0 a fourth number is appended.
        if (this.bottom > -1.0f)
        {
            builder.Append(',');
            builder.Append(FormatNumber(bottom, null));
        }
        builder.Append(';');
        return builder.ToString();
    }
}
