/// <summary>
/// Writes single bytes, big-endian integers and byte arrays to a wrapped stream at its current
/// position, and can seek and report the position. Disposing closes the stream only when ownsStream
/// was true at construction.
/// </summary>
internal sealed class BinaryStreamWriter : System.IDisposable {
    private System.IO.Stream stream;
    private bool ownsStream;
    public BinaryStreamWriter(System.IO.Stream stream, bool ownsStream) {
        this.stream = stream;
        this.ownsStream = ownsStream;
    }
    public long GetPosition() {
        return stream.Position;
    }
    public long GetLength() {
        return stream.Length;
    }
    /// <summary>
    /// This is true once the position reaches or passes the length. For example, with length 10 and
    /// position 10, the test is 10 &gt; 9.
    /// </summary>
    public bool IsAtEnd() {
        return GetPosition() > GetLength() - 1L;
    }
    public void SeekTo(long position) {
        stream.Seek(position, System.IO.SeekOrigin.Begin);
    }
    public void WriteOctet(byte value) {
        stream.WriteByte(value);
    }
    public void WriteUInt16Big(ushort value) {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }
    public void WriteUInt16Alt(ushort value) {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }
    public void WriteUInt8(byte value) {
        stream.WriteByte(value);
    }
    /// <summary>
    /// Writes the low count bytes of value, most significant first. For example, count 3 with value
    /// 0x010203 writes 01 02 03. For a count above 4, C# masks the shift to five bits, so the bytes
    /// repeat instead of becoming zero.
    /// </summary>
    public void WriteBytesBigEndian(int count, int value) {
        for (int i = count; i > 0; i--) {
            byte b = (byte)(value >> 8 * (i - 1));
            stream.WriteByte(b);
        }
    }
    public void WriteBytes(byte[] data) {
        stream.Write(data, 0, data.Length);
    }
    public void WriteBytes(byte[] data, int offset, int count) {
        stream.Write(data, offset, count);
    }
    void System.IDisposable.Dispose() {
        if (ownsStream) {
            stream.Close();
        }
    }
}
