/// <summary>
/// Holds the position, size, font and text colour of one chart element and turns its stored ratios
/// into a pixel layout rectangle. Most behaviour branches on the element kind given at
/// construction. Plot areas clamp their offsets so that offset plus gap stays within the full
/// extent, and they report negative gaps as zero. Titles, labels and the legend get a quarter-size
/// default unless they are manually laid out or expanded. UpdateLayout copies bounds into
/// layoutRect, shifts it by the offsets and keeps it 5 pixels inside the owner; GetNormalizedBounds
/// runs that layout and divides by the owner size less margins.
/// </summary>
internal sealed class DiagramElement : ChartElement2 {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool expanded;

    /// <summary>
    /// The font is left null here and is created on the first call to Font or GetBaseFont. The text
    /// colour starts as black.
    /// </summary>
    internal DiagramElement(ChartContext2 context, object parent, ElementKind2 elementKind) : base(context, parent) {
        geometry = new AreaDefaults(context);
        renderer = new ElementRenderer((ChartElement)context);
        textColor = System.Drawing.Color.Black;
        kind = elementKind;
    }

    internal ChartContext2 GetContainer() {
        return (ChartContext2)owner;
    }

    internal AreaDefaults GetGeometry() {
        return (AreaDefaults)geometry;
    }

    internal ElementRenderer GetRenderer() {
        return (ElementRenderer)renderer;
    }

    /// <summary>
    /// The Default kind gets a fixed 10-point regular font and black text. Every other kind takes
    /// its font and text colour from the owner, so it must be called only once the owner has its
    /// own font.
    /// </summary>
    private void InitializeFont() {
        if (kind == ElementKind2.Default) {
            font = DrawingUtils.CreateFontSafe(StringTable.GetString(-301358822), 10f, System.Drawing.FontStyle.Regular);
            SetTextColor(System.Drawing.Color.Black);
        } else {
            font = DrawingUtils.CloneFont(owner.GetFont());
            SetTextColor(owner.GetTextColor());
        }
    }

    /// <summary>
    /// The first call only initialises the font and returns it unscaled, even in thumbnail or
    /// preview mode. Later calls in those modes return a new font at 70% size, for example 10pt to
    /// 7pt, and leave the stored font unchanged.
    /// </summary>
    public override System.Drawing.Font Font() {
        if (font == null) {
            InitializeFont();
        } else if (GetRenderOptions().IsThumbnail() || GetRenderOptions().IsPreview()) {
            return new System.Drawing.Font(font.FontFamily, 0.7f * font.Size, font.Style);
        }
        return font;
    }

    public override void SetFont(System.Drawing.Font value) {
        font = value;
    }

    /// <summary>
    /// Unlike Font, this never applies the thumbnail or preview scaling.
    /// </summary>
    internal override System.Drawing.Font GetBaseFont() {
        if (font == null) {
            InitializeFont();
        }
        return font;
    }

    public override System.Drawing.Color TextColor() {
        return textColor;
    }

    public override void SetTextColor(System.Drawing.Color value) {
        textColor = value;
    }

    private bool IsPlotArea() {
        return kind == ElementKind2.PlotArea || kind == ElementKind2.InnerPlotArea;
    }

    /// <summary>
    /// For a plot area that may not overflow, an offset whose ratio plus gap passes 1 is pulled
    /// back so the element ends at the edge. This is the integer counterpart of XRatio's 1 minus
    /// gap; for example, xRatio 0.8 with gap 0.3 yields 4000 minus the scaled 0.3.
    /// </summary>
    public override int XOffset() {
        if (IsPlotArea()) {
            if (!AllowsOverflow() && xRatio + HorizontalGapRatio() > 1d) {
                return 4000 - ScaleValue(HorizontalGapRatio());
            }
            return ScaleValue(xRatio);
        }
        return ScaleValue(xRatio);
    }

