/*
 * Writes raw bytes and fixed-size primitives to a wrapped stream, converting each value with
 * BitConverter, so multi-byte values come out in the machine's byte order; position reads and
 * seeks go straight to the stream.
 */
using System;
using System.IO;

internal sealed class BinaryStreamWriter {
    protected Stream BaseStream;

    internal BinaryStreamWriter(Stream stream) {
        BaseStream = stream;
    }

    internal Stream GetStream() {
        return BaseStream;
    }

    internal void WriteBytesCount(byte[] buffer, int count) {
        BaseStream.Write(buffer, 0, count);
    }

    internal void WriteBytesRange(byte[] buffer, int offset, int count) {
        BaseStream.Write(buffer, offset, count);
    }

    internal void WriteBytes(byte[] buffer) {
        BaseStream.Write(buffer, 0, buffer.Length);
    }

    internal void WriteByte(byte value) {
        BaseStream.WriteByte(value);
    }

    /// <summary>
    /// A char is written as its two-byte UTF-16 code unit.
    /// </summary>
    internal void WriteChar(char value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    internal void WriteUInt(uint value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    internal void WriteInt(int value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    internal void WriteUShort(ushort value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    internal void WriteShort(short value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    /// <summary>
    /// The int is cast to short first, which keeps only its low 16 bits: 70000 becomes 4464, and
    /// 40000 becomes -25536.
    /// </summary>
    internal void WriteTruncatedShort(int value) {
        byte[] bytes = BitConverter.GetBytes((short)value);
        WriteBytes(bytes);
    }

    internal void WriteDouble(double value) {
        byte[] bytes = BitConverter.GetBytes(value);
        WriteBytes(bytes);
    }

    internal long GetPosition() {
        return BaseStream.Position;
    }

    /// <summary>
    /// Seeks relative to the start of the stream, so the stream has to support seeking.
    /// </summary>
    internal void SetPosition(long position) {
        BaseStream.Seek(position, SeekOrigin.Begin);
    }

    internal void Flush() {
    }
}
