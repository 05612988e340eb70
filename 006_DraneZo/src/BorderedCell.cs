/// <summary>
/// Builds the layout output for one bordered block owned by a LinkBase and surrounds its children
/// with border, spacing and brush widths. Initialize must run first, because it fills the fields
/// every other method reads: the border font metrics, the style spec, the brushes and the
/// owner-specific handles. Layout collects the cursor's children and decides whether the leading
/// edge collapses. It then creates the output node and lays out each child against one shared copy
/// of the caller's RenderOptions6, chaining each child's end filter into the next child's start
/// filter. It finishes by writing edges through OnStateChanged. The isContinued flag links
/// successive Layout calls on the same cell, and GetItems frames the base items with leading and
/// trailing spacer items sized from the same edge widths.
/// </summary>
internal class BorderedCell : LayoutNode2
{
    private ResourceBrushes brushes;
    private StyleSpec styleSpec;
    private RecordLayout recordLayout;
    /// <summary>
    /// Set to true at the end of every Layout call, so a later call treats the cell as a
    /// continuation; Layout clears it again when UpdateMin returns true for a collected item.
    /// </summary>
    private bool isContinued;
    private ILayoutNode2 terminalNode;
    private GlyphMetrics glyphMetrics;
    protected BlockValue leadCell;
    protected BlockValue trailCell;
    protected int indent;
    protected DualSurfaceState style;
    private Breakpoint headerRule;
    /// <summary>
    /// Default kept only when Initialize finds none of ShapeLayer3, MarkupElement2 or
    /// LinkProperties as owner; each of those replaces it.
    /// </summary>
    protected int cellWidth = 12;
    /// <summary>
    /// Only ShapeLayer3 and LinkProperties owners replace this default; a MarkupElement2 owner
    /// keeps it.
    /// </summary>
    private int variant = 161;

    public BorderedCell(LinkBase link) : base(link)
    {
    }

    public override void Initialize()
    {
        // Until this method runs, styleSpec, brushes, glyphMetrics and style stay null, so it must
        // run before Layout, GetStyle or the edge helpers.
        LinkBase link = (LinkBase)Owner;
        int spacing = 0;
        FontRegistry3 fonts = link.GetDocument().GetFontRegistry();
        CellFormatKey border = link.GetBorder();
        SymbolInfo[] symbols = border.BuildStyleProperties(fonts);
        // The first symbol of the border's style properties picks the font instance, sized by the
        // border's font-size slot evaluated against this cell.
        glyphMetrics = fonts.GetInstance(symbols[0], ((ITimingValues)border.FontSize).GetSlot((Argument2)this), border.GetSpanCount());
        style = link.GetEffects();
        styleSpec = link.GetBounds();
        brushes = link.GetMargin();
        // Owner types are tested in order and only the first match applies. recordLayout is filled
        // only for ShapeLayer3, which matches Layout reading it only when the owner is a
        // ShapeLayer3.
        if (link is ShapeLayer3)
        {
            leadCell = ((ShapeLayer3)link).GetFixedHandle();
            cellWidth = ((ShapeLayer3)link).GetFirstCount();
            trailCell = ((ShapeLayer3)link).GetSecondHandle();
            indent = ((ShapeLayer3)link).GetSecondCount();
            variant = ((ShapeLayer3)link).GetCounter();
            recordLayout = ((ShapeLayer3)link).GetConfig();
        }
        else if (link is MarkupElement2)
        {
            leadCell = ((MarkupElement2)link).GetHeader();
            cellWidth = ((MarkupElement2)link).GetKind();
            trailCell = ((MarkupElement2)link).GetFooter();
            indent = ((MarkupElement2)link).GetWidth();
        }
        else if (link is LinkProperties)
        {
            leadCell = ((LinkProperties)link).GetBlockAlign();
            cellWidth = ((LinkProperties)link).GetBlockContainerAlign();
            trailCell = ((LinkProperties)link).GetFloatAlign();
            indent = ((LinkProperties)link).GetDominantBaseline();
            variant = ((LinkProperties)link).GetLinkHighlight();
        }
        // Insets sum indices 0 and 1 of the style spec with both flags false. For example, sized
        // values 2 and 3 plus kind values 1 and 1 give 7 on every side; with no style spec the
        // insets are zero.
        if (styleSpec != null)
        {
            spacing = styleSpec.GetSizedValue(0, false, (Argument2)this);
            spacing += styleSpec.GetKindValue(0, false);
            spacing += styleSpec.GetSizedValue(1, false, (Argument2)this);
            spacing += styleSpec.GetKindValue(1, false);
        }
        Insets = IntVector3.CreateUniform(spacing);
    }

