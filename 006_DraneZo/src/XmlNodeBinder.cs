/// <summary>
/// Exposes a node's name and its node type to scripts as two read-only properties. RegisterBindings
/// pairs each property name, looked up from the resource table by numeric key, with a getter that
/// reads the node member and hands the raw value to ConvertToValue.
/// </summary>
internal sealed class XmlNodeBinder : StylePropertyGroupBase<DomNode> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBindingName() {
        return ResourceStrings.GetString(990599344);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBindingDescription() {
        return ResourceStrings.GetString(990399762);
    }
    protected override void RegisterBindings(PropertyCollectionBase<DomNode>.PropertyRegistrar registrar) {
        registrar.RegisterProperty(ResourceStrings.GetString(990599227), ValueKind.ReadOnly, new PropertyGetter<DomNode, CssValue>(GetNodeName), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990599274), ValueKind.ReadOnly, new PropertyGetter<DomNode, CssValue>(GetNodeType), null);
    }
    private CssValue GetNodeName(DomNode node) {
        return ConvertToValue(node.NodeName);
    }
    private CssValue GetNodeType(DomNode node) {
        return ConvertToValue(node.NodeType);
    }
}
