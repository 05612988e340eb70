/*
 * Marks the end of one pivot rule filter, setting only the record type and no data.
 */
namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtEndPRFilterRecord : XlsbRecord
    {
        internal XlsbBrtEndPRFilterRecord()
        {
            identifier = 252;
        }
    }
}
