/*
 * Builds the 2-byte body of record 85 straight from the width, in the byte order BitConverter
 * produces on the running platform.
 */
namespace Aspose.Cells.Record
{
    internal class DefColWidthRecord : BIFFRecord
    {
        internal DefColWidthRecord(ushort defColWidth)
        {
            Identifier = 85;
            Length = 2;
            data = System.BitConverter.GetBytes(defColWidth);
        }
    }
}
