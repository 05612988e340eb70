/// <summary>
/// Holds one border edge's color and line style for a cell's borders. Both setters update the
/// stored value, enable the owning cell and OR an edge-specific bit into the owner's change mask.
/// Empty or black color is stored as automatic; any other color is resolved through the owner's
/// sheet. CopyFrom and the two comparisons treat style and color together and ignore color when the
/// style is None.
/// </summary>
internal sealed class BorderFormat
{
    private CellBorders borders;
    internal ColorStyle colorSettings;
    private BorderIndex edge;
    private BorderStyle lineStyle;

    /// <summary>
    /// With no edge given, edge keeps its default value, and MarkEdgeChanged sets a bit only if
    /// that value is one of its listed cases.
    /// </summary>
    internal BorderFormat(CellBorders borders)
    {
        this.borders = borders;
        // New formats start with automatic color, which Color() reports as Black.
        colorSettings = new ColorStyle(false);
        colorSettings.SetAutomatic(true);
    }

    internal BorderFormat(CellBorders borders, BorderIndex edge)
    {
        this.borders = borders;
        colorSettings = new ColorStyle(false);
        colorSettings.SetAutomatic(true);
        this.edge = edge;
    }

    public System.Drawing.Color Color()
    {
        // Automatic color short-circuits to Black without consulting the sheet.
        if (colorSettings.IsAutomatic())
        {
            return System.Drawing.Color.Black;
        }
        return colorSettings.ResolveColor(borders.GetOwner().Sheet().ngn());
    }

    public void Color(System.Drawing.Color color)
    {
        // Black and empty are both stored as automatic, so no RGB is kept for Black.
        if (color.IsEmpty || color == System.Drawing.Color.Black)
        {
            colorSettings.SetAutomatic(true);
        }
        else
        {
            colorSettings.SetKind(ColorKind.Rgb, color.ToArgb());
        }
        // Runs after either branch, so modifiers from an earlier color do not carry over to the
        // new one.
        colorSettings.ClearAdjustments();
        if (!borders.GetOwner().IsEnabled())
        {
            borders.GetOwner().SetEnabled(true);
        }
        MarkEdgeChanged();
    }

    internal BorderIndex Edges()
    {
        return edge;
    }

    internal void Edges(BorderIndex edge)
    {
        this.edge = edge;
    }

    public BorderStyle LineStyle()
    {
        return lineStyle;
    }

    public void LineStyle(BorderStyle style)
    {
        lineStyle = style;
        if (borders.GetOwner() != null)
        {
            borders.GetOwner().SetEnabled(true);
        }
        MarkEdgeChanged();
    }

    private void MarkEdgeChanged()
    {
        // Each edge owns one bit in the mask's top byte, from 0x01000000 up to 0x80000000; edges
        // not listed return without touching the mask.
        uint flag;
        switch (edge)
        {
            case BorderIndex.Left:
                flag = 0x01000000u;
                break;
            case BorderIndex.Right:
                flag = 0x02000000u;
                break;
            case BorderIndex.Top:
                flag = 0x04000000u;
                break;
            case BorderIndex.Bottom:
                flag = 0x08000000u;
                break;
            case BorderIndex.All:
                flag = 0x10000000u;
                break;
            case BorderIndex.DiagonalUp:
                flag = 0x20000000u;
                break;
            case BorderIndex.DiagonalDown:
                flag = 0x40000000u;
                break;
            case BorderIndex.Horizontal:
                flag = 0x80000000u;
                break;
            default:
                return;
        }
        Cell2 owner = borders.GetOwner();
        if (owner != null)
        {
            // OR keeps bits from other edges; for example, Left then Top leaves 0x05000000 set.
            owner.SetChangeMask(owner.GetChangeMask() | flag);
        }
    }

    internal void CopyFrom(BorderFormat other)
    {
        // Theme colors depend on their own sheet, so copying across sheets resolves them to ARGB
        // first; within one sheet the settings are copied as-is.
        if (other.colorSettings.GetKind() == ColorKind.Theme && !ReferenceEquals(other.borders.GetOwner().Sheet(), borders.GetOwner().Sheet()))
        {
            colorSettings.SetKind(ColorKind.Rgb, other.colorSettings.ResolveArgb(other.borders.GetOwner().Sheet().ngn()));
        }
        else
        {
            colorSettings.CopyFrom(other.colorSettings);
        }
        // Neither the edge nor the change mask is touched by a copy.
        lineStyle = other.lineStyle;
    }

    internal bool EqualsWithin(BorderFormat other, DocumentSession first, DocumentSession second)
    {
        if (lineStyle != other.lineStyle)
        {
            return false;
        }
        // Color matters only when a line is drawn, so two None borders are equal whatever their
        // colors.
        if (lineStyle != BorderStyle.None && colorSettings.DiffersDeep(other.colorSettings, first, second))
        {
            return false;
        }
        return true;
    }

    internal bool MatchesStyle(BorderFormat other)
    {
        if (lineStyle != other.lineStyle)
        {
            return false;
        }
        if (lineStyle != BorderStyle.None && colorSettings.DiffersFrom(other.colorSettings))
        {
            return false;
        }
        return true;
    }
}
