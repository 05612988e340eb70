using ZenbeMex;
using ZenbeMex.Layout;

/// <summary>
/// Represents a layout entity that resolves to its enclosing footnote.
/// </summary>
internal sealed class FootnoteReference : ResourceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FootnoteReference"/> class.
    /// </summary>
    public FootnoteReference()
    {
    }

    /// <summary>
    /// Gets the enclosing footnote.
    /// </summary>
    /// <returns>The footnote.</returns>
    public Footnote AsFootnote()
    {
        // When Node is null the cast yields null rather than throwing.
        return (Footnote)this.Node;
    }

    /// <inheritdoc/>
    public override Node Node
    {
        get
        {
            // Climbs from the enclosing Line to its parent's node and then to the nearest Footnote
            // ancestor; the result is null outside a footnote.
            return this.GetLayoutEntity(LayoutEntityType.Line, true).GetParentEntity().Node.GetAncestor(NodeType.Footnote);
        }
    }
}