    public int GetVariant()
    {
        return variant;
    }

    public Breakpoint GetHeaderRule()
    {
        return headerRule;
    }

    protected override IntVector3 GetStyle(bool first, bool last)
    {
        // Index 2 follows the first flag and index 3 follows last, while both brush widths are
        // always added. Example: sized 2 and kind 1 on each index, plus brushes of 3 and 3, give a
        // uniform 12.
        int total = 0;
        if (styleSpec != null)
        {
            total = styleSpec.GetSizedValue(2, first, (Argument2)this);
            total += styleSpec.GetKindValue(2, first);
            total += styleSpec.GetSizedValue(3, last, (Argument2)this);
            total += styleSpec.GetKindValue(3, last);
        }
        if (brushes != null)
        {
            total += ((ITimingValues)brushes.pressedBrush).GetSlot((Argument2)this);
            total += ((ITimingValues)brushes.releasedBrush).GetSlot((Argument2)this);
        }
        return IntVector3.CreateUniform(total);
    }

    protected override bool CanCollapse(bool first)
    {
        // A positive index-2 sized or kind value returns true at once. Otherwise the pressed brush
        // width decides, and with neither a style spec nor brushes the result is false.
        if (styleSpec != null)
        {
            if (styleSpec.GetSizedValue(2, first, (Argument2)this) > 0 || styleSpec.GetKindValue(2, first) > 0)
            {
                return true;
            }
        }
        if (brushes != null)
        {
            return ((ITimingValues)brushes.pressedBrush).GetSlot((Argument2)this) > 0;
        }
        return false;
    }

    protected override bool CanExpand(bool last)
    {
        // Mirrors CanCollapse for the trailing side, using index 3 of the style spec and then the
        // released brush width.
        if (styleSpec != null)
        {
            if (styleSpec.GetSizedValue(3, last, (Argument2)this) > 0 || styleSpec.GetKindValue(3, last) > 0)
            {
                return true;
            }
        }
        if (brushes != null)
        {
            return ((ITimingValues)brushes.releasedBrush).GetSlot((Argument2)this) > 0;
        }
        return false;
    }

    protected override DualSurfaceState GetLeadingNode()
    {
        // Layout offers the leading and trailing nodes to the candidate filters only when they are
        // non-null, so a cell without brushes adds no candidates.
        if (brushes == null)
        {
            return null;
        }
        return brushes.normalPen;
    }

    protected override DualSurfaceState GetTrailingNode()
    {
        if (brushes == null)
        {
            return null;
        }
        return brushes.focusPen;
    }

    /// <summary>
    /// With asContainer the node comes from CreateContainer at level 0, and a ShapeLayer3 owner
    /// adds body, first, second, tail and head layouts; glyph metrics are skipped when the body
    /// count equals 95. Otherwise a plain ElementWrapper3 is used. Either kind then gets the
    /// identifier and record name, plus third count and width for ShapeLayer3, and the context data
    /// last.
    /// </summary>
    protected virtual CounterNode CreateOutput(bool asContainer)
    {
        CounterNode output;
        if (asContainer)
        {
            output = CreateContainer();
            output.SetLevel(0);
            ShapeLayer3 shape = Owner as ShapeLayer3;
            if (shape != null)
            {
                Value2 body = shape.GetBodyLayout();
                CacheWriter.ApplyBody((LayoutBox7)output, body);
                if (body != null && body.GetCount() != 95)
                {
                    CacheWriter.ApplyGlyphMetrics(output, glyphMetrics);
                }
                CacheWriter.ApplyFirst(output, shape.EvaluateFirst(this));
                CacheWriter.ApplySecond(output, shape.EvaluateSecond(this));
                CacheWriter.ApplyTail(output, shape.GetTailLayout());
                CacheWriter.ApplyHead(output, shape.GetHeadLayout());
            }
        }
        else
        {
            output = new ElementWrapper3();
        }
        if (Owner is ShapeLayer3 || Owner is LinkProperties)
        {
            CacheWriter.ApplyIdentifier(output, Owner.GetIdentifier());
            CacheWriter.ApplyRecordName(output, Owner.GetRecordName());
            ShapeLayer3 ownerShape = Owner as ShapeLayer3;
            if (ownerShape != null)
            {
                CacheWriter.ApplyThirdCount(output, ownerShape.GetThirdCount());
                BlockValue handle = ownerShape.GetThirdHandle();
                // The width is written only when the third handle is ready, and the measured scale
                // is truncated to an int.
                if (handle.IsReady())
                {
                    output.SetWidth((int)((ITimingValues)handle).MeasureScale());
                }
            }
        }
        if (GetContext() != null)
        {
            CachedNodeSource.ApplyNode(output, GetContext(), GetPlan());
        }
        return output;
    }

