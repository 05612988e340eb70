/// <summary>
/// Reads an opacity-kind value as a number and keeps it between 0 and 1. ReadValue turns token
/// types into LengthValue3 numbers or hands type 66 to CssValue2. ReadClamped replaces out-of-range
/// results with registry defaults, and emxo, the default, also covers anything above 1.
/// </summary>
internal sealed class NumericValueReader : ColorValueBase {
    public override string GetDisplayName() {
        return StringTable5.Lookup(-844952087);
    }
    public override ValueKind3 GetKind() {
        return ValueKind3.Opacity;
    }
    public override bool IsNumeric() {
        return true;
    }
    public override CssValue GetDefault() {
        return Registry6.Defaults.emxo;
    }
    public override CssValue ReadValue(Token4 token, ParseContext context) {
        switch (token.__n8122039cc8f56f8135d1af73()) {
        case 13:
            return new LengthValue3(token.__n137516753794460db5f646f2(), 1);
        case 14:
            return new LengthValue3(token.__n46fe45048aebd2d79526922d(), 1);
        // This type is divided by 100 and tagged 2 instead of 1, so 50 becomes 0.5. Any unlisted
        // type throws the error built by ParseErrors.
        case 23:
            return new LengthValue3(token.__n46fe45048aebd2d79526922d() / 100f, 2);
        case 66:
            return CssValue2.dhno(token);
        default:
            throw ParseErrors.fapd(token.__n8122039cc8f56f8135d1af73());
        }
    }
    public override CssValue ReadClamped(Element6 element, ParseContext context, DataType2 type, CssStyleDeclaration style, CssValue fallback, int flags) {
        LengthValue3 value = (LengthValue3)base.ReadClamped(element, context, type, style, fallback, flags);
        float number = value.__n46fe45048aebd2d79526922d(value.PrimitiveType);
        // Example: 1.5 yields emxo, -0.2 yields emxn, and 0.4 comes back as read.
        if (number < 0f) {
            return Registry6.Defaults.emxn;
        }
        if (number > 1f) {
            return Registry6.Defaults.emxo;
        }
        return value;
    }
}
