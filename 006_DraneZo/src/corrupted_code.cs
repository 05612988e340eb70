/// <summary>
/// A comment node that holds one string and serves as its own signature check. It reports Comment
/// for both kind queries, recognises input whose first byte is '%', and hands reading and writing
/// to the nested AsyncReader, which calls the serializer's comment methods.
/// </summary>
internal sealed class TextToken3 : NodeBase3, ISignatureVerifier2, ITextNode, IStreamObject {
    /// <summary>
    /// GetText, GetContent, ToString and the string conversion all return this field, so they
    /// always agree; AsyncReader.Transfer also assigns it directly.
    /// </summary>
    private string text;
    internal TextToken3(string value) {
        // Rejects any value containing the string decoded from this key. The check runs only here,
        // so SetText and Transfer can store text that the constructor would refuse.
        if (PdfUtility.ContainsText(value, StringDecoder2.GetString(1580706464))) {
            throw new System.ArgumentException(StringDecoder2.GetString(1581151454));
        }
        text = value;
    }

    public string GetText() {
        return text;
    }

    public void SetText(string value) {
        text = value;
        // Raised after the assignment so anything reacting to the change reads the new text; the
        // true argument is passed on to the base class as is.
        NotifyChanged(true);
    }

    public override PdfObjectKind GetItemKind() {
        return PdfObjectKind.Comment;
    }

    /// <summary>
    /// Builds the copy through the factory from the current text, so the copy starts with the same
    /// content rather than an empty string.
    /// </summary>
    protected override IStreamObject CreateEmptyCopy()
    {
        return PdfObjectFactory.CreateComment(text);
    }

    /// <summary>
    /// Returns true unconditionally for every comment node.
    /// </summary>
    public override bool HasDfm()
    {
        return true;
    }

    /// <summary>
    /// A null token throws NullReferenceException here, because the field is read without a check.
    /// </summary>
    public static implicit operator string(TextToken3 token)
    {
        return token.text;
    }

    /// <summary>
    /// Goes through the constructor, so assigning a string to a TextToken3 variable throws
    /// ArgumentException under the same content rule as explicit construction.
    /// </summary>
    public static implicit operator TextToken3(string value)
    {
        return new TextToken3(value);
    }

    /// <summary>
    /// Peeks rather than reads, so on success the reader is still at the '%' and a following
    /// ReadComment sees the whole comment, marker included.
    /// </summary>
    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        return reader.PeekByte() == '%';
    }

    /// <summary>
    /// Only the first byte is inspected. An empty array throws IndexOutOfRangeException and a null
    /// array throws NullReferenceException.
    /// </summary>
    bool ISignatureVerifier2.Verify(byte[] data)
    {
        return data[0] == (byte)'%';
    }

    /// <summary>
    /// Accepts any writer without inspecting it.
    /// </summary>
    bool ISignatureVerifier2.CanWrite(IByteWriter writer)
    {
        return true;
    }

    /// <summary>
    /// Answers the same kind as GetItemKind, so both paths classify the node as a comment.
    /// </summary>
    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Comment;
    }

    public string GetContent()
    {
        return text;
    }

    /// <summary>
    /// Creates a new AsyncReader on each call, each wrapping the shared serializer instance; the
    /// helper holds no state beyond that converter.
    /// </summary>
    public override IAsyncWriter GetSignerInfo()
    {
        return new TextToken3.AsyncReader(PdfObjectSerializer.Instance);
    }

    public override string ToString()
    {
        return text;
    }

    /// <summary>
    /// Adapts a general IStreamObject to the converter's comment methods. Each operation first
    /// casts to TextToken3, and a failed cast becomes ConversionException2 carrying the cast's
    /// message, so callers see one exception type for a wrong object.
    /// </summary>
    private sealed class AsyncReader : IAsyncWriter {
        private readonly ConverterBase converter;
        public AsyncReader(ConverterBase converter) {
            this.converter = converter;
        }

        /// <summary>
        /// Returns whatever count the converter reports for the written comment;
        /// ConfigureAwait(false) lets the continuation run without the caller's synchronization
        /// context.
        /// </summary>
        public async System.Threading.Tasks.Task<long> WriteAsync(IByteWriter writer, IStreamObject obj) {
            // The try also covers the awaited call, so an InvalidCastException thrown inside the
            // converter is wrapped the same way as a failed cast here.
            try {
                TextToken3 token = (TextToken3)obj;
                return await converter.WriteCommentAsync(writer, token).ConfigureAwait(false);
            } catch (System.InvalidCastException ex) {
                throw new ConversionException2(ex.Message);
            }
        }

        /// <summary>
        /// Synchronous counterpart of WriteAsync, with the same cast and wrapping rules.
        /// </summary>
        public long Write(IByteWriter writer, IStreamObject obj) {
            try {
                TextToken3 token = (TextToken3)obj;
                return converter.WriteComment(writer, token);
            } catch (System.InvalidCastException ex) {
                throw new ConversionException2(ex.Message);
            }
        }

        /// <summary>
        /// Fills an existing token in place: obj must already be a TextToken3, and although it is
        /// passed by ref it is never replaced.
        /// </summary>
        public void Transfer(IStreamReader2 reader, ref IStreamObject obj) {
            try {
                TextToken3 token = (TextToken3)obj;
                string value = converter.ReadComment(reader);
                // Assigns the field directly, so neither NotifyChanged nor the constructor's
                // content check runs for text read from the stream.
                token.text = value;
            } catch (System.InvalidCastException ex) {
                throw new ConversionException2(ex.Message);
            }
        }
    }
}