    internal BlockValue GetFragment()
    {
        // A LinkProperties owner passes the outer test but still yields null, as does any other
        // owner; only a ShapeLayer3 returns its third handle.
        if (Owner is ShapeLayer3 || Owner is LinkProperties)
        {
            ShapeLayer3 shape = Owner as ShapeLayer3;
            if (shape != null)
            {
                return shape.GetThirdHandle();
            }
        }
        return null;
    }

    protected virtual ChildGroup CreateContainer()
    {
        // A present context selects LayoutItem, which CreateOutput later fills through
        // CachedNodeSource.ApplyNode.
        if (GetContext() != null)
        {
            return new LayoutItem();
        }
        return new ChildGroup();
    }

    protected override void OnStateChanged(bool first, bool last)
    {
        // The brush widths are zeroed here for a first or last fragment. So a fragment that starts
        // the block gets no leading brush width, and one that ends it gets no trailing width.
        if (styleSpec != null)
        {
            CacheWriter.WriteBorders(GetLayout(), styleSpec, first, last, this);
            CacheWriter.WriteSpacing(GetLayout(), styleSpec, (Argument2)this);
        }
        if (brushes != null)
        {
            int leading = 0;
            int trailing = 0;
            if (!first)
            {
                leading = ((ITimingValues)brushes.pressedBrush).GetSlot((Argument2)this);
            }
            if (!last)
            {
                trailing = ((ITimingValues)brushes.releasedBrush).GetSlot((Argument2)this);
            }
            CacheWriter.WriteEdges(GetLayout(), styleSpec, leading, trailing, (Argument2)this);
        }
    }

    public bool CheckBreak()
    {
        return CheckBreak(GetParent());
    }

    /// <summary>
    /// Walks up the parent chain until it reaches an IPaintLayer, which answers directly, or
    /// another BorderedCell, which resumes the walk from its own parent; nodes of any other type
    /// are skipped.
    /// </summary>
    private bool CheckBreak(ILayoutNode2 node)
    {
        if (node is IPaintLayer)
        {
            return ((IPaintLayer)node).IsPrimaryEnabled();
        }
        if (node is BorderedCell)
        {
            return ((BorderedCell)node).CheckBreak();
        }
        return CheckBreak(node.GetParent());
    }

