/// <summary>
/// CSS value kind accepting normal, auto or alternate from a static keyword set registered once. It
/// is marked constant, and normal is its default value.
/// </summary>
internal sealed class SingleValueKind : BaseDescriptor {
    private static Registry2<CssValue> valueSet;
    static SingleValueKind() {
        valueSet = new Registry2<CssValue>();
        valueSet.Register(StringTable5.Lookup(-844727532), Registry6.Defaults.Normal);
        valueSet.Register(StringTable5.Lookup(-844704514), Registry6.Defaults.Auto);
        valueSet.Register(StringTable5.Lookup(-844711993), Registry6.Defaults.Alternate);
    }
    public override string GetName() {
        return StringTable5.Lookup(-844951961);
    }
    public override ValueKind3 GetKindCode() {
        return ValueKind3.SingleValue;
    }
    public override bool IsConstant() {
        return true;
    }
    public override CssValue GetDefaultValue() {
        return Registry6.Defaults.Normal;
    }
    public override Registry2<CssValue> GetValueSet() {
        return valueSet;
    }
}
