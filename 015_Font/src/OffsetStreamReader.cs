/*
 * Reads big-endian integers and raw bytes from a font stream taken from a StreamSource. Every Seek
 * is measured from a fixed base offset, so callers address data as if it began at zero. Position,
 * length and end checks report the stream's absolute values, not base-relative ones. Single-byte
 * and 16-bit reads throw EndOfStreamException on short data, while ReadBytes returns whatever it
 * got.
 */
using System.IO;
using Aspose.Font.Sources;

internal sealed class OffsetStreamReader : System.IDisposable
{
    private System.IO.Stream m_file_stream;
    private StreamSource m_fsource;
    private long m_abs_off;

    public OffsetStreamReader(StreamSource fontSource, long ioOffset)
    {
        this.m_file_stream = fontSource.GetFontStream();
        m_fsource = fontSource;
        this.m_abs_off = ioOffset;
        // Puts the reader at the base offset, so a first read without a Seek takes the byte at
        // ioOffset.
        Seek(0);
    }

    public Stream GetStream()
    {
        return this.m_file_stream;
    }

    public long GetPosition()
    {
        return this.m_file_stream.Position;
    }

    public long GetLength()
    {
        return this.m_file_stream.Length;
    }

    public bool IsAtEnd()
    {
        // Returns true once the position reaches Length; for a 10-byte stream, position 9 gives
        // false and 10 gives true.
        if (this.GetPosition() > this.GetLength() - 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Seek(long offset)
    {
        this.m_file_stream.Seek(offset + m_abs_off, SeekOrigin.Begin);
    }

    public byte ReadUInt8()
    {
        int bite = this.m_file_stream.ReadByte();
        if (bite == -1)
        {
            throw new EndOfStreamException();
        }

        return (byte)bite;
    }

    public ushort ReadUInt16()
    {
        var buff = new byte[2];
        var num = this.m_file_stream.Read(buff, 0, 2);
        // Any read shorter than two bytes throws, so a single trailing byte is consumed and then
        // reported as end of stream.
        if (num == 0 || (num < 2))
        {
            throw new EndOfStreamException();
        }

        // The high byte comes first: bytes 0x01 and 0x02 give 258.
        return (ushort)((buff[0] << 8) + buff[1]);
    }

    public ushort ReadUInt16Copy()
    {
        var buff = new byte[2];
        var read = this.m_file_stream.Read(buff, 0, 2);
        if (read == 0 || (read < 2))
        {
            throw new EndOfStreamException();
        }

        return (ushort)((buff[0] << 8) + buff[1]);
    }

    public byte ReadOffSize()
    {
        int result = this.m_file_stream.ReadByte();
        if (result == -1)
        {
            throw new EndOfStreamException();
        }

        return (byte)result;
    }

    public int ReadOffset(int p_byte_length)
    {
        int result = 0x0;
        // Builds a big-endian value from p_byte_length bytes: 0x01 0x00 0x20 gives 65568, a length
        // of 0 gives 0, and a 4-byte value of 0x80000000 or more comes out negative.
        while (p_byte_length-- > 0x0)
        {
            result = result << 0x8;
            result |= ReadUInt8();
        }

        return result;
    }

    public byte[] ReadBytes(int count)
    {
        var result = new byte[count];
        // Uses a single Read call, so a stream that returns fewer bytes yields a shorter array and
        // no exception.
        int totalbytesRead = GetStream().Read(result, 0, count);
        if (totalbytesRead != count)
        {
            byte[] result2 = new byte[(totalbytesRead)];
            System.Array.Copy(result, result2, totalbytesRead);
            return result2;
        }
        return result;
    }

    #region IDisposable Members

    /// <summary>
    /// This is an explicit interface implementation, so it can be reached only through IDisposable,
    /// such as a using block, and it closes the stream only when the source asks for that.
    /// </summary>
    void System.IDisposable.Dispose()
    {
        if (this.m_fsource.MustCloseAfterUse())
        {
            this.m_file_stream.Close();
        }
    }
    #endregion
}
