/// <summary>
/// Lays out styled elements on the Binder cursor while tracking nested markers in state held on the
/// FormulaCompiler host: a flag byte, a label stack and a pending count. OnItem lays an element out
/// once through LayoutRun, which builds a reversed list of its children and turns some markers into
/// spacing. ResolveMarker splices a sub-run bracketed by RangeCounter items into a container.
/// Several cursor hooks change direction or offset while the flag byte is 1, and OnEnd reports any
/// leftover pending count.
/// </summary>
internal class InlineLayoutHandler : Binder
{
    /// <inheritdoc />
    protected override void OnEnd()
    {
        if (!GetOutput().fqgq())
            return;
        FormulaCompiler compiler = (FormulaCompiler)GetHost();
        if (compiler.GetPendingCount() > 0)
        {
            // The pending count packs two tallies: multiples of 10000 from LayoutRun and OnSkip,
            // and units from unmatched closing markers. A count of 20003 writes 2 and 3 between
            // the decoded strings, and the count is then cleared.
            GetOutput().fqdc().cgvv().cgwb(StringDecoder2.GetString(1579584192)).cgwf(compiler.GetPendingCount() / 10000).cgvz(StringDecoder2.GetString(1579584225)).cgwf(compiler.GetPendingCount() % 10000).cgvz(StringDecoder2.GetString(1579584240));
            compiler.SetPendingCount(0);
            GetOutput().fqdc().cgvy(')').cgvv();
        }
        if (compiler.GetLabels().Count <= 0 && compiler.GetFlagByte() == 0)
            return;
        GetOutput().__n7df6965558a1041128dc517c(StringDecoder2.GetString(1579584135));
    }

    /// <inheritdoc />
    protected override void OnItem(
      StyledElement2 element,
      int position,
      float scale)
    {
        FormulaCompiler compiler = (FormulaCompiler)GetHost();
        compiler.MaybeAddLabel(false);
        // A deferred element is never laid out in this call: with flag byte 1 the flag is cleared
        // and the cursor moved back by its alka; otherwise it is reset to Initial and the next
        // check returns.
        if (element.GetOwner() == BaseNode.NodeState.Deferred)
        {
            if (compiler.GetFlagByte() == 1)
            {
                compiler.SetFlagByte(0);
                SetCursor(GetCursor() - element.alka);
                return;
            }
            element.SetOwner(BaseNode.NodeState.Initial);
        }
        // Layout needs flag byte 1 and happens once per element, since the Laid state set at the
        // end makes later calls return here.
        if (compiler.GetFlagByte() != 1 || element.GetOwner() == BaseNode.NodeState.Laid)
            return;
        int savedCursor = GetCursor();
        System.Collections.Generic.List<ResourceBase2> children = new System.Collections.Generic.List<ResourceBase2>();
        LeadingSpacing lead = new LeadingSpacing(0);
        // A placeholder first child whose Indent, set after the run, cancels the run's advance: a
        // run that leaves the cursor at 120 gives Indent -120.
        children.Insert(0, lead);
        SetCursor(0);
        int end;
        children.AddRange(LayoutRun(element, 0, null, position, scale, out end));
        element.SetChildren(children);
        lead.Indent = -GetCursor();
        SetCursor(savedCursor);
        element.SetOwner(BaseNode.NodeState.Laid);
    }

