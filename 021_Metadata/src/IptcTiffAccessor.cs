/*
 * Reads, writes and removes IPTC data kept as one tag of a TIFF image, using the serializer to
 * turn data sets into bytes and back. Writes and removals are built as a tag entry, given the
 * packed bytes when writing, and passed to the base class through RunFlagProcessor. Reads find the
 * tag in the image and unpack the data from the offset the tag stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Iptc;

/// <summary>
/// Reads and writes IPTC data kept in a TIFF tag.
/// </summary>
internal sealed class IptcTiffAccessor : TiffImage2, IImageMetadata, IBlockSource
{
    private const TiffTagID IptcTagId = (TiffTagID)33723;

    private readonly IptcDataSetSerializer _iptcSerializer;

    /// <summary>
    /// Initializes a new instance of the <see cref="IptcTiffAccessor"/> class.
    /// </summary>
    /// <param name="stream">The stream.</param>
    public IptcTiffAccessor(Stream stream)
        : base(stream)
    {
        // The serializer takes its text encoding from the base image when the object is built, so
        // it stays the same for this instance.
        _iptcSerializer = new IptcDataSetSerializer(GetEncoding());
    }

    public bool HasIptcData()
    {
        return FindTag(IptcTagId, false) != null;
    }

    public void SetIptcData(IEnumerable<IptcDataSet> data)
    {
        HasIptcData();

        byte[] iptcBytes = _iptcSerializer.Pack(data);

        var entry = new TiffTagEntry();
        entry.SetTagId(IptcTagId);
        // The tag is typed Undefined because its value is the raw packed byte block, not numbers
        // or text.
        entry.SetTagType(TiffTagType.Undefined);

        RunFlagProcessor(new ContentValidator(ContentKind.Update, entry, iptcBytes));
    }

    public void RemoveIptcData()
    {
        var entry = new TiffTagEntry();
        entry.SetTagId(IptcTagId);

        RunFlagProcessor(new ContentValidator(ContentKind.Remove, entry));
    }

    public IptcDataSet[] GetIptcData()
    {
        TiffTagEntry iptcEntry = FindTag(IptcTagId, false);
        if (iptcEntry == null)
            return null;

        if (!iptcEntry.IsExternal())
            throw new InvalidOperationException("IPTC content tag must be an array");

        // The tag holds an offset, not the data. The offset is decoded with the image's byte
        // order, and the data sets are unpacked from the active stream at that position.
        return _iptcSerializer.Unpack(ActiveStream(), (long)TiffValueHelper.ReadValueOffset(iptcEntry, (ByteOrderConverter)GetConverter()));
    }
}
