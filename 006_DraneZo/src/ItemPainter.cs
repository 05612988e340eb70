/*
 * Measures and paints one element. MeasureSize computes the leading and trailing sizes once, from
 * the element's layout or, failing that, from a NamedEntity. It caches them until ResetMeasure is
 * called. ComputeSize combines them with fixed dimensions, ruleset padding and a text-size
 * allowance. Paint builds a group holding fill, border and label, then either hands drawing to the
 * layout or adds the entity's content, draws the group and overlays any embedded image from the
 * owner.
 */
using System.Drawing;

internal sealed class ItemPainter
{
    private BaseElement2 element;

    /// <summary>
    /// After the first MeasureSize, later calls reuse the cached leading and trailing sizes but
    /// still rerun ComputeSize, so style values are read fresh each time.
    /// </summary>
    private bool measured;

    private SizeF leadingSize = SizeF.Empty;

    private SizeF trailingSize = SizeF.Empty;

    private SizeF entitySize = SizeF.Empty;

    internal ItemPainter(BaseElement2 element)
    {
        this.element = element;
    }

    public void ResetMeasure()
    {
        measured = false;
    }

    private SizeF ComputeSize()
    {
        IStyleMetrics metrics = element as IStyleMetrics;
        float num = 0f;
        float num2 = 0f;
        // Sizes are summed for width only when GetLeft() is 0; a nonzero GetLeft() is used as the
        // width outright. Height follows the same rule with GetBottom().
        if (metrics.GetLeft() == 0f)
        {
            if (!leadingSize.IsEmpty)
            {
                num += leadingSize.Width;
            }

            if (!trailingSize.IsEmpty)
            {
                num += trailingSize.Width;
            }
        }

        if (metrics.GetBottom() == 0f)
        {
            if (!leadingSize.IsEmpty)
            {
                num2 += leadingSize.Height;
            }

            if (!trailingSize.IsEmpty)
            {
                num2 += trailingSize.Height;
            }
        }

        if (element.geyb(RuleSet.GetDisplayName()) is RuleSet ruleSet)
        {
            EntryCollection3 entries = ruleSet.cfpw(StringTable5.Lookup(-843619340));
            // Padding applies only when exactly one matching entry exists and it is neither Hidden
            // nor Inactive. It counts twice, once per side: an edax() of 3 adds 6 to the height.
            if (entries.GetItems().Count == 1)
            {
                pvy entry = entries.GetItems()[0] as pvy;
                if (entry.edav() != ValueParser.VisibilityState.Hidden && entry.edav() != ValueParser.VisibilityState.Inactive)
                {
                    num2 += entry.edax() * 2f;
                }
            }

            if (element.geyb(PropertyAccessor2.LookupName()) is PropertyAccessor2 accessor)
            {
                aate sizeEntry = accessor.geyb(aate.gvwd()) as aate;
                // The accessor's own size entry wins; the element's entry is the fallback.
                sizeEntry = sizeEntry ?? (element.geyb(aate.gvwd()) as aate);
                if (sizeEntry != null)
                {
                    // Adds 20% of the entry's gvwe() value to the height.
                    num2 += 0.2f * sizeEntry.gvwe();
                }
            }
        }

        // When measuring, width is the larger of GetRotation() and the summed widths. For example,
        // a GetRotation() of 40 with a 30 leading and a 20 trailing width gives 50.
        return new SizeF((metrics.GetLeft() == 0f) ? System.Math.Max(metrics.GetRotation(), num) : metrics.GetLeft(), (metrics.GetBottom() == 0f) ? System.Math.Max(metrics.GetScaleX(), num2) : metrics.GetBottom());
    }

    public SizeF MeasureSize()
    {
        if (measured)
        {
            return ComputeSize();
        }

        measured = true;
        ham layout = element.geyd();
        if (layout != null)
        {
            // The leading call yields metrics that the trailing call needs, so the two calls must
            // run in this order.
            leadingSize = layout.__n6e3f0d1478ccdc66a9ad7f89(element, out var metrics);
            trailingSize = layout.__n04ea10a46666e0ee11433a19(element, metrics);
        }
        else if (element is NamedEntity entity)
        {
            leadingSize = entitySize = entity.dzql(element);
        }

        return ComputeSize();
    }

