/*
 * Writes a font into an archive in which one table is replaced by a re-encoded form built from
 * per-glyph data, and another is recorded by length only; the file also holds a simple container
 * of four color byte channels. WriteArchive checks that the source tables exist and wraps the base
 * write between two editor calls. It overrides WriteSpecialEntries, BuildRecord and IsEntrySkipped
 * of the base writer. BuildModelBytes passes each glyph through WriteGlyph, which spreads the
 * glyph across the writers of one shared StreamSet and marks glyphs whose bounds are stored
 * explicitly. The streams are then joined behind a header that lists their lengths.
 */
using System;
using System.IO;

internal sealed class ModelWriter : ArchiveWriter3
{
    /// <summary>
    /// Editor that receives AddItem(null) before the base archive write and RemoveItem(null) after
    /// it.
    /// </summary>
    private ICollectionEditor editor;

    public ModelWriter(OpenTypeFont font, Stream stream, PdfElement.SaveFlags flags, ICollectionEditor editor)
     : base(font, stream, flags)
    {
        this.editor = editor;
    }

    public override void WriteArchive()
    {
        // Both checks must pass before writing, because the later steps read the table set and its
        // head table without checking for null.
        if (Source.GetTables() == null || Source.GetTables().GetHeadTable() == null)
        {
            throw new DataFormatException(StringDecoder2.GetString(1580472975));
        }
        // The base write runs between these two editor calls. If base.WriteArchive throws,
        // RemoveItem is not reached.
        editor.AddItem(null);
        base.WriteArchive();
        editor.RemoveItem(null);
    }

    protected override void WriteSpecialEntries(MemoryStream stream, FontWriter3 writer, ref uint totalLength)
    {
        // Each special table is looked up by a decoded name. Only the secondary value is added to
        // totalLength, so the re-encoded section adds its transformed size and the footer section
        // adds zero.
        GeometryEncoder.RecordHeader header = BuildHeaderSection(stream, Source.GetTables().Tables[StringDecoder2.GetString(1580594183)]);
        WriteRecord(header, writer);
        totalLength = totalLength + header.GetSecondaryValue();
        header = BuildFooterSection(stream, Source.GetTables().Tables[StringDecoder2.GetString(1580594200)]);
        WriteRecord(header, writer);
        totalLength = totalLength + header.GetSecondaryValue();
    }

    protected GeometryEncoder.RecordHeader BuildHeaderSection(MemoryStream stream, DataBlock7 block)
    {
        GeometryEncoder.RecordHeader header = new GeometryEncoder.RecordHeader();
        // The block is serialized twice. The re-encoded bytes are the ones written to the stream,
        // and the plain serialization only supplies the original length.
        BuildModelBytes(block as GlyphTableWriter, out byte[] data, out uint transformedLength);
        block.Serialize(out byte[] original, out uint originalLength, out uint paddedLength);
        // Uses the same decoded name as the table lookup in WriteSpecialEntries, so the record
        // kind matches the table it came from.
        byte kind = GetNameIndex(StringDecoder2.GetString(1580594183));
        header.SetKind(kind);
        header.SetSecondaryValue(transformedLength);
        header.SetPrimaryValue(originalLength);
        stream.Write(data, 0, data.Length);
        return header;
    }

    protected GeometryEncoder.RecordHeader BuildFooterSection(MemoryStream stream, DataBlock7 block)
    {
        GeometryEncoder.RecordHeader header = new GeometryEncoder.RecordHeader();
        // Only the length of this serialization is kept. No bytes go to the stream, and the
        // secondary value is zero.
        block.Serialize(out byte[] data, out uint length, out uint paddedLength);
        byte kind = GetNameIndex(StringDecoder2.GetString(1580594200));
        header.SetKind(kind);
        header.SetPrimaryValue(length);
        header.SetSecondaryValue(0u);
        return header;
    }

