/*
 * Serializes a Name into the byte array syg; the constructor sets syh to 39. Serialize first sizes
 * the record using the same conditions it later writes with, so the two passes must stay in step.
 * The record holds a 9-byte header, the text, the definition bytes or 8 empty bytes, the comment,
 * and four more strings only when cfzp is true and cfzm is false. Each string counts four bytes
 * plus two per char, and a null one counts four.
 */
using System;
using Aspose.Cells;
internal sealed class NameRecord5 : RecordBase
{
    internal NameRecord5()
    {
        this.syh = 39;
    }
    internal void Serialize(Name name)
    {
        bool isFlagged = name.cfzd();
        // When flagged with a zero cfzc, this calls cfzb(25) and, if there is no definition,
        // stores a fixed 10-byte default before sizing starts, so the cfze call below sees it.
        if (isFlagged && name.cfzc() == 0u)
        {
            name.cfzb(25);
            if (name.cfze() == null)
            {
                name.cfzb(new byte[] { 2, 0, 0, 0, 28, 29, 0, 0, 0, 0 });
            }
        }
        // Header layout: 4 bytes from cfzc, 1 from cfzk, then 4 from SheetIndex - 1.
        int size = 9;
        string text = name.Text;
        if (text != null)
        {
            // Example: text "Ab" adds 8 bytes, giving a 29-byte record when there is no
            // definition, no comment and no extra strings.
            size += text.Length * 2 + 4;
        }
        else
        {
            size += 4;
        }
        byte[] definition = name.cfze();
        byte[] definitionCopy = null;
        if (definition != null)
        {
            // The definition is copied, so the bytes written later do not depend on the array that
            // cfze returned.
            definitionCopy = new byte[definition.Length];
            if (definitionCopy != null)
            {
                Array.Copy(definition, 0, definitionCopy, 0, definition.Length);
                size += definitionCopy.Length;
            }
        }
        else
        {
            // With no definition, 8 bytes are still reserved and left as zero.
            size += 8;
        }
        if (name.Comment != null)
        {
            size += name.Comment.Length * 2 + 4;
        }
        else
        {
            size += 4;
        }
        if (name.cfzp() && !name.cfzm())
        {
            if (name.cfzf() != null)
            {
                size += name.cfzf().Length * 2 + 4;
            }
            else
            {
                size += 4;
            }
            if (name.cfzg() != null)
            {
                size += name.cfzg().Length * 2 + 4;
            }
            else
            {
                size += 4;
            }
            if (name.cfzh() != null)
            {
                size += name.cfzh().Length * 2 + 4;
            }
            else
            {
                size += 4;
            }
            if (name.cfzi() != null)
            {
                size += name.cfzi().Length * 2 + 4;
            }
            else
            {
                size += 4;
            }
        }
        // A new array starts zeroed, which the skipped definition slot relies on.
        this.syg = new byte[size];
        Array.Copy(BitConverter.GetBytes((int)name.cfzc()), 0, this.syg, 0, 4);
        if (isFlagged)
        {
            // Overwrites byte 2 of the cfzc value copied just above.
            this.syg[2] = 2;
        }
        this.syg[4] = name.cfzk();
        // SheetIndex is stored minus one, so index 0 writes -1.
        Array.Copy(BitConverter.GetBytes(name.SheetIndex - 1), 0, this.syg, 5, 4);
        int offset = 9;
        // Each write helper returns the offset just past what it wrote, which chains the fields in
        // order.
        offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, text);
        if (definitionCopy != null)
        {
            Array.Copy(definitionCopy, 0, this.syg, offset, definitionCopy.Length);
            offset += definitionCopy.Length;
        }
        else
        {
            offset += 8;
        }
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, name.Comment);
        if (name.cfzp() && !name.cfzm())
        {
            offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, name.cfzf());
            offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, name.cfzg());
            offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, name.cfzh());
            offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, name.cfzi());
        }
    }
}
