/*
 * Serializes the CFF font held in the inherited font field to the inherited stream. WriteFontData
 * writes the header, a name index, a one-entry top dict index, the stringIndex and globalSubrs
 * buffers, then the data chunks collected in a StreamWriterState buffer, and for fonts with
 * subfonts a font dict index and select data. The top dict is built before final positions are
 * known, so WriteDirectory seeks back and overwrites values at positions recorded in the state.
 * WriteFontTablesData follows the same path without that patching and pads up to the parsed end
 * position. ReadFontData instead copies the source font's bytes to the stream.
 */
using System.IO;
using System.Text;
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;

internal class CffFontHandler : FontHandler
{
    public override void Initialize()
    {
        // The font is written to the stream first, and SetSingleFontDefinition is only called
        // after that.
        WriteFontData();
        (font as CffFont).SetSingleFontDefinition();
    }

    private void WriteFontData()
    {
        CffFont cffFont = font as CffFont;
        // Gathers every part from the font's data and face and passes forceEmbedded as false, so
        // the stored name index is reused unless it is empty.
        WriteFontData(cffFont, cffFont.GetFontFace(), cffFont.GetFontData().GetHeaderData().GetHeader(),
            cffFont.GetFontFace().GetFontName(), false, cffFont.GetFontData().GetStringIndex(),
            cffFont.GetFontData().GetGlobalSubrs(), cffFont.GetFontFace().GetPrivateDict(),
            cffFont.GetFontFace().GetStringIndex(), cffFont.GetFontFace().GetGlyphCache());
    }

