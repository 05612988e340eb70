/*
 * Lays out a control box by measuring its content, building a Breakpoint from that size, laying
 * out its child nodes and building the presentation objects that hold it. The initialisation
 * method reads enabled state, counts, spacing and brushes from Owner, and all later methods rely
 * on them. GetLeadingOffset sets contentHeight and contentWidth, which ResolveDescriptor and Merge
 * read, so it has to run first or both stay zero. ResolveDescriptor stores its result in aipe,
 * which Merge may read afterwards. Merge builds the presentation tree once and returns the cached
 * aux presentation on later calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
internal sealed class ControlBoxLayout : LayoutBox4
{
    private ChildGroup group;

    private StyleSpec spacing;

    private ResourceBrushes brushes;

    /// <summary>
    /// Set by GetLeadingOffset and read by ResolveDescriptor and Merge.
    /// </summary>
    private int contentHeight;

    private int contentWidth;

    /// <summary>
    /// Set only on the disabled path of ResolveDescriptor; Merge uses it to shift the presentation
    /// down.
    /// </summary>
    private int verticalOffset;

    /// <summary>
    /// Created on first use by GetGlyphMetrics and reused after that.
    /// </summary>
    private GlyphMetrics glyphMetrics;

    private ElementState5 state;

    private bool enabled;

    private int primaryCount;

    private int secondaryCount;
    public override void __n700a670e724e2ecba4553b61()
    {
        base.__n700a670e724e2ecba4553b61();
        // The cast throws InvalidCastException if Owner is not an ElementState5.
        state = (ElementState5)Owner;
        enabled = state.IsEnabled();
        primaryCount = state.GetPrimaryCount();
        secondaryCount = state.GetSecondaryCount();
        spacing = GetSpacing();
        brushes = GetFloatInfo();
    }

    protected override Breakpoint ResolveDescriptor(RenderOptions6 a)
    {
        // Running total of the vertical extent: spacing and brush slots, then contentHeight.
        int num = 0;
        // Spacing and brush slots count only when the box has no content or is enabled.
        if (GetHasNoContent() || enabled)
        {
            if (spacing != null)
            {
                num += spacing.TotalKindsZeroOne(inEnd: false, this);
            }
            if (brushes != null)
            {
                num += ((ITimingValues)brushes.normalBrush).GetSlot() + ((ITimingValues)brushes.hoverBrush).GetSlot();
            }
        }
        if (enabled)
        {
            num += contentHeight;
            StartIndex = num;
        }
        else
        {
            // Integer division: a contentHeight of 30 and a previous size of 21 give (30 - 21) / 2
            // = 4.
            verticalOffset = (contentHeight - GetPreviousSize()) / 2;
            if (Flagged && verticalOffset > 0)
            {
                // The start moves only for a flagged box with a positive offset, so content
                // smaller than the line never moves it up.
                StartIndex += verticalOffset;
            }
            num += contentHeight;
            if (!GetHasNoContent() && !Flagged)
            {
                StartIndex += contentHeight;
            }
        }
        // Kept in aipe because Merge reads it again through etcf.
        aipe = new Breakpoint(StartIndex, StartIndex - num, num, num, GetLineHeight(), GetFontSize(), GetPaddingLength(), GetBorderWidth(), a.GetBreakpoint(), 0, 0);
        switch ((PropertyId)GetFontSize())
        {
            // For this font-size kind, half the total is passed on, so a num of 40 gives 20.
            case PropertyId.FO_EDIT_BOX:
                aipe.etbh(num / 2);
                break;
            case PropertyId.FO_EXTERNAL_GRAPHIC:
                if (spacing != null)
                {
                    aipe.etbh(spacing.CountKindZero(inEnd: false));
                }
                break;
        }
        return aipe;
    }

    internal override void SetValue(int a)
    {
        if (enabled || Flagged)
        {
            base.SetValue(a);
        }
        else
        {
            // Centres the glyph box in the line slot and returns its baseline. A slot of 20,
            // ascent 12 and leading 2 give (20 - 12 + 2) / 2 + 12 = 17.
            base.SetValue((((ITimingValues)state.GetLineHeight().crhp(this).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(this) - GetGlyphMetrics().GetAscent() + GetGlyphMetrics().GetLeading()) / 2 + GetGlyphMetrics().GetAscent());
        }
    }

    protected override int GetLeadingOffset(RenderOptions6 a)
    {
        if (GetHasNoContent())
        {
            // With no content, the height is the line count times the line slot, so 3 lines of 16
            // give 48.
            contentHeight = primaryCount * ((ITimingValues)state.GetLineHeight().crhp(this).__na0ba9654c4432c8d4b8ad9cf()).GetSlot(this);
        }
        else
        {
            contentHeight = GetHeight();
            // When the size kind is 220, spacing is taken out of the measured height and the
            // result is clamped at zero.
            if (GetTempSize() == 220)
            {
                contentHeight -= spacing.TotalKindsZeroOne(inEnd: false, this);
                if (contentHeight < 0)
                {
                    contentHeight = 0;
                }
            }
        }
        // && binds tighter than ||, so a floating box always takes this branch, and a non-floating
        // one takes it only for a WeightedValue width at depth 0.
        if (GetIsFloating() || widthSource.crhp(this) is WeightedValue && a.GetDepth() == 0)
        {
            // Multiplies before dividing so less is lost to truncation: a count of 10 and a
            // measured width of 106 give 1060 / 53 = 20.
            contentWidth = secondaryCount * GetGlyphMetrics().MeasureText(StringDecoder2.GetString(1580286692)) / 53;
        }
        else
        {
            contentWidth = __nf78588290f0cefe958850afb();
            if (GetTempSize() == 220)
            {
                contentWidth -= spacing.TotalKindsTwoThree(inEnd: false, this);
                if (contentWidth < 0)
                {
                    contentWidth = 0;
                }
            }
        }
        return contentWidth;
    }

    private GlyphMetrics GetGlyphMetrics()
    {
        if (glyphMetrics == null)
        {
            FontRegistry3 registry = state.__n9b823cb2a60f4f427c8a53f5().__n8be2c5c3938c756d4decd1d3();
            CellFormatKey formatKey = state.GetRootNode();
            SymbolInfo[] symbols = formatKey.BuildStyleProperties(registry);
            // Uses only the first symbol; an empty array would throw here.
            glyphMetrics = registry.GetInstance(symbols[0], ((ITimingValues)formatKey.gegu).GetSlot(this), formatKey.GetSpanCount());
        }
        return glyphMetrics;
    }

    /// <summary>
    /// Works in two passes: it collects the cursor's nodes, then lays them out through a fresh
    /// cursor.
    /// </summary>
    public override void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> a, RenderOptions6 b)
    {
        NodeBase6 current;
        NodeBase6 node;
        ILayoutNode2 lastParent = null;
        NodeBase6 lastNode = null;
        BoundScope scope = null;
        List<NodeBase6> nodes = new List<NodeBase6>();
        while (a.MoveNext())
        {
            current = a.Next();
            node = current;
            if (current is NestedNode)
            {
                // A NestedNode is replaced by the node after it.
                node = current.GetNext();
            }
            if (current is BoundScope)
            {
                // At most one BoundScope may appear; a second one throws.
                if (scope != null)
                {
                    throw new Exception(StringDecoder2.GetString(1579533993));
                }
                scope = (BoundScope)current;
            }
            else if (node != null && !(node is SegmentMerger2.FallbackNode))
            {
                nodes.Add(node);
                lastParent = node.GetParent();
                lastNode = node;
            }
        }
        SyncState();
        ApplyFlags(before: true, after: true, lastNode == null || IsCurrentPosition(lastNode));
        ILayoutNode2 lastLayout = null;
        if (scope == null)
        {
            // Each child layout reads from this shared cursor, so one child may consume several
            // nodes before the loop asks for the next layout.
            DeferredValue<NodeBase6> cursor = new DeferredValue<NodeBase6>(new ListCursor3<NodeBase6>(nodes));
            ILayoutNode2 layout;
            while ((layout = cursor.GetValue()) != null)
            {
                // Flag 128 is kept only for the child layout that is the parent of the last
                // collected node.
                b.SetFlag(128, b.IsUnderlined() && layout == lastParent);
                layout.__n9cafc85f3995a260e5d88d6d(cursor, b);
                // Each child's end filter becomes the next child's start filter.
                b.SetStartFilter(b.GetEndFilter());
                b.SetFlag(256, true);
                lastLayout = layout;
            }
            if (GetPresentation() != null)
            {
                GetPresentation().SetParent(GetAuxPresentation());
                GetParent().Apply(group);
            }
        }
        else
        {
            ((PageLayoutBase3)scope.GetBinding()).Flush();
        }
        ApplyFlags(before: false, after: true, lastNode == null || IsCurrentPosition(lastNode));
        // Flag 128 stays set only if no child layout ran.
        b.SetFlag(128, b.IsUnderlined() && lastLayout == null);
    }

    public override LayoutBox7 Merge(LayoutBox7 a)
    {
        // A null aux presentation means the merge has not happened yet; it is created further
        // down, so later calls skip straight to the return.
        if (GetAuxPresentation() == null)
        {
            SetPresentation(new LayoutBlock3(a));
            group = new ChildGroup();
            group.OnAttached(GetPresentation());
            group.SetLevel(0);
            CacheWriter.fhtu(group, Owner.__n4f2bc02c655fedff825c84d9());
            CacheWriter.fhtv(group, Owner.GetRecordName());
            CacheWriter.fhtr(group, GetGlyphMetrics());
            // Outer width is contentWidth plus horizontal spacing plus two brush slots.
            group.SetWidth(contentWidth + spacing.TotalKindsTwoThree(inEnd: false, this) + ((ITimingValues)brushes.pressedBrush).GetSlot() + ((ITimingValues)brushes.fpri).GetSlot());
            CacheWriter.fhtz(group, 207);
            CacheWriter.fhub(group, contentWidth + spacing.SizedKindTwo(inEnd: false, this) + spacing.SizedKindThree(inEnd: false, this));
            // Adds vertical spacing in the cases where GetLeadingOffset did not leave
            // contentHeight as the raw GetHeight value.
            if (GetTempSize() == 220 || GetHasNoContent())
            {
                CacheWriter.fhuc(group, contentHeight + spacing.SizedKindOne(inEnd: false, this) + spacing.SizedKindZero(inEnd: false, this));
            }
            else
            {
                CacheWriter.fhuc(group, contentHeight);
            }
            int key = 0;
            // Reads aipe, so ResolveDescriptor must have run before this point whenever the line
            // height exists and its count is not 14.
            if (GetLineHeight() != null && GetLineHeight().GetCount() != 14)
            {
                key = aipe.etcf();
            }
            group.SetProperty(TypeRegistry5.Slot23, spacing.CountKindTwo(inEnd: false) + ((ITimingValues)brushes.pressedBrush).GetSlot(this));
            group.SetProperty(TypeRegistry5.Slot29, spacing.CountKindZero(inEnd: false) + ((ITimingValues)brushes.normalBrush).GetSlot(this) + key);
            GetPresentation().SetProperty(TypeRegistry5.Slot32, true);
            CacheWriter.fhtu(GetPresentation(), Owner.__n4f2bc02c655fedff825c84d9());
            CacheWriter.fhtv(GetPresentation(), Owner.GetRecordName());
            CacheWriter.fhti(GetPresentation(), spacing, saveHypLink: false, inStart: false, inEnd: false, inside: false, this);
            GetPresentation().SetWidth(contentWidth + spacing.TotalKindsTwoThree(inEnd: false, this) + ((ITimingValues)brushes.pressedBrush).GetSlot() + ((ITimingValues)brushes.fpri).GetSlot());
            GetPresentation().SetIsVisible(IsCenteredKind());
            GetPresentation().SetBounds(new RectangleF(0f, 0f, __nf78588290f0cefe958850afb(), GetHeight()));
            // The presentation is shifted by verticalOffset only when there is content and the
            // previous size is smaller than it.
            if (!GetHasNoContent() && GetPreviousSize() < contentHeight)
            {
                GetPresentation().SetLevel(verticalOffset);
            }
            SetAuxPresentation(new ElementWrapper3());
            // The aux wrapper is indented by the spacing, then merged into the parent and given
            // the command list.
            GetAuxPresentation().SetLevel(spacing.SizedKindZero(inEnd: false, this));
            GetAuxPresentation().SetProperty(TypeRegistry5.Slot31, true);
            CacheWriter.fhtu(GetAuxPresentation(), Owner.__n4f2bc02c655fedff825c84d9());
            CacheWriter.fhtv(GetAuxPresentation(), Owner.GetRecordName());
            GetParent().Merge(GetAuxPresentation());
            SetCommandList(new ItemLayout());
            GetAuxPresentation().OnAttached(GetCommandList());
            SetPayload(group);
        }
        return GetAuxPresentation();
    }
}
