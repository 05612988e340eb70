/*
 * Lays out and renders a block paragraph, plus several small helper types used by the layout,
 * report, serialization and style code. ParagraphLayout3 reads font metrics, indents and block
 * spacing in Prepare. Layout wraps the base layout in before/after block margins.
 * ProcessPendingChildren pulls nodes lazily through InlineBuffer and groups runs of list-operation
 * nodes into FloatContext objects. Render creates the ItemLayout box on demand, renders the
 * collected children, writes border markers and then releases the box. Marker tags and empty
 * flags, set through SetTag, MarkStartEmpty and MarkEndEmpty, are cleared at the start of Layout
 * and at the end of Render.
 */
using System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Text;
using global::System.Drawing;
using global::System.Collections.Specialized;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Drawing.Drawing2D;
using global::System.Reflection;
internal sealed class ParagraphLayout3 : ContentElement, ITagBinder
{
    /// <summary>
    /// The output box is built lazily by GetOrCreateBox and set back to null at the end of Render,
    /// so GetBoxWidth falls back to the base width and GetBoxIndex returns -1 between renders.
    /// </summary>
    private ItemLayout layout;
    /// <summary>
    /// Pulls nodes on demand through ReadNodes; both ProcessPendingChildren and CreateFloatContext
    /// read from it, and CreateFloatContext can step it back one node with Previous.
    /// </summary>
    protected IQueue<ILayoutNode2> ChildBuffer;
    /// <summary>
    /// Default ascent, used until Prepare replaces it with the value from the resolved font
    /// metrics.
    /// </summary>
    private int ascent = 12000;
    private BlockValue fontSize;
    /// <summary>
    /// Prepare stores the font leading negated, so GetCenteredOffset subtracting it actually adds
    /// the leading's magnitude.
    /// </summary>
    private int leading = 2000;
    /// <summary>
    /// These four flags are set only when a null tag is reported, and are passed to
    /// WriteStartBorders and WriteEndBorders when the box is first created.
    /// </summary>
    private bool startEmptyAtStart = false;
    private bool startEmptyAtEnd = false;
    private bool endEmptyAtStart = false;
    private bool endEmptyAtEnd = false;
    private IntVector3 startTag;
    private IntVector3 endTag;
    /// <summary>
    /// Ensures the placeholder text run is inserted at most once per instance; ResetMarkers does
    /// not clear it.
    /// </summary>
    private bool placeholderAdded = false;
    /// <summary>
    /// Holds either the child's depth or its output X after a stack-less child layout, depending on
    /// the child's type.
    /// </summary>
    private int savedOffset = 0;
    public ParagraphLayout3(ComputedStyleBox style)
        :base(style)
    {
        ChildBuffer = new ParagraphLayout3.InlineBuffer(this);
    }
    public override void Prepare()
    {
        base.Prepare();
        ComputedStyleBox style = GetContext();
        FontRegistry3 fonts = style.GetOwnerDocument().GetFontRegistry();
        SymbolInfo[] symbols = style.GetPaddingBox().GetSymbols(fonts);
        // Only the first resolved symbol is used, so the padding box must yield at least one
        // symbol.
        GlyphMetrics metrics = fonts.GetInstance(symbols[0], ((ITimingValues)GetContext().GetPaddingBox().FontSize).GetSlot((Argument2)this), style.GetPaddingBox().GetFontStyle());
        ascent = metrics.GetAscent();
        leading = - metrics.GetLeading();
        fontSize = style.GetFontSpec().Resolve(this).GetResolvedValue();
        startIndent=((ITimingValues)style.GetRunInfo().StartIndent).GetSlot((Argument2)this);
        endIndent=((ITimingValues)style.GetRunInfo().EndIndent).GetSlot((Argument2)this);
        // Block spacing is resolved here once, and Layout later uses it as the start and end
        // margins on the shared line box builder.
        spaceBefore=((ITimingValues)(style.GetRunInfo().SpaceBefore.GetLength().Resolve(this).GetResolvedValue())).GetSlot((Argument2)this);
        spaceAfter=((ITimingValues)style.GetRunInfo().SpaceAfter.GetLength().Resolve(this).GetResolvedValue()).GetSlot((Argument2)this);
    }

