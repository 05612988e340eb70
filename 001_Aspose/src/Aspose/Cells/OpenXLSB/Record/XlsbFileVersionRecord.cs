/*
 * Writes a fixed 48-byte file version payload. It begins with 16 zero bytes, followed by four wide
 * strings whose sizes add up exactly: 8 + 6 + 6 + 12 = 32 bytes.
 */
namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbFileVersionRecord : XlsbRecord
    {
        internal XlsbFileVersionRecord()
        {
            this.identifier = 0x80;
            this.data = new byte[0x30];
            int startIndex = 0x10;
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, "xl");
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, "4");
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, "4");
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, "4505");
        }
    }
}
