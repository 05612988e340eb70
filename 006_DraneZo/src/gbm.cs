/*
 * PageLayoutBase2 builds page structure in DocumentState. ArrangeLayout resets the font size and
 * leading, may append a trailing hyperlink line, and opens a new section with the page size and
 * margins, which then becomes the current page. AddLayer makes a group the current page and
 * returns the previous one for RemoveLayer to restore. RenderBand places a band as a positioned
 * layer on the current page. Also holds a Dictionary whose indexer returns a default for missing
 * keys, and a plain tick and owner holder.
 */
using System;
using System.Collections.Generic;

internal abstract class PageLayoutBase2 : ItemMatcher
{
    private bool forceRelayout;

    protected abstract bool EvaluateCondition(LayoutRow row, SortedItems items);

    internal void ArrangeLayout(System.Drawing.SizeF pageSize, System.Drawing.RectangleF contentArea)
    {
        bool marginsChanged = this.MarginsChanged(pageSize, contentArea);
        this.DocumentState.SetFontSize(0f);
        this.DocumentState.SetLeading(0f);
        // With marginsChanged forced true, the condition below holds on every call, so each call
        // opens a new section with margins.
        marginsChanged = true;
        this.AppendTrailingLine();
        if (marginsChanged || this.DocumentState.GetDocument().GetChildCount() == 0 || this.PageSizeChanged(pageSize) || this.forceRelayout)
        {
            this.StartNewSection(pageSize, contentArea, marginsChanged);
        }
    }

    private void AppendTrailingLine()
    {
        if (this.DocumentState.GetDocument().GetChildCount() == 0 || this.DocumentState.GetPageList().GetChildCount() == 0)
        {
            return;
        }
        TextLine5 lastLine = this.DocumentState.GetLastPage() as TextLine5;
        if (lastLine == null || lastLine.GetChildCount() == 0 || !(lastLine[lastLine.GetChildCount() - 1] is HyperlinkRun))
        {
            return;
        }
        HyperlinkRun lastRun = (HyperlinkRun)lastLine[lastLine.GetChildCount() - 1];
        // A target such as ab gets the extra line; a single character, or a target already ending
        // in a carriage return, does not.
        if (lastRun.GetTarget().Length <= 1 || lastRun.GetTarget()[lastRun.GetTarget().Length - 1] == '\r')
        {
            return;
        }
        TextLine5 line = new TextLine5(new ObjectMap(), null);
        line.AddChild(new HyperlinkRun(StringDecoder2.GetString(1580706482), new ObjectMap(), default(ElementKey)));
        this.DocumentState.GetPageList().AddChild(line);
    }

    internal override bool Accept(PathNode2 element)
    {
        LayoutRow row = element as LayoutRow;
        if (element == null)
            throw new System.ArgumentException(StringDecoder2.GetString(1580669267) + this.ToString());
        bool result = true;
        SortedItems items = new SortedItems();
        // result starts true, so the return is just EvaluateCondition's answer, evaluated against
        // a fresh empty SortedItems.
        return result & this.EvaluateCondition(row, items);
    }

    private bool PageSizeChanged(System.Drawing.SizeF pageSize)
    {
        // Width and height are unboxed as float, the type StartNewSection stores; a change in
        // either dimension counts.
        float width = (float)this.DocumentState.GetPageList().GetResource()[StyleKey.Width];
        float height = (float)this.DocumentState.GetPageList().GetResource()[StyleKey.Height];
        if (!LayoutMath.NearlyEqual(width, pageSize.Width))
        {
            return true;
        }
        return !LayoutMath.NearlyEqual(height, pageSize.Height);
    }

    private bool MarginsChanged(System.Drawing.SizeF pageSize, System.Drawing.RectangleF contentArea)
    {
        if (this.DocumentState.GetDocument().GetChildCount() == 0)
        {
            return true;
        }
        if (!this.DocumentState.GetPageList().GetResource().ContainsKey(StyleKey.TopMargin))
        {
            return true;
        }
        // Only the top and left margins are compared, each with tolerance 30.0; the bottom and
        // right margins are not checked.
        bool topChanged = !LayoutMath.WithinTolerance((double)(float)this.DocumentState.GetPageList().GetResource()[StyleKey.TopMargin], (double)contentArea.Top, 30.0);
        float leftMargin = (float)this.DocumentState.GetPageList().GetResource()[StyleKey.LeftMargin];
        bool changed = topChanged | !LayoutMath.WithinTolerance((double)leftMargin, (double)contentArea.Left, 30.0);
        return changed;
    }

    private void StartNewSection(System.Drawing.SizeF pageSize, System.Drawing.RectangleF contentArea, bool withMargins)
    {
        ObjectMap style = new ObjectMap();
        style.Store(StyleKey.Width, (object)pageSize.Width);
        style.Store(StyleKey.Height, (object)pageSize.Height);
        if (withMargins)
        {
            // Margins are clamped at zero: page height 800 with content bottom 820 gives a bottom
            // margin of 0. The left margin also becomes the DocumentState spacing.
            style.Store(StyleKey.TopMargin, (object)GeometryUtils.Max(contentArea.Top, 0f));
            style.Store(StyleKey.BottomMargin, (object)GeometryUtils.Max(pageSize.Height - contentArea.Bottom, 0f));
            this.DocumentState.SetSpacing(GeometryUtils.Max(contentArea.Left, 0f));
            style.Store(StyleKey.LeftMargin, (object)this.DocumentState.GetSpacing());
            style.Store(StyleKey.RightMargin, (object)GeometryUtils.Max(pageSize.Width - contentArea.Right, 0f));
        }
        SectionBlock section = new SectionBlock(style);
        this.DocumentState.GetDocument().AddChild(section);
        // The section becomes the current page, so later AddLayer and RenderBand calls place their
        // content inside it.
        this.DocumentState.SetPage(section);
    }