    /// <summary>
    /// Inserts each kept item at the front, so the result holds the children from start in reverse
    /// order, with a non-null range ending up last. The walk stops at the closing marker that
    /// matches the range, and end receives that marker's absolute index so callers can resume after
    /// it.
    /// </summary>
    private System.Collections.Generic.List<ResourceBase2> LayoutRun(
      StyledElement2 element,
      int start,
      RangeCounter range,
      int position,
      float scale,
      out int end)
    {
        FormulaCompiler compiler = (FormulaCompiler)GetHost();
        BorderSpec border = element.Border;
        LineStyle4 style = element.Style;
        System.Collections.Generic.List<ResourceBase2> result = range == null
            ? new System.Collections.Generic.List<ResourceBase2>()
            : new System.Collections.Generic.List<ResourceBase2>(new ResourceBase2[] { range });
        // replaced counts opening markers turned into spacing and opened counts those kept;
        // matching closers unwind opened first, then replaced.
        byte replaced = 0;
        byte opened = 0;
        System.Collections.Generic.List<ResourceBase2> items = element.GetChildren().GetRange(start, element.GetChildren().Count - start);
        int index = 0;
        ResourceBase2 item = index == items.Count ? null : items[index];
        bool stop = false;
        while (true)
        {
            if (item != null)
            {
                while (true)
                {
                    if (item is CharCodeNode)
                    {
                        do
                        {
                            CharCodeNode charNode = (CharCodeNode)item;
                            SourceCursor cursor = GetOutput().fqkw().grhp(charNode.evac);
                            PackedFlags3 flags = cursor.GetSource().bdns(charNode.evad);
                            int charAdvance = cursor.GetSource().bdnt(flags.GetFlags());
                            SetCursor(GetCursor() + charAdvance);
                            result.Insert(0, item);
                            index++;
                            item = index == items.Count ? null : items[index];
                        }
                        while (item is CharCodeNode);
                        if (item == null)
                            break;
                    }

                    int advance = 0;
                    switch (item.GetCategory())
                    {
                        case NodeKind13.Leaf:
                        case NodeKind13.Inline:
                        case NodeKind13.Block:
                            advance = ((BaseNode)item).alka;
                            break;
                        case NodeKind13.Spacing:
                            advance = ((LeadingSpacing)item).Indent;
                            break;
                        case NodeKind13.Repeat:
                            RepeatNode2 repeatNode = (RepeatNode2)item;
                            ResolveAdjust(element, repeatNode, style, border, ref advance, ref scale, ref position);
                            item = Prepare(repeatNode, style, border, advance);
                            break;
                        case NodeKind13.Alternation:
                            item = ((AlternationGroup)item).Head;
                            continue;
                        case NodeKind13.Marker:
                            PixelFormat2 marker = (PixelFormat2)item;
                            advance = marker.cakg;
                            if (!marker.IsHighBitDepth())
                            {
                                compiler.PushLabel(marker.cakh);
                                // An opener nested inside a kept one, or one whose bytes per pixel
                                // differ from the flag byte, is kept with its cakh raised;
                                // otherwise it becomes spacing of its cakg width.
                                if (opened > 0 || marker.GetBytesPerPixel() != compiler.GetFlagByte())
                                {
                                    opened++;
                                    marker.cakh++;
                                }
                                else
                                {
                                    item = new LeadingSpacing(marker.cakg);
                                    replaced++;
                                }
                            }
                            else if (compiler.PeekLabel() != marker.GetPaddedBitDepth())
                            {
                                // A closer that does not match the top label becomes spacing and
                                // adds 1 to the pending count.
                                item = new LeadingSpacing(marker.cakg);
                                compiler.SetPendingCount(compiler.GetPendingCount() + 1);
                            }
                            else
                            {
                                compiler.PopLabel();
                                if (opened > 0)
                                {
                                    opened--;
                                    marker.cakh--;
                                }
                                else if (replaced > 0)
                                {
                                    item = new LeadingSpacing(marker.cakg);
                                    replaced--;
                                }
                                else
                                {
                                    // This is the closer for the range itself: the range gets its
                                    // advance and -(cursor + advance), and the loop ends before
                                    // this marker is added.
                                    range.SetBitIndex(advance);
                                    range.SetValue(-GetCursor() - advance);
                                    stop = true;
                                }
                            }
                            break;
                        case NodeKind13.Range:
                            GetOutput().__n7df6965558a1041128dc517c(StringDecoder2.GetString(1579584153));
                            break;
                    }

                    if (stop)
                        break;
                    SetCursor(GetCursor() + advance);
                    result.Insert(0, item);
                    if (item.GetCategory() == NodeKind13.Spacing && (advance == 0 || result.Count == 0))
                        result.RemoveAt(0);
                    index++;
                    item = index == items.Count ? null : items[index];
                    if (item == null)
                        break;
                }
            }

            // The run is done when the range closed, or when no range was given and nothing is
            // left opened or replaced; otherwise a closer built from the top label is processed
            // next, and 10000 is added to the pending count.
            if (stop || (range == null && replaced == 0 && opened == 0))
                break;
            item = new PixelFormat2(0, compiler.PeekLabel());
            compiler.SetPendingCount(compiler.GetPendingCount() + 10000);
            stop = false;
        }

        end = index + start;
        return result;
    }