    protected override GeometryEncoder.RecordHeader BuildRecord(MemoryStream stream, DataBlock7 block, string tag)
    {
        // Any tag other than this decoded one goes to the base implementation, and this one goes
        // to BuildHeadRecord.
        if (tag != StringDecoder2.GetString(1580594623))
        {
            return base.BuildRecord(stream, block, tag);
        }
        else
        {
            return BuildHeadRecord(stream, block, tag);
        }
    }

    protected void BuildModelBytes(GlyphTableWriter glyphs, out byte[] data, out uint length)
    {
        data = null;
        length = 0u;
        // The glyph count sets the size of the per-glyph flag array and the loop range. It is
        // later written as a 16-bit value.
        int glyphCount = glyphs.GetContainer().GetOwner().Depth();
        bool[] visibility = new bool[glyphCount];
        using (MemoryStream headerStream = new MemoryStream())
        using (MemoryStream flagStream = new MemoryStream())
        using (MemoryStream offsetStream = new MemoryStream())
        using (MemoryStream countStream = new MemoryStream())
        using (MemoryStream attributeStream = new MemoryStream())
        using (MemoryStream spareStream = new MemoryStream())
        using (MemoryStream boundsStream = new MemoryStream())
        using (MemoryStream dataStream = new MemoryStream())
        {
            // Eight in-memory writers collect separate parts of each glyph. The flag array is
            // shared with them so that WriteSimpleGlyph and WriteCompositeGlyph can mark glyphs
            // whose bounds are stored explicitly.
            StreamSet streams = new StreamSet(
                new FontWriter3(headerStream, false),
                new FontWriter3(flagStream, false),
                new FontWriter3(offsetStream, false),
                new FontWriter3(countStream, false),
                new FontWriter3(attributeStream, false),
                new FontWriter3(spareStream, false),
                new FontWriter3(boundsStream, false),
                new FontWriter3(dataStream, false),
                visibility);
            for (uint index = 0u; index < glyphCount; index++)
            {
                ShapeContainer glyph = glyphs.GetGlyph(index);
                if (glyph == null)
                {
                    // A missing glyph at any index stops the whole encoding with an error that
                    // names the index.
                    throw new DataFormatException(string.Format(StringDecoder2.GetString(1580472995), index));
                }
                WriteGlyph(glyph, index, streams);
            }
            // Rounds the flag count up to whole 32-bit words. For example, 40 glyphs give
            // floor(71/32.0) = 2 words, so 8 bytes, and 0 glyphs give 0 bytes.
            uint bitmapLength = (uint)(4.0 * Math.Floor((glyphCount + 31) / 32.0));
            byte[] bitmap = new byte[bitmapLength];
            PackFlags(streams.VisibilityFlags, bitmap);
            using (MemoryStream output = new MemoryStream())
            {
                using (FontWriter3 writer = new FontWriter3(output, false))
                {
                    // The header is a zero fixed value, the glyph count, a value from the head
                    // table, and then seven 32-bit lengths. The lengths follow the order in which
                    // StreamSet.WriteTo appends the data.
                    writer.WriteFixed(0.0f);
                    writer.WriteUInt16((ushort)glyphCount);
                    writer.WriteUInt16((ushort)Source.GetTables().GetHeadTable().GetStep());
                    writer.WriteTag((uint)countStream.Length);
                    writer.WriteTag((uint)offsetStream.Length);
                    writer.WriteTag((uint)flagStream.Length);
                    writer.WriteTag((uint)headerStream.Length);
                    writer.WriteTag((uint)attributeStream.Length);
                    // The flag bitmap and the explicit bounds are stored back to back, so they
                    // share one length.
                    writer.WriteTag((uint)(bitmapLength + boundsStream.Length));
                    writer.WriteTag((uint)dataStream.Length);
                }
                // Moves to the end so the stream data is appended after the header instead of
                // overwriting it.
                output.Seek(0L, SeekOrigin.End);
                streams.ResetStreams();
                streams.WriteTo(output, bitmap, bitmapLength);
                // MemoryStream.ToArray still returns the contents after Close, so closing before
                // copying is allowed.
                output.Close();
                data = output.ToArray();
                length = (uint)data.Length;
                return;
            }
        }
    }

