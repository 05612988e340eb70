/// <summary>
/// Serializes a table into a binary record body held in syg, with syh set to 343. The constructor
/// sizes the buffer from three optional strings. It then writes the cell area, integer properties
/// and a flags byte at fixed offsets below 64, the strings from offset 64, and three four-byte
/// marker copies after them.
/// </summary>
internal sealed class TableObjectRecord : RecordBase
{
    internal TableObjectRecord(Aspose.Cells.Tables.ListObject table)
    {
        this.syh = 343;
        // The size is 88 plus two bytes per character of each non-null string. For example, a
        // 6-character string, a 3-character string and a null comment give 88 + 12 + 6 = 106.
        int size = 88;
        byte[] marker = new byte[] { 255, 255, 255, 255 };
        string text = table.cidy();
        if (text != null)
        {
            size += text.Length * 2;
        }
        text = table.cier();
        if (text != null)
        {
            size += text.Length * 2;
        }
        text = table.Comment;
        if (text != null)
        {
            size += text.Length * 2;
        }
        this.syg = new byte[size];
        byte flags = 0;
        // The cell area is written from offset 0; the next field starts at 16.
        BinaryRecordCodec.WriteCellArea(this.GetCellArea(table), this.syg, 0);
        // BitConverter gives four bytes in machine byte order, so the integer fields sit at 16,
        // 20, 24 and so on.
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(FormatCodeConverter.TableSourceToCode(table.DataSourceType)),
            0,
            (System.Array)this.syg,
            16,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cidk()),
            0,
            (System.Array)this.syg,
            20,
            4
        );
        // A cien() of -1 is stored as 1.
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cien() == -1 ? 1 : table.cien()),
            0,
            (System.Array)this.syg,
            24,
            4
        );
        // If cick is zero or negative, bytes 28–31 stay zero from the newly created array.
        if (table.cick > 0)
        {
            System.Array.Copy(
                (System.Array)System.BitConverter.GetBytes(table.cick),
                0,
                (System.Array)this.syg,
                28,
                4
            );
        }
        // Flag bits are cied 1, ciee 2, ciec 8 and cieh 16, so cied and cieh alone give 17. Bytes
        // 33–35 stay zero.
        if (table.cied())
        {
            flags |= 1;
        }
        if (table.ciee())
        {
            flags |= 2;
        }
        if (table.cieh())
        {
            flags |= 16;
        }
        if (table.ciec())
        {
            flags |= 8;
        }
        this.syg[32] = flags;
        // Six integers follow back to back at offsets 36 through 56.
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cicy),
            0,
            (System.Array)this.syg,
            36,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cicz),
            0,
            (System.Array)this.syg,
            40,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cida),
            0,
            (System.Array)this.syg,
            44,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cidb),
            0,
            (System.Array)this.syg,
            48,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cidc),
            0,
            (System.Array)this.syg,
            52,
            4
        );
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(table.cidd),
            0,
            (System.Array)this.syg,
            56,
            4
        );
        // A value of -1 leaves bytes 60–63 zero rather than storing -1.
        if (table.cido() != -1)
        {
            System.Array.Copy(
                (System.Array)System.BitConverter.GetBytes(table.cido()),
                0,
                (System.Array)this.syg,
                60,
                4
            );
        }
        // The strings are written in the same order their lengths were summed, and each call
        // returns the offset just past its output.
        int offset = 64;
        text = table.cidy();
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, text);
        text = table.cier();
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, text);
        text = table.Comment;
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, text);
        // Three marker copies follow the comment string.
        System.Array.Copy((System.Array)marker, 0, (System.Array)this.syg, offset, 4);
        offset += 4;
        System.Array.Copy((System.Array)marker, 0, (System.Array)this.syg, offset, 4);
        offset += 4;
        System.Array.Copy((System.Array)marker, 0, (System.Array)this.syg, offset, 4);
        offset += 4;
    }

    private Aspose.Cells.CellArea GetCellArea(Aspose.Cells.Tables.ListObject table)
    {
        return new Aspose.Cells.CellArea
        {
            StartRow = table.StartRow,
            StartColumn = table.StartColumn,
            EndRow = table.EndRow,
            EndColumn = table.EndColumn
        };
    }
}
