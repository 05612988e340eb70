/*
 * A serializable payload node that holds two separate Payload2 lists, both created empty by the
 * constructor, and passes itself to a NodeVisitor.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class CompositeNode : Payload2, IListHolder
{
    private List<Payload2> secondaryItems;
    private List<Payload2> items;

    public CompositeNode()
    {
        SetItems2(new());
        SetItems(new());
    }

    public List<Payload2> GetItems3()
    {
        return this.secondaryItems;
    }

    /// <summary>
    /// The setters replace the list reference rather than its contents, so a caller still holding
    /// the old list won't see later changes.
    /// </summary>
    public void SetItems2(List<Payload2> a)
    {
        this.secondaryItems = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public List<Payload2> GetItems()
    {
        return this.items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetItems(List<Payload2> a)
    {
        items = a;
    }

    /// <summary>
    /// Accept hands this node back to the visitor, so any handling of the two lists happens in the
    /// visitor.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(NodeVisitor a)
    {
        a.__n8d6642b121f95184ce40df9f(this);
    }
}
