/// <summary>
/// Exposes ClipPathElement under a fixed attribute and element name with two read-only entries,
/// over ClipPathUnits and Transform, and gives no setters. Each getter returns null when the
/// element property is null. Otherwise it converts the DomNode2 through ValueConverter.cill, using
/// the result of bybm, and unwraps it with cilj.
/// </summary>
internal sealed class ClipPathAttributeMap : BindingBase<ClipPathElement> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74615735);
        }
    }
    public override string ElementName {
        get {
            return StringTable.xmn(-74615675);
        }
    }
    protected override void DefineAttributes(BindingContext<ClipPathElement>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74615690), ValueKind.ReadOnly, new System.Func<ClipPathElement, BindingValue>(GetClipPathUnits), null);
        builder.fazh(StringTable.xmn(-74902837), ValueKind.ReadOnly, new System.Func<ClipPathElement, BindingValue>(GetTransform), null);
    }
    private BindingValue GetClipPathUnits(ClipPathElement element) {
        DomNode2 value = element.ClipPathUnits;
        // A null property yields a null BindingValue, not a converted value.
        if (value == null) {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
    private BindingValue GetTransform(ClipPathElement element) {
        DomNode2 value = element.Transform;
        if (value == null) {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
}
