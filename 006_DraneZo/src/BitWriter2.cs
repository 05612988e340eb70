/*
 * Packs bits into bytes, least significant bit first, and appends each full byte to an in-memory
 * stream. Call Flush before GetBytes so that a partly filled final byte is included.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Immutable;

internal sealed class BitWriter2
{
private StreamWriter writer;

private byte currentByte;

private int bitCount;

public BitWriter2()
{
writer = new StreamWriter(new MemoryStream());
writer . AutoFlush = true;
bitCount = 0;
currentByte = 0;
}
private void WriteBit(int bit) {
currentByte |= (byte)(bit << bitCount);
bitCount += 1;
if (bitCount == 8) {
writer . BaseStream . WriteByte(currentByte);
currentByte = 0;
bitCount = 0;
}
}
public void WriteInt(int value) {
if (value == 0) {
WriteBit(0);
return;
}
// Example: -3 writes the bits 1,1,1,0,1, which gives the byte 23 once flushed. For int.MinValue,
// Math.Abs throws OverflowException.
int magnitude = System.Math.Abs(value);
for (int i = 0; i < magnitude; i++) {
WriteBit(1);
}
WriteBit(0);
WriteBit(value <= 0 ? 1 : 0);
}
public void Flush() {
if (bitCount > 0) {
writer . BaseStream . WriteByte(currentByte);
currentByte = 0;
bitCount = 0;
}
}
public byte[] GetBytes() {
byte[] bytes = ((MemoryStream)(writer . BaseStream)) . ToArray();
return bytes;
}
}
