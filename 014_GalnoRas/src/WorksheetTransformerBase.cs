/*
 * Wraps a loaded Aspose.Cells workbook: it counts pages by worksheet and changes sheet visibility
 * and cell borders in place.
 */
using Aspose.Cells;
using System.Linq;

#region Conversion groups

internal abstract class WorksheetTransformerBase : LoadedDocument<Workbook>
{
    protected WorksheetTransformerBase(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings) { }

    public override int GetPageCount2()
    {
        // Each worksheet counts as a page unless its name is exactly tableProperties, compared
        // case-sensitively. Five sheets, one of them named that way, give 4.
        return GetDocument().Worksheets.Count(o => o.Name!="tableProperties");
    }

    public void ShowAllSheets()
    {
        foreach (Worksheet worksheet in GetDocument().Worksheets)
            worksheet.IsVisible = true;
    }

    public void ApplyBorders()
    {
        Aspose.Cells.Style borderstyle = GetDocument().CreateStyle();
        borderstyle.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
        borderstyle.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
        borderstyle.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
        borderstyle.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
        // The StyleFlag limits the change to borders, so all other cell formatting in each sheet's
        // display range is kept.
        foreach (Worksheet worksheet in GetDocument().Worksheets)
        { worksheet.Cells.MaxDisplayRange.ApplyStyle(borderstyle, new StyleFlag { Borders = true }); }
    }
}

#endregion Conversion groups
