/// <summary>
/// Attribute binder for Shape
/// </summary>
internal sealed class ShapePropertyMap : BindingBase<Shape> {
    /// <summary>
    /// Uses the same namespace id as EmptyPropertyMap.
    /// </summary>
    public override string Tag { get { return StringTable.GetString(-74641415); } }
    public override string Namespace { get { return StringTable.GetString(-74616705); } }
    protected override void BindAttributes(BindingContext<Shape>.PropertyBuilder context) {

        // Every attribute in this map is read-only, with a null setter. Each getter returns null
        // when the Shape's node is absent; otherwise it wraps the node through ValueConverter for
        // the current script context.
        context.BindAttribute(StringTable.GetString(-74897088), ValueKind.Read, e => {
            DomNode2 node = e.X;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
        // Y shares its name id with PointPropertyMap's float Y, but here it yields a wrapped node
        // rather than a number.
        context.BindAttribute(StringTable.GetString(-74897035), ValueKind.Read, e => {
            DomNode2 node = e.Y;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
        context.BindAttribute(StringTable.GetString(-74902733), ValueKind.Read, e => {
            DomNode2 node = e.Width;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
        context.BindAttribute(StringTable.GetString(-74903229), ValueKind.Read, e => {
            DomNode2 node = e.Height;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
        // Href reuses the name id that HyperlinkPropertyMap binds to a string, but here it returns
        // a wrapped node instead of text.
        context.BindAttribute(StringTable.GetString(-74943696), ValueKind.Read, e => {
            DomNode2 node = e.Href;
            if (node == null) {
                return null;
            }
            return ValueConverter.Wrap(node, GetScriptContext()).ToBindingValue();
        }, null);
    }
}
