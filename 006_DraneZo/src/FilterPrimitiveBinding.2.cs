/// <summary>
/// Exposes five node-valued members of a FilterPrimitive as read-only properties. Each registered
/// getter reads one DomNode from the primitive and wraps it through NodeFactory with this binding's
/// context. It yields null instead of a wrapper when the node is missing. No setters are
/// registered, so none of these properties can be assigned.
/// </summary>
internal sealed class FilterPrimitiveBinding : BindingBase<FilterPrimitive> {
    public FilterPrimitiveBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666237314);
    }
    protected override void RegisterProperties(BindingRegistry<FilterPrimitive>.Registrar registrar) {
        // The x and y names use the same table entries that PointBinding uses for its X and Y
        // properties.
        registrar.AddProperty(StringTable.Get(1666484827), ValueKind.ReadOnly, new System.Func<FilterPrimitive, ResultValue>(GetX), null);
        registrar.AddProperty(StringTable.Get(1666484854), ValueKind.ReadOnly, new System.Func<FilterPrimitive, ResultValue>(GetY), null);
        registrar.AddProperty(StringTable.Get(1666494636), ValueKind.ReadOnly, new System.Func<FilterPrimitive, ResultValue>(GetWidth), null);
        registrar.AddProperty(StringTable.Get(1666495068), ValueKind.ReadOnly, new System.Func<FilterPrimitive, ResultValue>(GetHeight), null);
        registrar.AddProperty(StringTable.Get(1666237367), ValueKind.ReadOnly, new System.Func<FilterPrimitive, ResultValue>(GetResult), null);
    }
    /// <summary>
    /// A null node from the primitive is passed on as null, so script sees no value instead of an
    /// empty wrapper. GetY, GetWidth, GetHeight and GetResult follow the same pattern.
    /// </summary>
    private ResultValue GetX(FilterPrimitive primitive) {
        DomNode node = primitive.X;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetY(FilterPrimitive primitive) {
        DomNode node = primitive.Y;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetWidth(FilterPrimitive primitive) {
        DomNode node = primitive.Width;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetHeight(FilterPrimitive primitive) {
        DomNode node = primitive.Height;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    /// <summary>
    /// Result is handled like the geometry members: it is read as a DomNode and wrapped, not
    /// returned as a plain value.
    /// </summary>
    private ResultValue GetResult(FilterPrimitive primitive) {
        DomNode node = primitive.Result;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
}