    /// <summary>
    /// Writes the whole CFF font to the output stream and patches the offsets of the top-level dictionary.
    /// </summary>
    protected void WriteFontData(
        CffFont cffFont, CffFontFace fontFace, RgbaPixel header, string fontName, bool forceEmbedded,
        SegmentBuffer stringIndex, SegmentBuffer globalSubrs, ByteMappingTables privateDict,
        WordTable stringTable, SegmentBuffer glyphCache)
    {
        // Output is assembled in memory because WriteDirectory must seek back into bytes already
        // written; the finished result is copied to the stream at the end.
        MemoryStream streamRes = new MemoryStream();
        using (BinaryStreamWriter binaryWriter = new BinaryStreamWriter(streamRes, false))
        {
            WriteHeader(header, binaryWriter);
            WriteFontName(cffFont, header, fontName, forceEmbedded, binaryWriter);
            // The header's alpha byte serves as the offset size for every index built here and for
            // WriteDirectory's position arithmetic.
            byte offSize = header.GetAlpha();
            MemoryStream segmentsData = new MemoryStream();
            // These two buffers are serialized now into a separate stream but only appended after
            // the top dict index below.
            WriteSegment(stringIndex, globalSubrs, segmentsData);

            // state.Buffer collects all data chunks in write order; each recorded length lets
            // WriteDirectory turn dataPosition into the absolute start of each chunk.
            StreamWriterState state = new StreamWriterState();
            state.Source = fontFace;
            using (BinaryStreamWriter dataWriter = new BinaryStreamWriter(state.Buffer))
            {
                // StartOffset, EndOffset and HeaderSize receive the byte lengths of the first
                // three chunks, not positions.
                state.StartOffset = WriteChunk(new GlyphMapWriter(privateDict, dataWriter), dataWriter);
                state.EndOffset = WriteChunk(new HorizontalMetricsWriter(glyphCache, stringTable, dataWriter), dataWriter);
                state.HeaderSize = WriteOffsets(glyphCache, dataWriter);
                CharStringEmitter emitter = new CharStringEmitter(fontFace, dataWriter);
                WriteChunk(emitter, dataWriter);
                // Only the first elapsed length of the main emitter is recorded here; with subfonts
                // its second length is added below. The per-subfont emitters record both lengths.
                state.TableOffset = emitter.GetElapsedFirst();
                // Subfont data, and the per-subfont lengths in state.Chunks, are only produced
                // when the face has subfonts.
                if (fontFace.GetSubFonts() != null)
                {
                    state.TableOffset += emitter.GetElapsedSecond();
                    // Chunks must be allocated before the loop indexes it by subfont position.
                    state.InitializeChunks();
                    for (int index = 0; index < fontFace.GetSubFonts().Length; index++)
                    {
                        CharStringEmitter subEmitter = new CharStringEmitter(fontFace.GetSubFonts()[index], dataWriter);
                        WriteChunk(subEmitter, dataWriter);
                        state.Chunks[index].FirstLength = subEmitter.GetElapsedFirst();
                        state.Chunks[index].SecondLength = subEmitter.GetElapsedSecond();
                    }
                }
            }

            MemoryStream topDictData = new MemoryStream();
            using (BinaryStreamWriter topDictWriter = new BinaryStreamWriter(topDictData))
            {
                // The top dict is built from the state gathered above and then wrapped into a
                // one-entry index by WriteEncoded.
                new GlyphFactory().Create(topDictWriter, state, WriteOptions.Full).Emit();
            }

            // Remembered so WriteDirectory can locate the top dict data inside its index.
            long topDictPosition = binaryWriter.GetPosition();
            WriteEncoded(topDictData.ToArray(), binaryWriter, offSize);
            // MemoryStream.ToArray still returns the contents after Close.
            segmentsData.Close();
            binaryWriter.WriteBytes(segmentsData.ToArray());
            // dataPosition is the absolute offset of state.Buffer's first byte and the base of
            // every offset WriteDirectory writes.
            int dataPosition = (int) binaryWriter.GetPosition();
            binaryWriter.WriteBytes(state.Buffer.ToArray());
            int fdArrayPosition = 0;
            int fdSelectPosition = 0;
            if (fontFace.GetSubFonts() != null)
            {
                fdArrayPosition = (int) binaryWriter.GetPosition();
                // BuildCharStrings also fills state.ChunkSizes, which WriteDirectory needs to step
                // between font dicts, so it must run before the patch step.
                binaryWriter.WriteBytes(BuildCharStrings(state, offSize, WriteOptions.Full).ToArray());
                fdSelectPosition = (int) binaryWriter.GetPosition();
                // Select data derived from the charset table is written straight into the output
                // right after the font dict index.
                WriteChunk(new GlyphIdWriter(fontFace.GetCharsetTable(), binaryWriter), binaryWriter);
            }

            // Seeks back into the written output and overwrites offsets, so it must run last, once
            // every position is known.
            WriteDirectory(topDictPosition, dataPosition, fdArrayPosition, fdSelectPosition, state, binaryWriter, offSize);
        }

        ComparisonHelpers.CopyStreamTo(streamRes, stream);
        streamRes.Close();
    }

    private void WriteFontTablesData()
    {
        CffFont cffFont = font as CffFont;
        WriteFontTablesData(cffFont, cffFont.GetFontFace(), cffFont.GetFontData().GetHeaderData().GetHeader(),
            cffFont.GetFontFace().GetFontName(), false, cffFont.GetFontData().GetStringIndex(),
            cffFont.GetFontData().GetGlobalSubrs(), cffFont.GetFontFace().GetPrivateDict(),
            cffFont.GetFontFace().GetStringIndex(), cffFont.GetFontFace().GetGlyphCache(),
            cffFont.GetFontFace().GetParseState(), cffFont.GetFontFace().GetRenderingOptions());
    }

