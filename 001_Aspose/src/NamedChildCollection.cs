/*
 * Gathers, once at construction, the descendant elements of a node whose local name matches and,
 * when a namespace is given, whose namespace URI matches too. It exposes them by position, by name
 * and through enumeration. The list is a snapshot, so later changes to the tree are not reflected.
 */
using System.Collections;
using System.Diagnostics;

internal sealed class NamedChildCollection : NodeChain
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string localName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string namespaceUri;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList matches = new ArrayList();
    public NamedChildCollection(Node parent, string localName) : base(parent)
    {
        this.localName = localName;
        CollectMatches(parent);
    }

    public NamedChildCollection(Node parent, string namespaceUri, string localName) : base(parent)
    {
        this.localName = localName;
        this.namespaceUri = namespaceUri;
        CollectMatches(parent);
    }

    public override IEnumerator GetEnumerator()
    {
        return matches.GetEnumerator();
    }

    public override int Count()
    {
        return matches.Count;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public override Node this[string name]
    {
        // Returns the first collected node whose GetName equals name, or null when none does.
        get
        {
            for (int index = 0; index < matches.Count; index++)
            {
                Node node = (Node)matches[index];
                if (node.GetName() == name)
                {
                    return node;
                }
            }

            return null;
        }
    }

    public override Node GetChildAt(int index)
    {
        return (Node)matches[index];
    }

    /// <summary>
    /// Walks children depth first in document order. A matching element is added without descending
    /// into it, so matches nested inside a match are left out, while non-matching elements are
    /// searched further.
    /// </summary>
    private void CollectMatches(Node parent)
    {
        for (Node child = parent.GetFirstChild(); child != null; child = child.GetNextSibling())
        {
            if (child.NodeType == NodeKind2.Element)
            {
                if (child.LocalName == localName && (namespaceUri == null || namespaceUri == child.NamespaceUri))
                {
                    matches.Add(child);
                    continue;
                }

                CollectMatches(child);
            }
        }
    }
}
