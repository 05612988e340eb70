/*
 * Supplies one fixed pivot table style. The constructor creates the table style under a name taken
 * from StringTable, and each overridden method builds a new Style, bound to the same Worksheets,
 * for one table element. Header-like elements use a black or 51,51,51 fill with white bold text.
 * The subtotal rows step down from a light yellow fill to plain bold to gray text. The two Apply
 * methods register several styles per element through SetElementStyle, pairing a StyleKind with a
 * style from BuildElementStyle or BuildSubheadingStyle.
 */
using System.Runtime.CompilerServices;
internal sealed class PivotStyleFactory : PivotTableStyleBuilder
{
    internal PivotStyleFactory(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable)
    {
        this.CreateTableStyle(StringTable.xjd(-301173583));
    }
    public override Aspose.Cells.Style HeaderRowStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
        {
            Font = { IsBold = true, Size = 12, Color = System.Drawing.Color.White },
            Pattern = Aspose.Cells.BackgroundType.Solid,
            ForegroundColor = System.Drawing.Color.Black
        };
        style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override Aspose.Cells.Style FirstSubtotalRowStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
        {
            Font = { IsBold = true, Size = 12 }
        };
        style.chyq(0, StringTable.xjd(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // FromArgb with three arguments sets red, green and blue at full opacity, giving a pale
        // yellow fill.
        style.ForegroundColor = System.Drawing.Color.FromArgb(255, 255, 204);
        return style;
    }
    public override Aspose.Cells.Style SecondSubtotalRowStyle()
    {
        return new Aspose.Cells.Style(Worksheets) {
            Font = { IsBold = true }
        };
    }
    public override Aspose.Cells.Style ThirdSubtotalRowStyle()
    {
        return new Aspose.Cells.Style(Worksheets)
        {
            Font = { IsBold = true, Color = System.Drawing.Color.FromArgb(51, 51, 51) }
        };
    }
    public Aspose.Cells.Style BuildElementStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        // Kinds 10 and 30 get bold white text on a 51,51,51 fill plus an extra chyq call with
        // index 7. Every kind, these two included, then gets the index-0 call below.
        if (kind == (StyleKind)10 || kind == (StyleKind)30)
        {
            style.Font.IsBold = true;
            style.Font.Color = System.Drawing.Color.White;
            style.Pattern = Aspose.Cells.BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 51);
            style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        }
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override void ApplyFirstRowSubheadingStyle()
    {
        // The middle pair's kind switches between 10 and 21 on HasRowFieldSubtotals, but its style
        // is always built for kind 10, so it gets the dark fill either way.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[] {
            new CellStylePair((StyleKind)(30), BuildElementStyle((StyleKind)(30))),
            new CellStylePair((StyleKind)(HasRowFieldSubtotals ? 10 : 21), BuildElementStyle((StyleKind)10)),
            new CellStylePair((StyleKind)(0), BuildElementStyle((StyleKind)(0)))
        });
    }
    public override Aspose.Cells.Style SecondRowSubheadingStyle()
    {
        return new Aspose.Cells.Style(Worksheets) {
            Font = { IsBold = true }
        };
    }
    public Aspose.Cells.Style BuildSubheadingStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.Font.IsBold = true;
        // Only kind 30 gets the silver 192,192,192 fill; any other kind stays bold with no fill.
        if (kind == (StyleKind)30)
        {
            style.Pattern = Aspose.Cells.BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192);
        }
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override void ApplyThirdRowSubheadingStyle()
    {
        // Kind 12 is neither 10 nor 30, so BuildElementStyle gives it only the index-0 chyq call,
        // with no fill and no bold.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[] {
            new CellStylePair((StyleKind)(30), BuildSubheadingStyle((StyleKind)(30))),
            new CellStylePair((StyleKind)(12), BuildElementStyle((StyleKind)(12)))
        });
    }
    public override Aspose.Cells.Style GrandTotalRowStyle()
    {
        // Differs from the header row in size 11, a 51,51,51 fill instead of black, left alignment
        // and no chyq call.
        return new Aspose.Cells.Style(Worksheets) {
            Font = { IsBold = true, Size = 11, Color = System.Drawing.Color.White }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(51, 51, 51), HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left
        };
    }
}