    internal void Paint(Canvas2 canvas, PointF location, SizeF size)
    {
        GroupElement2 group = new GroupElement2();
        group.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2());
        float num = (float)element.FindItem(StringTable5.Lookup(-844994412)).fpeg();
        // An Invisible state, or a uro layout, skips fill, border and label. The layout branch
        // below still runs either way.
        bool flag = (ValueParser.VisibilityState)element.FindItem(StringTable5.Lookup(-844307213)).fpeg() != ValueParser.VisibilityState.Invisible;
        ham layout = element.geyd();
        if (flag && !(layout is uro))
        {
            PaintFill(element.geyb(qkv.egol()) as qkv, group, location, size, num, false);
            PaintBorder(group, location, size, num);
            PaintLabel(group, location, size, num);
        }

        if (layout != null)
        {
            // With a layout, Paint returns here, before canvas.flix and before the embedded image
            // is drawn.
            PaintLayout(group, layout, canvas, location, size, num, flag);
            return;
        }

        if (element is NamedEntity entity)
        {
            group.__n0e5adb02bc38ca699b6bf8d1(entity.dzqn(new RectangleF(location, size), num));
        }

        canvas.flix(group);
        if (element.geyb(ify.ccwz()) is ify owner)
        {
            (owner.cfpr().FindByAlias(EmbeddedImage.GetTypeName()) as EmbeddedImage)?.DrawImage(canvas, location, size);
        }
    }

    private void PaintLayout(GroupElement2 group, ham layout, Canvas2 canvas, PointF location, SizeF size, float opacity, bool visible)
    {
        // The layout splits the area into rectangles: entry 0 goes to the header builder, and
        // entry 1 goes to the body, the inner fill and the layout's final call.
        RectangleF[] array = layout.__n7b588fdae4b9c507352cdde3(new RectangleF(location, size), leadingSize);
        if (visible)
        {
            PaintFill(layout.geyb(qkv.egol()) as qkv, group, array[1].Location, array[1].Size, opacity, true);
        }

        GroupElement2 header = layout.__n2d4e4ca99c25b6b66a71393a(array[0], opacity);
        if (header != null)
        {
            group.__n0e5adb02bc38ca699b6bf8d1(header);
        }

        GroupElement2 body = layout.__n37c114e03d1e32493b2f676a(array[1], opacity);
        if (body != null)
        {
            body.__nc363e933b88a7a69dd0ba03f(group.__n62113db0f464700548065f01());
        }

        layout.__n7c52dc93f991cfd8913b1656(group, body, canvas, array[1].Location, array[1].Size);
    }

    private void PaintBorder(GroupElement2 group, PointF location, SizeF size, float opacity)
    {
        BorderPainter borderPainter = element.geyb(BorderPainter.GetBorderName()) as BorderPainter;
        // Looks on the element first, then in the owner's alias collection.
        if (borderPainter == null && element.geyb(ify.ccwz()) is ify owner)
        {
            borderPainter = owner.cfpr().FindByAlias(BorderPainter.GetBorderName()) as BorderPainter;
        }

        borderPainter?.Draw(group, location, size, opacity, ResizeFlags.Both, false);
    }

    private void PaintLabel(GroupElement2 group, PointF location, SizeF size, float opacity)
    {
        LabelElement2 label = element.geyb(LabelElement2.GetLabel()) as LabelElement2;
        if (label == null && element.geyb(ify.ccwz()) is ify owner)
        {
            label = owner.cfpr().FindByAlias(LabelElement2.GetLabel()) as LabelElement2;
        }

        label?.DrawLabel(group, location, size, opacity);
    }

    private void PaintFill(qkv fill, GroupElement2 group, PointF location, SizeF size, float opacity, bool inner)
    {
        // A null fill draws nothing. inner is true only for the layout body fill.
        fill?.egom(group, location, size, opacity, ResizeFlags.Both, inner);
    }
}
