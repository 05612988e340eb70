/// <summary>
/// Keeps a severity kind together with a namespace URI and a local name. All three are fixed at
/// construction, read through getters and rendered together by ToString.
/// </summary>
internal class NamedValue
{
    private string namespaceUri;
    private string localName;
    private MessageSeverity kind;

    public NamedValue(MessageSeverity kind, string namespaceUri, string localName)
    {
        // Both strings are checked before any field is set, so a failed check leaves no half-built
        // object.
        ArgumentGuard.ThrowIfNull(namespaceUri, StringTable.GetTagName(-510277366));
        ArgumentGuard.ThrowIfNull(localName, StringTable.GetTagName(-510361184));
        SetKind(kind);
        SetNamespaceUri(namespaceUri);
        SetLocalName(localName);
    }

    public string NamespaceUri()
    {
        return namespaceUri;
    }

    private void SetNamespaceUri(string value)
    {
        namespaceUri = value;
    }

    public string LocalName()
    {
        return localName;
    }

    private void SetLocalName(string value)
    {
        localName = value;
    }

    public MessageSeverity Kind()
    {
        return kind;
    }

    private void SetKind(MessageSeverity value)
    {
        kind = value;
    }

    public override string ToString()
    {
        // The arguments fill the format in the order kind, namespace, local name.
        return string.Format(StringTable.GetTagName(-510361165), Kind(), NamespaceUri(), LocalName());
    }
}
