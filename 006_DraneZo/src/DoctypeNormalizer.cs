/// <summary>
/// Forwards doctypes unchanged, except that a doctype with a public identifier but no system
/// identifier is rewritten with both identifiers empty. Its name, internal subset and owner
/// document are kept.
/// </summary>
internal sealed class DoctypeNormalizer : ForwardingWriter
{
    public override void WriteDoctype(DocumentTypeNode doctype, ScopeHandle scope)
    {
        if (!string.IsNullOrEmpty(doctype.PublicId) && string.IsNullOrEmpty(doctype.SystemId))
        {
            base.WriteDoctype(new DocumentTypeNode(doctype.Name, string.Empty, string.Empty, doctype.InternalSubset, doctype.OwnerDocument), scope);
        }
        else
        {
            base.WriteDoctype(doctype, scope);
        }
    }
}
