/*
 * Holds a boxed float. TryParseFrom stores a parsed value only when there is no current value or
 * the new one differs, and returns whether it changed. FormatValue writes the value with invariant
 * culture plus a suffix.
 */
using System.Globalization;

internal sealed class FloatValue2 : ConverterBase4
{
    public override bool TryParseFrom(string text)
    {
        float value = LoadContext.ParseFloat(text);
        if (GetValue() == null || (float)GetValue() != value)
        {
            SetValue(value);
            return true;
        }
        return false;
    }

    public override string FormatValue()
    {
        return ((float)GetValue()).ToString(CultureInfo.InvariantCulture) + StringTable5.Lookup(-844752525);
    }

    protected override ConverterBase4 CloneValue()
    {
        FloatValue2 copy = new FloatValue2();
        copy.SetValue(GetValue());
        return copy;
    }
}