    /// <summary>
    /// The offset is stored back as a ratio through ScaleValue. Clearing skipSize lets the next
    /// UpdateLayout apply the preferred size to an inner plot area.
    /// </summary>
    public override void SetXOffset(int value) {
        xRatio = ScaleValue(value);
        skipSize = false;
    }

    public override int YOffset() {
        if (IsPlotArea()) {
            if (!AllowsOverflow() && yRatio + VerticalGapRatio() > 1d) {
                return 4000 - ScaleValue(VerticalGapRatio());
            }
            return ScaleValue(yRatio);
        }
        return ScaleValue(yRatio);
    }

    public override void SetYOffset(int value) {
        yRatio = ScaleValue(value);
        skipSize = false;
    }

    /// <summary>
    /// Plot areas report a negative gap as 0. A NaN ratio still reaches ScaleValue, because the
    /// negated comparison is true for NaN.
    /// </summary>
    public override int HorizontalGap() {
        if (IsPlotArea()) {
            if (!(horizontalGapRatio < 0d)) {
                return ScaleValue(horizontalGapRatio);
            }
            return 0;
        }
        return ScaleValue(horizontalGapRatio);
    }

    public override void SetHorizontalGap(int value) {
        horizontalGapRatio = ScaleValue(value);
        skipHorizontal = false;
    }

    public override int VerticalGap() {
        if (IsPlotArea()) {
            if (!(verticalGapRatio < 0d)) {
                return ScaleValue(verticalGapRatio);
            }
            return 0;
        }
        return ScaleValue(verticalGapRatio);
    }

    public override void SetVerticalGap(int value) {
        verticalGapRatio = ScaleValue(value);
        skipVertical = false;
    }

    /// <summary>
    /// These lengths match GetDefaultRatio's 1 and 0.25 at a factor of 4000. Other kinds scale
    /// their own defaultRatio.
    /// </summary>
    protected override int GetDefaultLength() {
        switch (kind) {
        case ElementKind2.PlotArea:
        case ElementKind2.Legend:
        case ElementKind2.InnerPlotArea:
            return 4000;
        case ElementKind2.AxisTitle:
        case ElementKind2.DataLabel:
        case ElementKind2.ChartTitle:
        case ElementKind2.DisplayUnitLabel:
            if (IsManualLayout() || expanded) {
                return 4000;
            }
            return 1000;
        default:
            return ScaleValue(defaultRatio);
        }
    }

    /// <summary>
    /// ApplyLayout and ApplyLayoutAgain both recompute the layout from scratch, so calling either
    /// one again is harmless.
    /// </summary>
    internal override void ApplyLayout() {
        UpdateLayout();
    }

    internal override void ApplyLayoutAgain() {
        UpdateLayout();
    }

