/// <summary>
/// Exposes an SvgElement to script with a read-write id and four read-only node properties. The id
/// passes through CreateResult directly. The node properties are wrapped through NodeFactory with
/// this binding's context, and each returns null when its node is missing.
/// </summary>
internal sealed class SvgElementBinding : BindingBase<SvgElement> {
    public SvgElementBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666240604);
    }
    public override string GetBindingDescription() {
        // Supplies a description string in addition to the name.
        return StringTable.Get(1666250703);
    }
    protected override void RegisterProperties(BindingRegistry<SvgElement>.Registrar registrar) {
        registrar.AddProperty(StringTable.Get(1666489648), ValueKind.ReadWrite, new System.Func<SvgElement, ResultValue>(GetId), new System.Action<SvgElement, ResultValue>(SetId));
        registrar.AddProperty(StringTable.Get(1666241543), ValueKind.ReadOnly, new System.Func<SvgElement, ResultValue>(GetOwnerSvgElement), null);
        registrar.AddProperty(StringTable.Get(1666241553), ValueKind.ReadOnly, new System.Func<SvgElement, ResultValue>(GetViewportElement), null);
        // ClassName is read as a DomNode and wrapped like the owner and viewport elements, not
        // returned as plain text.
        registrar.AddProperty(StringTable.Get(1666250738), ValueKind.ReadOnly, new System.Func<SvgElement, ResultValue>(GetClassName), null);
        registrar.AddProperty(StringTable.Get(1666505328), ValueKind.ReadOnly, new System.Func<SvgElement, ResultValue>(GetStyle), null);
    }
    private ResultValue GetId(SvgElement element) {
        return CreateResult(element.Id);
    }
    private void SetId(SvgElement element, ResultValue value) {
        // Convert.ChangeType turns a non-string value into its string form; for example, the
        // integer 7 becomes "7".
        element.Id = (string)System.Convert.ChangeType(value.GetValue(), typeof(string));
    }
    private ResultValue GetOwnerSvgElement(SvgElement element) {
        DomNode node = element.OwnerSVGElement;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetViewportElement(SvgElement element) {
        DomNode node = element.ViewportElement;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetClassName(SvgElement element) {
        DomNode node = element.ClassName;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
    private ResultValue GetStyle(SvgElement element) {
        // The as-cast yields null when Style is not a DomNode, so a style of another type is
        // reported the same way as a missing one.
        DomNode node = (object)element.Style as DomNode;
        if (node == null) {
            return null;
        }
        return NodeFactory.Wrap(node, GetContext()).ToResultValue();
    }
}
