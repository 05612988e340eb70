/*
 * Writes raw bytes and big-endian integers straight to the base stream of a StreamWriter, so
 * nothing passes through the writer's text encoding; each integer method emits its most
 * significant byte first by shifting and truncating to a byte.
 */
using System;
using System.IO;

internal sealed class BigEndianWriter2
{
    private StreamWriter writer;
    public BigEndianWriter2(StreamWriter writer) => this.writer = writer;

    public StreamWriter GetWriter() => this.writer;

    public long GetPosition() => this.writer.BaseStream.Position;

    public void WriteByte(int value) => this.writer.BaseStream.WriteByte((byte) value);

	public void Write(byte[] buffer)
	{
        this.Write(buffer, 0, buffer.Length);
    }

    public void Write(byte[] buffer, int offset, int count) {
        // Rejects negative offsets or counts and ranges past the end; the offset + count < 0 test
        // catches int overflow, e.g. offset 1 with count int.MaxValue wraps negative.
        if (offset < 0 || count < 0 || offset + count < 0 || offset + count > buffer.Length)
            throw new IndexOutOfRangeException();
        this.writer.BaseStream.Write(buffer, offset, count);
    }

    public void WriteByte(byte value) => this.WriteByte((int) value);

    public void WriteUInt16(int value) {
        this.WriteByte((int) (byte) (value >> 8));
        this.WriteByte((int) (byte) value);
    }

    public void WriteInt16(int value) => this.WriteUInt16(value);

    public void WriteUInt24(int value) {
        this.WriteByte((int) (byte) (value >> 16));
        this.WriteByte((int) (byte) (value >> 8));
        this.WriteByte((int) (byte) value);
    }

    public void WriteUInt32(long value) {
        this.WriteByte((int) (byte) (value >> 24));
        this.WriteByte((int) (byte) (value >> 16));
        this.WriteByte((int) (byte) (value >> 8));
        this.WriteByte((int) (byte) value);
    }

    public void WriteInt32(long value) => this.WriteUInt32(value);

    public void WriteInt32(int value) => this.WriteUInt32(value);

    /// <summary>
    /// Writes the high 32 bits, then the low 32 bits, so 0x0102030405060708 comes out as the bytes
    /// 01 through 08 in order.
    /// </summary>
    public void WriteUInt64(long value) {
        this.WriteUInt32((value >> 32) & 4294967295L);
        this.WriteUInt32(value & 4294967295L);
    }
}