    private void WriteGlyph(ShapeContainer glyph, uint index, StreamSet streams)
    {
        // The geometry is built for every glyph. Composite glyphs only use its instruction bytes.
        GeometryEncoder.IGeometry geometry = CreateGeometry(glyph);
        ItemCollection20 composite = glyph as ItemCollection20;
        if (composite == null)
        {
            int contourCount = geometry.GetCount();
            streams.CountStream.WriteInt16((short)contourCount);
            // A glyph with zero contours is stored only as its count: no bounds, points or
            // instruction length.
            if (contourCount == 0)
            {
                return;
            }
            WriteSimpleGlyph(glyph, index, geometry, streams);
            return;
        }
        // A count of -1 marks a composite glyph for a reader of the count stream.
        streams.CountStream.WriteInt16(-1);
        WriteCompositeGlyph(composite, index, geometry, streams);
    }

    private void WriteSimpleGlyph(ShapeContainer glyph, uint index, GeometryEncoder.IGeometry geometry, StreamSet streams)
    {
        // An empty outline is accepted only when the glyph's stored bounds are all zero. Otherwise
        // the glyph is rejected.
        if (geometry.IsEmpty())
        {
            BoundingBox2 glyphBounds = glyph.GetBounds();
            if (glyphBounds.GetMinX() != 0.0 || glyphBounds.GetMaxX() != 0.0 || glyphBounds.GetMinY() != 0.0 || glyphBounds.GetMaxY() != 0.0)
            {
                throw new DataFormatException(StringDecoder2.GetString(1580492125));
            }
        }
        BoundingBox2 bounds = glyph.GetBounds();
        // Bounds are written only when the stored bounds differ from the bounds computed from the
        // outline. The flag tells a reader which glyphs have an entry in the bounds stream.
        if (!bounds.IsSameAs(geometry.GetBounds()))
        {
            streams.VisibilityFlags[(int)index] = true;
            streams.BoundsStream.WriteInt16((short)bounds.GetMinX());
            streams.BoundsStream.WriteInt16((short)bounds.GetMinY());
            streams.BoundsStream.WriteInt16((short)bounds.GetMaxX());
            streams.BoundsStream.WriteInt16((short)bounds.GetMaxY());
        }
        ushort[] endPoints = geometry.GetEndPoints();
        for (int i = 0; i < endPoints.Length; i++)
        {
            WriteCompactInt(endPoints[i], streams.OffsetStream);
        }
        GlyphTableWriter.PointDelta[] points = geometry.GetPoints();
        foreach (GlyphTableWriter.PointDelta point in points)
        {
            WriteCoordinates(point, streams.FlagStream, streams.HeaderStream);
        }
        byte[] instructions = geometry.GetData();
        // The instruction length is always written for a simple glyph, even when it is zero. The
        // bytes themselves go to the data stream only when there are some.
        WriteCompactInt(instructions.Length, streams.HeaderStream);
        if (instructions.Length != 0)
        {
            streams.DataStream.WriteBytes(instructions);
        }
    }