    protected void WriteFontTablesData(
        CffFont cffFont, CffFontFace fontFace, RgbaPixel header, string fontName, bool forceEmbedded,
        SegmentBuffer stringIndex, SegmentBuffer globalSubrs, ByteMappingTables privateDict,
        WordTable stringTable, SegmentBuffer glyphCache, FontParseState parseState,
        RenderingOptions renderingOptions)
    {
        // Writes straight to the stream with no later patching, so the values the top dict needs
        // are set on the state before it is emitted.
        using (BinaryStreamWriter binaryWriter = new BinaryStreamWriter(stream, false))
        {
            WriteHeader(header, binaryWriter);
            WriteFontName(cffFont, header, fontName, forceEmbedded, binaryWriter);
            MemoryStream segmentsData = new MemoryStream();
            // segmentsLength is the combined size of both serialized buffers and is stored as
            // state.HmtxOffset below.
            long segmentsLength = WriteSegment(stringIndex, globalSubrs, segmentsData);

            StreamWriterState state = new StreamWriterState();
            using (BinaryStreamWriter dataWriter = new BinaryStreamWriter(state.Buffer))
            {
                state.StartOffset = WriteChunk(new GlyphMapWriter(privateDict, dataWriter), dataWriter);
                state.EndOffset = WriteChunk(new HorizontalMetricsWriter(glyphCache, stringTable, dataWriter), dataWriter);
                state.HeaderSize = WriteOffsets(glyphCache, dataWriter);
                CharStringEmitter emitter = new CharStringEmitter(fontFace, dataWriter);
                WriteChunk(emitter, dataWriter);
                // Unlike WriteFontData, subfonts are not written here and only the emitter's first
                // elapsed length is kept.
                state.TableOffset = emitter.GetElapsedFirst();
            }

            state.HmtxOffset = segmentsLength;
            int topDictCount = cffFont.GetFontData().GetTopDictIndex().GetSegmentCount();
            byte offSize = header.GetAlpha();
            // Size of the top dict index before its data: a 3-byte prefix plus one offset per
            // entry and one more; with 1 entry and offSize 4 that is 3 + 2 * 4 = 11 bytes.
            int topDictHeaderSize = 3 + (topDictCount + 1) * offSize;
            // CmapOffset is the stream position where the top dict data will begin, computed
            // before the index is written.
            state.CmapOffset = binaryWriter.GetPosition() + topDictHeaderSize;

            MemoryStream topDictData = new MemoryStream();
            using (BinaryStreamWriter topDictWriter = new BinaryStreamWriter(topDictData))
            {
                new GlyphFactory().Create(topDictWriter, state, WriteOptions.TablesOnly).Emit();
            }

            WriteEncoded(topDictData.ToArray(), binaryWriter, offSize);
            segmentsData.Close();
            binaryWriter.WriteBytes(segmentsData.ToArray());
            // Zero-fills until the parse state's end position so the buffer starts there; when the
            // stream is already at or past it, nothing is padded.
            for (long position = binaryWriter.GetPosition(); position < parseState.EndPosition(); position++)
            {
                binaryWriter.WriteOctet(0);
            }

            binaryWriter.WriteBytes(state.Buffer.ToArray());
        }
    }

    /// <summary>
    /// The alpha byte, written last, is the one other methods use as offset size.
    /// </summary>
    protected void WriteHeader(RgbaPixel header, BinaryStreamWriter writer)
    {
        writer.WriteOctet(header.GetRed());
        writer.WriteOctet(header.GetGreen());
        writer.WriteOctet(header.GetBlue());
        writer.WriteOctet(header.GetAlpha());
    }

    protected void WriteFontName(CffFont cffFont, RgbaPixel header, string fontName, bool forceEmbedded,
        BinaryStreamWriter writer)
    {
        SegmentBuffer nameIndex;
        // A fresh single-entry name index is built when embedding is forced or the font has no
        // stored names; otherwise the stored index is written as is.
        if (forceEmbedded || cffFont.GetFontData().GetNameIndex().GetSegmentCount() == 0)
        {
            CffIndexBuilder builder = new CffIndexBuilder(cffFont, header.GetAlpha());
            // Encoding.ASCII turns characters outside ASCII into '?'.
            builder.AppendBytes(Encoding.ASCII.GetBytes(fontName));
            nameIndex = builder.BuildIndex();
        }
        else
        {
            nameIndex = cffFont.GetFontData().GetNameIndex();
        }

        BlockSerializer serializer = new BlockSerializer(writer);
        serializer.Write(nameIndex);
    }

    protected long WriteSegment(SegmentBuffer first, SegmentBuffer second, MemoryStream output)
    {
        using (BinaryStreamWriter writer = new BinaryStreamWriter(output))
        {
            BlockSerializer serializer = new BlockSerializer(writer);
            serializer.Write(first);
            serializer.Write(second);
            // Returns the whole output length, which equals the bytes of both buffers when output
            // starts empty, as it does at both call sites.
            return output.Length;
        }
    }