    public override List<IGraphicsState2> Layout(RenderOptions6 itemState, int heightAvailable)
    {
        // Passing a null stack sends every child through the stack-less branch of LayoutChild.
        return Layout(itemState, heightAvailable, null, null, null);
    }

    /// <summary>Fit the paragraph into the given part of the document, using the given state stack and margin
    /// history.</summary>
    /// <remarks>
    /// Fit the paragraph into the given part of the document, using the given state stack and margin
    /// history.
    /// </remarks>
    public override List<IGraphicsState2> Layout(RenderOptions6 itemState, int heightAvailable, Stack<ILayoutNode2> stack, NodeBase6 stackInfo, ILayoutNode2 current_item)
    {
        // Clearing the markers first keeps tags and empty flags from an earlier pass from being
        // written for this one.
        ResetMarkers();
        LineBoxBuilder lineBuilder = ContentElement.GetLayoutContext(this).GetLineBoxBuilder();
        // The start margin is added before the base layout and the end margin after it, so the
        // children are placed between the two margins.
        lineBuilder.AddBlockStartMargin(spaceBefore, this);
        List<IGraphicsState2> result = base.Layout(itemState, heightAvailable, stack, stackInfo, current_item);
        LayoutElementRenderer renderer = Current as LayoutElementRenderer;
        if (renderer != null) {
            // Taking the larger of the current Y and the lowest float keeps a float that reaches
            // below the last line inside the paragraph's length.
            renderer.fixedLength = System.Math.Max(itemState.GetOutputMode().GetY(), lineBuilder.GetFloatBottomFor(this));
        }
        lineBuilder.AddBlockEndMargin(spaceAfter, this);
        UpdateParentSize();
        return result;
    }

    protected override List<IGraphicsState2> LayoutChild(ILayoutNode2 markupElement, RenderOptions6 old_ItemState, RenderOptions6 itemState, int heightAvailable, Stack<ILayoutNode2> stack
        , NodeBase6 stack_info, ILayoutNode2 current_item)
    {
        // Rules are copied from the outer state before the depth is adjusted, so the branches
        // below only override the depth.
        itemState.CopyRules(old_ItemState);
        // A FloatContext gets the full box width as its depth. Otherwise the resolved transform
        // value is used unless its count is 9, in which case the copied depth is kept.
        if (markupElement is FloatContext)
        {
            itemState.SetDepth(GetBoxWidth());
        }
        else if (GetContext().GetTransform().Resolve(this).GetCount()
                != 9)
        {
            itemState.SetDepth(((ITimingValues)(GetContext().GetTransform().Resolve(this)
                        .GetResolvedValue())).GetSlot((Argument2)this));
        }

        // Flag 16 marks the state passed to the first child node only.
        if (markupElement == Nodes[0])
        {
            itemState.SetFlag(16);
        }
        // Without a stack the child is collected directly, and savedOffset records the depth for
        // ContainerNode6 children and the output X for all others.
        if (stack == null)
        {
            var result = markupElement.Collect(itemState, heightAvailable);
            if ((markupElement is ContainerNode6)) 
            {
                savedOffset = itemState.GetDepth();
            }
            else
            {
                savedOffset = itemState.GetOutputMode().GetX();
            }

            if ((markupElement is ElementBase6))
            {
                // ElementBase6 children grow the outer output mode to the larger of the two modes.
                old_ItemState.SetOutputMode(old_ItemState.GetOutputMode().Max(itemState.GetOutputMode()));
            }

            if (Current is PlotRenderer)
            {
                ApplyOffset(savedOffset);
            }

            return result;
        }
        FloatContext floatContext = markupElement as FloatContext;
        if (floatContext != null)
        {
            // With a stack, stack_info must be a LabeledValue, since it is cast to one for the
            // FloatContext overload.
            return floatContext
                    .Collect(itemState, heightAvailable, (LabeledValue)stack_info);
        }
        return markupElement.Collect(itemState,heightAvailable, stack
                , stack_info, current_item);
    }

