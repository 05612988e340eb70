/// <summary>
/// Holds one float that is parsed from text, applied to a graphics context's blend when in range,
/// and formatted back through a decoded template.
/// </summary>
internal sealed class ScalarValue : NumberFormatterBase {
    float scalar;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581197876);
    }

    public float GetValue() {
        return scalar;
    }

    public void SetValue(float value) {
        scalar = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text) {
        // Drops the first two characters and the last one, so "xy0.5z" yields "0.5"; input shorter
        // than three characters throws.
        var number = text.Substring(2, text.Length - 1 - 2);
        scalar = float.Parse(number, NumberFormatterBase.bbsu);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context) {
        // Only values from 0 through 32767 inclusive reach the blend; NaN fails both tests and is
        // skipped.
        if (scalar >= 0 && scalar <= 32767) {
            context.GetBlend().__nd6939d5cc3aa1724f8a929e0(scalar);
        }
    }

    public override string ToString() {
        var formatted = FormatNumber(scalar, NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581198030).Replace(StringDecoder2.GetString(1580711850), formatted));
    }
}
