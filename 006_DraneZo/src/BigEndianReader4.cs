/// <summary>
/// Reads signed and unsigned bytes widened to short, big-endian 16-bit values and packed integer
/// runs from a ReaderAdapter, and creates TableCursor objects over itself.
/// </summary>
internal sealed class BigEndianReader4
{
    private readonly ReaderAdapter reader;

    internal BigEndianReader4(ReaderAdapter reader)
    {
        this.reader = reader;
    }

    internal short ReadInt8AsShort()
    {
        return (sbyte)this.reader.ReadByte();
    }

    internal ushort ReadUInt16()
    {
        return this.reader.ReadBigEndianUInt16();
    }

    internal short ReadUInt8AsShort()
    {
        return this.reader.ReadByte();
    }

    /// <summary>
    /// Each value is built most significant byte first, shifting left by 8 after every byte but the
    /// last: width 2 with bytes 0x01 0x02 gives 0x0102 = 258. Widths above 4 shift the earliest
    /// bytes out of the int.
    /// </summary>
    internal int [] ReadPackedInts(short bytesPerValue, int count)
    {
        int [] values = new int[count];
        byte [] data = this.reader.ReadBytes((int)bytesPerValue * count);
        for (int index = 0; index < count; index++)
        {
            for (int offset = 0; offset < (int)bytesPerValue; offset++)
            {
                values[index] |= data[index * bytesPerValue + offset];
                if ((int)bytesPerValue - offset - 1 > 0)
                {
                    values[index] = values[index] << 8;
                }
            }
        }
        return values;
    }

    internal ReaderAdapter GetReader()
    {
        return this.reader;
    }

    internal TableCursor CreateCursor()
    {
        TableCursor cursor = new TableCursor(this);
        return cursor;
    }
}
