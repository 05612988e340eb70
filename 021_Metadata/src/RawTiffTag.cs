/*
 * Models one raw TIFF directory entry with an id, element type and count. Its value bytes live
 * either in a fixed four-byte inline field or, for larger data, in a separate overflow array. The
 * byte size derived from type and count picks the slot, so Type and Count must be set before value
 * bytes are assigned.
 */
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Raw;
using System;

internal sealed class RawTiffTag
{
    private byte[] _inlineValue;
    private byte[] _overflowValue;
    private uint _id;
    private RawTagType _tagType;
    private uint _count;

    public RawTiffTag(uint id, RawTagType entryType)
    {
        Id = id;
        Type = entryType;
    }

    public uint Id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
        }
    }

    public RawTagType Type
    {
        get
        {
            return _tagType;
        }

        set
        {
            _tagType = value;
        }
    }

    public uint Count
    {
        get
        {
            return _count;
        }

        set
        {
            _count = value;
        }
    }

    public byte[] InlineValue
    {
        get
        {
            return _inlineValue;
        }

        set
        {
            // The inline slot always holds exactly four bytes; SetValueBytes pads shorter values
            // before they reach this check.
            if (value == null || value.Length != 4)
                throw new GalnoRasMetadataException("Value or Offset can be only len of 4 bytes");

            _inlineValue = value;
        }
    }

    /// <summary>
    /// Bytes per element for the tag type; an unlisted type throws instead of defaulting.
    /// </summary>
    public uint ElementSize()
    {
        switch (Type)
        {
            case RawTagType.Ascii:
            case RawTagType.Byte:
            case RawTagType.SByte:
            case RawTagType.Undefined:
                return 1;
            case RawTagType.Short:
            case RawTagType.SShort:
                return 2;
            case RawTagType.SubIfd:
            case RawTagType.Long:
            case RawTagType.SLong:
            case RawTagType.Float:
                return 4;
            case RawTagType.Rational:
            case RawTagType.SRational:
            case RawTagType.Double:
                return 8;
            default:
                throw new GalnoRasMetadataException("Unknown type: " + Type);
        }
    }

    public uint DataSize()
    {
        // Total payload bytes, e.g. a Short tag with Count 3 gives 2 × 3 = 6.
        return ElementSize()*Count;
    }

    public void SetDataSize(uint len)
    {
        // Reverses DataSize with integer division, which drops any partial element: a Short tag
        // given 7 bytes gets Count 3, and DataSize then reports 6.
        switch (Type)
        {
            case RawTagType.Ascii:
            case RawTagType.Byte:
            case RawTagType.SByte:
            case RawTagType.Undefined:
                Count = (len);
                break;
            case RawTagType.Short:
            case RawTagType.SShort:
                Count = (len/2);
                break;
            case RawTagType.SubIfd:
            case RawTagType.Long:
            case RawTagType.SLong:
            case RawTagType.Float:
                Count = (len/4);
                break;
            case RawTagType.Rational:
            case RawTagType.SRational:
            case RawTagType.Double:
                Count = (len/8);
                break;
            default:
                throw new GalnoRasMetadataException("Unknown type: " + Type);
        }
    }

    public bool IsOutOfLine()
    {
        // Exactly four bytes still fit inline; only larger data needs the overflow array.
        return DataSize() > 4;
    }

    public bool IsStandardTag()
    {
        return Array.IndexOf(TiffValueHelper.OffsetTags, (TiffTagID)Id) > -1;
    }

    public bool IsExtendedTag()
    {
        return Array.IndexOf(TiffValueHelper.IfdPointerTags, (TiffTagID)Id) > -1;
    }

    public byte[] OverflowValue
    {
        get
        {
            return _overflowValue;
        }

        set
        {
            // For inline-sized data a null or empty array is ignored and leaves the field
            // unchanged, while non-empty data is rejected.
            if (!IsOutOfLine())
            {
                if (value != null && value.Length != 0)
                    throw new GalnoRasMetadataException("No need for offset value");
                return; // no need for offset value
            }
            
            if (value == null || value.Length <= 4)
                throw new GalnoRasMetadataException("Offset value is expected, currently empty or too short. Data length:");

            _overflowValue = value;
        }
    }
    
    public byte[] GetValueBytes()
    {
        // Passes only when exactly one case holds: data is out of line with an overflow array set,
        // or data is inline with no overflow stored.
        if (!(IsOutOfLine() ^ OverflowValue == null))
            throw new GalnoRasMetadataException("Oops! Offset and Value are misplaced...");
       
        var bytes = IsOutOfLine() ? OverflowValue : InlineValue;
       
        // The stored buffer can be longer than the payload, e.g. a Short tag with Count 1 keeps
        // four inline bytes but returns only the first two.
        if (bytes.Length > DataSize())
        {
            //shorten array
            var shortenedBytes = new byte[(int) DataSize()];
            Array.Copy(bytes, shortenedBytes, shortenedBytes.Length);
            bytes = shortenedBytes;
        }
        return bytes;
    }

    public void SetValueBytes(byte[] value)
    {
        // Out-of-line values go through the OverflowValue setter and its length checks.
        if (IsOutOfLine()) //Offset is expected
        {
            OverflowValue = value;
            return;
        }

        //Value is expected

        if (value == null || value.Length > 4)
            throw new GalnoRasMetadataException("Value too big");

        var valueBytes = value;
        // Short inline values are zero-padded at the end, so two bytes b0, b1 become b0, b1, 0, 0.
        if (valueBytes.Length < 4) //expand to 4 bytes
        {
            var expandedBytes = new byte[4]{0,0,0,0};
            Array.Copy(valueBytes, expandedBytes, valueBytes.Length);
            valueBytes = expandedBytes;
        }
        InlineValue = valueBytes;
    }

    public override string ToString()
    {
        // The size part is appended only when byte size differs from Count, which happens for
        // non-zero counts of types wider than one byte.
        return String.Format("Tag:{0}, type:{1}, count:{2} {3}", Id, Type, Count, Count == DataSize()?string.Empty:"("+DataSize());
    }
}
