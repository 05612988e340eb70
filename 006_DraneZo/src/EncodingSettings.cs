/*
 * Stores a block of encoding parameters, one float and fourteen 16-bit values, with defaults set
 * in the constructor. ReadSettings seeks to the block's data offset and reads the fields in a
 * fixed order. WriteSettings serialises them in the same order into a buffer, which StoreData
 * turns into the data, length and checksum outputs. Both methods hand on to the base class:
 * reading runs after this block's own fields, and writing goes to the base only when HasData is
 * false. A new field has to go at the same place in both sequences, or every later field shifts.
 */
using System.IO;

internal sealed class EncodingSettings : SettingsBase
{
    private ushort threshold;

    private ushort quality;

    private ushort opacity;

    private ushort minSize;

    private ushort maxSize;

    private ushort level;

    private float scale;

    /// <summary>
    /// Mode has no constructor default, so it stays 0 until SetMode or ReadSettings assigns it.
    /// </summary>
    private ushort mode;

    private ushort tolerance;

    private ushort bias;

    private ushort primaryLimit;

    private ushort secondaryLimit;

    private ushort tertiaryLimit;

    private ushort offset;

    private ushort shift;

    internal EncodingSettings(SettingsHost host)
        : base(host)
    {
        // These are the values for a block that has never been read, and mode is the only field
        // left at zero. The setters used for some fields only assign, so a setter call and a
        // direct field write have the same effect.
        scale = 1f;
        level = 2;
        minSize = 1024;
        maxSize = 4096;
        SetPrimaryLimit(255);
        SetSecondaryLimit(255);
        SetOffset(8192);
        SetTolerance(16);
        SetTertiaryLimit(4096);
        SetBias(255);
        opacity = 255;
        threshold = 255;
        SetShift(255);
        quality = 30;
    }

    internal float GetScale()
    {
        return scale;
    }

    internal ushort GetMode()
    {
        return mode;
    }

    internal void SetMode(ushort value)
    {
        mode = value;
    }

    internal ushort GetMaxSize()
    {
        return maxSize;
    }

    internal ushort GetMinSize()
    {
        return minSize;
    }

    internal ushort GetOpacity()
    {
        return opacity;
    }

    internal ushort GetThreshold()
    {
        return threshold;
    }

    internal ushort GetLevel()
    {
        return level;
    }

    internal ushort GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(ushort value)
    {
        tolerance = value;
    }

    internal ushort GetBias()
    {
        return bias;
    }

    internal void SetBias(ushort value)
    {
        bias = value;
    }

    internal ushort GetPrimaryLimit()
    {
        return primaryLimit;
    }

    internal void SetPrimaryLimit(ushort value)
    {
        primaryLimit = value;
    }

    internal ushort GetSecondaryLimit()
    {
        return secondaryLimit;
    }

    internal void SetSecondaryLimit(ushort value)
    {
        secondaryLimit = value;
    }

    internal ushort GetTertiaryLimit()
    {
        return tertiaryLimit;
    }

    internal void SetTertiaryLimit(ushort value)
    {
        tertiaryLimit = value;
    }

    internal ushort GetOffset()
    {
        return offset;
    }

    internal void SetOffset(ushort value)
    {
        offset = value;
    }

    internal ushort GetShift()
    {
        return shift;
    }

    internal void SetShift(ushort value)
    {
        shift = value;
    }

    internal ushort GetQuality()
    {
        return quality;
    }

    internal override void ReadSettings(BigEndianReader2 reader)
    {
        // Reading starts at the offset that the base class reports, not wherever the reader was
        // last left.
        reader.SetPosition(GetDataOffset());
        // The layout read here is 4 bytes for the float, then 14 values of 2 bytes each, 32 bytes
        // in all, in the same order that WriteSettings uses.
        scale = reader.ReadSingle();
        SetMode(reader.ReadUInt16());
        maxSize = reader.ReadUInt16();
        minSize = reader.ReadUInt16();
        opacity = reader.ReadUInt16();
        threshold = reader.ReadUInt16();
        level = reader.ReadUInt16();
        SetTolerance(reader.ReadUInt16());
        SetBias(reader.ReadUInt16());
        SetPrimaryLimit(reader.ReadUInt16());
        SetSecondaryLimit(reader.ReadUInt16());
        SetTertiaryLimit(reader.ReadUInt16());
        SetOffset(reader.ReadUInt16());
        SetShift(reader.ReadUInt16());
        quality = reader.ReadUInt16();
        // The base class reads its part only after this whole block has been read.
        base.ReadSettings(reader);
    }

    internal override void WriteSettings(out byte[] data, out uint length, out uint checksum)
    {
        // When HasData is false, none of this block is written and the base class produces the
        // three outputs instead.
        if (HasData())
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                SettingsWriter writer = new SettingsWriter(memoryStream);
                writer.WriteSingle(scale);
                writer.WriteUInt16(GetMode());
                writer.WriteUInt16(maxSize);
                writer.WriteUInt16(minSize);
                writer.WriteUInt16(opacity);
                writer.WriteUInt16(threshold);
                writer.WriteUInt16(level);
                writer.WriteUInt16(GetTolerance());
                writer.WriteUInt16(GetBias());
                writer.WriteUInt16(GetPrimaryLimit());
                writer.WriteUInt16(GetSecondaryLimit());
                writer.WriteUInt16(GetTertiaryLimit());
                writer.WriteUInt16(GetOffset());
                writer.WriteUInt16(GetShift());
                writer.WriteUInt16(quality);
                // StoreData gets both the writer and its stream and sets data, length and
                // checksum; the return that follows skips the base writer.
                StoreData(writer, memoryStream, out data, out length, out checksum);
                return;
            }
        }

        base.WriteSettings(out data, out length, out checksum);
    }
}
