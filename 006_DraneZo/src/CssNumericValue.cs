/*
 * Wraps a single float as a computed CSS value, created with kind code 36. Its text form is the
 * number formatted with the parser culture, followed by a fixed suffix. The text is read-only, and
 * the stored number is returned whatever unit is asked for.
 */
using System;

internal sealed class CssNumericValue : ComputedValue {
    private float number;
    internal CssNumericValue(float value) : base(36) {
        number = value;
    }
    public static CssNumericValue FromFloat(float value) {
        return new CssNumericValue(value);
    }
    public override string CSSText {
        get {
            return number.ToString(ParseContext.Culture) + StringTable5.Lookup(-844686064);
        }
        set {
            // Assigning text always raises an error instead of reparsing.
            ErrorHelper.ThrowErrorCode15();
        }
    }
    public override float GetFloatValue(ushort unitType) {
        return number;
    }
    protected override bool EqualsCore(CssValue other) {
        CssNumericValue numeric = other as CssNumericValue;
        if (object.ReferenceEquals(numeric, null)) {
            return false;
        }
        if (object.ReferenceEquals(this, numeric)) {
            return true;
        }
        // Uses float.Equals, so two NaN values count as equal here.
        return PrimitiveType.Equals(numeric.PrimitiveType) && number.Equals(numeric.number);
    }
}
