/*
 * Turns a font source into an OpenTypeFont. Read stores the source and calls Prepare, which
 * inspects it to choose a FontState and build Result and the Encoder node. For compressed or
 * wrapped input, Prepare also swaps Source for an in-memory TrueType copy. Read then dispatches on
 * that state to table parsing, glyph rebuilding from a catalog, bitmap tracing, an ArchiveExporter
 * or a platform converter. Source, Result, Encoder, State, Options and the inherited
 * ProcessedLength are shared by these steps, so Prepare must run before any reader. End-of-stream
 * errors are swallowed in Lenient mode, leaving Result partly filled.
 */
using System;
using System.IO;

internal partial class FontConverter2 : BaseHandler
{
    /// <summary>
    /// Prepare may replace this with a TrueType FontFile2 over decompressed or unwrapped bytes, so
    /// later steps read that copy rather than the caller's object.
    /// </summary>
    protected FontFile2 Source;
    /// <summary>
    /// Built by Prepare; the two catalog paths later replace it with a font reparsed from the bytes
    /// they serialize.
    /// </summary>
    protected OpenTypeFont Result;
    /// <summary>
    /// Supplies the stream node that ReadTables and ConvertGenerated read from, and is passed along
    /// with each directory entry added to Result.
    /// </summary>
    protected FallbackChainNode Encoder;
    /// <summary>
    /// Chosen by Prepare; Read's switch uses it to pick the reading path.
    /// </summary>
    protected FontState State;
    /// <summary>
    /// Created once per instance. ReadTables stores the parsed header in it and loads each known
    /// table into its slots, and Prepare hands it to OpenTypeFont and FallbackChainNode.
    /// </summary>
    protected ComponentRegistry3 Options = ComponentRegistry3.Create();

    public FontConverter2()
    {
    }

    /// <summary>
    /// Returns Result, which after a swallowed end-of-stream error in Lenient mode holds whatever
    /// was read before the failure. InvalidOperationFailure passes through unchanged, and any
    /// exception of another type is wrapped in FontReadException with the original as inner
    /// exception.
    /// </summary>
    public override PdfElement Read(FontFile2 source)
    {
        try
        {
            Source = source;
            Prepare();

            switch (State)
            {
                // Decompressed shares the plain path because Prepare already replaced Source with
                // the decompressed TrueType bytes.
                case FontState.Default:
                case FontState.Decompressed:
                    ReadTables();
                    break;
                case FontState.Embedded:
                    ReadTables();
                    ReadEmbeddedGlyphs();
                    break;
                case FontState.Bitmap:
                    TraceBitmapGlyphs();
                    break;
                case FontState.Requested:
                    // Passes the caller's source parameter rather than the Source field.
                    new ArchiveExporter(source, Result, Encoder).ReadTables();
                    break;
                case FontState.Generated:
                    ConvertGenerated();
                    break;
            }
        }
        catch (EndOfStreamException e)
        {
            // Lenient mode tolerates truncated input and falls through to return Result as it
            // stands.
            if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
            {
                throw new FontReadException(StringDecoder2.GetString(1580579693), e);
            }
        }
        catch (InvalidOperationFailure)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new FontReadException(StringDecoder2.GetString(1580579693), e);
        }

