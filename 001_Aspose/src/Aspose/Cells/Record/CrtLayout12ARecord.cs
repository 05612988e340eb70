/*
 * Declares BIFF record 0x8A7, setting only its identifier.
 */
namespace Aspose.Cells.Record
{
    internal class CrtLayout12ARecord : BIFFRecord
    {
        internal CrtLayout12ARecord()
        {
            Identifier = 0x8A7;
        }
    }
}
