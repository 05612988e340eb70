/*
 * Holds the fill settings of one chart element: the owning ChartTitle, a source object and a paint
 * mode. It turns those settings into GDI+ brushes. Automatic colours are resolved lazily: the
 * first CreateBrush or PaintEdgeFades call runs ResolveFillColors, which reads theme colours from
 * the shape's renderer by key and then clears needsColorResolve. The Paint methods all route
 * through PaintPathWithBrush. That method builds a brush with CreateBrush, fills through
 * shape.xdv(), and hands the brush to ReleaseBrush. Pattern and gradient fills are kept in the
 * fill details and recoloured in place by ApplyColorToFill.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BrushFactory3 : LineFormatBase
{
    /// <summary>
    /// Starting in Automatic mode with empty colours means the first brush request fills in theme
    /// colours. needsColorResolve starts as true.
    /// </summary>
    internal BrushFactory3(ChartTitle shape, object source, ElementKind2 paintMode)
    {
        this.shape = shape;
        this.source = source;
        this.paintMode = paintMode;
        BackColor = Color.Empty;
        acpd = Color.Empty;
        FillType = ChartLayoutOption.Automatic;
    }

    internal ChartTitle GetShape()
    {
        return shape;
    }

    internal ElementKind2 GetPaintMode()
    {
        return paintMode;
    }

    /// <summary>
    /// In Automatic mode the colour simply becomes the back colour. Otherwise it is mapped into the
    /// existing fill, but only when the element is not rotated.
    /// </summary>
    internal override void ApplyColorIfSolid(System.Drawing.Color c)
    {
        if (FillType == ChartLayoutOption.Automatic)
        {
            SetBackColor(c);
            return;
        }
        if (!GetIsRotated())
        {
            ApplyColorToFill(c);
        }
    }

    internal bool IsDefaultMode()
    {
        return FillType == ChartLayoutOption.Automatic;
    }

    /// <summary>
    /// Solid fills are replaced only when BackColorInfo exists and its bfbb() is true. Pattern and
    /// gradient fills keep their structure and remap only the colours whose info passes bfbb().
    /// </summary>
    private void ApplyColorToFill(System.Drawing.Color c)
    {
        if (FillType == ChartLayoutOption.Solid)
        {
            if (GetBackColorInfo() != null && GetBackColorInfo().bfbb())
            {
                SetBackColor(c);
                return;
            }
        }
        else
        {
            if (FillType == ChartLayoutOption.Pattern)
            {
                bool changed;
                // The current pattern colours are the defaults, so a colour whose info fails
                // bfbb() is written back unchanged.
                System.Drawing.Color foreColor = GetFillDetails().wew().bivw();
                changed = false;
                if (GetFillDetails().wex() != null && GetFillDetails().wex().bfbb())
                {
                    foreColor = GeometryHelpers.MapColorToPalette(this.GetShape().zuq(), c, GetFillDetails().wex());
                    changed = true;
                }
                System.Drawing.Color backColor = GetFillDetails().wew().bivv();
                if (GetFillDetails().wez() != null && GetFillDetails().wez().bfbb())
                {
                    backColor = GeometryHelpers.MapColorToPalette(this.GetShape().zuq(), c, GetFillDetails().wez());
                    changed = true;
                }
                // When cbwa() is null, the pattern is rewritten only if a colour changed.
                // Otherwise the fill is turned into a solid fill and the pattern colours are
                // dropped.
                if (this.GetShape().zuq().cbwa() == null)
                {
                    if (changed)
                    {
                        // Argument order is back colour, fore colour, then the pattern's existing
                        // bivu() value.
                        GetFillDetails().wey(backColor, foreColor, GetFillDetails().wew().bivu());
                    }
                }
                else
                {
                    FillType = ChartLayoutOption.Solid;
                }
            }
            else
            {
                if (FillType == ChartLayoutOption.Gradient)
                {
                    GradientStopCollection2 stops = GetFillDetails().wfb().bjug();
                    // Stops are updated in place. A stop with no stroke info, or with info whose
                    // bfbb() is false, keeps its colour.
                    for (int i = 0; i < stops.Count; i++)
                    {
                        LineFormat stop = stops.GetStopAt(i);
                        if (stop.GetStroke() != null && stop.GetStroke().bfbb())
                        {
                            stop.SetColor(GeometryHelpers.MapColorToPalette(this.GetShape().zuq(), c, stop.GetStroke()));
                        }
                    }
                }
            }
        }
    }

    internal void ResolveFillColors()
    {
        // Runs only for Automatic fills and only once. The flag is cleared at the end even when no
        // branch set a colour, for example for ElementKind2.None or a series count above 48.
        if (FillType != ChartLayoutOption.Automatic)
        {
            return;
        }
        if (!needsColorResolve)
        {
            return;
        }
        // Default base colour. Several cases replace it with their own key before shading.
        System.Drawing.Color baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
        ElementKind2 kind = this.paintMode;
        switch (kind)
        {
            case ElementKind2.ChartArea:
                // A theme gradient wins over every solid choice. It is written into the fill
                // format and switches FillType to Gradient.
                if (shape.zuq().cbxn().shg().bvqa().FillFormat.FillType == Aspose.Cells.Drawing.FillType.Gradient)
                {
                    AxisTickCalculator.WriteGradientFill(shape, shape.zuq().cbxn().shg().bvqa().FillFormat.GradientFill, this.GetFillFormat().wey());
                    FillType = ChartLayoutOption.Gradient;
                }
                else
                {
                    // Solid choice by GetSeriesCount(): up to 32 uses one key, 33 to 40 another,
                    // and above 40 the base colour. Alpha is forced to 255 in every case.
                    if (shape.GetSeriesCount() <= 32)
                    {
                        baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301194340));
                        BackColor = Color.FromArgb(255, baseColor);
                    }
                    else
                    {
                        if (shape.GetSeriesCount() <= 40)
                        {
                            baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301367593));
                            BackColor = Color.FromArgb(255, baseColor);
                        }
                        else
                        {
                            BackColor = baseColor;
                            BackColor = Color.FromArgb(255, BackColor);
                        }
                    }
                }
                break;
            case ElementKind2.PlotArea:
                bool isPieLike = false;
                // Pie and doughnut types, or a true ztx(), leave the plot area without fill.
                if (shape.ztj() == ChartType2.Pie || shape.ztj() == ChartType2.Pie3D || shape.ztj() == ChartType2.Pie3DExploded || shape.ztj() == ChartType2.PieBar || shape.ztj() == ChartType2.PieExploded || shape.ztj() == ChartType2.PiePie || shape.ztj() == ChartType2.Doughnut || shape.ztj() == ChartType2.DoughnutExploded)
                {
                    isPieLike = true;
                }
                if (shape.ztx() || isPieLike)
                {
                    FillType = ChartLayoutOption.None;
                }
                else
                {
                    ResolveShapeColor(true);
                }
                break;
            case ElementKind2.Floor:
            case ElementKind2.Walls:
                // With useAccent false and a series count of 32 or less, ResolveShapeColor leaves
                // BackColor as it was, which is empty unless it was set earlier.
                ResolveShapeColor(false);
                break;
            case ElementKind2.SeriesBorder:
                // Counts 1, 9, 17, 25 and 41 shade the base colour by 0.25, and counts 2, 10, 18
                // and 26 shade it by 0.05. Other counts pick an indexed key.
                if (shape.GetSeriesCount() == 1 || shape.GetSeriesCount() == 9 || shape.GetSeriesCount() == 17 || shape.GetSeriesCount() == 25 || shape.GetSeriesCount() == 41)
                {
                    BackColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                    BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                }
                else
                {
                    if (shape.GetSeriesCount() == 2 || shape.GetSeriesCount() == 10 || shape.GetSeriesCount() == 18 || shape.GetSeriesCount() == 26)
                    {
                        BackColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.05);
                        BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                    }
                    else
                    {
                        if (shape.GetSeriesCount() <= 8)
                        {
                            // The key suffix is the count minus the block offset (2, 10, 18, 26 or
                            // 42), giving 1 to 6. Example: a count of 5 uses suffix 3, then anyu
                            // shades that colour by 0.25.
                            int i = shape.GetSeriesCount() - 2;
                            baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                            baseColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                            BackColor = Color.FromArgb(255, baseColor);
                        }
                        else
                        {
                            if (shape.GetSeriesCount() <= 16)
                            {
                                int i = shape.GetSeriesCount() - 10;
                                baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                baseColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                                BackColor = Color.FromArgb(255, baseColor);
                            }
                            else
                            {
                                if (shape.GetSeriesCount() <= 24)
                                {
                                    int i = shape.GetSeriesCount() - 18;
                                    baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                    baseColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                                    BackColor = Color.FromArgb(255, baseColor);
                                }
                                else
                                {
                                    if (shape.GetSeriesCount() <= 32)
                                    {
                                        int i = shape.GetSeriesCount() - 26;
                                        baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                        baseColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                                        BackColor = Color.FromArgb(255, baseColor);
                                    }
                                    else
                                    {
                                        // Counts 33 to 40 and 42 take a fixed key with no shading.
                                        // Counts above 48 reach no branch and leave BackColor
                                        // unchanged.
                                        if (shape.GetSeriesCount() <= 40 || shape.GetSeriesCount() == 42)
                                        {
                                            baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301367593));
                                            BackColor = Color.FromArgb(255, baseColor);
                                        }
                                        else
                                        {
                                            if (shape.GetSeriesCount() <= 48)
                                            {
                                                int i = shape.GetSeriesCount() - 42;
                                                baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                                baseColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.25);
                                                BackColor = Color.FromArgb(255, baseColor);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case ElementKind2.SeriesFill:
                // The fill rules mirror the border rules with lighter shades (0.85 and 0.95).
                // Indexed colours here pass through the two-argument anyv overload rather than
                // anyu. Counts 33 and 34 join the first two lists.
                if (shape.GetSeriesCount() == 1 || shape.GetSeriesCount() == 9 || shape.GetSeriesCount() == 17 || shape.GetSeriesCount() == 25 || shape.GetSeriesCount() == 33 || shape.GetSeriesCount() == 41)
                {
                    BackColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.85);
                    BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                }
                else
                {
                    if (shape.GetSeriesCount() == 2 || shape.GetSeriesCount() == 10 || shape.GetSeriesCount() == 18 || shape.GetSeriesCount() == 26 || shape.GetSeriesCount() == 34)
                    {
                        BackColor = shape.GetShapeRenderer().axal().anyu(baseColor, 0.95);
                        BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                    }
                    else
                    {
                        if (shape.GetSeriesCount() <= 8)
                        {
                            int i = shape.GetSeriesCount() - 2;
                            baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                            baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                            BackColor = Color.FromArgb(255, baseColor);
                        }
                        else
                        {
                            if (shape.GetSeriesCount() <= 16)
                            {
                                int i = shape.GetSeriesCount() - 10;
                                baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                                BackColor = Color.FromArgb(255, baseColor);
                            }
                            else
                            {
                                if (shape.GetSeriesCount() <= 24)
                                {
                                    int i = shape.GetSeriesCount() - 18;
                                    baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                    baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                                    BackColor = Color.FromArgb(255, baseColor);
                                }
                                else
                                {
                                    if (shape.GetSeriesCount() <= 32)
                                    {
                                        int i = shape.GetSeriesCount() - 26;
                                        baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                        baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                                        BackColor = Color.FromArgb(255, baseColor);
                                    }
                                    else
                                    {
                                        if (shape.GetSeriesCount() <= 40)
                                        {
                                            // A count of 35 to 40 uses suffix count - 34. Example:
                                            // 37 uses suffix 3.
                                            int i = shape.GetSeriesCount() - 34;
                                            baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                            baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                                            BackColor = Color.FromArgb(255, baseColor);
                                        }
                                        else
                                        {
                                            // Count 42 takes the unshaded base colour, counts 43
                                            // to 48 take indexed keys with suffix count - 42, and
                                            // higher counts leave BackColor unchanged.
                                            if (shape.GetSeriesCount() == 42)
                                            {
                                                BackColor = baseColor;
                                                BackColor = Color.FromArgb(255, BackColor);
                                            }
                                            else
                                            {
                                                if (shape.GetSeriesCount() <= 48)
                                                {
                                                    int i = shape.GetSeriesCount() - 42;
                                                    baseColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                                                    baseColor = shape.GetShapeRenderer().axal().anyv(baseColor, 0.25);
                                                    BackColor = Color.FromArgb(255, baseColor);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case ElementKind2.None:
                break;
        }
        needsColorResolve = false;
    }

    /// <summary>
    /// Resolves the colour for the plot area, floor and walls. A theme gradient takes priority.
    /// Otherwise GetSeriesCount() selects the branch, and useAccent matters only up to 32.
    /// </summary>
    private void ResolveShapeColor(bool useAccent)
    {

        if (shape.zuq().cbxn().shg().bvqa().FillFormat.FillType == Aspose.Cells.Drawing.FillType.Gradient)
        {
            AxisTickCalculator.WriteGradientFill(shape, shape.zuq().cbxn().shg().bvqa().FillFormat.GradientFill, this.GetFillFormat().wey());
            FillType = ChartLayoutOption.Gradient;
        }
        else
        {
            if (shape.GetSeriesCount() <= 32)
            {
                if (useAccent)
                {
                    BackColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301194340));
                    BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                }
            }
            else
            {
                // Counts 33 and 34 shade the base key by 0.20. Counts 35 to 40 use indexed keys 1
                // to 6, shaded the same way. Higher counts shade the base colour by 0.95.
                if (shape.GetSeriesCount() <= 34)
                {
                    BackColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
                    BackColor = shape.GetShapeRenderer().axal().anyu(BackColor, 0.20);
                    BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                }
                else
                {
                    if (shape.GetSeriesCount() <= 40)
                    {
                        int i = shape.GetSeriesCount() - 34;
                        BackColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301419611) + i.ToString());
                        BackColor = shape.GetShapeRenderer().axal().anyu(BackColor, 0.2);
                        BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                    }
                    else
                    {
                        BackColor = shape.GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
                        BackColor = shape.GetShapeRenderer().axal().anyu(BackColor, 0.95);
                        BackColor = System.Drawing.Color.FromArgb(255, BackColor);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Copies every setting, including needsColorResolve, so the copy does not resolve colours
    /// again if the source already has. shape and source are shared by reference. The gradient is
    /// copied only when the source has one; otherwise this object keeps its own.
    /// </summary>
    internal void CopyFrom(BrushFactory3 c)
    {

        shape = c.shape;
        paintMode = c.paintMode;
        acpd = c.acpd;
        if (c.acpe != null)
        {
            GetFillDetails().wfb(c.acpe);
        }
        BackColor = c.BackColor;
        FillType = c.FillType;
        IsVisible = c.IsVisible;
        acph = c.acph;
        source = c.source;
        BackColorInfo = c.BackColorInfo;
        ForeColorInfo = c.ForeColorInfo;
        needsColorResolve = c.needsColorResolve;
    }
    internal void PaintRectangle(System.Drawing.Rectangle c)
    {
        // Integer bounds are widened to floats and drawn at full brightness.
        this.PaintRectangleBounds(new RectangleF(c.X, c.Y, c.Width, c.Height));
    }
    internal void PaintRectangleBounds(RectangleF c)
    {
        using (GraphicsPath path = new GraphicsPath())
        {
            path.AddRectangle(c);
            PaintPathScaled(path, 1.0f);
        }
    }
    internal void PaintPath(GraphicsPath c)
    {
        PaintPathScaled(c, 1.0f);
    }
    internal void PaintPathOutline(GraphicsPath c, float e, BrushWrapMode g)
    {
        // The same path supplies both the filled area and the brush geometry; only the wrap mode
        // is chosen by the caller.
        PaintPathWithBrush(c, e, c, g);
    }
    internal void PaintPathScaled(GraphicsPath c, float e)
    {
        PaintPathWithBrush(c, e, c, BrushWrapMode.Tile);
    }
    internal void PaintRectangleInPath(System.Drawing.Rectangle c, GraphicsPath e)
    {
        RectangleF g = new RectangleF(c.X, c.Y, c.Width, c.Height);
        // Fills the rectangle, but the brush is built on path e. A gradient therefore spans e, not
        // just the rectangle.
        PaintRectangleFInPath(g, e);
    }
    internal void PaintRectangleFInPath(RectangleF c, GraphicsPath e)
    {
        using (GraphicsPath d = new GraphicsPath())
        {
            // The temporary path is disposed once the fill is done.
            d.AddRectangle(c);
            this.PaintPathWithBrush(d, 1.0f, e, BrushWrapMode.Tile);
        }
    }
    internal void PaintPathInPath(GraphicsPath c, GraphicsPath e)
    {
        this.PaintPathWithBrush(c, 1.0f, e, BrushWrapMode.Tile);
    }
    internal void PaintPathWithBrush(GraphicsPath c, float e, GraphicsPath g, BrushWrapMode i)
    {
        // c is the area filled and g the geometry the brush is built on. A fill type equal to the
        // enum's zero value, or a null path, draws nothing.
        if (GetFillType() == 0 || c == null || g == null)
        {
            return;
        }
        // The brush is released right after the single fill, so it must not be kept.
        System.Drawing.Brush brush = CreateBrush(g, e, i);
        this.shape.xdv().FillPath(brush, c);
        ReleaseBrush(brush);
    }
    internal System.Drawing.Brush CreateBrushForRectangle(System.Drawing.Rectangle c)
    {
        RectangleF g = new RectangleF(c.X, c.Y, c.Width, c.Height);
        return CreateBrushForRectangleF(g);
    }
    internal System.Drawing.Brush CreateBrushForRectangleF(RectangleF c)
    {
        using (GraphicsPath d = new GraphicsPath())
        {
            d.AddRectangle(c);
            // The temporary path is disposed on return. The caller owns the returned brush.
            return CreateBrush(d, 1.0f, BrushWrapMode.Tile);
        }
    }
    internal System.Drawing.Brush CreateBrushForPath(GraphicsPath c)
    {
        return this.CreateBrush(c, 1.0f, BrushWrapMode.Tile);
    }
    internal System.Drawing.Brush CreateBrush(GraphicsPath c, float e, BrushWrapMode g)
    {
        // Resolves colours first, so the first brush of an Automatic element already uses theme
        // colours.
        ResolveFillColors();
        bool highlighted = IsHighlighted();
        System.Drawing.Brush brush = null;
        if (IsGradientFill())
        {
            brush = acpe.wew(c, highlighted, e, g);
        }
        else
        {
            Color color = BackColor;
            if (highlighted)
            {
                color = acpd;
            }
            // e scales the red, green and blue channels but not alpha. Example: (200, 100, 50)
            // with e = 0.5 gives (100, 50, 25). A product above 255 makes Color.FromArgb throw, so
            // e is expected to stay within 0 to 1.
            brush = new SolidBrush(Color.FromArgb(color.A, (int)(color.R * e), (int)(color.G * e), (int)(color.B * e)));
        }
        return brush;
    }
    /// <summary>
    /// Gradient brushes go back to acpe.wew instead of being disposed here. Solid brushes are
    /// disposed directly.
    /// </summary>
    private void ReleaseBrush(System.Drawing.Brush c)
    {
        if (IsGradientFill())
        {
            acpe.wew(c);
        }
        else
        {
            c.Dispose();
        }
    }
    /// <summary>
    /// Only data points can be highlighted. source must then be a ChartElement3, or the cast throws
    /// InvalidCastException. acph selects whose visibility counts: the series line's aghh()
    /// visibility or this element's own visibility.
    /// </summary>
    internal bool IsHighlighted()
    {
        bool result = false;
        if (this.paintMode == ElementKind2.DataPoint)
        {
            ChartElement3 element = (ChartElement3)this.source;
            if (this.acph)
            {
                if (UsesLineBackColor(element.GetSource().opb().aqfp()) && element.GetSource().opb().aghh().GetVisible() && element.IsHidden())
                {
                    result = true;
                }
            }
            else
            {
                if (UsesLineBackColor(element.GetSource().opb().aqfp()) && this.GetVisible() && element.IsHidden())
                {
                    result = true;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true for the bar, column, cone, cylinder and pyramid types listed, and false for all
    /// other chart types.
    /// </summary>
    private bool UsesLineBackColor(ChartType2 c)
    {
        switch (c)
        {
            case ChartType2.Bar:
            case ChartType2.BarStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3DClustered:
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.Column:
            case ChartType2.ColumnStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3D:
            case ChartType2.Column3DClustered:
            case ChartType2.Column3DStacked:
            case ChartType2.Column3D100PercentStacked:
            case ChartType2.Cone:
            case ChartType2.ConeStacked:
            case ChartType2.Cone100PercentStacked:
            case ChartType2.ConicalBar:
            case ChartType2.ConicalBarStacked:
            case ChartType2.ConicalBar100PercentStacked:
            case ChartType2.ConicalColumn3D:
            case ChartType2.Cylinder:
            case ChartType2.CylinderStacked:
            case ChartType2.Cylinder100PercentStacked:
            case ChartType2.CylindricalBar:
            case ChartType2.CylindricalBarStacked:
            case ChartType2.CylindricalBar100PercentStacked:
            case ChartType2.CylindricalColumn3D:
            case ChartType2.Pyramid:
            case ChartType2.PyramidStacked:
            case ChartType2.Pyramid100PercentStacked:
            case ChartType2.PyramidBar:
            case ChartType2.PyramidBarStacked:
            case ChartType2.PyramidBar100PercentStacked:
            case ChartType2.PyramidColumn3D:
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Draws four bands of width e around rectangle c. Each band fades from the fill colour at c's
    /// edge to transparent at its outer edge. Gradient fills get no bands.
    /// </summary>
    internal void PaintEdgeFades(System.Drawing.RectangleF c, float e)
    {
        System.Drawing.Drawing2D.ColorBlend blend;
        System.Drawing.Color color;
        RenderContext dc;
        dc = this.shape.xdv();
        ResolveFillColors();
        System.Drawing.Drawing2D.LinearGradientBrush lgb1, lgb2, lgb3, lgb4;
        System.Drawing.Color[] fromColor, toColor;
        // Each band overlaps c by one pixel so that no gap shows between the band and the fill.
        int negativeValue = 1;
        bool highlighted = IsHighlighted();
        if (IsGradientFill())
            return;
        color = BackColor;
        if (highlighted)
        {
            color = acpd;
        }
        blend = new ColorBlend();
        // The blend object is shared by all four brushes. Its Colors are reassigned just before
        // each brush takes it.
        fromColor = new Color[2] { color, Color.Transparent };
        toColor = new Color[2] { Color.Transparent, color };
        blend.Positions = new float[] { 0.0f, 1f };
        // Example: c = (10, 10, 100, 50) and e = 8 give a left band from x 3 to 11 and a right
        // band from x 109 to 117.
        RectangleF left = new RectangleF(c.Left - e + negativeValue, c.Top, e, c.Height);
        lgb1 = new LinearGradientBrush(left, Color.Transparent, color, LinearGradientMode.Horizontal);
        try
        {
            blend.Colors = toColor;
            lgb1.InterpolationColors = blend;
            dc.FillRectangle(lgb1, left);
        }
        finally
        {
            lgb1.Dispose();
        }
        RectangleF right = new RectangleF(c.Right - negativeValue, c.Top, e, c.Height);
        lgb2 = new LinearGradientBrush(right, color, Color.Transparent, LinearGradientMode.Horizontal);
        try
        {
            blend.Colors = fromColor;
            lgb2.InterpolationColors = blend;
            dc.FillRectangle(lgb2, right);
        }
        finally
        {
            lgb2.Dispose();
        }
        // The top and bottom bands reach e/4 past each side to cover the corners. In the example
        // above, the top band starts at (8, 2) and is 104 wide and 8 high.
        RectangleF top = new RectangleF(c.Left - e / 4, c.Top - e, c.Width + e / 2, e);
        // At 90 degrees, position 0 is the top. toColor therefore puts transparency at the top and
        // full colour next to c.
        lgb3 = new LinearGradientBrush(top, Color.Transparent, color, 90.0f);
        try
        {
            blend.Colors = toColor;
            lgb3.InterpolationColors = blend;
            dc.FillRectangle(lgb3, top);
        }
        finally
        {
            lgb3.Dispose();
        }
        // The bottom band starts one pixel inside c. fromColor places the full colour at that
        // inner edge.
        RectangleF bottom = new RectangleF(c.Left - e / 4, c.Bottom - negativeValue, c.Width + e / 2, e);
        lgb4 = new LinearGradientBrush(bottom, color, Color.Transparent, 90.0f);
        try
        {
            blend.Colors = fromColor;
            lgb4.InterpolationColors = blend;
            dc.FillRectangle(lgb4, bottom);
        }
        finally
        {
            lgb4.Dispose();
        }
    }

    /// <summary>
    /// Chart element whose renderer supplies the theme colours and whose xdv() is the drawing
    /// target.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ChartTitle shape;
    /// <summary>
    /// Chooses which automatic colour rule ResolveFillColors applies.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ElementKind2 paintMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Object source;
    /// <summary>
    /// Set to false after the first resolution and copied by CopyFrom.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool needsColorResolve = true;

}
