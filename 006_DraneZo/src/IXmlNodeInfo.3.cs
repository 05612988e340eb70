/// <summary>
/// Node information within a data group and tree: its kind, naming parts, text value, base URI,
/// language, encoding, title, author and version, plus attribute maps keyed by namespace URI and
/// then by name.
/// </summary>
internal interface IXmlNodeInfo : IDataGroup, INodeTree2
{
    NodeKind GetNodeKind();

    string GetTitle();

    string GetAuthor();

    NodeMap<string, NodeMap<string, IDocumentNode3>> GetAttributeMap();

    string GetVersion();

    string GetNamespaceUri();

    string GetLocalName();

    string GetPrefix();

    string GetValueText();

    string GetBaseUri();

    string GetLanguage();

    string GetEncoding();

    NodeMap<string, IDocumentNode3> GetAttributes(string namespaceUri);
}
