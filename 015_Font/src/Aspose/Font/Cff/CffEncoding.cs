/*
 * Resolves glyphs for a CFF font by translating between glyph names, string IDs (SIDs), glyph
 * indices and one-byte character codes, reading and writing the charset and encoding arrays held
 * in the owning font's data. Names come from GetSidName, which uses a built-in table for SIDs up
 * to LastStandardStringId and the font's string index above that. Three name-keyed maps (to char
 * code, to glyph index, to SID) are built lazily from those arrays under double-checked locking
 * and then cached for the life of the object. The lookup methods read these maps, or the
 * SID-to-GID array directly, with a shared CodePointClassifier instance supplying the Unicode
 * side. The internal MapGlyphToCharCode overloads validate their arguments, write CodeToGid, then
 * hand off to UpdateMapping, which keeps the cached maps in step with the arrays and marks the
 * font modified.
 */
namespace Aspose.Font.Cff
{
    using System;
    using System.Linq;
    using System.Text;
    using Aspose.Font.CffDataProviders;
    using Aspose.Font.Exceptions;
    using Aspose.Font.Glyphs;

    /// <summary>
    /// Encoding table for Cff-based font. This class provides mapping between Unicode code points
    /// (Code2Gid) and character codes in the font (Char2Gid).
    /// </summary>
    /// <remarks>
    ///	<p>The encoding table in <see cref="CffEncoding"/> class shows how to determine the
    /// glyph that stands for a particular character. The table can have at most 256 entries
    /// (corresponding to character codes 0–255). Each entry identifies a glyph in the charset table
    /// for the CFF font program.
	/// </p>
    /// </remarks>
    /// <seealso cref="IFontEncoding"/>
    public class CffEncoding : IFontEncoding, ISupportsNameAddressing
    {
        /// <summary>
        /// Boundary SID between the built-in table and the font's string index. SIDs 0 to 390 come
        /// from StandardStrings, and SID n above it reads string index entry n - 391, so SID 391 is
        /// entry 0. The map builders loop up to this value plus the string index count, inclusive,
        /// which is the highest SID GetSidName accepts.
        /// </summary>
        private const int LastStandardStringId = 390;

        /// <summary>
        /// Owning font. Every array read or written here lives in its font data or CFF data, so
        /// changes made by the mapping methods are seen by any other code that reads that data.
        /// </summary>
        private readonly CffFont _font;
        /// <summary>
        /// Cache from glyph name to character code (0 to 255), built from CodeToSid by
        /// GetNameToCharCodeIndex. When several codes share a name, the lowest code is kept.
        /// </summary>
        private NameToCodeMap _nameToCharCodeIndex;
        /// <summary>
        /// Cache from glyph name to glyph index, built by GetNameToGidIndex. It holds the lowest
        /// glyph whose GidToSid entry equals the name's SID.
        /// </summary>
        private NameToCodeMap _nameToGidIndex;
        /// <summary>
        /// Cache from glyph name to SID, built by GetNameToSidIndex over every valid SID.
        /// </summary>
        private NameToCodeMap _nameToSidIndex;
        /// <summary>
        /// Built-in string table indexed by SID. It stays null until the StandardStrings getter
        /// first runs.
        /// </summary>
        private string[] _standardStrings;
        /// <summary>
        /// Guards the one-time build of _standardStrings.
        /// </summary>
        private object _standardStringsLock = new object();
        /// <summary>
        /// Shared by both GetNameToGidIndex and GetNameToSidIndex, so building one of those maps
        /// blocks the other's build until it finishes.
        /// </summary>
        private object _nameToIndexLock = new object();
        /// <summary>
        /// Guards the one-time build of _nameToCharCodeIndex.
        /// </summary>
        private object _charCodeIndexLock = new object();

        /// <summary>
        /// Builds no map or table here. Each one is built on its first request from the font data
        /// as it stands at that moment, so data loaded earlier is reflected in the first build.
        /// </summary>
        internal CffEncoding(CffFont font)
        {
            _font = font;
        }

        #region IFontEncoding implementation

        /// <summary>
        /// Finds Unicode code point, which represents specified <see cref="Aspose.Font.Glyphs.GlyphId"/>.
        /// In general case, multiple Unicode code points can be use to represent character specified by <paramref name="gid"/>,
        /// for example, if the character formed from several combining characters. This function returns "primary" one.
        /// If no codepoint is found, result is 0.
        /// </summary>
        /// <param name="gid">Character identifier (glyph).</param>
        /// <returns>Unicode code point corresponding to <paramref name="gid"/>.</returns>
        public uint GidToUnicode(GlyphId gid)
        {
            // Only name-based ids are handled: the glyph name carried in Value is passed to the
            // classifier. Any other GlyphId subtype gives 0, including the numeric GlyphUInt32Id
            // returned by DecodeToGid. A null gid also fails the `as` cast and gives 0.
            GlyphStringId nameGid = gid as GlyphStringId;
            if (nameGid != null)
                return CodePointClassifier.GetInstance().GetUnicode(nameGid.Value);
            return 0;
        }