/// <summary>
/// Holds the single object built from an XML element. FromXml scans the element's direct children
/// and keeps the result from the last child whose name matches one of two decoded names, or null
/// when none match.
/// </summary>
internal sealed class XmlValueReader {
    private object value;
    internal object GetValue() {
        return value;
    }

    internal void SetValue(object newValue) {
        value = newValue;
    }

    /// <summary>
    /// Always returns a new reader, so no state carries over between parses.
    /// </summary>
    internal static XmlValueReader FromXml(System.Xml.XmlNode node) {
        XmlValueReader reader = new XmlValueReader();
        ReadChildren(node, reader);
        return reader;
    }

    /// <summary>
    /// Only direct children are examined; deeper descendants are left to the FromXml methods of the
    /// matched types. Each match overwrites the previous value, so when two children match, the
    /// later one wins.
    /// </summary>
    private static void ReadChildren(System.Xml.XmlNode parent, XmlValueReader reader) {
        foreach (System.Xml.XmlNode child in parent.ChildNodes) {
            // The comparison ignores case and uses LocalName, so a namespace prefix on the element
            // does not affect the match.
            if (child.LocalName.Equals(StringDecoder2.GetString(1581031544), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetValue(XmlValueHolder.FromXml(child));
            }

            // Tested independently of the previous check rather than as an else branch.
            if (child.LocalName.Equals(StringDecoder2.GetString(1580231987), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetValue(StyleSettings.FromXml(child));
            }
        }
    }
}

/// <summary>
/// Holds seven small fields. ToBytes packs six of them into four bytes and FromBytes unpacks them;
/// kind is kept only in memory and shown by ToString.
/// </summary>
internal sealed class PackedFlags3 {
    /// <summary>
    /// Each backing field is hidden from debugger views, so inspect values through the getters or
    /// ToString.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private char kind;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte flags;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte major;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte minor;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte level;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TagKind2 mode;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte extra;
    /// <summary>
    /// A single instance shared by all callers with every field at its default; a setter called on
    /// it changes what every caller sees.
    /// </summary>
    internal static PackedFlags3 Default = new PackedFlags3();
    internal char GetKind() {
        return kind;
    }

    internal void SetKind(char value) {
        kind = value;
    }

    internal byte GetFlags() {
        return flags;
    }

    internal void SetFlags(byte value) {
        flags = value;
    }

    internal byte GetMajor() {
        return major;
    }

    internal void SetMajor(byte value) {
        major = value;
    }

    internal byte GetMinor() {
        return minor;
    }

    internal void SetMinor(byte value) {
        minor = value;
    }

    internal byte GetLevel() {
        return level;
    }

    internal void SetLevel(byte value) {
        level = value;
    }

    internal TagKind2 GetMode() {
        return mode;
    }

    internal void SetMode(TagKind2 value) {
        mode = value;
    }

    internal byte GetExtra() {
        return extra;
    }

    internal void SetExtra(byte value) {
        extra = value;
    }

    /// <summary>
    /// True for any nonzero flags byte, since a byte cannot be negative.
    /// </summary>
    internal bool HasFlags() {
        bool result = GetFlags() > 0;
        return result;
    }

    /// <summary>
    /// Byte 0 holds flags, byte 1 holds major in the high nibble and minor in the low nibble, byte
    /// 2 holds level in the upper six bits and mode in the lower two, and byte 3 holds extra. For
    /// example, major 3 with minor 5 gives 53, and level 5 with mode 2 gives 22.
    /// </summary>
    internal static byte[] ToBytes(PackedFlags3 value) {
        byte[] bytes = new byte[4];
        bytes[0] = value.GetFlags();
        // Round-trips only while both values stay below 16. A minor of 20 carries into the major
        // nibble, and a major above 15 loses its high bits in the byte cast.
        bytes[1] = (byte)((value.GetMajor() << 4) + value.GetMinor());
        // Mode must fit in two bits and level in six. A mode of 4 would add into level, and a
        // level above 63 is cut off by the cast.
        bytes[2] = (byte)((value.GetLevel() << 2) + (int)value.GetMode());
        bytes[3] = value.GetExtra();
        return bytes;
    }

    /// <summary>
    /// Reverses ToBytes for in-range values. It reads exactly indices 0 to 3, so a shorter array
    /// throws IndexOutOfRangeException, extra bytes are ignored, and kind stays '\0'.
    /// </summary>
    internal static PackedFlags3 FromBytes(byte[] bytes) {
        PackedFlags3 result = new PackedFlags3();
        result.SetFlags(bytes[0]);
        // The shift recovers the high nibble: 53 >> 4 is 3.
        result.SetMajor((byte)(bytes[1] >> 4));
        // The mask keeps the low nibble: 53 & 15 is 5.
        result.SetMinor((byte)(bytes[1] & 15));
        // 22 >> 2 gives level 5.
        result.SetLevel((byte)(bytes[2] >> 2));
        // 22 & 3 gives mode 2. Any of the four two-bit values is cast to TagKind2, whether or not
        // the enum names it.
        result.SetMode((TagKind2)(bytes[2] & 3));
        result.SetExtra(bytes[3]);
        return result;
    }

    public override string ToString() {
        // Passes the seven values in declaration order, kind first, to the decoded format string;
        // which of them appear depends on that string.
        string text = string.Format(StringDecoder2.GetString(1579593557), new object[]{GetKind(), GetFlags(), GetMajor(), GetMinor(), GetLevel(), GetMode(), GetExtra()});
        return text;
    }
}

/// <summary>
/// Supplies one block of entries to RangeTableBase. Each ResolvedBinding pairs either a single
/// value or a start and end value with EntryFlags; mapped entries also carry their replacement
/// values, and some valid ranges carry a JoiningType2.
/// </summary>
internal sealed class UnicodeRangeTable3 : RangeTableBase<UnicodeRangeTable3> {
    /// <summary>
    /// Entries are listed in ascending order of their starting value. Mapped entries carry an int
    /// array of one or more values: 65504 maps to the single value 162, and 65507 is both Mapped
    /// and Disallowed with the two values 32 and 772. Entries with no array and no joining type,
    /// such as the Valid range 65536 to 65547, carry flags only.
    /// </summary>
    protected override ResolvedBinding[] CreateRanges()
    {
        return new ResolvedBinding[] {
            new ResolvedBinding(new IndexComparer(65479), EntryFlags.Mapped, new int[] {4454}),
            new ResolvedBinding(new RangeValidator(65480, 65481), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65482), EntryFlags.Mapped, new int[] {4455}),
            new ResolvedBinding(new IndexComparer(65483), EntryFlags.Mapped, new int[] {4456}),
            new ResolvedBinding(new IndexComparer(65484), EntryFlags.Mapped, new int[] {4457}),
            new ResolvedBinding(new IndexComparer(65485), EntryFlags.Mapped, new int[] {4458}),
            new ResolvedBinding(new IndexComparer(65486), EntryFlags.Mapped, new int[] {4459}),
            new ResolvedBinding(new IndexComparer(65487), EntryFlags.Mapped, new int[] {4460}),
            new ResolvedBinding(new RangeValidator(65488, 65489), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65490), EntryFlags.Mapped, new int[] {4461}),
            new ResolvedBinding(new IndexComparer(65491), EntryFlags.Mapped, new int[] {4462}),
            new ResolvedBinding(new IndexComparer(65492), EntryFlags.Mapped, new int[] {4463}),
            new ResolvedBinding(new IndexComparer(65493), EntryFlags.Mapped, new int[] {4464}),
            new ResolvedBinding(new IndexComparer(65494), EntryFlags.Mapped, new int[] {4465}),
            new ResolvedBinding(new IndexComparer(65495), EntryFlags.Mapped, new int[] {4466}),
            new ResolvedBinding(new RangeValidator(65496, 65497), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65498), EntryFlags.Mapped, new int[] {4467}),
            new ResolvedBinding(new IndexComparer(65499), EntryFlags.Mapped, new int[] {4468}),
            new ResolvedBinding(new IndexComparer(65500), EntryFlags.Mapped, new int[] {4469}),
            new ResolvedBinding(new RangeValidator(65501, 65503), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65504), EntryFlags.Mapped, new int[] {162}),
            new ResolvedBinding(new IndexComparer(65505), EntryFlags.Mapped, new int[] {163}),
            new ResolvedBinding(new IndexComparer(65506), EntryFlags.Mapped, new int[] {172}),
            new ResolvedBinding(new IndexComparer(65507), EntryFlags.Mapped | EntryFlags.Disallowed, new int[] {32, 772}),
            new ResolvedBinding(new IndexComparer(65508), EntryFlags.Mapped, new int[] {166}),
            new ResolvedBinding(new IndexComparer(65509), EntryFlags.Mapped, new int[] {165}),
            new ResolvedBinding(new IndexComparer(65510), EntryFlags.Mapped, new int[] {8361}),
            new ResolvedBinding(new IndexComparer(65511), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65512), EntryFlags.Mapped, new int[] {9474}),
            new ResolvedBinding(new IndexComparer(65513), EntryFlags.Mapped, new int[] {8592}),
            new ResolvedBinding(new IndexComparer(65514), EntryFlags.Mapped, new int[] {8593}),
            new ResolvedBinding(new IndexComparer(65515), EntryFlags.Mapped, new int[] {8594}),
            new ResolvedBinding(new IndexComparer(65516), EntryFlags.Mapped, new int[] {8595}),
            new ResolvedBinding(new IndexComparer(65517), EntryFlags.Mapped, new int[] {9632}),
            new ResolvedBinding(new IndexComparer(65518), EntryFlags.Mapped, new int[] {9675}),
            new ResolvedBinding(new RangeValidator(65519, 65528), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65529, 65531), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65532), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65533), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65534, 65535), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65536, 65547), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(65548), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65549, 65574), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(65575), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65576, 65594), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(65595), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65596, 65597), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(65598), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65599, 65613), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(65614, 65615), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65616, 65629), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(65630, 65663), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65664, 65786), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(65787, 65791), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65792, 65794), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65795, 65798), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65799, 65843), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65844, 65846), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65847, 65855), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65856, 65930), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65931, 65932), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65933, 65934), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new IndexComparer(65935), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(65936, 65947), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65948, 65951), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(65952), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(65953, 65999), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66000, 66044), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new IndexComparer(66045), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66046, 66175), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66176, 66204), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66205, 66207), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66208, 66256), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66257, 66271), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(66272), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66273, 66299), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66300, 66303), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66304, 66334), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(66335), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66336, 66339), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66340, 66351), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66352, 66368), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(66369), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66370, 66377), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(66378), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66379, 66383), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66384, 66426), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66427, 66431), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66432, 66461), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(66462), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(66463), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66464, 66499), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66500, 66503), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(66504, 66511), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(66512, 66517), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)),
            new ResolvedBinding(new RangeValidator(66518, 66559), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(66560), EntryFlags.Mapped, new int[] {66600}),
            new ResolvedBinding(new IndexComparer(66561), EntryFlags.Mapped, new int[] {66601}),
            new ResolvedBinding(new IndexComparer(66562), EntryFlags.Mapped, new int[] {66602}),
            new ResolvedBinding(new IndexComparer(66563), EntryFlags.Mapped, new int[] {66603})
        };
    }
}
