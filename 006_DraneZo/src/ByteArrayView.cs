/*
 * Exposes a byte buffer to scripts as a view with one byte per element. Each index reads or writes
 * the byte at ByteOffset plus that index in the underlying buffer.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Scriptable]
[Tag("Uint8Array")]
[Scope(ElementKind.Constructor)]
internal sealed class ByteArrayView : TypedBuffer<byte>
{
  [Tag("BYTES_PER_ELEMENT")]
  public static readonly byte BytesPerElement = 1;

  public override byte this[int index]
  {
    get => ArrayBuffer.ReadByte(this.Buffer, this.ByteOffset + index * (int) ByteArrayView.BytesPerElement);
    set => ArrayBuffer.WriteByte(this.Buffer, this.ByteOffset + index * (int) ByteArrayView.BytesPerElement, value);
  }
}
