/*
 * Defines the pivot table style preset PivotStyleMedium9: the constructor creates the table style,
 * and the methods supply a Style for each table element. The overrides return the header, subtotal
 * and grand total styles directly. The Apply methods build styles for each kind with helper
 * builders and register them through SetElementStyle as pairs of StyleKind and Style. Each call
 * creates a new Style bound to the builder's worksheets.
 */
using System.Windows;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System.Data.SqlTypes;
using System.Drawing;


internal sealed class PivotTableStyleBuilder7 : PivotTableStyleBuilder
{
    internal PivotTableStyleBuilder7(WorksheetCollection c, Aspose.Cells.Pivot.PivotTable e) : base(c, e)
    {
        CreateTableStyle(@"PivotStyleMedium9");
    }

    /// <summary>
    /// FillDirection aligns left and LabelText aligns right; any other kind gets a Style with no
    /// changes.
    /// </summary>
    public Style BuildAlignmentStyle(StyleKind c)
    {
        Style e = new Style(Worksheets);
        switch (c)
        {
            case StyleKind.FillDirection:
            {
                e.HorizontalAlignment = TextAlignmentType.Left;
                break;
            }

            case StyleKind.LabelText:
            {
                e.HorizontalAlignment = TextAlignmentType.Right;
                break;
            }
        }

        return e;
    }

    public override void ApplyWholeTableStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[] {new CellStylePair(StyleKind.FillDirection, BuildAlignmentStyle(StyleKind.FillDirection)), new CellStylePair(StyleKind.LabelText, BuildAlignmentStyle(StyleKind.LabelText))});
    }

    /// <summary>
    /// Bold white text on a solid black fill; GrandTotalRowStyle returns an identical style.
    /// </summary>
    public override Style HeaderRowStyle()
    {
        return new Style(Worksheets) {Font = {IsBold = true, Color = Color.White}, Pattern = BackgroundType.Solid, ForegroundColor = Color.Black};
    }

    /// <summary>
    /// The subtotal levels step down: the first is bold on a solid light grey (192, 192, 192) fill,
    /// the second is bold with a black bottom border, and the third is bold grey text with a grey
    /// bottom border.
    /// </summary>
    public override Style FirstSubtotalRowStyle()
    {
        return new Style(Worksheets) {Font = {IsBold = true}, Pattern = BackgroundType.Solid, ForegroundColor = Color.FromArgb(192, 192, 192)};
    }

    public override Style SecondSubtotalRowStyle()
    {
        Style e = new Style(Worksheets) {Font = {IsBold = true}};
        e.SetBorderLine(5, @"Bottom", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return e;
    }

    public override Style ThirdSubtotalRowStyle()
    {
        Style e = new Style(Worksheets) {Font = {IsBold = true, Color = Color.FromArgb(128, 128, 128)}};
        e.SetBorderLine(5, @"Bottom", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 128, 128).ToArgb(), 0d);
        return e;
    }

    /// <summary>
    /// Only ColorBackground gets bold text on a solid light grey fill; other kinds return a plain
    /// Style.
    /// </summary>
    public Style BuildHighlightedRowStyle(StyleKind c)
    {
        Style e = new Style(Worksheets);
        switch (c)
        {
            case StyleKind.ColorBackground:
            {
                e.Font.IsBold = true;
                e.Pattern = BackgroundType.Solid;
                e.ForegroundColor = Color.FromArgb(192, 192, 192);
                break;
            }
        }

        return e;
    }

    public override void ApplyFirstRowSubheadingStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[] {new CellStylePair(StyleKind.ColorBackground, BuildHighlightedRowStyle(StyleKind.ColorBackground))});
    }

    /// <summary>
    /// Every kind is bold, and ColorBackground also gets a bottom border in RGB (102, 102, 153).
    /// The ColumnName entry registered below therefore differs only by lacking that border.
    /// </summary>
    public Style BuildSecondRowStyle(StyleKind c)
    {
        Style e = new Style(Worksheets);
        e.Font.IsBold = true;
        switch (c)
        {
            case StyleKind.ColorBackground:
            {
                e.Font.IsBold = true;
                e.SetBorderLine(0, @"Bottom", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(102, 102, 153).ToArgb(), 0d);
                break;
            }
        }

        return e;
    }

    public override void ApplySecondRowSubheadingStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[] {new CellStylePair(StyleKind.ColorBackground, BuildSecondRowStyle(StyleKind.ColorBackground)), new CellStylePair(StyleKind.ColumnName, BuildSecondRowStyle(StyleKind.ColumnName))});
    }

    /// <summary>
    /// The kind argument is ignored, so both entries registered for the third subheading get the
    /// same bold grey style.
    /// </summary>
    public Style BuildThirdRowStyle(StyleKind c)
    {
        return new Style(Worksheets) {Font = {IsBold = true, Color = Color.FromArgb(128, 128, 128)}};
    }

    public override void ApplyThirdRowSubheadingStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[] {new CellStylePair(StyleKind.ColorBackground, BuildThirdRowStyle(StyleKind.ColorBackground)), new CellStylePair(StyleKind.ColumnName, BuildThirdRowStyle(StyleKind.ColumnName))});
    }

    /// <summary>
    /// Ignores its argument and returns bold dark grey (51, 51, 51) text; only the RowName kind is
    /// registered with it.
    /// </summary>
    public Style BuildLastRowStyle(StyleKind c)
    {
        return new Style(Worksheets) {Font = {IsBold = true, Color = Color.FromArgb(51, 51, 51)}};
    }

    public override void ApplyLastRowSubheadingStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading, new CellStylePair[] {new CellStylePair(StyleKind.RowName, BuildLastRowStyle(StyleKind.RowName))});
    }

    public override Style GrandTotalRowStyle()
    {
        return new Style(Worksheets) {Font = {IsBold = true, Color = Color.White}, Pattern = BackgroundType.Solid, ForegroundColor = Color.Black};
    }
}
