/// <summary>
/// Process-wide holder of the namespace mode. Creation is not locked, so racing first calls may
/// build separate instances.
/// </summary>
internal sealed class DocumentNamespaces
{
    private static DocumentNamespaces instance;
    private DocumentNamespaces.NamespacesType namespacesType;
    public string GetNamespaceUri()
    {
        // Every mode except OpenXml returns the first URI.
        if (this.namespacesType != DocumentNamespaces.NamespacesType.OpenXml)
        {
            return StringDecoder2.GetString(1580726857);
        }
        return StringDecoder2.GetString(1580726898);
    }
    public DocumentNamespaces.NamespacesType GetNamespacesType()
    {
        return this.namespacesType;
    }
    public void SetNamespacesType(DocumentNamespaces.NamespacesType type)
    {
        this.namespacesType = type;
    }
    public static DocumentNamespaces GetInstance()
    {
        if (DocumentNamespaces.instance == null)
        {
            DocumentNamespaces.instance = new DocumentNamespaces();
        }
        return DocumentNamespaces.instance;
    }
    internal enum NamespacesType
    {
        Markup,
        OpenXml
    }
}
