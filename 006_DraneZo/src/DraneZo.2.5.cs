/// <summary>
/// Holds nodes in a stack that can produce two order-changed copies, and a provider that builds
/// entries from a document. Reversed reads the stack top to bottom into a list, then pushes from
/// the list's end, so the old bottom becomes the new top. The provider returns one entry wrapping
/// the document element when the document has no doctype, and an empty list otherwise.
/// </summary>
internal sealed class ReversedStack : System.Collections.Generic.Stack<Node>
{
    public ReversedStack Reversed()
    {
        int index;
        System.Collections.Generic.List<Node> items = new System.Collections.Generic.List<Node>(Count);
        ReversedStack result;

        foreach (Node node in this)
        {
            items.Add(node);
        }

        result = new ReversedStack();
        for (index = items.Count - 1; index >= 0; index--)
        {
            result.Push(items[index]);
        }

        return result;
    }

    public Node[] ToBottomUpArray()
    {
        int index = Count;
        Node[] items = new Node[index];
        foreach (Node node in this)
        {
            // Enumeration runs top to bottom while the index counts down, so with three nodes the
            // top lands at index 2 and the bottom at index 0.
            items[index = index - 1] = node;
        }

        return items;
    }
}

internal sealed class DocumentNodeProvider : ProviderBase, IDocumentSource2
{
    public DocumentNodeProvider() : base(StringTable.bcuv(516261970), StringTable.bcuv(516262052))
    {
        edks(StringTable.bcuv(516262070));
    }

    internal override System.Collections.Generic.IList<NodeEntry> BuildEntries(Document2 document)
    {
        System.Collections.Generic.List<NodeEntry> entries = new System.Collections.Generic.List<NodeEntry>();
        if ((document.Doctype == null))
        {
            entries.Add(new NodeEntry((ProviderBase)this, base.edkt(), new ElementNode(document.DocumentElement)));
        }

        return entries;
    }
}
