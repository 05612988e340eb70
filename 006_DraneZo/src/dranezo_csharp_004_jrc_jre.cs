/*
 * Holds a fixed-layout data block whose 4-byte header, read as a PackedRatio, decides how much
 * data follows, plus a small adapter that resolves objects by type through a delegate. The
 * registry constructor of LayoutRecord fills in default values, while the other constructor leaves
 * the fields at zero until Deserialize reads them. Deserialize and Serialize share one header test
 * that chooses between a 6-byte form (header and flags) and a form with thirteen more 16-bit
 * fields. CopyFrom copies every field from another LayoutRecord.
 */
using System;
using System.IO;

internal sealed class LayoutRecord : DataBlock7
{
    /// <summary>
    /// Set from the header by ToFloat during Deserialize; the registry constructor sets it to 1.
    /// </summary>
    private float scale;
    private ushort flags;
    private ushort width;
    private ushort height;
    private ushort depth;
    private ushort stride;
    private ushort origin;
    private ushort padding;
    private ushort alpha;
    private ushort red;
    private ushort green;
    private ushort blue;
    private ushort tolerance;
    private ushort opacity;
    private ushort timeout;
    private PackedRatio header = new PackedRatio();

    internal LayoutRecord(ComponentRegistry3 a, OpenTypeFont b)
        : base(a, b)
    {
        scale = 1f;
        // The header starts with whole part 1 and fraction 0, which is not the short-form header,
        // so a new record serializes all thirteen fields with the defaults below.
        header = new PackedRatio((ushort)1, (ushort)0);
        origin = 2;
        height = 1024;
        width = 4096;
        red = 255;
        green = 255;
        tolerance = 8192;
        padding = 16;
        blue = 4096;
        alpha = 255;
        depth = 255;
        stride = 255;
        opacity = 255;
        timeout = 30;
    }

    /// <summary>
    /// Used for an existing block: scale and every 16-bit field stay zero until Deserialize runs.
    /// </summary>
    internal LayoutRecord(FallbackChainNode a, uint b, uint c, uint d)
        : base(a, b, c, d)
    {
    }

    /// <summary>
    /// Used as the argument of the error raised by CopyFrom.
    /// </summary>
    public static string GetDisplayName()
    {
        return "SERIaS";
    }

    public float GetScale()
    {
        return scale;
    }

    public PackedRatio GetHeader()
    {
        return header;
    }

