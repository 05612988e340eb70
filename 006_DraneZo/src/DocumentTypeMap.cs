/// <summary>
/// Binds a DocumentTypeNode2 under its own name and namespace. It exposes the public id, system id,
/// node name and node type as read-only fields, and each field's value passes through FormatObject.
/// </summary>
internal sealed class DocumentTypeMap : BindingBase<DocumentTypeNode2>
{
    public override string ElementName => StringTable.GetString(-74616599);

    public override string NamespaceUri => StringTable.GetString(-74797221);

    protected override void RegisterFields(BindingContext<DocumentTypeNode2>.PropertyBuilder registry)
    {
        registry.Function(StringTable.GetString(-74624485), ValueKind.ReadOnly, (DocumentTypeNode2 source) => FormatObject(source.PublicId), null);
        registry.Function(StringTable.GetString(-74624502), ValueKind.ReadOnly, (DocumentTypeNode2 source) => FormatObject(source.SystemId), null);
        registry.Function(StringTable.GetString(-74797419), ValueKind.ReadOnly, (DocumentTypeNode2 source) => FormatObject(source.NodeName), null);
        // NodeType is boxed to object before it is formatted, so FormatObject receives it in the
        // same form as the three string-valued fields.
        registry.Function(StringTable.GetString(-74797372), ValueKind.ReadOnly, (DocumentTypeNode2 source) => FormatObject((object)source.NodeType), null);
    }
}