    /// <inheritdoc />
    protected override void LayoutContainer(
      StyledElement2 parent,
      StyledElement2 child,
      int offset,
      ref int savedFirst,
      ref int savedSecond,
      ref int cursor)
    {
        if (child.GetChildren() == null || child.GetChildren().Count == 0)
        {
            SetCursor(GetCursor() + child.alka);
        }
        else
        {
            savedFirst = GetMetrics().cbag();
            savedSecond = GetMetrics().cbai();
            SetLineOffset(offset + child.Spacing);
            SetCurrent(child);
            cursor = GetCursor() + child.alka;
            // With flag byte 1 the cursor jumps to the child's end before its children are laid
            // out; in both modes it finishes at that end.
            if (((FormulaCompiler)GetHost()).GetFlagByte() == 1)
            {
                SetCursor(cursor);
            }
            OnChildBegin();
            if (child.GetCategory() == NodeKind13.Inline)
            {
                LayoutInlineChildren();
            }
            else
            {
                LayoutChildren();
            }
            SetCurrent(child);
            SetContainer(parent);
            OnChildEnd();
            GetMetrics().cbah(savedFirst);
            GetMetrics().cbaj(savedSecond);
            SetCursor(cursor);
            SetLineOffset(offset);
        }
    }

    /// <inheritdoc />
    protected override ResourceBase2 Prepare(
      RepeatNode2 node,
      LineStyle4 style,
      BorderSpec border,
      int width)
    {
        // && binds tighter than ||, so this matches a horizontal style with the horizontal
        // operand's border, or a vertical style with the esvi operand's border.
        if (style == LineStyle4.Horizontal && node.operand.horizontal.goqx == border || style == LineStyle4.Vertical && node.operand.esvi.goqx == border)
        {
            // Matching repeats below 100 become spacing of width, and larger ones a new repeat
            // over a TextPlacement of that width; other nodes pass through unchanged.
            if (node.repeat < 100)
                return new LeadingSpacing(width);
            return new RepeatNode2(new TextPlacement(width, 0, BorderSpec.Auto, 0, BorderSpec.Auto));
        }

        return node;
    }

    /// <inheritdoc />
    protected override void OnSpacingBegin()
    {
        if (((FormulaCompiler)GetHost()).GetFlagByte() != 1)
            return;
        // The fixed 10 comes off here only when the flag byte is 1; in the other mode
        // RestoreCursor takes it off instead.
        SetCursor(GetCursor() - 10);
    }

    /// <inheritdoc />
    protected override void RestoreCursor(int cursor)
    {
        SetCursor(((FormulaCompiler)GetHost()).GetFlagByte() == 1 ? cursor : cursor - 10);
    }

    /// <inheritdoc />
    protected override void OnLineBegin(int offset)
    {
        if (((FormulaCompiler)GetHost()).GetFlagByte() != 1)
            return;
        SetCursor(GetCursor() + offset);
    }

    /// <inheritdoc />
    protected override bool LayoutLeaf(
      ref ResourceBase2 item,
      int index,
      StyledElement2 container,
      int position,
      float scale,
      int start,
      ref int width)
    {
        // True means ResolveMarker left a LeadingSpacing in item, so the cast holds; false means
        // item is now the container's new RangeCounter and nothing is advanced.
        if (!ResolveMarker(ref item, index, container, position, scale, start, ref width))
            return false;
        SetCursor(GetCursor() + ((LeadingSpacing)item).Indent);
        return true;
    }

