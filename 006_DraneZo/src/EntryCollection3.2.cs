/*
 * Wraps an ordered list of child nodes; both lookups scan it linearly and return the first match,
 * or null when nothing matches.
 */
using System.Collections.Generic;

internal sealed class EntryCollection3
{
    private List<ChildNode5> _nodes = new List<ChildNode5>();
    /// <summary>
    /// Returns the live list, so changes made through it change the collection.
    /// </summary>
    public List<ChildNode5> GetItems() { return _nodes; }
    public int GetCount() { return _nodes.Count; }
    public void Add(ChildNode5 item) { _nodes.Add(item); }

    public void InsertBefore(ChildNode5 item, ChildNode5 before)
    {
        // If before is absent, IndexOf gives -1 and Insert throws ArgumentOutOfRangeException.
        _nodes.Insert(_nodes.IndexOf(before), item);
    }

    public ChildNode5 GetAt(int index) { return _nodes[index]; }

    public ChildNode5 FindByName(string name)
    {
        ChildNode5 res = null;
        foreach (var node in GetItems())
        {
            if (node.LocalName() == name)
            {
                return node;
            }
        }
        return res;
    }

    /// <summary>
    /// Works like FindByName but matches on NodeName instead of LocalName.
    /// </summary>
    public ChildNode5 FindByAlias(string name)
    {
        ChildNode5 res = null;
        foreach (var node in GetItems())
        {
            if (node.NodeName() == name)
            {
                return node;
            }
        }
        return res;
    }

    public void Remove(ChildNode5 item)
    {
        _nodes.Remove(item);
    }
}