    private void ResetMarkers()
    {
        startEmptyAtStart = startEmptyAtEnd = endEmptyAtStart = endEmptyAtEnd =
                false;
        startTag = endTag = null;
    }

    /// <summary>
    /// Drains the active queue into ChildBuffer, then adds buffered nodes as children until index i
    /// exists in Nodes and returns true. List-operation nodes other than LayoutBox8 are grouped
    /// into a FloatContext. If the buffer yields nothing, a one-time placeholder run is inserted,
    /// and the method returns false.
    /// </summary>
    public override bool ProcessPendingChildren(int i)
    {
        if (GetActiveQueue() != null)
        {
            while (GetActiveQueue().MoveNext()) {
                ChildBuffer.Insert(GetActiveQueue().Next());
            }
        }
        bool empty = true;
        while (ChildBuffer.MoveNext())
        {
            empty = false;
            ILayoutNode2 child = ChildBuffer.Next();
            if (child is IListOperations) {
                if (child is LayoutBox8)
                {
                    AddChild(child);
                }
                else
                {
                    child = CreateFloatContext(child);
                    AddChild(child);
                }
            } else {
                AddChild(child);
            }
            // Stops as soon as the requested index is present: with i = 0, the first added child
            // makes Count 1, so the method returns true.
            if (i < Nodes.Count) {
                return true;
            }
        }
        // The placeholder is inserted only when no node was read, the owner's GetHeight value is
        // not 95, and no placeholder has been added yet.
        if (empty &&((ComputedStyleBox)Owner).GetHeight() !=95
                && !placeholderAdded)
        {
            placeholderAdded = true;
            var style = (ComputedStyleBox)Owner;
            SlotTable4 slots = new SlotTable4(style, new SlotTable4(style, null));
            // A single '.' character is processed as text so the paragraph has a node to lay out.
            style.ProcessText(new char[] {'.'},0, 1,slots,null);
            style.AddChild(style.GetPendingBuilder());
            // Source points at the owner's child cursor while ChildBuffer is polled, and is
            // cleared again once a node has been taken from it.
            Source = style.GetChildCursor();
            if (ChildBuffer.MoveNext())
            {
                ILayoutNode2 next = ChildBuffer.Next();
                Source = null;
                FloatContext floatContext = CreateFloatContext(next);
                // The group built from the placeholder node is marked floating before it is added.
                floatContext.SetFloating(true);
                AddChild(floatContext);
            }
        }
        return false;
    }

    internal int GetTextLength()
    {
        // Returns the owner's GetHeight value, the same value that ProcessPendingChildren compares
        // against 95.
        return ((ComputedStyleBox)Owner).GetHeight();
    }

    /// <summary>
    /// Collects first plus every following list-operation node into one FloatContext. A multiline
    /// ElementBase6 is added directly as a child without ending the run, and any other node is
    /// stepped back and ends the group. For example, after X the sequence list Y, multiline M, list
    /// Z, other O groups {X, Y, Z}, adds M before the group, and leaves O for the next read.
    /// </summary>
    private FloatContext CreateFloatContext(ILayoutNode2 first)
    {
        var floatContext = new FloatContext(GetContext(), fontSize, ascent, leading);
        List<ILayoutNode2> members = new List<ILayoutNode2>();
        members.Add(first);
        while (ChildBuffer.MoveNext())
        {
            ILayoutNode2 next = ChildBuffer.Next();
            if (next is IListOperations)
            {
                members.Add(next);
            }
            else if (next is ElementBase6 && ((ElementBase6)next).IsMultiline())
            {
                AddChild(next);
            }
            else
            {
                ChildBuffer.Previous();
                break;
            }
        }
        floatContext.AddChildren(members);
        return floatContext;
    }

    public override Node6 GetLeadingStyle()
    {
        return GetContext().GetDefaultStyle();
    }

