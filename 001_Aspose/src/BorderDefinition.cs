/*
 * Holds one border description per side, plus inner horizontal and vertical borders and one shared
 * diagonal, and moves it to and from an Aspose.Cells style. CreateFromStyle reads a style's
 * borders and diagonal flags into a new definition. ApplyTo writes a definition back onto a style,
 * touching only the sides that are set. AreEqual compares two definitions side by side. Unset
 * sides stay null, so applying a definition leaves those sides of the target style as they were.
 */
using System;
internal sealed class BorderDefinition
{
    internal int Index;

    internal FontSchemeDefinition TopBorder;

    internal FontSchemeDefinition LeftBorder;

    internal FontSchemeDefinition BottomBorder;

    internal FontSchemeDefinition RightBorder;

    internal FontSchemeDefinition DiagonalBorder;

    internal FontSchemeDefinition HorizontalBorder;

    internal FontSchemeDefinition VerticalBorder;

    /// <summary>
    /// These flags say which diagonal directions take DiagonalBorder; CreateFromStyle sets them
    /// from the style's diagonal flags, and ApplyTo writes DiagonalBorder only to the enabled
    /// directions.
    /// </summary>
    internal bool DiagonalDownEnabled;

    internal bool DiagonalUpEnabled;

    /// <summary>
    /// Starts true; when false, ApplyTo disables the style's whole border set but still goes on to
    /// apply any sides that are set.
    /// </summary>
    internal bool ShowBorders = true;

    public BorderDefinition()
    {
    }

    /// <summary>
    /// Copies one side's settings onto a border. The color is copied every time. The line style is
    /// parsed from the style name only when that name is non-empty and differs from one table
    /// string; otherwise the border keeps its current line style.
    /// </summary>
    private void ApplyBorder(FontSchemeDefinition source, Aspose.Cells.Border border)
    {
        if (source.styleName != null && source.styleName.Length > 0 && source.styleName != StringTable.GetString(-301103148))
        {
            border.LineStyle = EnumStringConverter.ParseBorderType(source.styleName);
        }

        border.ColorData.CopyFrom(source.color);
    }

    internal void ApplyTo(Aspose.Cells.Style style)
    {
        if (!ShowBorders)
        {
            style.Borders.IsEnabled = false;
        }

        if (TopBorder != null)
        {
            this.ApplyBorder(TopBorder, style.Borders[Aspose.Cells.BorderType.TopBorder]);
        }

        if (BottomBorder != null)
        {
            this.ApplyBorder(BottomBorder, style.Borders[Aspose.Cells.BorderType.BottomBorder]);
        }

        if (LeftBorder != null)
        {
            this.ApplyBorder(LeftBorder, style.Borders[Aspose.Cells.BorderType.LeftBorder]);
        }

        if (RightBorder != null)
        {
            this.ApplyBorder(RightBorder, style.Borders[Aspose.Cells.BorderType.RightBorder]);
        }

        // Inner borders are not reached through the side indexer, so a new Border is created and
        // installed before its settings are applied, replacing any inner border the style already
        // had.
        if (HorizontalBorder != null || VerticalBorder != null)
        {
            if (HorizontalBorder != null)
            {
                style.Borders.SetHorizontal(new Aspose.Cells.Border(style.Borders, Aspose.Cells.BorderType.Horizontal));
                this.ApplyBorder(HorizontalBorder, style.Borders.GetHorizontal());
            }

            if (VerticalBorder != null)
            {
                style.Borders.SetVertical(new Aspose.Cells.Border(style.Borders, Aspose.Cells.BorderType.Vertical));
                this.ApplyBorder(VerticalBorder, style.Borders.GetVertical());
            }
        }

        // One DiagonalBorder definition feeds both diagonal directions; with neither flag set,
        // nothing is applied even when DiagonalBorder is set.
        if (DiagonalBorder != null)
        {
            if (DiagonalDownEnabled)
            {
                this.ApplyBorder(DiagonalBorder, style.Borders[Aspose.Cells.BorderType.DiagonalDown]);
            }

            if (DiagonalUpEnabled)
            {
                this.ApplyBorder(DiagonalBorder, style.Borders[Aspose.Cells.BorderType.DiagonalUp]);
            }
        }
    }

    internal static BorderDefinition CreateFromStyle(Aspose.Cells.Style style)
    {
        BorderDefinition result = new BorderDefinition();
        result.TopBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.TopBorder);
        result.LeftBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.LeftBorder);
        result.BottomBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.BottomBorder);
        result.RightBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.RightBorder);

        // Inner borders are read only when the style has them, so these fields stay null
        // otherwise.
        if (style.Borders.GetHorizontal() != null)
        {
            result.HorizontalBorder = FontSchemeDefinition.FromBorder(style.Borders.GetHorizontal());
        }

        if (style.Borders.GetVertical() != null)
        {
            result.VerticalBorder = FontSchemeDefinition.FromBorder(style.Borders.GetVertical());
        }

        // Flag value 1 means down and 2 means up, so 3 enables both; any value outside 0 to 3
        // leaves both flags false.
        int diagonal = style.Borders.GetDiagonalFlags();
        switch (diagonal)
        {
            case 0:
                result.DiagonalDownEnabled = false;
                result.DiagonalUpEnabled = false;
                break;
            case 1:
                result.DiagonalDownEnabled = true;
                result.DiagonalUpEnabled = false;
                break;
            case 2:
                result.DiagonalDownEnabled = false;
                result.DiagonalUpEnabled = true;
                break;
            case 3:
                result.DiagonalDownEnabled = true;
                result.DiagonalUpEnabled = true;
                break;
        }

        // Only one diagonal is read back: with both directions on, the down diagonal's settings
        // are kept and ApplyTo later writes them to both.
        if (result.DiagonalDownEnabled)
        {
            result.DiagonalBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.DiagonalDown);
        }
        else if (result.DiagonalUpEnabled)
        {
            result.DiagonalBorder = FontSchemeDefinition.FromStyle(style, Aspose.Cells.BorderType.DiagonalUp);
        }

        return result;
    }

    /// <summary>
    /// Two nulls are equal and a single null is not; otherwise all seven sides and both diagonal
    /// flags must match, while Index and ShowBorders are not compared.
    /// </summary>
    internal static bool AreEqual(BorderDefinition left, BorderDefinition right)
    {
        if (left == null && right == null)
        {
            return true;
        }

        if (left != null && right != null)
        {
            if (!FontSchemeDefinition.AreEqual(left.BottomBorder, right.BottomBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.TopBorder, right.TopBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.LeftBorder, right.LeftBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.RightBorder, right.RightBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.DiagonalBorder, right.DiagonalBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.HorizontalBorder, right.HorizontalBorder))
            {
                return false;
            }

            if (!FontSchemeDefinition.AreEqual(left.VerticalBorder, right.VerticalBorder))
            {
                return false;
            }

            if (left.DiagonalDownEnabled != right.DiagonalDownEnabled)
            {
                return false;
            }

            if (left.DiagonalUpEnabled != right.DiagonalUpEnabled)
            {
                return false;
            }

            return true;
        }

        return false;
    }
}
