/*
 * Defines keyword-coded CSS values, selector and collection equality helpers, slide shape binders,
 * a document page trimmer, a cascade of symmetric ciphers and a bitmap comparer. The value types
 * keep a small private code, compare by it, and take their literal texts from
 * StringResolver.Resolve. GetText, TryFromKeyword, Parse and the serializers stay consistent
 * because they share the same resolved ids. The slide binders build Aspose.Slides shapes from HTML
 * elements, and TableRowBinder needs BindCells before BindText or BindRow. CascadeCipher2 sorts
 * and configures its stages once in the constructor and hands them to a new transform for each key
 * and IV.
 */
using GalnoRas.Editor.HtmlCss.Serialization;

/// <summary>
/// Wraps a private byte code. The constructor is private, so only the twenty static instances below
/// and default(DisplayValue) can exist; the default has code 0 and so equals Default. Equality,
/// hashing and the group tests all read just that code.
/// </summary>
internal struct DisplayValue : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<DisplayValue> {
    public const string Name = "display";
    private readonly byte code;
    private DisplayValue(byte code) {
        this.code = code;
    }
    /// <summary>
    /// Codes run from 0 to 19 in declaration order. The range tests below depend on these numbers,
    /// so inserting or renumbering an instance changes the group it falls in.
    /// </summary>
    public static readonly DisplayValue Default = new DisplayValue(0);
    public static readonly DisplayValue Start = new DisplayValue(1);
    public static readonly DisplayValue End = new DisplayValue(2);
    public static readonly DisplayValue Center = new DisplayValue(3);
    public static readonly DisplayValue Top = new DisplayValue(4);
    public static readonly DisplayValue Middle = new DisplayValue(5);
    public static readonly DisplayValue Bottom = new DisplayValue(6);
    public static readonly DisplayValue Baseline = new DisplayValue(7);
    public static readonly DisplayValue Sub = new DisplayValue(8);
    public static readonly DisplayValue Super = new DisplayValue(9);
    public static readonly DisplayValue TextTop = new DisplayValue(10);
    public static readonly DisplayValue TextBottom = new DisplayValue(11);
    public static readonly DisplayValue Justify = new DisplayValue(12);
    public static readonly DisplayValue Wrap = new DisplayValue(13);
    public static readonly DisplayValue Nowrap = new DisplayValue(14);
    public static readonly DisplayValue Ellipsis = new DisplayValue(15);
    public static readonly DisplayValue Clip = new DisplayValue(16);
    public static readonly DisplayValue Fill = new DisplayValue(17);
    public static readonly DisplayValue Stretch = new DisplayValue(18);
    public static readonly DisplayValue Contain = new DisplayValue(19);
    public string GetPropertyName() {
        // Resolves the same id that Serialize and SerializeTo pass as the attribute name, so the
        // property name and the written attribute match.
        return StringResolver.Resolve(-1069137340);
    }
    public bool IsSerializable() {
        return false;
    }
    public ValueKind Category() {
        return default(ValueKind);
    }
    public bool IsDefault {
        get {
            return code == 0;
        }
    }
    /// <summary>
    /// The five tests split the codes into disjoint bands that cover 0 to 19 exactly once: 0–3, 4,
    /// 5–14, 15–16 and 17–19. Default (code 0) counts as early group. For example, Nowrap (14) is
    /// inner range and Ellipsis (15) is outer range.
    /// </summary>
    public bool IsEarlyGroup() {
        return code <= 3;
    }
    public bool IsFourthGroup() {
        return code == 4;
    }
    public bool IsInnerRange() {
        // code > 4 && !(code > 14) means 5 through 14 inclusive, so Middle (5) is the lowest
        // member and Nowrap (14) the highest.
        return code > 4 && !(code > 14);
    }
    public bool IsOuterRange() {
        return code > 14 && !(code > 16);
    }
    public bool IsLateGroup() {
        return code >= 17 && !(code > 19);
    }
    /// <summary>
    /// Maps each code to its keyword text through StringResolver. Codes 17–19 resolve the same ids
    /// that FontFamilyValue.GetText uses for its keyword kinds 1–3.
    /// </summary>
    public string GetText() {
        switch (code) {
        case 0:
            return StringResolver.Resolve(-1069105966);
        case 1:
            return StringResolver.Resolve(-1069024623);
        case 2:
            return StringResolver.Resolve(-1069105939);
        case 3:
            return StringResolver.Resolve(-1069105927);
        case 4:
            return StringResolver.Resolve(-1069106039);
        case 5:
            return StringResolver.Resolve(-1069106018);
        case 6:
            return StringResolver.Resolve(-1069106013);
        case 7:
            return StringResolver.Resolve(-1069105985);
        case 8:
            return StringResolver.Resolve(-1069106109);
        case 9:
            return StringResolver.Resolve(-1069106094);
        case 10:
            return StringResolver.Resolve(-1069106073);
        case 11:
            return StringResolver.Resolve(-1069106162);
        case 12:
            return StringResolver.Resolve(-1069106155);
        case 13:
            return StringResolver.Resolve(-1069106116);
        case 14:
            return StringResolver.Resolve(-1069105204);
        case 15:
            return StringResolver.Resolve(-1069105194);
        case 16:
            return StringResolver.Resolve(-1069105181);
        case 17:
            return StringResolver.Resolve(-1069031508);
        case 18:
            return StringResolver.Resolve(-1069031580);
        case 19:
            return StringResolver.Resolve(-1069031620);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), code));
        }
    }
    public string Serialize(ISerializationOptions options) {
        // Writes an attribute named by the same resolved id as GetPropertyName, with GetText as
        // its value. SerializeTo streams into the given writer instead of returning a string.
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137340), GetText(), options);
    }
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137340), GetText(), options, writer);
    }
    /// <summary>
    /// Compares codes only, so a default-constructed value with code 0 equals Default.
    /// </summary>
    public bool Equals(DisplayValue other) {
        return code == other.code;
    }
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        // other is typed IOptionalValue, so this call binds to Equals(object). The result is true
        // only when other is a boxed DisplayValue with the same code; null gives false.
        return Equals(other);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        return obj is DisplayValue && Equals((DisplayValue)obj);
    }
    public override int GetHashCode() {
        return code.GetHashCode();
    }
    public static bool operator ==(DisplayValue left, DisplayValue right) {
        return left.Equals(right);
    }
    public static bool operator !=(DisplayValue left, DisplayValue right) {
        return !left.Equals(right);
    }
    /// <summary>
    /// Checks the keyword against the texts GetText yields for codes 0 to 16, in code order, using
    /// ordinal comparison that ignores case, and the first match wins. Texts for codes 17–19 are
    /// not checked, so those keywords, unknown keywords and null all give null. For example, the
    /// upper-case form of Nowrap's text returns Nowrap.
    /// </summary>
    public static DisplayValue? TryFromKeyword(string keyword) {
        if (StringResolver.Resolve(-1069105966).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Default);
        }
        if (StringResolver.Resolve(-1069024623).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Start);
        }
        if (StringResolver.Resolve(-1069105939).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(End);
        }
        if (StringResolver.Resolve(-1069105927).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Center);
        }
        if (StringResolver.Resolve(-1069106039).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Top);
        }
        if (StringResolver.Resolve(-1069106018).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Middle);
        }
        if (StringResolver.Resolve(-1069106013).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Bottom);
        }
        if (StringResolver.Resolve(-1069105985).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Baseline);
        }
        if (StringResolver.Resolve(-1069106109).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Sub);
        }
        if (StringResolver.Resolve(-1069106094).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Super);
        }
        if (StringResolver.Resolve(-1069106073).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(TextTop);
        }
        if (StringResolver.Resolve(-1069106162).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(TextBottom);
        }
        if (StringResolver.Resolve(-1069106155).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Justify);
        }
        if (StringResolver.Resolve(-1069106116).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Wrap);
        }
        if (StringResolver.Resolve(-1069105204).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Nowrap);
        }
        if (StringResolver.Resolve(-1069105194).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Ellipsis);
        }
        if (StringResolver.Resolve(-1069105181).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
            return new DisplayValue?(Clip);
        }
        return default(DisplayValue?);
    }
}
/// <summary>
/// A CssProperty built with an empty second constructor argument. Its three shared instances are
/// named by resolved ids. The factories build a fresh instance with one of those names and then
/// hand off to base-class lookups.
/// </summary>
internal sealed class CssSpecialValue : CssProperty {
    private CssSpecialValue(string name) : base(name, string.Empty) {
    }
    internal static readonly CssSpecialValue Auto = new CssSpecialValue(StringResolver.Resolve(-1069100620));
    internal static readonly CssSpecialValue Inherit = new CssSpecialValue(StringResolver.Resolve(-1069100711));
    internal static readonly CssSpecialValue Initial = new CssSpecialValue(StringResolver.Resolve(-1069100696));
    /// <summary>
    /// Builds a new instance with the same name id as Auto and calls the inherited SetValue with
    /// index. The as cast returns null whenever SetValue returns something that is not a
    /// CssSpecialValue.
    /// </summary>
    internal static CssSpecialValue CreateFromIndex(int index) {
        return new CssSpecialValue(StringResolver.Resolve(-1069100620)).SetValue(index) as CssSpecialValue;
    }
    /// <summary>
    /// Follows the CreateFromIndex pattern but looks up by text through GetByName. CreateTagged and
    /// CreateAlias below differ only in starting from the names of Inherit and Initial.
    /// </summary>
    internal static CssSpecialValue CreateFromText(string text) {
        return new CssSpecialValue(StringResolver.Resolve(-1069100620)).GetByName(text) as CssSpecialValue;
    }
    internal static CssSpecialValue CreateTagged(string text) {
        return new CssSpecialValue(StringResolver.Resolve(-1069100711)).GetByName(text) as CssSpecialValue;
    }
    internal static CssSpecialValue CreateAlias(string text) {
        return new CssSpecialValue(StringResolver.Resolve(-1069100696)).GetByName(text) as CssSpecialValue;
    }
}
/// <summary>
/// Binds an HTML group element to a slide group shape, then builds and binds a shape for each
/// element child inside it.
/// </summary>
internal sealed class GroupShapeWrapper : ShapeFactoryBase, ISlideTextBinder {
    /// <summary>
    /// Stays null until BindText runs; while it is null, GetShapes falls back to the base
    /// collection.
    /// </summary>
    private Aspose.Slides.IGroupShape groupShape;
    public GroupShapeWrapper(ShapeBase2 owner, NodeWrapper node) : base(owner, node) {
    }
    /// <summary>
    /// After BindText, shapes go into the group's own collection. If AddAutoShape did not return an
    /// IGroupShape, the as cast leaves the field null and the base collection is still used.
    /// </summary>
    internal override Aspose.Slides.IShapeCollection GetShapes() {
        if (groupShape != null) {
            return groupShape.Shapes;
        }
        return base.GetShapes();
    }
    public void BindText(Aspose.Slides.ISlideComponent component, Aspose.Slides.ITextFrame textFrame = null) {
        // The field is set before the children are created, so any GetShapes call made during
        // child creation sees the group's collection. The component and textFrame parameters are
        // not read here.
        groupShape = ShapeFactoryBase.AddAutoShape(this) as Aspose.Slides.IGroupShape;
        // The loop steps from each child to its next element sibling, so every element child of
        // the group is created.
        for (Element3 child = GetShape().FirstElementChild() as Element3; child != null; child = child.NextHtmlNode as Element3) {
            // Each child gets its shape object from the factory and is bound at once with no
            // component or text frame. The loop stops at the first sibling that is null or not an
            // Element3.
            ShapeFactoryBase.CreateShape(this, child).BindText(null, null);
        }
    }
}
internal static class DocumentPageTrimmer {
    /// <summary>
    /// Changes the document in place and returns the same instance. A null document throws
    /// ArgumentNullException, and a pageCount below 1 throws ArgumentOutOfRangeException.
    /// </summary>
    internal static ZenbeMex.Document TrimToPageCount(ZenbeMex.Document document, int pageCount) {
        if (document == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069170379));
        }
        if (pageCount < 1) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069170494));
        }
        // Layout must be current before PageCount and the collector's page indexes are read. A
        // document that already fits in pageCount pages is returned untouched.
        document.UpdatePageLayout();
        if (document.PageCount <= pageCount) {
            return document;
        }
        // The collector maps each node to the page it starts on. The scan walks every descendant
        // of the first section's body, deep, in document order.
        ZenbeMex.Layout.LayoutCollector collector = new ZenbeMex.Layout.LayoutCollector(document);
        System.Collections.IEnumerator nodes = ((ZenbeMex.CompositeNode)document.FirstSection.Body).GetChildNodes(ZenbeMex.NodeType.Any, true).GetEnumerator();
        while (nodes.MoveNext()) {
            ZenbeMex.Node node = (ZenbeMex.Node)nodes.Current;
            // The cut point is the first paragraph that starts on a page past pageCount and whose
            // parent is not a footnote, so a footnote paragraph never starts the cut. For
            // pageCount 2, a body paragraph starting on page 3 is removed and the search stops.
            if (collector.GetStartPageIndex(node) > pageCount && node.NodeType == ZenbeMex.NodeType.Paragraph && ((ZenbeMex.Node)node.ParentNode).NodeType != ZenbeMex.NodeType.Footnote) {
                node.Remove();
                break;
            }
        }
        // The same enumerator continues past the cut point, so every later node in the walk is
        // removed too; nodes before the cut stay.
        while (nodes.MoveNext()) {
            ((ZenbeMex.Node)nodes.Current).Remove();
        }
        return document;
    }
}
internal sealed partial class CascadeCipher2 : System.Security.Cryptography.SymmetricAlgorithm {
    /// <summary>
    /// Holds the stages in sorted order. The constructor sets each one to ECB with no padding.
    /// </summary>
    private readonly System.Security.Cryptography.SymmetricAlgorithm[] stages;
    /// <summary>
    /// Block size in bits of the first stage after sorting. CreateTransform requires the IV to be
    /// exactly this long.
    /// </summary>
    private readonly int cascadeBlockSize;
    public CascadeCipher2(params System.Security.Cryptography.SymmetricAlgorithm[] algorithms) {
        // Clones the argument array first, so the sort below does not reorder the caller's array.
        // A null array throws here, and an empty one fails when its last element is read.
        algorithms = (System.Security.Cryptography.SymmetricAlgorithm[])algorithms.Clone();
        // The comparison delegate is created on first use, cached in a static field of the holder
        // and reused by later instances. The ordering itself comes from the holder's Compare.
        System.Array.Sort<System.Security.Cryptography.SymmetricAlgorithm>(algorithms, CascadeCipher2.KeyOrderComparerHolder.Comparison ?? (CascadeCipher2.KeyOrderComparerHolder.Comparison = new System.Comparison<System.Security.Cryptography.SymmetricAlgorithm>(CascadeCipher2.KeyOrderComparerHolder.Instance.Compare)));
        stages = algorithms;
        int keySize = 0;
        // The total key size is the sum of all stage key sizes. For example, stages with 128-bit
        // and 256-bit keys give KeySize 384, so keys must then be 48 bytes. Every stage is set to
        // ECB with no padding, so it transforms whole blocks with no chaining or padding of its
        // own.
        foreach (System.Security.Cryptography.SymmetricAlgorithm algorithm in algorithms) {
            keySize += algorithm.KeySize;
            algorithm.Mode = System.Security.Cryptography.CipherMode.ECB;
            algorithm.Padding = System.Security.Cryptography.PaddingMode.None;
        }
        // The cascade reports the last stage's block size as its only legal block size, while
        // cascadeBlockSize takes the first stage's, and the two can differ.
        BlockSizeValue = algorithms[algorithms.Length - 1].BlockSize;
        LegalBlockSizesValue = new System.Security.Cryptography.KeySizes[] {
            new System.Security.Cryptography.KeySizes(BlockSizeValue, BlockSizeValue, 0)
        };
        KeySizeValue = keySize;
        LegalKeySizesValue = new System.Security.Cryptography.KeySizes[] {
            new System.Security.Cryptography.KeySizes(keySize, keySize, 0)
        };
        cascadeBlockSize = algorithms[0].BlockSize;
        // Mode and padding on the cascade itself are also fixed to ECB and None.
        Mode = System.Security.Cryptography.CipherMode.ECB;
        Padding = System.Security.Cryptography.PaddingMode.None;
    }
    public int GetCascadeBlockSize() {
        return cascadeBlockSize;
    }
    /// <summary>
    /// If no IV was set, reading it through the base getter makes the base class call GenerateIV,
    /// which throws NotSupportedException here. The setter stores a copy, so later changes to the
    /// caller's array have no effect; a null value throws.
    /// </summary>
    public override byte[] IV {
        get {
            return base.IV;
        }
        set {
            IVValue = (byte[])value.Clone();
        }
    }
    /// <summary>
    /// Both factories share CreateTransform and differ only in the direction flag.
    /// </summary>
    public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) {
        return CreateTransform(rgbKey, rgbIV, false);
    }
    public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) {
        return CreateTransform(rgbKey, rgbIV, true);
    }
    private System.Security.Cryptography.ICryptoTransform CreateTransform(byte[] key, byte[] iv, bool encrypting) {
        // Key length in bytes times 8 must equal the summed key size, and IV length times 8 must
        // equal the first stage's block size. For example, a first stage with a 128-bit block
        // needs a 16-byte IV. Null arrays throw when Length is read.
        if (key.Length * 8 != KeySize) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069084498), StringResolver.Resolve(-1069084490));
        }
        if (iv.Length * 8 != GetCascadeBlockSize()) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069084605), StringResolver.Resolve(-1069084588));
        }
        // The transform keeps the key and IV arrays by reference, not as copies.
        return new CascadeCipher2.CascadeTransform(stages, key, iv, encrypting);
    }
    /// <summary>
    /// Both generators throw, so Key and IV must be set or passed in explicitly. Reading the Key or
    /// IV property before setting it also ends in these exceptions through the base getters.
    /// </summary>
    public override void GenerateIV() {
        throw new System.NotSupportedException();
    }
    public override void GenerateKey() {
        throw new System.NotSupportedException();
    }
    [System.Serializable]
    private sealed partial class KeyOrderComparerHolder {
        /// <summary>
        /// Filled the first time the CascadeCipher2 constructor runs, with a delegate to
        /// Instance.Compare.
        /// </summary>
        public static System.Comparison<System.Security.Cryptography.SymmetricAlgorithm> Comparison;
        public static readonly KeyOrderComparerHolder Instance = new KeyOrderComparerHolder();
        public KeyOrderComparerHolder() {
        }
    }
    private sealed partial class CascadeTransform : System.Security.Cryptography.ICryptoTransform {
        /// <summary>
        /// key and iv are the caller's arrays, held by reference.
        /// </summary>
        private readonly byte[] key;
        private readonly byte[] iv;
        private readonly System.Security.Cryptography.SymmetricAlgorithm[] stages;
        /// <summary>
        /// Per-stage transforms, built by EnsureTransforms on the first block call and released by
        /// Dispose.
        /// </summary>
        private System.Security.Cryptography.ICryptoTransform[] transforms;
        private readonly bool encrypting;
        private readonly int blockSize;
        public CascadeTransform(System.Security.Cryptography.SymmetricAlgorithm[] stages, byte[] key, byte[] iv, bool encrypting) {
            this.key = key;
            this.iv = iv;
            this.stages = stages;
            this.encrypting = encrypting;
            // Input and output block sizes are the last stage's block size in bytes; a 128-bit
            // block gives 16.
            blockSize = stages[stages.Length - 1].BlockSize / 8;
        }
        public int InputBlockSize {
            get {
                return blockSize;
            }
        }
        public int OutputBlockSize {
            get {
                return blockSize;
            }
        }
        public bool CanTransformMultipleBlocks {
            get {
                return true;
            }
        }
        public bool CanReuseTransform {
            get {
                return true;
            }
        }
        /// <summary>
        /// Disposes each non-null stage transform and then clears the array, so a second Dispose
        /// does nothing.
        /// </summary>
        public void Dispose() {
            if (transforms != null) {
                foreach (System.Security.Cryptography.ICryptoTransform transform in transforms) {
                    if (transform != null) {
                        transform.Dispose();
                    }
                }
                transforms = null;
            }
        }
        /// <summary>
        /// Allocates exactly inputCount bytes and runs the normal block path. No padding is added
        /// or removed, so the output length equals the input length and zero input yields an empty
        /// array.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) {
            byte[] output = new byte[inputCount];
            TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            return output;
        }
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
            // Input is copied into the output buffer first and then transformed in place there.
            // outputBuffer therefore needs inputCount bytes from outputOffset, and the input is
            // left unchanged unless it is the same region. The return value is always inputCount.
            System.Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);
            EnsureTransforms();
            if (encrypting) {
                EncryptBlocks(outputBuffer, outputOffset, inputCount);
            } else {
                DecryptBlocks(outputBuffer, outputOffset, inputCount);
            }
            return inputCount;
        }
    }
}
/// <summary>
/// Mutable holder for a name, source, tag and list of StyleOptions. The constructor gives items an
/// empty list, so GetItems is non-null until SetItems is passed null.
/// </summary>
internal sealed class ElementInfo {
    private string name;
    private ElementSource source;
    private string tag;
    private System.Collections.Generic.IList<StyleOptions> items;
    internal ElementInfo() {
        SetItems((System.Collections.Generic.IList<StyleOptions>)new System.Collections.Generic.List<StyleOptions>());
    }
    internal string GetName() {
        return name;
    }
    internal void SetName(string value) {
        name = value;
    }
    internal ElementSource GetSource() {
        return source;
    }
    internal void SetSource(ElementSource value) {
        source = value;
    }
    internal string GetTag() {
        return tag;
    }
    internal void SetTag(string value) {
        tag = value;
    }
    internal System.Collections.Generic.IList<StyleOptions> GetItems() {
        return items;
    }
    internal void SetItems(System.Collections.Generic.IList<StyleOptions> value) {
        items = value;
    }
}
/// <summary>
/// A selector part keyed by a byte code, with two instances: Normal (0) and Strict (1).
/// default(StateKind) equals Normal.
/// </summary>
internal struct StateKind : IKindCode, ISelectorPart, System.IEquatable<ISelectorPart>, System.IEquatable<StateKind> {
    private readonly byte code;
    private StateKind(byte code) {
        this.code = code;
    }
    internal static readonly StateKind Normal = new StateKind(0);
    internal static readonly StateKind Strict = new StateKind(1);
    /// <summary>
    /// Appends the decimal code to a resolved prefix, so Strict yields that text followed by "1"
    /// and Normal by "0".
    /// </summary>
    public string GetPrefix() {
        return StringResolver.Resolve(-1069046404) + GetSuffix();
    }
    public string GetSuffix() {
        return code.ToString();
    }
    public bool Equals(StateKind other) {
        return code == other.code;
    }
    /// <summary>
    /// True only for a boxed StateKind with the same code; null or any other ISelectorPart gives
    /// false.
    /// </summary>
    public bool Equals(ISelectorPart other) {
        return other is StateKind && Equals((StateKind)other);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        return obj is StateKind && Equals((StateKind)obj);
    }
    public override int GetHashCode() {
        return code.GetHashCode();
    }
}
/// <summary>
/// A selector holding a fixed id string. Equality with other selectors is decided by
/// StyleValueComparer.
/// </summary>
internal sealed class IdSelector : IAttributeSelector, ISelector, System.IEquatable<ISelector> {
    private readonly string id;
    public IdSelector(string id) {
        this.id = id;
    }
    public string GetId() {
        return id;
    }
    public bool Equals(ISelector other) {
        return new StyleValueComparer().Equals(this, other);
    }
    public override string ToString() {
        // Returns a resolved prefix followed by the id. A null id gives just the prefix, since
        // string concatenation treats null as empty.
        return StringResolver.Resolve(-1069082034) + id;
    }
    public PackedBytes GetSpecifier() {
        // Returns the same PackedBytes value whatever the id.
        return PackedBytes.Byte1Unit;
    }
}
internal sealed partial class FontFamilyValue : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<FontFamilyValue> {
    /// <summary>
    /// Kind 0 holds a family list plus an optional generic family. Kinds 1 to 3 are keyword-only
    /// shared instances whose text GetText takes from resolved ids.
    /// </summary>
    public const string Name = "font-family";
    private readonly byte kind;
    private readonly System.Collections.Generic.List<string> families;
    /// <summary>
    /// Not readonly, because SetGenericFamily and Parse change it after construction.
    /// </summary>
    private GenericFamily genericFamily;
    public FontFamilyValue() {
        kind = 0;
        families = new System.Collections.Generic.List<string>();
        genericFamily = GenericFamily.GetNone();
    }
    /// <summary>
    /// Blank names are rejected. Unlike AddFamily, these constructors store the name without
    /// trimming it or stripping quotes.
    /// </summary>
    public FontFamilyValue(string family) : this() {
        if (StringHelpers.IsBlank(family)) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069105455), StringResolver.Resolve(-1069105410));
        }
        families.Add(family);
    }
    public FontFamilyValue(string family, GenericFamily generic) : this() {
        if (StringHelpers.IsBlank(family)) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069105455), StringResolver.Resolve(-1069105525));
        }
        families.Add(family);
        genericFamily = generic;
    }
    /// <summary>
    /// Used only for the keyword instances below. For them, families stays null and genericFamily
    /// keeps its default value, while GetFamilies and GetFamilyText throw for their kinds.
    /// </summary>
    private FontFamilyValue(byte kind) {
        this.kind = kind;
    }
    public static readonly FontFamilyValue Plain = new FontFamilyValue((byte)1);
    public static readonly FontFamilyValue Quoted = new FontFamilyValue((byte)2);
    public static readonly FontFamilyValue Cascaded = new FontFamilyValue((byte)3);
    public string GetPropertyName() {
        return StringResolver.Resolve(-1069069137);
    }
    public bool IsSerializable() {
        return true;
    }
    public ValueKind Category() {
        return default(ValueKind);
    }
    public bool IsDefault {
        get {
            // True only for kind 0 with no generic family and no listed families, as right after
            // the parameterless constructor.
            return kind == 0 && genericFamily == GenericFamily.GetNone() && CollectionHelpers.IsEmpty<string>(families);
        }
    }
    public bool IsNamedKeyword() {
        // Covers kinds 1 to 3, the three shared keyword instances.
        return kind >= 1 && !(kind > 3);
    }
    /// <summary>
    /// A family is quoted when its name is a generic family name, or when it holds any character
    /// that is not a letter or digit. For example, Arial stays bare, while a name containing a
    /// space or hyphen is wrapped in the quote character.
    /// </summary>
    private string FormatFamilies(GalnoRas.Editor.HtmlCss.Serialization.QuoteType quoteType) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (!CollectionHelpers.IsEmpty<string>(families)) {
            int index;
            bool needsQuotes;
            string text;
            foreach (string family in families) {
                needsQuotes = GenericFamily.FromName(family) != GenericFamily.GetNone();
                if (!needsQuotes) {
                    text = family;
                    for (index = 0; index < text.Length; index += 1) {
                        if (!char.IsLetterOrDigit(text[index])) {
                            needsQuotes = true;
                            break;
                        }
                    }
                }
                if (needsQuotes) {
                    // The quote character is the QuoteType value cast to char, so the enum's
                    // numeric value must be the quote's character code.
                    builder.Append(string.Format(StringResolver.Resolve(-1069105536), (char)(int)quoteType, family));
                } else {
                    builder.Append(family + StringResolver.Resolve(-1069084250));
                }
            }
            // Runs only when at least one family was written, and cuts the last two characters
            // from the end of the text built after the final family.
            StringBuilderHelper.RemoveLast(builder, 2);
        }
        return builder.ToString();
    }
    public int CountFamilies() {
        if (!CollectionHelpers.IsEmpty<string>(families)) {
            return families.Count;
        }
        return 0;
    }
    /// <summary>
    /// Returns the live list, so a caller's changes affect this value; keyword instances throw
    /// instead.
    /// </summary>
    public System.Collections.Generic.List<string> GetFamilies() {
        if (IsNamedKeyword()) {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069105514));
        }
        return families;
    }
    /// <summary>
    /// Always uses double quotes, whatever the serialization options; SerializeTo uses the options'
    /// quote type instead.
    /// </summary>
    public string GetFamilyText() {
        if (IsNamedKeyword()) {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069105514));
        }
        return FormatFamilies(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote);
    }
    /// <summary>
    /// Strips surrounding whitespace, then any run of leading or trailing single or double quotes,
    /// then whitespace again. For example, "  ' Open Sans'  " becomes Open Sans. Duplicates are not
    /// filtered.
    /// </summary>
    public void AddFamily(string family) {
        if (StringHelpers.IsBlank(family)) {
            throw new System.ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069105573)), StringResolver.Resolve(-1069105557));
        }
        families.Add(family.Trim().Trim(new char[] {
            '\'',
            '"'
        }).Trim());
    }
    public GenericFamily GetGenericFamily() {
        return genericFamily;
    }
    public void SetGenericFamily(GenericFamily generic) {
        genericFamily = generic;
    }
    /// <summary>
    /// For kind 0, the result is the double-quoted family text, followed by the separator and the
    /// generic name when one is set. With no families the generic name stands alone, because the
    /// separator is added only after non-empty text.
    /// </summary>
    public string GetText() {
        byte current = kind;
        switch (current) {
        case 0:
            string text = GetFamilyText();
            if (genericFamily == GenericFamily.GetNone()) {
                return text;
            }
            if (!string.IsNullOrEmpty(text)) {
                text += StringResolver.Resolve(-1069084250);
            }
            text += genericFamily.ToName();
            return text;
        case 1:
            return StringResolver.Resolve(-1069031508);
        case 2:
            return StringResolver.Resolve(-1069031580);
        case 3:
            return StringResolver.Resolve(-1069031620);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), kind));
        }
    }
    /// <summary>
    /// Writes through a StringWriter over a local builder, disposes the writer in finally, and
    /// returns the builder's text.
    /// </summary>
    public string Serialize(ISerializationOptions options) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        System.IO.StringWriter writer = new System.IO.StringWriter(builder);
        try {
            SerializeTo(options, writer);
        } finally {
            System.IDisposable disposable = writer;
            disposable.Dispose();
        }
        return builder.ToString();
    }
    /// <summary>
    /// Emits an optional leading tab, the property name, a resolved token, the value and a closing
    /// token, then a newline when pretty printing. Keyword kinds write their text. Kind 0 formats
    /// families with the options' quote type and appends the generic name as GetText does.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer) {
        if (options.IsPrettyPrint()) {
            writer.Write('\t');
        }
        writer.Write(StringResolver.Resolve(-1069069137));
        writer.Write(StringResolver.Resolve(-1069069650));
        if (IsNamedKeyword()) {
            writer.Write(GetText());
        } else {
            string text = FormatFamilies(options.GetQuoteType());
            writer.Write(text);
            if (genericFamily != GenericFamily.GetNone()) {
                if (!string.IsNullOrEmpty(text)) {
                    writer.Write(StringResolver.Resolve(-1069084250));
                }
                writer.Write(genericFamily.ToName());
            }
        }
        writer.Write(StringResolver.Resolve(-1069069644));
        if (options.IsPrettyPrint()) {
            writer.WriteLine();
        }
    }
    /// <summary>
    /// Scans character by character, and blank input throws. A quote character of either kind opens
    /// a quoted run, and the next quote of either kind closes it, adding the trimmed buffer as a
    /// family. Commas inside quotes are kept; commas outside flush a non-empty buffer. Any trailing
    /// text is added at the end.
    /// </summary>
    public static FontFamilyValue Parse(string text) {
        if (StringHelpers.IsBlank(text)) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069105568), StringResolver.Resolve(-1069105623));
        }
        System.Text.StringBuilder buffer;
        FontFamilyValue result = new FontFamilyValue();
        buffer = StringBuilderPool.Acquire();
        char current;
        bool inQuotes = false;
        int index;
        string source = text;
        for (index = 0; index < source.Length; index += 1) {
            current = source[index];
            if (current == '"' || current == '\'') {
                if (!inQuotes) {
                    inQuotes = true;
                } else {
                    inQuotes = false;
                    result.AddFamily(buffer.ToString().Trim());
                    StringBuilderHelper.Clear(buffer);
                }
            } else if (current == ',') {
                if (inQuotes) {
                    buffer.Append(current);
                } else {
                    if (!StringBuilderHelper.IsEmpty(buffer)) {
                        result.AddFamily(buffer.ToString().Trim());
                    }
                    StringBuilderHelper.Clear(buffer);
                }
            } else {
                buffer.Append(current);
            }
        }
        if (buffer.Length > 0) {
            result.AddFamily(buffer.ToString().Trim());
        }
        // The pooled builder goes back to the pool before the result is inspected.
        StringBuilderPool.Release(buffer);
        // Only the last entry can become the generic family. For example, if FromName recognizes
        // serif, the input "Open Sans", serif gives the single family Open Sans with serif as the
        // generic family.
        GenericFamily generic = GenericFamily.FromName(result.families[result.families.Count - 1]);
        if (generic != GenericFamily.GetNone()) {
            result.families.RemoveAt(result.families.Count - 1);
            result.SetGenericFamily(generic);
        }
        return result;
    }
    /// <summary>
    /// Checks references first, so two nulls or the same instance are equal. Otherwise both must be
    /// non-null and match on kind, generic family and family lists, the lists compared through
    /// ContainsSameItems.
    /// </summary>
    private static bool AreEqual(FontFamilyValue left, FontFamilyValue right) {
        if ((object)left == (object)right) {
            return true;
        }
        if ((object)right == null || (object)left == null) {
            return false;
        }
        return left.kind == right.kind && left.genericFamily.Equals(right.genericFamily) && CollectionHelpers.ContainsSameItems<string>(left.families, right.families);
    }
    public bool Equals(FontFamilyValue other) {
        return AreEqual(this, other);
    }
    /// <summary>
    /// other is typed IOptionalValue, so this binds to Equals(object). Its as cast turns any value
    /// that is not a FontFamilyValue into null, and so into false.
    /// </summary>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
        return Equals(other);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        FontFamilyValue other = obj as FontFamilyValue;
        return AreEqual(this, other);
    }
    public static bool operator ==(FontFamilyValue left, FontFamilyValue right) {
        return AreEqual(left, right);
    }
    public static bool operator !=(FontFamilyValue left, FontFamilyValue right) {
        return !AreEqual(left, right);
    }
    public partial struct GenericFamily : System.IEquatable<GenericFamily> {
        /// <summary>
        /// GenericFamily values are equal exactly when their byte codes match, and they hash by
        /// that code.
        /// </summary>
        private readonly byte code;
        private GenericFamily(byte code) {
            this.code = code;
        }
        public bool Equals(GenericFamily other) {
            return code == other.code;
        }
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            return obj is GenericFamily && Equals((GenericFamily)obj);
        }
        public override int GetHashCode() {
            return code.GetHashCode();
        }
        public static bool operator ==(GenericFamily left, GenericFamily right) {
            return left.Equals(right);
        }
        public static bool operator !=(GenericFamily left, GenericFamily right) {
            return !left.Equals(right);
        }
    }
}
/// <summary>
/// Compares two attribute collections by content rather than by identity.
/// </summary>
internal sealed class CollectionEqualityComparer : System.Collections.Generic.EqualityComparer<AttributeCollection> {
    public CollectionEqualityComparer() {
    }
    /// <summary>
    /// Equal when both are the same reference, or both are non-null with the same count and every
    /// attribute of first finds one in second under its key with the same runtime type and Equals
    /// true. With equal counts and unique keys, both hold the same key set. Null against non-null
    /// is false.
    /// </summary>
    public override bool Equals(AttributeCollection first, AttributeCollection second) {
        if (first == second) {
            return true;
        }
        if (first == null || second == null) {
            return false;
        }
        if (first.Count != second.Count) {
            return false;
        }
        foreach (INamedValue attribute in first) {
            INamedValue match = second.GetAttribute(attribute.GetKey());
            if (match == null) {
                return false;
            }
            if (attribute.GetType() != match.GetType()) {
                return false;
            }
            if (!attribute.Equals(match)) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Null hashes to 0; otherwise the collection's own hash code is combined by XOR with its
    /// count.
    /// </summary>
    public override int GetHashCode(AttributeCollection collection) {
        if (collection == null) {
            return 0;
        }
        return collection.GetHashCode() ^ collection.Count;
    }
}
/// <summary>
/// Decides whether two bitmaps share size, encoded format and pixels. It tries a native memory
/// comparison first and falls back to per-pixel reads.
/// </summary>
internal static class BitmapComparer {
    /// <summary>
    /// Binds the C runtime memcmp, which returns 0 when two blocks match byte for byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "memcmp")]
    private static extern int CompareMemory(System.IntPtr first, System.IntPtr second, long count);
    internal static bool AreImagesEqual(System.Drawing.Bitmap first, System.Drawing.Bitmap second) {
        if (first == second) {
            return true;
        }
        if (first == null) {
            return false;
        }
        if (second == null) {
            return false;
        }
        if (first.Size != second.Size) {
            return false;
        }
        // RawFormat.Guid identifies the image's file format, so a PNG and a BMP with identical
        // pixels count as different.
        if (first.RawFormat.Guid != second.RawFormat.Guid) {
            return false;
        }
        // A null result means the native comparison could not run, not that the images differ.
        bool? result = TryCompareBits(first, second);
        if (result.HasValue) {
            return result.Value;
        }
        return ComparePixels(first, second);
    }
    private static bool? TryCompareBits(System.Drawing.Bitmap first, System.Drawing.Bitmap second) {
        // Both bitmaps are locked read-only as 32-bit ARGB, so their buffers share one pixel
        // layout whatever the source formats.
        System.Drawing.Imaging.BitmapData firstData = first.LockBits(new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), first.Size), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        System.Drawing.Imaging.BitmapData secondData = second.LockBits(new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), second.Size), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        bool? result;
        try {
            System.IntPtr firstScan = firstData.Scan0;
            System.IntPtr secondScan = secondData.Scan0;
            // The byte count is the first bitmap's stride times its height. At 32 bits per pixel,
            // a 100 by 50 bitmap has stride 400, giving 20000 bytes. Sizes were already checked
            // equal.
            int length = firstData.Stride * first.Height;
            result = new bool?(CompareMemory(firstScan, secondScan, length) == 0);
        } catch (System.DllNotFoundException) {
            result = default(bool?);
        } finally {
            first.UnlockBits(firstData);
            second.UnlockBits(secondData);
        }
        return result;
    }
    /// <summary>
    /// Walks column by column and returns false at the first pixel whose Color differs.
    /// </summary>
    private static bool ComparePixels(System.Drawing.Bitmap first, System.Drawing.Bitmap second) {
        for (int x = 0; x < first.Width; x += 1) {
            for (int y = 0; y < first.Height; y += 1) {
                if (first.GetPixel(x, y) != second.GetPixel(x, y)) {
                    return false;
                }
            }
        }
        return true;
    }
}
/// <summary>
/// Binds one table row. It collects handlers for the row's cells, tracks the largest cell thickness
/// and each cell's width, and formats the matching row of the slide table. BindCells must run
/// first, since BindText and BindRow only iterate the cells it registers.
/// </summary>
internal sealed class TableRowBinder : ShapeFactoryBase, ISlideTextBinder {
    private int rowIndex;
    private TableBuilder.RowLayout layout;
    /// <summary>
    /// First holds the largest Thickness seen, starting at 0; second holds widths in the order
    /// AccumulateWidth is called.
    /// </summary>
    private readonly ListAccumulator<double, System.Collections.Generic.List<double>> widths = PairFactory.CreatePair<double, System.Collections.Generic.List<double>>(0, new System.Collections.Generic.List<double>());
    private readonly System.Collections.Generic.List<CellMergeHandler> cells = new System.Collections.Generic.List<CellMergeHandler>();
    public TableRowBinder(ShapeBase2 owner, NodeWrapper node, int rowIndex, TableBuilder.RowLayout layout) : base(owner, node) {
        SetRowIndex(rowIndex);
        SetLayout(layout);
    }
    internal int GetRowIndex() {
        return rowIndex;
    }
    private void SetRowIndex(int value) {
        rowIndex = value;
    }
    internal TableBuilder.RowLayout GetLayout() {
        return layout;
    }
    private void SetLayout(TableBuilder.RowLayout value) {
        layout = value;
    }
    /// <summary>
    /// Returns a new pair with the same maximum and an array copy of the widths, so callers cannot
    /// change the internal list.
    /// </summary>
    internal ListAccumulator<double, double[]> GetColumnWidths() {
        return PairFactory.CreatePair<double, double[]>(widths.GetFirst(), widths.GetSecond().ToArray());
    }
    /// <summary>
    /// component must be an ITable, or the cast throws. The row at this binder's index is handed to
    /// each cell handler as its component.
    /// </summary>
    public void BindText(Aspose.Slides.ISlideComponent component, Aspose.Slides.ITextFrame textFrame = null) {
        Aspose.Slides.IRow row = ((Aspose.Slides.ITable)component).Rows[GetRowIndex()];
        for (int index = 0; index < cells.Count; index += 1) {
            cells[index].BindText(row, null);
        }
    }
    /// <summary>
    /// Each TCell descendant of this row's node gets a handler numbered by its position in the
    /// found list, and the handler is registered before it is stored. Calling this twice appends a
    /// second set of handlers.
    /// </summary>
    internal void BindCells<TCell>() where TCell : Element3 {
        System.Collections.Generic.List<TCell> found = TableBuilder.FindDescendants<TCell>(GetShape());
        for (int index = 0; index < found.Count; index += 1) {
            TCell cell = found[index];
            CellMergeHandler handler = new CellMergeHandler(this, (NodeWrapper)cell, index);
            handler.RegisterWith();
            cells.Add(handler);
        }
    }
    /// <summary>
    /// Uses the same row lookup as BindText but applies table formatting to each cell, with the row
    /// as component.
    /// </summary>
    internal void BindRow(Aspose.Slides.ISlideComponent component) {
        Aspose.Slides.IRow row = ((Aspose.Slides.ITable)component).Rows[GetRowIndex()];
        for (int index = 0; index < cells.Count; index += 1) {
            cells[index].ApplyTableFormat((Aspose.Slides.ISlideComponent)row);
        }
    }
    /// <summary>
    /// Keeps the maximum Thickness and appends each Width. For example, thicknesses 1.5 then 0.75
    /// leave the first value at 1.5, with two widths listed. ReadAll is called once per cell, so
    /// both values come from the same read.
    /// </summary>
    internal void AccumulateWidth(CellMergeHandler cell) {
        ShapeTextFormat format = cell.Resolver.TextFormat.ReadAll();
        if (widths.GetFirst() < format.Thickness()) {
            widths.SetFirst(format.Thickness());
        }
        widths.GetSecond().Add(format.Width());
    }
}
/// <summary>
/// Plain holder for selector data with a flag byte; GetKeyType always returns 2.
/// </summary>
internal sealed class SelectorPart : KeyProvider {
    private byte flags;
    private StyleState2 primary;
    private string name;
    private StyleState2[] items;
    private StyleState2[] extras;
    private StyleState2 fallback;
    public SelectorPart() {
    }
    public byte GetFlags() {
        return flags;
    }
    public void SetFlags(byte value) {
        flags = value;
    }
    /// <summary>
    /// Bit tests on the flag byte: flags 3 sets both, flags 2 sets only IsBitTwoSet, and flags 1
    /// only IsBitOneSet.
    /// </summary>
    public bool IsBitTwoSet() {
        return (GetFlags() & 2) != 0;
    }
    public bool IsBitOneSet() {
        return (GetFlags() & 1) != 0;
    }
    public StyleState2 GetPrimary() {
        return primary;
    }
    public void SetPrimary(StyleState2 value) {
        primary = value;
    }
    public string GetName() {
        return name;
    }
    public void SetName(string value) {
        name = value;
    }
    public StyleState2[] GetItems() {
        return items;
    }
    public void SetItems(StyleState2[] value) {
        items = value;
    }
    public StyleState2[] GetExtras() {
        return extras;
    }
    public void SetExtras(StyleState2[] value) {
        extras = value;
    }
    public StyleState2 GetFallback() {
        return fallback;
    }
    public void SetFallback(StyleState2 value) {
        fallback = value;
    }
    public override byte GetKeyType() {
        return 2;
    }
}
/// <summary>
/// Holds a key-value store and a log sink; both stay null until their setters are called.
/// </summary>
internal sealed class ContextPair {
    private IKeyValueStore primaryContext;
    private ILogSink secondaryContext;
    public ContextPair() {
    }
    public IKeyValueStore GetPrimaryContext() {
        return primaryContext;
    }
    public void SetPrimaryContext(IKeyValueStore value) {
        primaryContext = value;
    }
    public ILogSink GetSecondaryContext() {
        return secondaryContext;
    }
    public void SetSecondaryContext(ILogSink value) {
        secondaryContext = value;
    }
}
