using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("Int8Array")]
[Scope(ElementKind.Class)]
sealed class Int8Array : TypedBuffer<sbyte>
{
    [Tag("BYTES_PER_ELEMENT")]
    public static readonly byte BYTES_PER_ELEMENT = 1;

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get or set.</param>
    /// <value>The element at the specified index.</value>
    public override sbyte this[int index]
    {
        get
        {
            // The element's byte position is ByteOffset plus index times one, so index 3 at offset
            // 8 reads byte 11; no bounds check appears in this code.
            return ArrayBuffer.ReadSByte(Buffer, ByteOffset + ((index) * BYTES_PER_ELEMENT));
        }
        set
        {
            ArrayBuffer.WriteSByte(Buffer, ByteOffset + ((index) * BYTES_PER_ELEMENT), value);
        }
    }
}
