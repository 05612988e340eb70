/*
 * Closes a list of pivot rule filters, setting only the record type and no data.
 */
namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtEndPRFiltersRecord : XlsbRecord
    {
        internal XlsbBrtEndPRFiltersRecord()
        {
            identifier = 250;
        }
    }
}
