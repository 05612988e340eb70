/*
 * Builds the table style for a pivot table from black borders with pale-yellow and grey fills. The
 * constructor names and creates the style, and BuildTableStyle then calls each Apply method in a
 * fixed order. Each Apply method pairs a StyleKind with a Style from a factory method here and
 * hands it to SetElementStyle for one TableStyleElementType. Some factories vary the style by
 * StyleKind, and some Apply methods pick elements or kinds from the pivot table's row and column
 * field counts, so the result depends on the table's layout when BuildTableStyle runs.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using System.Drawing;

internal sealed class PivotTableStyle5 : PivotTableStyleBuilder
{
    /// <summary>
    /// HeaderRowFirst is set before the style is created; BuildTableStyle later fills TableStyle
    /// and returns it.
    /// </summary>
    internal PivotTableStyle5(WorksheetCollection wc, PivotTable ptable) : base(wc, ptable)
    {
        HeaderRowFirst = true;
        this.CreateTableStyle(StringTable.GetString(-301173324));
    }


    /// <summary>
    /// Row subheading levels are added only as deep as the row fields go: with two row fields the
    /// first level is styled and the second and third are skipped. The last level, blank row,
    /// subtotal and grand total elements are always styled.
    /// </summary>
    internal override TableStyle BuildTableStyle()
    {
        ApplyWholeTableStyle();
        ApplyPageFieldLabelsStyle();
        ApplyPageFieldValuesStyle();
        ApplyFirstColumnStyle();
        ApplyHeaderRowStyle();
        ApplyFirstHeaderCellStyle();
        ApplyFirstSubtotalColumnStyle();
        ApplySecondSubtotalColumnStyle();
        ApplyThirdSubtotalColumnStyle();
        ApplySecondSubtotalRowStyle();
        ApplyThirdSubtotalRowStyle();
        ApplyFirstColumnSubheadingStyle();
        ApplySecondColumnSubheadingStyle();
        ApplyThirdColumnSubheadingStyle();
        ApplyLastColumnSubheadingStyle();
        if (PivotTable.RowFields.Count > 1)
        {
            ApplyFirstRowSubheadingStyle();
        }
        if (PivotTable.RowFields.Count > 2)
        {
            ApplySecondRowSubheadingStyle();
        }
        if (PivotTable.RowFields.Count > 3)
        {
            ApplyThirdRowSubheadingStyle();
        }
        ApplyLastRowSubheadingStyle();
        ApplyBlankRowStyle();
        ApplyFirstSubtotalRowStyle();
        ApplyGrandTotalColumnStyle();
        ApplyGrandTotalRowStyle();
        return TableStyle;
    }


    /// <summary>
    /// Only border index 3 is set, in black; no font or fill.
    /// </summary>
    public override Style WholeTableStyle()
    {
        Style style = new Style(Worksheets);
        style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Returns null for any kind other than N17; its one caller passes N17.
    /// </summary>
    private Style CreateFirstColumnStyle(StyleKind eIndex)
    {
        Style style = null;
        if (eIndex == StyleKind.N17)
        {
            style = new Style(Worksheets);
            style.Font.IsBold = true;
            style.SetBorder(8, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        }

        return style;
    }

    public override void ApplyFirstColumnStyle()
    {
        // Wraps the N17 style as the only entry for the FirstColumn element.
        SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[] { new CellStylePair(StyleKind.N17, CreateFirstColumnStyle(StyleKind.N17)) });
    }

    /// <summary>
    /// Bold, with three borders sharing one line style and border 0 using a different one.
    /// </summary>
    public override Style FirstHeaderCellStyle()
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true } };
        style.SetBorder(3, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    public override Style HeaderRowStyle()
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true } };
        style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Bold text on a solid pale-yellow fill (255, 255, 204) with five black borders.
    /// </summary>
    public Style CreateFirstRowSubheadingStyle(StyleKind eIndex)
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true }, Pattern = BackgroundType.Solid, ForegroundColor = Color.FromArgb(255, 255, 204) };
        style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(8, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }


    /// <summary>
    /// Called from BuildTableStyle only when the pivot has more than one row field.
    /// </summary>
    public override void ApplyFirstRowSubheadingStyle()
    {
        SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N11, CreateFirstRowSubheadingStyle(StyleKind.N11)) });
    }

    /// <summary>
    /// Bold text only, with no borders or fill, unlike the first level.
    /// </summary>
    public Style CreateSecondRowSubheadingStyle(StyleKind eIndex)
    {
        return new Style(Worksheets) { Font = { IsBold = true } };
    }

    public override void ApplySecondRowSubheadingStyle()
    {
        // This writes to the SecondRowSubheading element under kind N20.
        SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N20, CreateSecondRowSubheadingStyle(StyleKind.N20)) });
    }

    /// <summary>
    /// A pattern of None, so blank rows carry no fill.
    /// </summary>
    public override Style BlankRowStyle()
    {
        return new Style(Worksheets) { Pattern = BackgroundType.None };
    }

    /// <summary>
    /// Bold italic on pale yellow, with both background and foreground set; border 0 takes a
    /// different line style from border 5.
    /// </summary>
    public override Style FirstSubtotalRowStyle()
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true, IsItalic = true }, Pattern = BackgroundType.Solid, BackgroundColor = Color.FromArgb(255, 255, 204), ForegroundColor = Color.FromArgb(255, 255, 204) };
        style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Uses the same two border indexes as the first subtotal row, but one line style for both and
    /// no fill or italic.
    /// </summary>
    public override Style SecondSubtotalRowStyle()
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true } };
        style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Same fill as the first row subheading, with borders 5, 0 and 4; border 0 uses the line style
    /// the first subtotal row gives it.
    /// </summary>
    public override Style GrandTotalRowStyle()
    {
        Style style = new Style(Worksheets) { Font = { IsBold = true }, Pattern = BackgroundType.Solid, ForegroundColor = Color.FromArgb(255, 255, 204) };
        style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// N0 gives bold text with four borders, N25 gives two borders without bold, and any other kind
    /// gets a plain Style rather than null.
    /// </summary>
    public Style CreateFirstColumnSubheadingStyle(StyleKind eIndex)
    {
        Style style = new Style(Worksheets);
        if (eIndex == StyleKind.N0)
        {
            style.Font.IsBold = true;
            style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        }
        else if (eIndex == StyleKind.N25)
        {
            style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        }
        return style;
    }

    /// <summary>
    /// The three subtotal column elements share one helper-built black border style under kind N26.
    /// </summary>
    public override void ApplyFirstSubtotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.FirstSubtotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.N26, PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009))) });
    }

    public override void ApplySecondSubtotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.SecondSubtotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.N26, PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009))) });
    }

    public override void ApplyThirdSubtotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.ThirdSubtotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.N26, PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009))) });
    }

    /// <summary>
    /// Solid grey fill (192, 192, 192), the same for each kind.
    /// </summary>
    public Style CreateGreyFillStyle(StyleKind eIndex)
    {
        return new Style(Worksheets) { Pattern = BackgroundType.Solid, ForegroundColor = Color.FromArgb(192, 192, 192) };
    }

    public override void ApplyFirstColumnSubheadingStyle()
    {
        // FirstColumnSubheading is written twice: first a grey fill for N0 and N10 with the extra
        // argument 3, then bordered styles for N0 and N25. N0 appears in both calls, so keep this
        // order to keep the result.
        SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N0, CreateGreyFillStyle(StyleKind.N0)),
           new CellStylePair(StyleKind.N10, CreateGreyFillStyle(StyleKind.N10)) }, 3);
        SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N0, CreateFirstColumnSubheadingStyle(StyleKind.N0)),
            new CellStylePair(StyleKind.N25, CreateFirstColumnSubheadingStyle(StyleKind.N25)) });
    }

    /// <summary>
    /// Both kinds get borders 3 and 4; N0 also gets borders 5 and 0.
    /// </summary>
    public Style CreateSecondColumnSubheadingStyle(StyleKind eIndex)
    {
        Style style = new Style(Worksheets);
        style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        if (eIndex == StyleKind.N0)
        {
            style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        }

        return style;
    }

    /// <summary>
    /// Column subheading levels are applied whatever the column field count, unlike the row levels.
    /// </summary>
    public override void ApplySecondColumnSubheadingStyle()
    {
        SetElementStyle(TableStyleElementType.SecondColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N0, CreateSecondColumnSubheadingStyle(StyleKind.N0)),
            new CellStylePair(StyleKind.N25, CreateSecondColumnSubheadingStyle(StyleKind.N25)) });
    }

    public override void ApplyThirdColumnSubheadingStyle()
    {
        // The third level reuses the second level's factory, so both levels look the same.
        SetElementStyle(TableStyleElementType.ThirdColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.N0, CreateSecondColumnSubheadingStyle(StyleKind.N0)),
          new CellStylePair(StyleKind.N25, CreateSecondColumnSubheadingStyle(StyleKind.N25)) });
    }

    /// <summary>
    /// Right-aligned; border 3 is added only when the pivot has more than one column field.
    /// </summary>
    public Style CreateLastColumnSubheadingStyle(StyleKind index)
    {
        Style style = new Style(Worksheets);
        style.HorizontalAlignment = TextAlignmentType.Right;
        if (PivotTable.ColumnFields.Count > 1)
            style.SetBorder(3, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);

        return style;
    }

    public override void ApplyLastColumnSubheadingStyle()
    {
        // Kind N26 is used for exactly one column field, else N15. With one field the style has no
        // border, with two it gets border 3, and with none it gets N15 but no border.
        SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair(PivotTable.ColumnFields.Count == 1 ? StyleKind.N26 : StyleKind.N15, CreateLastColumnSubheadingStyle(StyleKind.N25)) });
    }

    /// <summary>
    /// Every kind is right-aligned with border 4; only N2 adds bold and border 5, so N10 gets just
    /// the common part.
    /// </summary>
    public Style CreateGrandTotalColumnStyle(StyleKind eIndex)
    {
        Style style = new Style(Worksheets);
        if (eIndex == StyleKind.N2)
        {
            style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
            style.Font.IsBold = true;
        }

        style.HorizontalAlignment = TextAlignmentType.Right;
        style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0);
        return style;
    }

    public override void ApplyGrandTotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.N2, CreateGrandTotalColumnStyle(StyleKind.N2)),
    new CellStylePair(StyleKind.N10, CreateGrandTotalColumnStyle(StyleKind.N10)) });
    }
}
