using System.Collections.Generic;

/// <summary>
/// Resolves documents through child tables keyed by document flags.
/// </summary>
internal class NodeTable
{
    /// <summary>
    /// The child tables.
    /// </summary>
    private Dictionary<Flags2, NodeTable> children = new Dictionary<Flags2, NodeTable>();

    /// <summary>
    /// Initializes a new instance of the <see cref="NodeTable" /> class.
    /// </summary>
    public NodeTable()
    {
    }

    /// <summary>
    /// Adds a child table.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="child">The child table.</param>
    public void AddChild(Flags2 key, NodeTable child) => this.children.Add(key, child);

    /// <summary>
    /// Resolves the specified document through the matching child table.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <returns>The resolved sender.</returns>
    public virtual RequestSenderBase Resolve(DomDocument document)
    {
        // A document whose flags have no child table throws KeyNotFoundException.
        Flags2 key = Accessors.GetFlags(document);
        // Resolution recurses into the child, so the chain must end in a subclass that overrides
        // Resolve.
        return children[key].Resolve(document);
    }
}
