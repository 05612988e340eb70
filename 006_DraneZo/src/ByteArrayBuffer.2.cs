/*
 * Backs the base buffer with one in-memory byte array whose length is passed to the base as the
 * capacity. Single and bulk reads and writes index the array directly, and Release drops the array
 * so any later access throws.
 */
using System;
using System.IO;

internal sealed class ByteArrayBuffer : tri {
    private byte[]? data;

    public ByteArrayBuffer(byte[] data, int position) : base(position, data.Length) {
        this.data = data;
    }

    protected override void WriteByte(int index, byte value) {
        data![index] = value;
    }

    protected override int WriteBytes(int index, byte[] source, int sourceIndex,
        int count) {
        // Copies exactly count bytes and reports that count; out-of-range requests surface as
        // Array.Copy exceptions, not as a shorter result.
        Array.Copy(source, sourceIndex, data!, index, count);
        return count;
    }

    protected override int ReadByte(int index) {
        return data![index];
    }

    protected override int ReadBytes(int index, byte[] destination, int destinationIndex,
        int count) {
        Array.Copy(data!, index, destination, destinationIndex, count);
        return count;
    }

    public override void Release() {
        data = null;
    }

    public override int WriteToStream(StreamWriter writer, int offset,
        int count) {
        writer.BaseStream.Write(data!, offset, count);
        return count;
    }
}