    private void UpdateLayout() {
        // Layout always starts from the current bounds; every later step adjusts this copy, and
        // bounds itself is never changed.
        layoutRect.X = bounds.X;
        layoutRect.Y = bounds.Y;
        layoutRect.Width = bounds.Width;
        layoutRect.Height = bounds.Height;
        ChartType2 chartType = GetChartType();
        int margin = 5;
        // Data labels push the layout size into their label set's TextSize. If the source is
        // neither a ChartBuilder nor a ChartSeries, or the chart is a treemap or sunburst, the
        // method stops here and keeps the position from bounds.
        if (kind == ElementKind2.DataLabel) {
            ChartLabelBase labels;
            if (GetSource() is ChartBuilder) {
                labels = ((ChartBuilder)GetSource()).GetLabelSet();
            } else if (GetSource() is ChartSeries) {
                labels = ((ChartSeries)GetSource()).GetLabels();
            } else {
                return;
            }
            labels.TextSize.Width = layoutRect.Width;
            labels.TextSize.Height = layoutRect.Height;
            if (chartType == ChartType2.Treemap || chartType == ChartType2.Sunburst) {
                return;
            }
        }
        // An inner plot area takes its size from GetPreferredSize unless skipSize is set.
        if (!skipSize && kind == ElementKind2.InnerPlotArea) {
            System.Drawing.Size preferred = GetPreferredSize();
            layoutRect.Width = preferred.Width;
            layoutRect.Height = preferred.Height;
        }
        // Only automatically laid-out elements count as labels or titles. Manually laid-out ones
        // fall through to the absolute-offset branch below.
        bool isLabel = (kind == ElementKind2.DataLabel || kind == ElementKind2.DisplayUnitLabel) && !IsManualLayout();
        bool isTitle = (kind == ElementKind2.Legend || kind == ElementKind2.AxisTitle || kind == ElementKind2.ChartTitle) && !IsManualLayout();
        // Because && binds tighter than ||, BarStacked counts only when not expanded, while Bar
        // and BarPercentStacked always count.
        bool isBar = chartType == ChartType2.Bar || (chartType == ChartType2.BarStacked && !expanded || chartType == ChartType2.BarPercentStacked);
        if (!skipHorizontal) {
            if (isLabel) {
                int x = layoutRect.X;
                // Bar charts swap the axes. GetOffsetX runs with the vertical gap temporarily in
                // place of the horizontal one, and the field is restored straight after. The
                // offset is subtracted rather than added.
                if (isBar) {
                    double saved = horizontalGapRatio;
                    horizontalGapRatio = verticalGapRatio;
                    x -= GetOffsetX();
                    horizontalGapRatio = saved;
                } else {
                    x += GetOffsetX();
                }
                // This keeps the left edge at least 5 pixels in, and then pulls the box back so
                // its right edge sits 5 pixels inside the owner. For example, with owner width
                // 400, width 100 and x 320, the right edge is 420, so X becomes 295. A box wider
                // than the owner minus 10 ends with X below 5.
                layoutRect.X = x >= margin ? x : margin;
                if (layoutRect.Right + margin > owner.Width) {
                    layoutRect.X = owner.Width - margin - layoutRect.Width;
                }
            } else if (isTitle) {
                int x = layoutRect.X;
                // For axis titles on a top or bottom axis, the sign of the offset depends on
                // IsReversed. Left and right axes use the vertical gap in place of the horizontal
                // one, in the same way as bar labels.
                if (GetSource() is SheetComponentSet && kind == ElementKind2.AxisTitle) {
                    SheetComponentSet axis = (SheetComponentSet)GetSource();
                    if (axis.GetAxisPosition() == AxisRef.Top || axis.GetAxisPosition() == AxisRef.Bottom) {
                        if (axis.IsReversed) {
                            x += GetOffsetX();
                        } else {
                            x -= GetOffsetX();
                        }
                    } else if (axis.GetAxisPosition() == AxisRef.Left || axis.GetAxisPosition() == AxisRef.Right) {
                        double saved = horizontalGapRatio;
                        horizontalGapRatio = verticalGapRatio;
                        x += GetOffsetX();
                        horizontalGapRatio = saved;
                    } else {
                        x += GetOffsetX();
                    }
                } else {
                    x += GetOffsetX();
                }
                layoutRect.X = x >= margin ? x : margin;
                if (layoutRect.Right + margin > owner.Width) {
                    layoutRect.X = owner.Width - margin - layoutRect.Width;
                }
            } else if (kind != ElementKind2.PlotArea) {
                if (kind == ElementKind2.InnerPlotArea) {
                    layoutRect.X = GetOffsetX();
                    layoutRect.X += margin;
                } else {
                    layoutRect.X = GetOffsetX();
                }
            }
        }
        // This mirrors the horizontal pass, except for axis titles. Top and bottom axes always
        // subtract the offset. Left and right axes swap in the horizontal gap and subtract only
        // when the axis is reversed.
        if (!skipVertical) {
            if (isLabel) {
                int y = layoutRect.Y;
                if (isBar) {
                    double saved = verticalGapRatio;
                    verticalGapRatio = horizontalGapRatio;
                    y -= GetOffsetY();
                    verticalGapRatio = saved;
                } else {
                    y += GetOffsetY();
                }
                layoutRect.Y = y >= margin ? y : margin;
                if (layoutRect.Bottom + margin > owner.Height) {
                    layoutRect.Y = owner.Height - margin - layoutRect.Height;
                }
            } else if (isTitle) {
                int y = layoutRect.Y;
                if (GetSource() is SheetComponentSet && kind == ElementKind2.AxisTitle) {
                    SheetComponentSet axis = (SheetComponentSet)GetSource();
                    if (axis.GetAxisPosition() == AxisRef.Top || axis.GetAxisPosition() == AxisRef.Bottom) {
                        y -= GetOffsetY();
                    } else if (axis.GetAxisPosition() == AxisRef.Left || axis.GetAxisPosition() == AxisRef.Right) {
                        double saved = verticalGapRatio;
                        verticalGapRatio = horizontalGapRatio;
                        if (axis.IsReversed) {
                            y -= GetOffsetY();
                        } else {
                            y += GetOffsetY();
                        }
                        verticalGapRatio = saved;
                    } else {
                        y += GetOffsetY();
                    }
                } else {
                    y += GetOffsetY();
                }
                layoutRect.Y = y >= margin ? y : margin;
                if (layoutRect.Bottom + margin > owner.Height) {
                    layoutRect.Y = owner.Height - margin - layoutRect.Height;
                }
            } else if (kind != ElementKind2.PlotArea) {
                if (kind == ElementKind2.InnerPlotArea) {
                    layoutRect.Y = GetOffsetY();
                    layoutRect.Y += margin;
                } else {
                    layoutRect.Y = GetOffsetY();
                }
            }
        }
    }

