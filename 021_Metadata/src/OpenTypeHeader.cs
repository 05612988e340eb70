/*
 * Holds the fields of an OpenType font header, which WriteSignature fills by reading them one
 * after another from a BinaryFieldReader and checking two of them along the way. The setters are
 * private, so that method is the only way values get in, and the public getters return default
 * values until it has run.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Font;
using System;
using System.Runtime.CompilerServices;

internal sealed class OpenTypeHeader : RecordWriterBase
{
    private ushort formatVersion;
    private ushort fontRevision;
    private float sizeFactor;
    private uint checksumAdjustment;
    private uint magicNumber;
    private OpenTypeFlags flags;
    private ushort unitsPerEm;
    private DateTime created;
    private DateTime modified;
    private Rectangle bounds;
    private OpenTypeStyles macStyle;
    private ushort lowestRecPpem;
    private OpenTypeDirectionHint fontDirectionHint;
    private ushort indexToLocFormat;
    private ushort glyphDataFormat;

    public ushort GetFormatVersion() => 
        this.formatVersion;

    private void SetFormatVersion(ushort a)
    {
        this.formatVersion = a;
    }

    public ushort GetFontRevision() => 
        this.fontRevision;

    private void SetFontRevision(ushort a)
    {
        this.fontRevision = a;
    }

    public float GetSizeFactor() => 
        this.sizeFactor;

    private void SetSizeFactor(float a)
    {
        this.sizeFactor = a;
    }

    public uint GetChecksumAdjustment() => 
        this.checksumAdjustment;

    private void SetChecksumAdjustment(uint a)
    {
        this.checksumAdjustment = a;
    }

    public uint GetMagicNumber() => 
        this.magicNumber;

    private void SetMagicNumber(uint a)
    {
        this.magicNumber = a;
    }

    public OpenTypeFlags GetFlags() => 
        this.flags;

    private void SetFlags(OpenTypeFlags a)
    {
        this.flags = a;
    }

    public ushort GetUnitsPerEm() => 
        this.unitsPerEm;

    private void SetUnitsPerEm(ushort a)
    {
        this.unitsPerEm = a;
    }

    public DateTime GetCreated() => 
        this.created;

    private void SetCreated(DateTime a)
    {
        this.created = a;
    }

    public DateTime GetModified() => 
        this.modified;

    private void SetModified(DateTime a)
    {
        this.modified = a;
    }

    public Rectangle GetBounds() => 
        this.bounds;

    private void SetBounds(Rectangle a)
    {
        this.bounds = a;
    }

    public OpenTypeStyles GetMacStyle() => 
        this.macStyle;

    private void SetMacStyle(OpenTypeStyles a)
    {
        this.macStyle = a;
    }

    public ushort GetLowestRecPpem() => 
        this.lowestRecPpem;

    private void SetLowestRecPpem(ushort a)
    {
        this.lowestRecPpem = a;
    }

    public OpenTypeDirectionHint GetFontDirectionHint() => 
        this.fontDirectionHint;

    private void SetFontDirectionHint(OpenTypeDirectionHint a)
    {
        this.fontDirectionHint = a;
    }

    public ushort GetIndexToLocFormat() => 
        this.indexToLocFormat;

    private void SetIndexToLocFormat(ushort a)
    {
        this.indexToLocFormat = a;
    }

    public ushort GetGlyphDataFormat() => 
        this.glyphDataFormat;

    private void SetGlyphDataFormat(ushort a)
    {
        this.glyphDataFormat = a;
    }

    [SpecialName]
    public override string Signature() => 
        StringTable.GetTagName(-510295266);

    /// <summary>
    /// Despite its name, this method reads: every field comes from the reader in a fixed sequence,
    /// so moving, adding or dropping a read shifts every later field onto the wrong bytes.
    /// </summary>
    public override void WriteSignature(BinaryFieldReader a)
    {
        this.SetFormatVersion(a.ReadUInt16());
        this.SetFontRevision(a.ReadUInt16());
        this.SetSizeFactor(a.ReadSingle());
        this.SetChecksumAdjustment(a.ReadUInt32());
        this.SetMagicNumber(a.ReadUInt32());
        // The magic value must equal 0x5f0f3cf5; on a mismatch it throws before reading the flags,
        // and the fields read so far stay set on this object.
        if (this.GetMagicNumber() != 0x5f0f3cf5)
        {
            throw new InvalidFormatException();
        }
        this.SetFlags((OpenTypeFlags) a.ReadUInt16());
        this.SetUnitsPerEm(a.ReadUInt16());
        // Units per em must lie in 16..16384 inclusive (0x10..0x4000); for example, 1000 and 2048
        // pass, while 8 or 20000 throw.
        if ((this.GetUnitsPerEm() < 0x10) || (0x4000 < this.GetUnitsPerEm()))
        {
            throw new InvalidFormatException();
        }
        this.SetCreated(a.ReadMacDate());
        this.SetModified(a.ReadMacDate());
        // C# evaluates arguments left to right, so the four Int16 reads land as left, top, right
        // and bottom in stream order.
        this.SetBounds(Rectangle.FromLTRB(a.ReadInt16(), a.ReadInt16(), a.ReadInt16(), a.ReadInt16()));
        this.SetMacStyle((OpenTypeStyles) a.ReadUInt16());
        this.SetLowestRecPpem(a.ReadUInt16());
        // The direction hint is the only field read as a signed 16-bit value before its enum cast,
        // so negative hints keep their sign.
        this.SetFontDirectionHint((OpenTypeDirectionHint) a.ReadInt16());
        this.SetIndexToLocFormat(a.ReadUInt16());
        this.SetGlyphDataFormat(a.ReadUInt16());
    }
}
