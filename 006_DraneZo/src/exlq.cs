/*
 * ChainedEnumerator walks a sequence of sources, skipping nulls. It yields every item from one
 * source's enumerator before opening the next, and disposes each inner enumerator when it is
 * replaced or when the chain is disposed. MeasuredBoxLayout sizes a box converted to an inline
 * block from its style or, for input and text-area elements, from their Size or Cols. It lays the
 * box out in RenderPrimitive, and drawing, baseline and range queries then read that laid-out box.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumerates the items of several sources, one source after another.
/// </summary>
internal sealed class ChainedEnumerator : ScopedIterator<RenderableBase2>
{
    /// <summary>
    /// This is null until the first source is opened, and GetCurrent returns null meanwhile. After
    /// the last source runs out, it still holds that exhausted enumerator until Dispose.
    /// </summary>
    private IEnumerator<RenderableBase2> current;
    private readonly IEnumerator<EnumerableSourceBase> sources;
    private readonly IPrintSession session;

    public ChainedEnumerator(DisposableBase2 owner, DomDocument document, IEnumerable<EnumerableSourceBase> sources, IPrintSession session) : base(owner, document, session)
    {
        this.session = session;
        this.sources = sources.GetEnumerator();
    }

    public sealed override RenderableBase2 GetCurrent()
    {
        if (this.current == null)
        {
            return null;
        }

        return this.current.Current;
    }

    public override void Dispose()
    {
        if (this.current != null)
        {
            this.current.Dispose();
        }

        this.sources.Dispose();
        base.Dispose();
    }

    protected override bool TryAdvance()
    {
        if (this.current == null || !this.current.MoveNext())
        {
            while (this.sources.MoveNext())
            {
                if (this.sources.Current != null)
                {
                    if (this.current != null)
                    {
                        this.current.Dispose();
                    }
                    this.current = this.sources.Current.EnumerateItems(this.session).GetEnumerator();
                    // The recursive call reads the new enumerator's first item; an empty source
                    // falls back into the loop. For sources [A with 2 items, null, B empty, C with
                    // 1 item], the results are A1, A2, C1, then false. The null is skipped, and B
                    // is opened and later disposed.
                    return this.TryAdvance();
                }
            }

            return false;
        }

        return true;
    }
}

internal sealed class MeasuredBoxLayout : FilterPrimitive
{
    protected readonly IPropertySet baseBox;
    private IPropertySet layoutBox;

    public MeasuredBoxLayout(HtmlInputElement element, IPropertySet box, ParserState5 state)
    {
        // baseBox is the inline-block copy used for measuring. layoutBox starts as its
        // post-processed form and is replaced by RenderPrimitive.
        this.baseBox = ElementFactory10.ConvertToKind(NodeKind8.InlineBlock, box, box.Extent(), state);
        this.layoutBox = HtmlConverter.ApplyPostProcessing(this.baseBox, state);
        TextRunBuilder textRunBuilder = new TextRunBuilder();
        textRunBuilder.Visit(this.layoutBox);
    }

    public override float GetBoundsX(TextLayoutEngine3 engine, IPropertySet box, bool flag)
    {
        CssValue minWidth = box.Style().GetValue();
        float num = minWidth.IsPercent() ? (float)box.Style().GetValue() : LayoutCalculator.MeasureMinWidth(engine, this.baseBox, flag);
        minWidth = box.Style().GetValue();
        if (minWidth.IsLength() && engine.GetLineState() != null)
        {
            minWidth = engine.GetLineState().GetValue();
            // The element's column count applies only when the style value is a length and the
            // line state's value is inherit. Elements other than input or text area give 0
            // columns. The scaled column width replaces num only when it is larger.
            if (minWidth.IsInherit())
            {
                int cols = 0;
                if (box.Style().GetElement() is HtmlInputElement)
                {
                    cols = ((HtmlInputElement)box.Style().GetElement()).Size;
                }
                else if (box.Style().GetElement() is TextAreaElement)
                {
                    cols = ((TextAreaElement)box.Style().GetElement()).Cols;
                }

                num = Math.Max(num, (float)(ContentMeasurer2.MeasureWidth(box, cols) * box.Style().GetValue()));
            }
        }

        return num;
    }

    public override float GetBoundsY(TextLayoutEngine3 engine, IPropertySet box, bool flag)
    {
        CssValue minHeight = box.Style().GetValue();
        float height = minHeight.IsPercent() ? (float)box.Style().GetValue() : LayoutCalculator.MeasureMaxWidth(engine, this.baseBox, flag);
        return LayoutCalculator.ResolveSize(box, flag, (CssValue)height);
    }

    public override void RenderPrimitive(TextLayoutEngine3 engine, IPropertySet box, TreeNode7 node, float width, IPropertySet container, bool flag, System.Collections.Generic.List<SpriteDecorator> first, System.Collections.Generic.List<SpriteDecorator> second, System.Collections.Generic.List<SpriteDecorator> third)
    {
        this.baseBox.Vertical((CssValue)0);
        this.baseBox.Style().SetValue(box.Front());
        // The width bound is infinite. The first item of the result becomes layoutBox, so
        // DrawWithOptions, MeasureValue and ResolveRange all read the box from the latest
        // RenderPrimitive.
        this.layoutBox = FlowLayout2.LayoutWithBreak(engine, this.baseBox, (CssValue)0, float.PositiveInfinity, node, container, flag, first, second, third).Item1;
    }

    public override void DrawWithOptions(PageRenderer4 renderer, IPrintSession session, float x, float y, RenderOptions9 options, bool flag, TextLayoutEngine3 graph)
    {
        LayoutBuilder.LayoutNode node = LayoutBuilder.LayoutNode.CreateNode(this.layoutBox, 1, null);
        renderer.DrawNode(node, flag, graph);
    }

    public override float MeasureValue(IPropertySet box, float value)
    {
        var baseline = this.layoutBox.GetBaseline();
        // A missing baseline, or one of exactly zero, counts as having none and falls back to the
        // box-edge formula below.
        if (baseline.HasValue && baseline.Value != 0f)
        {
            float borderShift = 0f;
            // The shift is half the Host difference between box and layoutBox: 30 and 20 give 5.
            // It is applied to layoutBox itself, so each call that takes this branch moves the box
            // again.
            if (box.Host() > this.layoutBox.Velocity2())
            {
                borderShift = (float)(box.Host() - this.layoutBox.Host()) / 2;
                this.layoutBox.Translate(0, borderShift);
            }

            return borderShift + (float)box.Skew() + (float)box.Mass() + (float)box.Ratio() + this.layoutBox.GetBaseline().Value;
        }

        // Without a baseline, the offset comes from box alone: Velocity2 less Depth, Origin and
        // Step.
        return (float)box.Velocity2() - (float)box.Depth() - (float)box.Origin() - (float)box.Step();
    }

    public override Tuple<float?, float?> ResolveRange(float value)
    {
        // The value argument is not read; both ends of the pair come from layoutBox.
        return new Tuple<float?, float?>((float)this.layoutBox.Weight(), (float)this.layoutBox.Velocity2());
    }
}
