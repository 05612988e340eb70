/*
 * Holds one merged cell range and a reference to another such range; IsHeader is true only for the
 * range's top-left cell.
 */
namespace Aspose.Cells.HTML
{
    class HtmlMergedArea
    {

       
        internal CellArea CellArea;
        internal HtmlMergedArea Header;

        internal HtmlMergedArea(CellArea ca)
        {
            this.CellArea = ca;
        }


  

        internal bool IsHeader(int row, int column)
        {
            return this.CellArea.StartRow == row && this.CellArea.StartColumn == column;
        }
    }
}
