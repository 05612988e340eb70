/*
 * Builds the table style for a pivot table on top of a base style created by name in the
 * constructor. BuildTableStyle runs the element methods in a fixed order. Each creates new Style
 * objects with bold text, fills, rotation or numbered borders set through SetBorder, and registers
 * them with SetElementStyle as pairs of StyleKind and Style for one TableStyleElementType. Some
 * elements depend on the pivot table's shape: row subheading levels on HasRowFieldSubtotals and
 * the row field count, and the last column subheading and some column subheading formats on the
 * column field count. The finished TableStyle is returned at the end.
 */
using System;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;

internal sealed class PivotTableStyleBuilder5 : PivotTableStyleBuilder
{
    internal PivotTableStyleBuilder5(Aspose.Cells.WorksheetCollection worksheets, PivotTable pivotTable)
        : base(worksheets, pivotTable)
    {
        // The base style is created by name at construction, before BuildTableStyle sets any
        // element.
        CreateTableStyle("TableStyleLight9");
    }

    internal override TableStyle BuildTableStyle()
    {
        // Elements are set in a fixed order, and OnApplyStyles is called between the row subtotal
        // and the column subtotal elements.
        ApplyWholeTableStyle();
        ApplyPageFieldLabelsStyle();
        ApplyPageFieldValuesStyle();
        ApplyFirstColumnStyle();
        ApplyFirstHeaderCellStyle();
        ApplyHeaderRowStyle();
        ApplyFirstSubtotalRowStyle();
        ApplySecondSubtotalRowStyle();
        ApplyThirdSubtotalRowStyle();
        OnApplyStyles();
        ApplySecondSubtotalColumnStyle();
        ApplyThirdSubtotalColumnStyle();
        ApplySecondColumnSubheadingStyle();
        ApplyThirdColumnSubheadingStyle();
        // Row subheading levels follow the row field count: 2 fields set only the first level, 3
        // set the first two, and 4 or more set all three. Each level also requires
        // HasRowFieldSubtotals.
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
        ApplyGrandTotalRowStyle();
        ApplyFirstSubtotalColumnStyle();
        ApplyFirstColumnSubheadingStyle();
        ApplyLastColumnSubheadingStyle();
        ApplyGrandTotalColumnStyle();
        return TableStyle;
    }