    /// <summary>
    /// This is the same clamp as XOffset, in ratio units: xRatio 0.8 with gap 0.3 returns 0.7.
    /// </summary>
    public override double XRatio() {
        if (IsPlotArea()) {
            if (!AllowsOverflow() && xRatio + HorizontalGapRatio() > 1d) {
                return 1d - HorizontalGapRatio();
            }
            return xRatio;
        }
        return xRatio;
    }

    /// <summary>
    /// The raw value is stored without clamping; the plot-area clamp is applied only when the value
    /// is read.
    /// </summary>
    public override void SetXRatio(double value) {
        xRatio = value;
        skipSize = false;
    }

    public override double YRatio() {
        if (IsPlotArea()) {
            if (!AllowsOverflow() && yRatio + VerticalGapRatio() > 1d) {
                return 1d - VerticalGapRatio();
            }
            return yRatio;
        }
        return yRatio;
    }

    public override void SetYRatio(double value) {
        yRatio = value;
        skipSize = false;
    }

    /// <summary>
    /// The gap ratio read here is also the one the XRatio clamp uses, so a negative gap on a plot
    /// area never widens the allowed offset.
    /// </summary>
    public override double HorizontalGapRatio() {
        if (IsPlotArea()) {
            if (!(horizontalGapRatio < 0d)) {
                return horizontalGapRatio;
            }
            return 0d;
        }
        return horizontalGapRatio;
    }

    public override void SetHorizontalGapRatio(double value) {
        horizontalGapRatio = value;
        skipHorizontal = false;
    }

    public override double VerticalGapRatio() {
        if (IsPlotArea()) {
            if (!(verticalGapRatio < 0d)) {
                return verticalGapRatio;
            }
            return 0d;
        }
        return verticalGapRatio;
    }

    public override void SetVerticalGapRatio(double value) {
        verticalGapRatio = value;
        skipVertical = false;
    }

    /// <summary>
    /// Labels and titles default to a quarter of the extent until they are laid out manually or
    /// expanded.
    /// </summary>
    protected override double GetDefaultRatio() {
        switch (kind) {
        case ElementKind2.PlotArea:
        case ElementKind2.Legend:
        case ElementKind2.InnerPlotArea:
            return 1d;
        case ElementKind2.AxisTitle:
        case ElementKind2.DataLabel:
        case ElementKind2.ChartTitle:
        case ElementKind2.DisplayUnitLabel:
            if (IsManualLayout() || expanded) {
                return 1d;
            }
            return 0.25;
        default:
            return defaultRatio;
        }
    }

