/*
 * Kind of break placed before an element: automatic, column or page, with Auto as zero.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSBreakBeforeType
    {
        Auto,
        Column, 
        Page
    }
}