    protected long WriteChunk(FontObject chunk, BinaryStreamWriter writer)
    {
        // The length is the writer's position change, so the chunk must emit through this same
        // writer; a chunk writing elsewhere yields 0.
        long start = writer.GetPosition();
        chunk.Emit();
        return writer.GetPosition() - start;
    }

    protected long WriteOffsets(SegmentBuffer buffer, BinaryStreamWriter writer)
    {
        long start = writer.GetPosition();
        BlockSerializer serializer = new BlockSerializer(writer);
        serializer.Write(buffer);
        return writer.GetPosition() - start;
    }

    protected void WriteEncoded(byte[] data, BinaryStreamWriter writer, byte offSize)
    {
        // Wraps the data as a one-entry index using the given offset size.
        CffIndexBuilder builder = new CffIndexBuilder(font as CffFont, offSize);
        builder.AppendBytes(data);
        BlockSerializer serializer = new BlockSerializer(writer);
        serializer.Write(builder.BuildIndex());
    }

    protected MemoryStream BuildCharStrings(StreamWriterState state, byte offSize, WriteOptions options)
    {
        // One segment per subfont, in subfont order, so segment i is the font dict for subfont i.
        SegmentBuffer fontDictIndex = new SegmentBuffer(offSize, state.Source);
        for (int index = 0; index < state.Source.GetSubFonts().Length; index++)
        {
            MemoryStream fontDictData = new MemoryStream();
            using (BinaryStreamWriter fontDictWriter = new BinaryStreamWriter(fontDictData))
            {
                new GlyphFactory().Create(fontDictWriter, state, state.Source.GetSubFonts()[index], index, options).Emit();
            }

            byte[] bytes = fontDictData.ToArray();
            // Saved so WriteDirectory can find where each dict starts within the index data.
            state.ChunkSizes[index] = bytes.Length;
            fontDictIndex.AppendSegment(bytes);
        }

        MemoryStream result = new MemoryStream();
        using (BinaryStreamWriter resultWriter = new BinaryStreamWriter(result))
        {
            WriteOffsets(fontDictIndex, resultWriter);
        }

        return result;
    }

    protected void WriteDirectory(long topDictPosition, int dataPosition, int fdArrayPosition, int fdSelectPosition,
        StreamWriterState state, BinaryStreamWriter writer, int offSize)
    {
        // Start of the top dict data inside its one-entry index: 2 count bytes, 1 offset-size byte
        // and two offsets; with offSize 4 it is topDictPosition + 11.
        long topDictStart = topDictPosition + 2L + 1L + 2 * offSize;
        int offset = dataPosition;
        // A TableLength of -1 skips writing the first chunk's position; offset still advances past
        // that chunk below.
        if (state.TableLength != -1L)
        {
            // TableLength, GlyphCount, LocaOffset, GlyfOffset, NameOffset and PostOffset are used
            // as byte positions relative to topDictStart.
            writer.SeekTo(topDictStart + state.TableLength);
            writer.WriteBytes(CffFontUtil.EncodeInt32(offset));
        }

        // Walks the buffer layout: with dataPosition 1000 and chunk lengths 20, 30 and 40, the
        // values written are 1000, 1020, 1050 and 1090.
        offset += (int) state.StartOffset;
        writer.SeekTo(topDictStart + state.GlyphCount);
        // Overwrites exactly the bytes EncodeInt32 returns at that position; nothing after them is
        // moved.
        writer.WriteBytes(CffFontUtil.EncodeInt32(offset));
        offset += (int) state.EndOffset;
        writer.SeekTo(topDictStart + state.LocaOffset);
        writer.WriteBytes(CffFontUtil.EncodeInt32(offset));
        offset += (int) state.HeaderSize;
        writer.SeekTo(topDictStart + state.GlyfOffset);
        writer.WriteBytes(CffFontUtil.EncodeInt32(offset));
        if (state.Source.GetSubFonts() != null)
        {
            // Start of the first font dict's data in the font dict index; with 3 subfonts and
            // offSize 2 that is fdArrayPosition + 3 + 4 * 2 = fdArrayPosition + 11.
            long fontDictStart = fdArrayPosition + 2 + 1 + (state.Source.GetSubFonts().Length + 1) * offSize;
            // TableOffset skips the main emitter's output, leaving offset at the first subfont
            // emitter's data.
            offset += (int) state.TableOffset;
            long entryStart = fontDictStart;
            for (int index = 0; index < state.Source.GetSubFonts().Length; index++)
            {
                writer.SeekTo(entryStart + state.Chunks[index].EntryOffset);
                writer.WriteBytes(CffFontUtil.EncodeInt32(offset));
                // Each subfont's data spans both its recorded lengths, and entryStart moves by the
                // dict size saved in BuildCharStrings.
                offset += (int) (state.Chunks[index].FirstLength + state.Chunks[index].SecondLength);
                entryStart += state.ChunkSizes[index];
            }

            writer.SeekTo(topDictStart + state.NameOffset);
            // The top dict receives the absolute positions of the font dict index and the select
            // data.
            writer.WriteBytes(CffFontUtil.EncodeInt32(fdArrayPosition));
            writer.SeekTo(topDictStart + state.PostOffset);
            writer.WriteBytes(CffFontUtil.EncodeInt32(fdSelectPosition));
        }
    }