    /// <summary>
    /// Runs the layout first, then expresses the rectangle as fractions of the owner size less 10
    /// pixels. The 5-pixel margin is removed from X or Y only when that coordinate exceeds it. For
    /// example, with an owner 410 wide and X at 105, X becomes 100/400 = 0.25.
    /// </summary>
    [BoolFlag(true)]
    internal System.Drawing.RectangleF GetNormalizedBounds() {
        ApplyLayout();
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(layoutRect.X, layoutRect.Y, layoutRect.Width, layoutRect.Height);
        int margin = 5;
        if (rect.X > margin) {
            rect.X -= margin;
        }
        if (rect.Y > margin) {
            rect.Y -= margin;
        }
        int height = owner.Height - 2 * margin;
        int width = owner.Width - 2 * margin;
        // Column is only a default, so elements that are not data labels never take the swap
        // below.
        ChartType2 chartType = ChartType2.Column;
        if (kind == ElementKind2.DataLabel) {
            if (source is ChartSeries) {
                chartType = ((ChartSeries)source).GetChartType();
            } else {
                chartType = ((ChartBuilder)source).GetChart().GetSeries().GetChartType();
            }
        }
        float x = rect.X;
        float y = rect.Y;
        // For data labels on a Bar chart, X is taken from Y over the height and Y from X over the
        // width, matching the axis swap in UpdateLayout.
        if (kind == ElementKind2.DataLabel && chartType == ChartType2.Bar) {
            rect.X = y / height;
            rect.Y = x / width;
        } else {
            rect.X = x / width;
            rect.Y = y / height;
        }
        rect.Width = rect.Width / width;
        rect.Height = rect.Height / height;
        return rect;
    }

    /// <summary>
    /// Reads bounds directly without running the layout, and scales each value by the default ratio
    /// over the limit. For example, ratio 0.25, X 45 and limit 200 give 40 × 0.25 / 200 = 0.05.
    /// </summary>
    [BoolFlag(true)]
    internal System.Drawing.RectangleF GetScaledBounds() {
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        int margin = 5;
        if (rect.X > margin) {
            rect.X -= margin;
        }
        if (rect.Y > margin) {
            rect.Y -= margin;
        }
        rect.X = (float)GetDefaultRatio() * rect.X / GetHorizontalLimit();
        rect.Y = (float)GetDefaultRatio() * rect.Y / GetVerticalLimit();
        rect.Width = (float)GetDefaultRatio() * rect.Width / GetHorizontalLimit();
        rect.Height = (float)GetDefaultRatio() * rect.Height / GetVerticalLimit();
        return rect;
    }

    /// <summary>
    /// Area kinds, manually laid-out elements and expanded elements use the owner width less both
    /// margins. Other elements use the stored horizontalLimit.
    /// </summary>
    protected override int GetHorizontalLimit() {
        int margin = 5;
        switch (kind) {
        case ElementKind2.PlotArea:
        case ElementKind2.Legend:
        case ElementKind2.InnerPlotArea:
            return owner.Width - 2 * margin;
        }
        if (IsManualLayout() || expanded) {
            return owner.Width - 2 * margin;
        }
        return horizontalLimit;
    }

    /// <summary>
    /// Unlike the horizontal limit, being expanded does not widen this one; only a manual layout
    /// does.
    /// </summary>
    protected override int GetVerticalLimit() {
        int margin = 5;
        switch (kind) {
        case ElementKind2.PlotArea:
        case ElementKind2.Legend:
        case ElementKind2.InnerPlotArea:
            return owner.Height - 2 * margin;
        }
        if (IsManualLayout()) {
            return owner.Height - 2 * margin;
        }
        return verticalLimit;
    }

    internal bool IsExpanded() {
        return expanded;
    }

    /// <summary>
    /// This changes the default length, ratio, horizontal limit and bar detection, but it does not
    /// re-run the layout itself.
    /// </summary>
    internal void SetExpanded(bool value) {
        expanded = value;
    }
}
