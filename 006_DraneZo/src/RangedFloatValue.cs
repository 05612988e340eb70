/*
 * Holds a float that stays -32768 until it is set or parsed, and parses it with the shared number
 * format. Accept passes the value to the transform's SetLevel only within -32767 to 32767, so the
 * initial value is never applied. ToString formats the value with the four-digit format and
 * substitutes it into a decoded template.
 */
using System;

internal sealed class RangedFloatValue : NumberFormatterBase {
    private float value = -32768f;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581198460);
    }

    public float GetValue() {
        return value;
    }

    public void SetValue(float a) {
        value = a;
    }

    public override int ParseValue(string a) {
        // Drops two leading characters and one trailing one before parsing.
        value = float.Parse(a.Substring(2, a.Length - 1 - 2), (IFormatProvider)NumberFormatterBase.NumberFormat);
        return 0;
    }

    public override void Accept(IGraphicsContext3 a) {
        if (value >= -32767f && value <= 32767f) {
            a.GetTransform().SetLevel(value);
        }
    }

    public override string ToString() {
        string text = FormatNumber(value, NumberFormatterBase.FourDigitFormat);
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198454).Replace(StringDecoder2.GetString(1580711850), text);
    }
}
