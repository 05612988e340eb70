/*
 * Builds a type-362 record whose payload is a 4-byte count followed by three 4-byte integers for
 * each item in the worksheet collection's list.
 */
using Aspose.Cells;

/// <summary>
/// Represents a record that lists the book index and sheet range of each entry.
/// </summary>
sealed class SheetPositionRecord : RecordBase
{
    internal SheetPositionRecord(Aspose.Cells.WorksheetCollection c)
    {
        this.RecordType2 = 362;
        int num = 0;
        int count = c.cjev().Count;
        // Twelve bytes per item plus the count; two items give 4 + 24 = 28 bytes.
        this.Payload = new byte[4 + (count * 0xc)];
        System.Array.Copy(System.BitConverter.GetBytes(count), 0, this.Payload, 0, 4);
        num += 4;
        for (int i = 0; i < count; i++)
        {
            ArrayCellInfo item = c.cjev()[i];
            // Each value is cut to 16 bits and sign-extended, so 65535 is written as -1.
            System.Array.Copy(System.BitConverter.GetBytes((int)(short)item.BookIndex), 0, this.Payload, num, 4);
            num += 4;
            System.Array.Copy(System.BitConverter.GetBytes((int)(short)item.bfti), 0, this.Payload, num, 4);
            num += 4;
            System.Array.Copy(System.BitConverter.GetBytes((int)(short)item.LastSheet), 0, this.Payload, num, 4);
            num += 4;
        }
    }
}