    internal static void ApplyUntilStable(ElementGroup group, SortedItems items)
    {
        bool changed = false;
        // changed accumulates and is never reset, so the loop stops early only when the first pass
        // changes nothing. Otherwise it runs all GetMaxDepth passes, pruning empty groups after
        // each one.
        for (int pass = 0; pass < LayoutHelper2.GetMaxDepth(); pass++)
        {
            changed |= LayoutHelper2.ProcessNodes(group, items);
            changed |= LineSimplifier.SimplifyAll(group, items);
            changed |= LayoutHelper2.ProcessGroups(group, items);
            if (!changed)
            {
                break;
            }
            group.PruneEmptyGroups();
        }
    }

    internal void SetForceRelayout(bool value)
    {
        this.forceRelayout = value;
    }

    protected ObjectMap CreateHeaderStyle(PathNode2 element)
    {
        TextLineLayout3 layout = element as TextLineLayout3;
        float ascent = 0f;
        // Y moves up by the first atom's largest font size only when the layout engine uses an
        // ascent offset and the element is a TextLineLayout3.
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().UsesAscentOffset() && layout != null)
        {
            ScriptedAtom atom = layout.ElementAt(0, 0).GetContent() as ScriptedAtom;
            if (atom != null)
            {
                ascent = atom.GetMaxFontSize();
            }
        }
        ObjectMap style = new ObjectMap();
        style.Store(StyleKey.RelativeX, (object)element.GetBounds2().X);
        style.Store(StyleKey.RelativeY, (object)(element.GetBounds2().Y - ascent));
        style.Store(StyleKey.Height, (object)(element.GetBounds2().Height + 3f));
        float contentWidth = element.GetContentWidth();
        float width = System.Math.Max(contentWidth, element.GetBounds2().Width);
        // Padding needs a text layout and either underline mode or a single row, and is then the
        // larger of rotation * 1.5 and 15% of width. Otherwise it is 0 with underline and 1
        // without.
        float padding = layout != null && (this.DocumentState.IsUnderline() || layout.RowCount() == 1) ? System.Math.Max(element.GetRotation() * 1.5f, width * 0.15f) : (this.DocumentState.IsUnderline() ? 0f : 1f);
        // Padding is capped at 12: width 40 with rotation 2 adds 6, giving 46, while width 100
        // would add 15 but gets 12.
        style.Store(StyleKey.Width, (object)(width + System.Math.Min(padding, 12f)));
        return style;
    }

    internal SceneNode AddLayer(ContainerNode8 container)
    {
        GroupElement3 group = new GroupElement3();
        group.GetResource().Store(StyleKey.LayerId, container.GetName());
        // An angle is stored only for a nonzero weight. Each AddLayer must be paired with a
        // RemoveLayer given the returned node, or later content stays inside the group.
        if (!container.GetWeight().Equals(0f))
        {
            group.GetResource().Store(StyleKey.LayerAngle, (object)container.GetWeight());
        }
        this.DocumentState.GetPage().AddChild(group);
        SceneNode previous = this.DocumentState.GetPage();
        this.DocumentState.SetPage(group);
        return previous;
    }

    internal void RemoveLayer(SceneNode previous)
    {
        this.DocumentState.SetPage(previous);
    }

    protected void RenderBand(ShapeSequence band)
    {
        ObjectMap style = this.CreateHeaderStyle(band);
        this.DocumentState.GetPage().AddChild(new PositionedLayer(band, false, true, band.IsMarked(), style));
        // The band's bottom edge becomes the DocumentState font size, which ArrangeLayout resets
        // to 0.
        this.DocumentState.SetFontSize(band.GetBounds2().Bottom);
    }
}

/// <summary>
/// Reading a missing key returns default(TValue) instead of throwing. This indexer hides the base
/// one, so code that holds the object as a plain Dictionary still gets the throwing base indexer.
/// </summary>
internal sealed class DefaultValueDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
{
    [System.Runtime.CompilerServices.IndexerName("ValueOrDefault")]
    public TValue this[TKey key]
    {
        get
        {
            TValue value = default;
            this.TryGetValue(key, out value);
            return value;
        }
        set
        {
            base[key] = value;
        }
    }
}

internal sealed class StateHolder
{
    private long ticks;
    private DocumentInfo2 owner;

    public long GetTicks()
    {
        return this.ticks;
    }

    public void SetTicks(long value)
    {
        this.ticks = value;
    }

    public DocumentInfo2 GetOwner()
    {
        return this.owner;
    }

    public void SetOwner(DocumentInfo2 value)
    {
        this.owner = value;
    }
}
