/// <summary>
/// Serializes a revision cell comment as record type 416 and builds the payload in the constructor.
/// The buffer is sized from the comment text and filled in sequence: RevisionRecord's header, two
/// 32-bit values, a kind byte, a 16-bit flag word, 16 bytes from chiu, two more 32-bit values, then
/// the text.
/// </summary>
internal sealed class RevisionCommentRecord : RecordBase
{
    [FieldFlagAttribute]
    private Aspose.Cells.Revisions.RevisionCellComment comment;

    [FieldFlagAttribute]
    private Aspose.Cells.Workbook workbook;

    internal RevisionCommentRecord(Aspose.Cells.Revisions.RevisionCellComment comment, Aspose.Cells.Workbook workbook)
    {
        this.comment = comment;
        this.workbook = workbook;
        this.syh = 416;
        this.WriteRecord();
    }

    private void WriteRecord()
    {
        int num2 = comment.chjc() == null ? ((int)0) : (comment.chjc().Length * 2);
        // Uses 50 fixed bytes plus a 4-byte length and two bytes per character, so a 5-character
        // text gives 64 bytes and a null text 54.
        int num = 50 + (4 + num2);
        this.syg = new byte[num];
        RevisionRecord record = new RevisionRecord(comment);
        int num3 = record.WriteTo(this.syg);
        System.Array.Copy(System.BitConverter.GetBytes(comment.chiv), 0, this.syg, num3, 4);
        num3 += 4;
        System.Array.Copy(System.BitConverter.GetBytes(comment.chiw), 0, this.syg, num3, 4);
        num3 += 4;
        // Writes 1 when chir is zero and 2 otherwise; the offset then skips two bytes, so the
        // second stays zero.
        this.syg[num3] = (byte)((comment.chir == 0) ? (1) : 2);
        num3 += 2;
        int value = 0;
        if (comment.chis)
        {
            value = (value | 2);
        }

        if (comment.chix)
        {
            value = (value | 0x80);
        }

        if (comment.chiy)
        {
            value = (value | 0x100);
        }

        value = (value | 0x800);
        // Bit 0x800 is always set, and only the low two bytes of the int are copied.
        System.Array.Copy(System.BitConverter.GetBytes(value), 0, this.syg, num3, 2);
        num3 += 2;
        System.Array.Copy(comment.chiu, 0, this.syg, num3, 16);
        num3 += 16;
        System.Array.Copy(System.BitConverter.GetBytes(comment.chjb), 0, this.syg, num3, 4);
        num3 += 4;
        System.Array.Copy(System.BitConverter.GetBytes(comment.chiz - comment.chjb), 0, this.syg, num3, 4);
        num3 += 4;
        BinaryRecordCodec.WriteEmptyableString(this.syg, num3, comment.chjc());
    }
}
