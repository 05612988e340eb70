using System;
using System.Runtime.InteropServices;

/// <summary>
/// Used to represent element which contains array of 32-bit signed integers. After creation, the length of this array cannot be changed.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("Int32Array")]
[Scope(ElementKind.Prototype)]
internal sealed class Int32Array : TypedBuffer<int>
{
  /// <summary>
  /// The size in bytes of each element in the array.
  /// </summary>
  [Tag("BYTES_PER_ELEMENT")]
  public static readonly byte BytesPerElement = 4;

  /// <summary>Gets or sets element by its index.</summary>
  /// <param name="index">Element index.</param>
  public override int this[int index]
  {
    // Offsets are in bytes: index 3 with a byte offset of 8 reads at byte 8 + 3*4 = 20.
    get => ArrayBuffer.ReadInt32(Buffer, ByteOffset + index * BytesPerElement);
    // Writes use the same byte offset rule as reads; the index itself is not range checked here.
    set => ArrayBuffer.WriteInt32(Buffer, ByteOffset + index * BytesPerElement, value);
  }
}
