/*
 * Distinguishes the Excel 97 to 2003 file category from the 2007 to 2010 one.
 */
namespace Aspose.Cells
{
    internal enum ExcelCategory
    {
        Excel97To2003,
        Excel2007To2010
    }
}
