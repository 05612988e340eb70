/*
 * Turns a literal token into a value that can be pushed onto an OperandStack. Two keyword strings
 * become a boolean when the object is built. Any other text is parsed as an invariant-culture
 * double. Evaluate then pushes whichever value was stored.
 */
using System;
using System.Globalization;

internal sealed class AngleValue : ValidatedArgumentBase
{
    readonly bool isBoolean;
    readonly bool booleanValue;
    readonly double numericValue;

    public AngleValue(string text)
    {
        // Only these two exact strings take the boolean path, compared ordinally and
        // case-sensitively; other text falls through to double.Parse, which throws FormatException
        // when the text is not numeric.
        if (text == StringDecoder2.GetString(1580669102) || text == StringDecoder2.GetString(1580717535))
        {
            isBoolean = true;
            booleanValue = IsKeyword(text);
            return;
        }
        numericValue = ParseDouble(text);
    }

    public override void Evaluate(OperandStack stack)
    {
        if (isBoolean)
        {
            stack.Push((StackValue)booleanValue);
            return;
        }
        stack.Push((StackValue)numericValue);
    }

    public int ParseInteger(string text)
    {
        return int.Parse(text);
    }

    public double ParseDouble(string text)
    {
        // The invariant culture makes "1.5" parse the same way under every locale.
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    public bool IsKeyword(string text)
    {
        if (text == StringDecoder2.GetString(1580669102))
        {
            return true;
        }
        if (text == StringDecoder2.GetString(1580717535))
        {
            return false;
        }
        // Reached only for text that is neither keyword.
        throw new InvalidCastException(StringDecoder2.GetString(1581140022));
    }
}
