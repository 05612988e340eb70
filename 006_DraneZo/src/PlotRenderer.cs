/*
 * Lays out an inline element whose children arrive through a cursor. Layout builds one ItemLayout
 * through GetRenderer, collects the children and lays each out with options derived from its own.
 * It then writes edge spacing, finishes and drops the layout, and clears the edge state. The
 * edge-empty flags are read when the layout is built, and the edge vectors when spacing is
 * written. Both must therefore be set before Layout reaches those points.
 */
using System.Collections.Generic;

internal sealed class PlotRenderer : ContentElement, ITagBinder {
    ItemLayout layout;
    protected IQueue<ILayoutNode2> childList;
    bool startEmptyAtStart;
    bool startEmptyAtEnd;
    bool endEmptyAtStart;
    bool endEmptyAtEnd;
    IntVector3 startEdge;
    IntVector3 endEdge;
    bool enabled = true;

	public PlotRenderer(SourceElement source)
	    : base(
	        source
	    ) { }
	
	public override void Prepare()
	{
		// Base preparation runs first. The two slots read here are later passed to
		// CacheWriter.WriteSlots when GetRenderer builds the layout.
		base.Prepare();
		SourceElement source = GetHost();
		leadingSlot = source.GetPaint().StartSpacing.GetSlot(this);
		trailingSlot = source.GetPaint().EndSpacing.GetSlot(this);
		leadingInset = source.GetPaint().StartIndent.GetAnimated().ForElement(this).GetCurrent().GetSlot(this);
		trailingInset = source.GetPaint().EndIndent.GetAnimated().ForElement(this).GetCurrent().GetSlot(this);
	}

    void ResetEdges()
    {
        startEmptyAtStart = false;
        startEmptyAtEnd = false;
        endEmptyAtStart = false;
        endEmptyAtEnd = false;
        startEdge = null;
        endEdge = null;
    }

    public override Node6 GetLeadingLayout()
    {
        Node6 node = GetHost().GetStart();
        return node;
    }

    public override Node6 GetTrailingLayout()
    {
        Node6 node = GetHost().GetStep();
        return node;
    }

    public override Node6 GetClosingLayout()
    {
        Node6 node = GetHost().GetEnd();
        return node;
    }

    public override void Layout(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        // Builds the layout before any spacing or child is added, writing marks and slots from the
        // current edge flags.
        GetRenderer(null);
        // Spacing is added at index 0 only for a positive column width.
        if (options.GetColumnWidth() > 0) {
            AddSpacing(0, IntVector3.CreateUniform(options.GetColumnWidth()));
        }

        ILayoutNode2 lastParent = null;
        RenderOptions6 childOptions = new RenderOptions6(0, options);
        childOptions.SetOffset(options.GetOffset());
        if (options.GetRowHeight() > 0) {
            childOptions.SetRowHeight(options.GetRowHeight());
        }

        List<NodeBase6> children = [];
        NodeBase6 first = null;
        NodeBase6 last = null;

        while (cursor.MoveNext()) {
            NodeBase6 node = cursor.Next();
            // Only nodes with a non-negative index update first and last. Both stay null when no
            // node qualifies.
            if (node.GetIndex() >= 0) {
                if (first == null) {
                    first = node;
                }

                last = node;
            }

            NodeBase6 child = node;
            // A NestedNode is replaced by the node after it.
            if (node is NestedNode) {
                child = node.GetNext();
            }

            // Collects nodes parented elsewhere, and marker nodes even when they are parented
            // here. lastParent ends as the parent of the last node collected.
            if (child != null && (!ReferenceEquals(child.GetParent(), this) || child is ContentElement.MarkerNode)) {
                children.Add(child);
                lastParent = child.GetParent();
            }
        }

        BeginChildren();
        SetBoundaryMarks(true, GetFirstMark(first), GetLastMark(last));

        // Every child's Layout receives the same queue, so a child may consume the entries that
        // follow it. The loop ends when GetValue returns null.
        DeferredValue<NodeBase6> queue = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(children));
        ILayoutNode2 current;

        while ((current = queue.GetValue()) != null) {
            // Flag 128 is recomputed for each child. It is true only for the child equal to
            // lastParent, and only when the incoming options are underlined.
            childOptions.SetFlag(128, options.IsUnderlined() && ReferenceEquals(current, lastParent));
            childOptions.SetParseMode(options.GetParseMode());
            current.Layout(queue, childOptions);
        }

        SetBoundaryMarks(false, GetFirstMark(first), GetLastMark(last));

        // Order matters here. Spacing is written before DetachRenderer finishes the layout, and
        // layout is then nulled so the next pass builds a new one.
        CacheWriter.WriteSpacing(layout, options.GetOffset(), startEdge, endEdge);
        DetachRenderer();
        layout = null;
        ResetEdges();
        Complete(last);
    }

    public override LayoutBox7 GetRenderer(LayoutBox7 box)
    {
        if (layout == null) {
            layout = new ItemLayout();
            layout.SetWidth(base.GetContentWidth());
            CacheEvents.Notify(layout);
            CacheWriter.WriteStartMarks(layout, GetHost().GetGeometry(), startEmptyAtStart, startEmptyAtEnd, false, false, this);
            CacheWriter.WriteEndMarks(layout, GetHost().GetGeometry(), endEmptyAtStart, endEmptyAtEnd, false, false, this);
            CacheWriter.WriteSlots(layout, GetHost().GetGeometry(), leadingSlot, trailingSlot, this);
            AddLayout(layout);
        }

        return layout;
    }

    public override void AppendRenderer(LayoutBox7 box)
    {
        Container3 container = null;
        // Without a layout the box is dropped. A Container3 is merged; any other box is cast to
        // ItemLayout and appended.
        if (layout != null) {
            if (box is Container3 asContainer) {
                container = asContainer;
            }

            if (container == null) {
                layout.Append2((ItemLayout)box);
            } else {
                layout.MergeFrom(container);
                return;
            }
        }
    }

    protected override void DetachRenderer()
    {
        if (layout != null) {
            CacheWriter.Finish(layout, GetHost().GetGeometry(), this);
            base.DetachRenderer();
        }
    }

    public SourceElement GetHost()
    {
        SourceElement host = (SourceElement)sourceNode;
        return host;
    }

    public override int GetContentWidth()
    {
        if (layout != null)
            return layout.GetWidth();

        int width = base.GetContentWidth();
        return width;
    }

    public int GetCount()
    {
        int count = GetHost().GetIndex();
        return count;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public override int GetIndex()
    {
        if (layout != null)
            return layout.GetHeight();

        return -1;
    }

    public override bool IsInline()
    {
        return true;
    }

    public void SetEdgeValue(Position3 position, IntVector3 value)
    {
        // Position3.Start is compared by reference, so any other position, null included, sets the
        // end edge.
        if (ReferenceEquals(Position3.Start, position)) {
            startEdge = value;
            return;
        }

        endEdge = value;
    }

    public void MarkStartEmpty(Position3 position, IntVector3 value)
    {
        // Only a null value sets a flag. Nothing here clears the flags except ResetEdges.
        if (value == null) {
            if (ReferenceEquals(Position3.Start, position)) {
                startEmptyAtStart = true;
                return;
            }

            startEmptyAtEnd = true;
        }
    }

    public void MarkEndEmpty(Position3 position, IntVector3 value)
    {
        if (value == null) {
            if (ReferenceEquals(Position3.Start, position)) {
                endEmptyAtStart = true;
                return;
            }

            endEmptyAtEnd = true;
        }
    }

    public override bool CanSplit()
    {
        return true;
    }
}