    public override Node6 GetTrailingStyle()
    {
        return GetContext().GetHoverStyle();
    }

    public override Node6 GetOutlineStyle()
    {
        return GetContext().GetOutlineStyle();
    }

    /// <summary>
    /// Renders the paragraph: it ensures the box exists, collects child nodes from rsi, and renders
    /// each one with a shared child state whose depth excludes the indents. It then writes the
    /// markers and releases the box.
    /// </summary>
    public override void Render(ICursor2<NodeBase6> rsi, RenderOptions6 itemState)
    {
        GetOrCreateBox(null);
        if (itemState.GetColumnWidth() > 0) {
            // A positive column width becomes a uniform indent on the box before any child is
            // rendered.
            ApplyIndent(0.0, IntVector3.CreateUniform(itemState.GetColumnWidth()));
        }
        RenderOptions6 childState = new RenderOptions6(0, null);
        childState.SetSequence((GetContext().GetWritingMode()));
        childState.SetOffset((itemState.GetOffset()));
        if (itemState.GetRowHeight() > 0) {
            childState.SetRowHeight(itemState.GetRowHeight());
        }
        List<NodeBase6> children = new List<NodeBase6>();
        NodeBase6 first = null;
        NodeBase6 last = null;
        ILayoutNode2 lastParent = null;
        while (rsi.MoveNext()) {
            NodeBase6 node = rsi.Next();
            // first and last track only nodes with a non-negative index and are later used for the
            // start/end flags and Detach.
            if (node.GetIndex() >= 0) {
                if (first == null) {
                    first = node;
                }
                last = node;
            }
            NodeBase6 target = node;
            // A NestedNode is replaced by the node that follows it.
            if (((node)is NestedNode)) {
                target = node.GetNext();
            }
            // Nodes whose parent is this paragraph are skipped unless they are marker nodes, and
            // lastParent keeps the parent of the last node kept.
            if (target != null && ((object)target.GetParent() != this || ((target) is ContentElement.MarkerNode))) {
                children.Add(target);
                lastParent = target.GetParent();
            }
        }
        SyncState();
        // Flags are applied with true before the children render and with false after, around the
        // same first and last nodes.
        ApplyFlags(true,UpdateMin(first), IsCurrentPosition(last));
        DeferredValue<NodeBase6> cursor = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(children));
        ILayoutNode2 markup;
        while ((markup = cursor.GetValue()) != null) {
            // Flag 128 is set only when the outer state is underlined and the markup is the parent
            // of the last collected node.
            childState.SetFlag(128,itemState.IsUnderlined() && (markup == lastParent));
            childState.SetParseMode(itemState.GetParseMode());
            // Depth excludes both indents: a depth of 50000 with indents 2000 and 3000 gives
            // 45000.
            childState.SetDepth(itemState.GetDepth() - startIndent - endIndent);
            markup.Render(cursor, childState);
        }
        ApplyFlags(false, UpdateMin(first), IsCurrentPosition(last));
        int widthMode = GetContext().GetWidth();
        // For width modes 39 and 135, the box height grows to at least the lowest float bottom.
        if (widthMode == 39 || widthMode == 135) {
            layout.SetHeight(System.Math.Max(ContentElement.GetLayoutContext(this).GetLineBoxBuilder().GetMaxFloatBottom(), layout.GetHeight()));
        }
        // Markers are written before the box is detached and cleared, and ResetMarkers follows so
        // the next render starts with no tags or empty flags.
        CacheWriter.WriteMarkers(layout, itemState.GetOffset(), startTag, endTag);
        DetachBox();
        layout =null;
        ResetMarkers();
        Detach(last);
    }

    /// <summary>
    /// The box and its cached attributes are built only while layout is null, but ApplyNode runs on
    /// every call when a context exists.
    /// </summary>
    public override LayoutBox7 GetOrCreateBox(LayoutBox7 context)
    {
        if (layout == null) {
            layout = new ItemLayout();
            layout.SetWidth(base.GetBoxWidth());
            layout.SetOrder(GetContext().GetMinOrder());
            CacheWriter.WriteColumns(layout, GetContext().GetColumns(),
                    GetContext().GetColumnGap());
            // The new box is merged into the current renderer before the remaining attributes are
            // written to it.
            Current.Merge(layout);
            CacheWriter.WriteCaret(layout, GetContext().GetCaretOffset());
            CacheWriter.WriteRole(layout, GetContext().GetRole());
            CacheWriter.WriteName(layout, GetContext().GetRecordName());
            CacheWriter.WriteMargins(layout, GetContext().GetMarginBox(), this);
            CacheWriter.WriteBottomInset(layout, GetContext().GetBottomInset());
            // The empty flags are read only here, so MarkStartEmpty and MarkEndEmpty affect the
            // borders only if called before the box is created.
            CacheWriter.WriteStartBorders(layout, GetContext().GetBorderBox(), startEmptyAtStart, startEmptyAtEnd, false, false, this);
            CacheWriter.WriteEndBorders(layout, GetContext().GetBorderBox(), endEmptyAtStart, endEmptyAtEnd, false, false, this);
            CacheWriter.WriteIndents(layout, GetContext().GetBorderBox(), startIndent,
                    endIndent, this);
            RegisterBox(layout);
        }
        if (base.GetContext() != null) {
            CachedNodeSource.ApplyNode(layout, base.GetContext(), GetPlan()
                    );
        }
        return layout;
    }

    internal int GetChildCount()
    {
        // Returns 0 both when there is no box and when the box has no child list.
        return (layout == null ? 0 : ((layout.GetChildren()==null)?(0):(layout.GetChildren().Count)));
    }

    /// <summary>
    /// Members are ignored while no box exists. A Container3 is merged into the box, and any other
    /// member is appended as an ItemLayout, as the cast requires.
    /// </summary>
    public override void AddBoxChild(LayoutBox7 member)
    {
        if (layout != null) {
            Container3 container= member as Container3;
            if (container != null) {
                layout.MergeFrom(container);
            } else {
                layout.Append2(((ItemLayout)member));
            }
        }
    }

    protected override void DetachBox()
    {
        if (layout != null) {
            // The closing border is written only when a box exists, and before the base detach
            // runs.
            CacheWriter.WriteBorderEnd(layout, GetContext().GetBorderBox(), this);
            base.DetachBox();
        }
    }

    internal ComputedStyleBox GetContext()
    {
        var style=(ComputedStyleBox)(Owner);
        return style;
    }

    /// <summary>
    /// Uses the negated leading: an ascent of 12000, a font size slot of 10000 and a metrics
    /// leading of 2000 (stored as -2000) give (12000 + 10000 + 2000) / 2 = 12000.
    /// </summary>
    internal int GetCenteredOffset()
    {
        return (ascent + ((ITimingValues)(fontSize)).GetSlot() - leading) / 2;
    }

    public override int GetBoxWidth()
    {
        return layout == null ? base.GetBoxWidth() : layout.GetWidth();
    }

    internal int GetSavedOffset()
    {
        return savedOffset;
    }

    public override int GetBoxIndex()
    {
        // Uses the box height as the index, or -1 when no box exists.
        return layout == null ? -1 : layout.GetHeight();
    }

    public override bool IsBreakable()
    {
        return true;
    }

    public void SetTag(Position3 position, IntVector3 tag)
    {
        // Any position other than Start sets the end tag.
        if (Position3.Start ==position) {
            startTag = tag;
        } else {
            endTag = tag;
        }
    }

    /// <summary>
    /// Only a null tag is recorded, as an empty start border at the given position, and a non-null
    /// tag leaves the flags unchanged.
    /// </summary>
    public void MarkStartEmpty(Position3 position, IntVector3 tag)
    {
        if (tag == null) {
            if (Position3.Start ==position) {
                startEmptyAtStart = true;
            } else {
                startEmptyAtEnd = true;
            }
        }
    }

    public void MarkEndEmpty(Position3 position, IntVector3 tag)
    {
        // Same rule as MarkStartEmpty, but for the end border flags.
        if (tag == null) {
            if (Position3.Start ==position) {
                endEmptyAtStart = true;
            } else {
                endEmptyAtEnd = true;
            }
        }
    }

    public override bool IsBlock()
    {
        return true;
    }

    /// <summary>
    /// Extent is the line width plus both indents: 40000 + 2000 + 3000 = 45000.
    /// </summary>
    protected override void SetExtent(int linesWidth)
    {
        this.extent = linesWidth;
        extent += startIndent + endIndent;
    }

    /// <summary>
    /// A list-backed cursor that reads nodes from its owner only when the cursor moves past what
    /// has already been read.
    /// </summary>
    protected sealed class InlineBuffer : ListCursor2
    {
        private  ParagraphLayout3 owner;
        public InlineBuffer(ParagraphLayout3 owner)
            :base(owner)
        { items=new List<ILayoutNode2>(10);
            this.owner = owner;
        }

        public override bool MoveNext()
        {
            // Nodes already buffered are returned without calling the owner.
            if (position < items.Count) {
                return true;
            }
            return FillTo(position);
        }

        /// <summary>
        /// Requests exactly enough nodes to make index markupElementNumber present: with 3 buffered
        /// items and index 3, it asks ReadNodes for 1 more, and a null result adds nothing.
        /// </summary>
        protected bool FillTo(int markupElementNumber)
        {
            List<ILayoutNode2> elements = owner.ReadNodes((markupElementNumber + 1) - items.Count);
            if (elements != null) {
                items.AddRange(((IEnumerable<ILayoutNode2>)elements));
            }
            return markupElementNumber < items.Count;
        }

        public override void Insert(ILayoutNode2 markup)
        {
            // Appends at the end regardless of the cursor position.
            items.Add(markup);
        }
    }
}
/// <summary>
/// A report element whose end step loads its bindings, while its begin and page steps do nothing.
/// </summary>
internal sealed class PlaceholderElement : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580680820);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void EmitPage(LayoutNode6 Page)
    {
    }

    public override void EmitBegin(LayoutNode6 pageContent)
    {
    }
}
/// <summary>
/// Adds typed write helpers that forward to BinaryWriter, which writes numbers little-endian.
/// </summary>
internal class CompactBinaryWriter: BinaryWriter
{
    public void WriteInt(int num)
    {
        base.Write(num);
    }
    /// <summary>
    /// The value is truncated to 16 bits: 70000 is written as 4464.
    /// </summary>
    public void WriteShort(int num)
    {
        base.Write((short)num);
    }

