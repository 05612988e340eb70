using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents an array of 32-bit two’s complement signed integer values.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("Int32Array")]
[Priority(PriorityLevel.Low)]
internal sealed class Int32Array : TypedArrayBase<int>
{
    /// <summary>
    /// Gets integer, representing the byte size of each element in the array.
    /// </summary>
    [DomName("BYTES_PER_ELEMENT")]
    public static readonly byte BytesPerElement = 4;

    /// <summary>
    /// Gets or sets the element by the given index.
    /// </summary>
    public override int this[int index]
    {
        // Element i sits at ByteOffset + i * 4 bytes: with ByteOffset 8, index 3 reads bytes 20 to
        // 23. No bounds check happens here.
        get { return ByteBuffer3.ReadInt32(Buffer, ByteOffset + index * BytesPerElement); }
        set { ByteBuffer3.WriteInt32(Buffer, ByteOffset + index * BytesPerElement, value); }
    }
}
