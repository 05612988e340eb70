/*
 * Pairs an integer with optional text, and an int converts implicitly with no text. Equality and
 * hashing use only the number, so two values with equal numbers but different text compare equal.
 */
using System;

internal struct NumberOrText : IEquatable<NumberOrText>
{
    private readonly int number;
    private readonly string text;

    public NumberOrText(int value, string strValue)
    {
        number = value;
        text = strValue;
    }

    public static implicit operator NumberOrText(int value)
    {
        return new NumberOrText(value, null);
    }

    public static bool operator ==(NumberOrText x, NumberOrText y)
    {
        return x.Equals(y);
    }

    public static bool operator !=(NumberOrText x, NumberOrText y)
    {
        return !x.Equals(y);
    }

    internal int GetNumber()
    {
        return number;
    }

    internal string GetText()
    {
        return text;
    }

    /// <summary>
    /// Prints the text when there is any, and the number otherwise.
    /// </summary>
    public override string ToString()
    {
        return text ?? number.ToString();
    }

    public bool Equals(NumberOrText other)
    {
        return number == other.number;
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (obj is NumberOrText casted)
        {
            return Equals(casted);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return number;
    }
}
