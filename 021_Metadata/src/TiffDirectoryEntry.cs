/*
 * Models one TIFF directory entry: its tag, data type and element count, plus a value held either
 * inline in a four-byte field or out of line in a separate byte array. Element size comes from the
 * data type, and byte length is that size times the count. Setters check that the chosen storage
 * matches this length, so type and count must be set before value data. GetPaddedData returns
 * whichever storage is active, trimmed to the byte length.
 */
using System;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

internal sealed class TiffDirectoryEntry
{
    /// <summary>
    /// Inline value field; exactly four bytes whenever set, zero-padded by SetValueData.
    /// </summary>
    private byte[] valueBytes;
    /// <summary>
    /// Out-of-line value, stored only when the byte length exceeds four.
    /// </summary>
    private byte[] externalData;
    private CanonMakerNoteTag directory;
    private GalnoRas.Metadata.Formats.Image.TiffTagType tagType;
    private uint count;
    public TiffDirectoryEntry(CanonMakerNoteTag a, GalnoRas.Metadata.Formats.Image.TiffTagType b)
    {
        SetDirectory(a);
        SetTagType(b);
    }
    public CanonMakerNoteTag GetDirectory()
    {
        return this.directory;
    }
    public void SetDirectory(CanonMakerNoteTag a)
    {
        this.directory = a;
    }
    public GalnoRas.Metadata.Formats.Image.TiffTagType GetTagType()
    {
        return this.tagType;
    }
    public void SetTagType(GalnoRas.Metadata.Formats.Image.TiffTagType a)
    {
        this.tagType = a;
    }
    public uint GetCount()
    {
        return this.count;
    }
    public void SetCount(uint a)
    {
        this.count = a;
    }
    public byte[] GetValueBytes()
    {
        return this.valueBytes;
    }
    public void SetValueBytes(byte[] a)
    {
        if (a is null || a.Length != 4)
            throw new GalnoRasMetadataException("Wrong array!");
        valueBytes = a;
    }
    /// <summary>
    /// Bytes per element for the type; types outside these groups throw. Rational types take 8 as
    /// two four-byte parts.
    /// </summary>
    public uint GetElementSize()
    {
        switch (GetTagType())
        {
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Byte:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Ascii:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SByte:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Undefined:
                return 1;
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Short:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SShort:
                return 2;
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Float:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Long:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SLong:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SubIfd:
                return 4;
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Double:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Rational:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SRational:
                return 8;
            default:
                throw new GalnoRasMetadataException("Not supported data type: " + GetTagType());
        }
    }
    public uint GetByteLength()
    {
        // Example: Short with count 3 gives 6 bytes. The product is computed in uint and wraps on
        // huge counts.
        return (uint)(this.GetElementSize() * this.GetCount());
    }
    public void SetByteLength(uint a)
    {
        // Inverse of GetByteLength that divides by the element size and truncates, so 7 bytes of
        // Short gives count 3 and GetByteLength then reports 6.
        switch (GetTagType())
        {
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Byte:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Ascii:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SByte:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Undefined:
                {
                    SetCount(a);
                    break;
                }

            case GalnoRas.Metadata.Formats.Image.TiffTagType.Short:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SShort:
                {
                    SetCount(a / 2);
                    break;
                }

            case GalnoRas.Metadata.Formats.Image.TiffTagType.Float:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Long:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SLong:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SubIfd:
                {
                    SetCount(a / 4);
                    break;
                }

            case GalnoRas.Metadata.Formats.Image.TiffTagType.Double:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Rational:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SRational:
                {
                    SetCount(a / 8);
                    break;
                }

            default:
                throw new GalnoRasMetadataException("Not supported data type: " + GetTagType());
        }
    }
    public bool IsOutOfLine()
    {
        // Four bytes is the inline field size; e.g. two Shorts (4 bytes) stay inline, while one
        // Rational (8 bytes) goes out of line.
        return GetByteLength() > 4;
    }
    public bool IsFirstTierTag()
    {
        return Array.IndexOf((Array)TiffValueHelper.OffsetTags, GetDirectory()) > -1;
    }
    public bool IsSecondTierTag()
    {
        return Array.IndexOf((Array)TiffValueHelper.IfdPointerTags, GetDirectory()) > -1;
    }
    public byte[] GetExternalData()
    {
        return this.externalData;
    }
    public void SetExternalData(byte[] a)
    {
        // Inline entries accept only null or empty input and leave externalData unchanged;
        // out-of-line entries require more than four bytes.
        if (!IsOutOfLine())
        {
            if (!(a is null || a.Length == 0))
                throw new GalnoRasMetadataException("Method is only for ANY data array!");
        }
        else
        {
            if (a is null || a.Length <= 4)
                throw new GalnoRasMetadataException("Method is only for Long 'offset' data array!");
            externalData = a;
        }
    }
    public byte[] GetPaddedData()
    {
        // Throws when storage disagrees with the current length, that is, external data on an
        // inline entry or none on an out-of-line one. Changing type or count after setting data
        // can cause this.
        if ((GetExternalData() == null) == IsOutOfLine())
            throw new GalnoRasMetadataException("Variable 'ModifiedValue' is not consistent with 'dataLocation'!");
        var a = IsOutOfLine() ? GetExternalData() : GetValueBytes();
        // Longer storage is trimmed to the byte length; e.g. one inline Byte returns the first of
        // the four padded bytes.
        if (a.Length > GetByteLength())
        {
            var b = new byte[GetByteLength()];
            System.Array.Copy(a, b, b.Length);
            a = b;
        }
        return a;
    }
    public void SetValueData(byte[] a)
    {
        if (IsOutOfLine())
        {
            SetExternalData(a);
        }
        else
        {
            // Inline data of up to four bytes is zero-padded on the right, e.g. {0x01,0x02}
            // becomes {0x01,0x02,0,0}.
            if (a is null || a.Length > 4)
                throw new GalnoRasMetadataException("Method is only for data array of 'offset' size, or less!");
            var b = a;
            if (b.Length < 4)
            {
                var c = new byte[4];
                System.Array.Copy(b, c, b.Length);
                b = c;
            }
            SetValueBytes(b);
        }
    }
    public override string ToString()
    {
        var a = GetDirectory();
        // The padding note appears only when count and byte length differ, which means a type
        // wider than one byte and a nonzero count.
        return string.Format("{0} entry ({1}, 0x{2:X2}){3}.", a, GetTagType(), GetCount(), GetCount() != this.GetByteLength() ? ", size with padding and separator = 0x" + this.GetByteLength().ToString("X2") : string.Empty);
    }
}
