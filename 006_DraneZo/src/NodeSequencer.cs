/*
 * Splits a cursor's nodes into a work list and runs each entry with option values refreshed from
 * the parent options. The first and last nodes with a non-negative index bound the work: the
 * element is told about them before and after the loop, and if there are none, nothing is
 * processed. A nested node adds the node it points to, and that node's parent marks the first and
 * last cell.
 */
using System.Collections.Generic;

/// <summary>
/// Sequences nodes and passes per-node options to them.
/// </summary>
internal sealed class NodeSequencer
{
    /// <summary>
    /// Processes the specified nodes.
    /// </summary>
    /// <param name="element">The content element.</param>
    /// <param name="nodes">The nodes.</param>
    /// <param name="parentOptions">The parent options.</param>
    public static void ProcessNodes(ContentElement element, ICursor2<NodeBase6> nodes, RenderOptions6 parentOptions)
    {
        // One options object serves every child, and each pass overwrites the values set below
        // before the child is called.
        var childOptions = new RenderOptions6(0, parentOptions);
        NodeBase6 node;
        NodeBase6 first;
        NodeBase6 last;
        ILayoutNode2 firstCell = null;
        ILayoutNode2 current;
        ILayoutNode2 lastCell = null;

        first = null;
        last = null;
        if (element != null)
        {
            element.__n5144acd622a948a66c14ea7c();
        }

        var sequence = new List<NodeBase6>();
        while (nodes.__ndbd22bb0a490819411233f26())
        {
            node = nodes.__nfecb5d066f4d3259369bb492();
            if (node != null)
            {
                // Bounds come from any node type with an index of 0 or more, not only from nodes
                // added to the list.
                if (node.GetIndex() >= 0)
                {
                    if (first == null)
                    {
                        first = node;
                    }

                    last = node;
                }

                if (node is NestedNode)
                {
                    sequence.Add(node.GetNext());
                    // lastCell moves to each later nested node's parent, while firstCell stays
                    // with the first one. With one nested node they match, so that child gets both
                    // flags.
                    lastCell = node.GetNext().GetParent();

                    if (firstCell == null)
                        firstCell = lastCell;
                }
                else if (node is SegmentMerger2.ProxyNode)
                {
                    sequence.Add(node);
                }
            }
        }

        // The element call above has already run when this returns.
        if (first == null)
            return;
        if (element != null)
            element.cvcj(true, element.cvce(first), element.cvcf(last));

        var deferred = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(sequence));
        while ((current = deferred.GetValue()) != null)
        {
            // Flag 32 marks the first cell and 128 the last; only the first cell inherits the
            // parent column width, others get 0.
            childOptions.SetFlag(32, current == firstCell);
            childOptions.SetFlag(128, current == lastCell);
            childOptions.SetOffset(parentOptions.GetOffset());
            childOptions.SetColumnWidth(current == firstCell ? parentOptions.GetColumnWidth() : 0);
            childOptions.SetRowHeight(parentOptions.GetRowHeight());
            childOptions.SetParseMode(parentOptions.GetParseMode());

            if (element != null)
            {
                childOptions.SetDepth(element.__nf78588290f0cefe958850afb());
            }

            current.__n9cafc85f3995a260e5d88d6d(deferred, childOptions);
        }

        if (element != null)
        {
            element.cvcj(false, element.cvce(first), element.cvcf(last));
            element.cvcl(last);
        }
    }
}