    protected void ReadFontData()
    {
        EmbeddedFont embeddedFont = font as EmbeddedFont;
        // Embedded fonts get extra processing first; both branches end by writing the source
        // font's bytes to the stream.
        if (embeddedFont != null)
        {
            using (BinaryStreamWriter binaryWriter = new BinaryStreamWriter(stream, false))
            {
                CffFont cffFont = (CffFont) embeddedFont.FontHandle();
                // NotDefId is added only when absent, so it is never added twice.
                if (!embeddedFont.GlyphIds().Contains(GlyphStringId.NotDefId))
                {
                    embeddedFont.GlyphIds().Add(GlyphStringId.NotDefId);
                }

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (OffsetStreamReader reader =
                        new OffsetStreamReader(font.FontDefinition.FileDefinitions[0].StreamSource, 0L))
                    {
                        GlyphCollector collector = new GlyphCollector();
                        // The header's blue byte gives how many bytes to read from the start of
                        // the source.
                        byte[] bytes = reader.ReadBytes(cffFont.GetFontData().GetHeaderData().GetHeader().GetBlue());
                        memoryStream.Write(bytes, 0, bytes.Length);
                        // End minus start plus one counts both boundary positions, so start 4 and
                        // end 20 reads 17 bytes.
                        bytes = reader.ReadBytes((int) (cffFont.GetFontData().GetNameIndex().GetEndPosition() -
                                                        cffFont.GetFontData().GetNameIndex().GetStartPosition() + 1L));
                        memoryStream.Write(bytes, 0, bytes.Length);
                        RecordWriter recordWriter = new RecordWriter(reader);
                        SegmentBuffer segments = new SegmentBuffer(font as CffFont);
                        recordWriter.WriteTo(segments);
                        CffSerializer serializer = new CffSerializer(font as CffFont);
                        serializer.Serialize(collector, segments);
                    }
                }

                byte[] fontBytes;
                // Disposing the BinaryReader also closes the font stream it wraps.
                using (BinaryReader binaryReader =
                    new BinaryReader(font.FontDefinition.FileDefinitions[0].StreamSource.GetFontStream()))
                {
                    fontBytes = binaryReader.ReadBytes((int) binaryReader.BaseStream.Length);
                }

                binaryWriter.WriteBytes(fontBytes);
            }
        }
        else
        {
            using (BinaryStreamWriter binaryWriter = new BinaryStreamWriter(stream, false))
            {
                // Non-embedded fonts are copied byte for byte; disposing the BinaryReader closes
                // fontStream too.
                Stream fontStream = font.FontDefinition.FileDefinitions[0].StreamSource.GetFontStream();
                byte[] fontBytes;
                using (BinaryReader binaryReader = new BinaryReader(fontStream))
                {
                    fontBytes = binaryReader.ReadBytes((int) fontStream.Length);
                }

                binaryWriter.WriteBytes(fontBytes);
            }
        }
    }
}