    internal void SetHeader(PackedRatio a)
    {
        header = a;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    internal void SetFlags(ushort a)
    {
        flags = a;
    }

    public ushort GetWidth()
    {
        return width;
    }

    public ushort GetHeight()
    {
        return height;
    }

    public ushort GetDepth()
    {
        return depth;
    }

    public ushort GetStride()
    {
        return stride;
    }

    public ushort GetOrigin()
    {
        return origin;
    }

    public ushort GetPadding()
    {
        return padding;
    }

    internal void SetPadding(ushort a)
    {
        padding = a;
    }

    public ushort GetAlpha()
    {
        return alpha;
    }

    internal void SetAlpha(ushort a)
    {
        alpha = a;
    }

    public ushort GetRed()
    {
        return red;
    }

    internal void SetRed(ushort a)
    {
        red = a;
    }

    public ushort GetGreen()
    {
        return green;
    }

    internal void SetGreen(ushort a)
    {
        green = a;
    }

    public ushort GetBlue()
    {
        return blue;
    }

    internal void SetBlue(ushort a)
    {
        blue = a;
    }

    public ushort GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(ushort a)
    {
        tolerance = a;
    }

    public ushort GetOpacity()
    {
        return opacity;
    }

    internal void SetOpacity(ushort a)
    {
        opacity = a;
    }

    public ushort GetTimeout()
    {
        return timeout;
    }

    internal override void Deserialize(BigEndianReader a)
    {
        // Positions the reader at the offset returned by GetLength. The header and flags are then
        // always read, and scale is recomputed from the new header.
        a.Seek(GetLength());
        header.SetEncoded(a.ReadBytes(4));
        scale = header.ToFloat();
        flags = a.ReadUInt16();
        // Whole part 0 with fraction 20480 marks the short form: nothing follows the flags. Any
        // other header reads 13 more fields, but only if the block is larger than 6 bytes (4
        // header + 2 flags). Otherwise the fields keep their earlier values.
        if (header.GetWhole() != 0 || header.GetFraction() != 20480)
        {
            if (GetBlockSize() > 6u)
            {
                width = a.ReadUInt16();
                height = a.ReadUInt16();
                depth = a.ReadUInt16();
                stride = a.ReadUInt16();
                origin = a.ReadUInt16();
                padding = a.ReadUInt16();
                alpha = a.ReadUInt16();
                red = a.ReadUInt16();
                green = a.ReadUInt16();
                blue = a.ReadUInt16();
                tolerance = a.ReadUInt16();
                opacity = a.ReadUInt16();
                timeout = a.ReadUInt16();
            }
        }

        // The base class reads its part after the fields above.
        base.Deserialize(a);
    }

    internal override void Serialize(out byte[] a, out uint b, out uint c)
    {
        // New bytes are built only when the record owns its source; otherwise the base class
        // supplies the output.
        if (GetOwnsSource())
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (FontWriter3 writer = new FontWriter3(memoryStream, true))
                {
                    writer.WriteBytes(header.GetEncoded());
                    writer.WriteUInt16(flags);
                    // Uses the same header test as Deserialize but no block-size check, so any
                    // other header writes all thirteen fields, 26 bytes after the 6-byte prefix.
                    if (header.GetWhole() != 0 || header.GetFraction() != 20480)
                    {
                        writer.WriteUInt16(width);
                        writer.WriteUInt16(height);
                        writer.WriteUInt16(depth);
                        writer.WriteUInt16(stride);
                        writer.WriteUInt16(origin);
                        writer.WriteUInt16(padding);
                        writer.WriteUInt16(alpha);
                        writer.WriteUInt16(red);
                        writer.WriteUInt16(green);
                        writer.WriteUInt16(blue);
                        writer.WriteUInt16(tolerance);
                        writer.WriteUInt16(opacity);
                        writer.WriteUInt16(timeout);
                    }

                    // Returning here skips the base serialization.
                    FinishWrite(writer, memoryStream, out a, out b, out c);
                    return;
                }
            }
        }

        base.Serialize(out a, out b, out c);
    }

    internal override void CopyFrom(DataBlock7 a)
    {
        // A null source is ignored and leaves this record unchanged.
        if (a == null)
        {
            return;
        }

        LayoutRecord other = a as LayoutRecord;
        // Any other DataBlock7 type is rejected with an exception that names this record type.
        if (other == null)
        {
            throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[1] { GetDisplayName() }));
        }

        // The header comes through Clone() rather than a plain reference assignment. Scale is
        // copied as stored, not recomputed from the header.
        header = other.GetHeader().Clone() as PackedRatio;
        scale = other.scale;
        flags = other.flags;
        width = other.width;
        height = other.height;
        depth = other.GetDepth();
        stride = other.stride;
        origin = other.origin;
        padding = other.padding;
        alpha = other.alpha;
        red = other.red;
        green = other.green;
        blue = other.blue;
        tolerance = other.tolerance;
        opacity = other.opacity;
        timeout = other.timeout;
    }
}

/// <summary>
/// Adapts a Func&lt;Type, object&gt; to IValueProvider2. A null delegate is rejected at
/// construction, so GetValue can call it without a check.
/// </summary>
internal sealed class TypeFactoryResolver : IValueProvider2
{
    private readonly Func<Type, object> factory;

    public TypeFactoryResolver(Func<Type, object> a)
    {
        factory = a ?? throw new ArgumentNullException("⏆킊");
    }

    public object GetValue(Type a)
    {
        // The factory's result, including null, and any exception it throws pass through
        // unchanged.
        return factory(a);
    }
}
