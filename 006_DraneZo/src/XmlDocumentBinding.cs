/// <summary>
/// Exposes document-level information from an XmlDocumentInfo as eight read-only properties. Each
/// getter hands a field to CreateResult without wrapping it as a node. No setters are registered,
/// so script can read these values but never assign them.
/// </summary>
internal sealed class XmlDocumentBinding : BindingBase<XmlDocumentInfo> {
    public XmlDocumentBinding(BindingContext context) : base(context) {
    }
    public override string GetBindingName() {
        return StringTable.Get(1666250198);
    }
    public override string GetBindingDescription() {
        // The description comes from its own table entry, separate from the name.
        return StringTable.Get(1666649850);
    }
    protected override void RegisterProperties(BindingRegistry<XmlDocumentInfo>.Registrar registrar) {
        registrar.AddProperty(StringTable.Get(1666249274), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>(GetPublicId), null);
        registrar.AddProperty(StringTable.Get(1666249675), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>(GetSystemId), null);
        registrar.AddProperty(StringTable.Get(1666250201), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>(GetNotationName), null);
        // Input encoding, node name and node type use inline lambdas, and they behave like the
        // private getters below.
        registrar.AddProperty(StringTable.Get(1666249583), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>((XmlDocumentInfo document) => {
            return CreateResult(document.InputEncoding);
        } ), null);
        registrar.AddProperty(StringTable.Get(1666250230), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>(GetXmlEncoding), null);
        registrar.AddProperty(StringTable.Get(1666248912), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>(GetXmlVersion), null);
        // This property name uses the same table entry as GetBindingName, so the binding's name
        // and this property's name are one string.
        registrar.AddProperty(StringTable.Get(1666250198), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>((XmlDocumentInfo document) => {
            return CreateResult(document.NodeName);
        } ), null);
        registrar.AddProperty(StringTable.Get(1666649629), ValueKind.ReadOnly, new System.Func<XmlDocumentInfo, ResultValue>((XmlDocumentInfo document) => {
            // NodeType is boxed with an explicit object cast before CreateResult, as PointBinding
            // does for its floats.
            return CreateResult((object)document.NodeType);
        } ), null);
    }
    private ResultValue GetPublicId(XmlDocumentInfo document) {
        return CreateResult(document.PublicId);
    }
    private ResultValue GetSystemId(XmlDocumentInfo document) {
        return CreateResult(document.SystemId);
    }
    private ResultValue GetNotationName(XmlDocumentInfo document) {
        return CreateResult(document.NotationName);
    }
    private ResultValue GetXmlEncoding(XmlDocumentInfo document) {
        return CreateResult(document.XmlEncoding);
    }
    private ResultValue GetXmlVersion(XmlDocumentInfo document) {
        return CreateResult(document.XmlVersion);
    }
}
