/*
 * Builds a Type 1 font object from a FontDefinition by reading the font program and any metrics
 * file it names. LoadFont first sorts the definition's files into text, binary, metrics and extra
 * metrics roles and sets flags in the shared ParseOptions. ReadFont then runs up to three parsers
 * in order: ContainerTable over the first part, ElementCollector over the second part, and
 * LexerRoot over a metrics file. Each parser gets this factory as host only while it runs, and
 * VisitNode routes a parser state to ApplyContainer, ApplyElements or ApplyMetrics by its runtime
 * type. ApplyToken and the Get helpers turn key/value tokens into typed values, falling back to
 * int.MinValue, double.MinValue, false, an empty string or an empty array when a token has the
 * wrong kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Font;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Sources;
using Aspose.Font.Type1;

/// <summary>
/// Position is not declared here, so it comes from FontLoader. The IFontVisitor interface lets the
/// parsers created below be given this instance as host. One instance carries state through a load:
/// ApplyDefinition sets the four file fields and options, LoadFont sets currentFont, and the later
/// steps read them.
/// </summary>
internal sealed class Type1FontFactory : FontLoader, IFontVisitor {
    #region Patterns for parsing .afm files

    //Character metrics pattern
    private static Regex charMetricsPattern = new Regex(StringDecoder.GetString(1905183731), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

    //Kerning pair pattern
    private static Regex kernPairPattern = new Regex(StringDecoder.GetString(1905183849), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

    #endregion

    /// <summary>
    /// File roles chosen by ApplyDefinition from file extensions; each stays null when the
    /// definition has no file for that role.
    /// </summary>
    private FontFileDefinition textFontFile;
    private FontFileDefinition binaryFontFile;
    private FontFileDefinition metricsFile;
    private FontFileDefinition extraMetricsFile;
    /// <summary>
    /// Font being built by the current load; the Apply methods write into it and LoadFont returns
    /// it.
    /// </summary>
    private Type1Font currentFont;

    #region Encapsulated vars

    /// <summary>
    /// Parse state shared by every parser this factory creates. ApplyDefinition sets flag A (binary
    /// file rather than text file) and flag B (load from a Type1FontDefinition), ReadFont swaps in
    /// each buffer with SetData before creating the next parser, and ApplyToken updates its level.
    /// </summary>
    private ParseOptions options;

    #endregion

    public Type1FontFactory() {
        // Only options is created here; the file fields and currentFont stay null until
        // ApplyDefinition and LoadFont set them.
        options = new ParseOptions();
    }

    /// <summary>
    ///     Creates font instance from the specified Font definition, actually only Type1 is supported
    /// </summary>
    /// <param name="definition">Font definition is used to read the font information, it can't be null</param>
    /// <returns>Created font instance</returns>
    public override Font LoadFont(FontDefinition definition) {
        // FontException and its subclasses pass through unchanged; any other exception is wrapped
        // in FontLoadException with the original kept as the inner exception.
        try {
            ApplyDefinition(definition);

            // A Type1FontDefinition load or any font program file yields a full Type1Font; metrics
            // files alone yield a Type1MetricFont. Example: a definition with only a metrics file
            // takes the second branch, and ReadFont then skips the font program step.
            if (binaryFontFile != null || textFontFile != null || options.GetFlagB()) {
                currentFont = new Type1Font(definition);
            } else if (extraMetricsFile != null || metricsFile != null) {
                currentFont = new Type1MetricFont(definition);
            }

            // ReadFont writes into currentFont, so it must run after the branch above has created
            // it.
            ReadFont();
            return currentFont;
        } catch (FontException) {
            throw;
        } catch (Exception e) {
            throw new FontLoadException(StringDecoder.GetString(1905224315), e);
        }
    }

    private void ApplyDefinition(FontDefinition definition) {
        // Null is rejected before any field or flag is changed.
        if (definition == null) {
            throw new FontCreationException(StringDecoder.GetString(1905195159));
        }

        // A Type1FontDefinition must carry exactly one file, because ReadFromDefinition reads both
        // of its parts from FileDefinitions[0]; flag B then routes ReadFont to that path.
        if (definition is Type1FontDefinition) {
            if (definition.FileDefinitions.Length != 1) {
                throw new FontCreationException(StringDecoder.GetString(1905195159));
            }

            options.SetFlagB(true);
        } else if (definition.FileDefinitions.Length == 1 && definition.FileDefinitions[0].FileExtension == null) {
            textFontFile = definition.FileDefinitions[0];
            options.SetFlagA(false);
        } else {
            // The loop runs from last to first, so when several files share a role the one with
            // the lowest index is kept, and flag A ends up matching the lowest-indexed text or
            // binary file. Example: files [text, binary] set flag A true at index 1, then false at
            // index 0, so ReadFont reads the text file.
            for (int i = definition.FileDefinitions.Length - 1; i >= 0; i--) {
                // The text check is a separate if, not part of the else-if chain below, so each
                // file is tested against the text extension and then against the other three.
                if (definition.FileDefinitions[i].FileExtension == MessageText.GetHeaderText()) {
                    textFontFile = definition.FileDefinitions[i];
                    options.SetFlagA(false);
                }

                if (definition.FileDefinitions[i].FileExtension == MessageText.GetFooterText()) {
                    binaryFontFile = definition.FileDefinitions[i];
                    options.SetFlagA(true);
                } else if (definition.FileDefinitions[i].FileExtension == MessageText.GetCaptionText()) {
                    metricsFile = definition.FileDefinitions[i];
                } else if (definition.FileDefinitions[i].FileExtension == MessageText.GetTooltipText()) {
                    extraMetricsFile = definition.FileDefinitions[i];
                }
            }
        }

        // Position is reset so a new load starts from zero; the read methods later set it to the
        // number of bytes consumed.
        Position = 0;
    }

    private void ReadFont() {
        byte[] buffer;
        // A Type1FontDefinition load reads everything from its one file and returns before the
        // metrics step below.
        if (options.GetFlagB()) {
            ReadFromDefinition();
            return;
        }

        // Metric-only fonts have no font program, so this block is skipped and only the metrics
        // file is read.
        if (currentFont != null && !(currentFont is Type1MetricFont)) {
            // Flag A picks the binary file over the text file; the chosen field was filled by
            // ApplyDefinition for that role.
            var fontSource = options.GetFlagA() ? binaryFontFile.StreamSource : textFontFile.StreamSource;
            var str = fontSource.GetFontStream();
            try {
                // Reading starts at the stream's beginning wherever the source left its position.
                str.Position = 0;
                buffer = new byte[str.Length];

                // The stream is read until its whole length is in the buffer. The cast to int limits
                // the length to int.MaxValue bytes.
                buffer = ReadExactly(str, (int)str.Length);

                options.SetData(buffer);
                // The first parser reads the whole file buffer. The host is attached only while
                // ReadFirstValue runs and is cleared in finally even if parsing throws.
                var parser = new ContainerTable(options);
                parser.SetHost(this);
                try {
                    parser.ReadFirstValue();
                } finally {
                    parser.SetHost(null);
                }


                // ApplyContainer stores the first parser's payload with gri; this second step
                // parses the data returned by grh instead of the file buffer.
                options.SetData(currentFont.nnp().grh());
                var t1Parser = new ElementCollector(options);
                t1Parser.SetHost(this);
                try {
                    int encodingRangesEnd;
                    t1Parser.Search(0, out encodingRangesEnd);
                } finally {
                    t1Parser.SetHost(null);
                }

                // Position reports the whole file as consumed.
                Position = buffer.Length;
            } finally {
                // The stream is closed only when the source says it must be; otherwise it is left
                // open for its owner.
                if (fontSource != null && fontSource.MustCloseAfterUse()) {
                    str.Close();
                }
            }
        }

        // The extra metrics file takes priority over the plain metrics file; with neither, metrics
        // parsing is skipped.
        var metricsSource = extraMetricsFile != null ? extraMetricsFile.StreamSource : metricsFile != null ? metricsFile.StreamSource : null;
        if (metricsSource != null) {
            var str2 = metricsSource.GetFontStream();
            try {
                str2.Position = 0;
                buffer = new byte[str2.Length];
                str2.Read(buffer, 0, (int)str2.Length);

                options.SetData(buffer);
                // LexerRoot tokenizes the metrics text, and its state is applied through
                // ApplyMetrics.
                var t1Parser2 = new LexerRoot(options);
                t1Parser2.SetHost(this);
                try {
                    t1Parser2.Scan();
                } finally {
                    t1Parser2.SetHost(null);
                }


            } finally {
                if (metricsSource.MustCloseAfterUse()) {
                    str2.Close();
                }
            }
        }

        // After all parsing, a font with one particular name gets EncodingDefaults applied to its
        // encoding through nnc.
        if (currentFont.FontName == StringDecoder.GetString(1905210596)) {
            ((Type1Encoding)currentFont.Encoding).nnc(EncodingDefaults.Instance());
        }
    }

    private void ReadFromDefinition() {
        // The file holds GetLength1 bytes of cleartext header followed by GetLength2 bytes of the
        // eexec part, both read from the current stream position.
        var fontDefinition = currentFont.FontDefinition as Type1FontDefinition;
        var source = fontDefinition.FileDefinitions[0].StreamSource;
        var str = source.GetFontStream();
        try {
            // The header is read first because ReadEncryptedPart continues from where this read
            // stops; swapping the two reads would parse the wrong bytes.
            options.SetData(ReadHeader(str, fontDefinition.GetLength1()));
            var t1Parser = new ContainerTable(options);
            t1Parser.SetHost(this);
            try {
                t1Parser.ReadFirstValue();
            } finally {
                t1Parser.SetHost(null);
            }

            // The ElementCollector works on the decrypted bytes, with the leading four bytes
            // already removed.
            options.SetData(ReadEncryptedPart(str, fontDefinition));
            var t1Parser2 = new ElementCollector(options);
            t1Parser2.SetHost(this);
            try {
                int encodingRangesEnd;
                t1Parser2.Search(0, out encodingRangesEnd);
            } finally {
                t1Parser2.SetHost(null);
            }

            // Position counts both sections. Example: lengths 1200 and 30000 give 31200.
            Position = fontDefinition.GetLength1() + fontDefinition.GetLength2();
        } finally {
            if (source != null && source.MustCloseAfterUse()) {
                str.Close();
            }
        }
    }


    /// <summary>
    ///     Processes the state of a parser and applies the found values to internal Type1Font object
    /// </summary>
    /// <param name="stateObject">Parser state object containing tokens to process</param>
    public void VisitNode(object stateObject) {
        // Parsers are told apart by runtime type; a state of any other type is ignored.
        if (stateObject is LexerRoot) {
            ApplyMetrics(stateObject);
            return;
        }

        if (stateObject is ElementCollector) {
            ApplyElements(stateObject);
            return;
        }

        if (stateObject is ContainerTable) {
            ApplyContainer(stateObject);
        }
    }

    private void ApplyMetrics(object stateObject) {
        // Walks the metrics tokens and stores each recognised key on currentFont.Metrics; tokens
        // with a null key are skipped.
        foreach (FontCommand token in ((LexerRoot)stateObject).GetOutput().Context()) {
            string key = token.gbq();
            if (key == null) {
                continue;
            }

            // Keys are narrowed first by length and then by one character before the full string
            // comparison, so an unknown key costs at most two switches and every path ends in
            // continue.
            switch (key.Length) {
                case 14:
                    switch (key[5]) {
                        case 'i':
                            if (key == StringDecoder.GetString(1905183917)) {
                                // The encoding scheme is only applied for metric-only fonts; full
                                // fonts get their encoding entries from ApplyToken.
                                if (currentFont is Type1MetricFont) {
                                    var encodingName = (string)token.gbs();
                                    // One scheme name loads the default entries; another clears
                                    // the encoding and refills it from the font-specific table
                                    // found by font name, leaving it empty when no table exists.
                                    // Any other name leaves the encoding unchanged.
                                    if (encodingName == StringDecoder.GetString(1905184022)) {
                                        ((Type1Encoding)currentFont.Encoding).nna().LoadEntries();
                                    } else if (encodingName == StringDecoder.GetString(1905184050)) {
                                        ((Type1Encoding)currentFont.Encoding).nna().Clear();
                                        var encoding = FontEnvironment.Current.FontSpecificEncodings.nmt(currentFont.FontName);
                                        if (encoding != null) {
                                            foreach (int charCode in encoding.Keys) {
                                                ((Type1Encoding)currentFont.Encoding).nna().AddEntry(charCode, encoding[charCode]);
                                            }
                                        }
                                    }
                                }
                            }

                            continue;
                        case 'K':
                            if (key == StringDecoder.GetString(1905182254)) {
                                // Each Name entry of the kern pairs block is one line of text;
                                // entries of other kinds are ignored.
                                foreach (FontCommand entry in ((ContextHolder)token.gbs()).Context()) {
                                    if (entry.gbu() == EntryKind.Name) {
                                        var line = (string)entry.gbs();
                                        var match = kernPairPattern.Match(line);
                                        if (match.Success) {
                                            var firstGlyph = match.Groups[StringDecoder.GetString(1905184158)].Value;
                                            var secondGlyph = match.Groups[StringDecoder.GetString(1905184167)].Value;
                                            var amount = match.Groups[StringDecoder.GetString(1905222187)].Value;
                                            // An amount that fails to parse is traced with both
                                            // glyph names and that pair is dropped, so one bad
                                            // line does not stop the rest of the block.
                                            try {
                                                ((Type1FontMetrics)currentFont.Metrics).mmq(new GlyphStringId(firstGlyph), new GlyphStringId(secondGlyph), NumericText.ParseDouble(amount));
                                            } catch (FormatException) {
                                                Diagnostics2.Trace(string.Format(StringDecoder.GetString(1905184172), firstGlyph, secondGlyph));
                                            }
                                        }
                                    }
                                }
                            }

                            continue;
                    }

                    continue;
                case 8:
                    switch (key[4]) {
                        case 'B':
                            if (key == StringDecoder.GetString(1905215376)) {
                                var bboxText = (string)token.gbs();
                                // The bounding box text must split into exactly four parts; any
                                // other count, or a part that fails to parse, skips the call and
                                // leaves the metrics untouched.
                                var bboxParts = bboxText.Split(new[] { ' ', '\t' });
                                if (bboxParts.Length != 4) {
                                    continue;
                                }

                                try {
                                    ((Type1FontMetrics)currentFont.Metrics).mmm(new FontBBox(NumericText.ParseDouble(bboxParts[0]), NumericText.ParseDouble(bboxParts[1]), NumericText.ParseDouble(bboxParts[2]), NumericText.ParseDouble(bboxParts[3])));
                                } catch (FormatException) { }
                            }

                            continue;
                        case 'N':
                            if (key == StringDecoder.GetString(1905215395)) {
                                ((Type1FontMetrics)currentFont.Metrics).nop((string)token.gbs());
                            }

                            continue;
                        case 'n':
                            // GetNumber gives double.MinValue when the token is neither a real nor
                            // a name.
                            if (key == StringDecoder.GetString(1905183942)) {
                                ((Type1FontMetrics)currentFont.Metrics).nok = GetNumber(token);
                            }

                            continue;
                    }

                    continue;
                case 9:
                    switch (key[0]) {
                        case 'C':
                            if (key == StringDecoder.GetString(1905183953)) {
                                ((Type1FontMetrics)currentFont.Metrics).nox(GetNumber(token));
                            }

                            continue;
                        case 'D':
                            if (key == StringDecoder.GetString(1905183969)) {
                                ((Type1FontMetrics)currentFont.Metrics).nol = GetNumber(token);
                            }

                            continue;
                    }

                    continue;
                case 5:
                    switch (key[3]) {
                        case 'H':
                            if (key == StringDecoder.GetString(1905215917)) {
                                ((Type1FontMetrics)currentFont.Metrics).noz(GetNumber(token));
                            }

                            continue;
                        case 'V':
                            if (key == StringDecoder.GetString(1905215929)) {
                                ((Type1FontMetrics)currentFont.Metrics).npa(GetNumber(token));
                            }

                            continue;
                    }

                    continue;
                case 10:
                    if (key == StringDecoder.GetString(1905215470)) {
                        ((Type1FontMetrics)currentFont.Metrics).nor((string)token.gbs());
                    }

                    continue;
                case 6:
                    if (key == StringDecoder.GetString(1905215348)) {
                        ((Type1FontMetrics)currentFont.Metrics).nos((string)token.gbs());
                    }

                    continue;
                case 11:
                    if (key == StringDecoder.GetString(1905215550)) {
                        ((Type1FontMetrics)currentFont.Metrics).nou(GetNumber(token));
                    }

                    continue;
                case 17:
                    if (key == StringDecoder.GetString(1905215674)) {
                        ((Type1FontMetrics)currentFont.Metrics).nov(GetNumber(token));
                    }

                    continue;
                case 18:
                    if (key == StringDecoder.GetString(1905215698)) {
                        ((Type1FontMetrics)currentFont.Metrics).now(GetNumber(token));
                    }

                    continue;
                case 7:
                    if (key == StringDecoder.GetString(1905183985)) {
                        ((Type1FontMetrics)currentFont.Metrics).noy(GetNumber(token));
                    }

                    continue;
                case 12:
                    if (key == StringDecoder.GetString(1905184003)) {
                        ((Type1FontMetrics)currentFont.Metrics).mml(GetBoolean(token));
                    }

                    continue;
                case 16:
                    if (key == StringDecoder.GetString(1905182205)) {
                        // Each Name entry of this block is one character metrics line. All pattern
                        // matches on the line are scanned, and for each group the last match where
                        // it succeeded supplies the value.
                        foreach (FontCommand entry in ((ContextHolder)token.gbs()).Context()) {
                            if (entry.gbu() == EntryKind.Name) {
                                var line = (string)entry.gbs();
                                var matches = charMetricsPattern.Matches(line);
                                var code = string.Empty;
                                var glyphName = string.Empty;
                                var charBoxText = string.Empty;
                                FontBBox charBox = null;
                                foreach (Match match in matches) {
                                    if (match.Groups[StringDecoder.GetString(1905184095)].Success) {
                                        code = match.Groups[StringDecoder.GetString(1905184095)].Value;
                                    }

                                    if (match.Groups[StringDecoder.GetString(1905225029)].Success) {
                                        glyphName = match.Groups[StringDecoder.GetString(1905225029)].Value;
                                    }

                                    if (match.Groups[StringDecoder.GetString(1905224933)].Success) {
                                        charBoxText = match.Groups[StringDecoder.GetString(1905224933)].Value.Trim();
                                    }
                                }

                                // The box is optional: empty text, a part count other than four or
                                // a bad number leaves charBox null, and the glyph is still added.
                                if (!string.IsNullOrEmpty(charBoxText)) {
                                    var charBoxParts = charBoxText.Split(new[] { ' ', '\t' });
                                    if (charBoxParts.Length == 4) {
                                        try {
                                            charBox = new FontBBox(NumericText.ParseDouble(charBoxParts[0]), NumericText.ParseDouble(charBoxParts[1]), NumericText.ParseDouble(charBoxParts[2]), NumericText.ParseDouble(charBoxParts[3]));
                                        } catch (FormatException) { }
                                    }
                                }

                                // code starts as an empty string, so a line with no code group
                                // makes int.Parse throw FormatException; that glyph is traced by
                                // name and skipped.
                                try {
                                    ((Type1FontMetrics)currentFont.Metrics).mmo(new GlyphStringId(glyphName), int.Parse(code), charBox);
                                } catch (FormatException) {
                                    Diagnostics2.Trace(string.Format(StringDecoder.GetString(1905184100), glyphName));
                                }
                            }
                        }
                    }

                    continue;
            }
        }
    }

    private void ApplyElements(object stateObject) {
        var state = (ElementCollector)stateObject;

        // Tokens with one particular key are removed first, so that key never reaches gro through
        // ApplyToken from this parser; only the ContainerTable pass can set it.
        RemoveMarkers(state);

        foreach (FontCommand token in state.GetNodeList()) {
            ApplyToken(currentFont, token);
        }
    }

    private void ApplyContainer(object stateObject) {
        var state = (ContainerTable)stateObject;

        foreach (FontCommand token in state.GetEntries()) {
            ApplyToken(currentFont, token);
        }

        // The payload is stored after the entries are applied; ReadFont then hands the data from
        // grh to the second parser.
        currentFont.nnp().gri(state.GetPayload());
    }

    /// <summary>
    /// The stream is read until raw_length bytes are in the buffer, even when a single read
    /// returns fewer.
    /// </summary>
    private static byte[] ReadHeader(Stream stream, int raw_length) {
        // Throws FontCreationException through ReadExactly when the stream ends before raw_length
        // bytes.
        var raw_buffer = ReadExactly(stream, raw_length);
        return raw_buffer;
    }

    private static byte[] ReadEncryptedPart(Stream stream, Type1FontDefinition definition) {
        var eexecLength = definition.GetLength2();
        // At least five bytes are needed: four leading bytes that are removed after decryption
        // plus at least one byte of content.
        if (eexecLength < 5) {
            throw new FontCreationException(StringDecoder.GetString(1905184250));
        }

        var raw_buffer = ReadExactly(stream, eexecLength);

        var eexecBytes = new List<byte>(eexecLength);
        var eexecStartIndex = 0;
        var eexecDataLength = eexecLength;

        // detect PFB files and fix offset if found
        // PFB files are binary format and generally begins with 128-dec.
        if (eexecLength >= 11 /* (2 + 4 + 5) */) {
            // A PFB segment header is marker 128, type 2 for binary, then a four-byte
            // little-endian length. Example: bytes 128, 2, 16, 0, 0, 0 give blockSize 16, accepted
            // when eexecLength is at least 22, so decoding starts at index 6 and covers 16 bytes.
            if (raw_buffer[0] == 128 && raw_buffer[1] == 2) {
                var blockSize = ReadInt32(raw_buffer, 2);
                // A length outside this range, including a negative one from a high top byte,
                // leaves the defaults so the whole buffer is decoded from index 0.
                if (blockSize >= 5 && blockSize <= eexecLength - 6) {
                    eexecStartIndex = 6;
                    eexecDataLength = blockSize;
                }
            }
        }

        // A fresh cipher in eexec mode is fed the selected bytes one by one in order, and its
        // output for each byte is collected.
        var decryptor = new StreamCipher(StreamCipher.CodeMode.Eexec);
        for (var i = eexecStartIndex; i < eexecStartIndex + eexecDataLength; i++) {
            var encryptedByte = raw_buffer[i];
            var decryptedByte = decryptor.Encrypt(encryptedByte);
            eexecBytes.Add(decryptedByte);
        }

        // The first four output bytes are dropped, as the eexec format prefixes four random bytes.
        // Example: 21 input bytes yield 17.
        eexecBytes.RemoveRange(0, 4);

        return eexecBytes.ToArray();
    }

    private static int ReadInt32(byte[] array, int index) {
        // Little-endian: array[index] is the lowest byte. Example: 16, 39, 0, 0 gives 16 + 39 *
        // 256 = 10000. A top byte of 128 or more makes the result negative. The caller's length
        // check keeps index + 3 inside the buffer.
        return array[index] | array[index + 1] << 8 | array[index + 2] << 16 | array[index + 3] << 24;
    }

    private static byte[] ReadExactly(Stream stream, int count) {
        var offset = 0;
        var buffer = new byte[count];
        // Stream.Read may return fewer bytes than asked, so reading loops until count bytes
        // arrive; a return of 0 means the stream ended first and throws FontCreationException. A
        // count of 0 returns an empty array without reading.
        while (offset < count) {
            var actual_read = stream.Read(buffer, offset, count - offset);
            if (actual_read <= 0) {
                throw new FontCreationException(StringDecoder.GetString(1905184323));
            }

            offset += actual_read;
        }

        return buffer;
    }

    private void RemoveMarkers(ElementCollector state) {
        EntryCollection tokenReader = state.GetNodeList();
        tokenReader.RemoveAll(t => t.gbq() == StringDecoder.GetString(1905215395));
    }

    private static void LoadSubroutines(Type1Font font, ContextHolder subrs) {
        // The array holds one entry per token in index order, and the dictionary maps each name to
        // its index; with duplicate names the later index wins.
        font.nnp().gsh().gcr = new NamedData[subrs.Context().Count];
        font.nnp().gsh().gcs = new Dictionary<string, int>();
        for (var i = 0; i < subrs.Context().Count; i++) {
            var token = subrs.Context()[i];
            var charString = new NamedData();
            charString.SetName(token.gbq());
            // Tokens that are not binary still get an entry with their name but no data.
            if (token.gbu() == EntryKind.Binary) {
                charString.SetData((byte[])token.gbs());
            }

            font.nnp().gsh().gcr[i] = charString;
            font.nnp().gsh().gcs[charString.GetName()] = i;
        }
    }

    private static void LoadEncodingRanges(Type1Font font, StateHolder encoding) {
        font.nnp().gsf().lwl(new SegmentHolder());
        // With no entries the segment array is empty; otherwise it has GetDepth() + 1 slots.
        // Example: depth 255 gives 256 slots, and an entry with offset 300 or -1 is dropped by the
        // bounds check below.
        var maxIndex = encoding.GetContext().Count == 0 ? 0 : encoding.GetDepth() + 1;
        font.nnp().gsf().lwk().Segments = new ByteArrayHolder[maxIndex];
        for (var i = 0; i < encoding.GetContext().Count; i++) {
            StreamSlot range = encoding.GetContext()[i];
            var rangeItem = new ByteArrayHolder();
            // Entries without data still fill their slot with an empty holder.
            if (range.GetData() != null) {
                rangeItem.SetData(range.GetData());
            }

            if (range.GetOffset() >= 0 && range.GetOffset() < font.nnp().gsf().lwk().Segments.Length) {
                font.nnp().gsf().lwk().Segments[range.GetOffset()] = rangeItem;
            }
        }
    }

    private void ApplyToken(Type1Font font, FontCommand token) {
        // Block tokens either become the subroutine table, for one key, or are flattened by
        // applying each inner token through ApplyTokens, which calls back into this method.
        if (token.gbu() == EntryKind.Block) {
            if (token.gbq() == StringDecoder.GetString(1905215528)) {
                LoadSubroutines(currentFont, (ContextHolder)token.gbs());
                return;
            }

            ApplyTokens(font, (ContextHolder)token.gbs());
            return;
        }

        var key = token.gbq();
        if (key == null) {
            return;
        }

        // Same length-then-character dispatch as ApplyMetrics; unknown keys return without effect.
        switch (key.Length) {
            case 2:
                switch (key[0]) {
                    case 'R':
                        if (key == StringDecoder.GetString(1905195529)) {
                            font.nnp().gsf().lwp(GetText(token));
                        }

                        return;
                    case 'N':
                        if (key == StringDecoder.GetString(1905184461)) {
                            font.nnp().gsf().lwr(GetText(token));
                        } else if (key == StringDecoder.GetString(1905184474)) {
                            font.nnp().gsf().lwt(GetText(token));
                        }

                        return;
                }

                return;
            case 5:
                switch (key[3]) {
                    case 'H':
                        if (key == StringDecoder.GetString(1905215917)) {
                            font.nnp().gsf().lxl(GetText(token));
                        }

                        return;
                    case 'I':
                        if (key == StringDecoder.GetString(1905182929)) {
                            // The stored value is read back through lxy and copied into options,
                            // which is shared with any parser built on it afterwards.
                            font.nnp().gsf().lxz(GetInteger(token));
                            options.SetLevel(font.nnp().gsf().lxy());
                        }

                        return;
                    case 'V':
                        if (key == StringDecoder.GetString(1905215929)) {
                            font.nnp().gsf().lxn(GetText(token));
                        }

                        return;
                    case 'r':
                        if (key == StringDecoder.GetString(1905215941)) {
                            LoadEncodingRanges(currentFont, GetEncodingArray(token));
                        }

                        return;
                }

                return;
            case 6:
                switch (key[0]) {
                    case 'N':
                        if (key == StringDecoder.GetString(1905215339)) {
                            font.nnp().grl().lho(GetText(token));
                        }

                        return;
                    case 'W':
                        if (key == StringDecoder.GetString(1905215348)) {
                            font.nnp().grl().lhu(GetText(token));
                        }

                        return;
                }

                return;
            case 7:
                switch (key[0]) {
                    case 'M':
                        if (key == StringDecoder.GetString(1905184371)) {
                            font.nnp().gsb().fdr(GetText(token));
                        }

                        return;
                    case 'v':
                        if (key == StringDecoder.GetString(1905215265)) {
                            font.nnp().grl().lhm(GetText(token));
                        }

                        return;
                }

                return;
            case 8:
                switch (key[4]) {
                    case 'B':
                        if (key == StringDecoder.GetString(1905215376)) {
                            font.nnp().grx().hxt(ParseNumbers(token));
                        }

                        return;
                    case 'F':
                        if (key == StringDecoder.GetString(1905216093)) {
                            font.nnp().gsf().lxj(GetInteger(token));
                        }

                        return;
                    case 'N':
                        if (key == StringDecoder.GetString(1905215361)) {
                            font.nnp().grl().lhq(GetText(token));
                        } else if (key == StringDecoder.GetString(1905215395)) {
                            font.nnp().gro(GetText(token));
                        }

                        return;
                    case 'T':
                        if (key == StringDecoder.GetString(1905184381)) {
                            font.nnp().gru(GetInteger(token));
                        }

                        return;
                    case 'd':
                        if (key != StringDecoder.GetString(1905215421)) {
                            return;
                        }

                        // A name token must be the one standard encoding name, which loads the
                        // default entries; any other name throws NotSupportedException, which
                        // LoadFont wraps in FontLoadException.
                        if (token.gbu() == EntryKind.Name) {
                            var name = GetText(token);
                            if (name == StringDecoder.GetString(1905184483)) {
                                ((Type1Encoding)font.Encoding).nna().LoadEntries();
                                return;
                            }

                            throw new NotSupportedException(string.Format(StringDecoder.GetString(1905184506), name));
                        }

                        // Array items are either ranges of codes or single codes placed at their
                        // offset.
                        if (token.gbu() == EntryKind.Array) {
                            foreach (StreamSlot item in ((StateHolder)token.gbs()).GetContext()) {
                                if (item.GetOwner() == EncodingEntryKind.Range) {
                                    var re = new Regex(StringDecoder.GetString(1905184554));
                                    var dataString = Encoding.ASCII.GetString(item.GetData());
                                    var match = re.Match(dataString);
                                    // A range is used only when all three groups matched;
                                    // otherwise it is skipped.
                                    if (match.Groups[StringDecoder.GetString(1905184599)].Success && match.Groups[StringDecoder.GetString(1905184610)].Success && match.Groups[StringDecoder.GetString(1905184617)].Success) {
                                        var start = int.Parse(match.Groups[StringDecoder.GetString(1905184599)].Value);
                                        var step = int.Parse(match.Groups[StringDecoder.GetString(1905184610)].Value);
                                        var end = int.Parse(match.Groups[StringDecoder.GetString(1905184617)].Value);

                                        // step must be positive for the loop to end, and code is a
                                        // long so code += step cannot wrap past int.MaxValue.
                                        // Example: start 32, step 2, end 38 adds codes 32, 34, 36
                                        // and 38, each with the same name.
                                        if (step > 0) {
                                            for (long code = start; code <= end; code += step) {
                                                ((Type1Encoding)font.Encoding).nna().AddEntry((int)code, StringDecoder.GetString(1905224490));
                                            }
                                        }
                                    }
                                } else if (item.GetOwner() == EncodingEntryKind.Single) {
                                    ((Type1Encoding)font.Encoding).nna()[item.GetOffset()] = Encoding.ASCII.GetString(item.GetData());
                                }
                            }
                        }

                        return;
                    case 'u':
                        if (key == StringDecoder.GetString(1905215410)) {
                            font.nnp().gsa(GetInteger(token));
                        }

                        return;
                    case 'w':
                        if (key == StringDecoder.GetString(1905184396)) {
                            font.nnp().gsf().lxx(GetInteger(token));
                        }

                        return;
                }

                return;
            case 9:
                switch (key[5]) {
                    case 'B':
                        if (key == StringDecoder.GetString(1905216077)) {
                            font.nnp().gsf().lxt(GetBoolean(token));
                        }

                        return;
                    case 'T':
                        if (key == StringDecoder.GetString(1905215616)) {
                            font.nnp().grs(GetInteger(token));
                        }

                        return;
                    case 'c':
                        if (key == StringDecoder.GetString(1905216013)) {
                            font.nnp().gsf().lxf(GetReal(token));
                        }

                        return;
                    case 'e':
                        if (key == StringDecoder.GetString(1905184445)) {
                            font.nnp().gsf().lxt(GetBoolean(token));
                        }

                        return;
                    case 'h':
                        if (key == StringDecoder.GetString(1905216029)) {
                            font.nnp().gsf().lxh(GetInteger(token));
                        }

                        return;
                    case 'n':
                        if (key == StringDecoder.GetString(1905216045)) {
                            font.nnp().gsf().lxp(GetText(token));
                        } else if (key == StringDecoder.GetString(1905216061)) {
                            font.nnp().gsf().lxr(GetText(token));
                        }

                        return;
                }

                return;
            case 10:
                switch (key[1]) {
                    case 'a':
                        if (key == StringDecoder.GetString(1905215470)) {
                            font.nnp().grl().lhs(GetText(token));
                        }

                        return;
                    case 'i':
                        if (key == StringDecoder.GetString(1905184428)) {
                            font.nnp().gsf().lyb(GetText(token));
                        }

                        return;
                    case 'l':
                        if (key == StringDecoder.GetString(1905215846)) {
                            font.nnp().gsf().lwx(ParseNumbers(token));
                        }

                        return;
                    case 'o':
                        if (key == StringDecoder.GetString(1905215487)) {
                            font.nnp().grv().fum(ParseNumbers(token));
                        }

                        return;
                    case 't':
                        if (key == StringDecoder.GetString(1905184415)) {
                            font.nnp().gsf().lwt(token.gbs().ToString());
                        } else if (key == StringDecoder.GetString(1905215863)) {
                            font.nnp().gsf().lwz(ParseNumbers(token));
                        }

                        return;
                }

                return;
            case 11:
                switch (key[0]) {
                    case 'F':
                        if (key == StringDecoder.GetString(1905215876)) {
                            font.nnp().gsf().lxb(ParseNumbers(token));
                        }

                        return;
                    case 'I':
                        if (key == StringDecoder.GetString(1905215550)) {
                            font.nnp().grl().lhw(GetReal(token));
                        }

                        return;
                    case 'S':
                        if (key == StringDecoder.GetString(1905215564)) {
                            font.nnp().gse(GetInteger(token));
                        }

                        return;
                }

                return;
            case 12:
                if (key == StringDecoder.GetString(1905215632)) {
                    font.nnp().grl().lhy(GetBoolean(token));
                }

                return;
            case 13:
                if (key == StringDecoder.GetString(1905215993)) {
                    font.nnp().gsf().lxv(GetInteger(token));
                }

                return;
            case 16:
                if (key == StringDecoder.GetString(1905215898)) {
                    font.nnp().gsf().lxd(ParseNumbers(token));
                }

                return;
            case 17:
                if (key == StringDecoder.GetString(1905215674)) {
                    font.nnp().grl().lia(GetReal(token));
                }

                return;
            case 18:
                if (key == StringDecoder.GetString(1905215698)) {
                    font.nnp().grl().lic(GetReal(token));
                }

                return;
        }
    }

    private static string GetText(FontCommand token) {
        // Only Name tokens carry text; any other kind gives an empty string rather than null.
        if (token.gbu() != EntryKind.Name) {
            return string.Empty;
        }

        var effect = (string)token.gbs();
        return effect;
    }

    private static int GetInteger(FontCommand token) {
        // Real values are truncated toward zero by the cast, so 12.9 gives 12 and -12.9 gives -12;
        // a token of another kind or value type gives int.MinValue.
        if (token.gbu() == EntryKind.Real || token.gbu() == EntryKind.Integer) {
            if (token.gbs() is double) {
                return (int)(double)token.gbs();
            }

            if (token.gbs() is int) {
                return (int)token.gbs();
            }
        }

        return int.MinValue;
    }

    private static double GetReal(FontCommand token) {
        if (token.gbu() == EntryKind.Real && token.gbs() is double) {
            return (double)token.gbs();
        }

        if (token.gbu() == EntryKind.Integer && token.gbs() is int) {
            return (int)token.gbs();
        }

        // double.MinValue means there is no real value. Integer tokens are widened to double.
        return double.MinValue;
    }

    private static double GetNumber(FontCommand token) {
        if (token.gbu() == EntryKind.Real && token.gbs() is double) {
            return (double)token.gbs();
        }

        // Unlike GetReal, integer tokens are not accepted here, but name tokens are parsed as text
        // after NumericText.NormalizeDecimal, using the invariant culture.
        if (token.gbu() == EntryKind.Name && token.gbs() is string) {
            var result = double.MinValue;
            double.TryParse(NumericText.NormalizeDecimal((string)token.gbs()), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        return double.MinValue;
    }

    private static bool GetBoolean(FontCommand token) {
        // bool.Parse accepts true or false in any letter case with surrounding white space; other
        // text, or a token that is not a name, gives false.
        if (token.gbu() == EntryKind.Name && token.gbs() is string) {
            try {
                return bool.Parse((string)token.gbs());
            } catch (FormatException) { }
        }

        return false;
    }

    private static StateHolder GetEncodingArray(FontCommand token) {
        // Any token that is not an array gives null.
        if (token.gbu() == EntryKind.Array) {
            var lists = (StateHolder)token.gbs();
            return lists;
        }

        return null;
    }

    private void ApplyTokens(Type1Font font, ContextHolder subrs) {
        // Because ApplyToken sends block tokens back here, nested blocks of any depth are applied
        // in order.
        foreach (FontCommand token in subrs.Context()) {
            ApplyToken(font, token);
        }
    }

    private static double[] ParseNumbers(FontCommand token) {
        try {
            if (token.gbu() == EntryKind.ArrayText) {
                var matrixString = (string)token.gbs();
                if (matrixString.Length > 0) {
                    // Trim removes outer blanks, but repeated separators inside still make empty
                    // parts, so a counting pass sizes the array to the non-empty parts only.
                    // Example: "0.001  0 0 0.001 0 0" splits into 7 parts, one empty, giving 6
                    // numbers.
                    var matrixStrings = matrixString.Trim().Split(new[] { ' ', '\t' });
                    var nonEmptyMatrixStringCount = 0;
                    foreach (var ms in matrixStrings) {
                        if (!string.IsNullOrEmpty(ms)) {
                            nonEmptyMatrixStringCount++;
                        }
                    }

                    var result = new double[nonEmptyMatrixStringCount];

                    var index = 0;
                    foreach (var ms in matrixStrings) {
                        if (!string.IsNullOrEmpty(ms)) {
                            result[index++] = NumericText.ParseDouble(ms);
                        }
                    }

                    return result;
                }
            }
        } catch (FormatException) {
            // A bad number is traced with the whole text and the result falls back to an empty
            // array, the same as for a token of another kind or empty text.
            Diagnostics2.Trace(string.Format(StringDecoder.GetString(1905184630), (string)token.gbs()));
        }

        return new double[0];
    }
}
