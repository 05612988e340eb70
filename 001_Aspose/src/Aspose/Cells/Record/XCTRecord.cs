/*
 * Four-byte record with id 0x0059 whose body is left all zero.
 */
namespace Aspose.Cells.Record
{
    internal class XCTRecord : BIFFRecord
    {
        internal XCTRecord()
        {
            this.Identifier = 0x0059;
            this.Length = 4;
            data = new byte[4];
        }
    }
}
