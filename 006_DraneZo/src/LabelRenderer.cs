using System.Drawing;

/// <summary>
/// Draws a barcode-style band into a target group. Alternating bar and gap widths come from the
/// samples and are scaled by a clamped module width. A caption label is centred under the bars.
/// DrawLabelBand builds a translated group, draws the bars in a unit-height path scaled to the bar
/// height, then sizes and places the caption from the space left over.
/// </summary>
internal sealed class LabelRenderer
{
    private ColorValue6 barColor;

    public LabelRenderer()
    {
        barColor = ColorValue6.goyz;
    }

    internal void DrawLabelBand(GroupElement2 target, PointF origin, SizeF size, NamedRecord2 style, SampleBuffer samples, ValueParser.CaptionPosition captionPosition)
    {
        GroupElement2 group = new GroupElement2();
        // Translates the new group to origin, so the bars and caption below are laid out from (0,
        // 0).
        group.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, 1f, origin.X, origin.Y));
        float num = (float)style.ejtf(StringTable5.Lookup(-844994412)).fpeg();
        // A zero style value is skipped; any other value is negated and passed to ceyg on the
        // object the group returns.
        if (!num.Equals(0f))
        {
            group.__n62113db0f464700548065f01().ceyg(0f - num);
        }

        target.Append(group);
        PathElement path = new PathElement();
        group.Append(path);
        float moduleWidth = ComputeModuleWidth(size.Width, samples.GetCount(), samples.GetSamples().Length, samples.GetLastValue());
        float num2 = 0.64f;
        float height;
        ColorValue6 captionBackground;
        // BelowEmbedded keeps bars at full height and puts a background behind the caption. Other
        // positions stop bars at 64% of the height and leave the caption without a background.
        if (captionPosition == ValueParser.CaptionPosition.BelowEmbedded)
        {
            height = 1f;
            captionBackground = ColorValue6.gpdy;
        }
        else
        {
            height = num2;
            captionBackground = null;
        }

        float num3 = DrawBars(path, samples, moduleWidth, size.Height * height, 0f, 0f);
        // The bottom 36% of the height sizes the caption: with height 100, font size is 24.12 and
        // the caption baseline band starts at 100 − 11.88 = 88.12.
        float num4 = size.Height * (1f - num2);
        float num5 = num4 * 0.67f;
        float num6 = num4 * 0.33f;
        FontStyle s = FontStyle.Regular;
        string name = ((aate)style.geyb(StringTable5.Lookup(-844748956))).gvwh();
        // Trims only the first character of the looked-up string from both ends of the label.
        string text = samples.GetLabel().Trim(StringTable5.Lookup(-844755688)[0]);
        StyledFont font = FontResolver4.ResolveFont(style.cfpv().eydd(), name, num5, s, text);
        DrawCaption(group, text, font, 0f, size.Height - num6, num3, num6, captionBackground);
    }

    /// <summary>
    /// Draws the samples as alternating bars and gaps, starting with a bar, and returns the total
    /// width. Samples [2, 1, 3] at module 1.5 give a bar over 0–3, a gap over 3–4.5, a bar over
    /// 4.5–9, and a return value of 9.
    /// </summary>
    private float DrawBars(PathElement path, SampleBuffer samples, float moduleWidth, float height, float x, float y)
    {
        // The y scale by height lets each rectangle use height 1 and still fill the requested bar
        // height.
        path.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, height, x, y));
        path.__nd8bd08f7696c346549c81b1e(new ContextBinding(barColor));
        double num = 0.0;
        bool flag = true;
        double[] array = samples.GetSamples();
        foreach (double num2 in array)
        {
            double num3 = num2 * (double)moduleWidth;
            if (flag)
            {
                PathBuilder7 bar = new PathBuilder7();
                path.Append(bar);
                bar.ggqh(new RectangleF((float)num, 0f, (float)num3, 1f));
                bar.ggqa(true);
            }

            flag = !flag;
            num += num3;
        }

        return (float)num;
    }

    /// <summary>
    /// Divides width by a module count, then clamps between about 0.5414 and 3.5433. With count 10,
    /// 100 samples and lastValue 1, the count is max(120, 101) × 1.0 = 120, so a width of 200 gives
    /// about 1.667.
    /// </summary>
    private float ComputeModuleWidth(float width, int count, int sampleCount, double lastValue)
    {
        double num = 2.83465;
        double num2 = 0.191 * num;
        double num3 = 1.25 * num;
        double num4 = System.Math.Max(((count > 0) ? (count + 2) : 2) * 10, sampleCount + 1) * (0.7 + 0.3 * lastValue);
        return (float)System.Math.Min(System.Math.Max((double)width / num4, num2), num3);
    }

    private void DrawCaption(GroupElement2 group, string text, StyledFont font, float x, float y, float width, float padding, ColorValue6 background)
    {
        float size = FontFace.gvuq(font, text, 0f);
        // Centres the text horizontally over the total bar width that DrawBars returned.
        float left = x + width / 2f - size / 2f;
        float num = FontFace.gvus(font);
        PointF location = new PointF(left, y - num);
        TextElement textElement = new TextElement(font, barColor, barColor, location, text, new SizeF(size, font.Size()), 0f);
        if (background != null)
        {
            RectangleF rectangleF = textElement.__nd3f96eb039d48d283482cd0e();
            // Extends the background rectangle downward by padding below the text bounds, and adds
            // it before the text so the text stays on top.
            PathElement backgroundPath = PathElement.buln(new RectangleF(rectangleF.Left, rectangleF.Top, rectangleF.Width, rectangleF.Height + padding));
            backgroundPath.__nd8bd08f7696c346549c81b1e(new ContextBinding(background));
            group.Append(backgroundPath);
        }

        group.Append(textElement);
    }
}
