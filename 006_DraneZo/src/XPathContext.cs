/*
 * Bundles what a namespace-aware evaluation needs: the document, a namespace URI, a reference
 * resolver, a replaceable schema visitor, a log sink and a namespace manager. ResolveNamespace
 * maps a prefix to a URI through the manager and lets the resolver turn it into a result;
 * DefaultResult returns Config2.NoNamespace.
 */
using System.Xml;

internal sealed class XPathContext
{
    private readonly Document4 document;
    private readonly string namespaceUri;
    private readonly ReferenceResolver resolver;
    private NodeVisitor6 schema;
    private readonly LogSinkBase options;
    internal readonly XmlNamespaceManager NamespaceManager;

    internal XPathContext(Document4 document, XmlNamespaceManager namespaceManager, string namespaceUri, ReferenceResolver resolver, NodeVisitor6 schema, LogSinkBase options)
    {
        this.document = document;
        this.namespaceUri = namespaceUri;
        this.resolver = resolver;
        this.schema = schema;
        this.options = options;
        NamespaceManager = namespaceManager;
    }

    internal Document4 GetContext()
    {
        return document;
    }

    internal string GetNamespaceUri()
    {
        return namespaceUri;
    }

    internal ReferenceResolver GetResolver()
    {
        return resolver;
    }

    internal NodeVisitor6 GetSchema()
    {
        return schema;
    }

    /// <summary>
    /// The schema is the only field that can change after construction.
    /// </summary>
    internal void SetSchema(NodeVisitor6 schema)
    {
        this.schema = schema;
    }

    internal LogSinkBase GetOptions()
    {
        return options;
    }

    public NullableText ResolveNamespace(NullableText prefix)
    {
        // LookupNamespace returns null for an unmapped prefix, so the resolver then receives null.
        string uri = NamespaceManager.LookupNamespace(prefix.GetText());
        return resolver.ResolveKind(uri);
    }

    public NullableText DefaultResult()
    {
        return Config2.NoNamespace;
    }
}
