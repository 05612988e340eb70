/*
 * Parses a fixed-layout big-endian font table and keeps its fields. Six of those fields can be
 * changed later, with the stored value and the bytes kept in step. The constructor reads the
 * fields in order, accepts only version 65536 and requires the data to be consumed exactly. Each
 * setter calls the ContentWriter base with the byte offset at which the constructor read that
 * field, then updates the field.
 */
using System;

internal sealed class FontHeaderTable3 : ContentWriter
{
    public int Version;

    public short LineGap;

    public short CaretSlopeRise;

    public short CaretSlopeRun;

    public short MaxX;

    public short MetricDataFormat;

    public ushort MetricCount;

    private short revisionMajor;

    private short revisionMinor;

    private ushort flags;

    private short lowestPpem;

    private short directionHint;

    private short glyphFormat;

    public FontHeaderTable3(byte[] data) : base(FourCcCodes.LookupKey04, data)
    {
        BigEndianReader2 reader = new BigEndianReader2(data);
        this.Version = reader.ReadInt32();
        // Any version other than 65536 throws, with the read value and the expected value in the
        // message.
        if (this.Version != 65536)
        {
            throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580591272), this.Version, 65536));
        }
        // The version fills bytes 0-3 and each Int16 takes two bytes, so revisionMajor sits at 4,
        // revisionMinor at 6, LineGap at 8, flags at 10, lowestPpem at 12, directionHint at 14,
        // glyphFormat at 16, CaretSlopeRise at 18, CaretSlopeRun at 20 and MaxX at 22.
        this.revisionMajor = reader.ReadInt16();
        this.revisionMinor = reader.ReadInt16();
        this.LineGap = reader.ReadInt16();
        this.flags = reader.ReadUInt16();
        this.lowestPpem = reader.ReadInt16();
        this.directionHint = reader.ReadInt16();
        this.glyphFormat = reader.ReadInt16();
        this.CaretSlopeRise = reader.ReadInt16();
        this.CaretSlopeRun = reader.ReadInt16();
        this.MaxX = reader.ReadInt16();
        // Reads past four Int16 values, bytes 24-31, without keeping them.
        for (int i = 0; i < 4; i++)
        {
            reader.ReadInt16();
        }
        this.MetricDataFormat = reader.ReadInt16();
        this.MetricCount = reader.ReadUInt16();
        // After MetricCount the position is 36, so any data length other than 36 that reaches this
        // check throws, and trailing bytes are rejected.
        if (data.Length != reader.GetPosition())
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580591969));
        }
    }

    public short GetRevisionMajor()
    {
        return this.revisionMajor;
    }

    public void SetRevisionMajor(short value)
    {
        // Offset 4 matches where the constructor read revisionMajor; the bytes are written first,
        // so if WriteShort throws the field keeps its old value.
        this.WriteShort(4, value);
        this.revisionMajor = value;
    }

    public short GetRevisionMinor()
    {
        return this.revisionMinor;
    }

    public void SetRevisionMinor(short value)
    {
        this.WriteShort(6, value);
        this.revisionMinor = value;
    }

    public ushort GetFlags()
    {
        return this.flags;
    }

    public void SetFlags(ushort value)
    {
        // flags is unsigned and is written with WriteUShort at offset 10.
        this.WriteUShort(10, value);
        this.flags = value;
    }

    public short GetLowestPpem()
    {
        return this.lowestPpem;
    }

    public void SetLowestPpem(short value)
    {
        this.WriteShort(12, value);
        this.lowestPpem = value;
    }

    public short GetDirectionHint()
    {
        return this.directionHint;
    }

    public void SetDirectionHint(short value)
    {
        this.WriteShort(14, value);
        this.directionHint = value;
    }

    public short GetGlyphFormat()
    {
        return this.glyphFormat;
    }

    public void SetGlyphFormat(short value)
    {
        // Offset 16 matches the read position of glyphFormat.
        this.WriteShort(16, value);
        this.glyphFormat = value;
    }
}
