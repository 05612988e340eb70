/*
 * Reads a font container's table directory entries and rebuilds two tables from a transformed
 * glyph encoding in which glyph data is split into separate streams. ReadEntryHeader decodes each
 * directory entry, and ReadTableEntry then either copies a table's bytes as they are or, for
 * transformed entries, records its place in State. For the glyph entry, ReadTableEntry decodes
 * every glyph through TableReader, with one ReadCursor that keeps a read position in each stream.
 * WriteGlyphTables then serializes those glyphs in the usual unpacked outline layout and builds
 * the matching offset table, widening the offsets and patching a format field if short offsets
 * overflow. ReadTableEntry has to run for every entry before WriteGlyphTables, because the glyph
 * list, the entry indexes and the index format all pass through the shared State object.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Abstract base holding the decode and rebuild steps; all instance methods share one
/// GlyphTableState, so a single instance handles one font at a time.
/// </summary>
internal abstract class CompressedGlyphCodec {
    /// <summary>
    /// Never assigned in the code shown; it must be set before ReadTableEntry, ReadGlyphRecords or
    /// WriteGlyphTables run, because each of them reads or writes its fields.
    /// </summary>
    protected GlyphTableState    State;

    /// <summary>
    /// Reads thirteen big-endian fields, 44 bytes in all, from reader into header in a fixed order.
    /// The order of the calls is the on-disk layout: moving or dropping one call shifts every later
    /// field onto the wrong bytes.
    /// </summary>
    public static void WriteGlyphHeader(global::BigEndianReader reader, BitFlagsHolder header) {
        header.SetEntryPoint(reader.ReadUInt32());
        header.SetCodeSize(reader.ReadUInt32());
        header.SetDataSize(reader.ReadUInt16());
        header.SetSubsystem(reader.ReadUInt16());
        header.SetFlags(reader.ReadUInt32());
        header.SetFlags3(reader.ReadUInt32());
        header.SetAlignment(reader.ReadUInt16());
        header.SetMinimumSize(reader.ReadUInt16());
        header.SetMaximumSize(reader.ReadUInt32());
        header.SetChecksum(reader.ReadUInt32());
        header.SetReserved(reader.ReadUInt32());
        header.SetCount(reader.ReadUInt32());
        header.SetVersion(reader.ReadUInt32());
    }

    /// <summary>
    /// Decodes one table directory entry: a flags byte, a name, a base-128 data size and, for
    /// transformed entries, a second base-128 size that is stored as the padded size.
    /// </summary>
    protected TableEntry ReadEntryHeader(global::BigEndianReader reader) {
        TableEntry entry = new TableEntry();
        entry.SetFlags(reader.ReadByte());
        // The name must be set before HasSecondarySize is called below, because that method
        // decides by name; for type code 63 this call also reads four more tag bytes from the
        // stream.
        AssignStandardName(reader, entry);
        // A malformed size, such as one with a leading 0x80 byte, one longer than five bytes or
        // one that would overflow 32 bits, aborts with the entry name in the message.
        if(!ReadUIntBase128(reader, out uint size)) {
            throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491902), entry.GetName()));
        }
        entry.SetDataSize(size);
        // For a transformed entry the stream holds a second length, and that length, not the first
        // size, is the number of bytes the entry takes up in the data.
        if(entry.HasSecondarySize()) {
            if(!ReadUIntBase128(reader, out size)) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491812), entry.GetName()));
            }
            entry.SetPaddedSize(size);
        }
        return entry;
    }

    /// <summary>
    /// Turns one directory entry into an output table. Plain entries have their bytes copied and
    /// checksummed; transformed entries are decoded or noted in State and are left without data
    /// here. In both cases offset advances past the bytes the entry takes up, so the entries must
    /// be passed in stored order.
    /// </summary>
    protected FontWriter2.TableEntry ReadTableEntry(byte[] data, TableEntry entry, int index, ref int offset) {
        FontWriter2.TableEntry table = new FontWriter2.TableEntry();
        table.Tag = entry.GetName();
        if(!entry.HasSecondarySize()) {
            // Both sides are widened to long so that a size above int.MaxValue, or data shorter
            // than offset, is rejected instead of wrapping around.
            if ((long)entry.GetDataSize() > (long)data.Length - offset) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491902), entry.GetName()));
            }
            table.Data = new byte[entry.GetDataSize()];
            // The copy gives the table its own array, so later changes to data do not reach it.
            Array.Copy(data, offset, table.Data, 0, entry.GetDataSize());
            table.Length = (uint)table.Data.Length;
            table.Checksum = DataBlock7.ComputeChecksum(table.Data);
            offset += (int)entry.GetDataSize();
        }
        else {
            if ((long)entry.GetPaddedSize() > (long)data.Length - offset) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491812), entry.GetName()));
            }
            string tag = entry.GetName();
            // The tag that AssignStandardName gives type code 10 carries the stream-split glyph
            // data, and decoding it fills State.glyphs.
            if (tag == StringDecoder2.GetString(1580594183)) {
                State.glyphs = ReadGlyphRecords(entry, data, offset, table);
            }
            else if (tag == StringDecoder2.GetString(1580594200)) {
                // The tag for type code 11 may not carry any bytes when transformed; its contents
                // are rebuilt later from the decoded glyphs, so a nonzero padded size is rejected.
                if(entry.GetPaddedSize() != 0) {
                    throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492013), entry.GetPaddedSize()));
                }
                // Recording index tells WriteGlyphTables that this entry exists and lets it
                // compare the entry's declared data size with the offset count it will write.
                State.glyfIndex = index;
            }
            else if (tag == StringDecoder2.GetString(1580594245)) {
                // For the tag of type code 3, only the entry index and its byte position are kept;
                // WriteGlyphTables rejects the input whenever this index has been set.
                State.locaIndex = index;
                State.tableOffset = offset;
            }
            // Every transformed entry, including the one just decoded, advances by its padded size
            // and not its data size, so the next entry starts right after the stored bytes.
            offset += (int)entry.GetPaddedSize();
        }
        return table;
    }

    /// <summary>
    /// Adds up the stored byte count of every entry, padded size when transformed and data size
    /// otherwise, and throws unless it equals expected. Example: a plain entry of 100 bytes and a
    /// transformed entry with padded size 60 total 160, so only expected = 160 passes.
    /// </summary>
    protected void ValidateTotalSize(TableEntry[] entries, uint expected) {
        uint total = 0;
        foreach (TableEntry entry in entries) {
            total += entry.HasSecondarySize() ? entry.GetPaddedSize() : entry.GetDataSize();
        }
        if (total != expected) {
            throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491963), expected, total));
        }
    }

    /// <summary>
    /// Decodes every glyph from the transformed block at offset. One ReadCursor is shared across
    /// all glyphs, so each stream is read in sequence and glyphs must be decoded in index order;
    /// skipping one would misalign every later glyph.
    /// </summary>
    protected List<GlyphRecord> ReadGlyphRecords(TableEntry entry, byte[] data, int offset, FontWriter2.TableEntry table) {
        TableReader reader = new TableReader(data, offset, (int)entry.GetPaddedSize());
        ushort glyphCount = reader.GetGlyphCount();
        ReadCursor cursor = new ReadCursor();
        // The context binds the reader and cursor together so that Read255UShort can pull single
        // bytes from a stream through a ReadByteDelegate.
        TableReader.ReaderContext context = new TableReader.ReaderContext(reader, cursor);
        List<GlyphRecord> glyphs = new List<GlyphRecord>();
        for (int i = 0; i < glyphCount; i++) {
            // The value read here is a signed contour count from the first stream: positive for a
            // simple outline, negative for a composite and zero for an empty glyph.
            short contourCount = reader.ReadGlyphOffset(i);
            GlyphRecord glyph;
            if (contourCount > 0) {
                glyph = new SimpleGlyph(contourCount);
                ReadSimpleGlyph(reader, cursor, context, i, glyph as SimpleGlyph);
            }
            else if (contourCount < 0) {
                glyph = new CompositeGlyph(contourCount);
                ReadCompositeGlyph(reader, cursor, context, i, glyph as CompositeGlyph);
            }
            else {
                // An empty glyph has no points to bound, so a set bit for it in the
                // explicit-bounds bitmap marks the data as malformed.
                if (reader.IsBitSet(i)) {
                    throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492566), i));
                }
                // Empty glyphs are still added as SimpleGlyph objects with zero contours so that
                // list positions keep matching glyph indexes; WriteGlyphData writes zero bytes for
                // them.
                glyph = new SimpleGlyph(contourCount);
            }
            glyphs.Add(glyph);
        }
        // The index format comes from the transformed header and later decides whether WriteOffset
        // writes 2-byte or 4-byte offsets.
        State.indexFormat = reader.GetHeaderFlags();
        return glyphs;
    }

    /// <summary>
    /// Rebuilds one simple glyph in four steps: per-contour point counts, then one flag and a
    /// coordinate delta per point, then instructions, then bounds. Each step takes bytes from its
    /// own stream through the shared cursor, so the order of the steps decides which bytes each
    /// glyph gets.
    /// </summary>
    protected void ReadSimpleGlyph(TableReader reader, ReadCursor cursor, TableReader.ReaderContext context, int index, SimpleGlyph glyph) {
        glyph.endPoints = new ushort[glyph.endPointCount];
        int pointCount = 0;
        for (int contour = 0; contour < glyph.endPointCount; contour++) {
            // Each contour's point count is a 255-encoded value taken from the stream that
            // ReaderContext.ReadFlagByte reads.
            ushort contourPoints = Read255UShort(new ReadByteDelegate(context.ReadFlagByte));
            for (int point = 0; point < contourPoints; point++) {
                pointCount++;
            }
            // End points are cumulative zero-based indexes: contours of 3 and 4 points give
            // endPoints {2, 6} and a total of 7 points.
            glyph.endPoints[contour] = (ushort)(pointCount - 1);
        }
        glyph.points = new PointDelta[pointCount];
        for (int point = 0; point < pointCount; point++) {
            // The flag comes from the flag stream and picks how many coordinate bytes
            // ReadPointDelta then takes from the glyph stream.
            byte flag = reader.ReadPointFlag(cursor);
            ReadPointDelta(reader, cursor, glyph, point, flag);
        }
        // Instructions come after all point deltas because their length is read from the same
        // glyph stream that the deltas use.
        ReadInstructions(glyph, context);
        // Bounds are read from the bounds stream only when the glyph's bitmap bit is set;
        // otherwise they are derived from the points, which therefore must be decoded first.
        if (reader.IsBitSet(index)) {
            glyph.bounds = reader.ReadBounds(cursor);
        }
        else {
            glyph.bounds = ComputeBounds(glyph);
        }
    }

    /// <summary>
    /// Rebuilds one composite glyph. Component records come one after another from the composite
    /// stream until a record's flags lack bit 5, and each record's arguments are kept as raw bytes
    /// with a length worked out from its flags.
    /// </summary>
    protected void ReadCompositeGlyph(TableReader reader, ReadCursor cursor, TableReader.ReaderContext context, int index, CompositeGlyph glyph) {
        bool hasInstructions = false;
        ushort flags;
        // The loop always reads at least one component; bit 5 of the flags read in each pass
        // decides whether another record follows.
        do {
            flags = reader.ReadComponentFlags(cursor);
            // The base 2 bytes are the component's glyph index. Bit 0 makes the two offset
            // arguments words, 4 bytes, instead of 2 bytes, and bits 3, 6 and 7 add a scale of 2,
            // 4 or 8 bytes, checked in that order so only the first set bit counts. Example: flags
            // 0x0021 give 2 + 4 = 6 bytes.
            int argumentSize = 2;
            if ((flags & 1) != 0) {
                argumentSize += 4;
            }
            else {
                argumentSize += 2;
            }
            if ((flags & 8) != 0) {
                argumentSize += 2;
            }
            else if ((flags & 64) != 0) {
                argumentSize += 4;
            }
            else if ((flags & 128) != 0) {
                argumentSize += 8;
            }
            GlyphComponent component = new GlyphComponent();
            component.flags = flags;
            component.arguments = reader.ReadComponentArgs(cursor, argumentSize);
            glyph.components.Add(component);
            // Bit 8 on any component means the composite carries instructions; they are read once,
            // after the last component.
            if (!hasInstructions && (flags & 256) != 0) {
                hasInstructions = true;
            }
        } while ((flags & 32) != 0);
        if (hasInstructions) {
            ReadInstructions(glyph, context);
        }
        // A composite has no points to derive bounds from, so its bounds must be stored
        // explicitly; a clear bitmap bit makes the input invalid.
        if (!reader.IsBitSet(index)) {
            throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492566), index));
        }
        glyph.bounds = reader.ReadBounds(cursor);
    }

    /// <summary>
    /// Decodes one point from its flag byte. Bit 7 clear means the point is on the curve, and the
    /// low 7 bits, 0 to 127, pick how many bytes follow in the glyph stream and how they split into
    /// signed x and y deltas relative to the previous point.
    /// </summary>
    protected void ReadPointDelta(TableReader reader, ReadCursor cursor, SimpleGlyph glyph, int index, byte flag) {
        bool onCurve = (flag & 128) == 0;
        int code = flag & 127;
        byte[] bytes;
        short dx = 0;
        short dy = 0;
        switch (code) {
            // Codes 0 to 9 move only y: one byte added to a base of 256 times (code / 2), negative
            // for even codes and positive for odd ones. Example: code 3 with byte 10 gives dy =
            // 256 + 10 = 266.
            case 0: {
                dy = (short)(-reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 1: {
                dy = reader.ReadPointBytes(cursor, 1)[0];
                break;
            }
            case 2: {
                dy = (short)(-(256 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 3: {
                dy = (short)(256 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 4: {
                dy = (short)(-(512 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 5: {
                dy = (short)(512 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 6: {
                dy = (short)(-(768 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 7: {
                dy = (short)(768 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 8: {
                dy = (short)(-(1024 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 9: {
                dy = (short)(1024 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            // Codes 10 to 19 follow the same pattern as 0 to 9 but move only x. Example: code 14
            // with byte 5 gives dx = -(512 + 5) = -517.
            case 10: {
                dx = (short)(-reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 11: {
                dx = reader.ReadPointBytes(cursor, 1)[0];
                break;
            }
            case 12: {
                dx = (short)(-(256 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 13: {
                dx = (short)(256 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 14: {
                dx = (short)(-(512 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 15: {
                dx = (short)(512 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 16: {
                dx = (short)(-(768 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 17: {
                dx = (short)(768 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 18: {
                dx = (short)(-(1024 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 19: {
                dx = (short)(1024 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            // Codes 20 to 83 read one byte split into nibbles. With k = code - 20, the x base is 1
            // + 16 * (k / 16) and the y base is 1 + 16 * ((k % 16) / 4); bit 0 of k makes x
            // positive and bit 1 makes y positive. Example: code 27 (k = 7) with byte 0x23 gives
            // dx = 1 + 2 = 3 and dy = 17 + 3 = 20.
            case 20: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(-(1 + low));
                break;
            }
            case 21: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(-(1 + low));
                break;
            }
            case 22: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(1 + low);
                break;
            }
            case 23: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(1 + low);
                break;
            }
            case 24: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(-(17 + low));
                break;
            }
            case 25: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(-(17 + low));
                break;
            }
            case 26: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(17 + low);
                break;
            }
            case 27: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(17 + low);
                break;
            }
            case 28: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(-(33 + low));
                break;
            }
            case 29: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(-(33 + low));
                break;
            }
            case 30: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(33 + low);
                break;
            }
            case 31: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(33 + low);
                break;
            }
            case 32: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(-(49 + low));
                break;
            }
            case 33: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(-(49 + low));
                break;
            }
            case 34: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(1 + high));
                dy = (short)(49 + low);
                break;
            }
            case 35: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(1 + high);
                dy = (short)(49 + low);
                break;
            }
            case 36: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(-(1 + low));
                break;
            }
            case 37: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(-(1 + low));
                break;
            }
            case 38: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(1 + low);
                break;
            }
            case 39: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(1 + low);
                break;
            }
            case 40: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(-(17 + low));
                break;
            }
            case 41: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(-(17 + low));
                break;
            }
            case 42: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(17 + low);
                break;
            }
            case 43: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(17 + low);
                break;
            }
            case 44: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(-(33 + low));
                break;
            }
            case 45: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(-(33 + low));
                break;
            }
            case 46: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(33 + low);
                break;
            }
            case 47: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(33 + low);
                break;
            }
            case 48: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(-(49 + low));
                break;
            }
            case 49: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(-(49 + low));
                break;
            }
            case 50: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(17 + high));
                dy = (short)(49 + low);
                break;
            }
            case 51: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(17 + high);
                dy = (short)(49 + low);
                break;
            }
            case 52: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(-(1 + low));
                break;
            }
            case 53: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(-(1 + low));
                break;
            }
            case 54: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(1 + low);
                break;
            }
            case 55: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(1 + low);
                break;
            }
            case 56: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(-(17 + low));
                break;
            }
            case 57: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(-(17 + low));
                break;
            }
            case 58: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(17 + low);
                break;
            }
            case 59: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(17 + low);
                break;
            }
            case 60: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(-(33 + low));
                break;
            }
            case 61: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(-(33 + low));
                break;
            }
            case 62: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(33 + low);
                break;
            }
            case 63: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(33 + low);
                break;
            }
            case 64: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(-(49 + low));
                break;
            }
            case 65: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(-(49 + low));
                break;
            }
            case 66: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(33 + high));
                dy = (short)(49 + low);
                break;
            }
            case 67: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(33 + high);
                dy = (short)(49 + low);
                break;
            }
            case 68: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(-(1 + low));
                break;
            }
            case 69: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(-(1 + low));
                break;
            }
            case 70: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(1 + low);
                break;
            }
            case 71: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(1 + low);
                break;
            }
            case 72: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(-(17 + low));
                break;
            }
            case 73: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(-(17 + low));
                break;
            }
            case 74: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(17 + low);
                break;
            }
            case 75: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(17 + low);
                break;
            }
            case 76: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(-(33 + low));
                break;
            }
            case 77: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(-(33 + low));
                break;
            }
            case 78: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(33 + low);
                break;
            }
            case 79: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(33 + low);
                break;
            }
            case 80: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(-(49 + low));
                break;
            }
            case 81: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(-(49 + low));
                break;
            }
            case 82: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(-(49 + high));
                dy = (short)(49 + low);
                break;
            }
            case 83: {
                bytes = reader.ReadPointBytes(cursor, 1);
                byte packed = bytes[0];
                int high = (packed & 0xf0) >> 4;
                int low = packed & 0x0f;
                dx = (short)(49 + high);
                dy = (short)(49 + low);
                break;
            }
            // Codes 84 to 119 read one x byte and then one y byte. With k = code - 84, the x base
            // is 1 + 256 * (k / 12) and the y base is 1 + 256 * ((k % 12) / 4), with signs from
            // bits 0 and 1 of k. Example: code 99 (k = 15) with bytes 4 and 9 gives dx = 261 and
            // dy = 10.
            case 84: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 85: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 86: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 87: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 88: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 89: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 90: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 91: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 92: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 93: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 94: {
                dx = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 95: {
                dx = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 96: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 97: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 98: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 99: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 100: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 101: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 102: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 103: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 104: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 105: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 106: {
                dx = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 107: {
                dx = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 108: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 109: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(1 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 110: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 111: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(1 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 112: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 113: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(257 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 114: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 115: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(257 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 116: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 117: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                break;
            }
            case 118: {
                dx = (short)(-(513 + reader.ReadPointBytes(cursor, 1)[0]));
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            case 119: {
                dx = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                dy = (short)(513 + reader.ReadPointBytes(cursor, 1)[0]);
                break;
            }
            // Codes 120 to 123 read three bytes holding two 12-bit magnitudes: x is the first byte
            // plus the high nibble of the second, and y is the low nibble of the second plus the
            // third. Example: bytes 0x12 0x34 0x56 give x = 0x123 = 291 and y = 0x456 = 1110.
            case 120: {
                bytes = reader.ReadPointBytes(cursor, 3);
                int xValue = (bytes[0] << 8 | (bytes[1] & 0xf0)) >> 4;
                int yValue = ((bytes[1] & 0x0f) << 8) + bytes[2];
                dx = (short)(-xValue);
                dy = (short)(-yValue);
                break;
            }
            case 121: {
                bytes = reader.ReadPointBytes(cursor, 3);
                int xValue = (bytes[0] << 8 | (bytes[1] & 0xf0)) >> 4;
                int yValue = ((bytes[1] & 0x0f) << 8) + bytes[2];
                dx = (short)xValue;
                dy = (short)(-yValue);
                break;
            }
            case 122: {
                bytes = reader.ReadPointBytes(cursor, 3);
                int xValue = (bytes[0] << 8 | (bytes[1] & 0xf0)) >> 4;
                int yValue = ((bytes[1] & 0x0f) << 8) + bytes[2];
                dx = (short)(-xValue);
                dy = (short)yValue;
                break;
            }
            case 123: {
                bytes = reader.ReadPointBytes(cursor, 3);
                int xValue = (bytes[0] << 8 | (bytes[1] & 0xf0)) >> 4;
                int yValue = ((bytes[1] & 0x0f) << 8) + bytes[2];
                dx = (short)xValue;
                dy = (short)yValue;
                break;
            }
            // Codes 124 to 127 read two full big-endian 16-bit magnitudes, x then y, and the low
            // two code bits choose the signs as in the smaller codes. A magnitude above 32767
            // wraps when it is cast to short.
            case 124: {
                bytes = reader.ReadPointBytes(cursor, 4);
                int xValue = bytes[0] << 8 | bytes[1];
                int yValue = bytes[2] << 8 | bytes[3];
                dx = (short)(-xValue);
                dy = (short)(-yValue);
                break;
            }
            case 125: {
                bytes = reader.ReadPointBytes(cursor, 4);
                int xValue = bytes[0] << 8 | bytes[1];
                int yValue = bytes[2] << 8 | bytes[3];
                dx = (short)xValue;
                dy = (short)(-yValue);
                break;
            }
            case 126: {
                bytes = reader.ReadPointBytes(cursor, 4);
                int xValue = bytes[0] << 8 | bytes[1];
                int yValue = bytes[2] << 8 | bytes[3];
                dx = (short)(-xValue);
                dy = (short)yValue;
                break;
            }
            case 127: {
                bytes = reader.ReadPointBytes(cursor, 4);
                int xValue = bytes[0] << 8 | bytes[1];
                int yValue = bytes[2] << 8 | bytes[3];
                dx = (short)xValue;
                dy = (short)yValue;
                break;
            }
        }
        // Points are stored as deltas and not absolute positions; ComputeBounds and the serializer
        // both read them in that form.
        glyph.points[index] = new PointDelta(dx,dy,onCurve);
    }

    /// <summary>
    /// Derives bounds by summing the deltas from the origin into absolute positions and tracking
    /// the extremes. Example: deltas (10,5), (-3,20), (8,-30) visit (10,5), (7,25), (15,-5), giving
    /// xMin 7, yMin -5, xMax 15, yMax 25. The sums are shorts and wrap outside their range.
    /// </summary>
    protected GlyphBounds ComputeBounds(SimpleGlyph glyph) {
        short x;
        short y;
        // Starting at the opposite extremes means the first point always replaces all four values.
        short xMin = 32767;
        short yMin = 32767;
        short xMax = -32768;
        short yMax = -32768;
        x = 0;
        y = 0;
        foreach (PointDelta point in glyph.points) {
            x += point.xDelta;
            if (x < xMin) {
                xMin = x;
            }
            if (x > xMax) {
                xMax = x;
            }
            y += point.yDelta;
            if (y < yMin) {
                yMin = y;
            }
            if (y > yMax) {
                yMax = y;
            }
        }
        return new GlyphBounds(xMin,yMin,xMax,yMax);
    }

    /// <summary>
    /// Serializes the decoded glyphs into the type-10 table and builds the type-11 offset table,
    /// then stores data, length and checksum for both in tables. The checks before that make sure
    /// the directory declared both entries in the same transformed form and that the declared size
    /// of the type-11 entry matches the number of offsets that will be written.
    /// </summary>
    protected void WriteGlyphTables(byte[] data, TableEntry[] entries, SortedDictionary<string, FontWriter2.TableEntry> tables) {
        if (State.glyphs != null) {
            // Glyphs were decoded but no transformed type-11 entry was recorded, so there is
            // nowhere to write offsets.
            if (State.glyfIndex == -1) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492745), StringDecoder2.GetString(1580594183), StringDecoder2.GetString(1580594200)));
            }
            if (State.indexFormat != 0 && State.indexFormat != 1) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492364), State.indexFormat));
            }
            // Index format 0 writes 2-byte offsets and format 1 writes 4-byte offsets.
            int offsetSize = State.indexFormat == 0 ? 2 : 4;
            // One offset per glyph plus a final end offset. Example: 100 glyphs in format 0 need
            // 101 * 2 = 202 bytes, and the entry's declared data size must be exactly 202.
            int expectedSize = (State.glyphs.Count + 1) * offsetSize;
            if (expectedSize != entries[State.glyfIndex].GetDataSize()) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492288), expectedSize, entries[State.glyfIndex].GetDataSize()));
            }
            using (MemoryStream glyfStream = new MemoryStream()) {
                byte[] locaData;
                // The table passed as the head argument is the one AssignStandardName names for
                // type code 1; RebuildLongOffsets may patch and re-checksum it if offsets outgrow
                // 16 bits.
                WriteGlyphData(glyfStream, State, State.glyphs.Count, tables[StringDecoder2.GetString(1580594623)], out locaData);
                // MemoryStream.ToArray still returns the contents after Close, so the call below
                // still reads the glyph bytes.
                glyfStream.Close();
                FontWriter2.TableEntry locaTable = tables[StringDecoder2.GetString(1580594200)];
                FontWriter2.TableEntry locaEntry = locaTable;
                FontWriter2.TableEntry glyfEntry = tables[StringDecoder2.GetString(1580594183)];
                locaEntry.Data = locaData;
                locaEntry.Length = (uint)locaEntry.Data.Length;
                locaEntry.Checksum = DataBlock7.ComputeChecksum(locaEntry.Data);
                glyfEntry.Data = glyfStream.ToArray();
                glyfEntry.Length = (uint)glyfEntry.Data.Length;
                glyfEntry.Checksum = DataBlock7.ComputeChecksum(glyfEntry.Data);
            }
        }
        else if (State.glyfIndex != -1) {
            // The reverse mismatch: a transformed type-11 entry appeared without any decoded glyph
            // data to rebuild it from.
            throw new DataFormatException(string.Format(StringDecoder2.GetString(1580492745), StringDecoder2.GetString(1580594200), StringDecoder2.GetString(1580594183)));
        }
        // Any transformed entry with type code 3 recorded by ReadTableEntry ends the rebuild with
        // an error at this point.
        if (State.locaIndex != -1) {
            throw new DataFormatException(StringDecoder2.GetString(1580492521));
        }
    }

    /// <summary>
    /// The instruction length is a 255-encoded value read from the glyph stream; the bytes
    /// themselves come from the separate instruction stream at its own cursor position.
    /// </summary>
    protected void ReadInstructions(GlyphRecord glyph, TableReader.ReaderContext context) {
        ushort count = Read255UShort(new ReadByteDelegate(context.ReadCoordinateByte));
        glyph.instructionCount = count;
        if (count != 0) {
            // A nonzero length with an empty instruction stream cannot be satisfied, so it is
            // rejected before any read is attempted.
            if (context.GetReader().HasNoInstructions()) {
                throw new DataFormatException(StringDecoder2.GetString(1580491095));
            }
            glyph.instructions = context.GetReader().ReadInstructionBytes(context.GetCursor(), (int)count);
        }
    }

    /// <summary>
    /// Maps the 6-bit type code from the flags byte to a table tag. Codes 0 to 62 each take a fixed
    /// tag, and code 63 means the tag is not in the list and follows inline as four ASCII bytes.
    /// Since GetTypeCode masks with 0x3f, every possible value has a case.
    /// </summary>
    protected void AssignStandardName(global::BigEndianReader reader, TableEntry entry) {
        switch (entry.GetTypeCode()) {
            case 0: {
                entry.SetName(StringDecoder2.GetString(1580594602));
                break;
            }
            case 1: {
                entry.SetName(StringDecoder2.GetString(1580594623));
                break;
            }
            case 2: {
                entry.SetName(StringDecoder2.GetString(1580594608));
                break;
            }
            case 3: {
                entry.SetName(StringDecoder2.GetString(1580594245));
                break;
            }
            case 4: {
                entry.SetName(StringDecoder2.GetString(1580594270));
                break;
            }
            case 5: {
                entry.SetName(StringDecoder2.GetString(1580696750));
                break;
            }
            case 6: {
                entry.SetName(StringDecoder2.GetString(1580594259));
                break;
            }
            case 7: {
                entry.SetName(StringDecoder2.GetString(1580594276));
                break;
            }
            case 8: {
                entry.SetName(StringDecoder2.GetString(1580594297));
                break;
            }
            case 9: {
                entry.SetName(StringDecoder2.GetString(1580594290));
                break;
            }
            case 10: {
                entry.SetName(StringDecoder2.GetString(1580594183));
                break;
            }
            case 11: {
                entry.SetName(StringDecoder2.GetString(1580594200));
                break;
            }
            case 12: {
                entry.SetName(StringDecoder2.GetString(1580594221));
                break;
            }
            case 13: {
                entry.SetName(StringDecoder2.GetString(1580594214));
                break;
            }
            case 14: {
                entry.SetName(StringDecoder2.GetString(1580594235));
                break;
            }
            case 15: {
                entry.SetName(StringDecoder2.GetString(1580594380));
                break;
            }
            case 16: {
                entry.SetName(StringDecoder2.GetString(1580594369));
                break;
            }
            case 17: {
                entry.SetName(StringDecoder2.GetString(1580594345));
                break;
            }
            case 18: {
                entry.SetName(StringDecoder2.GetString(1580594338));
                break;
            }
            case 19: {
                entry.SetName(StringDecoder2.GetString(1580674452));
                break;
            }
            case 20: {
                entry.SetName(StringDecoder2.GetString(1580594359));
                break;
            }
            case 21: {
                entry.SetName(StringDecoder2.GetString(1580595016));
                break;
            }
            case 22: {
                entry.SetName(StringDecoder2.GetString(1580595037));
                break;
            }
            case 23: {
                entry.SetName(StringDecoder2.GetString(1580595030));
                break;
            }
            case 24: {
                entry.SetName(StringDecoder2.GetString(1580595051));
                break;
            }
            case 25: {
                entry.SetName(StringDecoder2.GetString(1580594415));
                break;
            }
            case 26: {
                entry.SetName(StringDecoder2.GetString(1580594400));
                break;
            }
            case 27: {
                entry.SetName(StringDecoder2.GetString(1580594421));
                break;
            }
            case 28: {
                entry.SetName(StringDecoder2.GetString(1580594318));
                break;
            }
            case 29: {
                entry.SetName(StringDecoder2.GetString(1580594394));
                break;
            }
            case 30: {
                entry.SetName(StringDecoder2.GetString(1580594307));
                break;
            }
            case 31: {
                entry.SetName(StringDecoder2.GetString(1580491027));
                break;
            }
            case 32: {
                entry.SetName(StringDecoder2.GetString(1580491044));
                break;
            }
            case 33: {
                entry.SetName(StringDecoder2.GetString(1580491065));
                break;
            }
            case 34: {
                entry.SetName(StringDecoder2.GetString(1580491058));
                break;
            }
            case 35: {
                entry.SetName(StringDecoder2.GetString(1580491207));
                break;
            }
            case 36: {
                entry.SetName(StringDecoder2.GetString(1580491224));
                break;
            }
            case 37: {
                entry.SetName(StringDecoder2.GetString(1580469946));
                break;
            }
            case 38: {
                entry.SetName(StringDecoder2.GetString(1580469797));
                break;
            }
            case 39: {
                entry.SetName(StringDecoder2.GetString(1580469811));
                break;
            }
            case 40: {
                entry.SetName(StringDecoder2.GetString(1580595192));
                break;
            }
            case 41: {
                entry.SetName(StringDecoder2.GetString(1580595085));
                break;
            }
            case 42: {
                entry.SetName(StringDecoder2.GetString(1580595068));
                break;
            }
            case 43: {
                entry.SetName(StringDecoder2.GetString(1580469956));
                break;
            }
            case 44: {
                entry.SetName(StringDecoder2.GetString(1580469977));
                break;
            }
            case 45: {
                entry.SetName(StringDecoder2.GetString(1580595057));
                break;
            }
            case 46: {
                entry.SetName(StringDecoder2.GetString(1580469970));
                break;
            }
            case 47: {
                entry.SetName(StringDecoder2.GetString(1580470008));
                break;
            }
            case 48: {
                entry.SetName(StringDecoder2.GetString(1580469901));
                break;
            }
            case 49: {
                entry.SetName(StringDecoder2.GetString(1580491245));
                break;
            }
            case 50: {
                entry.SetName(StringDecoder2.GetString(1580469894));
                break;
            }
            case 51: {
                entry.SetName(StringDecoder2.GetString(1580594954));
                break;
            }
            case 52: {
                entry.SetName(StringDecoder2.GetString(1580469921));
                break;
            }
            case 53: {
                entry.SetName(StringDecoder2.GetString(1580594975));
                break;
            }
            case 54: {
                entry.SetName(StringDecoder2.GetString(1580594960));
                break;
            }
            case 55: {
                entry.SetName(StringDecoder2.GetString(1580594981));
                break;
            }
            case 56: {
                entry.SetName(StringDecoder2.GetString(1580468559));
                break;
            }
            case 57: {
                entry.SetName(StringDecoder2.GetString(1580468565));
                break;
            }
            case 58: {
                entry.SetName(StringDecoder2.GetString(1580595154));
                break;
            }
            case 59: {
                entry.SetName(StringDecoder2.GetString(1580594995));
                break;
            }
            case 60: {
                entry.SetName(StringDecoder2.GetString(1580595140));
                break;
            }
            case 61: {
                entry.SetName(StringDecoder2.GetString(1580595006));
                break;
            }
            case 62: {
                entry.SetName(StringDecoder2.GetString(1580491238));
                break;
            }
            case 63: {
                // This is the only case that reads from reader, so a code-63 entry takes four more
                // bytes than the others before its sizes.
                entry.SetName(reader.ReadAscii(4));
                break;
            }
        }
    }

    /// <summary>
    /// Writes each glyph to output and each glyph's start offset to an in-memory offset stream,
    /// with one extra offset for the end of the last glyph. Example: glyph sizes 20, 0 and 14 give
    /// offsets 0, 20, 20, 34.
    /// </summary>
    protected void WriteGlyphData(Stream output, GlyphTableState state, int glyphCount, FontWriter2.TableEntry head, out byte[] locaData) {
        int glyphSize;
        int glyphOffset = 0;
        glyphSize = 0;
        MemoryStream locaStream = new MemoryStream();
        using (FontWriter3 glyfWriter = new FontWriter3(output, false)) {
            FontWriter3 locaWriter = new FontWriter3(locaStream, false);
            try {
                for (int i = 0; i < glyphCount; i++) {
                    GlyphRecord glyph = state.glyphs[i];
                    // The offset of glyph i is the running total of the sizes of glyphs 0 to i-1;
                    // glyphSize still holds the previous glyph's size at this point.
                    glyphOffset += glyphSize;
                    if (glyph as SimpleGlyph != null) {
                        // A simple glyph with zero contours is empty and writes nothing, so its
                        // offset equals the next glyph's offset.
                        if (glyph.endPointCount == 0) {
                            glyphSize = 0;
                        }
                        else {
                            glyphSize = MeasureSimpleGlyph(glyfWriter, glyph as SimpleGlyph);
                        }
                    }
                    else {
                        glyphSize = MeasureCompositeGlyph(glyfWriter, glyph as CompositeGlyph);
                    }
                    // WriteOffset may swap locaWriter for a new writer in long format, which is
                    // why it is passed by ref.
                    WriteOffset(ref locaWriter, (uint)glyphOffset, state, head);
                }
                // The closing offset marks where the last glyph ends, giving glyphCount + 1
                // offsets in total.
                WriteOffset(ref locaWriter, (uint)(glyphOffset + glyphSize), state, head);
            }
            finally {
                // The base stream is taken from locaWriter again because RebuildLongOffsets may
                // have replaced both the writer and its stream during the loop.
                locaStream = locaWriter.GetBaseStream() as MemoryStream;
                locaStream.Close();
                locaData = locaStream.ToArray();
                ((IDisposable)locaWriter).Dispose();
            }
        }
    }

    /// <summary>
    /// Writes one simple glyph in unpacked form and returns the bytes written: header, end points,
    /// instruction length and bytes, one flag byte per point, all x deltas as 16-bit values, then
    /// all y deltas. Example: 1 contour, 3 points and no instructions give 10 + 2 + 2 + 3 + 6 + 6 =
    /// 29, padded to 30.
    /// </summary>
    protected int MeasureSimpleGlyph(FontWriter3 writer, SimpleGlyph glyph) {
        int size = MeasureGlyphHeader(writer, glyph);
        int count = glyph.endPointCount;
        for (int i = 0; i < count; i++) {
            size += writer.WriteUInt16(glyph.endPoints[i]);
        }
        count = glyph.instructionCount;
        size += writer.WriteUInt16((ushort)count);
        for (int i = 0; i < count; i++) {
            writer.WriteUInt8(glyph.instructions[i]);
            size++;
        }
        foreach (PointDelta point in glyph.points) {
            // The flag written carries only the on-curve bit; every coordinate is then written as
            // a full 16-bit delta, so no short-vector or repeat flags are needed.
            writer.WriteUInt8(GetOnCurveByte(point));
            size++;
        }
        foreach (PointDelta point in glyph.points) {
            size += writer.WriteInt16(point.xDelta);
        }
        foreach (PointDelta point in glyph.points) {
            size += writer.WriteInt16(point.yDelta);
        }
        // Padding to an even size keeps every glyph offset even, which lets WriteOffset store
        // offset / 2 in the short format without losing a bit.
        if (size % 2 != 0) {
            writer.WriteUInt8(0);
            size++;
        }
        return size;
    }

    /// <summary>
    /// Writes one composite: header, then each component's flags followed by its raw argument
    /// bytes, then instructions when present, padded to an even size like simple glyphs.
    /// </summary>
    protected int MeasureCompositeGlyph(FontWriter3 writer, CompositeGlyph glyph) {
        int size = MeasureGlyphHeader(writer, glyph);
        foreach (GlyphComponent component in glyph.components) {
            size += writer.WriteUInt16(component.flags);
            writer.WriteBytes(component.arguments);
            size += component.arguments.Length;
        }
        // The instruction length is written only when nonzero, which matches ReadCompositeGlyph
        // reading instructions only when some component set bit 8.
        if (glyph.instructionCount != 0) {
            size += writer.WriteUInt16(glyph.instructionCount);
            foreach (byte instruction in glyph.instructions) {
                writer.WriteUInt8(instruction);
                size++;
            }
        }
        if (size % 2 != 0) {
            writer.WriteUInt8(0);
            size++;
        }
        return size;
    }

    /// <summary>
    /// Writes the five 16-bit header fields and returns their size, 10 bytes. The contour count is
    /// signed, so composites write a negative value here.
    /// </summary>
    protected int MeasureGlyphHeader(FontWriter3 writer, GlyphRecord glyph) {
        int size = writer.WriteInt16(glyph.endPointCount);
        size += writer.WriteInt16(glyph.bounds.GetXMin());
        size += writer.WriteInt16(glyph.bounds.GetYMin());
        size += writer.WriteInt16(glyph.bounds.GetXMax());
        size += writer.WriteInt16(glyph.bounds.GetYMax());
        return size;
    }

    /// <summary>
    /// Turns the on-curve flag into a bare flag byte: 1 for on-curve points and 0 otherwise.
    /// </summary>
    protected byte GetOnCurveByte(PointDelta point) {
        int value = point.onCurve ? 1 : 0;
        return (byte)value;
    }

    /// <summary>
    /// Writes one glyph offset in the current index format. Format 0 stores the offset halved in 16
    /// bits; once a halved value no longer fits, the writer is rebuilt in 4-byte format and format
    /// 1 applies to every later offset.
    /// </summary>
    protected void WriteOffset(ref FontWriter3 writer, uint offset, GlyphTableState state, FontWriter2.TableEntry head) {
        if(state.indexFormat == 0) {
            uint halfOffset = offset / 2;
            // Example: offset 131070 halves to 65535 and still fits, while offset 131072 halves to
            // 65536 and triggers the switch.
            if (halfOffset < 0x00010000) {
                writer.WriteUInt16((ushort)halfOffset);
            }
            else {
                writer = RebuildLongOffsets(writer, offset, state, head);
            }
        }
        else {
            // WriteTag writes the full 32-bit offset.
            writer.WriteTag(offset);
        }
    }

    /// <summary>
    /// Switches the offset table to long format partway through. It reads back the 16-bit entries
    /// written so far, doubles each one into a 32-bit entry in a new stream, appends the current
    /// offset, sets the format field in the head table to 1 and updates State so later calls take
    /// the long path. Example: a stored 0x0010 becomes the 32-bit value 32.
    /// </summary>
    private FontWriter3 RebuildLongOffsets(FontWriter3 writer, uint offset, GlyphTableState state, FontWriter2.TableEntry head) {
        MemoryStream oldStream = (writer.GetBaseStream()) as MemoryStream;
        oldStream.Close();
        byte[] oldData = oldStream.ToArray();
        ((IDisposable)writer).Dispose();
        MemoryStream newStream = new MemoryStream();
        FontWriter3 newWriter = new FontWriter3(newStream, false);
        // Entries are read two bytes at a time, big-endian, which matches the 16-bit values
        // WriteOffset wrote before the switch.
        for (int i = 0; i < oldData.Length; i += 2) {
            int value = (oldData[i] << 8) + oldData[i + 1];
            newWriter.WriteTag((uint)(value * 2));
        }
        newWriter.WriteTag(offset);
        // Bytes 50 and 51 of the head table's data hold the index format field; the low byte is
        // set to 1 only when the field reads 0, and the checksum is recomputed because the bytes
        // changed.
        int format = (head.Data[50] << 8) + head.Data[51];
        if (format == 0) {
            head.Data[51] = 1;
            head.Checksum = DataBlock7.ComputeChecksum(head.Data);
        }
        // Updating the shared state makes every later WriteOffset call take the 4-byte path, so
        // the offsets stay in one width.
        state.indexFormat = 1;
        return newWriter;
    }

    /// <summary>
    /// Returns how many bytes remain between the reader's position and the end of its data.
    /// </summary>
    protected long ReadSpan(global::BigEndianReader reader) {
        long length = reader.GetLength();
        long span = length - reader.GetPosition();
        return span;
    }

    /// <summary>
    /// Decodes a variable-length unsigned 16-bit value. A lead byte 0 to 252 is the value itself,
    /// 253 is followed by a big-endian 16-bit value, 255 by a byte to which 253 is added, and 254
    /// by a byte to which 506 is added. Example: 254 followed by 4 gives 510.
    /// </summary>
    protected ushort Read255UShort(global::BigEndianReader reader) {
        byte code = reader.ReadUInt8();
        ushort value;
        if (code == 253) {
            value = reader.ReadUInt8();
            value = (ushort)(value << 8);
            value &= 0xff00;
            ushort low = reader.ReadUInt8();
            value |= (ushort)(low & 0xff);
        }
        else if (code == 255) {
            // Lead byte 255 covers 253 to 508, and 254 continues from 506; the ranges overlap, so
            // some values have two encodings.
            value = reader.ReadUInt8();
            value += 253;
        }
        else if (code == 254) {
            value = reader.ReadUInt8();
            value += 506;
        }
        else {
            value = code;
        }
        return value;
    }

    /// <summary>
    /// Decodes an unsigned base-128 value of up to five bytes, with 7 bits per byte, most
    /// significant first, and bit 7 set on every byte except the last. Returns false when the
    /// encoding is invalid instead of throwing. Example: 0x81 0x00 gives (1 &lt;&lt; 7) | 0 = 128.
    /// </summary>
    protected bool ReadUIntBase128(global::BigEndianReader reader, out uint result) {
        uint value = 0;
        result = 0;
        for (int i = 0; i < 5; i++) {
            byte data = reader.ReadUInt8();
            if (i == 0) {
                // A first byte of 0x80 would add a leading zero group, so it is rejected.
                if (data == 0x80) {
                    return false;
                }
            }
            // If any of the top 7 bits are already set, shifting by 7 would lose them, so the
            // value would overflow 32 bits.
            if ((value & 0xfe000000) != 0) {
                return false;
            }
            value = (uint)((value << 7) | (data & 0x7f));
            // A clear high bit ends the value; only at that point is result set.
            if ((data & 0x80) == 0) {
                result = value;
                return true;
            }
        }
        // Five bytes that all have the continuation bit set do not form a complete value.
        return false;
    }

    /// <summary>
    /// Same decoding as the reader-based overload, but it pulls each byte from a delegate, so a
    /// ReaderContext can feed it from one of the glyph streams and move that stream's cursor.
    /// </summary>
    protected ushort Read255UShort(ReadByteDelegate readByte) {
        byte code = readByte();
        ushort value;
        if (code == 253) {
            value = readByte();
            value = (ushort)(value << 8);
            value &= 0xff00;
            ushort low = readByte();
            value |= (ushort)(low & 0xff);
        }
        else if (code == 255) {
            value = readByte();
            value += 253;
        }
        else if (code == 254) {
            value = readByte();
            value += 506;
        }
        else {
            value = code;
        }
        return value;
    }

    /// <summary>
    /// Same base-128 decoding and the same rejection rules as the reader-based overload, with bytes
    /// supplied by a delegate.
    /// </summary>
    protected bool ReadUIntBase128(ReadByteDelegate readByte, out uint result) {
        uint value = 0;
        result = 0;
        for (int i = 0; i < 5; i++) {
            byte data = readByte();
            if(i == 0) {
                if(data == 0x80) {
                    return false;
                }
            }
            if ((value & 0xfe000000) != 0) {
                return false;
            }
            value = (uint)((value << 7) | (data & 0x7f));
            if ((data & 0x80) == 0) {
                result = value;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A parameterless byte source; ReaderContext methods bound to a cursor satisfy it.
    /// </summary>
    protected delegate byte ReadByteDelegate();

    /// <summary>
    /// One decoded point: deltas relative to the previous point, plus whether it lies on the curve.
    /// </summary>
    protected sealed class PointDelta {
        public short xDelta;
        public short yDelta;
        public bool onCurve;
        public PointDelta(short x, short y, bool isOnCurve) {
            xDelta = x;
            yDelta = y;
            onCurve = isOnCurve;
        }
    }
    /// <summary>
    /// One table directory entry: the raw flags byte, the tag it maps to, and the data size and
    /// padded size read with it.
    /// </summary>
    protected sealed class TableEntry {
        private byte flags;
        private string name;
        private uint dataSize;
        private uint paddedSize;

        public string GetName() {
            return name;
        }

        public void SetName(string value) {
            name = value;
        }

        public byte GetFlags() {
            return flags;
        }

        public void SetFlags(byte value) {
            flags = value;
        }

        public uint GetDataSize() {
            return dataSize;
        }

        public void SetDataSize(uint value) {
            dataSize = value;
        }

        public uint GetPaddedSize() {
            return paddedSize;
        }

        public void SetPaddedSize(uint value) {
            paddedSize = value;
        }

        /// <summary>
        /// The low six bits of the flags select the tag in AssignStandardName, where 63 means an
        /// inline tag.
        /// </summary>
        public uint GetTypeCode() {
            return (uint)(flags & 0x3f);
        }

        /// <summary>
        /// The top two bits are the format selector that HasSecondarySize interprets.
        /// </summary>
        public uint GetFormatBits() {
            return (uint)(flags & 0xc0);
        }

        /// <summary>
        /// Decides whether the entry is stored transformed and so carries a second size. For the
        /// tags of type codes 10 and 11 the format value 192 means plain and any other value
        /// transformed; for every other tag 0 means plain. GetName must be set before this is
        /// called, since it dereferences the name.
        /// </summary>
        public bool HasSecondarySize() {
            uint format = GetFormatBits();
            if (name.Equals(StringDecoder2.GetString(1580594183))) {
                if (format == 192) {
                    return false;
                }
            }
            else if (name.Equals(StringDecoder2.GetString(1580594200))) {
                if (format == 192) {
                    return false;
                }
            }
            else {
                if (format == 0) {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Random-access reader over one transformed glyph block. The constructor parses the 36-byte
    /// header and works out where each stream starts relative to the block; each read seeks to that
    /// start plus a position held in a ReadCursor and moves the position forward.
    /// </summary>
    protected sealed class TableReader :IDisposable {
        byte[] data;
        int offset;
        int length;
        bool disposed = false;
        global::BigEndianReader reader;
        StreamSource2 source;
        float version;
        ushort glyphCount;
        ushort indexFormat;
        uint contourStreamSize;
        uint pointsStreamSize;
        uint flagStreamSize;
        uint glyphStreamSize;
        uint compositeStreamSize;
        uint bboxStreamSize;
        uint instructionStreamSize;
        uint bboxBitmapSize;
        int contourStreamOffset;
        int pointsStreamOffset;
        int flagStreamOffset;
        int glyphStreamOffset;
        int compositeStreamOffset;
        int bboxBitmapOffset;
        int bboxDataOffset;
        int instructionStreamOffset;

        /// <summary>
        /// Streams follow the header in a fixed order: contour counts, point counts, flags,
        /// coordinates, components, bounds (bitmap then data) and instructions. Each start is the
        /// previous start plus the previous size.
        /// </summary>
        public TableReader(byte[] bytes, int start, int size) {
            data = bytes;
            offset = start;
            length = size;
            source = new ByteArrayStream2(bytes);
            reader = new global::BigEndianReader(source);
            // The reader spans the whole array, so every seek below adds offset to reach positions
            // inside this block.
            reader.Seek(offset);
            version = reader.ReadFixed();
            glyphCount = reader.ReadUInt16();
            indexFormat = reader.ReadUInt16();
            contourStreamSize = reader.ReadUInt32();
            pointsStreamSize = reader.ReadUInt32();
            flagStreamSize = reader.ReadUInt32();
            glyphStreamSize = reader.ReadUInt32();
            compositeStreamSize = reader.ReadUInt32();
            bboxStreamSize = reader.ReadUInt32();
            instructionStreamSize = reader.ReadUInt32();
            // After the nine header fields this is 36, the header length, measured from the
            // block's start.
            contourStreamOffset = (int)reader.GetPosition() - offset;
            pointsStreamOffset = contourStreamOffset + (int)contourStreamSize;
            flagStreamOffset = pointsStreamOffset + (int)pointsStreamSize;
            glyphStreamOffset = flagStreamOffset + (int)flagStreamSize;
            compositeStreamOffset = glyphStreamOffset + (int)glyphStreamSize;
            bboxBitmapOffset = compositeStreamOffset + (int)compositeStreamSize;
            // One bit per glyph, rounded up to whole 32-bit words. Example: 100 glyphs give 4 *
            // floor(131 / 32) = 16 bytes.
            bboxBitmapSize = (uint)(4 * Math.Floor((float)(glyphCount + 31) / 32));
            long streamTotal = (long)contourStreamOffset + contourStreamSize + pointsStreamSize + flagStreamSize + glyphStreamSize + compositeStreamSize + bboxStreamSize + instructionStreamSize;
            // The bounds stream must hold at least its bitmap, and the header plus all streams
            // must fit within length; the sum is done in long so that large sizes cannot wrap.
            if (bboxStreamSize < bboxBitmapSize || streamTotal > length) {
                throw new DataFormatException(string.Format(StringDecoder2.GetString(1580491963), length, streamTotal));
            }
            bboxDataOffset = bboxBitmapOffset + (int)bboxBitmapSize;
            // The bounds data is what is left of the bounds stream after the bitmap, and the
            // instruction stream follows it.
            instructionStreamOffset = bboxDataOffset + (int)(bboxStreamSize - bboxBitmapSize);
        }

        public ushort GetGlyphCount() {
            return glyphCount;
        }

        public ushort GetHeaderFlags() {
            return indexFormat;
        }

        public bool HasNoInstructions() {
            return instructionStreamSize == 0;
        }

        /// <summary>
        /// Reads glyph index's signed contour count at 2 * index bytes into the first stream;
        /// unlike the other reads, it needs no cursor.
        /// </summary>
        public short ReadGlyphOffset(int index) {
            reader.Seek(offset + contourStreamOffset + 2 * index);
            short value = reader.ReadInt16();
            return value;
        }

        /// <summary>
        /// Reads the next byte of the point-count stream and moves the cursor's flagCursor;
        /// ReadSimpleGlyph uses it for per-contour point counts.
        /// </summary>
        public byte ReadFlagByte(ReadCursor cursor) {
            reader.Seek(offset + pointsStreamOffset + cursor.flagCursor);
            byte value = reader.ReadUInt8();
            cursor.flagCursor++;
            return value;
        }

        /// <summary>
        /// Reads the flag byte at a given index in the flag stream, without any cursor.
        /// </summary>
        public byte ReadPointFlag(int index) {
            reader.Seek(offset + flagStreamOffset + index);
            byte value = reader.ReadUInt8();
            return value;
        }

        /// <summary>
        /// Cursor form of the flag read: the next flag byte comes from byteCursor, which then moves
        /// forward one.
        /// </summary>
        public byte ReadPointFlag(ReadCursor cursor) {
            byte value = ReadPointFlag(cursor.byteCursor);
            cursor.byteCursor++;
            return value;
        }

        /// <summary>
        /// Tests glyph index's bit in the explicit-bounds bitmap. Bits are taken high-first within
        /// each byte: index 9 reads byte 1 and passes position 7 - 1 = 6.
        /// </summary>
        public bool IsBitSet(int index) {
            int byteIndex = (int)Math.Floor((double)index / 8);
            int position = offset + bboxBitmapOffset + byteIndex;
            reader.Seek(position);
            byte bits = reader.ReadUInt8();
            int bit = 7 - index % 8;
            return ValueHelpers2.IsBitSet(bits,bit);
        }

        /// <summary>
        /// Reads four 16-bit bounds in min-x, min-y, max-x, max-y order and moves the bounds cursor
        /// 8 bytes; only glyphs whose bitmap bit is set consume bounds data.
        /// </summary>
        public GlyphBounds ReadBounds(ReadCursor cursor) {
            reader.Seek(offset + bboxDataOffset + cursor.boundsCursor);
            short xMin = reader.ReadInt16();
            short yMin = reader.ReadInt16();
            short xMax = reader.ReadInt16();
            short yMax = reader.ReadInt16();
            cursor.boundsCursor += 8;
            return new GlyphBounds(xMin,yMin,xMax,yMax);
        }

        public byte ReadInstructionByte(int index) {
            reader.Seek(offset + instructionStreamOffset + index);
            byte value = reader.ReadUInt8();
            return value;
        }

        /// <summary>
        /// Reads the next byte of the instruction stream at the cursor and moves the cursor forward
        /// one.
        /// </summary>
        public byte ReadInstructionByte(ReadCursor cursor) {
            reader.Seek(offset + instructionStreamOffset + cursor.instructionCursor);
            byte value = reader.ReadUInt8();
            cursor.instructionCursor++;
            return value;
        }

        /// <summary>
        /// The cursor moves by the number of bytes actually returned, so a short read leaves it
        /// consistent with what was consumed.
        /// </summary>
        public byte[] ReadInstructionBytes(ReadCursor cursor, int count) {
            reader.Seek(offset + instructionStreamOffset + cursor.instructionCursor);
            byte[] bytes = reader.ReadBytes(count);
            cursor.instructionCursor += bytes.Length;
            return bytes;
        }

        /// <summary>
        /// Coordinate bytes for point deltas, and also the 255-encoded instruction lengths, are
        /// read in sequence from this stream.
        /// </summary>
        public byte[] ReadPointBytes(ReadCursor cursor, int count) {
            reader.Seek(offset + glyphStreamOffset + cursor.coordCursor);
            byte[] bytes = reader.ReadBytes(count);
            cursor.coordCursor += bytes.Length;
            return bytes;
        }

        /// <summary>
        /// Argument bytes follow each component's flags in the same composite stream, so flags and
        /// arguments share componentCursor.
        /// </summary>
        public byte[] ReadComponentArgs(ReadCursor cursor, int count) {
            reader.Seek(offset + compositeStreamOffset + cursor.componentCursor);
            byte[] bytes = reader.ReadBytes(count);
            cursor.componentCursor += bytes.Length;
            return bytes;
        }

        /// <summary>
        /// Reads a component's 16-bit flags and moves the shared component cursor 2 bytes, so the
        /// next ReadComponentArgs starts right after them.
        /// </summary>
        public ushort ReadComponentFlags(ReadCursor cursor) {
            reader.Seek(offset + compositeStreamOffset + cursor.componentCursor);
            ushort value = reader.ReadUInt16();
            cursor.componentCursor += 2;
            return value;
        }
        void IDisposable.Dispose() {
            Dispose();
        }
        /// <summary>
        /// The disposed flag makes later calls do nothing, so Dispose can be called more than once.
        /// </summary>
        void Dispose() {
            if (!disposed) {
                reader = null;
                if (source.SupportsRange()) {
                    Stream stream = source.OpenStream();
                    stream.Dispose();
                }
                disposed = true;
            }
        }
        /// <summary>
        /// Binds one TableReader to one ReadCursor so that stream reads can be handed to
        /// Read255UShort as a ReadByteDelegate.
        /// </summary>
        public sealed class ReaderContext {
            TableReader reader;
            ReadCursor cursor;
            public ReaderContext(TableReader tableReader, ReadCursor readCursor) {
                reader = tableReader;
                cursor = readCursor;
            }

            public TableReader GetReader() {
                return reader;
            }

            public ReadCursor GetCursor() {
                return cursor;
            }

            /// <summary>
            /// Takes one byte from the coordinate stream; ReadInstructions reads instruction
            /// lengths through this.
            /// </summary>
            public byte ReadCoordinateByte() {
                byte[] bytes;
                bytes = reader.ReadPointBytes(cursor, 1);
                byte value = bytes[0];
                return value;
            }

            /// <summary>
            /// Takes one byte from the point-count stream; ReadSimpleGlyph reads contour point
            /// counts through this.
            /// </summary>
            public byte ReadFlagByte() {
                return reader.ReadFlagByte(cursor);
            }
        }
    }
    /// <summary>
    /// Static big-endian parsers over a byte array at a given offset. Because this nested type
    /// shares its name with the top-level stream reader, the rest of the class writes
    /// global::BigEndianReader to reach that one.
    /// </summary>
    static class BigEndianReader {
        public static ushort ReadUInt16(byte[] data, int offset) {
            ushort value = (ushort)((data[offset] << 8) + data[offset + 1]);
            return value;
        }

        public static uint ReadUInt32(byte[] data, int offset) {
            // Example: bytes 00 01 02 03 give 0x00010203 = 66051.
            uint value = (uint)((data[offset] << 24) + (data[offset + 1] << 16) + (data[offset + 2] << 8) + data[offset + 3]);
            return value;
        }

        public static ulong ReadUInt64(byte[] data, int offset) {
            ulong value = ((ulong)data[offset] << 56) + ((ulong)data[offset + 1] << 48) + ((ulong)data[offset + 2] << 40) + ((ulong)data[offset + 3] << 32) + ((ulong)data[offset + 4] << 24) + ((ulong)data[offset + 5] << 16) + ((ulong)data[offset + 6] << 8) + (ulong)data[offset + 7];
            return value;
        }

        public static int ReadInt32(byte[] data, int offset) {
            uint value = ReadUInt32(data,offset);
            return (int)value;
        }

        public static short ReadInt16(byte[] data, int offset) {
            short value = (short)ReadUInt16(data,offset);
            return value;
        }

        public static long ReadInt64(byte[] data, int offset) {
            ulong value = ((ulong)data[offset] << 56) + ((ulong)data[offset + 1] << 48) + ((ulong)data[offset + 2] << 40) + ((ulong)data[offset + 3] << 32) + ((ulong)data[offset + 4] << 24) + ((ulong)data[offset + 5] << 16) + ((ulong)data[offset + 6] << 8) + (ulong)data[offset + 7];
            return (long)value;
        }

        /// <summary>
        /// Reads a 16.16 fixed-point number: a signed whole part plus the unsigned fraction divided
        /// by 65536. Example: 00 01 80 00 gives 1 + 0.5 = 1.5; for negative whole parts the
        /// fraction still adds upward.
        /// </summary>
        public static float ReadFixed(byte[] data, int offset) {
            float value = 0;
            value = ReadInt16(data, offset);
            value += (float)ReadUInt16(data, offset + 2) / (1 << 16);
            return value;
        }

        public static byte ReadByte(byte[] data, int offset) {
            byte value = data[offset];
            return value;
        }
    }

    /// <summary>
    /// Shared decode state passed from ReadTableEntry to WriteGlyphTables.
    /// </summary>
    protected sealed class GlyphTableState {
        public List<GlyphRecord> glyphs;
        /// <summary>
        /// The three indexes use -1 to mean that no matching transformed entry has been seen yet.
        /// </summary>
        public int       locaIndex = -1;
        public int       tableOffset = -1;
        public int       glyfIndex = -1;
        /// <summary>
        /// 0 means 2-byte halved offsets and 1 means 4-byte offsets; RebuildLongOffsets can change
        /// it from 0 to 1 while offsets are being written.
        /// </summary>
        public ushort indexFormat;
    }
    /// <summary>
    /// Fields shared by simple and composite glyphs.
    /// </summary>
    protected class GlyphRecord {
        /// <summary>
        /// Holds the signed contour count from the contour stream, negative for composites, and is
        /// written back unchanged as the glyph header's first field.
        /// </summary>
        public short endPointCount;
        public GlyphBounds bounds;
        public ushort instructionCount;
        public byte[] instructions;
        public GlyphRecord(short count) {
            endPointCount = count;
        }
    }
    protected sealed class GlyphBounds {
        short xMin;
        short xMax;
        short yMin;
        short yMax;

        /// <summary>
        /// The parameter order is min-x, min-y, max-x, max-y, which differs from the field
        /// declaration order above.
        /// </summary>
        public GlyphBounds(short minX, short minY, short maxX, short maxY) {
            xMin = minX;
            xMax = maxX;
            yMin = minY;
            yMax = maxY;
        }

        public short GetXMin() {
            return xMin;
        }

        public short GetYMin() {
            return yMin;
        }

        public short GetXMax() {
            return xMax;
        }

        public short GetYMax() {
            return yMax;
        }
    }
    /// <summary>
    /// Reads the same transformed header as TableReader, straight from the array at fixed field
    /// offsets and without range checks.
    /// </summary>
    protected sealed class HeaderReader {
        byte[] data;
        int offset;
        int length;
        float version;
        ushort glyphCount;
        ushort indexFormat;
        uint contourStreamSize;
        uint pointsStreamSize;
        uint flagStreamSize;
        uint glyphStreamSize;
        uint compositeStreamSize;
        uint bboxStreamSize;
        uint instructionStreamSize;
        uint bboxBitmapSize;
        int contourStreamOffset;
        int pointsStreamOffset;
        int flagStreamOffset;
        int glyphStreamOffset;
        int compositeStreamOffset;
        int bboxBitmapOffset;
        int bboxDataOffset;
        int instructionStreamOffset;

        public HeaderReader(byte[] bytes, int start, int size) {
            data = bytes;
            offset = start;
            length = size;
            version = BigEndianReader.ReadFixed(bytes,start);
            glyphCount = BigEndianReader.ReadUInt16(bytes,start + 4);
            indexFormat = BigEndianReader.ReadUInt16(bytes,start + 6);
            contourStreamSize = BigEndianReader.ReadUInt32(bytes,start + 8);
            pointsStreamSize = BigEndianReader.ReadUInt32(bytes,start + 12);
            flagStreamSize = BigEndianReader.ReadUInt32(bytes,start + 16);
            glyphStreamSize = BigEndianReader.ReadUInt32(bytes,start + 20);
            compositeStreamSize = BigEndianReader.ReadUInt32(bytes,start + 24);
            bboxStreamSize = BigEndianReader.ReadUInt32(bytes,start + 28);
            instructionStreamSize = BigEndianReader.ReadUInt32(bytes,start + 32);
            // Relative to start, like TableReader's offsets, since the header is 36 bytes.
            contourStreamOffset = 36;
            pointsStreamOffset = contourStreamOffset + (int)contourStreamSize;
            flagStreamOffset = pointsStreamOffset + (int)pointsStreamSize;
            glyphStreamOffset = flagStreamOffset + (int)flagStreamSize;
            compositeStreamOffset = glyphStreamOffset + (int)glyphStreamSize;
            bboxBitmapOffset = compositeStreamOffset + (int)compositeStreamSize;
            bboxBitmapSize = (uint)(4 * Math.Floor((float)(glyphCount + 31) / 32));
            bboxDataOffset = bboxBitmapOffset + (int)bboxBitmapSize;
            // Here bboxStreamSize is reduced in place to the size of the bounds data alone, so
            // afterwards it no longer means the whole bounds stream.
            bboxStreamSize -= bboxBitmapSize;
            instructionStreamOffset = bboxDataOffset + (int)bboxStreamSize;
        }

        public short ReadGlyphOffset(int index) {
            short value = BigEndianReader.ReadInt16(data,offset + contourStreamOffset + 2 * index);
            return value;
        }

        /// <summary>
        /// Array-based form of the 255 decoding with the same lead-byte rules; the advanced
        /// position is not returned to the caller.
        /// </summary>
        ushort Read255UShort(byte[] bytes, int start) {
            ushort value;
            int position = start;
            byte code = bytes[position];
            position++;
            if (code == 253) {
                value = bytes[position];
                position++;
                value = (ushort)(value << 8);
                value &= 0xff00;
                ushort low = bytes[position];
                position++;
                value |= (ushort)(low & 0xff);
            }
            else if (code == 255) {
                value = bytes[position];
                position++;
                value += 253;
            }
            else if (code == 254) {
                value = bytes[position];
                position++;
                value += 506;
            }
            else {
                value = code;
            }
            return value;
        }
    }
    /// <summary>
    /// A composite glyph: its components in the order they were read, each with its own flags and
    /// raw arguments.
    /// </summary>
    protected sealed class CompositeGlyph : GlyphRecord {
        public List<GlyphComponent> components = new List<GlyphComponent>();
        public CompositeGlyph(short count) : base(count) {
        }
    }
    /// <summary>
    /// Flags and raw argument bytes; the arguments start with the 2-byte glyph index and their
    /// length depends on the flags, as worked out in ReadCompositeGlyph.
    /// </summary>
    protected sealed class GlyphComponent {
        public ushort flags;
        public byte[] arguments;
    }

    /// <summary>
    /// A simple glyph: cumulative contour end indexes and one delta-encoded point per outline
    /// point.
    /// </summary>
    protected sealed class SimpleGlyph : GlyphRecord {
        public ushort[] endPoints;
        public PointDelta[] points;
        public SimpleGlyph(short count) : base(count) {
        }
    }
    /// <summary>
    /// Separate read positions, one per stream, each relative to its stream's start. A single
    /// instance is shared by every glyph in a block, so each glyph continues where the previous one
    /// stopped.
    /// </summary>
    protected sealed class ReadCursor {
        public int flagCursor;
        public int byteCursor;
        public int coordCursor;
        public int componentCursor;
        public int boundsCursor;
        public int instructionCursor;
    }
}
