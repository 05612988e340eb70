/// <summary>
/// Binds AnimatedLength to script attributes under a fixed attribute name, with a read-write entry
/// over BaseVal and a read-only entry over AnimVal. Both getters turn a non-null DomNode2 into a
/// BindingValue through ValueConverter.cill and cilj. The setter stores the unwrapped value as
/// LengthData.
/// </summary>
internal sealed class AnimatedLengthAttributeMap : BindingBase<AnimatedLength> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74616089);
        }
    }
    protected override void DefineAttributes(BindingContext<AnimatedLength>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, new System.Func<AnimatedLength, BindingValue>(GetBaseValue), new System.Action<AnimatedLength, BindingValue>(SetBaseValue));
        // The null setter goes with ValueKind.ReadOnly, so only the base value gets a write
        // delegate.
        builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, new System.Func<AnimatedLength, BindingValue>(GetAnimatedValue), null);
    }
    private BindingValue GetBaseValue(AnimatedLength element) {
        DomNode2 value = element.BaseVal;
        if (value == null) {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
    private void SetBaseValue(AnimatedLength element, BindingValue value) {
        element.BaseVal = (LengthData)value.abcg();
    }
    private BindingValue GetAnimatedValue(AnimatedLength element) {
        DomNode2 value = element.AnimVal;
        if (value == null) {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
}
