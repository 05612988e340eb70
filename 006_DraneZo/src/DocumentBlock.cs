/*
 * Lays out a block's child entries into one working LineBox and splices separator and flow items
 * into shape-layer lists. Layout first creates the line box through GetWorkingBox and collects the
 * entries whose parent is not this block, or which are proxies. It lays each of them out with one
 * shared style, applies spacing with the fills recorded by VisitFill, then clears the line box.
 * The Visit methods serve IDrawingVisitor by storing fills and setting flags for null stroke or
 * clip values, and the position queries delegate to the owner cast as BoxNode.
 */
using System.Collections.Generic;

internal sealed class DocumentBlock : ContainerBase2, IDrawingVisitor
{
    internal LineBox lineBox;
    private LayoutContext layoutContext;
    private LineLayout2 layout;
    private bool addLeftToWidth;
    private bool addTopToHeight;
    private bool addBottomToHeight;
    private bool addRightToWidth;
    private IntVector3 primaryFill;
    private IntVector3 secondaryFill;
    /// <summary>
    /// The explicit cast throws InvalidCastException if Owner is not a BoxNode.
    /// </summary>
    public BoxNode AsBox()
    {
        DocumentBlock self = this;
        return (BoxNode)self.Owner;
    }

    public override void ResetState()
    {
        
    }
    private DeleteChange CreateSeparator()
    {
        // Wraps a new styled AnnotationEntry for this block in a DeleteChange; InsertContent
        // places it between spliced source content and a new flow item.
        return new DeleteChange(0, ApplyStyle(new AnnotationEntry(this)), true);
    }