    public void WriteFloat(float num)
    {
        base.Write(num);
    }
    public void WriteByte(byte num)
    {
        base.Write(num);
    }
    public void WriteBytes(byte[] data, int startIndex, int count)
    {
        base.Write(data, startIndex, count);
    }

}

/// <summary>
/// Pairs a TypeNode target with an inner element, and is dispatched to visitors as an accessor.
/// </summary>
[Serializable]
internal sealed class NodePair2: ElementBase5
{
    private TypeNode target;
    private ElementBase5 inner;
    public NodePair2(TypeNode fragment, ElementBase5 route)
    {
        this.SetTarget(fragment); 
        SetInner(route);
    }
    public TypeNode GetTarget()
    {
        return target;
    }

    public void  SetTarget(TypeNode fragment)
    {
        this.target = fragment;
    }
    public ElementBase5  GetInner()
    {
        return inner;
    }

    public void  SetInner( ElementBase5 route)
    {
        this.inner = route;
    }
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitAccessor(this);
    }
}
/// <summary>
/// A style rule collector that matches a declaration when any property in its fixed list has a
/// non-null value.
/// </summary>
internal sealed class NameListMatcher : StyleRuleCollector
{
    private readonly string[] propertyNames = new[]
	        {
		        StringDecoder2.GetString(1580726268),
		        StringDecoder2.GetString(1580724533),
		        StringDecoder2.GetString(1580726158),
		        StringDecoder2.GetString(1580726174),
		        StringDecoder2.GetString(1580726202),
		        StringDecoder2.GetString(1580696711),
		        StringDecoder2.GetString(1580725868),
		        StringDecoder2.GetString(1580671993),
		        StringDecoder2.GetString(1580724309),
		        StringDecoder2.GetString(1580725491),
	        };

