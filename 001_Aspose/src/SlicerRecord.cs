/*
 * Serializes a slicer into a record of type 1083: one flag byte, four 4-byte integers and up to
 * four strings. The buffer size is computed first and must match exactly what the later writes
 * consume, so the conditions for each string appear twice and must stay in step.
 */
using Aspose.Cells.Slicers;
using System;
using System.Text;

sealed class SlicerRecord: RecordBase
{
    internal SlicerRecord(Slicer c)
    {
        this.syh    = 1083;
        // 17 covers the flag byte and the four integers; each present string adds 4 bytes plus 2
        // per character, so a 7-character name adds 18.
        int size = 17;
        string text = c.Name;
        if (text != null)
        {
            size += text.Length * 2 + 4;
        }
        text = c.chvm.chvw;
        if (text != null)
        {
            size += text.Length * 2 + 4;
        }
        text = c.Caption;
        if (text != null)
        {
            size += text.Length * 2 + 4;
        }
        text = c.chvq();
        if (text != null && !text.Equals(StringTable.xjd(-301095596)))
        {
            size += text.Length * 2 + 4;
        }
        syg         = new byte[size];
        // Flag bits: 1 for chvc, 2 when a caption exists, 4 when the last string is written, 8 for
        // a locked position.
        if (c.chvc)
        {
            syg[0]   |= 1;
        }
        if (c.Caption != null)
        {
            syg[0]   |= 2;
        }
        // As in the size check, an empty non-default value sets this flag and is written below.
        if (c.chvq() != null && !c.chvq().Equals(StringTable.xjd(-301095596)))
        {
            syg[0]   |= 4;
        }
        if (c.LockedPosition)
        {
            syg[0]   |= 8;
        }
        int offset         = 1;
        Array.Copy(BitConverter.GetBytes(c.chva), 0, syg, offset, 4);
        offset             += 4;
        Array.Copy(BitConverter.GetBytes(c.chvb), 0, syg, offset, 4);
        offset             += 4;
        Array.Copy(BitConverter.GetBytes(c.chvk), 0, syg, offset, 4);
        offset             += 4;
        Array.Copy(BitConverter.GetBytes(c.chve), 0, syg, offset, 4);
        offset             += 4;
        // Strings follow the integers in the same order they were counted: name, chvm.chvw,
        // caption, then the non-default value.
        text             = c.Name;
        if (text != null)
        {
            offset         = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
        }
        text             = c.chvm.chvw;
        if (text != null)
        {
            offset         = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
        }
        text             = c.Caption;
        if (text != null)
        {
            offset         = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
        }
        text             = c.chvq();
        if (text != null && !text.Equals(StringTable.xjd(-301095596)))
        {
            offset         = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
        }
    }
}
