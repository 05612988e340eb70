/*
 * Holds one filter value as a wide string starting at offset 0, sized at four bytes plus two per
 * character.
 */
using Aspose.Cells.Internal;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbFilterRecord : XlsbRecord
    {
        internal XlsbFilterRecord(string str)
        {
            this.identifier = 0xa7;
            this.data = new byte[(str.Length * 2) + 4];
            int startIndex = 0;
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, str);
        }
    }
}
