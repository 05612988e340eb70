internal partial class ObjectIdentifier : BinaryObject {
    /// <summary>
    /// DER content octets of the identifier, without tag or length, in base-128 arcs; equality,
    /// hashing, prefix tests and every encoder below work on these bytes, never on the text.
    /// </summary>
    private readonly byte[] contents;
    private string identifier;
    /// <summary>
    /// Checks the dotted text (null, length, syntax) before encoding, then rejects any encoding
    /// longer than 4096 bytes, so a constructed instance always holds both forms of the same value.
    /// </summary>
    public ObjectIdentifier(string identifier) {
        ObjectIdentifier2(identifier);
        byte[] encoded = EncodeId(identifier);
        CheckLength(encoded.Length);
        contents = encoded;
        this.identifier = identifier;
    }
    /// <summary>
    /// Stores the given pair without checking it; callers must already have validated the text and
    /// limited the encoding to 4096 bytes, as TryParse and Branch do.
    /// </summary>
    private ObjectIdentifier(byte[] contents, string identifier) {
        this.contents = contents;
        this.identifier = identifier;
    }
    private static readonly ObjectIdentifier[] cache = new ObjectIdentifier[1024];
    /// <summary>
    /// Null throws at once; other arrays go through the length check in the two-argument
    /// FromContents and are passed on with the flag set, because the array belongs to the caller.
    /// </summary>
    public static ObjectIdentifier FromBytes7(byte[] bytes) {
        return FromContents(bytes ?? throw new System.ArgumentNullException(StringTable.GetString(-301958977)), true);
    }
    /// <summary>
    /// Null maps to null and an existing instance is returned as is; anything not handled below,
    /// including an IStreamBase whose Open result is not an ObjectIdentifier, ends in the
    /// ArgumentException that names the runtime type.
    /// </summary>
    public static ObjectIdentifier FromObject(object obj) {
        if (obj == null) {
            return null;
        }
        ObjectIdentifier oid = obj as ObjectIdentifier;
        if (oid != null) {
            return oid;
        }
        IStreamBase convertible = obj as IStreamBase;
        if (convertible != null) {
            // A BinaryObject that also implements IStreamBase skips the conversion and falls
            // through to the throw.
            if (!(obj is BinaryObject)) {
                ObjectIdentifier converted = convertible.Open() as ObjectIdentifier;
                if (converted != null) {
                    return converted;
                }
            }
        } else {
            // Raw bytes are parsed as a full encoding by the type adapter; an IOException from
            // that parse is rethrown as ArgumentException with the original as inner exception.
            byte[] bytes = obj as byte[];
            if (bytes != null) {
                try {
                    return (ObjectIdentifier)ObjectIdentifier.ObjectIdentifierType.Instance.CoerceValue(bytes);
                } catch (System.IO.IOException ex) {
                    throw new System.ArgumentException(StringTable.GetString(-301958988), StringTable.GetString(-301958916), ex);
                }
            }
        }
        throw new System.ArgumentException(StringTable.GetString(-301979573) + StringHelpers.GetTypeName(obj), StringTable.GetString(-301958935));
    }
    /// <summary>
    /// For an implicitly tagged, single-valued expression whose source does not already open as an
    /// ObjectIdentifier, the source's content octets are reinterpreted as identifier arcs; every
    /// other case goes to the shared adapter.
    /// </summary>
    public static ObjectIdentifier FromAsn1Primitive(CellRangeExpression expression, bool declaredExplicit) {
        if (!declaredExplicit && !expression.IsMultiValue() && expression.IsAllRows()) {
            BinaryObject baseObject = expression.GetSource().Open();
            if (!(baseObject is ObjectIdentifier)) {
                return FromBytes7(BodyBlock.FromObject(baseObject).GetContents());
            }
        }
        return (ObjectIdentifier)ObjectIdentifier.ObjectIdentifierType.Instance.CoerceExpression(expression, declaredExplicit);
    }
    /// <summary>
    /// Null throws; an input of any other type returns null instead of throwing.
    /// </summary>
    public static ObjectIdentifier FromAsn1Sequence(WritableContent content) {
        if (content == null) {
            throw new System.ArgumentNullException(StringTable.GetString(-301958938));
        }
        ObjectIdentifier oid = content as ObjectIdentifier;
        if (oid != null) {
            return oid;
        }
        return null;
    }
    /// <summary>
    /// Unlike FromAsn1Primitive, this has no shortcut and leaves all checking to the adapter's
    /// RequireExpression.
    /// </summary>
    public static ObjectIdentifier FromPrimitive(CellRangeExpression expression, bool declaredExplicit) {
        return (ObjectIdentifier)ObjectIdentifier.ObjectIdentifierType.Instance.RequireExpression(expression, declaredExplicit);
    }
    /// <summary>
    /// Null still throws rather than returning false; too long, malformed or over-long encodings
    /// return false with oid set to null.
    /// </summary>
    public static bool TryParse(string identifier, out ObjectIdentifier oid) {
        if (identifier == null) {
            throw new System.ArgumentNullException(StringTable.GetString(-301958957));
        }
        // These are the same limits the constructor enforces through ObjectIdentifier2 and
        // CheckLength, so a true result yields an instance the constructor would also accept.
        if (identifier.Length <= 16385 && IsValidIdentifier(identifier)) {
            byte[] encoded = EncodeId(identifier);
            if (encoded.Length <= 4096) {
                oid = new ObjectIdentifier(encoded, identifier);
                return true;
            }
        }
        oid = null;
        return false;
    }
    /// <summary>
    /// Builds a child identifier from this one plus one more arc; the receiver is not changed.
    /// </summary>
    public virtual ObjectIdentifier Branch(string branchId) {
        global::ObjectIdentifier2.Validate(branchId);
        byte[] branchContents;
        // An arc of one or two digits is at most 99, so it fits in a single base-128 byte with the
        // high bit clear, e.g. "42" gives 4*10+2 = 42, appended as 0x2A; longer arcs need the
        // general encoder.
        if (branchId.Length <= 2) {
            CheckLength(contents.Length + 1);
            int arc = branchId[0] - '0';
            if (branchId.Length == 2) {
                arc *= 10;
                arc += branchId[1] - '0';
            }
            branchContents = ArrayCopier.Append(contents, (byte)arc);
        } else {
            byte[] encodedArc = global::ObjectIdentifier2.EncodeDottedText(branchId);
            CheckLength(contents.Length + encodedArc.Length);
            branchContents = ArrayCopier.Concatenate(contents, encodedArc);
        }
        // The text form joins the parent text, a separator from the string table and the raw arc
        // text, so it matches the byte form built above.
        string branchIdentifier = this.GetId() + StringTable.GetString(-301356944) + branchId;
        return new ObjectIdentifier(branchContents, branchIdentifier);
    }
    public string Identifier() {
        return this.GetId();
    }
    /// <summary>
    /// Strict prefix test on the encoded bytes: an identifier equal to the stem returns false.
    /// Since the stem ends on an arc boundary, a byte prefix match means its arcs all match.
    /// </summary>
    public virtual bool StartsWith(ObjectIdentifier stem) {
        byte[] own = contents;
        byte[] stemContents = stem.contents;
        int stemLength = stemContents.Length;
        return own.Length > stemLength && ArrayCopier.AreEqual(own, 0, stemLength, stemContents, 0, stemLength);
    }
    public override string ToString() {
        return this.GetId();
    }
    /// <summary>
    /// Only the encoded bytes are compared, so two instances with different text but the same
    /// encoding are equal; GetHashCodeCore hashes the same bytes to stay consistent.
    /// </summary>
    protected override bool EqualsCore(BinaryObject obj) {
        ObjectIdentifier other = obj as ObjectIdentifier;
        return other != null && ArrayCopier.AreEqual(contents, other.contents);
    }
    protected override int GetHashCodeCore() {
        return ArrayCopier.ComputeHashCode(contents);
    }
    /// <summary>
    /// Tag class 0 with number 6 is the ASN.1 universal OBJECT IDENTIFIER tag; the span variant
    /// writes the same bytes under the caller's tag.
    /// </summary>
    internal override IAppendable ResolveTemplate(int encoding) {
        return new ByteBlockRecord(0, 6, contents);
    }
    internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNo) {
        return new ByteBlockRecord(tagClass, tagNo, contents);
    }
    internal sealed override ComparableEntry CreateDescriptor() {
        return new ByteArrayValue(0, 6, contents);
    }
    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNo) {
        return new ByteArrayValue(tagClass, tagNo, contents);
    }
    /// <summary>
    /// Returns its argument so callers can check and use a length in one expression, as ReadInto
    /// and FromContents do.
    /// </summary>
    private static int CheckLength(int length) {
        if (length > 4096) {
            throw new System.ArgumentException(StringTable.GetString(-301958968));
        }
        return length;
    }
    /// <summary>
    /// Throwing validator shared by the public constructor: null, text over 16385 characters, and
    /// syntax failures each raise a different exception type, and the format message includes the
    /// rejected text.
    /// </summary>
    internal static void ObjectIdentifier2(string identifier) {
        if (identifier == null) {
            throw new System.ArgumentNullException(StringTable.GetString(-301959129));
        }
        if (identifier.Length > 16385) {
            throw new System.ArgumentException(StringTable.GetString(-301958968));
        }
        if (!IsValidIdentifier(identifier)) {
            throw new System.FormatException(StringTable.GetString(-301980064) + identifier + StringTable.GetString(-301959140));
        }
    }
    private static bool ContentsMatch(byte[] left, byte[] right, int rightLength) {
        return ArrayCopier.AreEqual(left, 0, left.Length, right, 0, rightLength);
    }
    /// <summary>
    /// Reads the remaining encoded bytes, reusing the caller's buffer when they fit.
    /// </summary>
    internal static ObjectIdentifier ReadInto(ByteSource2 source, byte[] buffer) {
        int length = CheckLength(source.GetRemaining());
        // When the buffer is reused it may be longer than the data, so the real length is passed
        // on separately.
        bool fitsBuffer = length <= buffer.Length;
        if (fitsBuffer) {
            source.ReadAll(buffer);
        } else {
            buffer = source.ToArray();
        }
        // The flag is true only when the bytes sit in the caller's reusable buffer, and false for
        // the new array returned by ToArray.
        return FromContents(buffer, length, fitsBuffer);
    }
    private static ObjectIdentifier FromContents(byte[] bytes, bool clone) {
        return FromContents(bytes, CheckLength(bytes.Length), clone);
    }
    /// <summary>
    /// Needs a first arc of 0, 1 or 2 followed by a dot and at least one more character, and a
    /// dotted-number tail from index 2 checked by the helper.
    /// </summary>
    private static bool IsValidIdentifier(string identifier) {
        if (identifier.Length < 3 || identifier[1] != '.') {
            return false;
        }
        char first = identifier[0];
        if (first < '0' || first > '2') {
            return false;
        }
        if (!global::ObjectIdentifier2.IsValidDottedString(identifier, 2)) {
            return false;
        }
        if (first == '2') {
            return true;
        }
        // Under first arc 0 or 1 the second arc must be below 40: one digit always passes, two
        // digits pass only if the first is below 4, e.g. "1.39" passes while "1.40" and "0.123"
        // fail.
        if (identifier.Length == 3 || identifier[3] == '.') {
            return true;
        }
        return (identifier.Length == 4 || identifier[4] == '.') && identifier[2] < '4';
    }
    /// <summary>
    /// Decodes base-128 content octets into dotted text: each byte adds its low 7 bits and a set
    /// high bit means more bytes follow. For example, 0x2A 0x86 0x48 gives 42 as "1.2", then
    /// (6&lt;&lt;7)+72 = 840, so "1.2.840".
    /// </summary>
    private static string DecodeId(byte[] bytes) {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        long value = 0L;
        Org.BouncyCastle.Math.BigInteger bigValue = null;
        bool first = true;
        for (int index = 0; index != bytes.Length; index++) {
            int octet = bytes[index];
            // The bound is 2^56 minus 128, so adding at most 127 and shifting by 7 keeps the long
            // below 2^63; larger arcs continue in BigInteger.
            if (value <= 72057594037927808L) {
                value += octet & 127;
                if ((octet & 128) == 0) {
                    // The first encoded value packs two arcs as 40*first+second: below 40 means
                    // first arc 0, below 80 means 1, otherwise 2 and the rest may exceed 39.
                    if (first) {
                        if (value < 40L) {
                            text.Append('0');
                        } else if (value < 80L) {
                            text.Append('1');
                            value -= 40L;
                        } else {
                            text.Append('2');
                            value -= 80L;
                        }
                        first = false;
                    }
                    text.Append('.');
                    text.Append(value);
                    value = 0L;
                } else {
                    value <<= 7;
                }
            } else {
                if (bigValue == null) {
                    bigValue = Org.BouncyCastle.Math.BigInteger.ValueOf(value);
                }
                // The value was shifted left 7 bits just before, so its low 7 bits are zero and Or
                // acts as addition.
                bigValue = bigValue.Or(Org.BouncyCastle.Math.BigInteger.FromInt(octet & 127));
                if ((octet & 128) == 0) {
                    if (first) {
                        // A first value large enough to reach this branch is far above 80, so the
                        // first arc can only be 2.
                        text.Append('2');
                        bigValue = bigValue.Subtract(Org.BouncyCastle.Math.BigInteger.FromInt(80));
                        first = false;
                    }
                    text.Append('.');
                    text.Append(bigValue);
                    bigValue = null;
                    value = 0L;
                } else {
                    bigValue = bigValue.ShiftLeft(7);
                }
            }
        }
        return text.ToString();
    }
    /// <summary>
    /// Inverse of DecodeId: arcs are written one at a time, and the first two are merged into one
    /// value by carrying the first arc in offset.
    /// </summary>
    private static byte[] EncodeId(string identifier) {
        System.IO.MemoryStream stream = new System.IO.MemoryStream(identifier.Length / 2);
        // The first arc is a single digit at index 0, so offset is that digit times 40, added to
        // the second arc only.
        uint offset = (identifier[0] - 48u) * 40u;
        int start = 2;
        int end = 2;
        // Scanning starts one past index 2 because each arc has at least one character; after a
        // dot, end is reset to the new arc start and again pre-incremented. Example "1.2.840":
        // "2"+40 writes 42, then "840" writes 0x86 0x48.
        while (++end < identifier.Length) {
            if (identifier[end] == '.') {
                WriteArc(stream, identifier, start, end, offset);
                offset = 0u;
                start = end + 1;
                end = start;
            }
        }
        // The last arc has no trailing dot, so it is written after the loop.
        WriteArc(stream, identifier, start, end, offset);
        return stream.ToArray();
    }
    private static void WriteArc(System.IO.MemoryStream stream, string identifier, int start, int end, uint offset) {
        string arcText = identifier.Substring(start, end - start);
        // Any number of at most 19 digits is below 10^19, and adding an offset of at most 80 still
        // fits in a ulong; longer arcs go through BigInteger.
        if (arcText.Length <= 19) {
            ulong arc = ulong.Parse(arcText) + offset;
            global::ObjectIdentifier2.WriteBase128(stream, arc);
            return;
        }
        Org.BouncyCastle.Math.BigInteger bigArc = new Org.BouncyCastle.Math.BigInteger(arcText).Add(Org.BouncyCastle.Math.BigInteger.ValueOf(offset));
        global::ObjectIdentifier2.WriteBigBase128(stream, bigArc);
    }
    /// <summary>
    /// Singleton adapter tying the class to universal tag 6; the private constructor leaves
    /// Instance as the only instance.
    /// </summary>
    internal sealed class ObjectIdentifierType : ValueAdapter {
        private ObjectIdentifierType() : base(typeof(ObjectIdentifier), 6) {
        }
        internal static readonly ValueAdapter Instance = new ObjectIdentifier.ObjectIdentifierType();
    }
}
/// <summary>
/// Packs a set of overriding fields into one keyed entry under ConstantKey37 and later unpacks it
/// against a base sequence.
/// </summary>
internal sealed class ParameterBuilder {
    /// <summary>
    /// Copies eight fields from the source into an AttributeSequence, encodes it with an encoding
    /// name from the string table, and pairs the bytes with the fixed key and the critical flag.
    /// </summary>
    public static CompositeKey3 BuildParameters(bool critical, BoundRangeWrapper source) {
        AttributeSequence attributes = new AttributeSequence(source.GetFormat(), source.GetOptions(), source.GetStyle(), source.GetBorder(), source.GetAlignment(), source.GetColor(), source.GetProtection(), source.GetKeyValue());
        ObjectIdentifier key = OrderedKeyMap.ConstantKey37;
        PublicKeyInfo2 flag = PublicKeyInfo2.FromBool(critical);
        BigIntegerValue value = BigIntegerValue.FromBytes(attributes.ToBytesOf(StringTable.GetString(-301979465)));
        return new CompositeKey3(key, flag, (BodyBlock)value);
    }
    public static CompositeKey3 BuildParameters(bool critical, DataSource source) {
        return BuildParameters(critical, source.Token());
    }
    /// <summary>
    /// Throws InvalidOperationException when the ConstantKey37 entry is absent. Signature, issuer,
    /// validity and subject fall back to the sequence when the stored value is null; serial and
    /// public key come only from the stored attributes, and version only from the sequence.
    /// </summary>
    public static BoundRangeWrapper ExtractParameters(TaggedSequence2 sequence) {
        OrderedKeyMap extensions = sequence.GetExtensions();
        CertificateRecord entry = extensions.GetValue(OrderedKeyMap.ConstantKey37) ?? throw new System.InvalidOperationException(StringTable.GetString(-301635395));
        AttributeSequence attributes = AttributeSequence.FromObject(entry.ToKey());
        Asn1Integer version = sequence.GetVersion();
        Asn1Integer serial = attributes.GetFirstValue();
        FunctionWrapper signature = attributes.GetSecondValue() ?? sequence.GetSignatureAlgorithm();
        ConfigDefaults issuer = attributes.GetThirdValue() ?? sequence.GetIssuer();
        CipherPair validity = attributes.GetFourthValue() ?? sequence.GetValidity();
        ConfigDefaults subject = attributes.GetFifthValue() ?? sequence.GetSubject();
        ValueWrapper publicKey = attributes.GetSixthValue();
        // The rebuilt extensions leave out the ConstantKey37 entry, so the result no longer
        // carries its own packed parameters.
        OrderedKeyMap merged = MergeExtensions(attributes.GetSeventhValue(), extensions);
        return new BoundRangeWrapper(new TaggedSequence2(version, serial, signature, issuer, validity, subject, publicKey, (ByteBuffer4)null, (ByteBuffer4)null, merged), signature, attributes.GetEighthValue());
    }
    public static DataSource CopyParameters(DataSource source) {
        return new DataSource(ExtractParameters(source.MessageImprint()));
    }
    /// <summary>
    /// Reverse of the fallback in ExtractParameters: any field equal to the sequence's value is set
    /// to null so only differences are stored.
    /// </summary>
    public static AttributeSequence MergeParameters(AttributeSequence attributes, TaggedSequence2 sequence, OrderedKeyMap extensions) {
        Asn1Integer serial = attributes.GetFirstValue();
        FunctionWrapper signature = attributes.GetSecondValue();
        if (signature != null && signature.Equals((object)sequence.GetSignatureAlgorithm())) {
            signature = null;
        }
        ConfigDefaults issuer = attributes.GetThirdValue();
        if (issuer != null && issuer.Equals((object)sequence.GetIssuer())) {
            issuer = null;
        }
        CipherPair validity = attributes.GetFourthValue();
        if (validity != null && validity.Equals((object)sequence.GetValidity())) {
            validity = null;
        }
        ConfigDefaults subject = attributes.GetFifthValue();
        if (subject != null && subject.Equals((object)sequence.GetSubject())) {
            subject = null;
        }
        ValueWrapper publicKey = attributes.GetSixthValue();
        OrderedKeyMap overrides = attributes.GetSeventhValue();
        // Only override keys that also exist in the extensions, excluding ConstantKey37, and whose
        // value differs are kept; other override keys are dropped, and an empty result becomes
        // null.
        if (overrides != null) {
            PropertyCollection2 changed = new PropertyCollection2();
            foreach (ObjectIdentifier oid in extensions.GetKeys()) {
                if (!OrderedKeyMap.ConstantKey37.IsSameAs(oid)) {
                    CertificateRecord entry = overrides.GetValue(oid);
                    if (entry != null && !entry.Equals((object)extensions.GetValue(oid))) {
                        changed.Add(oid, entry);
                    }
                }
            }
            overrides = changed.IsEmpty() ? null : changed.Build();
        }
        return new AttributeSequence(serial, signature, issuer, validity, subject, publicKey, overrides, attributes.GetEighthValue());
    }
    /// <summary>
    /// Starts from all extensions except ConstantKey37 and lets each override add or replace an
    /// entry; returns null rather than an empty map.
    /// </summary>
    private static OrderedKeyMap MergeExtensions(OrderedKeyMap overrides, OrderedKeyMap extensions) {
        PropertyCollection2 merged = new PropertyCollection2();
        foreach (ObjectIdentifier oid in extensions.GetKeys()) {
            if (!OrderedKeyMap.ConstantKey37.IsSameAs(oid)) {
                merged.Add(oid, extensions.GetValue(oid));
            }
        }
        if (overrides != null) {
            foreach (ObjectIdentifier oid in overrides.GetKeys()) {
                merged.AddOrReplace(oid, overrides.GetValue(oid));
            }
        }
        if (!merged.IsEmpty()) {
            return merged.Build();
        }
        return null;
    }
}
/// <summary>
/// Most-recently-used cache of Row objects in a singly linked list: head is the latest row, a hit
/// is moved to the front, and a miss beyond the capacity reuses the last node checked.
/// </summary>
internal sealed class RowCache : RowCursor {
    private readonly int capacity;
    private int currentIndex;
    private RowCache.CacheNode head;
    internal RowCache(int capacity, Aspose.Cells.Cells cellsOwner, Aspose.Cells.RowCollection rowCollection) : base(cellsOwner, rowCollection) {
        this.capacity = capacity;
        currentIndex = -1;
    }
    /// <summary>
    /// Passes the collection to the record of every cached row, head first; an empty cache does
    /// nothing.
    /// </summary>
    internal override void OnRowAdded(IItemCollection collection) {
        if (head == null) {
            return;
        }
        RowCache.CacheNode node = head;
        do {
            node.Row.Record.Notify(collection);
            node = node.Next;
        } while (node != null);
    }
    public override int GetCurrentIndex() {
        return currentIndex;
    }
    public override void SetCurrentIndex(int index) {
        currentIndex = index;
    }
    /// <summary>
    /// Flushes each cached row's cell store while unlinking it, leaving head null.
    /// </summary>
    public override void ClearRows() {
        while (head != null) {
            head.Row.CellStore.Flush();
            head = head.Next;
        }
    }
    /// <summary>
    /// Looks up the cache only and never loads a row; a hit not at the head is unlinked and moved
    /// to the front.
    /// </summary>
    public override Aspose.Cells.Row GetRow(int index) {
        if (head == null) {
            return null;
        }
        if (head.Row.Index == index) {
            return head.Row;
        }
        RowCache.CacheNode previous = head;
        for (RowCache.CacheNode node = head.Next; node != null; node = node.Next) {
            if (node.Row.Index == index) {
                previous.Next = node.Next;
                node.Next = head;
                head = node;
                return head.Row;
            }
            previous = node;
        }
        return null;
    }
    /// <summary>
    /// Also records index as the current index. On a miss a row is created through GetOrCreate; the
    /// same miss path is used when the cache is empty.
    /// </summary>
    public override Aspose.Cells.Row GetRowOrCreate(int index, bool initialize) {
        currentIndex = index;
        if (head == null) {
            head = new RowCache.CacheNode();
            head.Row = new Aspose.Cells.Row(cells, rows, rows.Records.GetOrCreate(index, true), initialize);
            return head.Row;
        }
        // Cached rows are compared against the resolved index, and on a hit the record is then
        // given the requested index.
        int resolvedIndex = rows.Records.ResolveIndex(index);
        if (head.Row.Index == resolvedIndex) {
            head.Row.Record.SetIndex(index);
            return head.Row;
        }
        RowCache.CacheNode previous = head;
        RowCache.CacheNode node = head.Next;
        // count is the position of node, the head being 1. With capacity 3, the third node checked
        // without a match is cut off with everything after it and reused for the new row, so for a
        // capacity of at least 2 the list never exceeds capacity.
        int count = 2;
        while (true) {
            if (node == null) {
                node = new RowCache.CacheNode();
                node.Row = new Aspose.Cells.Row(cells, rows, rows.Records.GetOrCreate(index, true), initialize);
                node.Next = head;
                head = node;
                return head.Row;
            }
            if (node.Row.Index == resolvedIndex) {
                node.Row.Record.SetIndex(index);
                previous.Next = node.Next;
                node.Next = head;
                head = node;
                return head.Row;
            }
            // The node is recycled rather than reallocated: its old Row is replaced and it becomes
            // the new head.
            if (count >= capacity) {
                previous.Next = null;
                node.Row = new Aspose.Cells.Row(cells, rows, rows.Records.GetOrCreate(index, true), initialize);
                node.Next = head;
                head = node;
                return head.Row;
            }
            previous = node;
            node = node.Next;
            count++;
        }
    }
    /// <summary>
    /// Unlike GetRowOrCreate, this compares the record index directly and does not update the
    /// current index; rows come from GetOrInsertRow, and a null result leaves the cache unchanged.
    /// </summary>
    public override Aspose.Cells.Row GetRowFull(int index, bool create, bool attach, bool insert) {
        if (head == null) {
            Aspose.Cells.Row created = GetOrInsertRow(index, create, attach, insert);
            if (created == null) {
                return null;
            }
            head = new RowCache.CacheNode();
            head.Row = created;
            return created;
        }
        // If the cached row cannot be attached it is dropped from the cache and null is returned.
        if (head.Row.Record.GetIndex() == index) {
            if (TryAttachRow(head.Row, create, attach)) {
                return head.Row;
            }
            head = head.Next;
            return null;
        }
        RowCache.CacheNode previous = head;
        RowCache.CacheNode node = head.Next;
        int count = 2;
        while (true) {
            if (node == null) {
                Aspose.Cells.Row added = GetOrInsertRow(index, create, attach, insert);
                if (added == null) {
                    return null;
                }
                node = new RowCache.CacheNode();
                node.Next = head;
                node.Row = added;
                head = node;
                return added;
            }
            if (node.Row.Record.GetIndex() == index) {
                if (TryAttachRow(node.Row, create, attach)) {
                    previous.Next = node.Next;
                    node.Next = head;
                    head = node;
                    return head.Row;
                }
                // Unlinks the rejected node so a later call retries it through GetOrInsertRow.
                previous.Next = node.Next;
                return null;
            }
            // The replacement is fetched before the tail is cut, so a null result keeps the list
            // intact.
            if (count >= capacity) {
                Aspose.Cells.Row replacement = GetOrInsertRow(index, create, attach, insert);
                if (replacement == null) {
                    return null;
                }
                previous.Next = null;
                node.Row = replacement;
                node.Next = head;
                head = node;
                return replacement;
            }
            previous = node;
            node = node.Next;
            count++;
        }
    }
    private sealed class CacheNode {
        internal RowCache.CacheNode Next;
        internal Aspose.Cells.Row Row;
    }
}
/// <summary>
/// Builds a type-2105 record listing the slicer cache's image entries.
/// </summary>
internal sealed class SlicerCacheRecord5 : RecordBase {
    internal SlicerCacheRecord5(Aspose.Cells.Slicers.SlicerCache cache) {
        RecordType2 = 2105;
        int offset;
        // 8 bytes cover 4 leading bytes left zero and the 4-byte count; each entry adds a 4-byte
        // offset plus room for a 4-byte prefix and two bytes per name character. One entry named
        // "ab" gives 8+4+4+4 = 20 bytes.
        int size = 8;
        foreach (ImageCacheEntry entry in cache.ImageEntries) {
            size += 4;
            size += 4 + entry.Name.Length * 2;
        }
        Payload = new byte[size];
        // Bytes 0 to 3 stay zero; the count and BitConverter values use the platform's byte order.
        offset = 4;
        if (cache.ImageEntries.Count > 0) {
            System.Array.Copy(System.BitConverter.GetBytes(cache.ImageEntries.Count), 0, Payload, offset, 4);
            offset += 4;
            foreach (ImageCacheEntry entry in cache.ImageEntries) {
                System.Array.Copy(System.BitConverter.GetBytes(entry.Offset), 0, Payload, offset, 4);
                offset += 4;
                offset = BinaryRecordCodec.WriteEmptyableString(Payload, offset, entry.Name);
            }
        } else {
            // With no entries, no count is written; byte 4 is set to 1 and the rest of the 8 bytes
            // stay zero.
            Payload[offset] = 1;
        }
    }
}
/// <summary>
/// Ribbon-style shape that applies a flip transform at creation and draws fill, shading, outline
/// and text.
/// </summary>
internal sealed class TransformedShape : ShapeBase {
    internal TransformedShape(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options) {
        // Modes 2, 3 and 4 flip vertically, both ways and horizontally; any other mode adds no
        // transform.
        switch (shape.FlipMode) {
        case 2: {
            // Maps (x, y) to (x, H - y), where H is the bounds height, so y=0 lands at H and y=H
            // at 0; the other matrices do the same with the width on x.
            System.Drawing.Drawing2D.Matrix flipVertical = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, shape.GetBounds().Height);
            canvas.Restore();
            canvas.MultiplyTransform(flipVertical);
            break;
        }
        case 3: {
            System.Drawing.Drawing2D.Matrix flipBoth = new System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, -1f, shape.GetBounds().Width, shape.GetBounds().Height);
            canvas.Restore();
            canvas.MultiplyTransform(flipBoth);
            break;
        }
        case 4: {
            System.Drawing.Drawing2D.Matrix flipHorizontal = new System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, 1f, shape.GetBounds().Width, 0f);
            canvas.Restore();
            canvas.MultiplyTransform(flipHorizontal);
            break;
        }
        }
    }
    /// <summary>
    /// Fill and outline are each skipped when their handle is none; the text area comes from path 0
    /// of the last set built, so the outline set wins when both are drawn.
    /// </summary>
    internal override void Render() {
        System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
        outline.AddRectangle(shape.GetRectangle());
        System.Drawing.Brush fillBrush = ShapeGeometry.CreateFillBrush(shape.GetLeftHandle(), outline);
        System.Drawing.Brush shadeBrush = ShapeGeometry.CreateFallbackBrush(shape.GetLeftHandle(), outline);
        System.Drawing.Drawing2D.GraphicsState state = canvas.Save();
        canvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        LinePen pen = ShapeGeometry.CreatePen(shape.GetRightHandle());
        System.Drawing.RectangleF textBounds = shape.GetRectangle();
        if (!shape.GetLeftHandle().IsNone()) {
            // Paths 1 to 3 take the main fill and paths 4 and 5 the shade brush; path 0 is not
            // drawn and only sets the text bounds.
            System.Drawing.Drawing2D.GraphicsPath[] fillPaths = ShapeGeometry.BuildRibbonPaths(shape, true);
            for (int index = 1; index < 4; index++) {
                canvas.FillPath(fillBrush, fillPaths[index]);
            }
            canvas.FillPath(shadeBrush, fillPaths[4]);
            canvas.FillPath(shadeBrush, fillPaths[5]);
            textBounds = fillPaths[0].GetBounds();
        }
        // Every outline path except path 0 is stroked, however many the builder returns.
        if (!shape.GetRightHandle().IsNone()) {
            System.Drawing.Drawing2D.GraphicsPath[] linePaths = ShapeGeometry.BuildRibbonPaths(shape, false);
            for (int index = 1; index < linePaths.Length; index++) {
                canvas.DrawPath(pen, linePaths[index]);
            }
            textBounds = linePaths[0].GetBounds();
        }
        base.DrawText(textBounds);
        canvas.RestoreState(state);
    }
}
/// <summary>
/// Tagged wrapper whose writers forward to the wrapped object's template methods instead of the
/// base tagged encoding, except for encoding 3.
/// </summary>
internal class TaggedObjectIdentifier : TaggedObject {
    public TaggedObjectIdentifier(int tagNo, WritableContent content) : base(tagNo, content) {
    }
    public TaggedObjectIdentifier(int tagClass, int tagNo, WritableContent content) : base(tagClass, tagNo, content) {
    }
    public TaggedObjectIdentifier(bool isExplicit, int tagNo, WritableContent content) : base(isExplicit, tagNo, content) {
    }
    public TaggedObjectIdentifier(bool isExplicit, int tagClass, int tagNo, WritableContent content) : base(isExplicit, tagClass, tagNo, content) {
    }
    internal TaggedObjectIdentifier(int kind, int tagClass, int tagNo, WritableContent content) : base(kind, tagClass, tagNo, content) {
    }
    /// <summary>
    /// Encoding 3 uses the base behaviour; any other value is forced to 2. A multi-valued object is
    /// written under this object's tag using its base template span, with Rows() and Columns() as
    /// tag class and number; a single value is wrapped in a TaggedValueWriter.
    /// </summary>
    internal override IAppendable CreateReader(int encoding) {
        if (3 == encoding) {
            return base.CreateReader(encoding);
        }
        encoding = 2;
        BinaryObject baseObject = GetSource().Open();
        if (!this.IsSingleValue()) {
            return baseObject.ResolveTemplateSpan(encoding, Rows(), Columns());
        }
        return new TaggedValueWriter(Rows(), Columns(), baseObject.ResolveTemplate(encoding));
    }
    /// <summary>
    /// Same choice as CreateReader, but the caller's tag class and number replace this object's
    /// own.
    /// </summary>
    internal override IAppendable CreateRangeReader(int encoding, int tagClass, int tagNo) {
        if (3 == encoding) {
            return base.CreateRangeReader(encoding, tagClass, tagNo);
        }
        encoding = 2;
        BinaryObject baseObject = GetSource().Open();
        if (!this.IsSingleValue()) {
            return baseObject.ResolveTemplateSpan(encoding, tagClass, tagNo);
        }
        return new TaggedValueWriter(tagClass, tagNo, baseObject.ResolveTemplate(encoding));
    }
    internal override Asn1Collection ConvertOperand(BinaryObject operand) {
        return new ArraySequence((WritableContent)operand);
    }
    /// <summary>
    /// Retags the same source with the same value kind; the source is not copied.
    /// </summary>
    internal override CellRangeExpression CreateSubrange(int tagClass, int tagNo) {
        return new TaggedObjectIdentifier(ValueKind, tagClass, tagNo, Source);
    }
}
/// <summary>
/// Turns a short code into display text: codes 0 to 3 each have their own string and every other
/// value shares one default string.
/// </summary>
internal abstract class ValueFormatter4 {
    public static string Describe(short code) {
        switch (code) {
        case 0:
            return StringTable.GetString(-301652544);
        case 1:
            return StringTable.GetString(-301652681);
        case 2:
            return StringTable.GetString(-301652709);
        case 3:
            return StringTable.GetString(-301652725);
        default:
            return StringTable.GetString(-301438206);
        }
    }
    /// <summary>
    /// The numeric code is inserted between two strings from the table, so unknown codes stay
    /// distinguishable even though Describe gives them the same text.
    /// </summary>
    public static string DescribeWithCode(short code) {
        return Describe(code) + StringTable.GetString(-301355190) + code.ToString() + StringTable.GetString(-301355198);
    }
}
