/*
 * Walks the children of a container element, collecting each child's graphics states into one list
 * and stopping as soon as that list ends with an active item. FindPaths moves through children
 * with SeekTo and ResolveNext and can resume from a selected node partway down the tree. Each
 * child goes through ProcessChild, which handles tag changes, style carry-over and separators
 * between children. SelectKindBuffer caches one renderer element per box state in elementsByState,
 * and ApplyKindBuffer links a box to that cached element.
 */
using System;
using System.Collections.Generic;


internal sealed class PathSearchContext : ContentElement
{
    public PathSearchContext(DocumentPageHandler a, NamespaceRule b) : base(b)
    {
        Attach(a);
    }

    public override List<IGraphicsState2> FindPaths(RenderOptions6 a, int b)
    {
        return FindPaths(a, b, null, null);
    }

    /// <summary>
    /// One slot per box state, written by SelectKindBuffer and read by ApplyKindBuffer, so every
    /// state constant must be below LayoutBox7.StateCount.
    /// </summary>
    private ElementNode8[] elementsByState = new ElementNode8[LayoutBox7.StateCount];
    private List<LayoutBox8> pendingResults = [];
    internal List<LayoutBox8> GetPendingResults() => pendingResults;

    /// <summary>
    /// Returns early with a partial list when a child ends the list with an active item. Otherwise
    /// it merges the segments and marks this element dirty.
    /// </summary>
    internal List<IGraphicsState2> FindPaths(RenderOptions6 a, int b, NodeBase6 c, ILayoutNode2 d)
    {
        List<IGraphicsState2> e = new List<IGraphicsState2>();
        bool hasSelection = c != null;
        bool resuming = hasSelection;
        Stack<ILayoutNode2> g = new Stack<ILayoutNode2>();
        ILayoutNode2 f;
        if (hasSelection)
        {
            f = c.GetParent() ?? throw new InvalidOperationException("The selected paragraph does not belong to any cell.");
            if (d != null && d.GetParent() == this)
            {
                // With d taken, resuming stays true, so d is invalidated and processed as a fresh
                // child without the selection stack.
                f = d;
            }
            else
            {
                // Climbs from c's parent to the direct child of this element, pushing each node
                // passed so the one nearest this element ends on top of g.
                while (f.GetParent() != this)
                {
                    g.Push(f);
                    f = f.GetParent();
                }
                // Clearing the flag sends this first child through the selection-aware branch
                // below.
                resuming = false;
            }
            SeekTo(f);
        }
        else
        {
            f = ResolveNext();
        }
        while (f != null)
        {
            if (!hasSelection || resuming)
            {
                if (resuming)
                {
                    // Children after the starting one are invalidated before they are processed
                    // again.
                    f.Invalidate();
                }
                if (ProcessChild(e, f, a, b, null, null, null) != null)
                {
                    return e;
                }
            }
            else
            {
                if (ProcessChild(e, f, a, b, g, c, d) != null)
                {
                    return e;
                }
                // Only the first child receives the selection; later siblings take the plain
                // branch.
                resuming = true;
            }
            f = ResolveNext();
        }

        SegmentMerger2.ProcessSequence(e);
        SetDirty(true);
        return e;
    }

    /// <summary>
    /// Returns the list to stop the walk and null to go on. A tag change stops the walk before the
    /// child is collected at all.
    /// </summary>
    private List<IGraphicsState2> ProcessChild(List<IGraphicsState2> a, ILayoutNode2 b, RenderOptions6 c, int d, Stack<ILayoutNode2> e, NodeBase6 f, ILayoutNode2 g)
    {
        if (UpdateTag(b, c))
        {
            SegmentMerger2.ProcessSequence(a);
            return a;
        }

        RenderOptions6 childOptions = CreateStartNode(c);
        List<IGraphicsState2> childItems = ExpandNeighbors(b, c, childOptions, d, e, f, g);
        // Only the first child contributing to an empty list passes its end style up.
        if (a.Count == 0)
        {
            c.AddEndStyle(childOptions.GetEndStyle());
        }

        // A separator goes between children unless the new child's items start with an active one.
        if (a.Count != 0 && !ElementScanner.FirstIsActive(childItems))
        {
            InsertSeparator(a, c, childOptions);
        }

        c.AddStartStyle(childOptions.GetStartStyle());
        a.AddRange(childItems);
        if (ElementScanner.LastIsActive(a))
        {
            // The dirty flag is set only when the child is dirty and no nodes are pending.
            if (b.IsDirty() && !HasPendingNodes())
            {
                SetDirty(true);
            }

            SegmentMerger2.ProcessSequence(a);
            return a;
        }

        return null;
    }

