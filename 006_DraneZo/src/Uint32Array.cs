/*
 * Script- and COM-visible view of a byte buffer as unsigned 32-bit elements, each read or written
 * four bytes at a time.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("Uint32Array")]
[Priority((PriorityLevel)1)]
internal sealed class Uint32Array : TypedArrayBase<uint>
{
    [DomName("BYTES_PER_ELEMENT")]
    public static readonly byte BYTES_PER_ELEMENT = 4;

    public override uint this[int index]
    {
        get
        {
            // Index 3 with a ByteOffset of 8 starts at byte 8 + 3 × 4 = 20.
            return ByteBuffer3.ReadUInt32(Buffer, ByteOffset + index * BYTES_PER_ELEMENT);
        }
        set
        {
            ByteBuffer3.WriteUInt32(Buffer, ByteOffset + index * BYTES_PER_ELEMENT, value);
        }
    }
}
