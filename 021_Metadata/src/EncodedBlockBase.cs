/*
 * Base for a block of bytes described by two numbers, with each subclass choosing the text
 * encoding. ApplyAll fills the payload of every block from one shared reader, relative to a single
 * base offset.
 */
using System.Text;
internal abstract class EncodedBlockBase {
private uint offset;
private uint length;
private byte[] payload;
public abstract System.Text.Encoding GetEncoding();
protected EncodedBlockBase(uint offset, uint length) {
SetOffset(offset);
SetLength(length);
}
public uint GetOffset() {
return offset;
}
private void SetOffset(uint value) {
offset = value;
}
public uint GetLength() {
return length;
}
private void SetLength(uint value) {
length = value;
}
public byte[] GetPayload() {
return payload;
}
private void SetPayload(byte[] value) {
payload = value;
}
public static void ApplyAll(long baseOffset, EncodedBlockBase[] blocks, BinaryFieldReader reader) {
foreach (EncodedBlockBase block in blocks) {
block.Apply(baseOffset, reader);
}
}
public void Apply(long baseOffset, BinaryFieldReader reader) {
// The position argument is baseOffset plus the stored length, and the stored offset goes second.
// For example, base 100, length 8 and offset 4 calls ReadBytes(108, 4).
SetPayload(reader.ReadBytes(baseOffset + GetLength(), GetOffset()));
}
}
