/*
 * Parses a fixed-layout big-endian record whose length depends on its version and keeps it
 * editable. The constructor reads every field in order into a cached copy and checks that the
 * bytes are used up exactly. Each setter passes its value, with the field's byte offset, to
 * WriteUInt16Value or hbq and then updates the cache. The record is 78 bytes for version 0, 86 for
 * version 1 and 96 for version 2 or above. Getters return only the cached values.
 */
using System;

internal sealed class FontTable2 : TableWriter
{
    private ushort version;

    private short revision;

    private ushort magic;

    private ushort tableCount;

    private ushort offset;

    private short left;

    private short top;

    private short right;

    private short bottom;

    private short ascent;

    private short descent;

    private short lineGap;

    private short advanceWidth;

    private short weight;

    private short slant;

    private short spacing;

    private byte[] panose;

    private uint timestamp;

    private uint modified;

    private uint checksum;

    private uint length;

    private byte[] tag;

    private ushort index;

    private ushort limit;

    private ushort mask;

    private short shift;

    private short scale;

    private short bias;

    private ushort width;

    private ushort height;

    private uint flags;

    private uint reserved;

    private short minimum;

    private short maximum;

    private ushort status;

    private ushort mode;

    private ushort level;

    /// <summary>
    /// The same array is handed to the TableWriter base, so the offsets the setters use refer to
    /// this layout.
    /// </summary>
    public FontTable2(byte[] data)
        : base(FourCc.KnownTag08, data)
    {
        // Every read advances the reader, so the order of these reads fixes each field's offset.
        BigEndianReader reader = new BigEndianReader(data);
        version = reader.ReadUInt16();
        revision = reader.ReadInt16();
        magic = reader.ReadUInt16();
        tableCount = reader.ReadUInt16();
        offset = reader.ReadUInt16();
        left = reader.ReadInt16();
        top = reader.ReadInt16();
        right = reader.ReadInt16();
        bottom = reader.ReadInt16();
        ascent = reader.ReadInt16();
        descent = reader.ReadInt16();
        lineGap = reader.ReadInt16();
        advanceWidth = reader.ReadInt16();
        weight = reader.ReadInt16();
        slant = reader.ReadInt16();
        spacing = reader.ReadInt16();
        // Ten single bytes fill offsets 32 to 41, right after the eleven signed 16-bit values that
        // end at offset 31.
        panose = new byte[10];
        for (int i = 0; i < panose.Length; i++)
        {
            panose[i] = reader.ReadByte();
        }
        timestamp = reader.ReadUInt32();
        modified = reader.ReadUInt32();
        checksum = reader.ReadUInt32();
        length = reader.ReadUInt32();
        // Four bytes at offsets 58 to 61 follow the four 32-bit values at 42 to 57.
        tag = new byte[4];
        for (int j = 0; j < tag.Length; j++)
        {
            tag[j] = reader.ReadByte();
        }
        index = reader.ReadUInt16();
        limit = reader.ReadUInt16();
        mask = reader.ReadUInt16();
        shift = reader.ReadInt16();
        scale = reader.ReadInt16();
        bias = reader.ReadInt16();
        width = reader.ReadUInt16();
        height = reader.ReadUInt16();
        // The version decides how many trailing fields exist. Version 0 stops at 78 bytes, version
        // 1 adds two 32-bit values for 86, and version 2 or above adds five 16-bit values for 96.
        // Fields that are not read stay 0.
        if (GetVersion() > 0)
        {
            flags = reader.ReadUInt32();
            reserved = reader.ReadUInt32();
            if (GetVersion() > 1)
            {
                minimum = reader.ReadInt16();
                maximum = reader.ReadInt16();
                status = reader.ReadUInt16();
                mode = reader.ReadUInt16();
                level = reader.ReadUInt16();
            }
        }
        // The length must match the version exactly. A version 1 header followed by 96 bytes
        // throws, and so does a version 2 header with only 86 bytes.
        if (reader.GetPosition() != data.Length)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905205754));
        }
    }

    public ushort GetVersion()
    {
        return version;
    }

    /// <summary>
    /// Writes only the two bytes at offset 0. It does not re-read or resize the data, so the
    /// version-gated fields are not re-parsed.
    /// </summary>
    public void SetVersion(ushort value)
    {
        WriteUInt16Value(0, value);
        version = value;
    }

    public short GetRevision()
    {
        return revision;
    }

    /// <summary>
    /// Signed and 32-bit values go through hbq with the same offset scheme that WriteUInt16Value
    /// uses for unsigned 16-bit values.
    /// </summary>
    public void SetRevision(short value)
    {
        hbq(2, value);
        revision = value;
    }

    public ushort GetMagic()
    {
        return magic;
    }

    public void SetMagic(ushort value)
    {
        WriteUInt16Value(4, value);
        magic = value;
    }

    public ushort GetTableCount()
    {
        return tableCount;
    }

    public void SetTableCount(ushort value)
    {
        WriteUInt16Value(6, value);
        tableCount = value;
    }

    public ushort GetOffset()
    {
        return offset;
    }

    public void SetOffset(ushort value)
    {
        WriteUInt16Value(8, value);
        offset = value;
    }

    public short GetLeft()
    {
        return left;
    }

    /// <summary>
    /// Left, top, right and bottom occupy the consecutive offsets 10, 12, 14 and 16.
    /// </summary>
    public void SetLeft(short value)
    {
        hbq(10, value);
        left = value;
    }

    public short GetTop()
    {
        return top;
    }

    public void SetTop(short value)
    {
        hbq(12, value);
        top = value;
    }

    public short GetRight()
    {
        return right;
    }

    public void SetRight(short value)
    {
        hbq(14, value);
        right = value;
    }

    public short GetBottom()
    {
        return bottom;
    }

    public void SetBottom(short value)
    {
        hbq(16, value);
        bottom = value;
    }

    public short GetAscent()
    {
        return ascent;
    }

    /// <summary>
    /// Ascent, descent and line gap follow at 18, 20 and 22.
    /// </summary>
    public void SetAscent(short value)
    {
        hbq(18, value);
        ascent = value;
    }

    public short GetDescent()
    {
        return descent;
    }

    public void SetDescent(short value)
    {
        hbq(20, value);
        descent = value;
    }

    public short GetLineGap()
    {
        return lineGap;
    }

    public void SetLineGap(short value)
    {
        hbq(22, value);
        lineGap = value;
    }

    public short GetAdvanceWidth()
    {
        return advanceWidth;
    }

    public void SetAdvanceWidth(short value)
    {
        hbq(24, value);
        advanceWidth = value;
    }

    public short GetWeight()
    {
        return weight;
    }

    public void SetWeight(short value)
    {
        hbq(26, value);
        weight = value;
    }

    public short GetSlant()
    {
        return slant;
    }

    public void SetSlant(short value)
    {
        hbq(28, value);
        slant = value;
    }

    public short GetSpacing()
    {
        return spacing;
    }

    public void SetSpacing(short value)
    {
        hbq(30, value);
        spacing = value;
    }

    public byte[] GetPanose()
    {
        return panose;
    }

    /// <summary>
    /// Both checks run before any byte is written, so a null or wrongly sized array leaves the data
    /// untouched. The caller's array is then kept by reference, so later edits to it change
    /// GetPanose but not the written bytes.
    /// </summary>
    public void SetPanose(byte[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905205789));
        }
        if (value.Length != 10)
        {
            throw new ArgumentException(StringDecoder.GetString(1905205800));
        }
        for (int i = 0; i < 10; i++)
        {
            hbq(32 + i, value[i]);
        }
        panose = value;
    }

    public uint GetTimestamp()
    {
        return timestamp;
    }

    /// <summary>
    /// Four bytes from offset 42, straight after the panose block that ends at 41.
    /// </summary>
    public void SetTimestamp(uint value)
    {
        hbq(42, value);
        timestamp = value;
    }

    public uint GetModified()
    {
        return modified;
    }

    public void SetModified(uint value)
    {
        hbq(46, value);
        modified = value;
    }

    public uint GetChecksum()
    {
        return checksum;
    }

    public void SetChecksum(uint value)
    {
        hbq(50, value);
        checksum = value;
    }

    public uint GetLength()
    {
        return length;
    }

    public void SetLength(uint value)
    {
        // Four bytes at 54 to 57, the last of the four 32-bit values before the tag.
        hbq(54, value);
        length = value;
    }

    public byte[] GetTag()
    {
        return tag;
    }

    /// <summary>
    /// Validated like SetPanose, and the four bytes land at offsets 58 to 61.
    /// </summary>
    public void SetTag(byte[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905205824));
        }
        if (value.Length != 4)
        {
            throw new ArgumentException(StringDecoder.GetString(1905205839));
        }
        for (int i = 0; i < 4; i++)
        {
            hbq(58 + i, value[i]);
        }
        tag = value;
    }

    public ushort GetIndex()
    {
        return index;
    }

    /// <summary>
    /// The first of the eight 16-bit values that run from 62 to 77.
    /// </summary>
    public void SetIndex(ushort value)
    {
        WriteUInt16Value(62, value);
        index = value;
    }

    public ushort GetLimit()
    {
        return limit;
    }

    public void SetLimit(ushort value)
    {
        WriteUInt16Value(64, value);
        limit = value;
    }

    public ushort GetMask()
    {
        return mask;
    }

    public void SetMask(ushort value)
    {
        WriteUInt16Value(66, value);
        mask = value;
    }

    public short GetShift()
    {
        return shift;
    }

    public void SetShift(short value)
    {
        hbq(68, value);
        shift = value;
    }

    public short GetScale()
    {
        return scale;
    }

    public void SetScale(short value)
    {
        hbq(70, value);
        scale = value;
    }

    public short GetBias()
    {
        return bias;
    }

    public void SetBias(short value)
    {
        hbq(72, value);
        bias = value;
    }

    public ushort GetWidth()
    {
        return width;
    }

    public void SetWidth(ushort value)
    {
        WriteUInt16Value(74, value);
        width = value;
    }

    public ushort GetHeight()
    {
        return height;
    }

    public void SetHeight(ushort value)
    {
        // Bytes 76 and 77 are the last bytes of a version 0 record.
        WriteUInt16Value(76, value);
        height = value;
    }

    public uint GetFlags()
    {
        return flags;
    }

    public void SetFlags(uint value)
    {
        // Offset 78 is where a version 0 record ends, so this is the first field that only
        // versions above 0 read.
        hbq(78, value);
        flags = value;
    }

    public uint GetReserved()
    {
        return reserved;
    }

    public void SetReserved(uint value)
    {
        hbq(82, value);
        reserved = value;
    }

    public short GetMinimum()
    {
        return minimum;
    }

    public void SetMinimum(short value)
    {
        // The first of the five fields read only for version 2 or above, starting where a version
        // 1 record ends at 86.
        hbq(86, value);
        minimum = value;
    }

    public short GetMaximum()
    {
        return maximum;
    }

    public void SetMaximum(short value)
    {
        hbq(88, value);
        maximum = value;
    }

    public ushort GetStatus()
    {
        return status;
    }

    public void SetStatus(ushort value)
    {
        WriteUInt16Value(90, value);
        status = value;
    }

    public ushort GetMode()
    {
        return mode;
    }

    public void SetMode(ushort value)
    {
        WriteUInt16Value(92, value);
        mode = value;
    }

    public ushort GetLevel()
    {
        return level;
    }

    public void SetLevel(ushort value)
    {
        // Bytes 94 and 95 close the 96-byte record of version 2 or above.
        WriteUInt16Value(94, value);
        level = value;
    }
}
