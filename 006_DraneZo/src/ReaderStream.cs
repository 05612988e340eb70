using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

/// <summary>
/// Holds a record body in memory so that the typed readers it creates all share one position; the
/// constructor takes the settings from the record reader.
/// </summary>
internal sealed class ReaderStream : IDisposable
{
    // An instance of system parameters.
    private RenderSettings3 settings;

    // An instance of current record reader.
    private RecordReader reader;

    // An instance of external data stream.
    private Stream source;

    // An instance of internal memory stream.
    private MemoryStream buffer;

    // External stream length.
    private int sourceLength;

    public ReaderStream( RecordReader doc, Stream stream, int length, bool load )
    {
        settings = doc.GetResolver();
        reader = doc;
        source = stream;
        sourceLength = length;
        buffer = new MemoryStream();

        // When load is false the buffer stays empty until Decompress or AppendBytes fills it, so
        // IsAtEnd is true at once.
        if (load) Decompress();
    }

    public RenderSettings3 GetContext()
    {
        return settings;
    }

    public bool IsAtEnd()
    {
        return (buffer.Position == buffer.Length);
    }

    public MemoryStream GetBuffer()
    {
        return buffer;
    }

    public Stream GetSource()
    {
        return source;
    }

    // <summary>
    // Copies external stream to MemoryStream.
    // </summary>
    // <param name="length">Number of bytes to copy.</param>
    public void AppendBytes( int length )
    {
        // Appending must not move the read position, so the position is saved, bytes go to the
        // end, and the position is put back.
        long tmpPos = buffer.Position;

        buffer.Seek(0, SeekOrigin.End);

        for (int i = 0; i < length; i++)
        {
            // ReadByte returns -1 at the end of the source, which the cast stores as 0xFF; no end
            // check is made here.
            buffer.WriteByte((byte) source.ReadByte());
        }

        buffer.Seek(tmpPos, SeekOrigin.Begin);
    }

    // <summary>
    // Copies external stream to MemoryStream.
    // </summary>
    public void Decompress()
    {
        int length = sourceLength;

        // A length of 31 marks a body stored as chunks with their own length words; any other
        // value is the byte count itself.
        if (length != 31)
        {
            for (int i = 0; i < length; i++)
            {
                buffer.WriteByte((byte) source.ReadByte());
            }

            // Bodies are padded to an even byte count, so one filler byte is skipped after an odd
            // length.
            if (length % 2 == 1) source.ReadByte();
        }
        else
        {
            bool more = true;
            while (more)
            {
                length = ReadUInt16(source);
                if (length < 0) break;
                // The top bit of each chunk length means more chunks follow; for example 0x8005
                // gives a 5-byte chunk and then another length word, while 0x0005 gives the last
                // chunk.
                if ((length >> 15) == 0)
                {
                    more = false;
                }
                else
                {
                    length = length & 0x7FFF;
                }

                for (int i = 0; i < length; i++)
                {
                    buffer.WriteByte((byte) source.ReadByte());
                }

                // Each chunk is padded to even length on its own, not the body as a whole.
                if (length % 2 == 1) source.ReadByte();
            }
        }

        // Rewinds so that reading starts at the first body byte, not after the copied data.
        buffer.Seek(0, SeekOrigin.Begin);
    }

    public BitReader5 CreateBitReader()
    {
        return new BitReader5(buffer);
    }

    // <summary>
    // Helper method that reads 16-bit unsigned value from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <returns>Decoded value.</returns>
    public static int ReadUInt16( Stream stream )
    {
        int result;

        int first = stream.ReadByte();
        int second = stream.ReadByte();

        // Big-endian: the bytes 0x12, 0x34 give 0x1234. At the end of the stream both bytes are -1
        // and the result is -1, not a 16-bit value.
        result = (first << 8) | second;

        return result;
    }

    // <summary>
    // Helper method that reads byte from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <returns>Decoded value.</returns>
    public static byte ReadByte( Stream stream )
    {
        byte result = (byte) stream.ReadByte();
        return result;
    }

    // <summary>
    // Returns sign of the specified value.
    // </summary>
    // <param name="src">Source value.</param>
    // <param name="bits">Number of bits in value.</param>
    // <returns>Sign of the value.</returns>
    private static int GetSign( long src, int bits )
    {
        // True only when the bit just above the masked-off sign bit is set, so callers pass values
        // with the sign bit already cleared.
        if ((src >> (bits - 1)) == 1)
        {
            return -1;
        }

        return 1;
    }

