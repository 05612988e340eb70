/*
 * Writes a tagged block of stream offsets. The stream position at write time becomes the base
 * offset, the first stored offset is written relative to it, and entries from the third on are
 * written as 16-bit differences from the entry before.
 */
using System.Collections;

internal sealed class PageBreaksRecord : TaggedBlock
{
    private ArrayList offsets;

    private long baseOffset;

    internal PageBreaksRecord()
    {
        SetTag((short)215);
    }

    internal long GetBaseOffset()
    {
        return baseOffset;
    }

    internal void SetOffsets(ArrayList c)
    {
        offsets = c;
    }

    internal override void Serialize(BinaryStreamWriter c)
    {
        // Captured before any bytes are written, so GetBaseOffset reports where this block starts;
        // SetOffsets must have been called first or reading offsets.Count throws.
        baseOffset = c.GetPosition();
        if (offsets.Count > 0)
        {
            SetSize((short)(2 * offsets.Count));
            c.WriteShort(GetTag());
            c.WriteShort(GetSize());
            int num = offsets.Count;
            for (int i = 0; i < num; i++)
            {
                uint num2 = (uint)offsets[i];
                if (i == 0)
                {
                    c.WriteUInt((uint)baseOffset - num2);
                }
                else if (i > 1)
                {
                    c.WriteUShort((ushort)(num2 - (uint)offsets[i - 1]));
                }
            }
        }
        else
        {
            // With no offsets the block still has a 4-byte body holding a single zero int.
            c.WriteShort(GetTag());
            c.WriteTruncatedShort(4);
            c.WriteInt(0);
        }
    }
}
