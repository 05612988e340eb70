/// <summary>
/// The file gathers several independent helpers. A metrics provider hands out one shared factory
/// whose creators return do-nothing instruments, one shared instance per value type. DigestInfo and
/// PrivateKeyRecord read ASN.1 structures, and PrivateKeyRecord turns its key into an RSA object
/// with fields sized for import. FontSubsetter6 copies the glyphs its observers reference into a
/// new glyph table, renumbers them densely, and rewrites the character map and metrics to the new
/// ids before writing the archive. MarkedContentContainer builds a nested tree from a stream of
/// content operators, and the remaining types are small nodes, state holders, parsers and
/// collections.
/// </summary>
internal sealed class NullSinkProvider : PogFactory {
    public override LazyHelperBase GetFactory() {
        return NullSinkFactory.Instance;
    }
    /// <summary>
    /// The name is ignored, so every request gets the same shared factory.
    /// </summary>
    public override LazyHelperBase GetFactory(string name) {
        return GetFactory();
    }
    /// <summary>
    /// Each closed generic type such as NullEnumSink&lt;int&gt; has its own Instance, created once
    /// and shared by every caller asking for that T; it reports not ready and drops every value and
    /// tag passed to it.
    /// </summary>
    private sealed class NullEnumSink<T> : ValueAttributeBase<T> where T : struct {
        internal static readonly NullEnumSink<T> Instance = new NullEnumSink<T>();
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName() {
            return string.Empty;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetTitle() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetDescription() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsReady() {
            return false;
        }
        public override void SetValue(T value) {
        }
        public override void SetValue(T value, System.Collections.Generic.KeyValuePair<string, object> tag) {
        }
        public override void SetValues(T value, params System.Collections.Generic.KeyValuePair<string, object>[] tags) {
        }
    }
    private sealed class NullTakSink<T> : ValueWriter3<T> where T : struct {
        internal static readonly NullTakSink<T> Instance = new NullTakSink<T>();
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName() {
            return string.Empty;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetTitle() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetDescription() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsReady() {
            return false;
        }
        public override void Write(T value) {
        }
        public override void Write(T value, System.Collections.Generic.KeyValuePair<string, object> tag) {
        }
        public override void Write(T value, params System.Collections.Generic.KeyValuePair<string, object>[] tags) {
        }
    }
    /// <summary>
    /// Every Create method ignores name, unit and description and returns the shared per-T no-op
    /// instance, so repeated calls with any arguments return the same object.
    /// </summary>
    internal sealed class NullSinkFactory : LazyHelperBase {
        internal static readonly NullSinkFactory Instance = new NullSinkFactory();
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName() {
            return string.Empty;
        }
        public override MetricWriter<T> CreateBuffer<T>(string name, string unit, string description) {
            return NullEfhSink<T>.Instance;
        }
        public override ValueAttributeBase<T> CreateAttribute<T>(string name, string unit, string description) {
            return NullEnumSink<T>.Instance;
        }
        public override ValueWriter3<T> CreateWriter<T>(string name, string unit, string description) {
            return NullTakSink<T>.Instance;
        }
    }
    private sealed class NullEfhSink<T> : MetricWriter<T> where T : struct {
        internal static readonly NullEfhSink<T> Instance = new NullEfhSink<T>();
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName() {
            return string.Empty;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetTitle() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetDescription() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsReady() {
            return false;
        }
        public override void Write(T value) {
        }
        public override void WriteWithPair(T value, System.Collections.Generic.KeyValuePair<string, object> tag) {
        }
        public override void WriteWithPairs(T value, params System.Collections.Generic.KeyValuePair<string, object>[] tags) {
        }
    }
}
/// <summary>
/// Holds an algorithm element and raw digest bytes; the digest keeps only the content octets of the
/// second child, not its tag and length.
/// </summary>
internal sealed class DigestInfo {
    internal readonly AsnElement Algorithm;
    internal readonly byte[] Digest;
    internal DigestInfo(AsnElement sequence) {
        // The sequence must hold exactly two children, the algorithm and the digest read below.
        if (sequence.GetChildCount() < 2L || sequence.GetChildCount() > 2L) {
            throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078283), sequence.GetChildCount()));
        }
        Algorithm = sequence[0];
        Digest = sequence[1].EncodeContent();
    }
    internal DigestInfo(AsnElement algorithm, byte[] digest) {
        Algorithm = algorithm;
        Digest = digest;
    }
    /// <summary>
    /// Builds SEQUENCE { SEQUENCE { Algorithm, NULL }, OCTET STRING Digest }, so the stored
    /// Algorithm element is wrapped together with an empty NULL parameter rather than written
    /// directly.
    /// </summary>
    internal AsnElement Encode() {
        AsnElement result = new AsnElement(Asn1Tag.Sequence);
        AsnElement algorithm = new AsnElement(Asn1Tag.Sequence);
        algorithm.AddChild(Algorithm);
        algorithm.AddChild(new AsnElement(Asn1Tag.Null, new byte[0]));
        result.AddChild(algorithm);
        result.AddChild(new AsnElement(Asn1Tag.OctetString, Digest));
        return result;
    }
}
/// <summary>
/// Reads its children in the order of a PKCS#8 PrivateKeyInfo: version, algorithm identifier,
/// private key octet string, then an optional attribute set.
/// </summary>
internal sealed class PrivateKeyRecord {
    private int version;
    private string name;
    private byte[] keyData;
    private System.Collections.Generic.List<AsnElement> attributes = new System.Collections.Generic.List<AsnElement>();
    public PrivateKeyRecord(byte[] data) {
        AsnElement root = new AsnElement(data);
        // Only the first content byte of the version integer is kept, so versions needing more
        // than one byte are not represented.
        version = root[0].EncodeContent()[0];
        AsnElement algorithm = root[1];
        name = algorithm[0].DecodeObjectIdentifier();
        AsnElement key = root[2];
        keyData = key.EncodeContent();
        // A fourth child is optional; when absent the attribute list stays empty rather than null.
        if (root.GetChildCount() > 3L) {
            AsnElement attributeSet = root[3];
            for (int i = 0; i < attributeSet.GetChildCount(); i++) {
                attributes.Add(attributeSet[i]);
            }
        }
    }
    public int GetVersion() {
        return version;
    }
    public string GetName() {
        return name;
    }
    public System.Collections.Generic.List<AsnElement> GetAttributes() {
        return attributes;
    }
    public byte[] GetKeyData() {
        return keyData;
    }
    /// <summary>
    /// Removes at most one leading zero byte, the sign padding DER adds to a positive integer whose
    /// top bit is set; for example a 129-byte modulus starting with 0x00 becomes 128 bytes. The
    /// array must not be empty, since value[0] is read unconditionally.
    /// </summary>
    private byte[] TrimLeadingZero(byte[] value) {
        int skip = value[0] == 0 ? 1 : 0;
        byte[] result = new byte[value.Length - skip];
        System.Array.Copy(value, skip, result, 0, result.Length);
        return result;
    }
    /// <summary>
    /// Forces a big-endian integer to exactly length bytes: longer values lose one leading zero,
    /// shorter ones are left-padded with zeros. For example a 63-byte value with length 64 is
    /// copied to offset 1 of a new 64-byte array, leaving one zero byte in front; the copy count
    /// reduces to value.Length.
    /// </summary>
    private byte[] FitToLength(byte[] value, int length) {
        if (value.Length == length) {
            return value;
        }
        if (value.Length > length) {
            return TrimLeadingZero(value);
        }
        byte[] result = new byte[length];
        // The destination offset length - value.Length keeps the value right-aligned, preserving
        // its numeric meaning.
        System.Array.Copy(value, 0, result, length - value.Length, length - (length - value.Length));
        return result;
    }
    /// <summary>
    /// The key octets are parsed as a PKCS#1 RSAPrivateKey sequence, whose nine fields are version,
    /// modulus, public exponent, private exponent, prime1, prime2, exponent1, exponent2 and
    /// coefficient, hence the minimum of nine children.
    /// </summary>
    public System.Security.Cryptography.RSA ToRsa() {
        AsnElement key = new AsnElement(GetKeyData());
        if (key.GetChildCount() < 9L) {
            throw new System.Exception(StringDecoder2.GetString(1581108208));
        }
        System.Security.Cryptography.RSAParameters parameters;
        parameters = default(System.Security.Cryptography.RSAParameters);
        // The modulus length sets every other size: D must match it and the CRT values must be
        // half of it, which RSA.ImportParameters expects. For a 256-byte modulus, halfLength is
        // 128 and P, Q, DP, DQ and InverseQ are all fitted to 128 bytes.
        parameters.Modulus = TrimLeadingZero(key[1].EncodeContent());
        int modulusLength = parameters.Modulus.Length;
        int halfLength = modulusLength >> 1;
        parameters.D = FitToLength(key[3].EncodeContent(), modulusLength);
        parameters.DP = FitToLength(key[6].EncodeContent(), halfLength);
        parameters.DQ = FitToLength(key[7].EncodeContent(), halfLength);
        // The public exponent has no fixed size, so it only loses its sign byte instead of being
        // padded.
        parameters.Exponent = TrimLeadingZero(key[2].EncodeContent());
        parameters.InverseQ = FitToLength(key[8].EncodeContent(), halfLength);
        parameters.P = FitToLength(key[4].EncodeContent(), halfLength);
        parameters.Q = FitToLength(key[5].EncodeContent(), halfLength);
        System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create();
        rsa.ImportParameters(parameters);
        return rsa;
    }
}
internal sealed partial class ClassIntersection : BinaryOperation {
    protected override BinaryOperation Update(ListBackedPropertyHost left, ListBackedPropertyHost right) {
        // The new node keeps this node's lifted-to-null flag while taking the new operands.
        ClassIntersection result = new ClassIntersection(left, right, GetIsLiftedToNull());
        return result;
    }
}
/// <summary>
/// Mutable holder of a mode plus owner and scope references; the mode starts at
/// ObjectKind2.Default.
/// </summary>
internal sealed class FrameState {
    private ObjectKind2 mode;
    private FrameOwner owner;
    private FrameScope scope;
    public FrameState(FrameOwner owner, FrameScope scope) {
        mode = ObjectKind2.Default;
        this.owner = owner;
        this.scope = scope;
    }
    /// <summary>
    /// The clone shares the same owner and scope objects but copies the current mode, so later
    /// SetMode calls on either copy do not affect the other.
    /// </summary>
    public object Clone() {
        FrameState clone = new FrameState(owner, scope);
        clone.SetMode(mode);
        return clone;
    }
    public ObjectKind2 GetMode() {
        return mode;
    }
    public void SetMode(ObjectKind2 value) {
        mode = value;
    }
    public FrameOwner GetOwner() {
        return owner;
    }
    public void SetOwner(FrameOwner value) {
        owner = value;
    }
    public FrameScope GetScope() {
        return scope;
    }
    public void SetScope(FrameScope value) {
        scope = value;
    }
}
internal sealed class PrefixHandler11 : LocalizedParser {
    public override bool CanParse(string text) {
        // Text is accepted when it starts with any tier label.
        return FindTier(text) != null;
    }
    public override ParseResult Parse(string text) {
        // Parse relies on CanParse having succeeded; with no matching tier, tier is null and
        // reading its label throws.
        Tier tier = FindTier(text);
        Context.SetTier(tier);
        // The label prefix is cut off and the remainder passed through TrimAfterMarker before
        // parsing; the tier is stored on the context first so ParseValue sees it. The method
        // always returns null.
        ParseValue(LayoutUtils.TrimAfterMarker(text.Substring(tier.GetLabel().Length)));
        return null;
    }
    /// <summary>
    /// Returns the first tier in GetAll order whose label prefixes the text, so when one label is a
    /// prefix of another the earlier tier in that order wins.
    /// </summary>
    private static Tier FindTier(string text) {
        foreach (Tier tier in Tier.GetAll()) {
            if (text.StartsWith(tier.GetLabel())) {
                return tier;
            }
        }
        return null;
    }
    /// <summary>
    /// One entry per tier label points to this parser; Dictionary.Add throws if a label is already
    /// registered.
    /// </summary>
    internal override void Register(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers) {
        foreach (Tier tier in Tier.GetAll()) {
            parsers.Add(tier.GetLabel(), this);
        }
    }
}
internal sealed class FontSubsetter6 : TextReader2 {
    private ProbabilityTables charMap;
    private SparseTable metrics;
    private ChecksumWriter glyphWriter;
    /// <summary>
    /// A locked session skips subsetting entirely and only loads the resource; otherwise the subset
    /// is built first because WriteArchive reads the charMap, metrics and glyphWriter fields that
    /// BuildSubset fills.
    /// </summary>
    public override void Process() {
        LinkedSource source = Source as LinkedSource;
        if ((source.GetLazyInner() as ScriptSession).IsLocked()) {
            LoadResource();
            return;
        }
        BuildSubset();
        ScriptSession session = source.GetLazyInner() as ScriptSession;
        WriteArchive(session, session.GetCurrentCell(), session.GetEngineRef().GetTables().GetHeader(), source.Label(), true, session.GetEngineRef().GetPrimaryProgram(), session.GetEngineRef().GetSecondaryProgram(), charMap, metrics, glyphWriter.ToBuffer());
        source.EndUpdate();
    }
    private void BuildSubset() {
        LinkedSource source = Source as LinkedSource;
        ScriptSession session = source.GetLazyInner() as ScriptSession;
        // Each observer gives one original glyph id: symbols supply their raw value directly,
        // labels are resolved by text, and a failed lookup (-1) falls back to the empty symbol's
        // raw value.
        uint[] glyphIds = new uint[source.GetObservers().Count];
        for (uint i = 0; i < source.GetObservers().Count; i++) {
            GlyphInfo glyph = source.GetObservers()[(int)i];
            if (glyph is SymbolKey symbol)
                glyphIds[(int)i] = symbol.GetRawValue();
            else {
                int index = source.FindIndex((glyph as LabelValue2).GetText());
                glyphIds[(int)i] = index != -1 ? (uint)index : SymbolKey.GetEmpty().GetRawValue();
            }
        }
        // Sorting makes new ids follow the order of old ids. For observers referencing ids 5, 3, 3
        // and 0, the sorted list is 0, 3, 3, 5; glyph 0 is copied first, 3 maps to 1 and 5 maps to
        // 2.
        System.Array.Sort(glyphIds);
        SegmentedBuffer glyphData = session.GetCurrentCell().GetGlyphData();
        System.Collections.Generic.Dictionary<uint, uint> map = new System.Collections.Generic.Dictionary<uint, uint>();
        glyphWriter = new ChecksumWriter(session, session.GetEngineRef().GetTables().GetHeader().GetLocationFormat());
        // Glyph 0 is always written first as new id 0, which is why nextId starts at 1 and old id
        // 0 is skipped in the loop.
        glyphWriter.Append(ExtractGlyph(glyphData, 0));
        uint nextId = 1;
        for (int i = 0; i < glyphIds.Length; i++) {
            if (glyphIds[i] == 0 || map.ContainsKey(glyphIds[i])) continue;
            // Ids beyond the last segment of the glyph data cannot be extracted, so they stop the
            // subset with a FontFormatException.
            if (glyphIds[i] > glyphData.GetSegmentCount() - 1) {
                string message = string.Format(StringDecoder2.GetString(1580579589), glyphIds[i], glyphData.GetSegmentCount() - 1);
                throw new FontFormatException(message);
            }
            glyphWriter.Append(ExtractGlyph(glyphData, (int)glyphIds[i]));
            // An id already mapped is skipped above, so a glyph id appearing twice among the
            // observers is copied and mapped only once.
            map.Add(glyphIds[i], nextId);
            nextId++;
        }
        RemapCharMap(session, map);
        RemapMetrics(session, map);
    }
    /// <summary>
    /// Builds a fresh table and copies only entries whose old glyph id was kept, converted to the
    /// new id as ushort; entries pointing to dropped glyphs, or to glyph 0, which is never in the
    /// map, keep whatever value the new table starts with.
    /// </summary>
    private void RemapCharMap(ScriptSession session, System.Collections.Generic.Dictionary<uint, uint> map) {
        charMap = new ProbabilityTables();
        ProbabilityTables source = session.GetCurrentCell().GetCharMap();
        for (int i = 0; i < source.lowBytes.Length; i++) {
            if (map.ContainsKey((uint)source.lowBytes[i])) {
                charMap.lowBytes[i] = (ushort)map[(uint)source.lowBytes[i]];
            }
        }
    }
    /// <summary>
    /// The new metrics table has one slot per kept glyph plus slot 0, and slot 0 is copied
    /// unchanged because glyph 0 always stays at id 0.
    /// </summary>
    private void RemapMetrics(ScriptSession session, System.Collections.Generic.Dictionary<uint, uint> map) {
        metrics = new SparseTable();
        metrics.SetValues(new ushort[map.Count + 1]);
        SparseTable source = session.GetCurrentCell().GetMetrics();
        int glyphCount = session.GetCurrentCell().GetGlyphData().GetSegmentCount();
        metrics.GetValues()[0] = source.GetValues()[0];
        // Each kept old id moves its metric to the new slot; with 3 mapped to 1, values[1]
        // receives the source's values[3].
        for (uint i = 1; i < glyphCount; i++) {
            if (map.ContainsKey(i)) {
                metrics.GetValues()[(int)map[i]] = source.GetValues()[(int)i];
            }
        }
    }
    /// <summary>
    /// Copies one segment's byte range out of the buffer's data array into a new array; ToDataArray
    /// is called again for every glyph.
    /// </summary>
    private byte[] ExtractGlyph(SegmentedBuffer buffer, int index) {
        int offset, length;
        buffer.GetSegmentRange(index, out offset, out length);
        byte[] result = new byte[length];
        System.Array.Copy(buffer.ToDataArray(), offset, result, 0, length);
        return result;
    }
}
internal sealed class RecordFileList : System.Collections.Generic.List<SizedItem> {
    /// <summary>
    /// File.Create replaces any existing file; items go to the renderer in list order, and Flush
    /// runs before the using block closes the stream so buffered output is written.
    /// </summary>
    public void SaveToFile(string path) {
        using (System.IO.Stream stream = System.IO.File.Create(path)) {
            TiffEncoderOptions options = new TiffEncoderOptions();
            ForwardingRenderer renderer = new ForwardingRenderer(stream, options);
            for (int i = 0; i < Count; i++) {
                renderer.Dispatch(base[i]);
            }
            renderer.Flush();
        }
    }
}
/// <summary>
/// The name, base list and entries are set through private setters and the members array is fixed
/// at construction, so the node cannot change after creation.
/// </summary>
internal sealed class QualifiedRestriction : ListBackedPropertyHost, IResourceProvider4 {
    private readonly ReadOnlyArray<DecoratorNode> members;
    private IdentifierExpression2 name;
    private ListBackedPropertyHost baseList;
    private EntryList4 entries;
    public QualifiedRestriction(IdentifierExpression2 name, ListBackedPropertyHost baseList, EntryList4 entries, ReadOnlyArray<DecoratorNode> members) : base(NodeKind5.ClassExpression) {
        SetName(name);
        SetBaseList(baseList);
        SetEntries(entries);
        this.members = members;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public IdentifierExpression2 Name() {
        return name;
    }
    private void SetName(IdentifierExpression2 value) {
        name = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public ListBackedPropertyHost BaseList() {
        return baseList;
    }
    private void SetBaseList(ListBackedPropertyHost value) {
        baseList = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public EntryList4 Entries() {
        return entries;
    }
    private void SetEntries(EntryList4 value) {
        entries = value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public ReadOnlyArray<DecoratorNode> Members() {
        return members;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static QualifiedRestriction Create(ReadOnlyArray<DecoratorNode> members, IdentifierExpression2 name, ListBackedPropertyHost baseList, EntryList4 entries) {
        return new QualifiedRestriction(name, baseList, entries, members);
    }
    /// <summary>
    /// Children are enumerated with the members list first, followed by name, base list and
    /// entries.
    /// </summary>
    internal override ElementBase Build(ref ExpressionContext.NodeEnumerator enumerator) {
        return enumerator.NextListThenOptionals(Members(), Name(), BaseList(), Entries());
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.VisitDestructor(this);
    }
    /// <summary>
    /// Returns this instance when the members hold the same items and the other three operands are
    /// the same references, so unchanged rewrites keep node identity; any difference yields a new
    /// node.
    /// </summary>
    public QualifiedRestriction WithOperands(ReadOnlyArray<DecoratorNode> members, IdentifierExpression2 name, ListBackedPropertyHost baseList, EntryList4 entries) {
        if (members.SameItems(Members()) && name == Name() && baseList == BaseList() && entries == Entries()) {
            return this;
        }
        return Create(members, name, baseList, entries);
    }
}
internal abstract class VersionedNode : ChainedNode, IVersionProvider, ITreeNode {
    private NodeKind12 version;
    public VersionedNode(IStreamObject source, ITreeNode parent, NodeKind12 version) : base(source, parent) {
        this.version = version;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual NodeKind12 GetVersion() {
        return version;
    }
}
/// <summary>
/// current tracks the innermost open marked-content node while operators are processed; it starts
/// at the container itself.
/// </summary>
internal abstract class MarkedContentContainer : ChildNode, INodeContainer, IMaskable {
    private System.Collections.Generic.List<IMaskable> children;
    private INodeContainer current;
    public MarkedContentContainer(INodeContainer parent) : base(parent) {
        children = new System.Collections.Generic.List<IMaskable>();
        current = this;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual System.Collections.Generic.List<IMaskable> GetChildren3() {
        return children;
    }
    public virtual System.Collections.Generic.List<Annotation2> GetItems() {
        INodeFilter2? filter = default(INodeFilter2?);
        return GetItems(filter);
    }
    /// <summary>
    /// The public overloads funnel into the private nullable version, where no filter means every
    /// annotation matches.
    /// </summary>
    public virtual System.Collections.Generic.List<Annotation2> GetItems(INodeFilter2 filter) {
        return GetItems(new INodeFilter2?(filter));
    }
    private System.Collections.Generic.List<Annotation2> GetItems(INodeFilter2? filter) {
        System.Collections.Generic.List<Annotation2> result = new System.Collections.Generic.List<Annotation2>();
        foreach (IMaskable item in GetChildren3()) {
            // A matching annotation is added and the loop moves on; an annotation that fails the
            // filter falls through, so if it is also a container its nested items are still
            // searched.
            if (item is Annotation2) {
                if (!filter.HasValue || (item as Annotation2).Kind() == filter.Value) {
                    result.Add(item as Annotation2);
                    continue;
                }
            }
            if (item is INodeContainer) {
                if (filter.HasValue) {
                    result.AddRange((item as INodeContainer).GetItems(filter.Value));
                } else {
                    result.AddRange((item as INodeContainer).GetItems());
                }
            }
        }
        return result;
    }
    /// <summary>
    /// An item that is both a collection item and a container contributes itself and then all
    /// collection items nested under it.
    /// </summary>
    public virtual System.Collections.Generic.List<ICollectionItem> GetCollectionItems() {
        System.Collections.Generic.List<ICollectionItem> result = new System.Collections.Generic.List<ICollectionItem>();
        foreach (IMaskable item in GetChildren3()) {
            if (item is ICollectionItem) {
                result.Add(item as ICollectionItem);
            }
            if (item is INodeContainer) result.AddRange((item as INodeContainer).GetCollectionItems());
        }
        return result;
    }
    /// <summary>
    /// Flattens each child's content operators into one list in child order.
    /// </summary>
    public override System.Collections.Generic.List<IContentOperator> GetChildren() {
        System.Collections.Generic.List<IContentOperator> result = new System.Collections.Generic.List<IContentOperator>();
        foreach (IMaskable item in GetChildren3()) {
            result.AddRange(item.GetChildren());
        }
        return result;
    }
    protected virtual void ProcessOperator(DraneZo.Operator a) {
        // An end marker is attached to the node being closed and then current moves up to that
        // node's context, so nesting depth drops by one.
        if (a is DraneZo.Operators.EMC) {
            if (current != null) {
                current.GetChildren3().Add(new OperatorItem(a, current));
                current = current.GetContext();
            }
        } else if (a is DraneZo.Operators.BMC || a is DraneZo.Operators.BDC) {
            if (current != null) {
                MarkedContentOperator marked = new MarkedContentOperator(a, current);
                current.GetChildren3().Add(marked);
                current = marked;
            }
        } else if (current != null) {
            bool flag = false,
                 flag2 = false;
            // A Do operator is tried as a form first and then as an image; both adapters are built
            // up front, but only the first that resolves is added.
            if (a is DraneZo.Operators.Do doOperator) {
                IPdfFormHost form = new XFormAdapter(doOperator, current);
                IImageSource3 image = new ImageContent(doOperator, current);
                if (form.GetForm() != null) {
                    current.GetChildren3().Add(form);
                    flag = true;
                } else if (image.GetImage() != null) {
                    current.GetChildren3().Add(image);
                    flag2 = true;
                }
            }
            // Anything not added as a form or image, including an unresolved Do, is stored as a
            // plain operator item.
            if (!flag && !flag2) {
                current.GetChildren3().Add(new OperatorItem(a, current));
            }
        }
    }
}
/// <summary>
/// Items are keyed by their name; Add throws ArgumentException when two items share a name, so the
/// constructor fails on duplicate names in the input.
/// </summary>
internal sealed class NamedItemCollection : System.Collections.ObjectModel.KeyedCollection<string, NamePair3> {
    public NamedItemCollection(System.Collections.Generic.IEnumerable<NamePair3> items) {
        foreach (NamePair3 item in items) {
            Add(item);
        }
    }
    protected override string GetKeyForItem(NamePair3 item) {
        return item.GetName();
    }
    /// <summary>
    /// Membership is decided by name only, so a different item carrying the same name also counts
    /// as contained.
    /// </summary>
    public bool ContainsItem(NamePair3 item) {
        return Contains(GetKeyForItem(item));
    }
}
