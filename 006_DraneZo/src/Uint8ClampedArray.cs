/// <summary>
/// Script-exposed byte view over an array buffer: element i is read and written at ByteOffset plus
/// i times BYTES_PER_ELEMENT, which is 1, so index 3 maps to ByteOffset + 3.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Scriptable]
[Tag("Uint8ClampedArray")]
[Scope(ElementKind.Class)]
internal sealed class Uint8ClampedArray : TypedBuffer<byte> {
	[Tag("BYTES_PER_ELEMENT")]
	public static readonly byte BYTES_PER_ELEMENT = 1;

	public override byte this[int index] {
		get => ArrayBuffer.ReadByte(this.Buffer, this.ByteOffset + index * Uint8ClampedArray.BYTES_PER_ELEMENT);
		set => ArrayBuffer.WriteByte(this.Buffer, this.ByteOffset + index * Uint8ClampedArray.BYTES_PER_ELEMENT, value);
	}
}