    public override void Layout(ICursor2<NodeBase6> cursor, RenderOptions6 options)
    {
        // Children lay out against this copy. Changes made inside the loop reach the caller's
        // options only through the explicit start filter, end filter and flag 128 updates below.
        SyncState();
        SetParentContext(new RenderOptions6(options));
        NodeBase6 lastItem;
        CounterNode output;
        NodeBase6 item;
        ILayoutNode2 lastParent;
        int threshold, offset;
        ILayoutNode2 child;
        System.Collections.Generic.List<NodeBase6> children = new System.Collections.Generic.List<NodeBase6>();
        lastParent = null;
        lastItem = null;
        // Only items with a non-null next node are kept. lastParent and lastItem track the last
        // kept item and stay null when no item is kept.
        while (cursor.MoveNext())
        {
            item = cursor.Next();
            if (item != null)
            {
                if (item.GetNext() != null)
                {
                    if (UpdateMin(item))
                    {
                        isContinued = false;
                    }
                    children.Add(item.GetNext());
                    lastParent = item.GetNext().GetParent();
                    lastItem = item;
                }
            }
        }
        // A collapsible leading edge gives the children an empty start candidate set and sets flag
        // 256; otherwise flag 256 is cleared. The leading node then goes to the caller's own start
        // filter, not to the copy.
        if (CanCollapse(isContinued))
        {
            GetParentContext().SetStartFilter(new CandidateSet(false));
            GetParentContext().SetFlag(256, true);
        }
        else
        {
            GetParentContext().SetFlag(256, false);
        }
        if (GetLeadingNode() != null)
        {
            options.GetStartFilter().TryAddCandidate(new LayoutMetrics(GetLeadingNode(), (Argument2)this));
        }
        ApplyFlags(true, !isContinued, lastItem == null || IsCurrentPosition(lastItem));
        // A container output is built when nothing was collected or when the last child's parent
        // is an IListOperations.
        output = CreateOutput(lastParent == null || lastParent is IListOperations);
        output.SetHeight(headerRule.GetHeight());
        if (Owner is ShapeLayer3)
        {
            threshold = 0;
            offset = 0;
            // Threshold and offset stay 0 unless mode is 110. Each then takes the slot of the
            // first field in its pair whose count is not 9, checking noteField before valueField
            // and titleField before extraField.
            if (recordLayout.mode == 110)
            {
                if (recordLayout.noteField.GetCount() != 9)
                {
                    threshold = ((ITimingValues)recordLayout.noteField).GetSlot();
                }
                else if (recordLayout.valueField.GetCount() != 9)
                {
                    threshold = ((ITimingValues)recordLayout.valueField).GetSlot();
                }
                if (recordLayout.titleField.GetCount() != 9)
                {
                    offset = ((ITimingValues)recordLayout.titleField).GetSlot();
                }
                else if (recordLayout.extraField.GetCount() != 9)
                {
                    offset = ((ITimingValues)recordLayout.extraField).GetSlot();
                }
            }
            output.SetThreshold(threshold);
            output.SetOffset(offset);
        }
        // A container takes the header rule's depth as its level, while a wrapper sums the
        // index-zero style values.
        if (output is ChildGroup)
        {
            output.SetLevel(headerRule.GetDepth());
        }
        else if (output is ElementWrapper3 && styleSpec != null)
        {
            // The pressed brush width is added only when brushes are present.
            output.SetLevel(styleSpec.SizedKindZero(false, this) + styleSpec.CountKindZero(false) + (brushes != null ? ((ITimingValues)brushes.pressedBrush).GetSlot((Argument2)this) : 0));
        }
        SetLayout(output);
        // pending is also the cursor handed to each child, so a child may advance it before the
        // next GetValue. After each child, its end filter becomes the next child's start filter
        // and flag 256 is set again.
        DeferredValue<NodeBase6> pending = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(children));
        ILayoutNode2 previous = null;
        while ((child = pending.GetValue()) != null)
        {
            // Flag 128 is set only for the child equal to lastParent, and only when the caller's
            // options are underlined.
            GetParentContext().SetFlag(128, options.IsUnderlined() && child == lastParent);
            child.Layout(pending, GetParentContext());
            GetParentContext().SetStartFilter(GetParentContext().GetEndFilter());
            GetParentContext().SetFlag(256, true);
            previous = child;
        }
        bool endsHere = GetParentContext().IsUnderlined() && previous == terminalNode;
        // When the trailing edge can expand, spacing is adjusted with the best end candidate and
        // the caller gets a fresh empty end filter. Otherwise the children's end filter is handed
        // up unchanged.
        if (CanExpand(endsHere))
        {
            AdjustSpacing(GetLayout(), GetParentContext().GetEndFilter().SelectBest(false), GetParentContext().GetOffset());
            options.SetEndFilter(new CandidateSet(false));
        }
        else
        {
            options.SetEndFilter(GetParentContext().GetEndFilter());
        }
        if (options.GetEndFilter() != null && GetTrailingNode() != null)
        {
            options.GetEndFilter().TryAddCandidate(new LayoutMetrics(GetTrailingNode(), (Argument2)this));
        }
        // With no collected item the last flag is false; otherwise it is true when lastItem is not
        // the current position. isContinued is passed before it is set to true below.
        if (lastItem == null)
        {
            OnStateChanged(isContinued, false);
        }
        else
        {
            OnStateChanged(isContinued, !IsCurrentPosition(lastItem));
        }
        Current.Apply(GetLayout());
        ApplyFlags(false, !isContinued, lastItem == null || IsCurrentPosition(lastItem));
        options.SetFlag(128, endsHere);
        isContinued = true;
        Detach(lastItem);
    }

    public override void Apply(LayoutBox7 target)
    {
        LayoutBox7 layout = GetLayout();
        // Spacing is adjusted with the best start candidate only when the parent context is
        // flagged, and always before the layout is attached to target.
        if (GetParentContext().IsFlagged())
        {
            AdjustSpacing(layout, GetParentContext().GetStartFilter().SelectBest(false), GetParentContext().GetOffset());
        }
        layout.OnAttached(target);
    }

    public override System.Collections.Generic.List<IGraphicsState2> GetItems(System.Collections.Generic.List<IGraphicsState2> items, int start, int end)
    {
        // The base items are framed by a leading and a trailing spacer, and each helper skips its
        // spacer when its size adds up to zero.
        System.Collections.Generic.List<IGraphicsState2> result = new System.Collections.Generic.List<IGraphicsState2>();
        InsertLeadingItem(result);
        result.AddRange((System.Collections.Generic.IEnumerable<IGraphicsState2>)base.GetItems(items, start, end));
        AppendTrailingItems(result);
        return result;
    }

    protected void InsertLeadingItem(System.Collections.Generic.List<IGraphicsState2> items)
    {
        // Only a list whose exact runtime type is ActiveNodeSet is left untouched; the plain List
        // built in GetItems always passes this test.
        if (items.GetType() == typeof(ActiveNodeSet))
        {
            return;
        }
        // The size combines the index-two style values and the pressed brush width; for example, 1
        // + 2 + 3 gives a 6-wide spacer inserted at position 0.
        int size = 0;
        if (styleSpec != null)
        {
            size += styleSpec.CountKindTwo(false) + styleSpec.SizedKindTwo(false, this);
        }
        if (brushes != null)
        {
            size += ((ITimingValues)brushes.pressedBrush).GetSlot((Argument2)this);
        }
        if (size > 0)
        {
            items.Insert(0, (IGraphicsState2)new LayoutItem3(size, headerRule, CreateBlank(), true));
        }
    }

    protected void AppendTrailingItems(System.Collections.Generic.List<IGraphicsState2> items)
    {
        if (items.GetType() == typeof(ActiveNodeSet))
        {
            return;
        }
        int size = 0;
        if (styleSpec != null)
        {
            size += styleSpec.CountKindThree(false) + styleSpec.SizedKindThree(false, this);
        }
        if (brushes != null)
        {
            size += ((ITimingValues)brushes.releasedBrush).GetSlot((Argument2)this);
        }
        if (size > 0)
        {
            bool endsWithMarker = false;
            // The tail matches only as a Segment with operand 0, then a ValueRecord with operand
            // 0, then any Segment; lists shorter than three never match.
            if (items.Count >= 3)
            {
                WxyHolderBase third = items[items.Count - 3].GetHolder();
                WxyHolderBase second = items[items.Count - 2].GetHolder();
                WxyHolderBase last = items[items.Count - 1].GetHolder();
                if ((third is Segment && ((Segment)third).GetOperand() == 0) && ((second is ValueRecord && ((ValueRecord)second).GetOperand() == 0) && last is Segment))
                {
                    endsWithMarker = true;
                }
            }
            items.Add((IGraphicsState2)new LayoutItem3(size, headerRule, CreateBlank(), true));
            // For a ShapeLayer3 owner whose body count is 95, a matching tail is repeated after
            // the spacer. The repeat's two segments carry +3 and -3 units, so their second
            // operands sum to zero.
            if ((Owner is ShapeLayer3 && (Owner as ShapeLayer3).GetBodyLayout() != null && (Owner as ShapeLayer3).GetBodyLayout().GetCount() == 95) && endsWithMarker)
            {
                items.Add((IGraphicsState2)new Segment(0, 3 * FloatContext.Unit, 0, CreateBlank(), false));
                items.Add((IGraphicsState2)new ValueRecord(0, 0, false, CreateBlank(), true));
                items.Add((IGraphicsState2)new Segment(0, -3 * FloatContext.Unit, 0, CreateBlank(), false));
            }
        }
    }

    protected NodeBase6 CreateBlank()
    {
        // Each spacer gets its own NestedNode owned by this cell.
        return new NestedNode(this, null);
    }
}
