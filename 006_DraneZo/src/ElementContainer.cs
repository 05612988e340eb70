/*
 * A node of kind NodeKind4.fjaf that holds a list of child nodes and a flag. WriteTo always emits
 * one prefixed string, and emits a second text string only when the flag is false. Dispose drops
 * the child list.
 */
using System.Collections.Generic;

internal sealed class ElementContainer : Node2
{
    private bool suppressAttribute;
    private List<Node2> children = new List<Node2>();

    internal ElementContainer()
        : base(NodeKind4.fjaf)
    {
        return;
    }

    internal List<Node2> GetChildren()
    {
        return this.children;
    }

    /// <summary>
    /// Stores the caller's list reference as it is, so later changes to that list show through
    /// GetChildren.
    /// </summary>
    internal void SetChildren(List<Node2> value)
    {
        this.children = value;
    }

    internal override void WriteTo(DocumentPrinter writer)
    {
        writer.AppendPrefixed(StringTable5.Lookup(-843649174));
        if (!this.suppressAttribute)
        {
            writer.AppendText(StringTable5.Lookup(-843645505));
        }
    }

    internal bool GetSuppressAttribute()
    {
        return this.suppressAttribute;
    }

    internal void SetSuppressAttribute(bool value)
    {
        this.suppressAttribute = value;
    }

    public override void Dispose()
    {
        // After this, GetChildren returns null until SetChildren is called again.
        this.children = null;
    }
}
