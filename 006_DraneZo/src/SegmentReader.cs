/// <summary>
/// Reads big-endian values and raw bytes from a stream opened on a StreamSource2, with seeks
/// measured from a fixed start offset. The constructor moves to that offset, and SeekAbsolute adds
/// it to every target. The read methods advance the shared stream position and throw
/// EndOfStreamException when a single byte or a two-byte value cannot be read.
/// </summary>
internal sealed class SegmentReader : System.IDisposable
{
    private System.IO.Stream stream;

    private StreamSource2 source;

    private long offset;

    public SegmentReader(StreamSource2 streamSource, long startOffset)
    {
        stream = streamSource.OpenStream();
        source = streamSource;
        offset = startOffset;
        SeekAbsolute(0L);
    }

    public System.IO.Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// Returns the raw stream position, which includes offset, so it is not the value to pass back
    /// to SeekAbsolute.
    /// </summary>
    public long GetPosition()
    {
        return stream.Position;
    }

    public long GetLength()
    {
        return stream.Length;
    }

    /// <summary>
    /// True once the position reaches the whole stream's length, not the segment's.
    /// </summary>
    public bool IsAtEnd()
    {
        return GetPosition() > GetLength() - 1;
    }

    public void SeekAbsolute(long position)
    {
        stream.Seek(position + offset, System.IO.SeekOrigin.Begin);
    }

    public byte ReadByte()
    {
        int num = stream.ReadByte();

        if (num == -1)
        {
            throw new System.IO.EndOfStreamException();
        }

        return (byte)num;
    }

    public ushort ReadUShortBigEndian()
    {
        byte[] buffer = new byte[2];
        int num = stream.Read(buffer, 0, 2);

        if (num == 0 || num < 2)
        {
            throw new System.IO.EndOfStreamException();
        }

        return (ushort)((buffer[0] << 8) + buffer[1]);
    }

    public ushort ReadUShortBigEndianAlt()
    {
        byte[] buffer = new byte[2];
        int num = stream.Read(buffer, 0, 2);

        if (num == 0 || num < 2)
        {
            throw new System.IO.EndOfStreamException();
        }

        return (ushort)((buffer[0] << 8) + buffer[1]);
    }

    public byte ReadByteAlt()
    {
        int num = stream.ReadByte();

        if (num == -1)
        {
            throw new System.IO.EndOfStreamException();
        }

        return (byte)num;
    }

    /// <summary>
    /// Combines count bytes, most significant first, so bytes 01 02 03 give 0x010203, which is
    /// 66051. Beyond four bytes, the earliest bytes shift out.
    /// </summary>
    public int ReadBigEndianInt(int count)
    {
        int num = 0;

        while (count-- > 0)
        {
            num = num << 8;
            num = num | ReadByte();
        }

        return num;
    }

    /// <summary>
    /// Returns a shorter array when this single Read call delivers fewer than count bytes.
    /// </summary>
    public byte[] ReadBytes(int count)
    {
        byte[] buffer = new byte[count];
        int num = GetStream().Read(buffer, 0, count);

        if (num != count)
        {
            byte[] array = new byte[num];
            System.Array.Copy(buffer, array, num);

            return array;
        }

        return buffer;
    }

    /// <summary>
    /// Closes the stream only when the source reports range support, and otherwise leaves it open.
    /// </summary>
    void System.IDisposable.Dispose()
    {
        if (source.SupportsRange())
        {
            stream.Close();
        }
    }
}