    public NameListMatcher(): base(StringDecoder2.GetString(1580485358),StringDecoder2.GetString(1580485344))
    {
        this.SetTitle(StringDecoder2.GetString(1580485249));
    }

    protected override bool IsMatch(ICssStyleDeclaration markup)
    {
        // The search stops at the first listed property that has a value, and an empty match
        // returns false.
        foreach (var markupTypeName in propertyNames)
        {
            if (markup.GetPropertyCssValue(markupTypeName) != (CssValue3)null)
            {
                return true;
            }
        }

        return false;
    }
}
internal sealed partial class ChildPair : Value2, IIndexedStore
{
    /// <summary>
    /// The two halves of the pair, addressed through IIndexedStore by index 512 for right and 1536
    /// for left.
    /// </summary>
    private Value2 left, right;

    public ChildPair(Value2 a, Value2 b):this()
    {
        left = a;
        right = b;
    }
    /// <summary>
    /// Only indexes 512 and 1536 store a value, and any other index is ignored.
    /// </summary>
    public void SetItem(int index, Value2 value, bool important)
    {
        if (index == 512) {
            right = value;
        } else if (index == 1536) {
            left = value;
        }
    }
    public Value2 GetItem(int index)
    {
        if (index == 512) {
            return GetRight();
        }
        if (index == 1536) {
            return GetLeft();
        }
        // Any index other than 512 and 1536 returns null.
        return null;
    }