    private bool ResolveMarker(ref ResourceBase2 item, int index, StyledElement2 container, int position, float scale, int start, ref int width)
    {
        FormulaCompiler compiler = (FormulaCompiler)GetHost();
        PixelFormat2 marker = (PixelFormat2)item;
        if (marker.IsHighBitDepth())
        {
            // Closers always become spacing; a mismatched closer pops nothing, and if its cakh is
            // above 4 it adds 1 to the pending count.
            if (compiler.PeekLabel() == marker.GetPaddedBitDepth())
                compiler.PopLabel();
            else if ((int)marker.cakh > 4)
                compiler.SetPendingCount(compiler.GetPendingCount() + 1);
            item = new LeadingSpacing(marker.cakg);
            return true;
        }
        compiler.PushLabel(marker.cakh);
        // An opener matching the flag byte just becomes spacing, and its label stays pushed until
        // a closer pops it.
        if (marker.GetBytesPerPixel() == compiler.GetFlagByte())
        {
            item = new LeadingSpacing(marker.cakg);
            return true;
        }
        int savedCursor = GetCursor();
        width = marker.cakg;
        // The flag byte is taken from GetFlippedFlag for the nested run and taken from it again
        // afterwards.
        compiler.SetFlagByte(compiler.GetFlippedFlag());
        RangeCounter range = new RangeCounter(compiler.GetFlagByte(), width);
        // Children are rebuilt as those before index, then the new RangeCounter in the marker's
        // place, then the reversed nested run ending in its own RangeCounter, then those after the
        // run's closer; Min keeps that tail valid when no closer was found.
        System.Collections.Generic.List<ResourceBase2> children = new System.Collections.Generic.List<ResourceBase2>(container.GetChildren().GetRange(0, index));
        children.Add(range);
        SetCursor(GetCursor() + (-start + width));
        int end;
        System.Collections.Generic.List<ResourceBase2> inner = LayoutRun(container, index + 1, new RangeCounter(compiler.GetFlippedFlag(), 0), position, scale, out end);
        children.AddRange(inner);
        int after = System.Math.Min(end + 1, container.GetChildren().Count);
        children.AddRange(container.GetChildren().GetRange(after, container.GetChildren().Count - after));
        container.SetChildren(children);
        range.SetValue(GetCursor());
        compiler.SetFlagByte(compiler.GetFlippedFlag());
        SetCursor(savedCursor);
        item = container.GetChildren()[index];
        return false;
    }

    /// <inheritdoc />
    protected override void Adjust(ResourceBase2 item, ref int cursor)
    {
        // The cursor moves by the range's bit index, the caller's cursor becomes that plus the
        // range's value, and the range's code sets the flag byte; cursor 100, bit index 5 and
        // value 40 give 105 and 145.
        if (item.GetCategory() != NodeKind13.Range)
            return;
        RangeCounter range = (RangeCounter)item;
        SetCursor(GetCursor() + range.GetBitIndex());
        cursor = GetCursor() + range.GetValue();
        ((FormulaCompiler)GetHost()).SetFlagByte(range.GetCode());
    }

    /// <inheritdoc />
    protected override void OnSkip(StyledElement2 element)
    {
        FormulaCompiler compiler = (FormulaCompiler)GetHost();
        // Pops labels down to the ColumnSpec.None entry, adding 10000 for each label above 4, then
        // pops that entry too; None, 2, 6 with 6 on top adds 10000 once.
        for (; compiler.PeekLabel() != ColumnSpec.None; compiler.PopLabel())
        {
            if ((int)compiler.PeekLabel() > 4)
                compiler.SetPendingCount(compiler.GetPendingCount() + 10000);
        }
        compiler.PopLabel();
        // A deferred element sets the flag byte to 1, the value OnItem checks for deferred
        // elements.
        if (element.GetOwner() != BaseNode.NodeState.Deferred)
            return;
        compiler.SetFlagByte(1);
    }

    /// <inheritdoc />
    internal override int GetAdvance(StyledElement2 element)
    {
        // With flag byte 1 the spacing is negated: 12 gives -12.
        int advance = ((FormulaCompiler)GetHost()).GetFlagByte() == 1 ? -element.Spacing : element.Spacing;
        return advance;
    }

    /// <inheritdoc />
    protected override void OnStep(int step)
    {
        if (((FormulaCompiler)GetHost()).GetFlagByte() != 1)
            return;
        SetCursor(GetCursor() - step);
    }
}
