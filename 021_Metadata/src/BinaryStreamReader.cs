internal sealed partial class BinaryStreamReader
{
    private readonly System.IO.Stream stream;
    private readonly BinaryStreamCodec codec = new BinaryStreamCodec(System.Text.Encoding.Default, false);
    /// <summary>
    /// The buffer is shared, so one instance must not serve concurrent GUID reads.
    /// </summary>
    private readonly byte[] guidBuffer = new byte[16];
    private readonly System.Text.Encoding unicodeEncoding = System.Text.Encoding.Unicode;
    public BinaryStreamReader(System.IO.Stream stream)
    {
        this.stream = stream;
    }
    public long Position()
    {
        return stream.Position;
    }
    public long Length()
    {
        return stream.Length;
    }
    public void SetPosition(long position)
    {
        stream.Seek(position, System.IO.SeekOrigin.Begin);
    }
    public bool HasMoreData()
    {
        return stream.Position < stream.Length;
    }
    public byte ReadByte()
    {
        // At end of stream, ReadByte's -1 becomes 255.
        return ((byte)stream.ReadByte());
    }
    public string ReadPrefixedString()
    {
        ushort length;
        length = ReadUInt16();
        return ReadString((uint)length);
    }
    public string ReadPrefixedUnicodeString()
    {
        ushort length;
        length = ReadUInt16();
        // The prefix counts two-byte characters, so the byte count doubles. For example, 5 reads
        // 10 bytes.
        return ReadString((uint)length << 1);
    }
    public ushort ReadUInt16()
    {
        return codec.ReadUInt16(stream, 2);
    }
    public uint ReadUInt32()
    {
        return codec.ReadUInt32(stream, 4);
    }
    public ulong ReadUInt64()
    {
        long value;
        value = codec.ReadInt64(stream, 8);
        return ((ulong)value);
    }
    public System.Guid ReadGuid()
    {
        int read = 0;
        while (read < 16)
        {
            int n = stream.Read(guidBuffer, read, 16 - read);
            if (n <= 0)
            {
                throw new System.IO.EndOfStreamException();
            }
            read += n;
        }
        return new System.Guid(guidBuffer);
    }
    public byte[] ReadBytes(ulong count)
    {
        return codec.ReadBytes(stream, (int)count);
    }
    public void SkipBytes(long count)
    {
        stream.Seek(count, System.IO.SeekOrigin.Current);
    }
    /// <summary>
    /// The value is in 100-nanosecond units. For example, 15,000,000 gives origin plus 1.5 seconds.
    /// </summary>
    public System.DateTime ReadTimestamp(System.DateTime origin)
    {
        ulong ticks = ReadUInt64();
        double seconds = ticks / 1E7;
        return origin.AddSeconds(seconds);
    }
    public void WriteInt64(ulong value)
    {
        codec.WriteInt64(stream, (long)value);
    }
    public void WriteGuid(System.Guid value)
    {
        byte[] b = value.ToByteArray();
        codec.WriteBytes(stream, b);
    }

    public void WriteBytes(byte[] data)
    {
        codec.WriteBytes(stream, data);
    }
}
