/*
 * Loads a TrueType-family font from a FontDefinition into a TtfFont. LoadFont first calls Prepare,
 * which inspects the definition and unpacks WOFF data into an in-memory TTF definition where
 * needed. Prepare also creates the font and its table reader and records a LoadState. LoadFont
 * then switches on that state to read the table directory, rebuild glyphs from the definition, or
 * hand the work to another loader. The inherited Position records how many source bytes were
 * consumed, and either Prepare or ReadTables sets it. Prepare passes the same tableRepository to
 * both the font and the reader.
 */
using System;
using System.IO;
using Aspose.Font;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal class FontWriterBase : FontLoader
{
    #region fields

    /// <summary>
    /// Starts as the caller's definition. Prepare replaces it with an in-memory TTF definition when
    /// the input is WOFF-compressed.
    /// </summary>
    protected FontDefinition definition;
    protected TtfFont font;
    protected TableRecord3 fontReader;
    protected LoadState loadState;
    /// <summary>
    /// Created once per instance, so repeated LoadFont calls on the same object reuse this
    /// repository.
    /// </summary>
    protected TtfTableRepository tableRepository = TtfTableRepository.Create();

    #endregion

    /// <summary>
    /// Errors are handled by type. An early end of stream under tolerant parsing is ignored, and
    /// whatever font was built so far is returned. FontException types pass through unchanged, and
    /// anything else is wrapped in FontFormatException. An exception thrown inside one catch clause
    /// is not caught by the clauses after it.
    /// </summary>
    public override Font LoadFont(FontDefinition fontDefinition)
    {
        try
        {
            this.definition = fontDefinition;
            this.Prepare();
            var loadState = this.loadState;

            switch (loadState)
            {
                case LoadState.Tables:
                case LoadState.Woff:
                    this.ReadTables();
                    break;
                // The table directory is read first because RebuildEmbeddedFont looks up glyphs
                // and the hmtx table in this.font.
                case LoadState.EmbeddedProgram:
                    this.ReadTables();
                    this.RebuildEmbeddedFont();
                    break;
                case LoadState.GlyphOutlines:
                    this.BuildFontFromOutlines();
                    break;
                case LoadState.DefinitionTables:
                    // Passes the caller's original definition, together with the font and reader
                    // that Prepare built, to a separate writer that reads the tables.
                    new TtfFontWriter(fontDefinition, this.font, this.fontReader).ReadTables();
                    break;
                case LoadState.ExternalLoader:
                    this.LoadExternalFont();
                    break;
            }
        }
        catch (EndOfStreamException ex)
        {
            if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
            {
                throw new FontFormatException(StringDecoder.GetString(1905224315), ex);
            }
        }
        catch (FontException)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new FontFormatException(StringDecoder.GetString(1905224315), e);
        }
        return this.font;
    }

    /// <summary>
    /// Requires a non-null definition. It resets Position and loadState on every call, so later
    /// branches only need to override them. Some paths build their own font and return early.
    /// Otherwise it ends by creating the font and table reader from the chosen file definition.
    /// </summary>
    protected virtual void Prepare()
    {
        if (this.definition == null)
        {
            throw new FontCreationException(StringDecoder.GetString(1905195159));
        }

        this.Position = 0L;
        this.loadState = LoadState.Tables;

        // TrueType definitions carry their glyph data directly, so no file is inspected. An
        // embedded font program gets a font tied to the repository and a GlyphDataSource reader.
        // Any other face gets an empty font that is filled later from outlines.
        if (this.definition is TrueTypeFontDefinition)
        {
            if (((TrueTypeFontDefinition)this.definition).GetFace() is TrueTypeFontDefinition.EmbeddedFontProgram)
            {
                this.font = new TtfFont(this.definition, this.tableRepository);
                this.fontReader = new GlyphDataSource((TrueTypeFontDefinition)this.definition, this.font, this.tableRepository);
                this.loadState = LoadState.EmbeddedProgram;
                return;
            }

            this.font = new TtfFont();
            this.loadState = LoadState.GlyphOutlines;
            return;
        }

        var fontFormat = string.Empty;

        FontFileDefinition fontFileDefinition = null;
        FontFileDefinition streamFontFileDefinition = null;

        var unSupportFontFormatType = false;

        // A single file without an extension takes its format from the file name, lowercased with
        // the leading dot removed, so ".TTF" becomes "ttf". A stream source that is not a
        // FileSystemStreamSource leaves the format empty.
        if (this.definition.FileDefinitions.Length == 1 && this.definition.FileDefinitions[0].FileExtension == null)
        {
            var fileSystemStreamSource = this.definition.FileDefinitions[0].StreamSource as FileSystemStreamSource;
            if (fileSystemStreamSource != null)
            {
                fontFormat = Path.GetExtension(fileSystemStreamSource.FileName).ToLower().TrimStart('.');
            }

            fontFileDefinition = this.definition.FileDefinitions[0];
        }
        else
        {
            // The scan runs from the last entry to the first, and each match overwrites the
            // previous one, so the lowest-index supported entry wins. For entries [woff, ttf],
            // index 1 is taken first and then replaced by index 0.
            for (var i = this.definition.FileDefinitions.Length - 1; i >= 0; i--)
            {
                if (this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.TtfExtension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.OpenTypeExtension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.EmbeddedExtension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.WoffCompressExtension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.WoffCompress2Extension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.WoffCompressTypeExtension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.WoffCompressType2Extension() ||
                    this.definition.FileDefinitions[i].FileExtension == FontFileExtensions.StreamExtension())
                {
                    fontFormat = this.definition.FileDefinitions[i].FileExtension;
                    fontFileDefinition = this.definition.FileDefinitions[i];
                }
            }
        }

        // An empty format falls back to the same decoded string that names the in-memory
        // definitions built below.
        if (string.IsNullOrEmpty(fontFormat))
        {
            fontFormat = StringDecoder.GetString(1905195009);
        }

        if (fontFileDefinition != null)
        {
            if (fontFormat == FontFileExtensions.TtfExtension() || fontFormat == FontFileExtensions.OpenTypeExtension() || fontFormat == FontFileExtensions.EmbeddedExtension())
            {
                streamFontFileDefinition = fontFileDefinition;
            }
            else if (fontFormat == FontFileExtensions.WoffCompressExtension() || fontFormat == FontFileExtensions.WoffCompress2Extension())
            {
                this.loadState = LoadState.Woff;

                // The WOFF data is decompressed into memory, and the definition is replaced by an
                // in-memory TTF one. MemoryStream.ToArray still returns the contents after Close.
                using (var srcStream = fontFileDefinition.StreamSource.GetFontStream())
                using (var newStream = new MemoryStream())
                {
                    FontFile woffLoader = new FontFile(srcStream);
                    woffLoader.WriteTo(newStream);

                    newStream.Close();
                    this.definition = new FontDefinition(FontType.TTF, StringDecoder.GetString(1905195009), new ByteContentStreamSource(newStream.ToArray()));

                    streamFontFileDefinition = this.definition.FileDefinitions[0];

                    // Position gets the compressed length here. ReadTables only fills Position
                    // while it is still zero, so it keeps this count of original input bytes.
                    this.Position = srcStream.Length;
                }
            }
            else if (fontFormat == FontFileExtensions.WoffCompressTypeExtension() || fontFormat == FontFileExtensions.WoffCompressType2Extension())
            {
                // This branch leaves loadState at Tables, which LoadFont handles the same way as
                // Woff, since both only call ReadTables.
                using (MemoryStream destinationStream = new MemoryStream())
                {
                    StreamFontSource woffType2Loader = FontHandler.CreateSource(fontFileDefinition.StreamSource, destinationStream);
                    woffType2Loader.Initialize();

                    destinationStream.Close();
                    this.definition = new FontDefinition(FontType.TTF, StringDecoder.GetString(1905195009), new ByteContentStreamSource(destinationStream.ToArray()));
                    streamFontFileDefinition = this.definition.FileDefinitions[0];

                    this.Position = woffType2Loader.GetSourceLength();
                }
            }
            else if (fontFormat == FontFileExtensions.StreamExtension())
            {
                // Hands the whole load to an external loader. The reader is built over the font's
                // own table set, and the early return skips the shared-repository setup below.
                this.loadState = LoadState.ExternalLoader;
                streamFontFileDefinition = fontFileDefinition;

                this.font = new TtfFont();
                this.fontReader = new TableRecord3(streamFontFileDefinition, this.font, this.font.TtfTables);
                return;
            }
            else
            {
                unSupportFontFormatType = true;
            }
        }

        // If an unrecognised format was found, the error names that format. If no matching file
        // was found at all, a generic error is thrown.
        if (streamFontFileDefinition == null)
        {
            if (unSupportFontFormatType)
            {
                throw ExceptionFactory.CreateException(typeof(FontDataException), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor16, new object[] { fontFormat }));
            }
            else
            {
                throw ExceptionFactory.CreateException(typeof(FontDataException), ErrorDescriptors.ErrorDescriptor15);
            }
        }

        // The state changes, but the font and reader are still built below, because LoadFont
        // passes them to TtfFontWriter.
        if (this.definition is TrueTypeFontDefinition2)
        {
            this.loadState = LoadState.DefinitionTables;
        }

        this.font = new TtfFont(this.definition, this.tableRepository);
        this.fontReader = new TableRecord3(streamFontFileDefinition, this.font, this.tableRepository);
    }

    /// <summary>
    /// Runs after ReadTables. It copies every glyph listed in the definition's index table from the
    /// loaded font into a TTF-converted copy, flattening composite glyphs. It then serialises that
    /// copy and reopens the bytes, so this.font ends up as a font parsed from TTF data.
    /// </summary>
    private void RebuildEmbeddedFont()
    {
        var fontDefinition = this.definition as TrueTypeFontDefinition;
        if (fontDefinition == null)
        {
            return;
        }

        this.font.FontName = fontDefinition.GetFace().GetFaceName();
        this.font.SetMultiLanguageFontName(new MultiLanguageString(fontDefinition.FontName));
        this.font.FontFamily = fontDefinition.GetFace().GetFaceName();
        this.font.TtfTables.Add(new TtfGlyfTable(this.fontReader, 0u, 0u, 0u));

        var testFont = (TtfFont)Font.Convert(FontType.TTF, this.font, new FlagPair(false));

        // The copy's names are set again after conversion. The copy uses the face name as its
        // multi-language name, while the source font uses the definition's font name.
        testFont.FontName = fontDefinition.GetFace().GetFaceName();
        testFont.SetMultiLanguageFontName(new MultiLanguageString(fontDefinition.GetFace().GetFaceName()));

        foreach (int charCode in fontDefinition.GetTablesByIndex().Keys)
        {
            var glyphSetting = (TrueTypeFontDefinition.CmapTable)fontDefinition.GetTablesByIndex()[charCode];
            var glyph = this.font.GetGlyphById((uint)charCode);
            if (glyph is CompositeGlyph)
            {
                glyph = ((CompositeGlyph)glyph).ToSimpleGlyph();
            }

            // Advance widths come from the definition only when the font has no hmtx table;
            // otherwise the glyph's width is left as loaded.
            if (this.font.TtfTables.HmtxTable == null)
            {
                glyph.SetAdvanceWidth(glyphSetting.GetLanguageId());
            }

            var index = testFont.AddGlyph(glyph);
            // Each added glyph is mapped to the entry's table id as a character code. The cast
            // keeps only the low 16 bits, so 0x10041 becomes 0x0041.
            testFont.Encoding.Encode(index, (ushort)glyphSetting.GetTableId());
        }

        byte[] t = null;
        var sourceStream = new MemoryStream();
        try
        {
            // The encoder writes the font into sourceStream when it is initialised. The bytes are
            // taken after Close, because MemoryStream.ToArray works on a closed stream.
            var fontEncoder = FontHandler.CreateHandler(testFont, sourceStream, Font.OutputFormat.Default);
            fontEncoder.Initialize();

            sourceStream.Close();
            t = sourceStream.ToArray();
        }
        finally
        {
            if (sourceStream != null)
            {
                sourceStream.Dispose();
            }
        }

        // Reopening replaces this.font with a font parsed from those bytes rather than the edited
        // in-memory copy.
        this.font = (TtfFont)Font.Open(FontType.TTF, new ByteContentStreamSource(t));
    }

    /// <summary>
    /// Builds glyphs from the outline entries the definition holds, keyed by character code, and
    /// scales them with one ratio. It then serialises and reopens the font in the same way as
    /// RebuildEmbeddedFont.
    /// </summary>
    private void BuildFontFromOutlines()
    {
        var glyphSet = this.definition as TrueTypeFontDefinition;
        if (glyphSet == null)
        {
            return;
        }

        this.font.FontName = glyphSet.GetFace().GetFaceName();
        this.font.SetMultiLanguageFontName(new MultiLanguageString(glyphSet.FontName));
        this.font.FontFamily = glyphSet.GetFace().GetFaceName();
        this.font.Style = StringDecoder.GetString(1905213855);

        int weightClass = ((TrueTypeFontDefinition.Os2Metrics)glyphSet.GetFace()).GetWeightClass();
        // Example: with 1000 units per em, weight class 400 and minimum x 9, the divisor is 400 *
        // 9 / 72 = 50, so scaleRatio is 1000 / 50 = 20.
        double scaleRatio = this.font.Metrics.UnitsPerEM / (weightClass * glyphSet.GetFace().GetMinX() / 72d);
        foreach (int charCode in glyphSet.GetTablesById().Keys)
        {
            var glyphSetting = (TrueTypeFontDefinition.HeadTable)glyphSet.GetTablesById()[charCode];
            var glyph = new Glyph();
            var result = new ScaledGlyphBuilder(glyph, scaleRatio);

            result.Build(glyphSetting);
            // The advance width is a quarter of the entry's x-min value, times the ratio: with 200
            // and ratio 20 it is 50 * 20 = 1000.
            glyph.SetAdvanceWidth(glyphSetting.GetXMinValue() / 4d * scaleRatio);
            var index = this.font.AddGlyph(glyph);
            this.font.Encoding.Encode(index, (ushort)glyphSetting.GetTableId());
        }

        byte[] t = null;
        var sourceStream = new MemoryStream();
        try
        {
            var fontEncoder = FontHandler.CreateHandler(this.font, sourceStream, Font.OutputFormat.Default);
            fontEncoder.Initialize();

            sourceStream.Close();
            t = sourceStream.ToArray();
        }
        finally
        {
            if (sourceStream != null)
            {
                sourceStream.Dispose();
            }
        }

        this.font = (TtfFont)Font.Open(FontType.TTF, new ByteContentStreamSource(t));
    }

    /// <summary>
    /// The fallback provider supplies a loader for the reader's source, and that loader fills
    /// this.font directly. Position then takes that loader's position.
    /// </summary>
    private void LoadExternalFont()
    {
        FontLoaderBase loader = ErrorLogger.Instance().GetFallbackProvider().CreateLoader(this.fontReader.GetSource(), this.font);

        loader.Load();
        this.Position = loader.GetPosition();
    }

    /// <summary>
    /// Reads the header and table directory from the source's offset and registers each directory
    /// entry with the font. It then prepares the known tables in a fixed order, with only head and
    /// maxp required. The reader is disposed whether or not reading succeeds.
    /// </summary>
    protected virtual void ReadTables()
    {
        long startPosition;
        int i;
        string tag;
        uint checkSum;
        uint tableOffset;
        uint length;

        var fontReader = new BinaryFontReader(this.fontReader.GetSource());
        try
        {
            // Seeking to the source offset lets the font begin part-way through its stream.
            // startPosition is kept so that Position can be measured relative to it.
            fontReader.SeekTo(this.fontReader.GetSource().Offset);
            startPosition = fontReader.GetPosition();

            this.tableRepository.SetHeader(fontReader.ReadTableHeader());

            // A header whose version equals this constant marks the font to be saved in CFF form.
            if (this.tableRepository.GetHeader().GetSfntVersion() == 1330926671u)
            {
                this.font.SetSaveMode(FontSaveMode.Cff);
            }

            // Each directory entry is 16 bytes: a 4-character tag followed by three 32-bit values
            // for checksum, offset and length.
            for (i = 0; i < this.tableRepository.GetHeader().GetTableCount(); ++i)
            {
                tag = fontReader.ReadAscii(4);
                checkSum = fontReader.ReadUInt32();
                tableOffset = fontReader.ReadUInt32();
                length = fontReader.ReadUInt32();

                this.font.AddTable(tag, this.fontReader, checkSum, tableOffset, length);
            }

            this.ReadRequiredTable(TtfHeadTable.Tag, this.tableRepository.HeadTable, fontReader);
            ReadTable(TtfNameTable.Tag, this.tableRepository.NameTable, fontReader, false);
            this.ReadRequiredTable(TtfMaxpTable.Tag, this.tableRepository.MaxpTable, fontReader);
            ReadTable(TtfLocaTable.Tag, this.tableRepository.LocaTable, fontReader, false);
            ReadTable(TtfCMapTable.Tag, this.tableRepository.CMapTable, fontReader, false);
            ReadTable(TtfHheaTable.Tag, this.tableRepository.HheaTable, fontReader, false);
            ReadTable(TtfHmtxTable.Tag, this.tableRepository.HmtxTable, fontReader, false);
            ReadTable(TtfPostTable.Tag, this.tableRepository.PostTable, fontReader, false);
            ReadTable(TtfGlyfTable.Tag, this.tableRepository.GlyfTable, fontReader, false);
            ReadTable(MetricsSource.TableTag(), this.tableRepository.GetMetricsTable(), fontReader, false);
            ReadTable(TtfCffTable.Tag, this.tableRepository.CffTable, fontReader, false);
            ReadTable(TtfCvtTable.Tag, this.tableRepository.CvtTable, fontReader, false);
            ReadTable(TtfFpgmTable.Tag, this.tableRepository.FpgmTable, fontReader, false);
            ReadTable(TtfPrepTable.Tag, this.tableRepository.PrepTable, fontReader, false);
            ReadTable(TtfOs2Table.Tag, this.tableRepository.Os2Table, fontReader, false);
            ReadTable(GlyphClassHelper.TableName(), this.tableRepository.GetGlyphClassTable(), fontReader, false);
            ReadTable(TagProviderB.GetTableTag(), this.tableRepository.GetTaggedTable(), fontReader, false);
            ReadTable(LabelledFont.GetName(), this.tableRepository.GetLabelledTable(), fontReader, false);

            // ReadTable restores the reader position after each table, so the reader sits just
            // past the directory here. With 10 entries, Position becomes the header size plus 160
            // bytes. A non-zero Position set by a WOFF branch of Prepare is kept.
            if (this.Position == 0L)
            {
                this.Position = fontReader.GetPosition() - startPosition;
            }

            // Names come from the font's own name table, if one was read. Each setter receives the
            // string for its own name id.
            if (this.font.TtfTables.NameTable != null)
            {
                this.font.SetFontName(this.font.TtfTables.NameTable.GetNameById(TtfNameTable.NameId.FullName), false);
                this.font.SetMultiLanguageFontName(this.font.TtfTables.NameTable.GetMultiLanguageNameById(TtfNameTable.NameId.FullName));
                this.font.SetMultiLanguagePostScriptName(this.font.TtfTables.NameTable.GetMultiLanguageNameById(TtfNameTable.NameId.PostScriptName));
                this.font.SetFontFamily(this.font.TtfTables.NameTable.GetNameById(TtfNameTable.NameId.FontFamily), false);
                this.font.SetFontStyle(this.font.TtfTables.NameTable.GetNameById(TtfNameTable.NameId.FontSubfamily), false);
            }
        }
        finally
        {
            ((IDisposable)fontReader).Dispose();
        }
    }

    /// <summary>
    /// Calls ReadTable with isRequired set to true, so a missing or out-of-range table throws
    /// instead of being skipped.
    /// </summary>
    protected void ReadRequiredTable(string tag, TtfTableBase table, BinaryFontReader fontReader)
    {
        ReadTable(tag, table, fontReader, true);
    }

    /// <summary>
    /// A table is prepared only when it exists and its offset lies inside the stream. The reader
    /// position is then restored, so the caller's reads continue where they were. A short stream is
    /// ignored under tolerant parsing, and any other failure is wrapped with the table tag.
    /// </summary>
    protected static void ReadTable(string tag, TtfTableBase ttfTable, BinaryFontReader fontReader, bool isRequired)
    {
        long startOffset;

        if (ttfTable != null && ttfTable.Offset < fontReader.GetLength())
        {
            try
            {
                startOffset = fontReader.GetPosition();
                ttfTable.Prepare(fontReader);

                fontReader.SeekTo(startOffset);
            }
            catch (EndOfStreamException e)
            {
                if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                {
                    throw new FontFormatException(StringDecoder.GetString(1905224315), e);
                }
            }
            catch (Exception e)
            {
                throw ExceptionFactory.CreateException(typeof(FontException2), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor09, new object[] { tag }), e);
            }

            return;
        }

        // A required table that is null raises one error, and one whose offset is past the end of
        // the stream raises another. Optional tables are skipped silently.
        if (isRequired)
        {
            if (ttfTable == null)
            {
                throw ExceptionFactory.CreateException(typeof(FontException2), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor10, new object[] { tag }));
            }

            throw ExceptionFactory.CreateException(typeof(FontException2), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor11, new object[] { tag }));
        }
    }

    /// <summary>
    /// Prepare chooses the value and LoadFont's switch reads it. Tables and Woff take the same
    /// path.
    /// </summary>
    protected enum LoadState
    {
        Tables,
        Woff,
        EmbeddedProgram,
        GlyphOutlines,
        DefinitionTables,
        ExternalLoader
    }
}
