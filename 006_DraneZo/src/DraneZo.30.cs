/// <summary>
/// Parses a CSS shadow-style value into a flat list of lengths, colors, keywords and comma markers,
/// then expands that list into one list per shadow: color first, four lengths, and an optional
/// inset. A second handler only declares a six-keyword set for a text-decoration-skip kind.
/// EntryValue2 gives text and file entries one interface, with a kind code, text and bytes.
/// DeflateCore is a one-way stream over a base stream: its first Read or Write fixes the direction,
/// and it feeds data through a lazily built CompressionStream5, handling the gzip header and its
/// CRC and length trailer. TypeCastEvaluator checks the document's access flags, picks a value, can
/// drive an iterator loop over it, and marks the session handler completed.
/// </summary>
internal sealed class ExpressionListParser : ResolverBase4 {
    /// <summary>
    /// Shared by every instance and filled once by the static constructor with two entries, one for
    /// None and one for Inset; ComputeValue looks labels up here before trying them as colors.
    /// </summary>
    private static Registry2<CssValue3> keywords;
    static ExpressionListParser() {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
        keywords.Register(StringDecoder2.GetString(1580722406), ValueCatalog.Palette.Inset);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string CanonicalName() {
        return "AnyOf";
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 Kind() {
        return ValueKind2.BoxShadow;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return false;
    }
    /// <summary>
    /// The same None that ComputeValue returns for a lone keyword and that ExpandArguments passes
    /// through untouched.
    /// </summary>
    public override CssValue3 EmptyValue() {
        return ValueCatalog.Palette.None;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
    /// <summary>
    /// Walks the split tokens by kind and builds one flat CssValueList. Each comma-separated group
    /// may hold two to four lengths, at most one keyword and at most one color, and a Comma marker
    /// separates groups. For example, a group with two lengths and a color, then a separator, then
    /// a group with the inset keyword and three lengths, gives [len, len, color, Comma, inset, len,
    /// len, len]. A group with one length throws at its separator, or after the loop if it is the
    /// last group.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
        CssValue3 value;
        CssValueList result;
        short tokenKind;
        int lengthCount;
        bool hasColor;
        System.Collections.Generic.IList<IMeasurement> tokens;
        bool hasKeyword;
        // Looked up once per call; every color token and every label that is not a keyword is
        // parsed through this handler.
        PropertyHandlerBase colorHandler = engine.GetProperty(ValueKind2.Color);
        hasKeyword = false;
        hasColor = false;
        lengthCount = 0;
        result = new CssValueList();
        tokens = TokenSplitter.DetachToList(measurement);
        foreach (IMeasurement token in tokens) {
            tokenKind = token.GetInt16();
            switch (tokenKind) {
            case 35:
                // The label is lowercased before lookup, so keyword matching ignores the label's
                // case.
                string name = token.GetLabel().ToLowerInvariant();
                value = GetKeywords().Lookup(name);
                if (value != null) {
                    // None is only valid as the whole value. It is returned bare rather than
                    // inside a list, so with a second token, even another None, the call throws.
                    if (value == (CssValue3)ValueCatalog.Palette.None) {
                        if (tokens.Count != 1) {
                            throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                        }
                        return value;
                    }
                    // hasKeyword is cleared only at a separator, so a group with two keywords
                    // throws.
                    if (hasKeyword) {
                        throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                    }
                    result.AddItem(value);
                    hasKeyword = true;
                } else {
                    value = colorHandler.ComputeValue(token, engine);
                    // The color is parsed before the duplicate check, so an unparsable second
                    // color fails inside the color handler rather than here.
                    if (hasColor) {
                        throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                    }
                    hasColor = true;
                    result.AddItem(value);
                }
                break;
            // Kind 0 closes a group. It needs at least two lengths, then resets all three
            // per-group counters and appends the Comma marker that ExpandArguments splits on.
            case 0:
                if (lengthCount < 2) {
                    throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                }
                lengthCount = 0;
                hasKeyword = false;
                hasColor = false;
                result.AddItem(ValueCatalog.Palette.Comma);
                break;
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
                // Counts lengths within the current group; a fifth length, as in 1 2 3 4 5, throws
                // on the fifth token.
                lengthCount++;
                if (lengthCount > 4) {
                    throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                }
                // Length tokens are converted by the base resolver, not by the color handler.
                result.AddItem(base.ComputeValue(token, engine));
                break;
            // These token kinds go straight to the color handler and obey the same
            // one-color-per-group rule as an unknown label.
            case 27:
            case 41:
            case 50:
            case 56:
                value = colorHandler.ComputeValue(token, engine);
                if (hasColor) {
                    throw PropertyHandlerBase.CreateFromToken(token.GetLabel());
                }
                hasColor = true;
                result.AddItem(value);
                break;
            // Kind 66 is parsed by CssValue2.ParseValue and appended without changing any
            // per-group counter.
            case 66:
                result.AddItem(CssValue2.ParseValue(token));
                break;
            // Any other token kind is rejected, and its numeric kind is passed to the error
            // factory.
            default:
                throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }
        }
        // The last group has no trailing separator, so its two-length minimum is checked here, and
        // the error names the final token.
        if (lengthCount < 2) {
            throw PropertyHandlerBase.CreateFromToken(tokens[tokens.Count - 1]);
        }
        return result;
    }
    /// <summary>
    /// Turns the flat list from ComputeValue into a list of shadows, each built by BuildShadow.
    /// Primitive types 1 to 10 collect as lengths, type 27 sets the color, the Inset primitive sets
    /// inset, and any other type-23 primitive closes the current shadow. Every item must be a
    /// CssPrimitiveValue, or the cast throws.
    /// </summary>
    public override CssValue3 ExpandArguments(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index) {
        if (value == (CssValue3)ValueCatalog.Palette.None) {
            return value;
        }
        CssValueList shadows = (CssValueList)value;
        // The element's computed Color is resolved once and used for every shadow that gave no
        // color of its own.
        CssValue3 currentColor = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
        CssValue3 color = null;
        System.Collections.Generic.List<CssValue3> lengths = new System.Collections.Generic.List<CssValue3>();
        CssValue3 inset = null;
        CssValueList result = new CssValueList();
        foreach (CssValue3 item in shadows) {
            CssPrimitiveValue primitive = (CssPrimitiveValue)item;
            ushort primitiveType = primitive.PrimitiveType;
            // The unsigned subtraction keeps types 1 to 10 in one test. Type 5 gives 4, which is
            // not above 9, so it is a length; type 0 wraps to 4294967295 and goes to the switch.
            if ((uint)(primitiveType - 1) > 9u) {
                switch (primitiveType) {
                case 23:
                    if ((CssValue3)primitive == (CssValue3)ValueCatalog.Palette.Inset) {
                        inset = primitive;
                        continue;
                    }
                    // A new lengths list is started after this, because BuildShadow changes and
                    // returns the very list it is given, and that list now belongs to the emitted
                    // shadow.
                    result.AddItem(new CssValueList((System.Collections.Generic.IEnumerable<CssValue3>)BuildShadow(lengths, color, currentColor, inset)));
                    color = null;
                    inset = null;
                    lengths = new System.Collections.Generic.List<CssValue3>();
                    continue;
                case 27:
                    color = primitive;
                    continue;
                }
                // Primitive types outside 1 to 10, 23 and 27 are dropped without error.
                continue;
            }
            lengths.Add((CssValue3)primitive);
        }
        // The last shadow is always emitted, even if no items followed the final separator; in
        // that case it is the default color plus four zero lengths.
        result.AddItem(new CssValueList((System.Collections.Generic.IEnumerable<CssValue3>)BuildShadow(lengths, color, currentColor, inset)));
        return result;
    }
    /// <summary>
    /// Changes the given list in place and returns it. Missing lengths are padded with zero lengths
    /// up to four, the color (or the default) goes in front, and inset is appended last. For
    /// example, lengths [2, 3] with no color and no inset give [default, 2, 3, 0, 0]; with four or
    /// more lengths the padding loop does not run.
    /// </summary>
    private System.Collections.Generic.List<CssValue3> BuildShadow(System.Collections.Generic.List<CssValue3> lengths, CssValue3 color, CssValue3 defaultColor, CssValue3 inset) {
        for (int missing = 4 - lengths.Count, i = 0; i < missing; i++) {
            lengths.Add((CssValue3)CssLength3.Create(0f, 5));
        }
        if (color == null) {
            color = defaultColor;
        }
        lengths.Insert(0, color);
        if (inset != null) {
            lengths.Add(inset);
        }
        return lengths;
    }
}
/// <summary>
/// Supplies only the name, kind, inheritance flag, empty value and keyword set; this class does not
/// override any parsing.
/// </summary>
internal sealed class ValueKeywordMap : TokenKindSource {
    /// <summary>
    /// Shared by every instance and filled once by the static constructor with six entries, the
    /// first mapping to None like the empty value.
    /// </summary>
    private static Registry2<CssValue3> keywords;
    static ValueKeywordMap() {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
        keywords.Register(StringDecoder2.GetString(1580456340), ValueCatalog.Palette.SkipOption1);
        keywords.Register(StringDecoder2.GetString(1580456363), ValueCatalog.Palette.SkipOption2);
        keywords.Register(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.SkipOption3);
        keywords.Register(StringDecoder2.GetString(1580486897), ValueCatalog.Palette.SkipOption4);
        keywords.Register(StringDecoder2.GetString(1580456380), ValueCatalog.Palette.SkipOption5);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string CanonicalName() {
        return "AnyOfNamedSkipDup";
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 Kind() {
        return ValueKind2.TextDecorationSkip;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 EmptyValue() {
        return ValueCatalog.Palette.None;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
}
/// <summary>
/// Gives text and file entries one interface. FromText builds kind 1 and FromEntry builds kind 2;
/// the nested types are private, so these factories are the only way to make them.
/// </summary>
internal abstract class EntryValue2 {
    public abstract int SourceKind();
    public abstract string Text();
    public abstract byte[] ToByteArray();
    /// <summary>
    /// Only the file-entry variant overrides this, with the entry's name; text sources report an
    /// empty string.
    /// </summary>
    public virtual string DisplayName() {
        return string.Empty;
    }
    public static EntryValue2 FromEntry(FileEntry entry) {
        return new EntryValue2.FileEntrySource(entry);
    }
    public static EntryValue2 FromText(string text) {
        return new EntryValue2.TextSource(text);
    }
    private sealed class FileEntrySource : EntryValue2 {
        private FileEntry entry;
        public FileEntrySource(FileEntry entry) {
            this.entry = entry;
        }
        /// <summary>
        /// Text comes from the entry's ToString, while the bytes come separately from GetBytes.
        /// </summary>
        public override string Text() {
            return entry.ToString();
        }
        public override byte[] ToByteArray() {
            return entry.GetBytes();
        }
        public override string DisplayName() {
            return entry.Name;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int SourceKind() {
            return 2;
        }
    }
    private sealed class TextSource : EntryValue2 {
        private string text;
        public TextSource(string text) {
            this.text = text;
        }
        public override string Text() {
            return text;
        }
        public override byte[] ToByteArray() {
            // Bytes are the UTF-8 encoding of the stored text, so Text and ToByteArray agree under
            // UTF-8.
            return System.Text.Encoding.UTF8.GetBytes(text);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override int SourceKind() {
            return 1;
        }
    }
}
internal sealed class ProcessStep : GuardedOperation {
    protected override void Execute() {
        // The context must be a ColorMarker. The as-cast gives null for any other type, and the
        // Tint call would then fail.
        ColorMarker marker = GetContext() as ColorMarker;
        GetState().SetColor(ColorValue9.FromDrawingColor(marker.Tint()));
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override bool ShouldExecute() {
        return GetState().CanSetColor();
    }
}
internal sealed partial class DeflateCore : System.IO.Stream {
    /// <summary>
    /// Stays Undefined until the first Read or Write, which sets Reader or Writer; a call in the
    /// other direction after that throws.
    /// </summary>
    protected internal StreamMode state = StreamMode.Undefined;
    protected internal CompressionStream5 deflater;
    protected internal StreamHeader flushMode;
    /// <summary>
    /// Size of the shared buffer that GetBuffer creates on first use; it is read input when reading
    /// and codec output when writing.
    /// </summary>
    protected internal int bufferSize = 16384;
    /// <summary>
    /// One-byte scratch buffer used by ReadZeroTerminatedString to read header strings a byte at a
    /// time.
    /// </summary>
    protected internal byte[] singleByte = new byte[1];
    protected internal System.IO.Stream baseStream;
    protected internal WindowBits compressionFormat;
    protected internal CompressionLevel2 codecDirection;
    protected internal CompressionStrategy compressionLevel;
    protected internal bool isCompressing;
    protected internal byte[] buffer;
    protected internal DeflateOptions deflateOptions;
    /// <summary>
    /// Created only for the GZip format, so GetCrc returns 0 and no checksum is updated for other
    /// formats.
    /// </summary>
    private Crc322 crc;
    protected internal string fileName;
    protected internal string comment;
    protected internal System.DateTime modificationTime;
    /// <summary>
    /// Byte count reported by ReadGzipHeader: the fixed part plus any extra field, but not the
    /// name, comment or header CRC.
    /// </summary>
    protected internal int headerLength;
    /// <summary>
    /// Set once the base stream returns zero bytes; after that, Read stops refilling input.
    /// </summary>
    private bool endOfInput;
    /// <summary>
    /// Only stores settings; the codec and buffer are built lazily on the first Read or Write.
    /// </summary>
    public DeflateCore(System.IO.Stream stream, CompressionLevel2 direction, CompressionStrategy level, WindowBits format, bool compressing) {
        flushMode = StreamHeader.None;
        baseStream = stream;
        isCompressing = compressing;
        codecDirection = direction;
        compressionFormat = format;
        compressionLevel = level;
        if (format == WindowBits.GZip) {
            crc = new Crc322();
        }
    }
    internal int GetCrc() {
        if (crc == null) {
            return 0;
        }
        return crc.GetValue();
    }
    protected internal bool IsDecompressing() {
        // True when codecDirection is Compress; every caller runs Deflate in that case and Inflate
        // otherwise.
        return codecDirection == CompressionLevel2.Compress;
    }
    /// <summary>
    /// Builds the codec on first use. Zlib format sets the header flag; the Decompress direction
    /// calls Initialize, and the other direction loads deflateOptions as the dictionary and starts
    /// at compressionLevel.
    /// </summary>
    private CompressionStream5 GetDeflater() {
        if (deflater == null) {
            bool expectHeader = compressionFormat == WindowBits.Zlib;
            deflater = new CompressionStream5();
            if (codecDirection == CompressionLevel2.Decompress) {
                deflater.Initialize(expectHeader);
            } else {
                deflater.dictionary = deflateOptions;
                deflater.Start(compressionLevel, expectHeader);
            }
        }
        return deflater;
    }
    private byte[] GetBuffer() {
        if (buffer == null) {
            buffer = new byte[bufferSize];
        }
        return buffer;
    }
    public override void Write(byte[] data, int offset, int count) {
        // The checksum covers the bytes as passed in, before any state check or codec work.
        if (crc != null) {
            crc.Append(data, offset, count);
        }
        if (state == StreamMode.Undefined) {
            state = StreamMode.Writer;
        } else if (state != StreamMode.Writer) {
            throw new ValidationException("packstream");
        }
        if (count == 0) {
            return;
        }
        // This call creates the codec on the first write; the next lines use the field directly
        // and rely on that.
        GetDeflater().inputBuffer = data;
        deflater.inputOffset = offset;
        deflater.inputCount = count;
        bool done = false;
        // Each pass points the codec at the whole shared buffer and writes only what it produced.
        // If it produced 16384 bytes, outputCount is 0 and the loop runs again to drain more.
        do {
            deflater.outputBuffer = GetBuffer();
            deflater.outputOffset = 0;
            deflater.outputCount = buffer.Length;
            int result = IsDecompressing() ? deflater.Deflate(flushMode) : deflater.Inflate(flushMode);
            if (result != 0 && result != 1) {
                throw new ValidationException((IsDecompressing() ? "Cast mode DEFlate compression (" : "Cast mode Inflate Decompression (") + "packstream" + " error code: " + deflater.label);
            }
            baseStream.Write(buffer, 0, buffer.Length - deflater.outputCount);
            // Done once all input is consumed and the codec left output space unused, which means
            // it had nothing more to emit.
            done = deflater.inputCount == 0 && deflater.outputCount != 0;
            if (compressionFormat == WindowBits.GZip && !IsDecompressing()) {
                // For GZip in the Inflate direction, writing stops with 8 input bytes left, which
                // matches the gzip trailer of CRC and length.
                done = deflater.inputCount == 8 && deflater.outputCount != 0;
            }
        } while (!done);
    }
    /// <summary>
    /// Ends the codec's work for whichever direction the stream took. A writer drains the codec
    /// with the Finish flush and, for GZip when IsDecompressing, appends the 4-byte CRC and 4-byte
    /// length. A gzip reader in the other direction checks the trailer against the CRC and output
    /// count. With no codec built, it does nothing.
    /// </summary>
    private void Finish() {
        if (deflater == null) {
            return;
        }
        if (state == StreamMode.Writer) {
            bool done = false;
            do {
                deflater.outputBuffer = GetBuffer();
                deflater.outputOffset = 0;
                deflater.outputCount = buffer.Length;
                int result = IsDecompressing() ? deflater.Deflate(StreamHeader.Finish) : deflater.Inflate(StreamHeader.Finish);
                if (result != 1 && result != 0) {
                    string message = (IsDecompressing() ? "Cast mode DEFlate compression (" : "Cast mode Inflate Decompression (") + "packstream" + " error code: ";
                    if (deflater.label != null) {
                        throw new ValidationException(message + " message: " + deflater.label);
                    }
                    throw new ValidationException(string.Format("{0}. retval={0}", (object)message, result));
                }
                // The Finish flush can finish with an empty buffer, so a zero-length write is
                // skipped.
                if (buffer.Length - deflater.outputCount > 0) {
                    baseStream.Write(buffer, 0, buffer.Length - deflater.outputCount);
                }
                done = deflater.inputCount == 0 && deflater.outputCount != 0;
                if (compressionFormat == WindowBits.GZip && !IsDecompressing()) {
                    done = deflater.inputCount == 8 && deflater.outputCount != 0;
                }
            } while (!done);
            Flush();
            if (compressionFormat == WindowBits.GZip) {
                if (IsDecompressing()) {
                    int checksum = crc.GetValue();
                    baseStream.Write(System.BitConverter.GetBytes(checksum), 0, 4);
                    // Size is stored modulo 2^32; for example, 5,000,000,000 bytes are written as
                    // 705,032,704.
                    int length = (int)(crc.GetTotalBytesRead() & 4294967295L);
                    baseStream.Write(System.BitConverter.GetBytes(length), 0, 4);
                    return;
                }
                throw new ValidationException(StringDecoder2.GetString(1580213934));
            }
        } else if (state == StreamMode.Reader && compressionFormat == WindowBits.GZip) {
            if (!IsDecompressing()) {
                // No output was produced, so there is no trailer to check.
                if (deflater.totalOut == 0L) {
                    return;
                }
                byte[] trailer = new byte[8];
                // The trailer may lie partly in the buffered input; the rest is read from the base
                // stream. With 3 bytes buffered, 3 are copied and 5 more are read, and a short
                // read throws.
                if (deflater.inputCount < 8) {
                    System.Array.Copy(deflater.inputBuffer, deflater.inputOffset, trailer, 0, deflater.inputCount);
                    int missing = 8 - deflater.inputCount;
                    int read = baseStream.Read(trailer, deflater.inputCount, missing);
                    if (missing != read) {
                        throw new ValidationException(string.Format("Unexpected end of stream..: {0}", (object)(deflater.inputCount + read)));
                    }
                } else {
                    System.Array.Copy(deflater.inputBuffer, deflater.inputOffset, trailer, 0, trailer.Length);
                }
                // Trailer layout: CRC32 in bytes 0 to 3, then the output length modulo 2^32 in
                // bytes 4 to 7.
                int expectedCrc = System.BitConverter.ToInt32(trailer, 0);
                int computedCrc = crc.GetValue();
                int expectedLength = System.BitConverter.ToInt32(trailer, 4);
                int computedLength = (int)(deflater.totalOut & 4294967295L);
                if (computedCrc != expectedCrc) {
                    throw new ValidationException(string.Format("Incorrect CRC32 validation {0:X8} (expected) versus {1:X8} (computed)", computedCrc, expectedCrc));
                }
                if (computedLength != expectedLength) {
                    throw new ValidationException(string.Format("Incorrect length validate {0:X8}(expected) versus {1:X8} (computed)", computedLength, expectedLength));
                }
            } else {
                throw new ValidationException("Cannot Read() records when Cast mode is DEFlate compression.");
            }
        }
    }
    /// <summary>
    /// Direction decides whether the codec is Reset or Ended; clearing the field afterwards makes
    /// GetDeflater build a new one on next use.
    /// </summary>
    private void EndCodec() {
        if (GetDeflater() == null) {
            return;
        }
        if (IsDecompressing()) {
            deflater.Reset();
        } else {
            deflater.End();
        }
        deflater = null;
    }
    /// <summary>
    /// Flushes only the base stream; codec output still pending is not pushed here.
    /// </summary>
    public override void Flush() {
        baseStream.Flush();
    }
    public override long Seek(long offset, System.IO.SeekOrigin origin) {
        throw new System.NotSupportedException();
    }
    /// <summary>
    /// Forwards straight to the base stream, even though this stream reports it cannot seek.
    /// </summary>
    public override void SetLength(long value) {
        baseStream.SetLength(value);
    }
    /// <summary>
    /// Reads one byte at a time until a zero byte and decodes the bytes before it with
    /// Formats.HeaderEncoding. The terminator is consumed but not included, and end of stream first
    /// throws.
    /// </summary>
    private string ReadZeroTerminatedString() {
        System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
        bool done = false;
        int read;
        do {
            read = baseStream.Read(singleByte, 0, 1);
            if (read != 1) {
                throw new ValidationException("Truncated stream");
            }
            if (singleByte[0] == 0) {
                done = true;
            } else {
                bytes.Add(singleByte[0]);
            }
        } while (!done);
        byte[] array = bytes.ToArray();
        return Formats.HeaderEncoding.GetString(array, 0, array.Length);
    }
    /// <summary>
    /// Parses a gzip member header. It returns 0 for an empty stream, throws if fewer than 10 bytes
    /// arrive, and checks the two gzip ID bytes and the deflate method byte 8. Flag bits 4, 8, 16
    /// and 2 in byte 3 mark an extra field, a file name, a comment and a header CRC, read in that
    /// order.
    /// </summary>
    private int ReadGzipHeader() {
        int total = 0;
        byte[] header = new byte[10];
        int read = baseStream.Read(header, 0, header.Length);
        if (read == 0) {
            return 0;
        }
        if (read != 10) {
            throw new ValidationException("Not a valid GZIP stream.");
        }
        if (header[0] != 31 || header[1] != 139 || header[2] != 8) {
            throw new ValidationException("Bad GZIP header.");
        }
        // Bytes 4 to 7 hold the modification time as seconds added to Formats.UnixEpoch.
        int timestamp = System.BitConverter.ToInt32(header, 4);
        modificationTime = Formats.UnixEpoch.AddSeconds(timestamp);
        total += read;
        if ((header[3] & 4) == 4) {
            read = baseStream.Read(header, 0, 2);
            total += read;
            // The extra-field length is little-endian; bytes 0x10 and 0x01 give 16 + 256 = 272.
            short extraLength = (short)(header[0] + header[1] * 256);
            byte[] extra = new byte[extraLength];
            read = baseStream.Read(extra, 0, extra.Length);
            if (read != extraLength) {
                throw new ValidationException("Unexpected end-of-file reading GZIP header.");
            }
            total += read;
        }
        if ((header[3] & 8) == 8) {
            fileName = ReadZeroTerminatedString();
        }
        if ((header[3] & 16) == 16) {
            comment = ReadZeroTerminatedString();
        }
        if ((header[3] & 2) == 2) {
            // The two header-CRC bytes are read past and not checked.
            baseStream.Read(header, 0, 2);
        }
        return total;
    }
    /// <summary>
    /// The first call fixes reader mode, forces a refill by zeroing the input count, and parses the
    /// gzip header; an empty gzip source returns 0. Each loop pass refills the shared input buffer
    /// when it is empty, runs the codec into the caller's array, and stops when the array is full,
    /// input has ended, or the codec stops returning 0.
    /// </summary>
    public override int Read(byte[] data, int offset, int count) {
        if (state == StreamMode.Undefined) {
            if (!baseStream.CanRead) {
                throw new ValidationException("packstream");
            }
            state = StreamMode.Reader;
            GetDeflater().inputCount = 0;
            if (compressionFormat == WindowBits.GZip) {
                headerLength = ReadGzipHeader();
                if (headerLength == 0) {
                    return 0;
                }
            }
        }
        if (state != StreamMode.Reader) {
            throw new ValidationException("packstream");
        }
        if (count == 0) {
            return 0;
        }
        // After input has run out in the IsDecompressing direction, every further read returns 0
        // right away.
        if (endOfInput && IsDecompressing()) {
            return 0;
        }
        if (data == null) {
            throw new System.ArgumentNullException("buffer");
        }
        if (count < 0) {
            throw new System.ArgumentOutOfRangeException("offset");
        }
        if (offset < data.GetLowerBound(0)) {
            throw new System.ArgumentOutOfRangeException("offset");
        }
        if (offset + count > data.GetLength(0)) {
            throw new System.ArgumentOutOfRangeException("count");
        }
        int result = 0;
        deflater.outputBuffer = data;
        deflater.outputOffset = offset;
        deflater.outputCount = count;
        // Compressed input goes through the stream's own buffer, while output is written straight
        // into the caller's array at offset.
        deflater.inputBuffer = GetBuffer();
        do {
            if (deflater.inputCount == 0 && !endOfInput) {
                deflater.inputOffset = 0;
                deflater.inputCount = baseStream.Read(buffer, 0, buffer.Length);
                if (deflater.inputCount == 0) {
                    endOfInput = true;
                }
            }
            result = IsDecompressing() ? deflater.Deflate(flushMode) : deflater.Inflate(flushMode);
            // Reaching end of input with result -5 ends the read with 0 bytes, not an error.
            if (endOfInput && result == -5) {
                return 0;
            }
            if (result != 0 && result != 1) {
                throw new ValidationException(string.Format("{0}flating error {1} occurred.", (object)(IsDecompressing() ? "Def" : "In"), result, deflater.label));
            }
            // Nothing was produced (remaining space still equals count) and no more can come, so
            // the loop exits early.
            if ((endOfInput || result == 1) && deflater.outputCount == count) {
                break;
            }
        } while (deflater.outputCount > 0 && (!endOfInput && result == 0));
        // Space is left after input ran out in the IsDecompressing direction, so a Finish flush
        // pulls out any remaining output.
        if (deflater.outputCount > 0) {
            if (endOfInput && IsDecompressing()) {
                result = deflater.Deflate(StreamHeader.Finish);
                if (result != 0 && result != 1) {
                    throw new ValidationException(string.Format("Cast mode Inflate Decompression error. {0}, {1}", result, deflater.label));
                }
            }
        }
        // Bytes returned are the requested count minus space left; for example, count 100 with 40
        // left returns 60.
        result = count - deflater.outputCount;
        if (crc != null) {
            // For gzip, the checksum covers the output bytes, which Finish later compares with the
            // trailer.
            crc.Append(data, offset, result);
        }
        return result;
    }
    public override bool CanRead {
        get {
            return baseStream.CanRead;
        }
    }
    public override bool CanSeek {
        get {
            return false;
        }
    }
    public override bool CanWrite {
        get {
            return baseStream.CanWrite;
        }
    }
    public override long Length {
        get {
            // Reports the base stream's length, not the length of the data after the codec.
            return baseStream.Length;
        }
    }
    public override long Position {
        get {
            throw new System.NotSupportedException();
        }
        set {
            throw new System.NotSupportedException();
        }
    }
    /// <summary>
    /// Writes the UTF-8 bytes of text and then disposes the given stream, so the caller cannot use
    /// it afterwards.
    /// </summary>
    public static void WriteText(string text, System.IO.Stream stream) {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        using (stream) {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
    public static void WriteBytes(byte[] data, System.IO.Stream stream) {
        using (stream) {
            stream.Write(data, 0, data.Length);
        }
    }
    /// <summary>
    /// Copies the stream in 1024-byte chunks into memory until a read returns 0, disposes the
    /// stream, and decodes the result as UTF-8.
    /// </summary>
    public static string ReadAllText(byte[] data, System.IO.Stream stream) {
        byte[] chunk = new byte[1024];
        System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        try {
            int read;
            using (stream) {
                while ((read = stream.Read(chunk, 0, chunk.Length)) != 0) {
                    output.Write(chunk, 0, read);
                }
            }
            output.Seek(0L, System.IO.SeekOrigin.Begin);
            System.IO.StreamReader reader = new System.IO.StreamReader(output, encoding);
            return reader.ReadToEnd();
        }
        finally {
            ((System.IDisposable)output).Dispose();
        }
    }
    /// <summary>
    /// Same chunked copy as ReadAllText, but it returns the raw bytes as a new array; the stream is
    /// disposed even if a read throws.
    /// </summary>
    public static byte[] ReadAllBytes(byte[] data, System.IO.Stream stream) {
        byte[] chunk = new byte[1024];
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        try {
            System.IO.Stream source = stream;
            try {
                int read;
                while ((read = stream.Read(chunk, 0, chunk.Length)) != 0) {
                    output.Write(chunk, 0, read);
                }
            }
            finally {
                if (source != null) {
                    ((System.IDisposable)source).Dispose();
                }
            }
            return output.ToArray();
        }
        finally {
            ((System.IDisposable)output).Dispose();
        }
    }
}
internal sealed partial class TypeCastEvaluator : ExpressionBase {
    /// <summary>
    /// Works out the value in three steps. It throws unless the document policy has every
    /// FullAccess bit, picks the session handler's primary value when there is one, else the inner
    /// node's result, else Undefined, and runs the iterator loop when the node is negated. Complete
    /// then marks the session as completed.
    /// </summary>
    protected override object ResolveValue(EvaluationContext2 context) {
        // All bits of FullAccess must be set; holding only some of them still throws.
        if ((context.document.GetPolicy().GetFlags() & LogWriter2.FullAccess) != LogWriter2.FullAccess) {
            ThrowHelper2.ThrowRaw(context.document.GetRealm().GetErrorType(), "People with partial rights should not be loading the document");
        }
        InvertibleNode node = (InvertibleNode)expressionNode;
        ScriptValue2 value;
        if ((context.document.GetExecutionContext().sessionHandler != null ? context.document.GetExecutionContext().sessionHandler.primaryValue : null) != null) {
            value = context.document.GetExecutionContext().sessionHandler.primaryValue;
        } else if (node.GetInnerNode() != null) {
            value = ExpressionBase.FromNode(node.GetInnerNode()).Evaluate(context);
        } else {
            value = ScriptValue2.Undefined;
        }
        if (node.GetIsNegated()) {
            value = DelegateIteration(context, value);
        }
        return Complete(context, value);
    }
    /// <summary>
    /// Runs a loop driven by the resumption mode. Normal calls Next and returns the value once the
    /// result is done. Throw calls the iterator's "qi" method if it has one; without it, the
    /// iterator is closed and an error is raised. Any other mode calls "show_speaker_notes", or
    /// returns the resumption value if that method is missing.
    /// </summary>
    private ScriptValue2 DelegateIteration(EvaluationContext2 context, ScriptValue2 iterable) {
        GraphicsState6 resumption;
        EvalFlags flags;
        ScriptValue2 thrown, returned;
        Context6 document = context.document;
        flags = document.GetExecutionContext().GetEvalFlags();
        ResolvedSymbol iterator = iterable.GetIterator(document.GetEngine(), flags, null);
        ArrayObject nextResult;
        ResolvedSymbol iteratorRecord = iterator;
        // The loop starts in Normal mode with Undefined, so the first step always calls Next.
        resumption = new GraphicsState6(ResultKind2.Normal, ScriptValue2.Undefined, (PropertyBagBase)expressionNode);
        while (true) {
            if (resumption.mode == ResultKind2.Normal) {
                iterator.Next(out nextResult);
                if (flags == EvalFlags.Async) {
                    nextResult = Await(nextResult);
                }
                // A Next result that is not a BindingResolver4 stops iteration with an error
                // before done is checked.
                if (!(nextResult is BindingResolver4)) {
                    ThrowHelper2.ThrowNotAllowed(document.GetEngine(), null);
                }
                if (IsDone(nextResult)) {
                    return GetValue(nextResult);
                }
                if (flags == EvalFlags.Async) {
                    resumption = CreateAsyncResumption(GetValue(nextResult));
                } else {
                    resumption = CreateResumption(nextResult);
                }
            } else if (resumption.mode == ResultKind2.Throw) {
                IColorMixer throwMethod = iterator.GetMethod((ScriptValue2)"qi");
                if (throwMethod != null) {
                    thrown = throwMethod.Mix(iterator, new ScriptValue2[] { resumption.value });
                    if (flags == EvalFlags.Async) {
                        thrown = Await(thrown);
                    }
                    if (!(thrown is ArrayObject)) {
                        ThrowHelper2.ThrowNotAllowed(document.GetEngine(), null);
                    }
                    if (IsDone(thrown)) {
                        return GetValue(thrown);
                    }
                    if (flags == EvalFlags.Async) {
                        resumption = CreateAsyncResumption(GetValue(thrown));
                    } else {
                        resumption = CreateResumption(thrown);
                    }
                } else {
                    new GraphicsState6(ResultKind2.Normal, (ScriptValue2)null, (PropertyBagBase)expressionNode);
                    if (flags == EvalFlags.Async) {
                        CloseAsync(iteratorRecord, ResultKind2.Normal);
                    } else {
                        iteratorRecord.Close(ResultKind2.Normal);
                    }
                    ThrowHelper2.ThrowNotAllowed(document.GetEngine(), "NotesEncodingUsesFilters");
                }
            } else {
                IColorMixer returnMethod = iterator.GetMethod((ScriptValue2)"show_speaker_notes");
                if (returnMethod == null) {
                    ScriptValue2 result = resumption.value;
                    if (flags == EvalFlags.Async) {
                        result = Await(resumption.value);
                    }
                    return result;
                }
                returned = returnMethod.Mix(iterator, new ScriptValue2[] { resumption.value });
                if (flags == EvalFlags.Async) {
                    returned = Await(returned);
                }
                if (!(returned is ArrayObject)) {
                    ThrowHelper2.ThrowNotAllowed(document.GetEngine(), null);
                }
                if (IsDone(returned)) {
                    return GetValue(returned);
                }
                if (flags == EvalFlags.Async) {
                    resumption = CreateAsyncResumption(GetValue(returned));
                } else {
                    resumption = CreateResumption(returned);
                }
            }
        }
    }
    /// <summary>
    /// Reads the result's Done property and tests it with the engine's truthiness check, not a
    /// strict boolean test.
    /// </summary>
    private static bool IsDone(ScriptValue2 result) {
        return Checks.IsTrue(result.GetProperty((ScriptValue2)BindFlags.Done));
    }
    private static ScriptValue2 GetValue(ScriptValue2 result) {
        return result.GetProperty((ScriptValue2)BindFlags.Value);
    }
    private static void CloseAsync(object iterator, ResultKind2 kind) {
        ThrowHelper2.ThrowNotImplemented("MightBecomeNull");
    }
    private static GraphicsState6 CreateAsyncResumption(object value) {
        ThrowHelper2.ThrowNotImplemented("MightBecomeNull");
        return null;
    }
    private static ArrayObject Await(ScriptValue2 value) {
        ThrowHelper2.ThrowNotImplemented("PossibleBoolPos");
        return null;
    }
    /// <summary>
    /// Leaves the value unchanged and sets the session handler's condition to Completed, so it
    /// needs a session handler to be present.
    /// </summary>
    private static ScriptValue2 Complete(EvaluationContext2 context, ScriptValue2 value) {
        Context6 document = context.document;
        if (document.GetExecutionContext().GetEvalFlags() == EvalFlags.Async) {
            string message = "TrailerNoEncryptWrong";
            ThrowHelper2.ThrowNotImplemented(message);
        }
        SessionStateHandler handler = document.GetExecutionContext().sessionHandler;
        handler.conditionKind = ConditionKind.Completed;
        return value;
    }
}
