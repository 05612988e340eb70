using System;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Image;

/// <summary>
/// TIFF tag entry.
/// </summary>
internal sealed class TiffTagEntry
{
    /// <summary>
    /// Tag entry value
    /// </summary>
    private byte[] valueData;

    /// <summary>
    /// External data
    /// </summary>
    private byte[] externalData;

    /// <summary>
    /// TIFF tag ID
    /// </summary>
    private TiffTagID tagId;

    /// <summary>
    /// Tag entry type
    /// </summary>
    private TiffTagType type;

    /// <summary>
    /// Tag entry count: Number of values
    /// </summary>
    private uint count;

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffTagEntry" /> class.
    /// </summary>
    /// <param name="tagId">TIFF tag ID.</param>
    /// <param name="type">Tag entry type.</param>
    public TiffTagEntry(TiffTagID tagId, TiffTagType type)
    {
        // The type must be set before the count or value is used, because the unit size, external
        // flag and value checks all depend on it.
        this.SetTagId(tagId);
        this.SetTagType(type);
    }

    /// <summary>
    /// Gets the TIFF tag ID.
    /// </summary>
    /// <value>The TIFF tag ID.</value>
    public TiffTagID GetTagId()
    {
        return this.tagId;
    }

    /// <summary>
    /// Sets the TIFF tag ID.
    /// </summary>
    /// <param name="value">TIFF tag ID.</param>
    public void SetTagId(TiffTagID value)
    {
        this.tagId = value;
    }

    /// <summary>
    /// Gets the tag entry value type.
    /// </summary>
    /// <value>The tag entry value type.</value>
    public TiffTagType GetTagType()
    {
        return this.type;
    }

    /// <summary>
    /// Sets the tag entry value type.
    /// </summary>
    /// <param name="value">The tag entry value type.</param>
    public void SetTagType(TiffTagType value)
    {
        this.type = value;
    }

    /// <summary>
    /// Gets the tag entry value count. Number of value items.
    /// </summary>
    /// <value>The tag entry value count.</value>
    public uint GetCount()
    {
        return this.count;
    }

    /// <summary>
    /// Sets the tag entry value count. Number of value items.
    /// </summary>
    /// <param name="value">The tag entry value count.</param>
    public void SetCount(uint value)
    {
        this.count = value;
    }

    /// <summary>
    /// Gets tag entry value.
    /// </summary>
    /// <returns>
    /// The tag entry value.
    /// </returns>
    public byte[] GetValueBytes()
    {
        return this.valueData;
    }

