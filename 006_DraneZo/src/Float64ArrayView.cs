using System.Runtime.InteropServices;

/// <summary>
/// Represents the Float64Array data structure inside ECMAScript.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("Float64Array")]
[Scope(ElementKind.Window)]
sealed class Float64ArrayView : TypedBuffer<double>
{
    /// <summary>
    /// The size of type Float64 in bytes.
    /// </summary>
    [Tag("BYTES_PER_ELEMENT")]
    public static readonly byte BytesPerElement = 8;

    /// <summary>
    /// No bounds check is made here; the element offset is ByteOffset plus index times 8, e.g.
    /// index 3 at offset 16 reads bytes 40 to 47.
    /// </summary>
    public override double this[int index]
    {
        get { return ArrayBuffer.ReadDouble(Buffer, ByteOffset + index * BytesPerElement); }
        set { ArrayBuffer.WriteDouble(Buffer, ByteOffset + index * BytesPerElement, value); }
    }
}
