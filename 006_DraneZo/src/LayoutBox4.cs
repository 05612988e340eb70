/*
 * Lays out one block container and produces its layout items and presentation objects.
 * InitializeProperties copies sizing and spacing values from the owning BlockProperties and picks
 * the dimension that supplies the width from the reference orientation. Collect measures the box,
 * runs a nested FlowLayoutPass over its children inside the computed area, and returns one list
 * that frames the content with spacing items and empty Segments. Merge builds the presentation
 * objects once, and Render walks the produced nodes. Fields that Collect sets (contentHeight,
 * blockHeight, availableDepth, isFloating, hasNoContent) are read later by Merge, Render,
 * ResolveDescriptor and the size getters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

internal class LayoutBox4 : LayoutBase3, IDocumentModel
{
    /// <summary>
    /// Per-side spacing source: kinds zero and one feed StartIndex/EndIndex and the height total,
    /// and kinds two and three feed the leading and trailing spacing items.
    /// </summary>
    private StyleSpec spacing;
    private BlockValue lineHeight, paddingLength;
    private int borderWidth;
    private Value2 lineHeightSpec;
    private int fillerCode;
    private LayoutValue containerStyle;
    private ResourceBrushes brushes;
    /// <summary>
    /// Holds 12 only until InitializeProperties overwrites it from GetBlockContainerArea.
    /// </summary>
    private int fontSize = 12;
    protected BlockValue contentWidth;
    private BlockValue minimumExtent;
    protected BoundsTracker3 widthSource;
    private bool hasNoContent, isFloating;
    /// <summary>
    /// contentHeight is what GetBoxWidth and GetLeadingOffset report, and it becomes the
    /// presentation width. blockHeight is the GetHeight fallback and the value passed to EndInline.
    /// availableDepth keeps the depth passed to Collect and later sizes the aux presentation.
    /// </summary>
    private int contentHeight, blockHeight, availableDepth;
    private bool needsRelayout;
    private int boxSizing;
    private LayoutBlock3 presentation;
    private CounterNode auxPresentation;
    private ItemLayout commandList;
    private int tempSize, previousSize;
    /// <summary>
    /// Nodes queued here are rendered by Render after the main children, and the list is emptied at
    /// that point.
    /// </summary>
    private System.Collections.Generic.List<NodeBase6> childElements = new System.Collections.Generic.List<NodeBase6>();

    private ILayoutNode2 lastNode;
    int scrollX;
    int scrollY;

    public LayoutBox4(BlockProperties a) : base(a)
    {
    }

    public bool GetNeedsRelayout()
    {
        return needsRelayout;
    }

    public void SetNeedsRelayout(bool a)
    {
        needsRelayout = a;
    }

    protected bool GetHasNoContent()
    {
        return hasNoContent;
    }

    protected bool GetIsFloating()
    {
        return isFloating;
    }

    protected LayoutBlock3 GetPresentation()
    {
        return presentation;
    }

    protected void SetPresentation(LayoutBlock3 a)
    {
        presentation = a;
    }

    protected CounterNode GetAuxPresentation()
    {
        return auxPresentation;
    }

    protected void SetAuxPresentation(CounterNode a)
    {
        auxPresentation = a;
    }

    protected ItemLayout GetCommandList()
    {
        return commandList;
    }

    protected void SetCommandList(ItemLayout a)
    {
        commandList = a;
    }

    protected int GetTempSize()
    {
        return tempSize;
    }

    protected void SetTempSize(int a)
    {
        tempSize = a;
    }

    protected int GetPreviousSize()
    {
        return previousSize;
    }

    protected void SetPreviousSize(int a)
    {
        previousSize = a;
    }

    protected BlockValue GetLineHeight()
    {
        return lineHeight;
    }

    protected BlockValue GetPaddingLength()
    {
        return paddingLength;
    }

    protected int GetFontSize()
    {
        return fontSize;
    }

    protected int GetBorderWidth()
    {
        return borderWidth;
    }

    public int GetScrollX()
    {
        return scrollX;
    }

    public void SetScrollX(int a)
    {
        scrollX = a;
    }

    public int GetScrollY()
    {
        return scrollY;
    }

    public void SetScrollY(int a)
    {
        scrollY = a;
    }
    public override void InitializeProperties()
    {
        BlockProperties element = (BlockProperties)Owner;
        containerStyle = element.GetLayoutMaster();
        spacing = element.GetRegionInfo();
        lineHeight = element.GetBlockArea();
        fontSize = element.GetBlockContainerArea();
        paddingLength = element.GetFloatArea();
        borderWidth = element.GetDominantBaseline();
        brushes = element.GetPageLayout();
        boxSizing = element.GetBoxSizing();
        fillerCode = element.GetFillerCode();
        // When the orientation is not a multiple of 180 (for example 90 or 270), the
        // inline-progression dimension supplies the width and the flow assignment becomes
        // widthSource; otherwise the two roles swap.
        if (element.GetReferenceOrientation() % 180 != 0)
        {
            contentWidth = element.GetInlineProgressionDimension().GetMidBound(this).ToBlockValue();
            minimumExtent = element.GetInlineProgressionDimension().GetItem(3072).ToBlockValue();
            widthSource = element.GetFlowAssignment();
        }
        else
        {
            // The width is capped by the high bound when that is smaller: item 200 with high bound
            // 150 leaves 150.
            contentWidth = element.GetFlowAssignment().GetItem(3584).ToBlockValue();
            minimumExtent = element.GetFlowAssignment().GetItem(3072).ToBlockValue();
            var tmp = element.GetFlowAssignment().GetHighBound(this).ToBlockValue();
            if (tmp.GetSlot(this) < contentWidth.GetSlot(this))
            {
                contentWidth = tmp;
            }

            widthSource = element.GetInlineProgressionDimension();
        }

        lineHeightSpec = element.GetLineHeight().GetMidBound(this);
    }

    protected void SetContentHeight(int a)
    {
        contentHeight = a;
    }

    /// <summary>
    /// Trailing spacing is the kind-three count and size plus the disabledBrush slot; a null
    /// spacing or brushes contributes 0. PrependSpacingItem mirrors this with kind two and
    /// pressedBrush and inserts at the front.
    /// </summary>
    protected void AppendSpacingItem(System.Collections.Generic.List<IGraphicsState2> a)
    {
        int nd = 0;
        if (spacing != null)
        {
            nd = nd + spacing.CountKindThree(false) + spacing.SizedKindThree(false, this);
        }

        if (brushes != null)
        {
            nd = nd + this.brushes.disabledBrush.GetSlot(this);
        }

        a.Add(new LayoutItem3(nd, this.CurrentBreakpoint, new NestedNode(this, null), true));
    }

    protected void PrependSpacingItem(System.Collections.Generic.List<IGraphicsState2> a)
    {
        int nd = 0;
        if (spacing != null)
        {
            nd = nd + spacing.CountKindTwo(false) + spacing.SizedKindTwo(false, this);
        }

        if (brushes != null)
        {
            nd = nd + this.brushes.pressedBrush.GetSlot(this);
        }

        a.Insert(0, new LayoutItem3(nd, this.CurrentBreakpoint, new NestedNode(this, null), true));
    }

    protected ResourceBrushes GetFloatInfo()
    {
        return brushes;
    }
    /// <summary>
    /// StartIndex is the given index plus the kind-zero count and size, each added only when
    /// positive, plus the normalBrush slot added unconditionally. Example: 10 with count 2, size 5
    /// and brush 3 gives 20.
    /// </summary>
    internal override void SetValue(int a)
    {
        this.StartIndex = a;
        if (spacing != null)
        {
            if (spacing.CountKindZero(false) > 0)
            {
                this.StartIndex = this.StartIndex + spacing.CountKindZero(false);
            }

            if (spacing.SizedKindZero(false, this) > 0)
            {
                this.StartIndex = this.StartIndex + spacing.SizedKindZero(false, this);
            }
        }

        if (brushes != null)
        {
            this.StartIndex = this.StartIndex + this.brushes.normalBrush.GetSlot(this);
        }
    }
    /// <summary>
    /// Mirror of SetValue for EndIndex, using kind one and hoverBrush.
    /// </summary>
    internal override void SetSecondaryValue(int a)
    {
        this.EndIndex = a;
        if (spacing != null)
        {
            if (spacing.CountKindOne(false) > 0)
            {
                this.EndIndex = this.EndIndex + spacing.CountKindOne(false);
            }

            if (spacing.SizedKindOne(false, this) > 0)
            {
                this.EndIndex = this.EndIndex + spacing.SizedKindOne(false, this);
            }
        }

        if (brushes != null)
        {
            this.EndIndex = this.EndIndex + this.brushes.hoverBrush.GetSlot(this);
        }
    }

    public override System.Collections.Generic.List<IGraphicsState2> Collect(RenderOptions6 a, int b)
    {
        // BeginInline here is paired with EndInline at the end of Collect, which receives the
        // final blockHeight.
        LineBoxBuilder ek = ContentElement.GetRoot(this).GetLineBoxBuilder();
        ek.BeginInline();
        bool rotated = ((BlockProperties)Owner).GetReferenceOrientation() % 180 != 0;
        this.hasNoContent = false;
        a.GetParseMode().GetY();

        this.availableDepth = a.GetDepth();
        int nd;
        // && binds tighter than ||, so the box has no content when the count is 9, or when the
        // width is not ready and FindNestingLevel is at most 0.
        if (contentWidth.GetCount() == 9 || contentWidth.IsReady() == false && FindNestingLevel() <= 0)
        {
            nd = 0;
            this.hasNoContent = true;
        }
        else
        {
            nd = this.contentWidth.GetSlot(this);
            nd = nd + spacing.TotalKindsZeroOne(false, this);
        }

        // An auto value on any bound of widthSource makes the box floating, and its width starts
        // as the full available depth.
        if (this.widthSource.GetMidBound(this).IsAuto() || this.widthSource.GetLowBound(this).IsAuto() ||
            this.widthSource.GetHighBound(this).IsAuto())
        {
            SetContentHeight(availableDepth);
            isFloating = true;
        }

        // Subtracting the spacing that was just added leaves the bare content slot; with no
        // content, blockHeight is 0.
        if (!this.hasNoContent)
        {
            blockHeight = nd - spacing.TotalKindsZeroOne(false, this);
        }
        else
        {
            blockHeight = nd;
        }

        this.UpdateLayout();

        System.Collections.Generic.List<IGraphicsState2> cols = new System.Collections.Generic.List<IGraphicsState2>();
        // The list ends up as Segment, leading spacing item, optional content item, trailing
        // spacing item, Segment.
        NodeStack mg = new TrailingSentinelList();
        this.PrependSpacingItem(mg);
        mg.Insert(0, new Segment(0, 0, 0, new NestedNode(this, null), false));

        IntVector3 twone;
        // With box sizing 220 the kind-two and kind-three spacing is removed from the range. For
        // example, X 100 minus 120 gives -20, and then RaiseX(0) is applied. When the high bound
        // count is 9, the area is (0, 0, availableDepth).
        if (boxSizing == 220)
        {
            if (widthSource.GetHighBound(this).GetCount() != 9)
            {
                twone = this.widthSource.GetRange(this).Subtract(this.spacing.TotalKindsTwoThree(false, this));
            }
            else
            {
                twone = IntVector3.Create(0, 0, this.availableDepth);
            }

            if (twone.GetX() < 0)
            {
                twone = twone.RaiseX(0);
            }
        }
        else
        {
            if (widthSource.GetHighBound(this).GetCount() != 9)
            {
                twone = this.widthSource.GetRange(this);
            }
            else
            {
                twone = IntVector3.Create(0, 0, this.availableDepth);
            }
        }

        FlowLayoutPass n = new FlowLayoutPass(this, twone, a);
        n.LayoutPage(this.contentWidth.GetSlot(this), this.hasNoContent, a);
        // Sizes are computed and the content item is added only when the nested pass reports it is
        // not stable.
        if (!n.IsStable())
        {
            if (!rotated)
            {
                this.SetPreviousSize(n.GetStartOffset());
            }
            else
            {
                this.SetPreviousSize(System.Math.Min(a.GetOutputMode().GetY(), a.GetDepth()));
            }

            // The content-less size is the larger of the pass start offset and the widest float
            // extent, but not less than minimumExtent. Offsets 40 and 55 with a minimum of 60 give
            // 60.
            if (this.hasNoContent)
            {
                int num = System.Math.Max(n.GetStartOffset(), ek.GetMaxFloatExtent(this));
                if (num < this.minimumExtent.GetSlot(this))
                {
                    num = this.minimumExtent.GetSlot(this);
                }

                if (rotated)
                {
                    this.SetContentHeight(num);
                }
                else
                {
                    this.blockHeight = num;
                }

                this.UpdateLayout();
            }

            // Final width: a floating box takes the output Y, capped by the depth or by range Z.
            // Box sizing 220 takes the mid bound minus kind-two/three spacing, floored at 0. Any
            // other box takes the mid bound.
            if (this.isFloating)
            {
                if (widthSource.GetHighBound(this).GetCount() == 9)
                {
                    this.SetContentHeight(System.Math.Min(a.GetOutputMode().GetY(), a.GetDepth()));
                }
                else
                {
                    this.SetContentHeight(System.Math.Min(a.GetOutputMode().GetY(), this.widthSource.GetRange(this).GetZ()));
                }
            }
            else if (boxSizing == 220)
            {
                int elh = widthSource.GetMidBound(this).ToBlockValue().GetSlot(this);
                elh -= spacing.TotalKindsTwoThree(false, this);
                if (elh < 0)
                {
                    elh = 0;
                }

                SetContentHeight(elh);
            }
            else
            {
                SetContentHeight(widthSource.GetMidBound(this).ToBlockValue().GetSlot(this));
            }

            // Wrapping the pass in a BoundScope lets Render recognise it and flush it instead of
            // rendering children.
            NodeBase6 b2 = new BoundScope(this, n);
            mg.Add(new LayoutItem3(this.GetLeadingOffset(a), this.ResolveDescriptor(a), Resolve(b2), false));
        }

        AppendSpacingItem(mg);
        mg.Add(new Segment(0, 0, 0, new NestedNode(this, null), false));

        cols.Add(mg);
        // GatherPassLines only calls Collect on nodes that are not dirty, so setting the flag
        // stops such a pass from collecting this box again.
        SetDirty(true);
        ek.EndInline(blockHeight);
        return cols;
    }

    /// <summary>
    /// For a floating box the output mode Y is used. FlowLayoutPass writes each child's output mode
    /// back into the same options object.
    /// </summary>
    protected virtual int GetLeadingOffset(RenderOptions6 a)
    {
        if (isFloating)
        {
            return a.GetOutputMode().GetY();
        }

        return this.contentHeight;
    }
    /// <summary>
    /// The command list exists only after Merge has run; the argument must be an ItemLayout.
    /// </summary>
    public override void Apply(LayoutBox7 a)
    {

        this.GetCommandList().Append2((ItemLayout)a);

    }

    /// <summary>
    /// Grows the presentation depth to at least the given value; it does nothing before Merge
    /// creates the presentation.
    /// </summary>
    internal void ApplyMaxWidth(int a)
    {
        if (this.GetPresentation() != null)
        {
            this.GetPresentation().SetDepth(System.Math.Max(this.GetPresentation().GetDepth(), a));
        }
    }

    public override void Render(ICursor2<NodeBase6> a, RenderOptions6 b)
    {
        System.Collections.Generic.List<NodeBase6> elsType = new System.Collections.Generic.List<NodeBase6>();
        ILayoutNode2 telt2 = null;
        NodeBase6 telt3 = null;
        BoundScope telt4 = null;
        // A NestedNode is replaced by the node after it. A BoundScope is kept aside, and a second
        // one throws. Everything else except FallbackNode is queued, and the last one and its
        // parent are remembered.
        while (a.MoveNext())
        {
            NodeBase6 telt5 = a.Next();
            NodeBase6 telt6 = telt5;
            if (telt5 is NestedNode)
            {
                telt6 = telt5.GetNext();
            }

            if (telt5 is BoundScope)
            {
                if (telt4 != null)
                    throw new System.Exception(StringDecoder2.GetString(1579533993));
                telt4 = (BoundScope)telt5;
            }
            else if (telt6 != null)
            {
                if (!(telt6 is SegmentMerger2.FallbackNode))
                {
                    elsType.Add(telt6);
                    telt2 = telt6.GetParent();
                    telt3 = telt6;
                }
            }
        }

        this.SyncState();
        // The third flag is true when nothing was queued or the last queued node is the current
        // position.
        this.ApplyFlags(true, true, telt3 == null || this.IsCurrentPosition(telt3));
        ILayoutNode2 telt9 = null;

        b.SetDepth(this.contentHeight);
        if (telt4 == null)
        {
            DeferredValue<NodeBase6> ltel = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(elsType));
            ILayoutNode2 telt10;
            while ((telt10 = ltel.GetValue()) != null)
            {
                // Flag 128 is on only while rendering the node that equals the last queued node's
                // parent, and only if IsUnderlined. After each render the end filter becomes the
                // next start filter, and flag 256 is set.
                b.SetFlag(128, b.IsUnderlined() && telt10 == telt2);
                telt10.Render(ltel, b);
                b.SetStartFilter(b.GetEndFilter());
                b.SetFlag(256, true);
                telt9 = telt10;
            }

            if (this.GetPresentation() != null)
            {
                this.GetPresentation().SetParent(this.GetAuxPresentation());
                this.GetParent().Apply(this.GetPresentation());
            }

            // The queue is copied and cleared before rendering, so entries added during these
            // renders stay queued for the next Render call.
            if (childElements.Count > 0)
            {
                System.Collections.Generic.List<NodeBase6> pending = new System.Collections.Generic.List<NodeBase6>();
                foreach (NodeBase6 item in childElements)
                {
                    pending.Add(item);
                }

                childElements.Clear();
                ltel = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(pending));
                while ((telt10 = ltel.GetValue()) != null)
                {
                    telt10.Attach(this);
                    b.SetFlag(128, b.IsUnderlined() && telt10 == telt2);
                    telt10.Render(ltel, b);
                }
            }
        }
        else
        {
            ((PageLayoutBase3)telt4.GetBinding()).Flush();
        }

        this.ApplyFlags(false, true, telt3 == null || this.IsCurrentPosition(telt3));

        {
            // The closing flag 128 depends on whether the last rendered node is lastNode.
            bool withEven = b.IsUnderlined() == true && telt9 == this.lastNode;
            b.SetFlag(128, withEven);
        }
    }

    public override int GetBoxWidth()
    {
        return contentHeight;
    }

    protected StyleSpec GetSpacing()
    {
        return spacing;
    }

    /// <summary>
    /// Falls back to blockHeight when the content width count is 9.
    /// </summary>
    public override int GetHeight()
    {
        if (contentWidth.GetCount() == 9)
        {
            return blockHeight;
        }

        return contentWidth.GetSlot(this);
    }

    public override LayoutBox7 Merge(LayoutBox7 a)
    {
        // Runs only while no aux presentation exists, so repeated calls return the same object.
        if (GetAuxPresentation() == null)
        {
            SetPresentation(new LayoutBlock3(a));
            // With position 110 the block is collapsed and offset from Top or a negated Bottom,
            // and from Left or a negated Right. Bottom 20 gives top -20.
            if (containerStyle.Position == 110)
            {
                GetPresentation().SetIsCollapsed(true);
                if (containerStyle.Top.GetCount() != 9)
                {
                    GetPresentation().SetTop(containerStyle.Top.GetSlot(this));
                }
                else if (containerStyle.Bottom.GetCount() != 9)
                {
                    GetPresentation().SetTop(-containerStyle.Bottom.GetSlot(this));
                }

                if (containerStyle.Left.GetCount() != 9)
                {
                    GetPresentation().SetLeft(containerStyle.Left.GetSlot(this));
                }
                else if (containerStyle.Right.GetCount() != 9)
                {
                    GetPresentation().SetLeft(-containerStyle.Right.GetSlot(this));
                }
            }

            GetPresentation().SetProperty(TypeRegistry5.Slot32, true);
            GetPresentation().SetWidth(GetBoxWidth());
            GetPresentation().SetHeight(GetHeight());
            CacheWriter.WriteIdentifier(GetPresentation(), Owner.GetIdentifier());
            CacheWriter.WriteRecordName(GetPresentation(), Owner.GetRecordName());
            CacheWriter.WriteBorders(GetPresentation(), spacing, false, false, false, false, this);
            CacheWriter.WritePadding(GetPresentation(), spacing, false, false, false, false, this);
            CacheWriter.WriteBackground(GetPresentation(), spacing, this);
            // Margins and offsets reuse the same four brush slots that the spacing items and
            // SetValue/SetSecondaryValue use.
            CacheWriter.WriteMargins(GetPresentation(), spacing, brushes.pressedBrush.GetSlot(this), brushes.disabledBrush.GetSlot(this), this);
            CacheWriter.WriteOffsets(GetPresentation(), 0d, IntVector3.CreateUniform(brushes.normalBrush.GetSlot(this)), IntVector3.CreateUniform(brushes.hoverBrush.GetSlot(this)));
            CacheWriter.WriteExtraFlag(GetPresentation(), ((BlockProperties)Owner).GetExtraFlag());
            GetPresentation().SetIsVisible(IsCenteredKind());
            GetPresentation().SetBounds(new RectangleF(0f, 0f, GetBoxWidth(), GetHeight()));
            // The level is copied from the current breakpoint only when lineHeight is present and
            // its count is not 14.
            if (lineHeight != null)
            {
                if (lineHeight.GetCount() != 14)
                {
                    GetPresentation().SetLevel(CurrentBreakpoint.GetLevel());
                }
            }

            SetAuxPresentation(new ElementWrapper3());
            GetAuxPresentation().SetLevel(spacing.SizedKindZero(false, this));
            GetAuxPresentation().SetProperty(TypeRegistry5.Slot31, true);
            CacheWriter.WriteIdentifier(GetAuxPresentation(), Owner.GetIdentifier());
            CacheWriter.WriteRecordName(GetAuxPresentation(), Owner.GetRecordName());
            // The aux presentation is merged into the parent first; then its width, command list
            // and this box's payload are set.
            GetParent().Merge(GetAuxPresentation());
            GetAuxPresentation().SetWidth(availableDepth);
            SetCommandList(new ItemLayout());
            GetAuxPresentation().OnAttached(GetCommandList());
            SetPayload(GetPresentation());
        }

        return GetAuxPresentation();
    }

    /// <summary>
    /// True for overflow 57 or 42; Merge uses it for presentation visibility.
    /// </summary>
    protected bool IsCenteredKind()
    {
        int overflow = ((BlockProperties)Owner).GetOverflow();
        return overflow == 57 || overflow == 42;
    }

    protected override Breakpoint ResolveDescriptor(RenderOptions6 a)
    {
        // Total is blockHeight plus kind-zero/one spacing plus the normal and hover brush slots.
        // Example: 100 + 10 + 4 + 6 = 120.
        int total = blockHeight;
        if (spacing != null)
        {
            total += spacing.TotalKindsZeroOne(false, this);
        }

        if (brushes != null)
        {
            total += brushes.normalBrush.GetSlot(this) + brushes.hoverBrush.GetSlot(this);
        }

        // A marked box whose overflow is not 57 shifts the breakpoint back by EndIndex. With
        // EndIndex 16 the first two values become 104 and -16.
        if (Marked && ((BlockProperties)Owner).GetOverflow() != 57)
        {
            CurrentBreakpoint = new Breakpoint(total - EndIndex, -EndIndex, total, total, lineHeight, fontSize, paddingLength, borderWidth, a.GetBreakpoint(), 0, 0);
        }
        else
        {
            CurrentBreakpoint = new Breakpoint(total, 0, total, total, lineHeight, fontSize, paddingLength, borderWidth, a.GetBreakpoint(), 0, 0);
        }

        return CurrentBreakpoint;
    }

    protected override IntVector3 CreateSource(int a)
    {
        // Payload is the presentation that Merge sets, so this depends on Merge having run.
        return IntVector3.CreateUniform(Payload.GetWidth());
    }

    private void CollectItems(System.Collections.Generic.List<IGraphicsState2> a, System.Collections.Generic.List<IGraphicsState2> b)
    {
        CollectItems(a, b, false);
    }

    /// <summary>
    /// Flattens nested composites into the target list, keeping holders only; any other item is
    /// dropped.
    /// </summary>
    private void CollectItems(System.Collections.Generic.List<IGraphicsState2> a, System.Collections.Generic.List<IGraphicsState2> b, bool c)
    {
        foreach (IGraphicsState2 item in a)
        {
            if (item.IsHolder())
            {
                AddItem(item.GetHolder(), b, c);
                continue;
            }

            if (item.IsComposite())
            {
                CollectItems((System.Collections.Generic.List<IGraphicsState2>)item.GetItems(), b, c);
            }
        }
    }

    private void AddItem(WxyHolderBase a, System.Collections.Generic.List<IGraphicsState2> b, bool c)
    {
        // A holder is re-parented under a NestedNode of this box when forced or when it belongs to
        // another context; Render unwraps such NestedNodes.
        if (c || a.GetOwnerContext() != this)
        {
            a.SetParentNode(Resolve(new NestedNode(this, a.GetParentNode())));
        }

        b.Add((IGraphicsState2)a);
    }

    public override bool HasFloatingContent()
    {
        return isFloating;
    }

    public bool IsSplittable()
    {
        return false;
    }

    private void UpdateLayout()
    {
    }

    public LayoutValue GetStyleForContainer()
    {
        return containerStyle;
    }

    public Point22 GetBoundsValue()
    {
        return new Point22(contentHeight, blockHeight);
    }

    public System.Collections.Generic.List<NodeBase6> GetChildElements()
    {
        return childElements;
    }

    public StyleSpec GetContextLayout()
    {
        return spacing;
    }

    public DocumentMetadata GetContextStyle()
    {
        return null;
    }

    /// <summary>
    /// This is the same normalBrush slot that SetValue adds to StartIndex.
    /// </summary>
    public int GetMinWidthOffset()
    {
        return brushes.normalBrush.GetSlot(this);
    }

    /// <summary>
    /// Lays out the box's children. It keeps the caller's options so that each child's output mode
    /// is visible to the owner after the pass.
    /// </summary>
    private sealed class FlowLayoutPass : PageLayoutBase3
    {
        private IntVector3 area;
        private LayoutBox4 owner;
        private RenderOptions6 options;

        internal FlowLayoutPass(LayoutBox4 a, IntVector3 b, RenderOptions6 c) : base(a, b)
        {
            area = b;
            owner = a;
            options = c;
        }

        public override bool HasMultipleLines()
        {
            if (IsStable())
            {
                return false;
            }

            return layoutBuilder.GetLines().Count > 1;
        }

        public override int GetRemainingSpace()
        {
            return 0;
        }

        /// <summary>
        /// Each cloned context uses the owner's writing-mode value as its sequence.
        /// </summary>
        protected override RenderOptions6 CloneContext(RenderOptions6 a)
        {
            RenderOptions6 copy = base.CloneContext(a);
            copy.SetSequence(((BlockProperties)owner.Owner).GetWritingModeValue());
            return copy;
        }

        /// <summary>
        /// Each child gets fresh options whose depth is the area Z. Its items are collected only if
        /// the child is not dirty, and its output mode overwrites the shared options, so the last
        /// child wins.
        /// </summary>
        protected override System.Collections.Generic.List<IGraphicsState2> GatherPassLines(RenderOptions6 a, int b)
        {
            System.Collections.Generic.List<IGraphicsState2> result = new System.Collections.Generic.List<IGraphicsState2>();
            ILayoutNode2 node;
            while ((node = owner.ResolveNext()) != null)
            {
                RenderOptions6 nodeOptions = new RenderOptions6(0, a);
                nodeOptions.SetParseMode(a.GetParseMode());
                nodeOptions.SetDepth(area.GetZ());
                nodeOptions.SetSequence(((BlockProperties)owner.Owner).GetWritingModeValue());
                System.Collections.Generic.List<IGraphicsState2> items = null;
                if (!node.IsDirty())
                {
                    items = node.Collect(nodeOptions, b);
                }

                if (items != null)
                {
                    owner.CollectItems(items, result);
                }

                IntVector3 outputMode = nodeOptions.GetOutputMode();
                options.SetOutputMode(outputMode);
            }

            // The first and last children set the owner's Flagged/Marked flags and its start/end
            // indexes; with no children both indexes become 0 plus spacing.
            System.Collections.Generic.List<ILayoutNode2> children = owner.GetChildren();
            if (children.Count != 0)
            {
                owner.Flagged = children[0].IsRoot();
                owner.Marked = children[children.Count - 1].IsLeaf();
                owner.SetValue(children[0].GetIndex());
                owner.SetSecondaryValue(children[children.Count - 1].GetEndIndex());
            }
            else
            {
                owner.SetValue(0);
                owner.SetSecondaryValue(0);
            }

            SegmentMerger2.ProcessSequence(result);
            owner.SetDirty(true);
            return result;
        }

        protected override void Render(ICursor2<NodeBase6> a, RenderOptions6 b)
        {
            GetCurrentContainer().Render(a, b);
        }

        /// <summary>
        /// The layout mode is the owner's display-align value.
        /// </summary>
        protected override int GetLayoutMode()
        {
            return ((BlockProperties)owner.Owner).GetDisplayAlign();
        }
    }
}
