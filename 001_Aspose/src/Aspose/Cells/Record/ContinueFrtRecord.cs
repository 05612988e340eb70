/*
 * Declares BIFF record 0x0812 with a 4-byte length and no payload set here.
 */
namespace Aspose.Cells.Record
{
    internal class ContinueFrtRecord : BIFFRecord
    {
        internal ContinueFrtRecord()
        {
            Identifier = 0x0812;
            Length = 4;
        }
    }
}