    // <summary>
    // Helper method that reads unsigned value from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <param name="sizeInBits">Size of the structure in bits.</param>
    // <returns>Decoded value.</returns>
    public static int ReadUnsigned( Stream stream, int sizeInBits )
    {
        // Only widths of 8, 16, 24 and 32 bits are read; any other width returns 0 and reads
        // nothing.
        if (sizeInBits <= 16)
        {
            if (sizeInBits == 8)
            {
                return stream.ReadByte();
            }
            else if (sizeInBits == 16)
            {
                return ReadUInt16(stream);
            }
        }
        else
        {
            switch (sizeInBits)
            {
                case 24:
                    return ReadUInt16(stream) << 8 | stream.ReadByte();
                case 32:
                    // Both calls run left to right, so the high word is read first; a top bit of 1
                    // makes the int result negative.
                    return ReadUInt16(stream) << 16 | ReadUInt16(stream);
                default:
                    break;
            }
        }

        return 0;
    }

    // <summary>
    // Helper method that reads integer value from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <param name="sizeInBits">Size of the structure in bits.</param>
    // <returns>Decoded value.</returns>
    public static int ReadScaled( Stream stream, int sizeInBits )
    {
        // Unsupported widths return 0 without reading.
        int result = 0;

        if (sizeInBits <= 16)
        {
            switch (sizeInBits)
            {
                case 8:
                    result = stream.ReadByte();
                    // The (sbyte) cast keeps the low 8 bits as signed, and GetSign is called with
                    // the sign bit masked out, so the result rests on the cast.
                    result = (sbyte) result * GetSign(result & 0x7F, 8);
                    break;
                case 16:
                    result = ReadUInt16(stream);
                    result = (short) result * GetSign(result & 0x7FFF, 16);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (sizeInBits)
            {
                case 24:
                    result = ReadUInt16(stream) << 8;
                    result |= stream.ReadByte();
                    result = (result << 8 >> 8) * GetSign(result & 0x7FFFFF, 24);
                    break;
                case 32:
                    result = ReadUInt16(stream) << 16;
                    result |= ReadUInt16(stream);
                    result = result * GetSign(result & 0x7FFFFFFF, 32);
                    break;
                default:
                    break;
            }
        }

        return result;
    }

    // <summary>
    // Helper method that reads character from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <param name="sizeInBits">Size of the structure in bits.</param>
    // <returns>Decoded value.</returns>
    public static char ReadChar( Stream stream, int sizeInBits )
    {
        // Widths other than 8 and 16 read one byte, as for 8.
        if (sizeInBits == 8)
        {
            return (char) (ushort) stream.ReadByte();
        }
        else if (sizeInBits == 16)
        {
            return (char) ReadUInt16(stream);
        }
        else
        {
            return (char) stream.ReadByte();
        }
    }

    // <summary>
    // Helper method that reads fixed-point value from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <param name="sizeInBits">Size of the structure in bits.</param>
    // <returns>Decoded value.</returns>
    public static double ReadFixed( Stream stream, int sizeInBits )
    {
        int high = 0;
        int low = 0;
        // The value is the integer part plus the fraction over 2^shift; for 32 bits, 0x0001 and
        // 0x8000 give 1 + 32768/65536 = 1.5.
        int shift = 1;

        if (sizeInBits == 32)
        {
            high = ReadScaled(stream, 16);
            low = ReadUnsigned(stream, 16);
            shift = 16;
        }
        else if (sizeInBits == 64)
        {
            high = ReadScaled(stream, 32);
            low = ReadUnsigned(stream, 32);
            shift = 32;
        }

        // With an unsupported width nothing is read and the result is 0.
        return(high + (low & 0xFFFFFFFFL) / Math.Pow(2, shift));
    }

    // <summary>
    // Helper method that reads floating-point value from stream.
    // </summary>
    // <param name="stream">Stream.</param>
    // <param name="sizeInBits">Size of the structure in bits.</param>
    // <returns>Decoded value.</returns>
    public static double ReadFloat( Stream stream, int sizeInBits )
    {
        int exp = 0;
        int sign = 0;
        long mant = 0;

        if (sizeInBits == 32)
        {
            // 32-bit layout: 1 sign bit, 8 exponent bits and 23 mantissa bits, spread over two
            // big-endian 16-bit words.
            int tmp = ReadUInt16(stream);
            sign = tmp >> 15;
            exp = (tmp >> 7) & 0xFF;
            mant = ((tmp & 0x7F) << 16) | ReadUInt16(stream);
        }
        else if (sizeInBits == 64)
        {
            // 64-bit layout: 1 sign bit, 11 exponent bits and 52 mantissa bits in four 16-bit
            // words; the mantissa is built in a long so the shifts of 32 and 48 do not overflow.
            int v = ReadUInt16(stream);
            sign = v >> 15;
            exp = (v >> 4) & 0x7FF;
            mant = ((long) (v & 0x0F)) << 48;
            mant |= ((long) ReadUInt16(stream)) << 32;
            mant |= ((long) ReadUInt16(stream)) << 16;
            mant |= ReadUInt16(stream);
        }

        int s = (sign == 0) ? 1 : -1;
        double m = mant / Math.Pow(2, (sizeInBits == 32) ? 23 : 52);

        if (sizeInBits == 32)
        {
            if (exp == 255 && mant != 0) return double.NaN;
            if (exp == 255 && mant == 0)
            {
                // An all-ones exponent with a zero mantissa maps to the largest finite double of
                // that sign, not to infinity.
                if (sign != 0) return double.MinValue;
                return double.MaxValue;
            }

            if (exp == 0 && mant == 0) return 0.0;

            if (exp > 0 && exp < 255)
            {
                return (s * (1 + m) * Math.Pow(2, exp-127));
            }
            else if (exp == 0 && mant != 0)
            {
                return (s * m * Math.Pow(2, -126));
            }
            else if (exp == 0 && mant == 0)
            {
                return 0.0;
            }
        }
        else if (sizeInBits == 64)
        {
            if (exp == 2047 && mant != 0) return double.NaN;
            if (exp == 2047 && mant == 0)
            {
                if (sign != 0) return double.MinValue;
                return double.MaxValue;
            }

            if (exp == 0 && mant == 0) return 0.0;

            if (exp > 0 && exp < 2047)
            {
                return (s * (1 + m) * Math.Pow(2, exp - 1023));
            }
            else if (exp == 0 && mant != 0)
            {
                return (s * m * Math.Pow(2, -1022));
            }
            else if (exp == 0 && mant == 0)
            {
                return 0.0;
            }
        }

        // Reached only for widths other than 32 and 64, which read nothing.
        return 1.0;
    }

    // <summary>
    // Divides mantissa by 10 until it becomes less than 1.
    // </summary>
    // <param name="mantissa">Mantissa.</param>
    // <returns>Mantissa value less then 1.</returns>
    private static double NormalizeMantissa( long mantissa )
    {
        double result = mantissa;
        bool sign = false;
        if (result < 0)
        {
            result = result * -1;
            sign = true;
        }

        while (result > 1) result /= 10;
        if (sign) result = result * -1;

        return result;
    }

    // <summary>
    // Reads byte value from stream.
    // </summary>
    // <returns>Value.</returns>
    public byte ReadByte()
    {
        return ReadByte(buffer);
    }

    // <summary>
    // Reads character value from stream.
    // </summary>
    // <returns>Value.</returns>
    public char ReadChar()
    {
        return ReadChar(buffer, 8);
    }

    // <summary>
    // Reads length-prefixed string from stream.
    // </summary>
    // <returns>Value.</returns>
    public string ReadString()
    {
        // One length byte is read first, so strings are at most 255 characters, and each byte is
        // widened to one char.
        int length = ReadTypeLength();
        char[] chars = new char[length];

        for (int i = 0; i < length; i++)
        {
            chars[i] = ReadChar(buffer, 8);
        }

        string name = new string(chars);
        return name;
    }

    // <summary>
    // Reads length value from stream.
    // </summary>
    // <returns>Value.</returns>
    private int ReadTypeLength()
    {
        // An empty buffer gives length 0 without reading; a buffer that is not empty but already
        // at its end reads -1, and the array allocation then throws.
        if (buffer.Length == 0) return 0;
        int result = ReadUnsigned(buffer, 8);
        return result;
    }

    // <summary>
    // Reads pair kind value from stream.
    // </summary>
    // <returns>Value.</returns>
    public InnerState ReadPairKind()
    {
        var brtxType = InnerState.Dx23D;
        // Three values are read in this order; changing the order changes which bytes each value
        // takes.
        int dim = CreateTextReader().ReadValue();
        var channelNum = CreateLengthReader().GetRowBytes();
        var channelBits = CreateLengthReader().GetRowBytes();

        // Any combination not listed falls back to Dx23D.
        if (dim == 0)
        {
            if (channelNum == 9 && channelBits == 23)
            {
                brtxType = InnerState.Dx21D;
            }
            else if (channelNum == 12 && channelBits == 52)
            {
                brtxType = InnerState.Dx27D;
            }
        }
        else if (dim == 1)
        {
            if (channelNum == 16 && channelBits == 16)
            {
                brtxType = InnerState.Dx23D;
            }
            else if (channelNum == 32 && channelBits == 32)
            {
                brtxType = InnerState.Dx1D;
            }
        }

        return brtxType;
    }

    // <summary>
    // Reads pair mode value from stream.
    // </summary>
    // <returns>Value.</returns>
    public PairMode ReadPairMode()
    {
        // Any combination not listed falls back to SqSint.
        var brtxType = PairMode.SqSint;
        int dim = CreateTextReader().ReadValue();
        var channelNum = CreateLengthReader().GetRowBytes();
        var channelBits = CreateLengthReader().GetRowBytes();

        if (dim == 0)
        {
            if (channelNum == 9 && channelBits == 23)
            {
                brtxType = PairMode.SqUint;
            }
            else if (channelNum == 12 && channelBits == 52)
            {
                brtxType = PairMode.SqFp;
            }
        }
        else if (dim == 1)
        {
            if (channelNum == 16 && channelBits == 16)
            {
                brtxType = PairMode.SqSint;
            }
            else if (channelNum == 32 && channelBits == 32)
            {
                brtxType = PairMode.SqSlong;
            }
        }

        return brtxType;
    }

    // <summary>
    // Reads field header from stream and dispatches the record.
    // </summary>
    // <returns>Value.</returns>
    public Pair6 ReadFieldHeader()
    {
        int ptgBase, ptgClass;

        int ptgRecord = ReadUInt16(buffer);
        // The 16-bit word splits into a 4-bit class (bits 12-15), a 7-bit base (bits 5-11) and a
        // 5-bit code (bits 0-4); bit 4 of the high nibble is not used.
        ptgClass = (ptgRecord >> 12) & 0x000F;
        ptgBase = (ptgRecord >> 5) & 0x007F;
        int fptg = ptgRecord & 0x001F;
        Pair6 result = reader.DispatchRecord(buffer, ptgClass, ptgBase, fptg);
        return result;
    }

    // <summary>
    // Creates block stream over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public BlockStream CreateClassicReader()
    {
        // Every Create method returns a reader over the same buffer, so readers share its position
        // and reads must run in record order.
        var result = new BlockStream(buffer, settings);
        return result;
    }

    // <summary>
    // Creates color image reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public ColorImage CreateTableReader()
    {
        var result = new ColorImage(buffer, settings);
        return result;
    }

    // <summary>
    // Creates value holder over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public HexValueHolder CreateTextReader()
    {
        var result = new HexValueHolder(buffer, settings);
        return result;
    }

    // <summary>
    // Creates packed rows reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public PackedRows CreateLengthReader()
    {
        var result = new PackedRows(buffer, settings);
        return result;
    }

    // <summary>
    // Creates data block reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public DataBlock5 CreateListReader()
    {
        var result = new DataBlock5(buffer, settings);
        return result;
    }

    // <summary>
    // Creates point reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public ChartLayout CreatePointReader()
    {
        var result = new ChartLayout(buffer, settings);
        return result;
    }

    // <summary>
    // Creates size reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public ByteSizeCalculator CreateCharReader()
    {
        var result = new ByteSizeCalculator(buffer, settings);
        return result;
    }

    // <summary>
    // Creates value reader over the internal stream.
    // </summary>
    // <returns>Value.</returns>
    public DoubleValueReader CreateFlagReader()
    {
        var result = new DoubleValueReader(buffer, settings);
        return result;
    }

    // <summary>
    // Creates item reader over the internal stream.
    // </summary>
    // <param name="atorBorder">Reader options.</param>
    // <returns>Value.</returns>
    public ProfileCalculator CreateItemReader( ReaderOptions atorBorder )
    {
        var result = new ProfileCalculator(buffer, settings, atorBorder);
        return result;
    }

    // <summary>
    // Reads bytes from stream, their count given by the settings limit.
    // </summary>
    // <returns>Value.</returns>
    public string ReadBitString()
    {
        // The byte count is the settings limit divided by 8, rounded down. Each byte is appended
        // as decimal digits, not as a character.
        int length = GetContext().GetLimit() / 8;
        var result = new System.Text.StringBuilder();

        for (int i = 0; i < length; i++)
        {
            result.Append(this.ReadByte());
        }

        return result.ToString();
    }

    // <summary>
    // Reads sequence of points from stream
    // </summary>
    // <returns>Values.</returns>
    public PointF[] ReadPoints()
    {
        var list = new List<PointF>();

        // Reads points until the buffer is empty; a partial point at the end is left to the point
        // reader.
        while ( !this.IsAtEnd() )
            list.Add( this.CreatePointReader().GetPosition() );

        return list.ToArray();
    }

    public void ClearState()
    {
    }

    // IDisposable members

    public void Dispose()
    {
        // Only the memory buffer is released; the source stream is owned by the caller and is left
        // open.
        this.Dispose13(true);
    }

    protected void Dispose13(bool disposing)
    {
        if (disposing)
        {
            // memory
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
        }
    }
}
