using System;

/// <summary>
/// A typed array representing an array of 8-bit signed integers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible, JsName("Int8Array"), ComAttributeTag(AttributeTag.TypeReference)]
internal sealed class Int8Array : gmw<sbyte>
{
    /// <summary>The size in bytes of each element of this array. Value: 1</summary>
    [JsName("BYTES_PER_ELEMENT")]
    public static readonly byte BYTES_PER_ELEMENT = sizeof(sbyte);

    /// <inheritDoc />
    public override sbyte this[int itemIndex]
    {
        // Elements are one byte wide, so element i is byte ByteOffset + i. For example, offset 4
        // and index 3 read byte 7.
        get => apq.alyb(Buffer, ByteOffset + itemIndex * BYTES_PER_ELEMENT);
        set => apq.alyc(Buffer, ByteOffset + itemIndex * BYTES_PER_ELEMENT, value);
    }
}
