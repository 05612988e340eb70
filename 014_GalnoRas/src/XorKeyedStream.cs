/// <summary>
/// Wraps another stream and XORs each byte read or written with a mask derived from the key and the
/// byte's stream position. The key is the seed XORed with a fixed constant. Because XOR undoes
/// itself, reading bytes at the positions they were written to restores the original data.
/// </summary>
internal sealed class XorKeyedStream : ByteStream {
    private readonly int key;
    private readonly System.IO.Stream innerStream;

    public XorKeyedStream(System.IO.Stream stream, int seed) {
        this.innerStream = stream;
        this.key = seed ^ -559030707;
    }

    public System.IO.Stream GetInnerStream() => innerStream;

    public override bool IsReadable => GetInnerStream().CanRead;
    public override bool CanRead => GetInnerStream().CanSeek;
    public override bool CanWrite => GetInnerStream().CanWrite;
    public override void Flush() => GetInnerStream().Flush();
    public override long Length => GetInnerStream().Length;
    public override long Position => GetInnerStream().Position;
    public override void SetLength2(long value) {
        GetInnerStream().Position = value;
    }

    private byte XorByte(byte value, uint offset) {
        // Only the low 8 bits of key ^ offset survive the cast. Example: when they are 0x2A, input
        // 0x41 becomes 0x6B, and 0x6B turns back into 0x41.
        byte mask = (byte)(key ^ offset);
        return (byte)(value ^ mask);
    }

    public override void Write(byte[] buffer, int offset, int count) {
        // Masks use the position before the write. The inner Write then advances it, so the next
        // call continues the same sequence.
        uint position = (uint)Position;
        byte[] encoded = new byte[count];
        for (uint index = 0; index < count; index++) {
            encoded[index] = XorByte(buffer[index + offset], position + index);
        }

        GetInnerStream().Write(encoded, 0, count);
    }

    public override int Read(byte[] buffer, int offset, int count) {
        uint position = (uint)Position;
        int read = GetInnerStream().Read(buffer, offset, count);
        // Only the bytes actually read are unmasked, each with its own position counted from where
        // the read began.
        for (int index = offset, end = offset + read; index < end; index++) {
            buffer[index] = XorByte(buffer[index], position++);
        }

        return read;
    }

    public override long Seek2(long offset, int origin) {
        System.IO.SeekOrigin seekOrigin;
        switch (origin) {
            case 0:
                seekOrigin = System.IO.SeekOrigin.Begin;
                break;
            case 1:
                seekOrigin = System.IO.SeekOrigin.Current;
                break;
            case 2:
                seekOrigin = System.IO.SeekOrigin.End;
                break;
            default:
                throw new System.ArgumentException();
        }

        return GetInnerStream().Seek(offset, seekOrigin);
    }

    public override void SetPosition(long value) {
        GetInnerStream().SetLength(value);
    }
}
