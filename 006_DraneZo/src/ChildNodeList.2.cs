using System.Collections.Generic;

internal sealed class ChildNodeList : NodeListBase
{
    internal ChildNodeList (DocumentNode2 actual) : base (actual)
    {
        // For a document, the list starts at its root element rather than at the document node.
        bzxh = actual.RootElement;
    }

    internal ChildNodeList (ElementNode actual) : base (actual.OwnerDocument)
    {
        bzxh = actual;
    }

    internal override IEnumerable<Subtask> EnumerateNodes (NodeFilter schema, NodeListBase parent)
    {
        // A single iterator covers all children; the filter argument is not used.
        return new Subtask[]
        {
            new ChildNodeIterator (bzxh, parent),
        };
    }
}
