/*
 * Reads and writes a container record made of a header followed by up to six optional blocks.
 * Reading first requires the header pattern from CreateHeader and fills the header block. It then
 * probes for each optional block's own header pattern and reads only the blocks that match.
 * Writing emits the blocks in the same order, skipping null ones. It then seeks back to rewrite
 * the header with the size of the content that follows, so the output stream must support seeking.
 */
using System;
using System.IO;

internal sealed class ChunkedDocument : BinaryRecord10
{
    private BinaryFormatHandler layerBlock;
    private RecordTable5 indexBlock;
    private TripleStreamSerializer metaBlock;
    private Attributes tableBlock;
    private Labels styleBlock;
    private SerializedTable trailerBlock;
    /// <summary>
    /// Starts non-null because ReadContent calls ReadFrom on it directly. WriteContent replaces it
    /// on every write with a fresh header built from CreateHeader.
    /// </summary>
    private PackedHeader3 headerBlock = new PackedHeader3();

    public ChunkedDocument()
    {
    }

    internal BinaryFormatHandler GetLayerBlock()
    {
        return layerBlock;
    }

    internal void SetLayerBlock(BinaryFormatHandler value)
    {
        layerBlock = value;
    }

    internal RecordTable5 GetIndexBlock()
    {
        return indexBlock;
    }

    internal void SetIndexBlock(RecordTable5 value)
    {
        indexBlock = value;
    }

    internal TripleStreamSerializer GetMetaBlock()
    {
        return metaBlock;
    }

    internal void SetMetaBlock(TripleStreamSerializer value)
    {
        metaBlock = value;
    }

    internal Attributes GetTableBlock()
    {
        return tableBlock;
    }

    internal void SetTableBlock(Attributes value)
    {
        tableBlock = value;
    }

    internal Labels GetStyleBlock()
    {
        return styleBlock;
    }

    internal void SetStyleBlock(Labels value)
    {
        styleBlock = value;
    }

    internal PackedHeader3 GetHeaderBlock()
    {
        return headerBlock;
    }

    internal void SetHeaderBlock(PackedHeader3 value)
    {
        headerBlock = value;
    }

    internal SerializedTable GetTrailerBlock()
    {
        return trailerBlock;
    }

    internal void SetTrailerBlock(SerializedTable value)
    {
        trailerBlock = value;
    }

    /// <summary>
    /// One template serves two purposes: ReadContent matches incoming data against it, and
    /// WriteContent builds the outgoing header from it, so the two sides stay in step.
    /// </summary>
    public static RecordFilter CreateHeader()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(15);
        filter.SetFirstShort(0);
        filter.SetInt(0xF000);
        return filter;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // A stream that does not start with the expected header is rejected before anything else
        // is read.
        if (!RecordFilter.Matches(CreateHeader(), reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579471958));
        }
        GetHeaderBlock().ReadFrom(reader);
        // Each optional block is probed exactly once, in the same order that WriteContent writes
        // them. A block absent from the stream keeps its previous value, which is null on a new
        // instance.
        if (RecordFilter.Matches(TripleStreamSerializer.CreateHeader(), reader))
        {
            SetMetaBlock(new TripleStreamSerializer());
            GetMetaBlock().ReadFrom(reader);
        }
        if (RecordFilter.Matches(BinaryFormatHandler.CreateDefaultHeader(), reader))
        {
            SetLayerBlock(new BinaryFormatHandler());
            GetLayerBlock().ReadFrom(reader);
        }
        if (RecordFilter.Matches(Attributes.CreateHeaderTemplate(), reader))
        {
            SetTableBlock(new Attributes());
            GetTableBlock().ReadFrom(reader);
        }
        if (RecordFilter.Matches(Labels.CreateDefaultHeader(), reader))
        {
            SetStyleBlock(new Labels());
            GetStyleBlock().ReadFrom(reader);
        }
        if (RecordFilter.Matches(RecordTable5.CreateDefaultHeader(), reader))
        {
            SetIndexBlock(new RecordTable5());
            GetIndexBlock().ReadFrom(reader);
        }
        if (RecordFilter.Matches(SerializedTable.CreateDefaultHeader(), reader))
        {
            SetTrailerBlock(new SerializedTable());
            GetTrailerBlock().ReadFrom(reader);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // Rebuilt on each write, so any header read earlier is discarded.
        SetHeaderBlock(CreateHeader().Build());
        // Marks where the header begins so it can be rewritten once the total size is known.
        long start = writer.BaseStream.Position;
        GetHeaderBlock().Write(writer);
        if (GetMetaBlock() != null)
        {
            GetMetaBlock().Write(writer);
        }
        if (GetLayerBlock() != null)
        {
            GetLayerBlock().Write(writer);
        }
        if (GetTableBlock() != null)
        {
            GetTableBlock().Write(writer);
        }
        if (GetStyleBlock() != null)
        {
            GetStyleBlock().Write(writer);
        }
        if (GetIndexBlock() != null)
        {
            GetIndexBlock().Write(writer);
        }
        if (GetTrailerBlock() != null)
        {
            GetTrailerBlock().Write(writer);
        }
        // At this point the header was written with its default size, and every present block has
        // been written after it.
        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // The stored size is the distance from the header's start minus 8. For example, start 100
        // and end 340 give 232.
        GetHeaderBlock().SetExtra(end - start - 8L);
        GetHeaderBlock().Write(writer);
        // Returns to the end so anything written next follows this record instead of overwriting
        // it.
        writer.BaseStream.Position = end;
    }
}
