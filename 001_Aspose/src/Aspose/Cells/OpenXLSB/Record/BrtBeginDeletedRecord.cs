/*
 * Builds record 453 for a query table field. Its payload is only the field name as a wide string,
 * sized at four bytes plus two per character.
 */
using Aspose.Cells.Core;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class BrtBeginDeletedRecord : XlsbRecord
    {
        internal BrtBeginDeletedRecord(QueryTableField field)
        {
            identifier = 453;
            data = new byte[4 + field._Name.Length * 2];
            XlsbHelper.WriteXLWideString(data, 0, field._Name);
        }
    }
}