    /// <summary>
    /// Nodes that are neither type keep the defaults. The result is true only when the tag differs
    /// from the previous one, and the margin is copied only for tag 5.
    /// </summary>
    private static bool UpdateTag(ILayoutNode2 a, RenderOptions6 b)
    {
        int value = 95;
        int item = 48;
        switch (a)
        {
            case ParagraphLayout3 paragraph:
                value = paragraph.GetContext().GetTag();
                item = paragraph.GetContext().GetMarginTop();
                break;
            case ElementBase6 element:
                value = element.GetContext().GetTag();
                item = element.GetContext().GetMarginTop();
                break;
        }

        if (b.GetPreviousTag() != value)
        {
            if (value == 5)
            {
                b.SetMarginTop(item);
            }

            b.SetTag(value);
            return true;
        }

        return false;
    }

    protected override RenderOptions6 CreateStartNode(RenderOptions6 a)
    {
        // Child options copy parse mode and depth and get a fresh numbering sequence from the
        // settings.
        RenderOptions6 options = new RenderOptions6(0, a);
        options.SetParseMode(a.GetParseMode());
        options.SetDepth(a.GetDepth());
        options.SetSequence(GetSettings().GetNumbering().CreateSequence());
        return options;
    }

    protected override List<IGraphicsState2> ExpandNeighbors(ILayoutNode2 a, RenderOptions6 b, RenderOptions6 c, int d, Stack<ILayoutNode2> e, NodeBase6 f, ILayoutNode2 g)
    {
        // The selection-aware Collect overload is used only when a stack of ancestors was passed.
        List<IGraphicsState2> collected = e switch
        {
            null => a.Collect(c, d),
            _ => a.Collect(c, d, e, f, g)
        };
        List<IGraphicsState2> list = new List<IGraphicsState2>();
        FlattenInto(collected, list);
        return list;
    }

    public override int EvaluateWithScope(int a, OperandBase b)
    {
        // The parent is pointed at the next nested node only for the computation and restored
        // afterwards. The method returns 0 when the parent is not nested.
        if (b.GetParentNode() is NestedNode nested)
        {
            b.SetParentNode(nested.GetNext());
            int result = ((IPaintLayer)b.GetOwnerContext()).ComputeIndex(a, b);
            b.SetParentNode(nested);
            return result;
        }

        return 0;
    }

    public override void ApplyWithScope(Segment a)
    {
        if (a.GetParentNode() is NestedNode nested)
        {
            a.SetParentNode(nested.GetNext());
            ((IPaintLayer)a.GetOwnerContext()).ApplyFrame(a);
            a.SetParentNode(nested);
        }
    }

    public override AlignmentKind GetPrimaryFlag()
    {
        return AlignmentKind.None;
    }

    public override AlignmentKind GetSecondaryFlag()
    {
        return AlignmentKind.None;
    }

    public override AlignmentKind GetTertiaryFlag()
    {
        return AlignmentKind.None;
    }

    public override void ProcessChildren(ICursor2<NodeBase6> a, RenderOptions6 b)
    {
        NodeSequencer.ProcessNodes(this, a, b);
        FinishRender();
    }

    /// <summary>
    /// Selecting first fills the state's slot, so the link below never reads a stale or empty
    /// entry.
    /// </summary>
    public override void ApplyKindBuffer(LayoutBox7 a)
    {
        SelectKindBuffer(a);
        LinkBox(a, elementsByState[a.GetState()]);
    }

    public override LayoutBox7 SelectKindBuffer(LayoutBox7 a)
    {
        ElementNode8 element = null;
        int state = a.GetState();
        if (state == LayoutBox7.StateOpen)
        {
            element = GetRenderer().GetSummaryElement();
        }
        else if (state == LayoutBox7.StateClosed)
        {
            element = GetRenderer().GetLayout().GetFirstElement();
        }
        else if (state == LayoutBox7.StatePending)
        {
            element = GetRenderer().GetLayout().GetSecondElement();
        }
        else if (state == LayoutBox7.StateFinal)
        {
            element = GetRenderer().GetLayout().GetLastElement();
        }
        else
        {
            // Only the four known states are accepted, and any other value throws.
            throw new InvalidOperationException("The value " + state.ToString() + " is not a valid format context for a table AND cell.");
        }

        elementsByState[state] = element;
        RegisterElement(element);
        return element;
    }

    public override int GetItemCount()
    {
        return GetRenderer().GetGrid().GetCount();
    }

    public override int GetColumnCount()
    {
        return GetRenderer().GetLayout().GetHeight();
    }

    public override bool IsContainer()
    {
        return true;
    }
}
