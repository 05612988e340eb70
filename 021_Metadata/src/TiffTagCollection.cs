/// <summary>
/// Wraps a list of TIFF tag entries with find, replace and remove operations, and reads Long,
/// SLong, Short and SShort tag values through the given byte-order codec. GetTagValues stores each
/// tag id's result in a cache, including null for a missing tag, so later calls return that stored
/// array without rereading. Up to one Long or two Shorts are read from the entry's own value bytes;
/// larger counts seek the shared stream to the offset stored in the entry, which moves its
/// position. Before reading, the count times the value size is checked against the bytes left in
/// the stream, and any other tag type throws.
/// </summary>
internal sealed class TiffTagCollection
{
    private readonly System.IO.Stream stream;
    private readonly BinaryStreamCodec endianness;
    private System.Collections.Generic.List<TiffTagEntry> tags;
    private readonly System.Collections.Generic.Dictionary<GalnoRas.Metadata.Formats.Image.TiffTagID, uint[]> valueCache = new System.Collections.Generic.Dictionary<GalnoRas.Metadata.Formats.Image.TiffTagID, uint[]>();

    public TiffTagCollection(System.IO.Stream stream, BinaryStreamCodec endianness, System.Collections.Generic.List<TiffTagEntry> tags)
    {
        this.stream = stream;
        this.endianness = endianness;
        SetTags(tags);
    }
    public System.Collections.Generic.List<TiffTagEntry> GetTags()
    {
        return tags;
    }
    private void SetTags(System.Collections.Generic.List<TiffTagEntry> value)
    {
        tags = value;
    }

    public TiffTagEntry FindTag(GalnoRas.Metadata.Formats.Image.TiffTagID tagId)
    {
        return GetTags().Find((System.Predicate<TiffTagEntry>) (tag => (GalnoRas.Metadata.Formats.Image.TiffTagID) tag.GetTagId() == tagId));
    }

    public void RemoveTag(TiffTagEntry tag)
    {
        GetTags().Remove(tag);
    }

    public int RemoveTags(System.Predicate<TiffTagEntry> match)
    {
        return GetTags().RemoveAll(match);
    }

    public void AddOrReplaceTag(TiffTagEntry tag)
    {
        int index = GetTags().FindIndex((System.Predicate<TiffTagEntry>) (t => t.GetTagId() == tag.GetTagId()));
        if (index != -1)
        {
            GetTags()[index] = (TiffTagEntry) tag;
        }
        else
        {
            GetTags().Add((TiffTagEntry) tag);
        }
    }
    public uint[] GetTagValues(GalnoRas.Metadata.Formats.Image.TiffTagID tagId)
    {
        uint[] uintArray;
        if (!valueCache.TryGetValue(tagId, out uintArray))
        {
            uintArray = this.ReadTagValues(tagId);
            valueCache[tagId] = uintArray;
        }
        return uintArray;
    }

    private TiffTagEntry LookupTag(GalnoRas.Metadata.Formats.Image.TiffTagID tagId)
    {
        return GetTags().Find((System.Predicate<TiffTagEntry>) (tag => (GalnoRas.Metadata.Formats.Image.TiffTagID) tag.GetTagId() == tagId));
    }
    private uint[] ReadTagValues(GalnoRas.Metadata.Formats.Image.TiffTagID tagID)
    {
        var tag = LookupTag(tagID);
        if (tag == null)
        {
            return null;
        }

        switch (tag.GetTagType())
        {
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Long:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SLong:
                System.IO.Stream stream1;
                if (tag.GetCount() <= 1U)
                {
                    stream1 = (System.IO.Stream) new System.IO.MemoryStream(tag.GetValueBytes());
                }
                else
                {
                    stream.Seek((long) TiffValueHelper.ReadValueOffset(tag, (ByteOrderConverter) endianness), System.IO.SeekOrigin.Begin);
                    stream1 = stream;
                }
                return ReadLongValues(stream1, endianness, tag.GetCount());
            case GalnoRas.Metadata.Formats.Image.TiffTagType.Short:
            case GalnoRas.Metadata.Formats.Image.TiffTagType.SShort:
                System.IO.Stream stream2;
                if (tag.GetCount() <= 2U)
                {
                    stream2 = (System.IO.Stream) new System.IO.MemoryStream(tag.GetValueBytes());
                }
                else
                {
                    stream.Seek((long) TiffValueHelper.ReadValueOffset(tag, (ByteOrderConverter) endianness), System.IO.SeekOrigin.Begin);
                    stream2 = stream;
                }
                return ReadShortValues(stream2, endianness, tag.GetCount());
            default:
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException("Find Long/SLong/Short/SShort values for this TiffTagID: ");
        }
    }
    private static uint[] ReadLongValues(System.IO.Stream stream, BinaryStreamCodec endianness, uint count)
    {
        EnsureValuesFit(stream, count, 4);
        var result = new uint[count];
        var buffer = new byte[4];
        for (int index = 0; index < count; ++index)
        {
            stream.Read(buffer, 0, 4);
            result[index] = endianness.ReadUInt32(buffer);
        }
        return result;
    }
    private static uint[] ReadShortValues(System.IO.Stream stream, BinaryStreamCodec endianness, uint count)
    {
        EnsureValuesFit(stream, count, 2);
        var result = new uint[count];
        var buffer = new byte[2];
        for (int index = 0; index < count; ++index)
        {
            stream.Read(buffer, 0, 2);
            result[index] = endianness.ReadUInt16(buffer);
        }
        return result;
    }
    private static void EnsureValuesFit(System.IO.Stream stream, uint count, int valueSize)
    {
        if ((long)count * valueSize > stream.Length - stream.Position)
        {
            throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException("Tag value count exceeds the available data.");
        }
    }
}
