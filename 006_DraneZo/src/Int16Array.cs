/*
 * Typed view that reads and writes 16-bit integers in an underlying byte buffer, two bytes per
 * element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("Int16Array")]
[Scope(ElementKind.Class)]
internal sealed class Int16Array : TypedBuffer<short>
{
    [Tag("BYTES_PER_ELEMENT")]
    public static readonly byte BytesPerElement = 2;

    public override short this[int index]
    {
        get
        {
            // The element index becomes a byte position: with ByteOffset 4, index 3 reads at byte
            // 4 + 3 * 2 = 10.
            return ArrayBuffer.ReadInt16(Buffer, ByteOffset + index * BytesPerElement);
        }
        set
        {
            ArrayBuffer.WriteInt16(Buffer, ByteOffset + index * BytesPerElement, value);
        }
    }
}
