/*
 * Bundles objects a caller supplies once: a root NodeType, a prefix string, a ResourceContext, a
 * current VisitorBase, an IScheduler and an XmlNamespaceManager. It hands them back through
 * getters. Only the current node can be replaced after construction. ResolveName combines the
 * namespace manager with the resolver.
 */
using System;

internal sealed class PdfDocument
{
    private readonly NodeType root;

    private readonly string prefix;

    private readonly ResourceContext resolver;

    private VisitorBase currentNode;

    private readonly IScheduler variables;

    internal readonly System.Xml.XmlNamespaceManager namespaceManager;

    internal PdfDocument(
        NodeType aGroupRenderer,
        System.Xml.XmlNamespaceManager aNamespaceManager,
        string aBackend,
        ResourceContext aTextMetricsProvider,
        VisitorBase aTransformMatrix,
        IScheduler aBoundingPad)
    {
        this.root = aGroupRenderer;
        this.prefix = aBackend;
        this.resolver = aTextMetricsProvider;
        this.currentNode = aTransformMatrix;
        this.variables = aBoundingPad;
        this.namespaceManager = aNamespaceManager;
    }

    internal NodeType GetRoot()
    {
        return this.root;
    }

    internal string GetPrefix()
    {
        return this.prefix;
    }

    internal ResourceContext GetResolver()
    {
        return this.resolver;
    }

    internal VisitorBase GetCurrentNode()
    {
        return this.currentNode;
    }

    internal void SetCurrentNode(VisitorBase value)
    {
        this.currentNode = value;
    }

    internal IScheduler GetVariables()
    {
        return this.variables;
    }

    /// <summary>
    /// Resolves the namespace of the given key and returns the matching key from the resolver.
    /// </summary>
    public AttributeKey3 ResolveName(AttributeKey3 key)
    {
        // XmlNamespaceManager.LookupNamespace returns null for a prefix that has no declaration,
        // and that null is passed to axuv as is.
        String lName = this.namespaceManager.LookupNamespace(key.coau());

        return this.resolver.axuv(lName);
    }

    /// <summary>
    /// Uses no instance state and always returns the static AttributeNames.dipo.
    /// </summary>
    public AttributeKey3 GetDefault() => AttributeNames.dipo;
}
