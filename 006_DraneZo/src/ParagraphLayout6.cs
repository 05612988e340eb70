/*
 * Lays out a paragraph-like node by draining a bordered cell layout into result groups. It then
 * gives a tree walker as host to the last suitable layout item. Initialize must run before Collect
 * or Process, since both use the cell layout, and Collect also uses the tree walker.
 */
using System.Collections.Generic;

internal sealed class ParagraphLayout6 : LayoutNode2
{
    private RequestRouter router;
    private LayoutNode2 cellLayout;
    private TreeWalker treeWalker;
    /// <summary>
    /// Set only when Collect finds no results. AttachHostToLastItem accepts it even when it would
    /// otherwise be skipped.
    /// </summary>
    private OperandBase placeholderItem;

    public ParagraphLayout6(RequestRouter router) : base(router)
    {
        this.router = router;
    }

    public override void Initialize()
    {
        cellLayout = new BorderedCell(router.GetPrimary());
        treeWalker = new TreeWalker(router.GetSecondary());
    }

    public override List<IGraphicsState2> Collect(RenderOptions6 options, int index)
    {
        // Both children are re-attached to this node and re-initialized on every Collect.
        cellLayout.Attach(this);
        cellLayout.Initialize();
        treeWalker.Attach(this);
        treeWalker.Initialize();

        List<IGraphicsState2> allResults = new List<IGraphicsState2>();
        IQueue<IGraphicsState2> itemCursor;
        WxyHolderBase holder;
        List<IGraphicsState2> results;

        // Collect is called on the cell layout until it reports dirty. Null returns add nothing.
        while (!cellLayout.IsDirty())
        {
            results = cellLayout.Collect(options, index);
            if (results != null)
                allResults.AddRange(results);
        }

        NodeStack sentinelList;
        // With no results, a sentinel group holding one placeholder item is added, so there is
        // always a last item to host the tree walker.
        if (allResults.Count == 0)
        {
            sentinelList = new TrailingSentinelList();
            placeholderItem = new LayoutItem3(0, null, null, true);
            sentinelList.Add((IGraphicsState2)placeholderItem);
            allResults.Add((IGraphicsState2)sentinelList);
        }

        // Marks this node dirty after a single Collect pass.
        SetDirty(true);
        AttachHostToLastItem(allResults);

        IQueue<IGraphicsState2> result = new ListCursor3<IGraphicsState2>(allResults);

        while (result.MoveNext())
        {
            itemCursor = new ListCursor3<IGraphicsState2>((List<IGraphicsState2>)result.Next().GetItems());

            // Each item's parent node is wrapped in a NestedNode with this layout and resolved, so
            // items report this node as their ancestor.
            while (itemCursor.MoveNext())
            {
                holder = (OperandBase)itemCursor.Next();
                holder.SetParentNode(Resolve(new NestedNode(this, holder.GetParentNode())));
            }
        }

        return allResults;
    }

    public override List<IGraphicsState2> Split(List<IGraphicsState2> items, int start, int count)
    {
        List<IGraphicsState2> result = base.Split(items, start, count);
        // The host is reattached to the last item of the split result.
        AttachHostToLastItem(result);
        return result;
    }

    public override void Process(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        List<NodeBase6> nextNodes = new List<NodeBase6>();
        NodeBase6 node;
        // Collects the successor of each non-null node. Nodes without a successor are skipped.
        while (cursor.MoveNext())
        {
            node = cursor.Next();
            if (node != null)
            {
                if (node.GetNext() != null)
                {
                    nextNodes.Add(node.GetNext());
                }
            }
        }

        cellLayout.Attach(GetParent());

        RenderOptions6 childOptions = new RenderOptions6(options);
        DeferredValue<NodeBase6> pending = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(nextNodes));
        ILayoutNode2 child;

        while ((child = pending.GetValue()) != null)
        {
            // Each child pulls from the shared pending cursor. After each child, the next one
            // starts at the previous end filter with flag 256 set.
            child.Process(pending, childOptions);
            childOptions.SetStartFilter(childOptions.GetEndFilter());
            childOptions.SetFlag(256, true);
        }
    }

    private void AttachHostToLastItem(List<IGraphicsState2> items)
    {
        LayoutItem3 lastItem = null;
        OperandBase content;
        IGraphicsState2 item;
        // The cursor starts at items.Count so that Previous walks the list backward from the end.
        IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items, items.Count);

        while (cursor.HasPrevious() && lastItem == null)
        {
            item = cursor.Previous();
            if (item.IsLeaf())
            {
                OperandBase leaf = (OperandBase)item.GetContent();
                if (leaf is LayoutItem3)
                {
                    lastItem = (LayoutItem3)leaf;
                }
            }
            else
            {
                NodeStack children = item.GetItems();
                IQueue<IGraphicsState2> childCursor = new ListCursor3<IGraphicsState2>((List<IGraphicsState2>)children, children.Count);
                while (childCursor.HasPrevious() && lastItem == null)
                {
                    content = (OperandBase)childCursor.Previous().GetContent();
                    // Because && binds tighter than ||, this accepts a LayoutItem3 that is not
                    // wide, or the placeholder. For example, in a group of two wide items neither
                    // is taken and the scan moves to earlier items.
                    if (content is LayoutItem3 && !content.IsWide() || ReferenceEquals(content, placeholderItem))
                    {
                        lastItem = (LayoutItem3)content;
                    }
                }
            }
        }

        // If no candidate is found, no host is set.
        if (lastItem != null)
        {
            lastItem.SetHost(treeWalker);
        }
    }
}
