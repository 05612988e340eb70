/*
 * Holds a page count, starting at zero, for print preview.
 */
namespace Aspose.Cells.Rendering
{
    internal class PrintingPreviewInfo
    {
        internal int PageCount = 0;

        internal PrintingPreviewInfo()
        {
        }
    }
}
