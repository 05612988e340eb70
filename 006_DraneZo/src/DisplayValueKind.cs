/// <summary>
/// CSS value kind with the initial keyword as its only registered value and its default. Unlike the
/// other kinds here, it reports itself as not constant.
/// </summary>
internal sealed class DisplayValueKind : ListValueBase {
    private static Registry2<CssValue> valueSet;
    static DisplayValueKind() {
        valueSet = new Registry2<CssValue>();
        valueSet.Register(StringTable5.Lookup(-844747028), Registry6.Defaults.Initial);
    }
    public override string GetName() {
        return StringTable5.Lookup(-844956865);
    }
    public override ValueKind3 GetKindCode() {
        return ValueKind3.DisplayValue;
    }
    public override bool IsConstant() {
        return false;
    }
    public override CssValue GetDefaultValue() {
        return Registry6.Defaults.Initial;
    }
    public override Registry2<CssValue> GetValueSet() {
        return valueSet;
    }
}
