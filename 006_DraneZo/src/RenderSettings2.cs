/*
 * Stores ten one-byte rendering options and serialises them as a fixed ten-byte record.
 * ReadContent, WriteContent and ToBytes all use the same field order, kind first and layout last.
 * A record written by one is therefore read back by the other, and ToBytes matches the stream form
 * byte for byte. CreateDefault sets every option to its enum's zero value.
 */
#pragma warning disable
using System.IO;

internal sealed partial class RenderSettings2 : BinaryRecord10
{
    /// <summary>
    /// Field order here matches the byte order of the record; each option must fit in a byte to
    /// survive a write and read.
    /// </summary>
    private RenderSettings2.RenderKind kind;

    private RenderSettings2.ImageFormat2 format;

    private RenderSettings2.DensityLevel density;

    private RenderSettings2.ScanMode mode;

    private RenderSettings2.CompressionLevel level;

    private RenderSettings2.ToneMapping tone;

    private RenderSettings2.BorderStyle2 style;

    private RenderSettings2.ScaleMode scale;

    private RenderSettings2.WeightClass weight;

    private RenderSettings2.LayoutKind layout;

    internal RenderSettings2.RenderKind GetKind()
    {
        return this.kind;
    }

    internal void SetKind(RenderSettings2.RenderKind value)
    {
        this.kind = value;
    }

    internal RenderSettings2.ImageFormat2 GetFormat()
    {
        return this.format;
    }

    internal void SetFormat(RenderSettings2.ImageFormat2 value)
    {
        this.format = value;
    }

    internal RenderSettings2.DensityLevel GetDensity()
    {
        return this.density;
    }

    internal void SetDensity(RenderSettings2.DensityLevel value)
    {
        this.density = value;
    }

    internal RenderSettings2.ScanMode GetMode()
    {
        return this.mode;
    }

    internal void SetMode(RenderSettings2.ScanMode value)
    {
        this.mode = value;
    }

    internal RenderSettings2.CompressionLevel GetLevel()
    {
        return this.level;
    }

    internal void SetLevel(RenderSettings2.CompressionLevel value)
    {
        this.level = value;
    }

    internal RenderSettings2.ToneMapping GetTone()
    {
        return this.tone;
    }

    internal void SetTone(RenderSettings2.ToneMapping value)
    {
        this.tone = value;
    }

    internal RenderSettings2.BorderStyle2 GetStyle()
    {
        return this.style;
    }

    internal void SetStyle(RenderSettings2.BorderStyle2 value)
    {
        this.style = value;
    }

    internal RenderSettings2.ScaleMode GetScale()
    {
        return this.scale;
    }

    internal void SetScale(RenderSettings2.ScaleMode value)
    {
        this.scale = value;
    }

    internal RenderSettings2.WeightClass GetWeight()
    {
        return this.weight;
    }

    internal void SetWeight(RenderSettings2.WeightClass value)
    {
        this.weight = value;
    }

    internal RenderSettings2.LayoutKind GetLayout()
    {
        return this.layout;
    }

    internal void SetLayout(RenderSettings2.LayoutKind value)
    {
        this.layout = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        // Reads exactly ten bytes in record order; a stream ending earlier makes BinaryReader
        // throw EndOfStreamException, leaving the fields read so far already set.
        SetKind((RenderSettings2.RenderKind)reader.ReadByte());
        SetFormat((RenderSettings2.ImageFormat2)reader.ReadByte());
        SetDensity((RenderSettings2.DensityLevel)reader.ReadByte());
        SetMode((RenderSettings2.ScanMode)reader.ReadByte());
        SetLevel((RenderSettings2.CompressionLevel)reader.ReadByte());
        SetTone((RenderSettings2.ToneMapping)reader.ReadByte());
        SetStyle((RenderSettings2.BorderStyle2)reader.ReadByte());
        SetScale((RenderSettings2.ScaleMode)reader.ReadByte());
        SetWeight((RenderSettings2.WeightClass)reader.ReadByte());
        SetLayout((RenderSettings2.LayoutKind)reader.ReadByte());
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        // Casting through int to byte keeps only the low eight bits in an unchecked context, so an
        // option above 255 would not read back as itself; changing this order also requires
        // changing ReadContent and ToBytes.
        writer.Write((byte)(int)GetKind());
        writer.Write((byte)(int)GetFormat());
        writer.Write((byte)(int)GetDensity());
        writer.Write((byte)(int)GetMode());
        writer.Write((byte)(int)GetLevel());
        writer.Write((byte)(int)GetTone());
        writer.Write((byte)(int)GetStyle());
        writer.Write((byte)(int)GetScale());
        writer.Write((byte)(int)GetWeight());
        writer.Write((byte)(int)GetLayout());
    }

    internal byte[] ToBytes()
    {
        // Produces the same ten bytes WriteContent writes, indexed by position: data[0] is the
        // kind and data[9] the layout.
        byte[] data = new byte[10];
        data[0] = (byte)(int)GetKind();
        data[1] = (byte)(int)GetFormat();
        data[2] = (byte)(int)GetDensity();
        data[3] = (byte)(int)GetMode();
        data[4] = (byte)(int)GetLevel();
        data[5] = (byte)(int)GetTone();
        data[6] = (byte)(int)GetStyle();
        data[7] = (byte)(int)GetScale();
        data[8] = (byte)(int)GetWeight();
        data[9] = (byte)(int)GetLayout();
        return data;
    }

    internal static RenderSettings2 CreateDefault()
    {
        // Every field is set to default, the zero value of its enum, so ToBytes on the result
        // gives ten zero bytes; the order of these calls does not matter because each setter
        // touches only its own field.
        RenderSettings2 settings = new RenderSettings2();
        settings.SetStyle(default(RenderSettings2.BorderStyle2));
        settings.SetLevel(default(RenderSettings2.CompressionLevel));
        settings.SetKind(default(RenderSettings2.RenderKind));
        settings.SetLayout(default(RenderSettings2.LayoutKind));
        settings.SetScale(default(RenderSettings2.ScaleMode));
        settings.SetWeight(default(RenderSettings2.WeightClass));
        settings.SetMode(default(RenderSettings2.ScanMode));
        settings.SetFormat(default(RenderSettings2.ImageFormat2));
        settings.SetTone(default(RenderSettings2.ToneMapping));
        settings.SetDensity(default(RenderSettings2.DensityLevel));
        return settings;
    }
}