    public Value2 GetLeft()
    {
        return left;
    }

    public Value2 GetRight()
    {
        return right;
    }

    /// <summary>
    /// Builds the text from five parts around the two values' GetSelf results; string.Concat treats
    /// a null part as empty.
    /// </summary>
    public override string ToString()
    {
        var parts =new string[5];
        parts[0] = StringDecoder2.GetString(1579545836);
        object leftValue = GetLeft().GetSelf();
        parts[1] = leftValue == null ? null : leftValue.ToString();
        parts[2] = StringDecoder2.GetString(1579545850);
        object rightValue = GetRight().GetSelf();
        parts[3] = rightValue == null ? null : rightValue.ToString();
        parts[4] = StringDecoder2.GetString(1580709332);
        return string.Concat(parts);
    }

    public override ChildPair Clone()
    {
        // Returns this same instance rather than a copy, so the result shares left and right with
        // the original.
        return this;
    }
    public override object GetSelf()
    {
        return this;
    }
    public override int GetHashCode()
    {
        // Combines right, then left: hashes 2 and 5 give 31 * (31 * 1 + 2) + 5 = 1028.
        int num = 31;
        int result = 1;
        result = num * result + EqualityHelper.HashOf(((object)right));
        result = num * result + EqualityHelper.HashOf(((object)left));
        return result;
    }

    /// <summary>
    /// Compares right and left with the same helper used by GetHashCode, so equal pairs hash alike.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == (obj)) {
            return true;
        }
        ChildPair other = obj as ChildPair;
        if (other == null) {
            return false;
        }
        return EqualityHelper.ObjectsEqual(((object)right), ((object)other.right)) && EqualityHelper.ObjectsEqual(((object)left)
                     , ((object)other.left));
    }

    /// <summary>
    /// Creates empty pairs, and passes any existing ChildPair through ApplyResult unchanged,
    /// deferring all other values to the base class.
    /// </summary>
    internal sealed class ChildPairFactory : SlotTable2
    {
        public override Value2 ResolveSelf()
        {
            return new ChildPair();
        }

        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
        {
            if (value is ChildPair) {
                return value;
            }
            return base.ApplyResult(value, context, node);
        }
    }
}