    public Style CreateWholeTableStyle(StyleKind kind)
    {
        return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, "Arial");
    }

    public override void ApplyWholeTableStyle()
    {
        SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair(StyleKind.All, CreateWholeTableStyle(StyleKind.All)) });
    }

    public override Style FirstHeaderCellStyle()
    {
        return new Style(Worksheets)
        {
            Font = 
            {
                IsBold = true
            }
        };
    }

    /// <summary>
    /// Uses the same bold-only format as FirstHeaderCellStyle, built as a separate instance.
    /// </summary>
    public override Style HeaderRowStyle()
    {
        return new Style(Worksheets)
        {
            Font = 
            {
                IsBold = true
            }
        };
    }

    /// <summary>
    /// Returns null for any kind except RowHeaders, and ApplyFirstColumnStyle asks only for
    /// RowHeaders. That style is left-aligned and bold, with border 5 set in RGB 128,0,0.
    /// </summary>
    private Style CreateFirstColumnStyle(StyleKind kind)
    {
        Style style = null;
        if (kind == StyleKind.RowHeaders)
        {
            style = new Style(Worksheets);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.SetBorder(5, "Arial", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        }
        return style;
    }

    public override void ApplyFirstColumnStyle()
    {
        SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[] { new CellStylePair(StyleKind.RowHeaders, CreateFirstColumnStyle(StyleKind.RowHeaders)) });
    }

    /// <summary>
    /// Border 5 is added only when HasRowFieldSubtotals holds. ColumnHeaders also gets border 4 and
    /// bold text, so the ColumnSubheading variant has at most border 5.
    /// </summary>
    public Style CreateRowSubheadingStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        if (HasRowFieldSubtotals)
        {
            style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        }
        if (kind == StyleKind.ColumnHeaders)
        {
            style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            style.Font.IsBold = true;
        }
        return style;
    }

    public override void ApplyFirstRowSubheadingStyle()
    {
        // Nothing is set without row field subtotals, so the check inside CreateRowSubheadingStyle
        // always adds border 5 here.
        if (HasRowFieldSubtotals)
        {
            SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnHeaders, CreateRowSubheadingStyle(StyleKind.ColumnHeaders)), new CellStylePair(StyleKind.ColumnSubheading, CreateRowSubheadingStyle(StyleKind.ColumnSubheading)) });
        }
    }

    /// <summary>
    /// MatrixRow and MatrixColumn get the same borders: 5, plus 4 when HasRowFieldSubtotals holds.
    /// Any other kind returns a style with no borders.
    /// </summary>
    public Style CreateSecondRowStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        if (kind == StyleKind.MatrixRow)
        {
            style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            if (HasRowFieldSubtotals)
            {
                style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            }
        }
        else if (kind == StyleKind.MatrixColumn)
        {
            style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            if (HasRowFieldSubtotals)
            {
                style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            }
        }
        return style;
    }

    public override void ApplySecondRowSubheadingStyle()
    {
        // Sets only border 4, on the MatrixRow part, and only with row field subtotals;
        // BuildTableStyle also requires more than two row fields.
        if (HasRowFieldSubtotals)
        {
            Style style = new Style(Worksheets);
            style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.MatrixRow, style) });
        }
    }

    public override void ApplyThirdRowSubheadingStyle()
    {
        // Works like the second level, but BuildTableStyle calls it only with more than three row
        // fields.
        if (HasRowFieldSubtotals)
        {
            Style style = new Style(Worksheets);
            style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.MatrixRow, style) });
        }
    }

    public override void ApplyLastRowSubheadingStyle()
    {
        // Pairs a bordered MatrixRow style with a DataBody style that has no borders, since
        // CreateSecondRowStyle adds borders only for MatrixRow and MatrixColumn.
        SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.MatrixRow, CreateSecondRowStyle(StyleKind.MatrixRow)), new CellStylePair(StyleKind.DataBody, CreateSecondRowStyle(StyleKind.DataBody)) });
    }

    public override Style FirstSubtotalRowStyle()
    {
        // Bold white text on a solid RGB 51,51,51 fill; border 0 uses "Arial", and borders 3 and 4
        // use "Times New Roman".
        Style style = new Style(Worksheets)
        {
            Font = 
            {
                IsBold = true,
                Color = Color.White
            },
            Pattern = BackgroundType.Solid,
            ForegroundColor = Color.FromArgb(51, 51, 51)
        };
        style.SetBorder(0, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(3, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(4, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    public override Style SecondSubtotalRowStyle()
    {
        // Bold text with borders 5 and 0; ThirdSubtotalRowStyle sets the same borders without
        // bold.
        Style style = new Style(Worksheets)
        {
            Font = 
            {
                IsBold = true
            }
        };
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(0, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    public override Style ThirdSubtotalRowStyle()
    {
        Style style = new Style(Worksheets);
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(0, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    public override Style GrandTotalRowStyle()
    {
        // Starts from PivotFormatHelper's black-border style, then adds bold text and a solid RGB
        // 192,192,192 fill.
        Style style = PivotFormatHelper.CreateBlackBorderStyle(Worksheets, "Arial");
        style.Font.IsBold = true;
        style.Pattern = BackgroundType.Solid;
        style.ForegroundColor = Color.FromArgb(192, 192, 192);
        return style;
    }

    public Style CreateColumnSubheadingStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        // RowSubheading cells are left-aligned, bold, rotated 90 and filled RGB 192,192,192, with
        // font size 14 only when there are two or more column fields.
        if (kind == StyleKind.RowSubheading)
        {
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.RotationAngle = 90;
            if (PivotTable.ColumnFields.Count > 1)
            {
                style.Font.Size = 14;
            }
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
        }
        else if (kind == StyleKind.ColumnSubheading)
        {
            // ColumnSubheading cells get borders 5, 3 and 4. With one column field or none, border
            // 3 uses "Arial" and the text is centered; with two or more, it uses "Times New Roman"
            // and alignment is not set here. Any other kind returns a plain style.
            style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            style.SetBorder(3, ((PivotTable.ColumnFields.Count <= 1) ? "Arial" : "Times New Roman"), ColorType.RGB, Color.Black.ToArgb(), 0d);
            style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            if (PivotTable.ColumnFields.Count <= 1)
            {
                style.HorizontalAlignment = TextAlignmentType.Center;
            }
        }
        return style;
    }

    /// <summary>
    /// Adds borders 5 and 4 with "Arial" and border 3 with "Times New Roman" to an existing style.
    /// CreateBaseBorderStyle builds the same set on a new style, so each element gets its own
    /// instance.
    /// </summary>
    internal void ApplyBaseBorders(Style style)
    {
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(3, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
    }

    internal Style CreateBaseBorderStyle()
    {
        Style style = new Style(Worksheets);
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(3, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    public override void ApplyFirstColumnSubheadingStyle()
    {
        SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.RowSubheading, CreateColumnSubheadingStyle(StyleKind.RowSubheading)), new CellStylePair(StyleKind.ColumnSubheading, CreateColumnSubheadingStyle(StyleKind.ColumnSubheading)) });
    }

    /// <summary>
    /// Second and third column subheading levels each get a separate base-border style for their
    /// ColumnSubheading cells.
    /// </summary>
    public override void ApplySecondColumnSubheadingStyle()
    {
        SetElementStyle(TableStyleElementType.SecondColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading, CreateBaseBorderStyle()) });
    }

    public override void ApplyThirdColumnSubheadingStyle()
    {
        SetElementStyle(TableStyleElementType.ThirdColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnSubheading, CreateBaseBorderStyle()) });
    }

    /// <summary>
    /// Every kind is centered; ColumnHeaders gets only border 8, and other kinds get the base
    /// borders.
    /// </summary>
    public Style CreateLastColumnStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        style.HorizontalAlignment = TextAlignmentType.Center;
        if (kind == StyleKind.ColumnHeaders)
        {
            style.SetBorder(8, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        }
        else
        {
            ApplyBaseBorders(style);
        }
        return style;
    }

    public override void ApplyLastColumnSubheadingStyle()
    {
        // Set only when the pivot table has more than one column field.
        if (PivotTable.ColumnFields.Count > 1)
        {
            SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.ColumnHeaders, CreateLastColumnStyle(StyleKind.ColumnHeaders)), new CellStylePair(StyleKind.ColumnSubheading, CreateLastColumnStyle(StyleKind.ColumnSubheading)) });
        }
    }

    /// <summary>
    /// RowSubheading is left-aligned, bold and rotated 90; ColumnHeaders gets the base borders;
    /// other kinds stay plain.
    /// </summary>
    public Style CreateSubtotalColumnStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        if (kind == StyleKind.RowSubheading)
        {
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.RotationAngle = 90;
        }
        else if (kind == StyleKind.ColumnHeaders)
        {
            ApplyBaseBorders(style);
        }
        return style;
    }

    public override void ApplyFirstSubtotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.FirstSubtotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.RowSubheading, CreateSubtotalColumnStyle(StyleKind.RowSubheading)), new CellStylePair(StyleKind.ColumnHeaders, CreateSubtotalColumnStyle(StyleKind.ColumnHeaders)) });
    }

    /// <summary>
    /// Borders 5, 3 and 4 all use "Arial" here, unlike the base borders, where border 3 uses "Times
    /// New Roman". ThirdSubtotalColumnStyle builds the same style.
    /// </summary>
    public override Style SecondSubtotalColumnStyle()
    {
        Style style = new Style(Worksheets);
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(3, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    public override Style ThirdSubtotalColumnStyle()
    {
        Style style = new Style(Worksheets);
        style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(3, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        style.SetBorder(4, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
        return style;
    }

    /// <summary>
    /// ColumnHeaders is left-aligned, with border 5 in "Arial" and borders 3 and 4 in "Times New
    /// Roman". RowSubheading is bold and rotated 90, and other kinds stay plain.
    /// </summary>
    public Style CreateGrandTotalColumnStyle(StyleKind kind)
    {
        Style style = new Style(Worksheets);
        if (kind == StyleKind.ColumnHeaders)
        {
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetBorder(5, "Arial", ColorType.RGB, Color.Black.ToArgb(), 0d);
            style.SetBorder(3, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
            style.SetBorder(4, "Times New Roman", ColorType.RGB, Color.Black.ToArgb(), 0d);
        }
        else if (kind == StyleKind.RowSubheading)
        {
            style.Font.IsBold = true;
            style.RotationAngle = 90;
        }
        return style;
    }

    /// <summary>
    /// Each kind gets its own new style from CreateGrandTotalColumnStyle.
    /// </summary>
    public override void ApplyGrandTotalColumnStyle()
    {
        SetElementStyle(TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair(StyleKind.RowSubheading, CreateGrandTotalColumnStyle(StyleKind.RowSubheading)), new CellStylePair(StyleKind.ColumnHeaders, CreateGrandTotalColumnStyle(StyleKind.ColumnHeaders)) });
    }
}
