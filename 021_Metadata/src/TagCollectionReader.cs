/*
 * Wraps a mutable list of raw TIFF tags together with the stream and codec they were read from.
 * Lookups, insertions and removals work on that list through small context objects whose Matches
 * method serves as the predicate. GetTagValues decodes Long and Short tags into uint arrays. It
 * reads inline bytes or seeks the shared stream to the stored offset, and caches each result per
 * id.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class TagCollectionReader
{
    private sealed partial class InsertTagContext
    {
        public RawTiffTag Tag;
    }

    private sealed partial class FindByIdContext
    {
        public uint Id;
    }

    private sealed partial class FindTagContext
    {
        public uint Id;
    }

    private readonly System.IO.Stream stream;
    private readonly BinaryStreamCodec codec;
    /// <summary>
    /// Decoded values are cached by tag id, including null for an absent tag. Entries are not
    /// refreshed when the tag list changes later.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<uint, uint[]> valueCache = new System.Collections.Generic.Dictionary<uint, uint[]>();
    private System.Collections.Generic.List<RawTiffTag> tags;

    public TagCollectionReader(System.IO.Stream stream, BinaryStreamCodec codec, System.Collections.Generic.List<RawTiffTag> tags)
    {
        this.stream = stream;
        this.codec = codec;
        this.SetTags(tags);
    }

    public System.Collections.Generic.List<RawTiffTag> GetTags()
    {
        return this.tags;
    }

    private void SetTags(System.Collections.Generic.List<RawTiffTag> tags) => this.tags = tags;

    /// <summary>
    /// Returns null when no tag satisfies the context's predicate.
    /// </summary>
    public RawTiffTag FindTag(uint id)
    {
        TagCollectionReader.FindTagContext context = new TagCollectionReader.FindTagContext();
        context.Id = id;
        return this.GetTags().Find(new System.Predicate<RawTiffTag>(context.Matches));
    }

    public void RemoveTag(RawTiffTag tag)
    {
        this.GetTags().Remove(tag);
    }

    public int RemoveTags(System.Predicate<RawTiffTag> match)
    {
        return this.GetTags().RemoveAll(match);
    }

    /// <summary>
    /// Inserts before the first tag the context's predicate accepts, or appends when none does.
    /// </summary>
    public void InsertTag(RawTiffTag tag)
    {
        TagCollectionReader.InsertTagContext context = new TagCollectionReader.InsertTagContext();
        context.Tag = tag;
        int index = this.GetTags().FindIndex(new System.Predicate<RawTiffTag>(context.Matches));
        if (index != -1)
        {
            this.GetTags().Insert(index, context.Tag);
            return;
        }
        this.GetTags().Add(context.Tag);
    }

    public uint[] GetTagValues(uint id)
    {
        uint[] values;
        // A cached null also counts as a hit, so a missing tag is looked up only once.
        if (!valueCache.TryGetValue(id, out values))
        {
            values = ReadTagValues(id);
            valueCache[id] = values;
        }
        return values;
    }

    private RawTiffTag FindById(uint id)
    {
        TagCollectionReader.FindByIdContext context = new TagCollectionReader.FindByIdContext();
        context.Id = id;
        return this.GetTags().Find(new System.Predicate<RawTiffTag>(context.Matches));
    }

    private uint[] ReadTagValues(uint id)
    {
        RawTiffTag tag = this.FindById(id);
        if (tag == null)
        {
            return null;
        }
        GalnoRas.Metadata.Formats.Raw.RawTagType type = tag.Type;
        switch (type)
        {
            case GalnoRas.Metadata.Formats.Raw.RawTagType.Long:
            // Signed types go through the unsigned readers, so their values come back as raw bit
            // patterns in uint.
            case GalnoRas.Metadata.Formats.Raw.RawTagType.SLong:
                System.IO.Stream longSource;
                // At most one 4-byte value fits in the inline field. More values are read from the
                // offset held in the tag, which moves the shared stream.
                if (tag.Count <= 1u)
                {
                    longSource = new System.IO.MemoryStream(tag.InlineValue);
                }
                else
                {
                    this.stream.Seek((long)RawTagHelper.ReadUnsignedValue(tag, this.codec), System.IO.SeekOrigin.Begin);
                    longSource = this.stream;
                }
                return TagCollectionReader.ReadUInt32Values(longSource, this.codec, tag.Count);
            case GalnoRas.Metadata.Formats.Raw.RawTagType.Short:
            case GalnoRas.Metadata.Formats.Raw.RawTagType.SShort:
                System.IO.Stream shortSource;
                // Two 2-byte values fit inline. A count of 3 needs 6 bytes, so those values are
                // read from the stored offset.
                if (tag.Count <= 2u)
                {
                    shortSource = new System.IO.MemoryStream(tag.InlineValue);
                }
                else
                {
                    this.stream.Seek((long)RawTagHelper.ReadUnsignedValue(tag, this.codec), System.IO.SeekOrigin.Begin);
                    shortSource = this.stream;
                }
                return TagCollectionReader.ReadUInt16Values(shortSource, this.codec, tag.Count);
            default:
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299271));
        }
    }

    private static uint[] ReadUInt32Values(System.IO.Stream source, BinaryStreamCodec codec, uint count)
    {
        // The count is checked against the bytes left before the array is allocated. With 10 bytes
        // left, 10 / 4 = 2, so a count of 3 throws the format exception. Max keeps the figure at
        // zero when the position is past the end.
        long available = Math.Max(0L, source.Length - source.Position);
        if (count > available / 4L)
        {
            throw ExceptionFactory2.CreateFormatException();
        }
        uint[] values = new uint[(int)count];
        byte[] buffer = new byte[4];
        for (int i = 0; i < count; i++)
        {
            source.Read(buffer, 0, 4);
            values[i] = codec.ReadUInt32(buffer);
        }
        return values;
    }

    private static uint[] ReadUInt16Values(System.IO.Stream source, BinaryStreamCodec codec, uint count)
    {
        // The same guard applies to 2-byte values: 5 bytes left allow at most 2.
        long available = Math.Max(0L, source.Length - source.Position);
        if (count > available / 2L)
        {
            throw ExceptionFactory2.CreateFormatException();
        }
        uint[] values = new uint[(int)count];
        byte[] buffer = new byte[2];
        for (int i = 0; i < count; i++)
        {
            source.Read(buffer, 0, 2);
            values[i] = codec.ReadUInt16(buffer);
        }
        return values;
    }
}
