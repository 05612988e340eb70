/*
 * Supplies the font, color and spacing of axis text for a ChartAxisScale owner. The font is
 * resolved once and cached, while the color is worked out again on each call until SetFontColor
 * fixes an explicit value.
 */
using System.Drawing;

internal sealed class ShapeTextFormat : TextFormatBase
{
    bool useDefaultColor;
    internal ShapeTextFormat(AxisLayoutData owner)
        : base(owner)
    {
        this.useDefaultColor = true;
        this.adwa = ((ChartAxisScale)owner).GetBaseObject().GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
        this.adwe = 0;
    }


    internal ChartAxisScale Owner2()
    {
        return (ChartAxisScale)Owner;
    }

    public override Font GetDrawingFont()
    {
        // The font is cached after the first call; when IsStackedType is false, the text format's
        // font replaces the label font.
        if (advy == null)
        {
            advy = DrawingUtils.GetFontLabels(Owner2().GetBaseObject().GetFont());

            if (!Owner2().GetBaseObject().IsStackedType())
                SetDrawingFont(((ChartAxisScale)Owner).GetBaseObject().GetTextFormat().aebw());
        }
        return advy;
    }

    public override void SetDrawingFont(Font value)
    {
        advy = value;
    }

    public override Color GetFontColor()
    {
        var scale = (ChartAxisScale)Owner;
        if (this.useDefaultColor)
        {
            // When IsStackedType is true, the color of the style picked by axis kind is tried
            // first. An empty color falls through to the renderer colors, and which one is used
            // changes above 40 series.
            if (scale.GetBaseObject().IsStackedType())
            {
                var title = scale.GetBaseObject();
                ShapeFormat2 style;
                if (Owner.bskj() == AxisKind5.Category || Owner.bskj() == AxisKind5.SecondaryCategory)
                    style = title.GetTargetChart().cbxn().shj().bvqe();
                else if (Owner.bskj() == AxisKind5.Value || Owner.bskj() == AxisKind5.SecondaryValue)
                    style = title.GetTargetChart().cbxn().sih().bvqe();
                else
                    style = title.GetTargetChart().cbxn().sib().bvqe();
                var c = ErrorBarDrawer.ResolveColorFromFormat(title, style);
                if (!c.IsEmpty)
                    return c;
            }

            if (scale.GetBaseObject().GetSeriesCount() > 40)
                return scale.GetBaseObject().GetShapeRenderer().axal().anyv(StringTable.xjd(-301367593));
            return scale.GetBaseObject().GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
        }
        return adwa;
    }

    public override void SetFontColor(Color value)
    {
        this.useDefaultColor = false;
        adwa = value;
    }

    internal float GetOffset()
    {
        return GetBaseOffset() + FontSize;
    }

    internal float GetBaseOffset()
    {
        // Small fonts use a stepped table, and larger ones use size/3 plus whole tenths: size 12
        // gives 4 + 1 = 5, and size 7 gives 2.
        float fSize = this.GetDrawingFont().Size;
        if (fSize <= 1)
            return -3;
        if (fSize <= 2)
            return -2;
        if (fSize <= 3)
            return -1;
        if (fSize <= 5)
            return 0;
        if (fSize <= 6)
            return 1;
        if (fSize <= 7)
            return 2;
        return (fSize / 3) + (int)(fSize / 10);
    }

    internal float GetScaledSpacing()
    {
        // The scale factor is a percentage: a font height of 16 gives max(16 / 4, 3) = 4, which
        // becomes 6 at a factor of 150.
        return FontHeight() * GetScaleFactor() / 100;
    }

    /// <summary>
    /// Assigns FontSize, which GetOffset adds to the base offset.
    /// </summary>
    internal void SetOffset(float value)
    {
        FontSize = value;
    }


    float FontHeight()
    {
        // Reads the cached font directly, so GetDrawingFont or SetDrawingFont has to run first.
        float hold = this.advy.GetHeight() / 4;
        if (hold < 3)
            hold = 3;
        return hold;
    }
}
