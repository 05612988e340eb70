/// <summary>
/// CSS value kind with three keywords (start, center, end) registered once in a static set. It is
/// marked constant and defaults to center; keyword parsing comes from its base class.
/// </summary>
internal sealed class SecondaryValueKind : ColorKeywordBase {
    private static Registry2<CssValue> valueSet;
    static SecondaryValueKind() {
        valueSet = new Registry2<CssValue>();
        valueSet.Register(StringTable5.Lookup(-844986397), Registry6.Defaults.Start);
        valueSet.Register(StringTable5.Lookup(-844986382), Registry6.Defaults.Center);
        valueSet.Register(StringTable5.Lookup(-844986496), Registry6.Defaults.End);
    }
    public override string GetName() {
        return StringTable5.Lookup(-844956956);
    }
    public override ValueKind3 GetKindCode() {
        return ValueKind3.SecondaryValue;
    }
    public override bool IsConstant() {
        return true;
    }
    public override CssValue GetDefaultValue() {
        return Registry6.Defaults.Center;
    }
    public override Registry2<CssValue> GetValueSet() {
        return valueSet;
    }
}
