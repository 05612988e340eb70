/// <summary>
/// Mutable name made of a local name, namespace, prefix and unique id, with constructors filling
/// different subsets.
/// </summary>
internal sealed class QualifiedName2
{
    private string localName;
    private string namespaceUri;
    /// <summary>
    /// Field initializers run before every constructor body, so each instance draws a new id from
    /// the generator, even when the four-argument constructor then replaces it.
    /// </summary>
    private string uniqueId = IdGenerator.GetInstance().NextId();
    /// <summary>
    /// Default prefix from the string table; only the four-argument constructor or SetPrefix
    /// changes it.
    /// </summary>
    private string prefix = StringTable5.Lookup(-844726934);

    internal QualifiedName2(string localName, string namespaceUri)
    {
        this.localName = localName;
        this.namespaceUri = namespaceUri;
    }

    internal QualifiedName2(string prefix, string localName, string namespaceUri, string uniqueId)
    {
        this.prefix = prefix;
        this.localName = localName;
        this.namespaceUri = namespaceUri;
        this.uniqueId = uniqueId;
    }

    internal QualifiedName2(string localName)
    {
        this.localName = localName;
    }

    internal QualifiedName2(string localName, INamed2 owner)
    {
        this.localName = localName;
        // A null owner leaves the namespace null, as does the single-argument constructor.
        if (owner != null)
        {
            namespaceUri = owner.GetLabel();
        }
    }

    internal string GetUniqueId()
    {
        return uniqueId;
    }

    internal void SetUniqueId(string value)
    {
        uniqueId = value;
    }

    internal string GetLocalName()
    {
        return localName;
    }

    internal void SetLocalName(string value)
    {
        localName = value;
    }

    internal string GetPrefix()
    {
        return prefix;
    }

    internal void SetPrefix(string value)
    {
        prefix = value;
    }

    internal string GetNamespaceUri()
    {
        return namespaceUri;
    }

    internal void SetNamespaceUri(string value)
    {
        namespaceUri = value;
    }
}