        return Result;
    }

    /// <summary>
    /// Fails on a null Source, then resets ProcessedLength and State so a reused instance starts
    /// clean. It then picks the state and builds Result and Encoder. Catalog sources return early,
    /// and table sources go through format detection.
    /// </summary>
    protected virtual void Prepare()
    {
        if (Source == null)
        {
            throw new GlyphMergeException(StringDecoder2.GetString(1580469732));
        }

        ProcessedLength = 0L;
        State = FontState.Default;

        if (Source is FontCatalog4 catalog)
        {
            // A catalog whose current entry is embedded gets the Options-backed font and a
            // ResourceCollection encoder; any other catalog entry is treated as bitmap data and
            // gets an empty OpenTypeFont.
            if (catalog.GetCurrentEntry() is FontCatalog4.EmbeddedFontEntry)
            {
                Result = new OpenTypeFont(Source, Options);
                Encoder = new ResourceCollection(catalog, Result, Options);
                State = FontState.Embedded;
                return;
            }

            Result = new OpenTypeFont();
            State = FontState.Bitmap;
            return;
        }

        string format = null;
        ResourceKey5 found = null;
        ResourceKey5 selected = null;
        bool unsupported = false;
        ResourceKey5[] tables = Source.GetTables();

        // A lone table without a category takes its format from its file extension, lowercased and
        // without the dot, so a path ending in Font.TTF gives ttf; a non-file source leaves format
        // null here.
        if (tables.Length == 1 && tables[0].GetCategory() == null)
        {
            var file = tables[0].GetSource() as FileStreamSource;
            if (file != null)
            {
                format = Path.GetExtension(file.GetPath()).ToLower().TrimStart('.');
            }

            found = tables[0];
        }
        else
        {
            // Scanning from the last table down and overwriting on each match leaves the
            // lowest-index recognised table: with matches at indexes 1 and 3, index 3 is seen
            // first and index 1 wins.
            for (int i = tables.Length - 1; i >= 0; i--)
            {
                string category = tables[i].GetCategory();
                if (category == ResourceStrings.GetString1() ||
                    category == ResourceStrings.GetString3() ||
                    category == ResourceStrings.GetString2() ||
                    category == ResourceStrings.GetString4() ||
                    category == ResourceStrings.GetString5() ||
                    category == ResourceStrings.GetString6() ||
                    category == ResourceStrings.GetString7() ||
                    category == ResourceStrings.GetString8())
                {
                    format = category;
                    found = tables[i];
                }
            }
        }

        if (string.IsNullOrEmpty(format))
        {
            // The same fixed string is also used below as the name of the in-memory TrueType
            // copies.
            format = StringDecoder2.GetString(1580698067);
        }

        if (found != null)
        {
            // These three formats are read in place from the found table.
            if (format == ResourceStrings.GetString1() || format == ResourceStrings.GetString3() || format == ResourceStrings.GetString2())
            {
                selected = found;
            }
            else if (format == ResourceStrings.GetString4() || format == ResourceStrings.GetString5())
            {
                // The payload is expanded into memory and wrapped as a new TrueType Source whose
                // first table becomes the selection. ProcessedLength records the compressed
                // input's length, and ReadTables keeps it because it only fills ProcessedLength
                // while it is 0.
                State = FontState.Decompressed;
                using (Stream input = found.GetSource().OpenStream())
                {
                    using (var output = new MemoryStream())
                    {
                        var payload = new PayloadFile(input);
                        payload.Save(output);
                        // MemoryStream.ToArray still returns the written bytes after Close.
                        output.Close();
                        Source = new FontFile2(FontFormat.TrueType, StringDecoder2.GetString(1580698067), new ByteArrayStream2(output.ToArray()));
                        selected = Source.GetTables()[0];
                    }

                    ProcessedLength = input.Length;
                }
            }
            else if (format == ResourceStrings.GetString6() || format == ResourceStrings.GetString7())
            {
                // Works like the branch above, but State stays Default and the consumed length
                // comes from the wrapping reader.
                using (var output = new MemoryStream())
                {
                    FontTableReader2 reader = ContentReader3.CreateWrapper(found.GetSource(), output);
                    reader.Process();
                    output.Close();
                    Source = new FontFile2(FontFormat.TrueType, StringDecoder2.GetString(1580698067), new ByteArrayStream2(output.ToArray()));
                    selected = Source.GetTables()[0];
                    ProcessedLength = reader.GetStreamLength();
                }
            }
            else if (format == ResourceStrings.GetString8())
            {
                // Generated input returns early with an encoder built over Result's own tables
                // instead of Options, skipping the request check and the final construction.
                State = FontState.Generated;
                selected = found;
                Result = new OpenTypeFont();
                Encoder = new FallbackChainNode(selected, Result, Result.GetTables());
                return;
            }
            else
            {
                // A found table of an unrecognised format, such as the lone-file case with an
                // unknown extension, ends in error 3016 naming that format.
                unsupported = true;
            }
        }

        // No selection means either an unsupported format (3016) or no usable table at all (3015).
        if (selected == null)
        {
            if (unsupported)
            {
                throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorInfo5.CreateFrom(ErrorCodes.Error3016, new object[] { format }));
            }

            throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorCodes.Error3015);
        }

        // Requested still gets Result and Encoder built below, though Read then hands the reading
        // to ArchiveExporter.
        if (Source is FontRequest)
        {
            State = FontState.Requested;
        }

        Result = new OpenTypeFont(Source, Options);
        Encoder = new FallbackChainNode(selected, Result, Options);
    }

    /// <summary>
    /// Rebuilds a catalog's embedded font. Result is first given the catalog's names and a glyph
    /// table writer, then wrapped as a separate TrueType target that receives one glyph per keyed
    /// entry. The target is serialized and reparsed, so Result ends as a fresh font read back from
    /// those bytes. Non-catalog sources leave Result untouched.
    /// </summary>
    private void ReadEmbeddedGlyphs()
    {
        var catalog = Source as FontCatalog4;
        if (catalog == null)
        {
            return;
        }

        Result.SetAuthor(catalog.GetCurrentEntry().GetFamilyName());
        // The handler takes the catalog's family name, while author and subject take the current
        // entry's.
        Result.SetHandler(new LocaleTable2(catalog.GetFamilyName()));
        Result.SetSubject(catalog.GetCurrentEntry().GetFamilyName());
        Result.GetTables().SetNavigator(new GlyphTableWriter(Encoder, 0u, 0u, 0u));

        var target = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, Result, new ToggleState4(false));
        target.SetAuthor(catalog.GetCurrentEntry().GetFamilyName());
        target.SetHandler(new LocaleTable2(catalog.GetCurrentEntry().GetFamilyName()));

        foreach (int key in catalog.GetKeyedEntries().Keys)
        {
            var entry = (FontCatalog4.IndexedFontEntry)catalog.GetKeyedEntries()[key];
            ShapeContainer glyph = Result.GetGlyph((uint)key);
            // Collections are duplicated so target does not share the glyph instance held by
            // Result.
            if (glyph is ItemCollection20 collection)
            {
                glyph = collection.Duplicate();
            }

            // When Result has no clipboard table, the glyph's X offset comes from the entry's
            // flags.
            if (Result.GetTables().GetClipboard() == null)
            {
                glyph.SetOffsetX(entry.GetFlags());
            }

            ushort glyphIndex = target.AddGlyphRecord(glyph);
            // The entry id is cast to ushort, so ids above 65535 wrap.
            target.Encoding().Map(glyphIndex, (ushort)entry.GetId());
        }

        byte[] data;
        using (var output = new MemoryStream())
        {
            ContentReader3 writer = ContentReader3.CreateFor(target, output, PdfElement.SaveFlags.None);
            writer.Process();
            output.Close();
            data = output.ToArray();
        }

        Result = (OpenTypeFont)PdfElement.FromIdWithOptions(FontFormat.TrueType, new ByteArrayStream2(data));
    }

    /// <summary>
    /// Builds outlines for a bitmap catalog. Each entry in the id map is traced into a new
    /// ShapeContainer at a common scale, shifted by a quarter of its descender, added to Result and
    /// mapped to its id. Result is then serialized and reparsed, as on the embedded path.
    /// </summary>
    private void TraceBitmapGlyphs()
    {
        var catalog = Source as FontCatalog4;
        if (catalog == null)
        {
            return;
        }

        Result.SetAuthor(catalog.GetCurrentEntry().GetFamilyName());
        Result.SetHandler(new LocaleTable2(catalog.GetFamilyName()));
        Result.SetSubject(catalog.GetCurrentEntry().GetFamilyName());
        Result.SetTitle(StringDecoder2.GetString(1580580566));

        var header = (FontCatalog4.FontHeaderEntry)catalog.GetCurrentEntry();
        int glyphCount = header.GetGlyphCount();
        // Font units per point of the total em size: unitsPerEm 1000 with 2 glyphs of em size 36
        // gives 2 × 36 / 72 = 1, so scale is 1000. A glyph count of 0 makes the denominator 0.
        double scale = Result.FontSet().GetUnitsPerEm() / (glyphCount * catalog.GetCurrentEntry().GetEmSize() / 72d);

        foreach (int key in catalog.GetEntriesById().Keys)
        {
            var metrics = (FontCatalog4.FontMetricsEntry)catalog.GetEntriesById()[key];
            var glyph = new ShapeContainer();
            var tracer = new OutlineTracer(glyph, scale);
            tracer.TraceBitmap(metrics);
            // A descender of -8 with scale 10 gives an offset of -8 / 4 × 10 = -20.
            glyph.SetOffsetX(metrics.GetDescender() / 4d * scale);
            ushort glyphIndex = Result.AddGlyphRecord(glyph);
            Result.Encoding().Map(glyphIndex, (ushort)metrics.GetId());
        }

        byte[] data;
        using (var output = new MemoryStream())
        {
            ContentReader3 writer = ContentReader3.CreateFor(Result, output, PdfElement.SaveFlags.None);
            writer.Process();
            output.Close();
            data = output.ToArray();
        }

        Result = (OpenTypeFont)PdfElement.FromIdWithOptions(FontFormat.TrueType, new ByteArrayStream2(data));
    }

    private void ConvertGenerated()
    {
        // The platform converter writes the generated input straight into Result, and its reported
        // length becomes ProcessedLength.
        IStreamOperation operation = Platform2.GetInstance().GetConverterFactory().CreateOperation(Encoder.CreateNode(), Result);
        operation.Apply();
        ProcessedLength = operation.Length();
    }

    /// <summary>
    /// Parses the sfnt header and table directory from the Encoder's stream and registers every
    /// directory entry with Result. It then loads the known tables into Options. Two tables are
    /// required and fail the read if absent or too long; the rest are optional.
    /// </summary>
    protected virtual void ReadTables()
    {
        using (var reader = new BigEndianReader(Encoder.CreateNode()))
        {
            // Starts at the node's cached length and remembers that offset, so the bytes consumed
            // can be measured later.
            reader.Seek(Encoder.CreateNode().GetCachedLength());
            long start = reader.GetPosition();

            Options.SetLayout(reader.ReadTableHeader());
            // A header with this sfnt version marks Result with the Cff kind.
            if (Options.GetLayout().GetSfntVersion() == 1330926671u)
            {
                Result.SetKerning(FontFormat2.Cff);
            }

            // Each directory record is 16 bytes: a four-letter tag followed by checksum, offset
            // and length as big-endian 32-bit values.
            for (int i = 0; i < Options.GetLayout().GetTableCount(); i++)
            {
                string tag = reader.ReadAscii(4);
                uint checksum = reader.ReadUInt32();
                uint offset = reader.ReadUInt32();
                uint length = reader.ReadUInt32();
                Result.AddTableByTag(tag, Encoder, checksum, offset, length);
            }

            CopyRequiredTable(CheckpointRecord.Kind(), Options.GetTimer(), reader);
            CopyTable(ResourceTable3.GetTableName(), Options.GetPanel(), reader, false);
            CopyRequiredTable(LayoutRecord.GetDisplayName(), Options.GetJournal(), reader);
            CopyTable(LocaTable.GetTableTag(), Options.GetNavigator(), reader, false);
            CopyTable(LookupTable4.GetTableName(), Options.GetMenu(), reader, false);
            CopyTable(MetricsTable.DisplayName(), Options.GetCursor(), reader, false);
            CopyTable(PairTable.GetFormatName(), Options.GetClipboard(), reader, false);
            CopyTable(StringTable6.GetTypeLabel(), Options.GetLoader(), reader, false);
            CopyTable(GlyphTableWriter.TableName(), Options.GetNavigatorCopy(), reader, false);
            CopyTable(KernPairTable.GetTableName(), Options.GetNetwork(), reader, false);
            CopyTable(StreamedXmpPacket.GetPacketName(), Options.GetArchive(), reader, false);
            CopyTable(ShortTableResource.GetTagName(), Options.GetOverlay(), reader, false);
            CopyTable(PackedBlob.GetName(), Options.GetWallet(), reader, false);
            CopyTable(BinaryPayload2.GetTypeName(), Options.GetToolbar(), reader, false);
            CopyTable(EncryptionContext.GetKindName(), Options.GetTheme(), reader, false);
            CopyTable(StrokeStyle3.GetTypeName(), Options.GetRenderer(), reader, false);
            CopyTable(ContentBinding.GetName(), Options.GetTransport(), reader, false);
            CopyTable(RowTable.GetTag(), Options.GetChannel(), reader, false);

            // Only set when Prepare left it at 0. Because CopyTable restores the position after
            // each load, this counts the header plus 16 bytes per directory entry.
            if (ProcessedLength == 0L)
            {
                ProcessedLength = reader.GetPosition() - start;
            }

            // When a naming table was loaded, the full, PostScript, family and subfamily names are
            // copied onto Result.
            if (Result.GetTables().GetPanel() != null)
            {
                Result.StoreFullName(Result.GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.FullName), false);
                Result.SetHandler(Result.GetTables().GetPanel().GetRecords(ResourceTable3.ResourceId.FullName));
                Result.SetRenderer(Result.GetTables().GetPanel().GetRecords(ResourceTable3.ResourceId.PostScriptName));
                Result.StoreFamilyName(Result.GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.FamilyName), false);
                Result.StoreStyleName(Result.GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.SubfamilyName), false);
            }
        }
    }

    protected void CopyRequiredTable(string name, DataBlock7 table, BigEndianReader reader)
    {
        CopyTable(name, table, reader, true);
    }

    /// <summary>
    /// Loads a table only when it exists and its length is less than the whole stream's, then
    /// restores the reader position so every load starts from the same place. An end of stream
    /// during the load is dropped silently in Lenient mode, even for required tables; in other
    /// modes it raises FontReadException. Any other failure becomes error 3009 naming the table. A
    /// skipped required table raises 3010 when absent and 3011 when too long.
    /// </summary>
    protected static void CopyTable(string name, DataBlock7 table, BigEndianReader reader, bool required)
    {
        if (table != null && table.GetLength() < reader.GetLength())
        {
            try
            {
                long position = reader.GetPosition();
                table.Load(reader);
                reader.Seek(position);
                return;
            }
            catch (EndOfStreamException e)
            {
                if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient)
                {
                    throw new FontReadException(StringDecoder2.GetString(1580579693), e);
                }

                return;
            }
            catch (Exception e)
            {
                throw ExceptionHelper2.CreateException(typeof(BindingException), ErrorInfo5.CreateFrom(ErrorCodes.Error3009, new object[] { name }), e);
            }
        }

        if (required)
        {
            if (table == null)
            {
                throw ExceptionHelper2.CreateException(typeof(BindingException), ErrorInfo5.CreateFrom(ErrorCodes.Error3010, new object[] { name }));
            }

            throw ExceptionHelper2.CreateException(typeof(BindingException), ErrorInfo5.CreateFrom(ErrorCodes.Error3011, new object[] { name }));
        }
    }
}
