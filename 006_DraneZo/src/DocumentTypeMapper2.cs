/// <summary>
/// Exposes a document type node to scripts as six read-only properties: name, public and system
/// identifiers, internal subset, node name and node type. Each getter reads the node directly and
/// hands the value to CreateValue, so unlike the wrapping mappers it uses no context. No setter is
/// registered, so scripts can only read these values.
/// </summary>
internal sealed class DocumentTypeMapper2 : StylePropertyGroupBase<DocumentTypeNode3> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990684250);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        return ResourceStrings.GetString(990599669);
    }
    protected override void RegisterProperties(PropertyCollectionBase<DocumentTypeNode3>.PropertyRegistrar registrar) {
        // The name property uses the same looked-up key as the area element's writable name
        // property, but is read-only here.
        registrar.AddProperty(ResourceStrings.GetString(990426436), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>(this.GetName), (PropertySetter<DocumentTypeNode3, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990684341), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>(this.GetPublicId), (PropertySetter<DocumentTypeNode3, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990684324), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>(this.GetSystemId), (PropertySetter<DocumentTypeNode3, CssValue>)null);
        // Internal subset and node name are read through inline lambdas that pass the value
        // straight to CreateValue, the same as the named getters.
        registrar.AddProperty(ResourceStrings.GetString(990684331), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>((DocumentTypeNode3 x) =>
        {
            return this.CreateValue(x.InternalSubset);
        }), (PropertySetter<DocumentTypeNode3, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990599227), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>((DocumentTypeNode3 x) =>
        {
            return this.CreateValue(x.NodeName);
        }), (PropertySetter<DocumentTypeNode3, CssValue>)null);
        registrar.AddProperty(ResourceStrings.GetString(990599274), ValueKind.ReadOnly, new PropertyGetter<DocumentTypeNode3, CssValue>(this.GetNodeType), (PropertySetter<DocumentTypeNode3, CssValue>)null);
    }
    private CssValue GetName(DocumentTypeNode3 node) {
        return this.CreateValue(node.Name);
    }
    private CssValue GetPublicId(DocumentTypeNode3 node) {
        return this.CreateValue(node.PublicId);
    }
    private CssValue GetSystemId(DocumentTypeNode3 node) {
        return this.CreateValue(node.SystemId);
    }
    private CssValue GetInternalSubset(DocumentTypeNode3 node) {
        return this.CreateValue(node.InternalSubset);
    }
    private CssValue GetNodeName(DocumentTypeNode3 node) {
        return this.CreateValue(node.NodeName);
    }
    private CssValue GetNodeType(DocumentTypeNode3 node) {
        // NodeType is the only value here boxed explicitly to object before CreateValue.
        return this.CreateValue((object)node.NodeType);
    }
}
