/*
 * Reads and writes the Exif and XMP data of an entry-based container, and keeps a flags byte in
 * the header entry in step with what is stored. XMP checks and writes, and Exif writes and
 * removals, end by setting or clearing one bit of the first data byte of the header entry, written
 * straight to the active stream. Exif is parsed from a copy of the entry's bytes. The thumbnail
 * size comes from the first of three entry kinds found, each with its own dimension layout.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Xmp;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class ExifSegment : XmpSidecarHandler, ExifSource
{
    #region Xmp members

    internal override string XmpSegmentName
    {
        get
        {
            return StringTable.GetTagName(-510298344);
        }
    }

    public override bool HasXmpSegment()
    {
        if (base.HasXmpSegment())
        {
            // Bit 2 is cleared only when the base finds a segment; nothing changes when it is
            // absent.
            this.SetFlag(false, 2);
            return true;
        }

        return false;
    }

    public override void WriteXmpPacket(XmpPacketWrapper packet)
    {
        base.WriteXmpPacket(packet);

        // Bit 2 is set only after the base write returns, so it is skipped if that write throws.
        this.SetFlag(true, 2);
    }

    #endregion 

    #region ExifSource members
    public bool HasExifPackage()
    {
        return this.FindEntryPath(StringTable.GetTagName(-510298395), 1).Count > 0;
    }

    public ExifPackage ReadExifData()
    {
        BinaryRecord block = this.FindEntry(StringTable.GetTagName(-510298382), 1);
        if (block == null)
        {
            return null;
        }

        // The builder parses from position 0 of the entry's bytes, and the finally disposes the
        // stream even if parsing throws; a missing entry gives null.
        var stream = new MemoryStream(block.Data);
        try
        {
            var imageDataHandler = new ExifPackageWriter(stream);
            return imageDataHandler.BuildPackage();
        }
        finally
        {
            stream.Dispose();
        }
    }

    public byte[] ReadExifRaw()
    {
        // not supported
        return null;
    }

    public void WriteExifPackage(ExifPackage package)
    {
        ReadExifRaw();
        var raw = ExifPackageWriter.ToBytes(package, ByteOrder.LittleEndian);

        // When the path is found, its top record is popped and its position is passed on, so the
        // new entry goes there with the rest of the path.
        Stack<BinaryRecord> blocks = this.FindEntryPath(this.XmpSegmentName, 1);
        if (blocks.Count > 0)
        {
            // replace first block by new one
            BinaryRecord block = blocks.Pop();
            this.AppendEntry(StringTable.GetTagName(-510298382), raw, block.Position, blocks);
        }
        else
        {
            // just add it
            this.AddEntry(StringTable.GetTagName(-510298382), raw);
        }

        // Bit 3 marks stored Exif and is set on either branch.
        this.SetFlag(true, 3);
    }

    public void RemoveExifData()
    {
        // Bit 3 is cleared only when an entry was actually removed.
        if (this.RemoveEntry(StringTable.GetTagName(-510298382), 1))
        {
            this.SetFlag(false, 3);
        }
    }

    #endregion

    #region Implementation

    /// <summary>
    /// The three entry kinds are tried in this order, and the first match decides; with none, the
    /// result is Size.Empty.
    /// </summary>
    public Size ThumbnailSize
    {
        get
        {
            BinaryRecord block = this.FindEntry(StringTable.GetTagName(-510298369), 1);
            if (block != null)
            {
                return this.GetInfoDimension(block, 6);
            }

            block = this.FindEntry(StringTable.GetTagName(-510298428), 1);
            if (block != null)
            {
                return this.GetPackedDimension(block, 1);
            }

            block = this.FindEntry(StringTable.GetTagName(-510298395), 1);
            if (block != null)
            {
                return this.GetHeaderDimension(block);
            }

            return Size.Empty;
        }
    }

    private Size GetInfoDimension(BinaryRecord block, long shift)
    {
        this.ActiveStream.Seek(block.Position + block.GetHeaderSize() + shift, SeekOrigin.Begin);

        // Each 16-bit value keeps its low 14 bits, e.g. 0xC280 & 16383 gives 640.
        int width = this.GetConverter().ReadUInt16(this.ActiveStream, 2) & 16383;
        int height = this.GetConverter().ReadUInt16(this.ActiveStream, 2) & 16383;

        return new Size(width, height);
    }

    private Size GetPackedDimension(BinaryRecord block, long shift)
    {
        this.ActiveStream.Seek(block.Position + block.GetHeaderSize() + shift, SeekOrigin.Begin);

        byte[] data = new byte[4];

        this.ActiveStream.Read(data, 0, 4);

        // Width is 14 bits plus 1, and height is 14 bits from bytes 1 to 3 plus 1; e.g. bytes 7F
        // C2 77 00 give width 0x27F+1 = 640 and height (0x77<<2 | 3)+1 = 480.
        int width = ((data[1] & 0x3F) << 8 | data[0]) + 1;
        int height = ((data[3] & 0x0F) << 10 | data[2] << 2 | (data[1] & 0xC0) >> 6) + 1;

        return new Size(width, height);
    }

    private Size GetHeaderDimension(BinaryRecord block)
    {
        // Four bytes after the data start are skipped, then two 3-byte values follow.
        this.ActiveStream.Seek(block.Position + block.GetHeaderSize() + 4, SeekOrigin.Begin);

        int width = this.ReadUint32(this.ActiveStream);
        int height = this.ReadUint32(this.ActiveStream);

        return new Size(width, height);
    }

    private int ReadUint32(Stream stream)
    {
        byte[] data = new byte[4];

        // Only 3 bytes are read, so the fourth buffer byte stays zero and the value fits in 24
        // bits; with a little-endian converter, 7F 02 00 gives 639, returned as 640.
        stream.Read(data, 0, 3);

        return this.GetConverter().ToInt32(data) + 1;
    }

    private void SetFlag(bool value, int valueOffsetBit)
    {
        var blocks = this.FindEntryPath(StringTable.GetTagName(-510298395), 1);
        if (blocks.Count > 0)
        {
            var block = blocks.Peek();
            // The flag bit is changed on the in-memory first data byte of the top path record, and
            // only that byte is written back at the record's data start.
            var flags = block.Data[0];
            byte flagVal = (byte)(1 << valueOffsetBit);

            if (value)
            {
                flags |= flagVal;
            }
            else
            {
                flags &= (byte)(~flagVal);
            }

            this.ActiveStream.Seek(block.GetHeaderSize() + block.Position, SeekOrigin.Begin);
            this.ActiveStream.WriteByte(flags);
        }
    }

    #endregion
}
