/*
 * Reads TIFF structures from a stream whose TIFF header starts at tiffBase, with the byte order
 * either given or detected at that position. The IFD reader and IFD list are built on first use.
 * Both are dropped when the active stream changes or the data is reloaded, so later lookups read
 * the current bytes. Tag lookups search the IFDs in order, and values stored elsewhere are read
 * from tiffBase plus their stored offset.
 */
using System;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;

/// <summary>
/// Represent tiff data.
/// </summary>
internal sealed class TiffStream : BinaryStreamBase
{
    private readonly long tiffBase;
    private readonly TiffTagTable tagTable;
    private IfdReader2 ifdReader;
    private TagEntry[] ifds;

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffStream" /> class.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="tiffBase">The tiff base offset.</param>
    /// <param name="byteOrder">The byte order.</param>
    public TiffStream(Stream stream, long tiffBase, ByteOrder byteOrder)
      : base(stream, RawTagHelper.Utf8Encoding, byteOrder)
    {
        this.tiffBase = tiffBase;
        // The tag table follows the byte order fixed at construction.
        tagTable = new TiffTagTable(IsBigEndian());
    }

    /// <summary>
    /// Same as the constructor above, but the byte order is detected from the stream bytes at
    /// tiffBase.
    /// </summary>
    public TiffStream(Stream stream, long tiffBase)
      : base(stream, RawTagHelper.Utf8Encoding, ByteOrderDetector.DetectByteOrder(stream, tiffBase))
    {
        this.tiffBase = tiffBase;
        tagTable = new TiffTagTable(IsBigEndian());
    }

    public TiffTagTable GetTagTable()
    {
        return tagTable;
    }

    public override void ActiveStream(Stream stream)
    {
        base.ActiveStream(stream);

        // The cached reader and IFDs refer to the old stream, so they are cleared and rebuilt on
        // the next call.
        ResetIfds();
    }

    public override void Reload()
    {
        base.Reload();

        ResetIfds();
    }

    public TagEntry[] GetIfds()
    {
        if (ifds == null)
        {
            ifds = GetIfdReader().ReadEntries();
        }
        return ifds;
    }

    public TagCollectionReader GetIfdAt(uint offset)
    {
        return GetIfdReader().ReadIfd(offset);
    }

    /// <summary>
    /// The value passed as offset is used as a tag id and searched across all IFDs, and the first
    /// IFD that holds it wins. The value bytes are loaded only when load is true.
    /// </summary>
    public RawTiffTag GetEntry(uint offset, bool load)
    {
        RawTiffTag tiffField = FindTag(GetIfds(), offset);
        if (tiffField != null && load)
        {
            LoadEntryValue(tiffField);
        }
        return tiffField;
    }

    public void LoadEntryValue(RawTiffTag tag)
    {
        if (tag.IsOutOfLine())
        {
            // The stored offset counts from the TIFF header, so tiffBase is added; with base 12
            // and stored 100 the read starts at 112. A region outside the stream throws before any
            // seek, and values stored inside the tag are left as they are.
            long valueOffset = tiffBase + RawTagHelper.ReadUnsignedValue(tag, (ByteOrderConverter)GetConverter());
            long valueSize = (long)tag.DataSize();
            if (valueOffset < 0L || valueSize < 0L || valueSize > int.MaxValue || valueSize > ActiveStream().Length - valueOffset)
            {
                throw new InvalidFormatException("The tag value lies outside the stream.");
            }
            ActiveStream().Seek(valueOffset, SeekOrigin.Begin);
            byte[] data = new byte[(int)valueSize];
            ActiveStream().Read(data, 0, data.Length);
            tag.OverflowValue(data);
        }
    }

    public TiffTagValue GetTag(uint tagId, bool load)
    {
        RawTiffTag field = GetEntry(tagId, false);
        if (field == null)
        {
            return null;
        }

        return ReadTagValue(field, load);
    }

    /// <summary>
    /// Loads each tag's value and keeps the largest stream position reached after each load, as the
    /// furthest byte read; the result is 0 when there are no tags.
    /// </summary>
    public long ComputeMaxEnd(IValueSource source)
    {
        long offset = 0L;
        foreach (RawTiffTag entry in source.Offset().GetTags())
        {
            LoadEntryValue(entry);
            offset = Math.Max(offset, ActiveStream().Position);
        }

        return offset;
    }

    protected void OnBeforeWrite(ValidatedConverter converter)
    {
    }

    private static RawTiffTag FindTag(TagEntry[] ifdData, uint tagId)
    {
        foreach (var ifd in ifdData)
        {
            RawTiffTag field = ifd.Offset().FindTag(tagId);
            if (field != null)
            {
                return field;
            }
        }
        return null;
    }

    private TiffTagValue ReadTagValue(RawTiffTag field, bool validate)
    {
        ArgumentGuard.ThrowIfFalse(field.IsExtendedTag(), StringTable.GetTagName(-510299207));
        TiffTagValue value = GetIfdReader().ReadValue((TagEntry)null, field);
        // With validation, the value is rejected when the data it reads reaches past its own end
        // offset, counted from tiffBase; the message ends with the tag id.
        if (validate && ComputeMaxEnd(value) > tiffBase + (long)value.GetEndOffset())
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510299956) + field.Id().ToString());
        }
        return value;
    }

    private IfdReader2 GetIfdReader()
    {
        if (ifdReader == null)
        {
            // The reader is tied to the stream active at this moment, which is why ResetIfds
            // clears it.
            ifdReader = new IfdReader2(tiffBase, ActiveStream(), GetConverter());
        }
        return ifdReader;
    }

    private void ResetIfds()
    {
        ifdReader = null;
        ifds = null;
    }
}
