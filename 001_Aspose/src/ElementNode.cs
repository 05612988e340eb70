/*
 * Holds one node of a named tree: each node keeps a context object, its child nodes in insertion
 * order, a set of string flags and a list of data items, all filled by the caller through the add
 * and set methods.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ElementNode
{
    private string name;

    internal DataNode item;

    internal int index;

    private List<DataNode> items;

    private cnv context;

    private List<ElementNode> children;

    private Hashtable flags;

    internal ElementNode(cnv c)
    {
        this.context = c;
        this.children = new List<ElementNode>();
        this.flags = new Hashtable();
        this.items = new List<DataNode>();
    }

    internal cnv GetContext()
    {
        return this.context;
    }

    internal void SetContext(cnv c)
    {
        this.context = c;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string c)
    {
        this.name = c;
    }

    internal List<ElementNode> GetChildren()
    {
        return this.children;
    }

    internal void AddChild(ElementNode c)
    {
        this.children.Add(c);
    }

    internal void AddFlag(string c)
    {
        // Hashtable.Add throws when the flag is already set or is null.
        this.flags.Add(c, 1);
    }

    internal bool HasFlag(string c)
    {
        // A set flag maps to 1, so any stored key reads as non-null.
        return this.flags[c] != null;
    }

    internal ElementNode FindChild(string c)
    {
        int count = this.children.Count;
        for (int i = 0; i < count; i++)
        {
            ElementNode node = this.children[i];
            // Returns the first child whose name has the same string value as c; later children
            // with the same name are never reached.
            if (c == node.GetName())
            {
                return node;
            }
        }
        return null;
    }

    internal void AddItem(DataNode c)
    {
        this.items.Add(c);
    }

    internal List<DataNode> GetItems()
    {
        return this.items;
    }
}
