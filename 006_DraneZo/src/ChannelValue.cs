/*
 * Pairs a percentage-style text with the fraction it stands for, building either one from the
 * other. A number is scaled by 100 and given a decoded suffix. A string is checked against a
 * compiled pattern, has its last character dropped, and the rest is divided by 100. Equality and
 * hashing use both the text and the fraction.
 */
using System.Text.RegularExpressions;

internal sealed class ChannelValue
{
    readonly string text;
    static readonly Regex pattern = new Regex(StringDecoder2.GetString(1580863700), RegexOptions.Compiled);
    private double value;

    public ChannelValue(double number)
    {
        // For example, 0.25 is formatted as 25 and then the suffix is appended.
        text = ValueConverter5.FormatDoubleGeneral(number * 100) + StringDecoder2.GetString(1580711229);
        value = number;
    }

    public ChannelValue(string source)
    {
        string checkedText = source ?? string.Empty;
        // Null and non-matching input both end up as empty text, which ParseValue maps to 0.
        if (!pattern.IsMatch(checkedText))
        {
            checkedText = string.Empty;
        }
        text = checkedText;
        value = 0;
        ParseValue();
    }

    public bool ValueEquals(ChannelValue other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Both the text and the fraction must match, which keeps this consistent with GetHashCode.
        return object.Equals(other.text, text) && other.value.Equals(value);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The type must match exactly, so a derived type never compares equal.
        if (obj.GetType() != typeof(ChannelValue))
        {
            return false;
        }
        return ValueEquals((ChannelValue)obj);
    }

    public override int GetHashCode()
    {
        int textHash = text != null ? text.GetHashCode() : 0;
        return (textHash * 397) ^ value.GetHashCode();
    }

    void ParseValue()
    {
        if (GetValueText().Length == 0)
        {
            value = 0d;
            return;
        }
        // Exactly one trailing character is removed before parsing; for example, "40" plus one
        // suffix character gives 40, stored as 0.4.
        double percent = ValueConverter5.ParseDoubleOrZero(GetValueText().Substring(0, GetValueText().Length - 1));
        value = percent / 100d;
    }

    public double GetNumericValue()
    {
        return value;
    }

    public string GetValueText()
    {
        return text;
    }
}
