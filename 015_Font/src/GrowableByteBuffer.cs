/// <summary>
/// Keeps written bytes in an in-memory array that grows on demand. It serves the position-based
/// read and write hooks of SourceStream and copies byte ranges out to a writer's stream.
/// </summary>
internal sealed class GrowableByteBuffer : SourceStream {
    private byte[] buffer;
    public GrowableByteBuffer() : base(0, 2147483647, true) {
        buffer = new byte[initialCapacity];
    }
    /// <summary>
    /// Because this field is static, it is set before the constructor above allocates the first
    /// array, even though it is declared after it.
    /// </summary>
    private static int initialCapacity = 256;
    protected override void WriteByteAt(int position, byte value) {
        EnsureCapacity(position + 1);
        buffer[position] = value;
    }
    protected override int WriteBytesAt(int position, byte[] source, int offset, int count) {
        EnsureCapacity(position + count);
        System.Array.Copy(source, offset, buffer, position, count);
        return count;
    }
    protected override int ReadByteAt(int position) {
        return buffer[position];
    }
    protected override int ReadBytesAt(int position, byte[] target, int offset, int count) {
        System.Array.Copy(buffer, position, target, offset, count);
        return count;
    }
    public override void ReleaseBuffer() {
        buffer = null;
    }
    /// <summary>
    /// Writes raw bytes to the writer's underlying stream, so they do not pass through the writer's
    /// text encoding.
    /// </summary>
    public override int WriteTo(System.IO.StreamWriter writer, int offset, int count) {
        writer.BaseStream.Write(buffer, offset, count);
        return count;
    }
    /// <summary>
    /// Grows to the larger of the needed size and twice the current length. For example, from 256
    /// bytes, a write at position 300 needs 301 and allocates 512.
    /// </summary>
    private void EnsureCapacity(int size) {
        if (size <= buffer.Length) {
            return;
        }
        size = System.Math.Max(size, buffer.Length * 2);
        byte[] grown = new byte[size];
        System.Array.Copy(buffer, 0, grown, 0, buffer.Length);
        buffer = grown;
    }
}
