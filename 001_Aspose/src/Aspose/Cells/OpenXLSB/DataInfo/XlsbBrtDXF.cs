/*
 * Pairs a Style created for the given worksheet collection with a flag, and exposes that style's
 * font directly.
 */
namespace Aspose.Cells.OpenXLSB.DataInfo
{
    internal class XlsbBrtDXF
    {
        internal bool IsRangeBorder;

        internal Style Style;

        internal XlsbBrtDXF(WorksheetCollection sheets)
        {
            Style = new Style(sheets); 
        }

        internal Font Font
        {
            get
            {
                return Style.Font;
            }
        }
    }
}