        /// <summary>
        /// Associates Unicode character with a font glyph at requested charcode.
        /// </summary>
        /// <param name="gid">Glyph id.</param>
        /// <param name="charCode">Character code of an unicode point which is use to bind the <paramref name="gid"/>char code.</param>
        public void Encode(uint gid, uint charCode)
        {
            // Changing the encoding through the interface is not supported. The internal
            // MapGlyphToCharCode overloads are the way to change the mapping.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Encodes Unicode character to <see cref="Aspose.Font.Glyphs.GlyphId"/> representation of this character.
        /// If no valid mapping is found, <see cref="Aspose.Font.Glyphs.GlyphId.NotDefId"/> object is returned. 
        /// </summary>
        /// <param name="unicode">Unicode character.</param>
        /// <returns>Id of the character representing specified unicode character.</returns>
        public Aspose.Font.Glyphs.GlyphId UnicodeToGid(uint unicode)
        {
            // Classify returns how many candidate glyph names the classifier has for this code
            // point. The loop tries them by index in that order, and the first name that the char
            // code map holds with a nonzero code wins.
            int namesCount = CodePointClassifier.GetInstance().Classify(unicode);
            for (int i = 0; i < namesCount; i++)
            {
                string glyphName = CodePointClassifier.GetInstance().GetGlyphName(unicode, i);
                // The map is built on the first call only. Later iterations and calls get the
                // cached instance back.
                NameToCodeMap nameToCode = GetNameToCharCodeIndex();
                if (nameToCode.ContainsKey(glyphName))
                {
                    // A code of 0 is treated as "not mapped". Because the map keeps the lowest
                    // code for each name, a name that first appears at code 0 is never returned
                    // here.
                    if (nameToCode[glyphName] != 0)
                    {
                        // The result carries the glyph name rather than a numeric index. That
                        // makes it a GlyphStringId, which GidToUnicode can turn back into a code
                        // point.
                        return new GlyphStringId(glyphName);
                    }
                }
            }

            // Reached when the classifier offers no names, or when none of its names is mapped to
            // a nonzero code.
            return GlyphStringId.NotDefId;
        }

        /// <summary>
        /// Determines a glyph, corresponding to the specified character code.
        /// </summary>
        /// <param name="charCode">Character code.</param>
        /// <returns>If <paramref name="charCode"/> is valid, the <see cref="Aspose.Font.Glyphs.GlyphId"/> of the requested glyph;
        /// otherwise the <see cref="Aspose.Font.Glyphs.Glyph.NotDef"/>.</returns>
        public Aspose.Font.Glyphs.GlyphId DecodeToGid(uint charCode)
        {
            // Do not allow characters outside font character codes range.
            if (charCode >= _font.GetFontData().GetCharsetData().GetSidToGid().Length)
                return new GlyphUInt32Id(0);

            // The code is used directly as an index into the SID-to-GID array, and the stored
            // value becomes the numeric glyph id. The guard above turns any code at or past the
            // array length into glyph 0. For example, with a length of 400, charCode 500 gives
            // GlyphUInt32Id(0) instead of an index exception.
            return new GlyphUInt32Id(_font.GetFontData().GetCharsetData().GetSidToGid()[(int)charCode]);
        }

        /// <summary>
        /// Determines a glyph, corresponding to the specified character code and encoding parameters.
        /// </summary>
        /// <param name="parameters">Font encoding parameters.</param>
        /// <param name="charCode">Character code.</param>
        /// <returns>If <paramref name="charCode"/> is valid, <see cref="Aspose.Font.Glyphs.GlyphId"/> object is returned; otherwise - <see langword="null"/>.</returns>
        public Aspose.Font.Glyphs.GlyphId DecodeToGidParameterized(IEncodingParameters parameters, uint charCode)
        {
            // Parameterized decoding is not supported for this encoding.
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Gets the name to an encoding index.
        /// </summary>
        public NameToCodeMap GetNameToCharCodeIndex()
        {
            // The outer null test lets every call after the first return the cached map without
            // taking the lock.
            if (_nameToCharCodeIndex == null)
            {
                lock(_charCodeIndexLock)
                {
                    // The map is tested again under the lock because another thread may have
                    // finished the build while this one waited.
                    if(_nameToCharCodeIndex == null)
                    {
                        // The map is filled first and assigned to the field only once complete, so
                        // readers that pass the outer null test never see it half built.
                        NameToCodeMap charCodeMap = new NameToCodeMap();
                        // Scans all 256 codes, so CodeToSid must hold at least 256 entries. Codes
                        // that share a SID share a name, and ContainsKey keeps only the lowest
                        // such code. If any SID is out of range, GetSidName throws, the build is
                        // abandoned and the field stays null, so the next call retries.
                        for (int i = 0; i < 256; i++)
                        {
                            int sid = _font.GetFontData().GetEncodingData().CodeToSid[i];
                            string name = GetSidName(sid);
                            if (!charCodeMap.ContainsKey(name))
                                charCodeMap.Add(name, i);
                        }
                        // Publishing the map here, after the loop, is what the comment above
                        // relies on.
                        _nameToCharCodeIndex = charCodeMap;
                    }
                }
            }
            return _nameToCharCodeIndex;
        }

        #region ISupportsNameAddressing implementation

        /// <summary>
        /// Gets the name to a glyph index.
        /// </summary>
        public NameToCodeMap GetNameToGidIndex()
        {
            // Same lazy pattern as GetNameToCharCodeIndex: a lock-free fast path once the map
            // exists.
            if (_nameToGidIndex == null)
            {
                lock(_nameToIndexLock)
                {
                    // Rechecked under the shared lock because another thread may have built the
                    // map meanwhile.
                    if(_nameToGidIndex == null)
                    {
                        NameToCodeMap gidMap = new NameToCodeMap();
                        // Visits every SID that GetSidName accepts, from 0 to 390 plus the string
                        // index count. For each SID, the inner loop searches GidToSid for a glyph
                        // using it, so the build costs SIDs times glyphs. SIDs that no glyph uses
                        // get no entry.
                        for (int sid = 0; sid <= LastStandardStringId + _font.GetCffData().GetStringIndex().GetCount(); sid++)
                        {
                            ushort gid;
                            string name = GetSidName(sid);
                            // The ushort counter is compared against the array length. Each
                            // iteration re-fetches the array through the font data.
                            for (gid = 0; gid < _font.GetFontData().GetCharsetData().GetGidToSid().Length; gid++)
                            {
                                if (_font.GetFontData().GetCharsetData().GetGidToSid()[gid] == sid)
                                {
                                    // Adding and then breaking keeps only the lowest glyph index
                                    // that carries this SID.
                                    gidMap.Add(name, gid);
                                    break;
                                }
                            }
                        }
                        // Assigned only after the whole scan, so readers never see a partly filled
                        // map.
                        _nameToGidIndex = gidMap;
                    }
                }
            }
            return _nameToGidIndex;
        }

        /// <summary>
        /// Gets the name to a SID index.
        /// </summary>
        public NameToCodeMap GetNameToSidIndex()
        {
            // Lazy build with the same double-checked pattern as the GID map.
            if (_nameToSidIndex == null)
            {
                // Uses the same lock object as GetNameToGidIndex, so the two builds never run at
                // once.
                lock (_nameToIndexLock)
                {
                    if (_nameToSidIndex == null)
                    {
                        NameToCodeMap sidMap = new NameToCodeMap();
                        // Same SID range as the GID map: every SID from 0 through 390 plus the
                        // string index count.
                        for (int sid = 0; sid <= LastStandardStringId + _font.GetCffData().GetStringIndex().GetCount(); sid++)
                        {
                            string name = GetSidName(sid);
                            // Writes through the indexer while going up through the SIDs. When one
                            // name occurs at several SIDs, for example a string index entry equal
                            // to a built-in string, the value left is the one written last, which
                            // is the higher SID.
                            sidMap[name] = sid;
                        }
                        _nameToSidIndex = sidMap;
                    }
                }
            }
            return _nameToSidIndex;
        }

        /// <summary>
        /// Gets the name of the SID.
        /// </summary>
        /// <param name="sid">The SID.</param>
        public string GetSidName(int sid)
        {
            // SIDs up to 390 come from the built-in table. A negative SID indexes below zero, and
            // the array access then throws IndexOutOfRangeException.
            if (sid <= LastStandardStringId)
                return StandardStrings[sid];

            // Rejects SIDs past the last string index entry and reports both the SID and the
            // highest allowed value. With 10 entries the maximum is 400, so SID 401 throws
            // FontAgrumentException.
            if (sid > LastStandardStringId + _font.GetCffData().GetStringIndex().GetCount())
                throw ExceptionFactory.CreateException(typeof(FontAgrumentException), MessageFormatter.Create(
                    NameRecords.NameRecord1501.GetCode(), NameRecords.NameRecord1501.GetTemplate(),
                    new object[] { sid, LastStandardStringId + _font.GetCffData().GetStringIndex().GetCount() }));
            // Filled by GetEntryBounds, which gives the byte offset and length of the entry within
            // the index data.
            int offset, length;
            // String index entries are zero-based and start right after the built-in range. For
            // example, SID 395 minus 390 minus 1 gives entry 4.
            _font.GetCffData().GetStringIndex().GetEntryBounds(sid - LastStandardStringId - 1, out offset, out length);

            // The entry's bytes are decoded as ASCII. Under .NET's default ASCII fallback, any
            // byte above 127 comes out as '?'.
            string s = System.Text.Encoding.ASCII.GetString(_font.GetCffData().GetStringIndex().GetData(), offset, length);
            return s;
        }

        #endregion

        /// <summary>
        /// charset is used as a glyph index: it is checked against the CharStrings count, stored in
        /// CodeToGid and used to index GidToSid. In this overload the glyph name comes from the
        /// classifier's lookup on the code value itself.
        /// </summary>
        internal void MapGlyphToCharCode(uint charset, uint charCode)
        {
            // Validation comes before any write, so a rejected call leaves every array and map as
            // it was.
            ValidateArguments(charset, charCode);

            // CodeToGid is written here in each overload. UpdateMapping never touches it, so the
            // remaining arrays and the caches are updated in the next step.
            _font.GetFontData().GetEncodingData().CodeToGid[(int)charCode] = (ushort)charset;
            var name = CodePointClassifier.GetInstance().GetGlyphName(charCode);
            UpdateMapping(name, (ushort)charset, charCode);
        }

        /// <summary>
        /// Same as the first overload, except that the caller supplies the glyph name instead of
        /// the classifier.
        /// </summary>
        internal void MapGlyphToCharCode(uint charset, uint charCode, string glyphName)
        {
            ValidateArguments(charset, charCode);

            _font.GetFontData().GetEncodingData().CodeToGid[(int)charCode] = (ushort)charset;
            UpdateMapping(glyphName, (ushort)charset, charCode);
        }

        /// <summary>
        /// The caller supplies both the name and the SID, so no string id is looked up or created.
        /// The SID is written into the maps and arrays as given.
        /// </summary>
        internal void MapGlyphToCharCode(uint charset, uint charCode, string glyphName, ushort sid)
        {
            ValidateArguments(charset, charCode);

            _font.GetFontData().GetEncodingData().CodeToGid[(int)charCode] = (ushort)charset;
            UpdateMapping(glyphName, (ushort)charset, charCode, sid);
        }

        /// <summary>
        /// Two paths. A name already known to the SID map reuses its SID and rewrites the arrays. A
        /// new name gets a SID from CffFontUtil and is added to the three caches.
        /// </summary>
        private void UpdateMapping(string glyphName, ushort charset, uint charCode)
        {
            ushort secId;
            // Calling GetNameToSidIndex here also builds the map if needed. That guarantees the
            // field read directly on the next line is not null.
            if (GetNameToSidIndex().ContainsKey(glyphName))
            {
                // The SID is narrowed to ushort, which is the element type of the GidToSid and
                // CodeToSid arrays written below.
                secId = (ushort)_nameToSidIndex[glyphName];
                // Links the SID to the glyph in both directions and points the code at that SID.
                // For example, a name at SID 400 mapped to glyph 5 at code 65 gives
                // SidToGid[400]=5, GidToSid[5]=400 and CodeToSid[65]=400.
                _font.GetFontData().GetCharsetData().GetSidToGid()[secId] = charset;
                _font.GetFontData().GetCharsetData().GetGidToSid()[charset] = secId;
                _font.GetFontData().GetEncodingData().CodeToSid[(int)charCode] = secId;
                // AddOrUpdate replaces any earlier entry. After this call the name maps to this
                // code and glyph even if a lower code or glyph held it before.
                GetNameToCharCodeIndex().AddOrUpdate(glyphName, (int)charCode);
                GetNameToGidIndex().AddOrUpdate(glyphName, charset);
                // Flags the font as changed so its data is treated as modified from here on.
                _font.MarkModified();
                return;
            }

            // This branch is only for names with no SID yet. Setting the font-wide strategy before
            // GetStringId affects how that call treats the string index, and the setting stays on
            // CommonFontsSettings after this method returns.
            _font.CommonFontsSettings.UpdateStringsStrategy = CffUpdateStringIndexStrategy.SearchForDuplicates;
            // The SID returned for the name is narrowed to ushort.
            secId = (ushort)CffFontUtil.GetStringId(_font, glyphName);
            // Add is used because the ContainsKey test above showed the name is absent from the
            // SID map.
            GetNameToSidIndex().Add(glyphName, secId);
            GetNameToGidIndex().Add(glyphName, charset);
            GetNameToCharCodeIndex().Add(glyphName, (int)charCode);
            _font.MarkModified();
        }

        /// <summary>
        /// Variant that takes the caller's SID. If the name is already known, its SID entry is
        /// replaced by the given one.
        /// </summary>
        private void UpdateMapping(string glyphName, ushort charset, uint charCode, ushort secId)
        {
            if (GetNameToSidIndex().ContainsKey(glyphName))
            {
                // _nameToSidIndex is non-null here because GetNameToSidIndex was called on the
                // line above.
                if (_nameToSidIndex[glyphName] != secId)
                    _nameToSidIndex[glyphName] = secId;

                // Same three array writes as the other overload, but using the caller's SID rather
                // than the one already stored for the name.
                _font.GetFontData().GetCharsetData().GetSidToGid()[secId] = charset;
                _font.GetFontData().GetCharsetData().GetGidToSid()[charset] = secId;
                _font.GetFontData().GetEncodingData().CodeToSid[(int)charCode] = secId;
                // Both caches are overwritten so they agree with the arrays just written.
                GetNameToCharCodeIndex().AddOrUpdate(glyphName, (int)charCode);
                GetNameToGidIndex().AddOrUpdate(glyphName, charset);
                _font.MarkModified();
                return;
            }

            // The name is new to the SID map, so all three caches get an entry for it with the
            // given SID, glyph and code.
            GetNameToSidIndex().Add(glyphName, secId);
            GetNameToGidIndex().Add(glyphName, charset);
            GetNameToCharCodeIndex().Add(glyphName, (int)charCode);
            _font.MarkModified();
        }

        /// <summary>
        /// Codes must fit the 256-entry encoding, 0 to 255. The glyph index must be between 1 and
        /// the CharStrings count minus 1; because it is unsigned, `&lt;= 0` only catches 0. For
        /// example, with 100 glyphs the values 1 to 99 pass, and the message reports the bounds 1
        /// and 99.
        /// </summary>
        private void ValidateArguments(uint charset, uint charCode)
        {
            if (charCode > 255)
                throw ExceptionFactory.CreateException(typeof(FontAgrumentException), MessageFormatter.Create(
                    NameRecords.NameRecord1502.GetCode(), NameRecords.NameRecord1502.GetTemplate(), new object[] { charCode }));
            if (charset <= 0 || charset >= (_font.GetFontData().GetCharStrings().GetCount()))
                throw ExceptionFactory.CreateException(typeof(FontAgrumentException), MessageFormatter.Create(
                    NameRecords.NameRecord1503.GetCode(), NameRecords.NameRecord1503.GetTemplate(),
                    new object[] { 1, _font.GetFontData().GetCharStrings().GetCount() - 1 }));
        }

        /// <summary>
        /// Gets the standard strings.
        /// </summary>
        /// <value>
        /// The standard strings.
        /// </value>
        protected string[] StandardStrings
        {
            // Lazily built table, read by GetSidName for every SID up to 390.
            get
            {
                if (_standardStrings == null)
                {
                    // Only one thread allocates and fills the table; the inner null test below
                    // skips the work for a thread that waited.
                    lock (_standardStringsLock)
                    {
                        if (_standardStrings == null)
                        {
                            // 391 slots, one for each SID from 0 through LastStandardStringId.
                            _standardStrings = new string[391];
                            // Fills the slots of the array just assigned to the field.
                            FillStandardStrings();
                        }
                    }
                }

                return _standardStrings;
            }
        }

        /// <summary>
        /// Fills every slot from 0 to 390 with a string from StringDecoder. The slot index is the
        /// SID that GetSidName looks up, so each line must keep its index.
        /// </summary>
        private void FillStandardStrings()
        {
            // Slot 0, the lowest SID. The map builders resolve this name first in their SID loops.
            _standardStrings[0] = StringDecoder.GetString(1905224490);
            _standardStrings[1] = StringDecoder.GetString(1905224500);
            _standardStrings[2] = StringDecoder.GetString(1905224512);
            _standardStrings[3] = StringDecoder.GetString(1905224525);
            _standardStrings[4] = StringDecoder.GetString(1905224540);
            _standardStrings[5] = StringDecoder.GetString(1905224557);
            _standardStrings[6] = StringDecoder.GetString(1905224574);
            _standardStrings[7] = StringDecoder.GetString(1905224584);
            _standardStrings[8] = StringDecoder.GetString(1905224600);
            _standardStrings[9] = StringDecoder.GetString(1905224617);
            _standardStrings[10] = StringDecoder.GetString(1905224633);
            _standardStrings[11] = StringDecoder.GetString(1905224654);
            _standardStrings[12] = StringDecoder.GetString(1905224665);
            _standardStrings[13] = StringDecoder.GetString(1905224676);
            _standardStrings[14] = StringDecoder.GetString(1905224688);
            _standardStrings[15] = StringDecoder.GetString(1905224701);
            _standardStrings[16] = StringDecoder.GetString(1905224718);
            _standardStrings[17] = StringDecoder.GetString(1905224730);
            _standardStrings[18] = StringDecoder.GetString(1905224737);
            _standardStrings[19] = StringDecoder.GetString(1905224751);
            _standardStrings[20] = StringDecoder.GetString(1905224757);
            _standardStrings[21] = StringDecoder.GetString(1905224769);
            _standardStrings[22] = StringDecoder.GetString(1905224780);
            _standardStrings[23] = StringDecoder.GetString(1905224795);
            _standardStrings[24] = StringDecoder.GetString(1905224801);
            _standardStrings[25] = StringDecoder.GetString(1905224813);
            _standardStrings[26] = StringDecoder.GetString(1905224825);
            _standardStrings[27] = StringDecoder.GetString(1905224836);
            _standardStrings[28] = StringDecoder.GetString(1905224848);
            _standardStrings[29] = StringDecoder.GetString(1905224864);
            _standardStrings[30] = StringDecoder.GetString(1905224879);
            _standardStrings[31] = StringDecoder.GetString(1905224891);
            _standardStrings[32] = StringDecoder.GetString(1905224901);
            _standardStrings[33] = StringDecoder.GetString(1905224916);
            _standardStrings[34] = StringDecoder.GetString(1905224925);
            _standardStrings[35] = StringDecoder.GetString(1905224933);
            _standardStrings[36] = StringDecoder.GetString(1905224941);
            _standardStrings[37] = StringDecoder.GetString(1905224949);
            _standardStrings[38] = StringDecoder.GetString(1905224957);
            _standardStrings[39] = StringDecoder.GetString(1905224965);
            _standardStrings[40] = StringDecoder.GetString(1905224973);
            _standardStrings[41] = StringDecoder.GetString(1905224981);
            _standardStrings[42] = StringDecoder.GetString(1905224989);
            _standardStrings[43] = StringDecoder.GetString(1905224997);
            _standardStrings[44] = StringDecoder.GetString(1905225005);
            _standardStrings[45] = StringDecoder.GetString(1905225013);
            _standardStrings[46] = StringDecoder.GetString(1905225021);
            _standardStrings[47] = StringDecoder.GetString(1905225029);
            _standardStrings[48] = StringDecoder.GetString(1905225037);
            _standardStrings[49] = StringDecoder.GetString(1905225045);
            _standardStrings[50] = StringDecoder.GetString(1905225053);
            _standardStrings[51] = StringDecoder.GetString(1905225061);
            _standardStrings[52] = StringDecoder.GetString(1905225069);
            _standardStrings[53] = StringDecoder.GetString(1905225077);
            _standardStrings[54] = StringDecoder.GetString(1905225085);
            _standardStrings[55] = StringDecoder.GetString(1905225093);
            _standardStrings[56] = StringDecoder.GetString(1905225101);
            _standardStrings[57] = StringDecoder.GetString(1905225109);
            _standardStrings[58] = StringDecoder.GetString(1905225117);
            _standardStrings[59] = StringDecoder.GetString(1905225125);
            _standardStrings[60] = StringDecoder.GetString(1905225133);
            _standardStrings[61] = StringDecoder.GetString(1905225155);
            _standardStrings[62] = StringDecoder.GetString(1905225171);
            _standardStrings[63] = StringDecoder.GetString(1905225190);
            _standardStrings[64] = StringDecoder.GetString(1905225204);
            _standardStrings[65] = StringDecoder.GetString(1905225221);
            _standardStrings[66] = StringDecoder.GetString(1905225237);
            _standardStrings[67] = StringDecoder.GetString(1905225245);
            _standardStrings[68] = StringDecoder.GetString(1905225253);
            _standardStrings[69] = StringDecoder.GetString(1905225261);
            _standardStrings[70] = StringDecoder.GetString(1905225269);
            _standardStrings[71] = StringDecoder.GetString(1905225277);
            _standardStrings[72] = StringDecoder.GetString(1905225285);
            _standardStrings[73] = StringDecoder.GetString(1905225293);
            _standardStrings[74] = StringDecoder.GetString(1905225301);
            _standardStrings[75] = StringDecoder.GetString(1905225309);
            _standardStrings[76] = StringDecoder.GetString(1905225317);
            _standardStrings[77] = StringDecoder.GetString(1905225325);
            _standardStrings[78] = StringDecoder.GetString(1905225333);
            _standardStrings[79] = StringDecoder.GetString(1905225341);
            _standardStrings[80] = StringDecoder.GetString(1905225349);
            _standardStrings[81] = StringDecoder.GetString(1905225357);
            _standardStrings[82] = StringDecoder.GetString(1905225365);
            _standardStrings[83] = StringDecoder.GetString(1905225373);
            _standardStrings[84] = StringDecoder.GetString(1905225381);
            _standardStrings[85] = StringDecoder.GetString(1905225389);
            _standardStrings[86] = StringDecoder.GetString(1905225397);
            _standardStrings[87] = StringDecoder.GetString(1905225405);
            _standardStrings[88] = StringDecoder.GetString(1905225413);
            _standardStrings[89] = StringDecoder.GetString(1905225421);
            _standardStrings[90] = StringDecoder.GetString(1905225429);
            _standardStrings[91] = StringDecoder.GetString(1905225437);
            _standardStrings[92] = StringDecoder.GetString(1905225445);
            _standardStrings[93] = StringDecoder.GetString(1905225461);
            _standardStrings[94] = StringDecoder.GetString(1905225475);
            _standardStrings[95] = StringDecoder.GetString(1905225488);
            _standardStrings[96] = StringDecoder.GetString(1905225505);
            _standardStrings[97] = StringDecoder.GetString(1905225526);
            _standardStrings[98] = StringDecoder.GetString(1905225533);
            _standardStrings[99] = StringDecoder.GetString(1905225548);
            _standardStrings[100] = StringDecoder.GetString(1905225567);
            _standardStrings[101] = StringDecoder.GetString(1905225573);
            _standardStrings[102] = StringDecoder.GetString(1905225590);
            _standardStrings[103] = StringDecoder.GetString(1905225600);
            _standardStrings[104] = StringDecoder.GetString(1905225619);
            _standardStrings[105] = StringDecoder.GetString(1905225633);
            _standardStrings[106] = StringDecoder.GetString(1905225652);
            _standardStrings[107] = StringDecoder.GetString(1905225672);
            _standardStrings[108] = StringDecoder.GetString(1905225692);
            _standardStrings[109] = StringDecoder.GetString(1905225713);
            _standardStrings[110] = StringDecoder.GetString(1905225726);
            _standardStrings[111] = StringDecoder.GetString(1905225735);
            _standardStrings[112] = StringDecoder.GetString(1905225744);
            _standardStrings[113] = StringDecoder.GetString(1905225757);
            _standardStrings[114] = StringDecoder.GetString(1905225773);
            _standardStrings[115] = StringDecoder.GetString(1905225798);
            _standardStrings[116] = StringDecoder.GetString(1905225814);
            _standardStrings[117] = StringDecoder.GetString(1905225827);
            _standardStrings[118] = StringDecoder.GetString(1905225844);
            _standardStrings[119] = StringDecoder.GetString(1905225867);
            _standardStrings[120] = StringDecoder.GetString(1905225887);
            _standardStrings[121] = StringDecoder.GetString(1905225904);
            _standardStrings[122] = StringDecoder.GetString(1905225923);
            _standardStrings[123] = StringDecoder.GetString(1905225937);
            _standardStrings[124] = StringDecoder.GetString(1905225956);
            _standardStrings[125] = StringDecoder.GetString(1905225968);
            _standardStrings[126] = StringDecoder.GetString(1905225980);
            _standardStrings[127] = StringDecoder.GetString(1905225997);
            _standardStrings[128] = StringDecoder.GetString(1905226009);
            _standardStrings[129] = StringDecoder.GetString(1905226026);
            _standardStrings[130] = StringDecoder.GetString(1905226038);
            _standardStrings[131] = StringDecoder.GetString(1905226054);
            _standardStrings[132] = StringDecoder.GetString(1905226065);
            _standardStrings[133] = StringDecoder.GetString(1905226076);
            _standardStrings[134] = StringDecoder.GetString(1905226094);
            _standardStrings[135] = StringDecoder.GetString(1905226109);
            _standardStrings[136] = StringDecoder.GetString(1905226126);
            _standardStrings[137] = StringDecoder.GetString(1905226138);
            _standardStrings[138] = StringDecoder.GetString(1905226151);
            _standardStrings[139] = StringDecoder.GetString(1905226156);
            _standardStrings[140] = StringDecoder.GetString(1905226178);
            _standardStrings[141] = StringDecoder.GetString(1905226191);
            _standardStrings[142] = StringDecoder.GetString(1905226200);
            _standardStrings[143] = StringDecoder.GetString(1905226209);
            _standardStrings[144] = StringDecoder.GetString(1905226228);
            _standardStrings[145] = StringDecoder.GetString(1905226237);
            _standardStrings[146] = StringDecoder.GetString(1905226252);
            _standardStrings[147] = StringDecoder.GetString(1905226265);
            _standardStrings[148] = StringDecoder.GetString(1905226282);
            _standardStrings[149] = StringDecoder.GetString(1905226291);
            _standardStrings[150] = StringDecoder.GetString(1905226304);
            _standardStrings[151] = StringDecoder.GetString(1905226326);
            _standardStrings[152] = StringDecoder.GetString(1905226343);
            _standardStrings[153] = StringDecoder.GetString(1905226348);
            _standardStrings[154] = StringDecoder.GetString(1905226364);
            _standardStrings[155] = StringDecoder.GetString(1905226378);
            _standardStrings[156] = StringDecoder.GetString(1905226388);
            _standardStrings[157] = StringDecoder.GetString(1905226405);
            _standardStrings[158] = StringDecoder.GetString(1905226417);
            _standardStrings[159] = StringDecoder.GetString(1905226438);
            _standardStrings[160] = StringDecoder.GetString(1905226451);
            _standardStrings[161] = StringDecoder.GetString(1905226467);
            _standardStrings[162] = StringDecoder.GetString(1905226476);
            _standardStrings[163] = StringDecoder.GetString(1905226488);
            _standardStrings[164] = StringDecoder.GetString(1905226508);
            _standardStrings[165] = StringDecoder.GetString(1905226530);
            _standardStrings[166] = StringDecoder.GetString(1905226547);
            _standardStrings[167] = StringDecoder.GetString(1905226559);
            _standardStrings[168] = StringDecoder.GetString(1905226565);
            _standardStrings[169] = StringDecoder.GetString(1905226580);
            _standardStrings[170] = StringDecoder.GetString(1905226600);
            _standardStrings[171] = StringDecoder.GetString(1905226616);
            _standardStrings[172] = StringDecoder.GetString(1905226629);
            _standardStrings[173] = StringDecoder.GetString(1905226651);
            _standardStrings[174] = StringDecoder.GetString(1905226667);
            _standardStrings[175] = StringDecoder.GetString(1905226676);
            _standardStrings[176] = StringDecoder.GetString(1905226688);
            _standardStrings[177] = StringDecoder.GetString(1905226701);
            _standardStrings[178] = StringDecoder.GetString(1905226716);
            _standardStrings[179] = StringDecoder.GetString(1905226729);
            _standardStrings[180] = StringDecoder.GetString(1905226751);
            _standardStrings[181] = StringDecoder.GetString(1905226767);
            _standardStrings[182] = StringDecoder.GetString(1905226776);
            _standardStrings[183] = StringDecoder.GetString(1905226789);
            _standardStrings[184] = StringDecoder.GetString(1905226811);
            _standardStrings[185] = StringDecoder.GetString(1905226827);
            _standardStrings[186] = StringDecoder.GetString(1905226836);
            _standardStrings[187] = StringDecoder.GetString(1905226849);
            _standardStrings[188] = StringDecoder.GetString(1905226866);
            _standardStrings[189] = StringDecoder.GetString(1905226880);
            _standardStrings[190] = StringDecoder.GetString(1905226896);
            _standardStrings[191] = StringDecoder.GetString(1905226909);
            _standardStrings[192] = StringDecoder.GetString(1905226926);
            _standardStrings[193] = StringDecoder.GetString(1905226939);
            _standardStrings[194] = StringDecoder.GetString(1905226948);
            _standardStrings[195] = StringDecoder.GetString(1905226970);
            _standardStrings[196] = StringDecoder.GetString(1905226986);
            _standardStrings[197] = StringDecoder.GetString(1905226999);
            _standardStrings[198] = StringDecoder.GetString(1905227008);
            _standardStrings[199] = StringDecoder.GetString(1905227024);
            _standardStrings[200] = StringDecoder.GetString(1905227037);
            _standardStrings[201] = StringDecoder.GetString(1905227054);
            _standardStrings[202] = StringDecoder.GetString(1905227068);
            _standardStrings[203] = StringDecoder.GetString(1905227084);
            _standardStrings[204] = StringDecoder.GetString(1905227097);
            _standardStrings[205] = StringDecoder.GetString(1905227109);
            _standardStrings[206] = StringDecoder.GetString(1905227126);
            _standardStrings[207] = StringDecoder.GetString(1905227137);
            _standardStrings[208] = StringDecoder.GetString(1905227154);
            _standardStrings[209] = StringDecoder.GetString(1905227168);
            _standardStrings[210] = StringDecoder.GetString(1905227184);
            _standardStrings[211] = StringDecoder.GetString(1905227197);
            _standardStrings[212] = StringDecoder.GetString(1905227214);
            _standardStrings[213] = StringDecoder.GetString(1905227228);
            _standardStrings[214] = StringDecoder.GetString(1905227244);
            _standardStrings[215] = StringDecoder.GetString(1905227257);
            _standardStrings[216] = StringDecoder.GetString(1905227274);
            _standardStrings[217] = StringDecoder.GetString(1905227287);
            _standardStrings[218] = StringDecoder.GetString(1905227301);
            _standardStrings[219] = StringDecoder.GetString(1905227317);
            _standardStrings[220] = StringDecoder.GetString(1905227334);
            _standardStrings[221] = StringDecoder.GetString(1905227347);
            _standardStrings[222] = StringDecoder.GetString(1905227356);
            _standardStrings[223] = StringDecoder.GetString(1905227369);
            _standardStrings[224] = StringDecoder.GetString(1905227391);
            _standardStrings[225] = StringDecoder.GetString(1905227407);
            _standardStrings[226] = StringDecoder.GetString(1905227416);
            _standardStrings[227] = StringDecoder.GetString(1905227429);
            _standardStrings[228] = StringDecoder.GetString(1905227445);
            _standardStrings[229] = StringDecoder.GetString(1905227462);
            _standardStrings[230] = StringDecoder.GetString(1905227476);
            _standardStrings[231] = StringDecoder.GetString(1905227500);
            _standardStrings[232] = StringDecoder.GetString(1905227521);
            _standardStrings[233] = StringDecoder.GetString(1905227546);
            _standardStrings[234] = StringDecoder.GetString(1905227567);
            _standardStrings[235] = StringDecoder.GetString(1905227580);
            _standardStrings[236] = StringDecoder.GetString(1905227604);
            _standardStrings[237] = StringDecoder.GetString(1905227629);
            _standardStrings[238] = StringDecoder.GetString(1905227654);
            _standardStrings[239] = StringDecoder.GetString(1905227675);
            _standardStrings[240] = StringDecoder.GetString(1905227694);
            _standardStrings[241] = StringDecoder.GetString(1905227708);
            _standardStrings[242] = StringDecoder.GetString(1905227730);
            _standardStrings[243] = StringDecoder.GetString(1905227750);
            _standardStrings[244] = StringDecoder.GetString(1905227765);
            _standardStrings[245] = StringDecoder.GetString(1905227784);
            _standardStrings[246] = StringDecoder.GetString(1905227806);
            _standardStrings[247] = StringDecoder.GetString(1905227826);
            _standardStrings[248] = StringDecoder.GetString(1905227846);
            _standardStrings[249] = StringDecoder.GetString(1905227861);
            _standardStrings[250] = StringDecoder.GetString(1905227881);
            _standardStrings[251] = StringDecoder.GetString(1905227911);
            _standardStrings[252] = StringDecoder.GetString(1905227928);
            _standardStrings[253] = StringDecoder.GetString(1905227948);
            _standardStrings[254] = StringDecoder.GetString(1905227964);
            _standardStrings[255] = StringDecoder.GetString(1905227980);
            _standardStrings[256] = StringDecoder.GetString(1905228003);
            _standardStrings[257] = StringDecoder.GetString(1905228019);
            _standardStrings[258] = StringDecoder.GetString(1905228035);
            _standardStrings[259] = StringDecoder.GetString(1905228051);
            _standardStrings[260] = StringDecoder.GetString(1905228067);
            _standardStrings[261] = StringDecoder.GetString(1905228083);
            _standardStrings[262] = StringDecoder.GetString(1905228099);
            _standardStrings[263] = StringDecoder.GetString(1905228115);

            // Slots continue in SID order. The position of each string fixes the SID it is given.
            _standardStrings[264] = StringDecoder.GetString(1905228131);
            _standardStrings[265] = StringDecoder.GetString(1905228147);
            _standardStrings[266] = StringDecoder.GetString(1905228163);
            _standardStrings[267] = StringDecoder.GetString(1905228168);
            _standardStrings[268] = StringDecoder.GetString(1905228182);
            _standardStrings[269] = StringDecoder.GetString(1905228188);
            _standardStrings[270] = StringDecoder.GetString(1905228212);
            _standardStrings[271] = StringDecoder.GetString(1905228237);
            _standardStrings[272] = StringDecoder.GetString(1905228263);
            _standardStrings[273] = StringDecoder.GetString(1905228280);
            _standardStrings[274] = StringDecoder.GetString(1905228297);
            _standardStrings[275] = StringDecoder.GetString(1905228314);
            _standardStrings[276] = StringDecoder.GetString(1905228327);
            _standardStrings[277] = StringDecoder.GetString(1905228336);
            _standardStrings[278] = StringDecoder.GetString(1905228349);
            _standardStrings[279] = StringDecoder.GetString(1905228366);
            _standardStrings[280] = StringDecoder.GetString(1905228379);
            _standardStrings[281] = StringDecoder.GetString(1905228388);
            _standardStrings[282] = StringDecoder.GetString(1905228401);
            _standardStrings[283] = StringDecoder.GetString(1905228418);
            _standardStrings[284] = StringDecoder.GetString(1905228431);
            _standardStrings[285] = StringDecoder.GetString(1905228440);
            _standardStrings[286] = StringDecoder.GetString(1905228453);
            _standardStrings[287] = StringDecoder.GetString(1905228470);
            _standardStrings[288] = StringDecoder.GetString(1905228483);
            _standardStrings[289] = StringDecoder.GetString(1905228492);
            _standardStrings[290] = StringDecoder.GetString(1905228505);
            _standardStrings[291] = StringDecoder.GetString(1905228522);
            _standardStrings[292] = StringDecoder.GetString(1905228535);
            _standardStrings[293] = StringDecoder.GetString(1905228544);
            _standardStrings[294] = StringDecoder.GetString(1905228557);
            _standardStrings[295] = StringDecoder.GetString(1905228574);
            _standardStrings[296] = StringDecoder.GetString(1905228587);
            _standardStrings[297] = StringDecoder.GetString(1905228596);
            _standardStrings[298] = StringDecoder.GetString(1905228609);
            _standardStrings[299] = StringDecoder.GetString(1905228626);
            _standardStrings[300] = StringDecoder.GetString(1905228639);
            _standardStrings[301] = StringDecoder.GetString(1905228659);
            _standardStrings[302] = StringDecoder.GetString(1905228675);
            _standardStrings[303] = StringDecoder.GetString(1905228684);
            _standardStrings[304] = StringDecoder.GetString(1905228701);
            _standardStrings[305] = StringDecoder.GetString(1905228727);
            _standardStrings[306] = StringDecoder.GetString(1905228746);
            _standardStrings[307] = StringDecoder.GetString(1905228760);
            _standardStrings[308] = StringDecoder.GetString(1905228782);
            _standardStrings[309] = StringDecoder.GetString(1905228796);
            _standardStrings[310] = StringDecoder.GetString(1905228816);
            _standardStrings[311] = StringDecoder.GetString(1905228833);
            _standardStrings[312] = StringDecoder.GetString(1905228854);
            _standardStrings[313] = StringDecoder.GetString(1905228875);
            _standardStrings[314] = StringDecoder.GetString(1905228889);
            _standardStrings[315] = StringDecoder.GetString(1905228910);
            _standardStrings[316] = StringDecoder.GetString(1905228931);
            _standardStrings[317] = StringDecoder.GetString(1905228945);
            _standardStrings[318] = StringDecoder.GetString(1905228961);
            _standardStrings[319] = StringDecoder.GetString(1905228980);
            _standardStrings[320] = StringDecoder.GetString(1905229004);
            _standardStrings[321] = StringDecoder.GetString(1905229020);
            _standardStrings[322] = StringDecoder.GetString(1905229043);
            _standardStrings[323] = StringDecoder.GetString(1905229057);
            _standardStrings[324] = StringDecoder.GetString(1905229076);
            _standardStrings[325] = StringDecoder.GetString(1905229095);
            _standardStrings[326] = StringDecoder.GetString(1905229111);
            _standardStrings[327] = StringDecoder.GetString(1905229130);
            _standardStrings[328] = StringDecoder.GetString(1905229145);
            _standardStrings[329] = StringDecoder.GetString(1905229164);
            _standardStrings[330] = StringDecoder.GetString(1905229186);
            _standardStrings[331] = StringDecoder.GetString(1905229206);
            _standardStrings[332] = StringDecoder.GetString(1905229226);
            _standardStrings[333] = StringDecoder.GetString(1905229241);
            _standardStrings[334] = StringDecoder.GetString(1905229260);
            _standardStrings[335] = StringDecoder.GetString(1905229282);
            _standardStrings[336] = StringDecoder.GetString(1905229296);
            _standardStrings[337] = StringDecoder.GetString(1905229316);
            _standardStrings[338] = StringDecoder.GetString(1905229339);
            _standardStrings[339] = StringDecoder.GetString(1905229358);
            _standardStrings[340] = StringDecoder.GetString(1905229372);
            _standardStrings[341] = StringDecoder.GetString(1905229392);
            _standardStrings[342] = StringDecoder.GetString(1905229412);
            _standardStrings[343] = StringDecoder.GetString(1905229435);
            _standardStrings[344] = StringDecoder.GetString(1905229454);
            _standardStrings[345] = StringDecoder.GetString(1905229475);
            _standardStrings[346] = StringDecoder.GetString(1905229492);
            _standardStrings[347] = StringDecoder.GetString(1905229512);
            _standardStrings[348] = StringDecoder.GetString(1905229534);
            _standardStrings[349] = StringDecoder.GetString(1905229548);
            _standardStrings[350] = StringDecoder.GetString(1905229575);
            _standardStrings[351] = StringDecoder.GetString(1905229589);
            _standardStrings[352] = StringDecoder.GetString(1905229614);
            _standardStrings[353] = StringDecoder.GetString(1905229631);
            _standardStrings[354] = StringDecoder.GetString(1905229641);
            _standardStrings[355] = StringDecoder.GetString(1905229661);
            _standardStrings[356] = StringDecoder.GetString(1905229683);
            _standardStrings[357] = StringDecoder.GetString(1905229697);
            _standardStrings[358] = StringDecoder.GetString(1905229720);
            _standardStrings[359] = StringDecoder.GetString(1905229741);
            _standardStrings[360] = StringDecoder.GetString(1905229763);
            _standardStrings[361] = StringDecoder.GetString(1905229777);
            _standardStrings[362] = StringDecoder.GetString(1905229800);
            _standardStrings[363] = StringDecoder.GetString(1905229821);
            _standardStrings[364] = StringDecoder.GetString(1905213452);
            _standardStrings[365] = StringDecoder.GetString(1905213474);
            _standardStrings[366] = StringDecoder.GetString(1905213488);
            _standardStrings[367] = StringDecoder.GetString(1905213510);
            _standardStrings[368] = StringDecoder.GetString(1905213529);
            _standardStrings[369] = StringDecoder.GetString(1905213551);
            _standardStrings[370] = StringDecoder.GetString(1905213568);
            _standardStrings[371] = StringDecoder.GetString(1905213586);
            _standardStrings[372] = StringDecoder.GetString(1905213600);
            _standardStrings[373] = StringDecoder.GetString(1905213622);
            _standardStrings[374] = StringDecoder.GetString(1905213636);
            _standardStrings[375] = StringDecoder.GetString(1905213663);
            _standardStrings[376] = StringDecoder.GetString(1905213680);
            _standardStrings[377] = StringDecoder.GetString(1905213702);
            _standardStrings[378] = StringDecoder.GetString(1905213719);
            _standardStrings[379] = StringDecoder.GetString(1905213736);
            _standardStrings[380] = StringDecoder.GetString(1905213754);
            _standardStrings[381] = StringDecoder.GetString(1905213764);
            _standardStrings[382] = StringDecoder.GetString(1905213782);
            _standardStrings[383] = StringDecoder.GetString(1905213792);
            _standardStrings[384] = StringDecoder.GetString(1905213804);
            _standardStrings[385] = StringDecoder.GetString(1905213819);
            _standardStrings[386] = StringDecoder.GetString(1905213830);
            _standardStrings[387] = StringDecoder.GetString(1905213842);
            _standardStrings[388] = StringDecoder.GetString(1905213855);
            _standardStrings[389] = StringDecoder.GetString(1905213865);
            // The last slot, at index 390, equals LastStandardStringId, so every SID that
            // GetSidName sends to this table has a value.
            _standardStrings[390] = StringDecoder.GetString(1905213877);
        }
    }
}
