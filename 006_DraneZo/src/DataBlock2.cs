/*
 * Describes a region of a document source by position, size and stored checksum, or marks a block
 * as streamed with those values left at zero. ReadChunk seeks the source's shared reader, copies
 * the bytes into a memory stream and lets PadAndChecksum zero-pad them to a multiple of four and
 * checksum them. ReadRawChunk returns the bytes unpadded with the stored checksum. Both move the
 * shared reader, and both return empty data, zero length and the checksum of an empty array when
 * EndOfStreamException is raised, while other exceptions propagate.
 */
using System.IO;

/// <summary>
/// Block of data read from a document source
/// </summary>
internal class DataBlock2
{
    /// <summary>
    /// Stored checksum
    /// </summary>
    private readonly uint storedChecksum;

    /// <summary>
    /// Size of data
    /// </summary>
    private readonly uint size;

    /// <summary>
    /// Position of data
    /// </summary>
    private readonly uint position;

    /// <summary>
    /// Source
    /// </summary>
    private DocumentLoader7 source;

    /// <summary>
    /// Whether the block is streamed
    /// </summary>
    private bool streamed;

    /// <summary>
    /// Leaves position, size and stored checksum at zero.
    /// </summary>
    internal DataBlock2(DocumentLoader7 source)
    {
        SetStreamed(true);
        SetSource(source);
    }

    internal DataBlock2(DocumentLoader7 source, uint checksum, uint position, uint size)
    {
        SetStreamed(false);
        storedChecksum = checksum;
        this.position = position;
        this.size = size;
        SetSource(source);
    }

    internal DocumentLoader7 GetSource()
    {
        return source;
    }

    internal void SetSource(DocumentLoader7 value)
    {
        source = value;
    }

    internal bool IsStreamed()
    {
        return streamed;
    }

    internal void SetStreamed(bool value)
    {
        streamed = value;
    }

    internal uint GetPosition()
    {
        return position;
    }

    protected uint GetSize()
    {
        return size;
    }

    internal virtual bool IsValid()
    {
        return true;
    }

    internal virtual void Prepare(BinaryStreamReader reader)
    {
    }

    /// <summary>
    /// Reads the data, pads it to four bytes and computes its checksum
    /// </summary>
    internal virtual void ReadChunk(out byte[] data, out uint length, out uint checksum)
    {
        try
        {
            BinaryStreamReader reader = GetSource().Reader;
            reader.SeekTo(GetPosition());
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(stream);
                writer.WriteBytes(reader.ReadBytes((int)GetSize()));
                PadAndChecksum(writer, stream, out data, out length, out checksum);
            }
        }
        catch (EndOfStreamException)
        {
            data = new byte[0];
            length = 0u;
            checksum = ComputeChecksum(data);
        }
    }

    /// <summary>
    /// Reads the data as stored
    /// </summary>
    internal virtual void ReadRawChunk(out byte[] data, out uint length, out uint checksum)
    {
        try
        {
            BinaryStreamReader reader = GetSource().Reader;
            reader.SeekTo(GetPosition());
            data = reader.ReadBytes((int)GetSize());
            // Length is the stored size, with no padding added.
            length = GetSize();
            checksum = storedChecksum;
        }
        catch (EndOfStreamException)
        {
            data = new byte[0];
            length = 0u;
            checksum = ComputeChecksum(data);
        }
    }

    internal void PadAndChecksum(BinaryPrimitiveWriter writer, MemoryStream stream, out byte[] data, out uint length, out uint checksum)
    {
        // The length is taken before padding, so it stays the real byte count: 10 written bytes
        // give length 10 and 12 bytes of data ending in two zeros.
        length = (uint)writer.GetPosition();
        while (writer.GetPosition() % 4L != 0L)
        {
            writer.WriteByte(0);
        }
        data = stream.ToArray();
        stream.Close();
        checksum = ComputeChecksum(data);
    }

    /// <summary>
    /// Sums the data as big-endian 32-bit words
    /// </summary>
    internal static uint ComputeChecksum(byte[] data)
    {
        // Bytes past the last whole word are ignored. Each byte column is summed separately and
        // then shifted into place, which equals adding the big-endian words with wrap-around:
        // words 00 00 01 FF and 00 00 00 02 give byte2 = 1 and byte3 = 257, and 257 + 256 = 513 =
        // 0x1FF + 2.
        int words = data.Length / 4;
        int byte0 = 0;
        int byte1 = 0;
        int byte2 = 0;
        int byte3 = 0;
        int index = 0;
        for (int i = 0; i < words; i++)
        {
            byte0 += data[index++] & 255;
            byte1 += data[index++] & 255;
            byte2 += data[index++] & 255;
            byte3 += data[index++] & 255;
        }
        return (uint)(byte3 + (byte2 << 8) + (byte1 << 16) + (byte0 << 24));
    }
}
