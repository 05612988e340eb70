/*
 * Reads, replaces and removes the IPTC block held inside a Photoshop image-resource segment of the
 * container stream, editing the stream in place. GetRecords decodes the block's bytes with a UTF-8
 * IPTC serializer. SetRecords first removes any existing block, then writes the newly serialized
 * one and grows the segment's stored 16-bit size. RemoveRecords skips the block and shrinks that
 * size by the block's length. Both edits go through UpdateBlockSize, which keeps the length field
 * in step with the bytes written or dropped.
 */
using System.Collections.Generic;
using System.IO;

using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Iptc;

internal sealed class IptcResourceHandler : ImageResourceReader, IImageMetadata, IBlockSource
{
    private readonly IIptcCodec iptc;

    public IptcResourceHandler(Stream container) : base(container)
    {
        this.iptc = new IptcDataSetSerializer(JpegSegmentReader.Utf8);
    }

    public bool HasIptcRecords()
    {
        return this.GetIptcResourceBlock() != null;
    }

    public IptcDataSet[] GetRecords()
    {
        var block = this.GetIptcResourceBlock();
        // A missing resource segment or a missing IPTC block yields null rather than an empty
        // array.
        if (block == null)
            return null;

        IptcDataSet[] sets;
        using (var ms = new MemoryStream(block.Data))
        {
            sets = this.iptc.Read(ms, 0L);
        }

        return sets;
    }

    public void SetRecords(IEnumerable<IptcDataSet> sets)
    {
        this.RemoveRecords();

        byte[] bytes = this.iptc.Write(sets);

        var block = new ImageResourceBlock(StringTable.GetTagName(-510293873), ImageResourceID.Iptc, null, bytes, 0L, 12);

        var nonIptcSegment = this.FindResource();
        var nonIptcSize = nonIptcSegment.GetPayloadLength();
        // The segment size must fit a 16-bit length field. The existing payload, 14 bytes of
        // overhead and the new block together must not exceed 65531, or the write is refused
        // before anything is written.
        if (nonIptcSize + 14 + block.GetTotalLength() > 65531)
            throw this.CreateException();

        var writer = new PhotoshopImageResources(this.ActiveStream);
        writer.WriteBlock(block, nonIptcSegment.ResolveLength() + 14L);
        this.UpdateBlockSize(nonIptcSegment, block.GetTotalLength());
    }

    public void RemoveRecords()
    {
        ImageResourceSegment segment = this.ReadImageResource();

        // Do we have the right segment?
        if (segment != null)
        {
            // Did we get an IPTC block?
            ImageResourceBlock block = PhotoshopImageResources.FindBlock(segment.GetResourceBlocks(), ImageResourceID.Iptc);
            if (block != null)
            {
                if (segment.GetResourceBlocks().Count == 1)
                {
                    this.GetImageResources();
                }

                // Write to file
                var writer = new PhotoshopImageResources(this.ActiveStream);
                writer.SkipBlock(block);

                // Shrink file
                this.UpdateBlockSize(segment, -block.GetTotalLength());
            }
        }
    }

    private void UpdateBlockSize(PacketHeader segment, int shrinkSize)
    {
        this.UpdateBlockSize(segment.GetEndOffset(), shrinkSize);
    }

    private void UpdateBlockSize(long offset, int shrinkSize)
    {
        // Write resultant length to file
        this.ActiveStream.Seek(offset, SeekOrigin.Begin);
        ushort size = this.GetConverter().ReadUShort(this.ActiveStream, 2);

        // A positive delta grows the field and a negative one shrinks it; for example, size 1000
        // with delta -200 becomes 800. The ushort cast wraps any result outside 0 to 65535.
        size = (ushort)(size + shrinkSize);

        // Write back length
        this.ActiveStream.Seek(offset, SeekOrigin.Begin);
        byte[] value = this.GetConverter().Int16ToByteArray(size);
        this.ActiveStream.Write(value, 0, value.Length);
    }

    private ImageResourceBlock GetIptcResourceBlock()
    {
        var segment = this.ReadImageResource();
        if (segment != null)
        {
            return PhotoshopImageResources.FindBlock(segment.GetResourceBlocks(), ImageResourceID.Iptc);
        }
        return null;
    }
}
