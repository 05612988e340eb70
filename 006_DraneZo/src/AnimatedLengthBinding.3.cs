/// <summary>
/// Exposes an AnimatedLength to the binding layer as two properties: a read-write base value and a
/// read-only animated value. Both getters wrap the underlying DomNode through NodeFactory with this
/// binding's context, and they return null instead of a wrapper when the node is absent.
/// </summary>
internal sealed class AnimatedLengthBinding : BindingBase<AnimatedLength> {
    public AnimatedLengthBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666241360);
    }
    protected override void RegisterProperties(BindingRegistry<AnimatedLength>.Registrar registrar) {
        registrar.AddProperty(StringTable.Get(1666241495), ValueKind.ReadWrite, new System.Func<AnimatedLength, ResultValue>(GetBaseVal), new System.Action<AnimatedLength, ResultValue>(SetBaseVal));
        // A null setter is passed with ReadOnly, so the animated value can only be read and never
        // assigned.
        registrar.AddProperty(StringTable.Get(1666241497), ValueKind.ReadOnly, new System.Func<AnimatedLength, ResultValue>((AnimatedLength length) => {
            DomNode node = length.AnimVal;
            if (node == null) {
                return null;
            }
            return NodeFactory.Wrap(node, GetContext()).ToResultValue();
        } ), null);
    }
    private ResultValue GetBaseVal(AnimatedLength length) {
        DomNode node = length.BaseVal;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private void SetBaseVal(AnimatedLength length, ResultValue value) {
        // The cast needs the unwrapped value to be a LengthUnit; a value of any other type throws
        // InvalidCastException.
        length.BaseVal = (LengthUnit)value.Unwrap();
    }
}