    internal override int GetMinimumLevel()
    {
        // 9 is the fallback when the owner lacks ILayoutProperties; a non-null layout then
        // competes with the chosen value through PriorityResolver.HigherPriority.
        int minHeight = 9;
        if (Owner is ILayoutProperties)
            minHeight = ((ILayoutProperties)Owner).GetSecondProperty();

        ContainerBase2 container = layout;
        if (container != null)
        {
            minHeight = PriorityResolver.HigherPriority(minHeight, container.GetMinimumLevel());
        }

        return minHeight;
    }
    /// <summary>
    /// This method inserts the content of one list into another.
    /// </summary>
    private void InsertContent(List<IShapeLayer> target, List<IShapeLayer> source, int pos)
    {
        // An empty target just receives all of source, because the checks below read its first or
        // last element.
        if (target.Count == 0)
        {
            Utils.AddAll(target, source);
            return;
        }

        // pos is read as a PropertyId; any value other than the two handled cases leaves target
        // unchanged.
        switch ((PropertyId)pos)
        {
            case PropertyId.FO_FLOW_SOURCE_LIST:
                {
                    // Trailing SpanEdit: [A, S] with source [x, y] becomes [A, x, y, S], drops S
                    // to give [A, x, y], then gains a separator and a new secondary flow item: [A,
                    // x, y, sep, flow].
                    if (target[target.Count - 1] is SpanEdit)
                    {
                        target.InsertRange(target.Count - 1, source);
                        target.RemoveAt(target.Count - 1);
                        target.Add(CreateSeparator());
                        target.Add(CreateFlowItem(layout.GetFrame(Marker.SecondaryTag), Marker.SecondaryTag));
                    }
                    else if (target[target.Count - 1] is EditGroup)
                    {
                        // Count > 1 keeps index Count - 2 valid; [A, S, G] with source [x] becomes
                        // [A, x, S, G], then [A, x, G], then [A, x, sep, flow, G], so the
                        // EditGroup stays last.
                        if (target.Count > 1 && target[target.Count - 2] is SpanEdit)
                        {
                            target.InsertRange(target.Count - 2, source);
                            target.RemoveAt(target.Count - 2);
                            target.Insert(target.Count - 1, CreateSeparator());
                            target.Insert(target.Count - 1, CreateFlowItem(layout.GetFrame(Marker.SecondaryTag), Marker.SecondaryTag));
                        }
                        else
                        {
                            target.InsertRange(target.Count - 1, source);
                        }
                    }
                    else
                    {
                        Utils.AddAll(target, source);
                    }
                }
                break;
            case PropertyId.PR_LINE_HEIGHT_SHIFT_ADJUSTMENT:
                {
                    // Leading SpanEdit: [S, B] with source [x, y] becomes [flow, B], then [flow,
                    // x, y, B], then [flow, sep, x, y, B], with the separator inserted after the
                    // source.
                    if (target[0] is SpanEdit)
                    {
                        target.RemoveAt(0);
                        target.Insert(0, CreateFlowItem(layout.GetFrame(Marker.PrimaryTag), Marker.PrimaryTag));
                        target.InsertRange(1, source);
                        target.Insert(1, CreateSeparator());
                    }
                    else
                    {
                        target.InsertRange(0, source);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Creates a flow item.
    /// </summary>
    /// <param name="frame">The frame to set.</param>
    /// <param name="marker">The marker to set.</param>
    /// <returns>The created item.</returns>
    protected SpanEdit CreateFlowItem(FrameResult frame, Marker marker)
    {
        DocumentBlock self = this;

        return new SpanEdit(self.CreateEntry(), frame, marker, true, false, this);
    }

    public override void Layout(IValueCell<AnnotationEntry> boxIterator, ShapeStyle4 context)
    {
        // Called for its side effect: the line box must exist and be added before any child lays
        // out.
        GetWorkingBox(null);

        if (context.GetPadding() > 0)
        {
            SetOffset(0d, IntVector3.Create(context.GetPadding()));
        }

        // One style object built from context is reused for every child; flag 128 and the line
        // kind are set again for each child inside the loop.
        var fullPage = new ShapeStyle4(0, context);
        fullPage.SetMiterLimit(context.GetMiterLimit());
        if (context.GetMargin() > 0)
            fullPage.SetMargin(context.GetMargin());


        var withoutChild = new List<AnnotationEntry>();
        AnnotationEntry firstNodeInLayoutTree = null;
        AnnotationEntry row = null;
        ITreeNode lastParent = null;
        // Records the first and last entries with a non-negative index as range bounds, and
        // unwraps ItemCallbackImpl entries through GetTarget before checking their parent.
        while (boxIterator.HasValue())
        {
            AnnotationEntry element = boxIterator.GetValue();
            if (element.GetIndex() >= 0)
            {
                if (firstNodeInLayoutTree == null)
                    firstNodeInLayoutTree = element;
                row = element;
            }

            AnnotationEntry part = element;
            if (element is ItemCallbackImpl)
            {
                part = element.GetTarget();
            }

            if (part != null && (part.GetParent() != this || part is ContainerBase2.Proxy))
            {
                withoutChild.Add(part);
                lastParent = part.GetParent();
            }
        }

        BeginLayout();
        // MarkRange is called with true before the child loop and with false after it, over the
        // same start and end positions.
        MarkRange(true, GetStartPosition(firstNodeInLayoutTree), GetEndPosition(row));
        CountingIterator<AnnotationEntry> connectedListIterator =
            new CountingIterator<AnnotationEntry>(new ListIterator<AnnotationEntry>(withoutChild));
        ITreeNode childLayoutObject;
        while ((childLayoutObject = connectedListIterator.Next()) != null)
        {
            // Flag 128 is on only for the child equal to the parent of the last collected entry,
            // and only when context is smooth.
            fullPage.SetFlag(128, context.IsSmooth() &&
                                  childLayoutObject == lastParent);
            fullPage.SetLineKind(context.GetLineKind());
            // Each child receives the shared iterator itself, not a single entry.
            childLayoutObject.Layout(connectedListIterator, fullPage);
        }

        MarkRange(false, GetStartPosition(firstNodeInLayoutTree),
            GetEndPosition(row));

        // Spacing uses the fills stored earlier by VisitFill; clearing lineBox afterwards makes
        // the next GetWorkingBox build a new box.
        LayoutHelper.ApplySpacing(lineBox, context.GetMiterLimit(), primaryFill, secondaryFill);
        EndLayout();
        this.lineBox = null;
        SetLastChild(row);
    }

    public override ArgumentSet GetWorkingBox(ArgumentSet box)
    {
        // Creates the box lazily with this block's width, resolves it against ParentNode and adds
        // it; later calls return the same box, and the incoming argument is ignored.
        if (this.lineBox == null)
        {
            this.lineBox = new LineBox();
            this.lineBox.SetWidth(base.GetWidth());
            ParentNode.Resolve(this.lineBox);
            AddBox(this.lineBox);
        }

        box = this.lineBox;

        return box;
    }
    
    public override void RemoveWorkingChild(ArgumentSet box)
    {
        DocumentBlock self = this;
        // Merging happens only while a line box exists, so after Layout or Reset the call does
        // nothing; box must be a LineBox or the cast throws.
        if (self.lineBox != null)
        {
            self.lineBox.Merge((LineBox)box);
        }
    }

    public override int GetSelectionOffset(int flags, ElementBase2 selector)
    {
        return 0;
    }

    public override void ApplyStyle(EventArgsLite a)
    {
        
    }

    public override CompositeNode GetFirstPosition()
    {
        return AsBox().FirstPosition();
    }

    public override CompositeNode GetLastPosition()
    {
        return AsBox().LastPosition();
    }

    public override CompositeNode GetPreviousPosition()
    {
        return AsBox().PreviousPosition();
    }

    public void VisitFill(Marker a, IntVector3 b)
    {
        // Any marker other than PrimaryTag stores into secondaryFill.
        if (Marker.PrimaryTag == a)
            this.primaryFill = b;
        else
            this.secondaryFill = b;
    }

    public void VisitStroke(Marker a, IntVector3 b)
    {
        // Only a null vector sets a flag; non-null values are ignored, and the flags are not
        // cleared here.
        if (b == null)
        {
            if (Marker.PrimaryTag == a)
                this.addLeftToWidth = true;
            else
                this.addTopToHeight = true;
        }
    }

    public void VisitClip(Marker a, IntVector3 b)
    {
        if (b == null)
        {
            if (Marker.PrimaryTag == a)
                this.addBottomToHeight = true;
            else
                this.addRightToWidth = true;
        }
    }

    public override void Reset()
    {
        // Clearing lineBox after the base reset makes the next GetWorkingBox create a fresh box.
        base.Reset();
        this.lineBox = null;
    }
}
