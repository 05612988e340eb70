/// <summary>Creates symbol references and reports them or raises them as errors.</summary>
internal class NodeBuilder
{
    /// <summary>
    /// Shared instance. Subclasses can override CreateNode and OnNodeCreated to change how nodes
    /// are built or to observe them.
    /// </summary>
    public static readonly NodeBuilder Instance = new NodeBuilder();

    protected internal virtual void OnCreated()
    {
    }

    protected virtual void OnNodeCreated(SymbolReference2 node)
    {
    }

    internal void ValidateAndNotify(SymbolReference2 node, bool valid)
    {
        if (!valid)
        {
            // An invalid node is never reported. The value from Copy is thrown instead, so it must
            // be an exception type.
            throw node.Copy();
        }
        OnNodeCreated(node);
    }

    protected internal virtual SymbolReference2 CreateNode(string name, int line, int start, int end, string source)
    {
        return new SymbolReference2(source, name, line, new IntRange4(start, end));
    }

    /// <summary>
    /// The node is returned only when valid is true; otherwise the throw in ValidateAndNotify ends
    /// the call.
    /// </summary>
    internal SymbolReference2 BuildNode(string name, int line, int start, int end, string source, bool valid)
    {
        SymbolReference2 node = CreateNode(name, line, start, end, source);
        ValidateAndNotify(node, valid);
        return node;
    }
}