    private void WriteCompositeGlyph(ItemCollection20 composite, uint index, GeometryEncoder.IGeometry geometry, StreamSet streams)
    {
        BoundingBox2 bounds = composite.GetBounds();
        // Composite glyphs always store explicit bounds and always set their flag bit.
        streams.VisibilityFlags[(int)index] = true;
        streams.BoundsStream.WriteInt16((short)bounds.GetMinX());
        streams.BoundsStream.WriteInt16((short)bounds.GetMinY());
        streams.BoundsStream.WriteInt16((short)bounds.GetMaxX());
        streams.BoundsStream.WriteInt16((short)bounds.GetMaxY());
        byte[] instructions = geometry.GetData();
        for (int i = 0; i < composite.GetItems().Count; i++)
        {
            OperandInstruction item = composite.GetItems()[i];
            // Bits 1 and 2 are copied from the component's own flags, and 128 is always set. 32 is
            // set on every component except the last. 256 is set on the last component only when
            // the glyph has instructions.
            ushort flags = 0;
            if ((item.GetFlags() & 1) != 0)
            {
                flags |= 1;
            }
            flags |= 128;
            if ((item.GetFlags() & 2) != 0)
            {
                flags |= 2;
            }
            if (i < composite.GetItems().Count - 1)
            {
                flags |= 32;
            }
            else if (instructions.Length != 0)
            {
                flags |= 256;
            }
            streams.AttributeStream.WriteUInt16(flags);
            SymbolKey key = item.GetTarget().GetStyle().GetKey() as SymbolKey;
            if (key is null)
            {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492038), index));
            }
            streams.AttributeStream.WriteUInt16((ushort)key.GetRawValue());
            short first = item.GetFirstValue();
            short second = item.GetSecondValue();
            // Bit 1 selects two 16-bit arguments. Without it, each argument is cut to one byte.
            if ((flags & 1) != 0)
            {
                streams.AttributeStream.WriteInt16(first);
                streams.AttributeStream.WriteInt16(second);
            }
            else
            {
                streams.AttributeStream.WriteByte((byte)first);
                streams.AttributeStream.WriteByte((byte)second);
            }
            // All four matrix values are written for every component, whatever the flags say.
            streams.AttributeStream.WriteF2Dot14(item.GetContext().GetM11());
            streams.AttributeStream.WriteF2Dot14(item.GetContext().GetM12());
            streams.AttributeStream.WriteF2Dot14(item.GetContext().GetM21());
            streams.AttributeStream.WriteF2Dot14(item.GetContext().GetM22());
        }
        // Unlike a simple glyph, a composite writes its instruction length only when it is
        // non-zero.
        if (instructions.Length != 0)
        {
            WriteCompactInt(instructions.Length, streams.HeaderStream);
            streams.DataStream.WriteBytes(instructions);
        }
    }

    /// <summary>
    /// Packs the flags most significant bit first. For example, flag 9 sets bit 6 of byte 1, which
    /// is 0x40. The bitmap must hold at least flags.Length / 8 bytes, rounded up.
    /// </summary>
    private void PackFlags(bool[] flags, byte[] bitmap)
    {
        for (int i = 0; i < flags.Length; i++)
        {
            if (flags[i])
            {
                int byteIndex = i / 8;
                int bit = 7 - i % 8;
                bitmap[byteIndex] = (byte)(bitmap[byteIndex] | (1 << bit));
            }
        }
    }

    protected override bool IsEntrySkipped(string tag)
    {
        // Entries whose tag equals this key are left out of the archive.
        return tag == FourCcCodes.LookupKey25;
    }

    private GeometryEncoder.RecordHeader BuildHeadRecord(MemoryStream stream, DataBlock7 block, string tag)
    {
        CheckpointRecord record = block as CheckpointRecord;
        ushort level = record.GetLevel();
        // Bit 2048 is set only for the serialized copy, and the original level is restored
        // afterwards so the source record stays unchanged.
        record.SetLevel((ushort)(record.GetLevel() | 2048));
        GeometryEncoder.RecordHeader header = new GeometryEncoder.RecordHeader();
        block.Serialize(out byte[] data, out uint length, out uint paddedLength);
        // The length from Serialize is replaced by the actual array length whenever the two
        // differ.
        if (length != data.Length)
        {
            length = (uint)data.Length;
        }
        // The record kind is fixed at 1 here, instead of being looked up by name as the special
        // sections do.
        header.SetKind(1);
        header.SetPrimaryValue(length);
        stream.Write(data, 0, data.Length);
        record.SetLevel(level);
        return header;
    }

    /// <summary>
    /// Groups the per-part writers and the per-glyph flag array so that one object can be passed
    /// through the glyph writing methods.
    /// </summary>
    private sealed class StreamSet
    {
        public FontWriter3 HeaderStream;
        public FontWriter3 FlagStream;
        public FontWriter3 OffsetStream;
        public FontWriter3 CountStream;
        public FontWriter3 AttributeStream;
        public FontWriter3 SpareStream;
        public FontWriter3 BoundsStream;
        public FontWriter3 DataStream;
        public bool[] VisibilityFlags;

        public StreamSet(FontWriter3 headerStream, FontWriter3 flagStream, FontWriter3 offsetStream, FontWriter3 countStream, FontWriter3 attributeStream, FontWriter3 spareStream, FontWriter3 boundsStream, FontWriter3 dataStream, bool[] visibilityFlags)
        {
            HeaderStream = headerStream;
            FlagStream = flagStream;
            OffsetStream = offsetStream;
            CountStream = countStream;
            AttributeStream = attributeStream;
            SpareStream = spareStream;
            BoundsStream = boundsStream;
            DataStream = dataStream;
            VisibilityFlags = visibilityFlags;
        }

        public void ResetStreams()
        {
            CountStream.SeekTo(0L);
            OffsetStream.SeekTo(0L);
            FlagStream.SeekTo(0L);
            HeaderStream.SeekTo(0L);
            AttributeStream.SeekTo(0L);
            BoundsStream.SeekTo(0L);
            DataStream.SeekTo(0L);
        }

        /// <summary>
        /// The order of parts must match the order of lengths in the header written by
        /// BuildModelBytes. The bitmap goes between the attribute and bounds data because they
        /// share one header length.
        /// </summary>
        public void WriteTo(Stream output, byte[] bitmap, uint bitmapLength)
        {
            ValueHelpers2.CopyRewound(CountStream.GetBaseStream(), output);
            ValueHelpers2.CopyRewound(OffsetStream.GetBaseStream(), output);
            ValueHelpers2.CopyRewound(FlagStream.GetBaseStream(), output);
            ValueHelpers2.CopyRewound(HeaderStream.GetBaseStream(), output);
            ValueHelpers2.CopyRewound(AttributeStream.GetBaseStream(), output);
            output.Seek(0L, SeekOrigin.End);
            output.Write(bitmap, 0, (int)bitmapLength);
            ValueHelpers2.CopyRewound(BoundsStream.GetBaseStream(), output);
            ValueHelpers2.CopyRewound(DataStream.GetBaseStream(), output);
        }
    }
}
/// <summary>
/// Holds red, green, blue and alpha as separate bytes together with the parameter it is linked to.
/// Each channel can be read and replaced on its own.
/// </summary>
internal sealed class ColorSettings : NodeBinding2
{
    private byte red;
    private byte green;
    private byte blue;
    private byte alpha;

    public ColorSettings(AttributeType type, PclParameter parameter, byte red, byte green, byte blue, byte alpha)
     : base(type)
    {
        // Stores the parameter in the inherited link field. The four channels are kept exactly as
        // given.
        link = parameter;
        this.red = red;
        this.green = green;
        this.blue = blue;
        this.alpha = alpha;
    }

    public byte GetRed()
    {
        return red;
    }

    public void SetRed(byte value)
    {
        red = value;
    }

    public byte GetGreen()
    {
        return green;
    }

    public void SetGreen(byte value)
    {
        green = value;
    }

    public byte GetBlue()
    {
        return blue;
    }

    public void SetBlue(byte value)
    {
        blue = value;
    }

    public byte GetAlpha()
    {
        return alpha;
    }

    public void SetAlpha(byte value)
    {
        alpha = value;
    }
}
