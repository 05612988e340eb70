/*
 * Reads sfnt-style font files, either single fonts or collections, into ItemSettings, lists the
 * faces a file holds, and writes glyph subsets back out. Each entry point opens a stream, wraps it
 * in a ReaderAdapter and calls SelectFace, which fills _tables with the chosen face's table
 * directory. The Load methods then seek to single tables by tag and parse them into fields that
 * later steps depend on. Subsetting rebuilds glyph data through TrueTypeGlyphReader and writes a
 * new font whose directory is written twice: once to reserve space, then again with the final
 * offsets. The file also holds a record container, a named source and a character lookup set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class TrueTypeFontReader
{
    /// <summary>
    /// Set anew by every entry point; all Load, Seek and Read helpers read from whatever stream it
    /// currently wraps.
    /// </summary>
    private ReaderAdapter _reader;
    /// <summary>
    /// Table directory of the selected face, keyed by tag. Each record's SecondValue is the table's
    /// offset in the file, ThirdValue its length and FirstValue its checksum. Filled only by
    /// ReadTableDirectory.
    /// </summary>
    private NameTable9<HeaderRecord3> _tables;
    private FontHeaderTable2 _header;
    private FontTableHeader2 _horizontalHeader;
    private ProfileTable _profile;
    private StringCatalog _names;
    private FontTableHeader _styleHeader;
    private PackedTable _metrics;
    private LookupSet _lookup;
    private VersionedSymbolTable _symbols;
    /// <summary>
    /// Writer over the subset output; it exists only during WriteFont and the table writers it
    /// calls.
    /// </summary>
    private BinaryPacker _writer;
    /// <summary>
    /// The next three streams are produced by TrueTypeGlyphReader in WriteSubset and written out in
    /// place of the original tables in WriteTables.
    /// </summary>
    private MemoryStream _flagsStream;
    private MemoryStream _dataStream;
    private MemoryStream _auxStream;
    private int _faceCount;
    /// <summary>
    /// Maps every full name found in a collection to the directory offset of its face, so
    /// SelectFace can find a face by name.
    /// </summary>
    private readonly IDictionary<string, uint> _faceOffsetsByName;
    /// <summary>
    /// One directory offset per face in a collection, filled by ReadCollectionHeader in file order.
    /// </summary>
    private uint[] _faceOffsets;
    private static readonly string[] _requiredTables;
    private static readonly string[] _optionalTables;
    /// <summary>
    /// Indexed by table count in WriteTableDirectory, so it needs an entry for every count that can
    /// be written.
    /// </summary>
    private static readonly int[] _entrySelectors;

    /// <summary>
    /// Opens the source only for the length of the read. The source is stored on the result as its
    /// session so that Save, WriteSubset, GetGlyphMap and CopyGlyfTable can reopen the same data
    /// later.
    /// </summary>
    public ItemSettings Read3(StreamSourceBase source, string faceName)
    {
        ItemSettings result;
        using (Stream stream = source.OpenStream())
        {
            ItemSettings settings = Read5(stream, faceName);
            settings.SetSession(source);
            result = settings;
        }
        return result;
    }

    internal ItemSettings Read2(string path, string faceName)
    {
        return Read3(new FileStreamSource2(path), faceName);
    }

    internal ItemSettings Read4(byte[] data, string faceName)
    {
        return Read3(new ByteArrayStream(data), faceName);
    }

    /// <summary>
    /// The call order matters. SelectFace must fill _tables before any seek by tag, and
    /// LoadHorizontalHeader and LoadProfile must run before LoadMetrics, which checks for them.
    /// BuildSettings reads every field loaded here.
    /// </summary>
    internal ItemSettings Read5(Stream stream, string faceName)
    {
        _reader = new ReaderAdapter(stream);
        SelectFace(faceName);
        LoadHeader();
        LoadNames();
        LoadStyleHeader();
        LoadHorizontalHeader();
        LoadProfile();
        LoadMetrics();
        LoadLookup();
        return BuildSettings();
    }

    /// <summary>
    /// Reopens the stored session, finds the face by its name and copies the symbol table's major
    /// and minor version into the settings' priority and level.
    /// </summary>
    public void Save(ItemSettings settings)
    {
        using (Stream stream = settings.GetSession().OpenStream())
        {
            _reader = new ReaderAdapter(stream);
            SelectFace(settings.GetName());
            LoadSymbolTable();
            if (_symbols != null)
            {
                settings.SetPriority(_symbols.MajorVersion);
                settings.SetLevel(_symbols.MinorVersion);
            }
        }
    }

    internal SettingEntry[] LoadFaces(string path)
    {
        return LoadFaces(new FileStreamSource2(path));
    }

    /// <summary>
    /// Returns an empty array when the source does not exist, but null when the data is neither a
    /// collection nor a readable single font, or when its name table fails to parse. Collection
    /// faces are marked active; the culture names of a single font are marked inactive.
    /// </summary>
    internal SettingEntry[] LoadFaces(StreamSourceBase source)
    {
        SettingEntry[] faces;
        if (!source.Exists())
        {
            return new SettingEntry[0];
        }
        using (Stream stream = source.OpenStream())
        {
            _reader = new ReaderAdapter(stream);
            if (ReadCollectionHeader())
            {
                faces = ReadCollectionFaces();
                for (int index = 0; index < faces.Length; index++)
                {
                    var face = faces[index];
                    face.SetOwner(source);
                    face.SetActive(true);
                }
            }
            else if (ReadTableDirectory(0))
            {
                // A name table that fails to parse is reported as null rather than as an
                // exception.
                try
                {
                    LoadNames();
                }
                catch (Exception)
                {
                    return null;
                }
                SettingEntry[] entries = _names.BuildCultureNames();
                if (entries != null)
                {
                    var items = entries;
                    for (int index = 0; index < items.Length; index++)
                    {
                        var entry = items[index];
                        entry.SetOwner(source);
                        entry.SetActive(false);
                    }
                }
                return entries;
            }
            else
            {
                return null;
            }
        }
        return faces;
    }

    /// <summary>
    /// Writes a font that keeps only the glyphs in glyphMap. When copyWhole is set, or the face was
    /// flagged public by BuildSettings, the source bytes are copied unchanged instead.
    /// includeOptional adds the lookup and symbol tables, and charMap is used only in that case.
    /// </summary>
    [SkipPort(true)]
    internal void WriteSubset(ItemSettings settings, SortedList<int, int> charMap, SortedList<int, int> glyphMap, Stream output, bool includeOptional, bool copyWhole)
    {
        if (settings == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559365));
        }
        if (glyphMap == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559390));
        }
        if (output == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559379));
        }
        using (Stream input = settings.GetSession().OpenStream())
        {
            _reader = new ReaderAdapter(input);
            SelectFace(settings.GetAuthor());
            if (copyWhole || settings.GetIsPublic())
            {
                // Opens a second stream so the copy starts at the beginning of the source,
                // whatever position the stream used by SelectFace has reached.
                using (Stream source = settings.GetSession().OpenStream())
                {
                    UtilityHelpers.CopyStream(source, output);
                }
                return;
            }
            LoadHeader();
            LoadHorizontalHeader();
            LoadProfile();
            LoadMetrics();
            if (includeOptional)
            {
                LoadLookup();
                LoadSymbolTable();
            }
            // An IndexToLocFormat of 0 selects short offsets for the glyph reader.
            bool shortOffsets = _header.IndexToLocFormat == 0;
            TrueTypeGlyphReader glyphReader = new TrueTypeGlyphReader(_reader, shortOffsets);
            // The glyph reader rebuilds the two tables named here plus the metrics, using the
            // glyph map. The count it returns must match the map exactly, or the subset is
            // abandoned with an exception.
            ushort glyphCount = (ushort)glyphReader.BuildTables(GetTableRecord(StringDecoder2.GetString(1580594200)), GetTableRecord(StringDecoder2.GetString(1580594183)), _metrics, glyphMap);
            if (glyphCount != glyphMap.Count)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580364201));
            }
            _flagsStream = glyphReader.GetFlagsStream();
            _dataStream = glyphReader.GetDataStream();
            _auxStream = glyphReader.GetAuxStream();
            // The profile's glyph count and Metric16 of the horizontal header are overwritten with
            // the new count so that the rewritten tables describe the subset.
            _profile.GlyphCount = glyphCount;
            _horizontalHeader.Metric16 = glyphCount;
            if (includeOptional)
            {
                _lookup.Populate(charMap);
                _symbols.ReassignIndices(glyphMap);
            }
            WriteFont(includeOptional, output);
        }
    }

    /// <summary>
    /// Loads only the font header, which supplies the offset format, and lets the glyph reader
    /// build paths for the mapped glyphs, passing limit through unchanged.
    /// </summary>
    [SkipPort(true)]
    internal Dictionary<int, PathBuilder4> GetGlyphMap(ItemSettings settings, SortedList<int, int> glyphMap, int limit)
    {
        if (settings == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559396));
        }
        if (glyphMap == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559417));
        }
        using (Stream input = settings.GetSession().OpenStream())
        {
            _reader = new ReaderAdapter(input);
            SelectFace(settings.GetAuthor());
            LoadHeader();
            TrueTypeGlyphReader glyphReader = new TrueTypeGlyphReader(_reader, _header.IndexToLocFormat == 0);
            return glyphReader.BuildGlyphs(GetTableRecord(StringDecoder2.GetString(1580594200)), GetTableRecord(StringDecoder2.GetString(1580594183)), glyphMap, limit);
        }
    }

    private void LoadSymbolTable()
    {
        SeekTable(StringDecoder2.GetString(1580594276));
        _symbols = new VersionedSymbolTable(_reader);
    }

    [SkipPort(true)]
    private int ReadDirectoryHeader()
    {
        int version = _reader.ReadBigEndianInt32();
        if (version != 65536 && version != 1330926671)
        {
            return -1;
        }
        ushort tableCount = _reader.ReadBigEndianUInt16();
        _reader.ReadBigEndianUInt16();
        _reader.ReadBigEndianUInt16();
        _reader.ReadBigEndianUInt16();
        return tableCount;
    }

    [SkipPort(true)]
    private void SelectFace(string faceName)
    {
        // For a collection, the face name must be one that ReadCollectionFaces has just registered
        // in _faceOffsetsByName; its offset then points at that face's own directory. Otherwise
        // the file is read as a single font whose directory sits at offset 0.
        if (ReadCollectionHeader())
        {
            ReadCollectionFaces();
            uint offset = _faceOffsetsByName[faceName];
            if (!ReadTableDirectory((int)offset))
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580363897));
            }
        }
        else if (!ReadTableDirectory(0))
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580363806));
        }
    }

    /// <summary>
    /// Seeks to the directory at the given offset and rebuilds _tables from its 16-byte records. A
    /// later record with the same tag is handed to NameTable9.Add, whose handling of duplicates
    /// decides the outcome.
    /// </summary>
    private bool ReadTableDirectory(int offset)
    {
        _reader.GetBaseStream().Position = offset;
        int tableCount = ReadDirectoryHeader();
        if (tableCount <= 0)
        {
            return false;
        }
        _tables = new NameTable9<HeaderRecord3>();
        for (int index = 0; index < tableCount; index++)
        {
            HeaderRecord3 record = new HeaderRecord3(_reader);
            _tables.Add(record.Signature, record);
        }
        return true;
    }

    private void LoadHeader()
    {
        SeekTable(StringDecoder2.GetString(1580594623));
        _header = new FontHeaderTable2(_reader);
    }

    private void LoadHorizontalHeader()
    {
        SeekTable(StringDecoder2.GetString(1580594608));
        _horizontalHeader = new FontTableHeader2(_reader);
    }

    private void LoadProfile()
    {
        SeekTable(StringDecoder2.GetString(1580594270));
        _profile = new ProfileTable(_reader);
    }

    [SkipPort(true)]
    private void LoadNames()
    {
        SeekTable(StringDecoder2.GetString(1580696750));
        // The name table's start offset is needed because string positions inside it are relative
        // to that start.
        int tableOffset = (int)_reader.GetBaseStream().Position;
        ReadNameTable(tableOffset);
    }

    private void LoadStyleHeader()
    {
        SeekTable(StringDecoder2.GetString(1580594259));
        _styleHeader = new FontTableHeader(_reader);
    }

    [SkipPort(true)]
    private void LoadMetrics()
    {
        // Metrics parsing needs the count from the horizontal header and the glyph count from the
        // profile, so both must be loaded first.
        if (_horizontalHeader == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580363975));
        }
        if (_profile == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364027));
        }
        SeekTable(StringDecoder2.GetString(1580594245));
        _metrics = new PackedTable(_reader, _horizontalHeader.Metric16, _profile.GlyphCount);
    }

    private void LoadLookup()
    {
        SeekTable(StringDecoder2.GetString(1580594602));
        _lookup = new LookupSet(_reader);
    }

    /// <summary>
    /// Copies the header's units and bounding box into the settings, then picks vertical metrics
    /// from the style header or the horizontal header, falling back to the header's bounding box.
    /// For example, with 2048 units per em, the accepted range runs from about 1137.8 to 3686.4,
    /// exclusive at both ends.
    /// </summary>
    private ItemSettings BuildSettings()
    {
        ItemSettings settings = new ItemSettings();
        settings.SetSize(_header.UnitsPerEm);
        settings.SetWeight(_header.XMin);
        settings.SetOffset(_header.YMin);
        settings.SetAnchor(_header.XMax);
        settings.SetLimit(_header.YMax);
        // If this optional table is present, the face is flagged public, and the entry loader
        // reading from the table's offset decides the locked flag.
        HeaderRecord3 record = TryGetTableRecord(StringDecoder2.GetString(1580594214));
        if (record != null)
        {
            settings.SetIsPublic(true);
            _reader.GetBaseStream().Position = record.SecondValue;
            FontEntryLoader loader = new FontEntryLoader(_reader);
            settings.SetIsLocked(loader.HasEntry());
        }
        float minSize = settings.GetSize() / 1.8f;
        float maxSize = settings.GetSize() * 1.8f;
        int slopeDifference = _styleHeader.SlopeValue - _styleHeader.SerifValue;
        int heightSum = _styleHeader.ReservedH + _styleHeader.ReservedI;
        // withinRange holds when ReservedH plus ReservedI falls strictly inside the range; for
        // example, 1900 + 500 = 2400 is within the range for 2048 units.
        bool withinRange = heightSum < maxSize && heightSum > minSize;
        settings.LoadFrom(_names);
        // The horizontal header is used when both style values are zero or when the style header's
        // heights fall outside the range.
        bool useHorizontalHeader = _styleHeader.SlopeValue == 0 && _styleHeader.SerifValue == 0 || !withinRange;
        settings.SetWidth(useHorizontalHeader ? _horizontalHeader.Metric01 : _styleHeader.ReservedH);
        settings.SetHeight(useHorizontalHeader ? -_horizontalHeader.Metric02 : _styleHeader.ReservedI);
        settings.SetAscent((!useHorizontalHeader && settings.GetIsPublic()) ? (_styleHeader.ReservedH + _styleHeader.ReservedI) : (_horizontalHeader.Metric01 - _horizontalHeader.Metric02 + _horizontalHeader.Metric03));
        // When the serif value is positive and every measure from the style header is out of
        // range, with the ascent zero or out of range, the bounding box decides everything and the
        // size is reset to the ascent. For example, YMax 1900 and YMin -500 give width 1900,
        // height 500, and ascent and size 2400.
        if (_styleHeader.SerifValue > 0 && (slopeDifference > maxSize || slopeDifference < minSize) && !withinRange && (settings.GetAscent() == 0 || settings.GetAscent() > maxSize || settings.GetAscent() < minSize))
        {
            settings.SetWidth(_header.YMax);
            settings.SetHeight(-_header.YMin);
            settings.SetAscent(settings.GetWidth() + settings.GetHeight());
            settings.SetSize(settings.GetAscent());
        }
        else if (_horizontalHeader.Metric02 > 0)
        {
            settings.SetWidth(_header.YMax);
            settings.SetHeight(-_header.YMin);
            settings.SetAscent(settings.GetWidth() + settings.GetHeight());
        }
        // The angle in degrees of the vector (Metric08, Metric09), negated. For example, both
        // equal to 1 gives -45, and Metric09 = 0 with a positive Metric08 gives 0.
        settings.SetScale((float)(-System.Math.Atan2(_horizontalHeader.Metric09, _horizontalHeader.Metric08) * 180d / System.Math.PI));
        settings.SetDescent(_styleHeader.ReservedE);
        settings.SetBaseline(_styleHeader.ReservedF);
        settings.SetIndent(_styleHeader.OffsetY);
        settings.SetTracking(_styleHeader.SlantOffset);
        settings.SetPadding(_styleHeader.ReservedB);
        settings.SetMargin(_styleHeader.ReservedD);
        // The header's style is used only when the style header's style flags are all zero.
        settings.SetStyle((_styleHeader.StyleFlags == 0) ? _header.GetFontStyle() : _styleHeader.GetFontStyle());
        settings.SetPayload(_styleHeader.PanoseBytes);
        settings.SetFlags(_styleHeader.MetricDataFormat);
        // Matches found in the description string, with the true argument passed to Contains, add
        // Bold or Italic on top of the style already chosen.
        if (UtilityHelpers.Contains(settings.GetDescription(), StringDecoder2.GetString(1580570268), true))
        {
            settings.SetStyle(settings.GetStyle() | FontStyle.Bold);
        }
        if (UtilityHelpers.Contains(settings.GetDescription(), StringDecoder2.GetString(1580665426), true))
        {
            settings.SetStyle(settings.GetStyle() | FontStyle.Italic);
        }
        settings.SetCursor(_styleHeader.ReservedK);
        settings.SetMarker(_styleHeader.ReservedJ);
        settings.SetGlyphs(_lookup.Apply(_metrics));
        settings.SetOwner(_lookup);
        // Enabled only when bit value 4 is set and bit value 8 is clear: WeightClass 4 gives true
        // and 12 gives false.
        settings.SetIsEnabled((_styleHeader.WeightClass & 4) != 0 && (_styleHeader.WeightClass & 8) == 0);
        return settings;
    }

    /// <summary>
    /// Throws through GetTableRecord when the tag is absent, so every Load method that uses it
    /// requires its table to exist.
    /// </summary>
    private void SeekTable(string tag)
    {
        HeaderRecord3 record = GetTableRecord(tag);
        _reader.GetBaseStream().Position = record.SecondValue;
    }

    [SkipPort(true)]
    internal HeaderRecord3 GetTableRecord(string tag)
    {
        HeaderRecord3 record = TryGetTableRecord(tag);
        if (record == null)
        {
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580363949), tag));
        }
        return record;
    }

    internal HeaderRecord3 TryGetTableRecord(string tag)
    {
        HeaderRecord3 record;
        _tables.TryGetValue(tag, out record);
        return record;
    }

    /// <summary>
    /// Reads the table's bytes in full, leaving the stream positioned just past them.
    /// </summary>
    internal byte[] ReadTableBytes(string tag)
    {
        HeaderRecord3 record = GetTableRecord(tag);
        _reader.GetBaseStream().Position = record.SecondValue;
        return _reader.ReadBytes(record.ThirdValue);
    }

    /// <summary>
    /// Writes the directory header and records for the tables present among the required tags, then
    /// the optional tags if requested. The records appear in the order of those arrays. Returns the
    /// offset just past the directory, where table data begins: 12 + 16 × count, so 156 for 9
    /// tables.
    /// </summary>
    private int WriteTableDirectory(bool includeOptional)
    {
        _writer.WriteInt32(65536);
        List<HeaderRecord3> records = new List<HeaderRecord3>();
        CollectTables(_requiredTables, records);
        if (includeOptional)
        {
            CollectTables(_optionalTables, records);
        }
        _writer.WriteInt16(records.Count);
        // searchRange is 16 times two to the entry selector, and rangeShift is what the record
        // bytes exceed it by. For example, if the table gives 3 for 10 records, searchRange is 128
        // and rangeShift is 160 − 128 = 32.
        int entrySelector = _entrySelectors[records.Count];
        int searchRange = (1 << entrySelector) * 16;
        _writer.WriteInt16(searchRange);
        _writer.WriteInt16(entrySelector);
        int rangeShift = records.Count * 16 - searchRange;
        _writer.WriteInt16(rangeShift);
        int dataOffset = (int)_writer.GetStream().Position + records.Count * 16;
        foreach (HeaderRecord3 record in records)
        {
            record.WriteTo(_writer);
        }
        return dataOffset;
    }

    private void CollectTables(string[] tags, List<HeaderRecord3> records)
    {
        foreach (string tag in tags)
        {
            HeaderRecord3 record = TryGetTableRecord(tag);
            if (record != null)
            {
                records.Add(record);
            }
        }
    }

    /// <summary>
    /// Writes table data in a fixed order. The two glyph tables and the metrics table take the
    /// rebuilt streams, the header and profile tables are re-serialized, and the remaining tables
    /// are copied byte for byte. WriteTable throws if its tag is missing from the directory;
    /// CopyTable silently skips a missing tag.
    /// </summary>
    private void WriteTables(bool includeOptional)
    {
        CopyTable(StringDecoder2.GetString(1580594623));
        WriteTable(StringDecoder2.GetString(1580594608), _horizontalHeader.ToMemoryStream());
        WriteTable(StringDecoder2.GetString(1580594270), _profile.ToMemoryStream());
        WriteTable(StringDecoder2.GetString(1580594245), _auxStream);
        CopyTable(StringDecoder2.GetString(1580594290));
        CopyTable(StringDecoder2.GetString(1580594221));
        CopyTable(StringDecoder2.GetString(1580594297));
        WriteTable(StringDecoder2.GetString(1580594200), _flagsStream);
        WriteTable(StringDecoder2.GetString(1580594183), _dataStream);
        if (includeOptional)
        {
            CopyTable(StringDecoder2.GetString(1580594259));
            CopyTable(StringDecoder2.GetString(1580696750));
            WriteTable(StringDecoder2.GetString(1580594602), _lookup.ToMemoryStream());
            WriteTable(StringDecoder2.GetString(1580594276), _symbols.ToMemoryStream());
        }
    }

    /// <summary>
    /// Updates the record's offset, checksum and length from the new data so that the second
    /// directory pass writes them. Only data.Length bytes of the buffer are used, since GetBuffer
    /// can return more bytes than were written. The checksum covers the unpadded bytes.
    /// </summary>
    private void WriteTable(string tag, MemoryStream data)
    {
        HeaderRecord3 record = GetTableRecord(tag);
        record.SecondValue = (int)_writer.GetStream().Position;
        _writer.WriteBytes(data.GetBuffer(), 0, (int)data.Length);
        record.FirstValue = HeaderRecord3.ComputeChecksum(data.GetBuffer(), 0, (int)data.Length);
        record.ThirdValue = (int)data.Length;
        AlignOutput();
    }

    /// <summary>
    /// Only the offset is updated; the checksum and length read from the source stay as they were.
    /// </summary>
    private void CopyTable(string tag)
    {
        HeaderRecord3 record = TryGetTableRecord(tag);
        if (record == null)
        {
            return;
        }
        _reader.GetBaseStream().Position = record.SecondValue;
        byte[] data = _reader.ReadBytes(record.ThirdValue);
        record.SecondValue = (int)_writer.GetStream().Position;
        _writer.WriteBytes(data, 0, data.Length);
        AlignOutput();
    }

    /// <summary>
    /// Pads the output to a 4-byte boundary so that each following table starts aligned.
    /// </summary>
    private void AlignOutput()
    {
        UtilityHelpers.AlignPosition(_writer.GetStream(), 4);
    }

    /// <summary>
    /// Always rewinds to 0 first. Returns false when the 4-character tag or the version does not
    /// match, so that callers fall back to single-font parsing.
    /// </summary>
    private bool ReadCollectionHeader()
    {
        _reader.GetBaseStream().Position = 0L;
        if (new string(_reader.ReadAsciiChars(4)) != StringDecoder2.GetString(1580594577))
        {
            return false;
        }
        int version = _reader.ReadBigEndianInt32();
        if (version != 65536 && version != 131072)
        {
            return false;
        }
        int faceCount = _reader.ReadBigEndianInt32();
        Stream baseStream = _reader.GetBaseStream();
        long remaining = baseStream.Length - baseStream.Position;
        // Each face offset takes 4 bytes, so a count larger than a quarter of the bytes left
        // cannot be real. For example, 40 bytes left allow at most 10 faces.
        if (faceCount < 0 || faceCount > remaining / 4)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
        }
        _faceCount = faceCount;
        _faceOffsets = new uint[_faceCount];
        for (int index = 0; index < _faceCount; index++)
        {
            _faceOffsets[index] = _reader.ReadBigEndianUInt32();
        }
        // The second accepted version carries three more 32-bit fields after the offsets; they are
        // read and discarded.
        if (131072 == version)
        {
            _reader.ReadBigEndianUInt32();
            _reader.ReadBigEndianUInt32();
            _reader.ReadBigEndianUInt32();
        }
        return true;
    }

    [SkipPort(true)]
    private SettingEntry[] ReadCollectionFaces()
    {
        if (_faceCount <= 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
        }
        List<SettingEntry> faces = new List<SettingEntry>();
        for (int faceIndex = 0; faceIndex < _faceCount; faceIndex++)
        {
            _reader.GetBaseStream().Position = _faceOffsets[faceIndex];
            int tableCount = ReadDirectoryHeader();
            if (tableCount <= 0)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
            }
            for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
            {
                HeaderRecord3 record = new HeaderRecord3(_reader);
                if (record.Signature == StringDecoder2.GetString(1580696750))
                {
                    int tableOffset = record.SecondValue;
                    long directoryPosition = _reader.GetBaseStream().Position;
                    _reader.GetBaseStream().Position = tableOffset;
                    ReadNameTable(tableOffset);
                    foreach (string name in _names.GetAllStrings(FieldKey.FullName))
                    {
                        _faceOffsetsByName[name] = _faceOffsets[faceIndex];
                    }
                    SettingEntry[] entries = _names.BuildCultureNames();
                    if (entries != null)
                    {
                        faces.AddRange(entries);
                    }
                    // Returns to the directory so the next 16-byte record is read from where the
                    // name table jump interrupted.
                    _reader.GetBaseStream().Position = directoryPosition;
                }
            }
        }
        return faces.ToArray();
    }

    [SkipPort(true)]
    private void ReadNameTable(int tableOffset)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        if (_reader.ReadBigEndianUInt16() != 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364641));
        }
        ushort recordCount = _reader.ReadBigEndianUInt16();
        ushort stringOffset = _reader.ReadBigEndianUInt16();
        var nameRecord = new TrueTypeFontReader.NameRecordReader(_reader, recordCount);
        // The position just past the records, restored at the end so the caller's stream is left
        // after the record array rather than inside the strings.
        int endPosition = (int)_reader.GetBaseStream().Position;
        _names = new StringCatalog();
        for (int index = 0; index < recordCount; index++)
        {
            nameRecord.ReadRecord();
            Encoding encoding = null;
            int platform = nameRecord.PlatformId;
            switch (platform)
            {
                case 0:
                    encoding = Encoding.BigEndianUnicode;
                    break;
                case 1:
                    if (nameRecord.EncodingId == 2)
                    {
                        encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
                    }
                    else if (nameRecord.EncodingId == 0 || nameRecord.EncodingId == 1 || nameRecord.EncodingId == 3 || nameRecord.EncodingId == 25)
                    {
                        encoding = Encoding.GetEncoding(1252);
                    }
                    break;
                case 3:
                    if (nameRecord.EncodingId == 4)
                    {
                        encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580466394));
                    }
                    else if (nameRecord.EncodingId == 1 || nameRecord.EncodingId == 10 || nameRecord.EncodingId == 0)
                    {
                        encoding = Encoding.BigEndianUnicode;
                    }
                    else
                    {
                        encoding = Encoding.GetEncoding(StringDecoder2.GetString(1580469560));
                    }
                    break;
            }
            if (encoding != null)
            {
                // String offsets are relative to the string area. For example, a table at 1000
                // with string offset 126 and record offset 20 reads from 1146.
                _reader.GetBaseStream().Position = (tableOffset + stringOffset + nameRecord.Offset);
                byte[] bytes = _reader.ReadBytes(nameRecord.Length);
                bool stripZeros = false;
                try
                {
                    // Reading WebName can throw for some encodings; a failure just leaves
                    // stripZeros false.
                    stripZeros = encoding.WebName == StringDecoder2.GetString(1580466394);
                }
                catch (Exception)
                {
                }
                string text;
                if (stripZeros)
                {
                    // For that one encoding, zero bytes are dropped before decoding, so "A\0B"
                    // decodes as "AB".
                    byte[] buffer = new byte[bytes.Length];
                    int length = 0;
                    foreach (byte value in bytes)
                    {
                        if (value != 0)
                        {
                            buffer[length++] = value;
                        }
                    }
                    text = encoding.GetString(buffer, 0, length);
                }
                else
                {
                    text = encoding.GetString(bytes);
                }
                // The first string for each pair of name ID and language ID wins; later duplicates
                // are ignored.
                if (_names.GetString((FieldKey)nameRecord.NameId, nameRecord.LanguageId) == null)
                {
                    _names.AddString((FieldKey)nameRecord.NameId, nameRecord.LanguageId, text);
                }
            }
        }
        _reader.GetBaseStream().Position = endPosition;
    }

    /// <summary>
    /// Writes the directory once to learn where data starts, then writes the tables, which fills in
    /// their records. It then rewinds and writes the directory again with the final offsets,
    /// lengths and checksums. The output must be seekable.
    /// </summary>
    private void WriteFont(bool includeOptional, Stream output)
    {
        _writer = new BinaryPacker(output);
        int dataOffset = WriteTableDirectory(includeOptional);
        _writer.GetStream().Position = dataOffset;
        WriteTables(includeOptional);
        _writer.GetStream().Position = 0L;
        WriteTableDirectory(includeOptional);
    }

    /// <summary>
    /// Writes the raw bytes of the table that marks a face as public straight to output. The
    /// settings must already be flagged public, and the table must exist in the selected face.
    /// </summary>
    internal void CopyGlyfTable(ItemSettings settings, Stream output)
    {
        if (settings == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559410));
        }
        if (output == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579559303));
        }
        if (!settings.GetIsPublic())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364738));
        }
        using (Stream input = settings.GetSession().OpenStream())
        {
            _reader = new ReaderAdapter(input);
            SelectFace(settings.GetAuthor());
            HeaderRecord3 record = TryGetTableRecord(StringDecoder2.GetString(1580594214));
            if (record == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580364786));
            }
            _reader.GetBaseStream().Position = record.SecondValue;
            byte[] data = new byte[record.ThirdValue];
            _reader.GetBaseStream().Read(data, 0, data.Length);
            output.Write(data, 0, data.Length);
        }
    }

    /// <summary>
    /// Decodes name records from one buffer that holds all of them. Each ReadRecord call consumes
    /// the next 12 bytes as six big-endian 16-bit values, so the bytes 0x00 0x03 read as 3.
    /// </summary>
    private sealed class NameRecordReader
    {
        public int PlatformId;
        public int EncodingId;
        public int LanguageId;
        public int NameId;
        public int Length;
        public int Offset;
        private byte[] _data;
        private int _position;

        public NameRecordReader(ReaderAdapter reader, int count)
        {
            _data = reader.ReadBytes(12 * count);
        }

        public void ReadRecord()
        {
            PlatformId = (_data[_position++] << 8) | _data[_position++];
            EncodingId = (_data[_position++] << 8) | _data[_position++];
            LanguageId = (_data[_position++] << 8) | _data[_position++];
            NameId = (_data[_position++] << 8) | _data[_position++];
            Length = (_data[_position++] << 8) | _data[_position++];
            Offset = (_data[_position++] << 8) | _data[_position++];
        }
    }
}

/// <summary>
/// Container for records of type 8 whose children are created as FlagRecord instances.
/// </summary>
internal sealed class DefaultFontEngine : RecordContainer
{
    protected override BinaryRecord10 CreateChild()
    {
        return new FlagRecord();
    }

    protected override ushort GetRecordType()
    {
        return 8;
    }
}

/// <summary>
/// Holds a fixed name as its source name; StreamKind always returns the default value.
/// </summary>
internal sealed class NamedSource : IItemHolder
{
    private readonly string _name;

    public NamedSource(string name)
    {
        _name = name;
    }

    public NodeKind6 StreamKind
    {
        get { return default; }
    }

    public string GetSourceName()
    {
        string name = _name;
        return name;
    }
}

/// <summary>
/// A membership test for characters, backed by a bool array that spans only from the lowest to the
/// highest character given. With no characters, _min stays at char.MaxValue and _max at 0, so the
/// array is empty and Contains always returns false.
/// </summary>
internal sealed class CharacterSet<T0>
{
    private readonly bool[] _flags;
    private readonly char _min;
    private readonly char _max;

    internal CharacterSet(ArraySlice<char> chars)
    {
        _min = char.MaxValue;
        _max = '\0';
        ArraySlice<char>.Enumerator2 enumerator = chars.GetEnumerator();
        while (enumerator.MoveNext())
        {
            char current = enumerator.GetCurrent();
            _min = (char)System.Math.Min((ushort)_min, (ushort)current);
            _max = (char)System.Math.Max((ushort)_max, (ushort)current);
        }
        // Sized max − min + 1. For example, 'a' and 'c' give min 97, max 99 and three slots, and
        // 'b' stays false.
        _flags = new bool[System.Math.Max(0, _max - _min + 1)];
        enumerator = chars.GetEnumerator();
        while (enumerator.MoveNext())
        {
            char current = enumerator.GetCurrent();
            _flags[current - _min] = true;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool Contains(char value)
    {
        // Casting to uint makes characters below _min wrap to huge values, so one bound check
        // rejects both sides. For example, '`' with min 97 gives 4294967295.
        uint offset = (uint)(value - _min);
        return offset < _flags.Length && _flags[offset];
    }
}