    /// <summary>
    /// Sets tag entry value.
    /// </summary>
    /// <param name="value">The tag entry value.</param>
    public void SetValueBytesField(byte[] value)
    {
        // The inline value field is always exactly four bytes. SetValue zero-pads shorter input
        // before calling this.
        if (value == null
            || value.Length != 4)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299995));
        }

        this.valueData = value;
    }

    /// <summary>
    /// Gets tag entry value data length in bytes.
    /// </summary>
    /// <returns>
    /// The tag entry value data type length in bytes.
    /// </returns>
    public uint GetUnitSize()
    {
        // These are unit sizes per TIFF field type. For example, a Rational is two 32-bit
        // integers, so it takes 8 bytes.
        switch (this.GetTagType())
        {
            case TiffTagType.Byte:
            case TiffTagType.Ascii:
            case TiffTagType.SByte:
            case TiffTagType.Undefined:
                return 1;
            case TiffTagType.Short:
            case TiffTagType.SShort:
                return 2;
            case TiffTagType.Long:
            case TiffTagType.SLong:
            case TiffTagType.Float:
            case TiffTagType.SubIfd:
                return 4;
            case TiffTagType.Rational:
            case TiffTagType.SRational:
            case TiffTagType.Double:
                return 8;
        }

        // Unknown types throw here. GetByteSize, IsExternal, SetExtraBytes, GetData and SetValue
        // therefore throw for them too.
        throw new GalnoRasMetadataException(StringTable.GetTagName(-510300031) + this.GetTagType().ToString());
    }

    /// <summary>
    /// Gets tag entry value data length in bytes.
    /// </summary>
    /// <returns>
    /// The tag entry value data length in bytes.
    /// </returns>
    public uint GetByteSize()
    {
        // For example, 3 Short values give 2 * 3 = 6 bytes.
        return this.GetUnitSize() * this.GetCount();
    }

    /// <summary>
    /// Sets tag entry value count. Number of value items.
    /// </summary>
    /// <param name="dataLength">The tag entry value data length .</param>
    public void SetByteSize(uint dataLength)
    {
        // Integer division drops any remainder. For example, 7 bytes of Short data give a count of
        // 3.
        switch (this.GetTagType())
        {
            case TiffTagType.Byte:
            case TiffTagType.Ascii:
            case TiffTagType.SByte:
            case TiffTagType.Undefined:
                this.count = dataLength;
                return;
            case TiffTagType.Short:
            case TiffTagType.SShort:
                this.count = dataLength / 2;
                return;
            case TiffTagType.Long:
            case TiffTagType.SLong:
            case TiffTagType.Float:
            case TiffTagType.SubIfd:
                this.count = dataLength / 4;
                return;
            case TiffTagType.Rational:
            case TiffTagType.SRational:
            case TiffTagType.Double:
                this.count = dataLength / 8;
                return;
        }

        throw new GalnoRasMetadataException(StringTable.GetTagName(-510300031) + this.GetTagType().ToString());
    }

    /// <summary>
    /// Determines whether tag entry has external value data.
    /// </summary>
    /// <returns>
    ///  Returns true if tag entry has external value data.
    /// </returns>
    public bool IsExternal()
    {
        // Up to four bytes fit in the entry's value field. Anything larger is stored externally.
        // For example, 2 Shorts (4 bytes) stay inline, and 3 Shorts (6 bytes) are external.
        return this.GetByteSize() > 4;
    }

    /// <summary>
    /// Determines whether the tag is one of the offset tags.
    /// </summary>
    /// <returns>
    /// True if the tag is one of the offset tags.
    /// </returns>
    public bool IsBaselineTag()
    {
        return Array.IndexOf(TiffValueHelper.OffsetTags, this.GetTagId()) > -1;
    }

    /// <summary>
    /// Determines whether the tag is one of the IFD pointer tags.
    /// </summary>
    /// <returns>
    /// True if the tag is one of the IFD pointer tags.
    /// </returns>
    public bool IsExtendedTag()
    {
        return Array.IndexOf(TiffValueHelper.IfdPointerTags, this.GetTagId()) > -1;
    }

    /// <summary>
    /// Gets the tag entry external value data.
    /// </summary>
    /// <returns>
    /// The tag entry external value data.
    /// </returns>
    public byte[] GetExtraBytes()
    {
        return this.externalData;
    }

    /// <summary>
    /// Sets the tag entry external value data.
    /// </summary>
    /// <param name="value">The tag entry external value data.</param>
    public void SetExtraBytes(byte[] value)
    {
        // An inline entry accepts only null or empty external data. That input is ignored and the
        // stored external data is left unchanged.
        if (this.IsExternal() == false)
        {
            if (value != null && value.Length > 0)
            {
                throw new GalnoRasMetadataException(StringTable.GetTagName(-510300008));
            }

            return;
        }

        // External data must be longer than four bytes. Its length is not compared with
        // GetByteSize.
        if (value == null || value.Length <= 4)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510300043));
        }

        this.externalData = value;
    }

    /// <summary>
    /// Gets tag entry byte data.
    /// </summary>
    /// <returns>
    /// The tag entry byte data.
    /// </returns>
    public byte[] GetData()
    {
        // External data must be present exactly when the entry is external. Otherwise this throws.
        if (!((this.GetExtraBytes() == null) ^ this.IsExternal()))
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510300121));
        }

        byte[] data = this.IsExternal() ? this.GetExtraBytes() : this.GetValueBytes();
        // The data is trimmed to the declared byte size. For example, one inline Short stored as 4
        // bytes comes back as 2.
        if (data.Length > this.GetByteSize())
        {
            // narrow size
            byte[] value = new byte[this.GetByteSize()];
            Array.Copy(data, value, value.Length);
            data = value;
        }

        return data;
    }

    /// <summary>
    /// Sets tag entry byte data.
    /// </summary>
    /// <param name="value">The tag entry byte data.</param>
    public void SetValue(byte[] value)
    {
        // The count and type must be set before the value, since they decide whether the value
        // goes inline or external.
        if (this.IsExternal())
        {
            this.SetExtraBytes(value);
            return;
        }

        if (value == null || value.Length > 4)
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510300104));
        }

        // check if it is necessary to widen byte size
        byte[] data = value;
        // Short input is zero-padded to four bytes. For example, {01, 02} becomes {01, 02, 00,
        // 00}.
        if (data.Length < 4)
        {
            byte[] widenData = new byte[4];
            Array.Copy(data, widenData, data.Length);
            data = widenData;
        }

        this.SetValueBytesField(data);
    }

    /// <summary>
    /// Returns a <see cref="String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        string message = StringTable.GetTagName(-510298135);
        // The byte size is added only when it differs from the count. That happens for multi-byte
        // types with a nonzero count.
        object[] args = new object[]
                            {
                                this.GetTagId(), this.GetTagType(), this.GetCount(), (this.GetCount() == this.GetByteSize()) ? string.Empty : (StringTable.GetTagName(-510298116) + this.GetByteSize().ToString())
                            };
        return string.Format(message, args);
    }
}
