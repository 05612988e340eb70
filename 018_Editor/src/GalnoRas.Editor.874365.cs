/// <summary>
/// Defines CSS property value types, selector and layout nodes, a font archive opener, cipher and
/// digest state holders, and a hook for loading Markdown images. Most CSS value types follow one
/// pattern: shared static instances stand for keywords, and Equals, == and != all go through one
/// comparison per type, so they agree. StyleValue&lt;T0&gt; holds either a keyword kind or a
/// payload, plus an importance flag, and writes itself as CSS through a TextWriter. FontFile checks
/// a 160-byte header before it keeps a stream. NativeCipherContext opens a CNG storage provider and
/// then imports a key into it, and Dispose releases both handles.
/// </summary>
internal sealed class StyleValue<T0> : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2> where T0 : IKey
{
    private readonly CssPropertyInfo property;
    private readonly T0 value;
    /// <summary>
    /// km.Failure is refused by both constructors, so kind also works as a marker: any other value
    /// means a keyword, and GetValue and equality read the payload only when kind is Failure.
    /// </summary>
    private readonly km kind;
    private bool important;

    /// <summary>
    /// Builds a keyword-only value. Its property info comes from T0 through SupportedTypes.hmu, and
    /// the payload stays default(T0).
    /// </summary>
    public StyleValue(km testCase, bool isIgnored)
    {
        // Failure is the kind under which the payload is read, so it is refused here, where no
        // payload is given.
        if (testCase == km.Failure)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080190580));
        }
        this.property = SupportedTypes.hmu(typeof(T0));
        this.kind = testCase;
        this.important = isIgnored;
        this.value = default(T0);
    }

    /// <summary>
    /// Same as the constructor above, but the caller supplies the property info instead of it being
    /// derived from T0.
    /// </summary>
    public StyleValue(CssPropertyInfo type, km testCase, bool isIgnored)
    {
        if (testCase == km.Failure)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080190595));
        }
        this.property = type;
        this.kind = testCase;
        this.important = isIgnored;
        this.value = default(T0);
    }

    /// <summary>
    /// These are static readonly instances, but SetImportant changes its target, so calling it on a
    /// shared instance changes it for every user.
    /// </summary>
    public static readonly StyleValue<T0> Initial = new StyleValue<T0>(km.Case1, false);
    public static readonly StyleValue<T0> Inherit = new StyleValue<T0>(km.Case2, false);
    public static readonly StyleValue<T0> Unset = new StyleValue<T0>(km.Case3, false);
    public static readonly StyleValue<T0> Revert = new StyleValue<T0>(km.Case4, false);
    public static readonly StyleValue<T0> Auto = new StyleValue<T0>(km.Case5, false);

    [System.Runtime.CompilerServices.SpecialName]
    public bool HasKind()
    {
        // True for every kind except Failure, that is, whenever the instance is a keyword rather
        // than a payload.
        return this.kind != km.Failure;
    }

    public km GetKind()
    {
        return this.kind;
    }

    public CssPropertyInfo GetUnitType()
    {
        return this.property;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string UnitDescriptor()
    {
        // Text of the property from property.drw(). It is used in the GetValue error message and
        // in ToCss.
        return this.property.drw();
    }

    public bool IsImportant()
    {
        return this.important;
    }

    public void SetImportant(bool value)
    {
        this.important = value;
    }

    public T0 GetValue()
    {
        // A keyword instance has no payload, so reading one throws with the property text and kind
        // in the message. The payload is returned only when kind is Failure.
        if (this.HasKind())
        {
            throw new System.InvalidOperationException(string.Format(StringTable.Lookup(2080190685), this.UnitDescriptor(), this.kind));
        }
        return this.value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ValueCategory GetCategory()
    {
        return this.property.jnm();
    }

    /// <summary>
    /// Explicit interface version with the same steps as AreEqual. Calls through
    /// IEquatable&lt;IKeywordValue2&gt; land here, while Equals(object) and the operators use
    /// AreEqual.
    /// </summary>
    bool System.IEquatable<IKeywordValue2>.Equals(IKeywordValue2 other)
    {
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }
        if (other == null)
        {
            return false;
        }
        // Any other type is never equal, including a StyleValue with a different T0.
        StyleValue<T0> typedOther = other as StyleValue<T0>;
        if (typedOther == default(StyleValue<T0>))
        {
            return false;
        }
        if (this.kind != typedOther.kind)
        {
            return false;
        }
        if (this.important != typedOther.important)
        {
            return false;
        }
        // For keyword kinds, matching kind and importance is enough. Both payloads are default(T0)
        // and are not compared.
        if (this.kind != km.Failure)
        {
            return true;
        }
        T0 a = this.value;
        T0 b = typedOther.value;
        // The payloads must have the same runtime type before T0.Equals is asked.
        if (a.GetType() != b.GetType())
        {
            return false;
        }
        return a.Equals(b);
    }

    /// <summary>
    /// Shared comparison behind ==, != and Equals(object). Two nulls are equal through
    /// ReferenceEquals; a single null is not. Example: Inherit against a new
    /// StyleValue&lt;T0&gt;(km.Case2, false) has the same kind and importance, and the kind is not
    /// Failure, so the result is true.
    /// </summary>
    public static bool AreEqual(StyleValue<T0> a, IKeywordValue2 b)
    {
        if (object.ReferenceEquals(a, b))
        {
            return true;
        }
        if (object.ReferenceEquals(a, null) || b == null)
        {
            return false;
        }
        StyleValue<T0> typedB = b as StyleValue<T0>;
        if (typedB == default(StyleValue<T0>))
        {
            return false;
        }
        if (a.kind != typedB.kind)
        {
            return false;
        }
        if (a.important != typedB.important)
        {
            return false;
        }
        if (a.kind != km.Failure)
        {
            return true;
        }
        T0 c = a.value;
        T0 d = typedB.value;
        if (c.GetType() != d.GetType())
        {
            return false;
        }
        return c.Equals(d);
    }

    public static bool operator ==(StyleValue<T0> a, StyleValue<T0> b)
    {
        return StyleValue<T0>.AreEqual(a, b);
    }

    public static bool operator !=(StyleValue<T0> a, StyleValue<T0> b)
    {
        return !(StyleValue<T0>.AreEqual(a, b));
    }

    public override bool Equals(object other)
    {
        return StyleValue<T0>.AreEqual(this, other as IKeywordValue2);
    }

    /// <summary>
    /// Keyword values hash from kind alone; a kind whose integer value is 2 gives 2 ^ 0x6A11E3D.
    /// Importance is left out, which still gives equal values equal hashes because equality also
    /// requires equal kinds.
    /// </summary>
    public override int GetHashCode()
    {
        if (this.HasKind())
        {
            return (int)this.kind ^ 0x6A11E3D;
        }
        return this.value.GetHashCode();
    }

    /// <summary>
    /// Writes into a builder taken from StringBuilderFactory.gvc() through the TextWriter overload.
    /// The using block flushes and closes the writer before the builder goes to
    /// StringBuilderFactory.gvc(sb) to produce the result.
    /// </summary>
    public string ToCss(MergeState an)
    {
        System.Text.StringBuilder sb = StringBuilderFactory.gvc();
        System.IO.StringWriter sw = new System.IO.StringWriter(sb);
        using (sw)
        {
            this.ToCss(an, sw);
            sw.Flush();
        }
        return StringBuilderFactory.gvc(sb);
    }

    public void ToCss(MergeState iw, System.IO.TextWriter el)
    {
        // A payload that can render itself writes its own CSS. Otherwise ank.gdx writes from the
        // property text, the keyword flag and the importance flag.
        IKeywordValue ax = this.value as IKeywordValue;
        if (ax != null)
        {
            ax.ToCss(iw, el);
            return;
        }
        ank.gdx(this.UnitDescriptor(), this.HasKind(), this.important, iw, el);
    }
}
internal sealed partial class FontFile : ArchiveBase
{
    /// <summary>
    /// Opens from a password. The name and password are checked with StringUtil.dky, then the
    /// password goes to Encoder.cse together with a new MemoryStream, which becomes the archive
    /// stream once its header passes.
    /// </summary>
    public FontFile(string fileName, string password) : base(true)
    {
        if (StringUtil.dky(fileName))
        {
            throw new System.ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353380));
        }
        if (StringUtil.dky(password))
        {
            throw new System.ArgumentException(StringTable.Lookup(2080142709));
        }
        this.dse = new System.IO.MemoryStream();
        Encoder.cse(password, this.dse, true);
        // The first 0xA0 (160) bytes are read and tested by fos. On failure the memory stream is
        // disposed before throwing, because nothing else holds it yet.
        BinaryHeaderReader targetStream = new BinaryHeaderReader(this.dse, 0xA0);
        if (!this.fos(targetStream.jzn(0xA0)))
        {
            this.dse.Dispose();
            throw new ProcessingException(StringTable.Lookup(2080142472));
        }
        // Only the bare name is kept; for example, "fonts/body.ttf" becomes "body".
        this.dsc = System.IO.Path.GetFileNameWithoutExtension(fileName);
        this.dsf = password;
        // Rewinds the memory stream after the header read and records 0 as the start offset, so
        // later reads begin at its first byte.
        this.dse.Position = 0L;
        this.dsd = 0L;
    }

    /// <summary>
    /// Reads from a caller's stream starting at its current position. The base constructor receives
    /// !leave.
    /// </summary>
    public FontFile(string fileName, System.IO.Stream stream, bool leave) : base(!leave)
    {
        if (StringUtil.dky(fileName))
        {
            throw new System.ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353395));
        }
        StreamHelpers.kco(stream, true);
        // The current position is saved as the start offset and restored right after the 160-byte
        // header read. The stream is therefore back where the caller left it whether or not the
        // header passes, and it is not disposed on failure.
        this.dsd = stream.Position;
        BinaryHeaderReader targetStream = new BinaryHeaderReader(stream, 0xA0);
        byte[] headerTestBuffer = targetStream.jzn(0xA0);
        stream.Position = this.dsd;
        if (!this.fos(headerTestBuffer))
        {
            throw new ProcessingException(StringTable.Lookup(2080143280));
        }
        this.dsc = System.IO.Path.GetFileNameWithoutExtension(fileName);
        this.dse = stream;
    }

    private static readonly ConfigRegistry config = ConfigRegistry.cvj();
}
internal sealed class KeywordValue : NamedItemBase
{
    private KeywordValue(string value) : base(value, string.Empty)
    {
    }

    /// <summary>
    /// With a private constructor this is the only instance, and its second base argument is empty.
    /// </summary>
    public static readonly KeywordValue Default = new KeywordValue(StringTable.Lookup(2080298074));
}
internal sealed class Fraction
{
    private static readonly System.Random random;
    private static readonly object syncRoot;
    private readonly double value;

    internal static readonly Fraction Zero;
    internal static readonly Fraction Full;
    internal static readonly Fraction Half;
    internal static readonly Fraction Double;

    private Fraction(double number)
    {
        this.Initialize(number);
    }

    static Fraction()
    {
        SingletonProvider.Acquire().kjr(SingletonProvider.hse(), "o?Y\\*bK@s#", default(object[]));
    }

    /// <summary>
    /// The new instance is the first element of the argument array, so the provider call gets the
    /// object under construction together with the number.
    /// </summary>
    private void Initialize(double number)
    {
        object[] args = new object[]{ this, number };
        SingletonProvider.Acquire().kjr(SingletonProvider.hse(), "", args);
    }
}
internal static class AssemblyHolder
{
    private static readonly System.Reflection.Assembly assembly;
    static AssemblyHolder()
    {
        // Stores the assembly that defines AssemblyHolder, once, when the type is first used.
        AssemblyHolder.assembly = typeof(AssemblyHolder).Assembly;
    }
}
internal sealed partial class NativeCipherContext : MetricsBase, System.IDisposable
{
    protected CngInterop.CngProviderHandle providerHandle;

    protected CngInterop.CngKeyHandle contextHandle;

    /// <summary>
    /// Set in the constructor by jzx from the key length.
    /// </summary>
    protected int blockSize;

    private int bufferedCount;
    private int outputOffset;
    private byte[] inputBuffer = null;
    private byte[] outputBuffer = null;
    private bool isFinished;

    /// <summary>
    /// Order matters here. Block size and the fqb/fqc settings come from the key length and
    /// direction first, then the storage provider is opened, and the key can only be imported
    /// through that provider handle.
    /// </summary>
    protected NativeCipherContext(bool isEncrypt, DualSourceInfo key)
    {
        if (key == null)
        {
            throw new System.ArgumentNullException(StringTable.Lookup(2080125272));
        }
        int keyLength = key.jia().iyy();
        this.blockSize = jzx(keyLength);
        this.fqb(fqb(keyLength, isEncrypt));
        this.fqc(fqc(keyLength, isEncrypt));
        // ThrowIfError turns a failing NCrypt status into an exception, so a failed open stops
        // construction before any key import.
        CngInterop.ThrowIfError(CngInterop.NCryptOpenStorageProvider(out this.providerHandle, StringTable.Lookup(2080125289), 0U));
        string algo;
        // Returns the key blob and, through the out parameter, the blob type string that
        // NCryptImportKey takes.
        byte[] keyData = __n558a302f46af29f0733da061(key, out algo);
        // No import key and no parameter list are passed (both IntPtr.Zero), and the blob length
        // comes from the array.
        CngInterop.ThrowIfError(CngInterop.NCryptImportKey(this.providerHandle, System.IntPtr.Zero, algo, System.IntPtr.Zero, out this.contextHandle, keyData, keyData.Length, 0x00000040U));
    }

    private static bool isAvailable = true;

    /// <summary>
    /// Releases the provider handle, then the key handle, setting each to null so a second Dispose
    /// does nothing.
    /// </summary>
    public void Dispose()
    {
        if (this.providerHandle != null)
        {
            this.providerHandle.Dispose();
            this.providerHandle = null;
        }
        if (this.contextHandle != null)
        {
            this.contextHandle.Dispose();
            this.contextHandle = null;
        }
    }
}
internal abstract class NodeBase : un, gt
{
    internal readonly ItemSource<NodeBase> ownerNode;

    protected ResourceSet context;

    protected byte depth;

    public abstract string Serialize(LayoutState2 j);

    public abstract void Serialize(LayoutState2 j, System.IO.TextWriter er);

    /// <summary>
    /// Every node needs an owner. Depth is 1 when ownerNode.gyk() returns null; otherwise it is
    /// that node's depth plus one. The node then registers itself through gyl.
    /// </summary>
    internal NodeBase(ItemSource<NodeBase> parent)
    {
        if (parent == null)
        {
            throw new System.ArgumentNullException(StringTable.Lookup(2080300621));
        }
        this.ownerNode = parent;
        if (this.ownerNode.gyk() == null)
        {
            this.depth = 1;
        }
        else
        {
            // The sum is cast back to byte. For example, an owner depth of 3 gives 4, and an owner
            // depth of 255 gives 0 in an unchecked context.
            this.depth = (byte)(this.ownerNode.gyk().depth + 1);
        }
        // Registration comes after depth is set, so gyl receives a node whose depth is already
        // final.
        this.ownerNode.gyl(this);
    }
}
/// <summary>
/// Typed list of TimestampedLabel entries with no added behavior.
/// </summary>
internal sealed class ElementList : System.Collections.Generic.List<TimestampedLabel>
{
    public ElementList()
    {
    }
}
internal partial struct MinWidthValue : IAnchorToken, IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<MinWidthValue>
{
    public const string Name = "min-width";

    /// <summary>
    /// A keyword code paired with a length. Keyword constructors set length to CssValue.czj; the
    /// length constructor sets keyword to 0.
    /// </summary>
    private readonly byte keyword;
    private readonly CssValue length;

    private MinWidthValue(byte value)
    {
        this.keyword = value;
        this.length = CssValue.czj;
    }

    /// <summary>
    /// A length value has keyword 0, the same code as Auto, so it differs from Auto only in its
    /// length field.
    /// </summary>
    private MinWidthValue(CssValue unit)
    {
        this.keyword = 0;
        this.length = unit;
    }

    public static readonly MinWidthValue Auto = new MinWidthValue(0);
    public static readonly MinWidthValue Content = new MinWidthValue(1);
    public static readonly MinWidthValue MinContent = new MinWidthValue(2);
    public static readonly MinWidthValue MaxContent = new MinWidthValue(3);
    public static readonly MinWidthValue FitContent = new MinWidthValue(4);

    public bool Equals(MinWidthValue other)
    {
        return this.keyword == other.keyword && this.length == other.length;
    }

    public override bool Equals(object other)
    {
        // Only a boxed MinWidthValue can match; null and any other type give false.
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }
        return other is MinWidthValue && this.Equals((MinWidthValue)other);
    }

    public override int GetHashCode()
    {
        // 0x18D is 397. For example, keyword 2 gives 794, which is then XORed with the length's
        // hash.
        return this.keyword.GetHashCode() * 0x18D ^ this.length.GetHashCode();
    }

    public static bool operator ==(MinWidthValue left, MinWidthValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(MinWidthValue left, MinWidthValue right)
    {
        return !(left.Equals(right));
    }
}
internal sealed class LayoutState : BaseStyleNode
{
    private bool isComplete;

    public LayoutState()
    {
    }
}
/// <summary>
/// Exception type with only a no-argument constructor and a message constructor.
/// </summary>
internal class CssException : System.Exception
{
    public CssException() : base()
    {
    }

    public CssException(string msg) : base(msg)
    {
    }
}
internal sealed class StyleBlock
{
    private int count;
    private byte flags;
    private int index;
    private string name;
    private IndexHolder[] indexHolders;
    private PendingState[] pendingStates;

    public StyleBlock()
    {
    }
}
internal sealed class PaddingLeftValue : StyleValueBase, System.IEquatable<PaddingLeftValue>
{
    public const string Name = "padding-left";

    public PaddingLeftValue()
    {
    }

    /// <summary>
    /// Keyword constructor used for the shared instances below; the byte code is passed to
    /// StyleValueBase.
    /// </summary>
    private PaddingLeftValue(byte code) : base(code)
    {
    }

    /// <summary>
    /// Builds from an existing handle through the base constructor.
    /// </summary>
    private PaddingLeftValue(ValueHandle toClone) : base(toClone)
    {
    }

    public static readonly PaddingLeftValue Auto = new PaddingLeftValue(0);
    public static readonly PaddingLeftValue Initial = new PaddingLeftValue(1);
    public static readonly PaddingLeftValue Inherit = new PaddingLeftValue(2);
    public static readonly PaddingLeftValue Percent = new PaddingLeftValue(3);

    /// <summary>
    /// Equals, == and != all use StyleValueBase.dzc, so the three give the same answer.
    /// </summary>
    public bool Equals(PaddingLeftValue other)
    {
        return StyleValueBase.dzc(this, other);
    }

    public override int GetHashCode()
    {
        // 0x29A is 666; for example, a base hash of 3 gives 1998.
        return 0x29A * base.GetHashCode();
    }

    public static bool operator ==(PaddingLeftValue left, PaddingLeftValue right)
    {
        return StyleValueBase.dzc(left, right);
    }

    public static bool operator !=(PaddingLeftValue left, PaddingLeftValue right)
    {
        return !(StyleValueBase.dzc(left, right));
    }
}
/// <summary>
/// Holds shape size, rotation, margins, anchor, line and fill settings for a ServiceHub. Only the
/// parent is set at construction; every other field keeps its default.
/// </summary>
internal sealed class ShapeFormat
{
    private readonly ServiceHub parent;

    private float width;

    private float height;

    private int rotation;

    private float marginLeft;

    private float marginTop;

    private Aspose.Slides.TextAnchorType textAnchor;

    private float lineWidth;

    private Aspose.Slides.FillType fillType;

    private System.Drawing.Color fillColor;

    private double transparency;

    private Aspose.Slides.LineDashStyle dashStyle;

    internal ShapeFormat(ServiceHub parent)
    {
        this.parent = parent;
    }
}
internal sealed class XorKeyBlock : EncodedTextBase
{

    /// <summary>
    /// Fills the base's jka() and jkb() arrays from the first row of CipherTables.ebg and the
    /// password's ASCII bytes. The password must have at least as many characters as each array is
    /// long, or the byte lookup throws, and characters outside ASCII become '?' first.
    /// </summary>
    internal XorKeyBlock(string password) : base(password)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(password);
        for (int s = 0; s < this.jka().Length; s++)
        {
            this.jka()[s] = (byte)(CipherTables.ebg[0, s] ^ bytes[s]);
        }
        for (int j = 0; j < this.jkb().Length; j++)
        {
            // & binds tighter than |, so each byte is (table & password) | 12; for example, an AND
            // result of 0x40 gives 0x4C.
            this.jkb()[j] = (byte)(CipherTables.ebg[0, j] & bytes[j] | 12);
        }
    }
}
internal abstract partial class MultiLayerCipher
{
    private readonly System.Security.Cryptography.SymmetricAlgorithm[] algorithms;

    /// <summary>
    /// Converts the offset to bytes with ftc and chains to the byte-array constructor.
    /// </summary>
    public MultiLayerCipher(byte[] saltValue, long offset) : this(saltValue, MultiLayerCipher.ftc(offset))
    {
    }

    public MultiLayerCipher(byte[] saltValue, byte[] offsetInBytes)
    {
        // One aqf built from the salt and offset bytes feeds all five layers, and each layer wraps
        // a single mh in a CascadeSymmetricAlgorithm.
        aqf secret = new aqf(saltValue, offsetInBytes, 1);
        System.Security.Cryptography.SymmetricAlgorithm[] array = new System.Security.Cryptography.SymmetricAlgorithm[5];
        for (int j = 0; j < 5; j++)
        {
            CascadeSymmetricAlgorithm s = new CascadeSymmetricAlgorithm(new System.Security.Cryptography.SymmetricAlgorithm[]
            {
                new mh()
            });
            // KeySize is in bits, so dividing by 8 gives bytes; for example, 256 bits asks for 32
            // bytes. For each layer the key is drawn before the IV.
            s.Key = secret.GetBytes(s.KeySize / 8);
            s.IV = secret.GetBytes(s.eup() / 8);
            array[j] = s;
        }
        this.algorithms = array;
    }
}
internal sealed class EmptyHandler : DirectoryResolver
{
    public EmptyHandler()
    {
    }
}
internal sealed partial class RuleCollector
{
    private readonly hq writer;

    /// <summary>
    /// Stores the writer and starts ftf as an empty ElementCollectionNode list.
    /// </summary>
    internal RuleCollector(hq writer)
    {
        this.writer = writer;
        this.ftf = new System.Collections.Generic.List<ElementCollectionNode>();
    }
}
internal sealed class ChildSelector : StyleElementBase
{
    /// <summary>
    /// The base gets the property together with whatever property.kbz() returns.
    /// </summary>
    public ChildSelector(ContextBase property) : base(property, property.kbz())
    {
    }

    public override string ToString()
    {
        // Text comes straight from ckj() with nothing added.
        return this.ckj().ToString();
    }
}
internal sealed class LabelEntry : NamedEntity
{
    internal LabelEntry(DocumentContext parent, LayoutNode ident, string content) : base(parent, ident, content)
    {
    }
}
internal partial struct BorderTopStyleValue : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<BorderTopStyleValue>
{
    public const string Name = "border-top-style";

    private readonly byte value;

    private BorderTopStyleValue(byte value)
    {
        this.value = value;
    }

    /// <summary>
    /// Built through ftt from KindValue.Unknown, unlike the others, which use literal codes 10 to
    /// 12.
    /// </summary>
    public static readonly BorderTopStyleValue Unspecified = ftt(KindValue.Unknown);

    public static readonly BorderTopStyleValue Dashed = new BorderTopStyleValue(10);

    public static readonly BorderTopStyleValue Dotted = new BorderTopStyleValue(11);

    public static readonly BorderTopStyleValue Solid = new BorderTopStyleValue(12);

    public bool Equals(BorderTopStyleValue other)
    {
        return this.value == other.value;
    }

    public override bool Equals(object other)
    {
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }

        return other is BorderTopStyleValue && this.Equals((BorderTopStyleValue)other);
    }

    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }

    /// <summary>
    /// Compares the byte directly, the same test Equals uses.
    /// </summary>
    public static bool operator ==(BorderTopStyleValue left, BorderTopStyleValue right)
    {
        return left.value == right.value;
    }

    public static bool operator !=(BorderTopStyleValue left, BorderTopStyleValue right)
    {
        return left.value != right.value;
    }
}
internal sealed class RadiusValue : ElementBase3
{
    private readonly byte kind;

    public RadiusValue(DocumentContext context, byte kind) : base(context)
    {
        this.kind = kind;
    }
}
/// <summary>
/// Groups the state holders for mbox and PST output and a per-message callback type. Each holder
/// exposes its writer or storage as a public field.
/// </summary>
internal static class MailExportHelper
{
    private sealed class MboxExportState
    {
        public Aspose.Email.Storage.Mbox.MboxrdStorageWriter Writer;
        public MboxExportState()
        {
        }
    }

    private sealed class PstExportState
    {
        public Aspose.Email.Storage.Pst.PersonalStorage Storage;

        public PstExportState()
        {
        }
    }

    private delegate void MessageHandler(Aspose.Email.MailMessage message);
}
internal static partial class OptionsRegistry
{
    /// <summary>
    /// Options keyed by Guid, with syncRoot kept alongside as the lock object.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Guid, OptionsRegistry.ConversionOptions> registry = new System.Collections.Generic.Dictionary<System.Guid, OptionsRegistry.ConversionOptions>();
    private static readonly object syncRoot = new object();

    private sealed partial class ConversionOptions
    {
        private ZenbeMex.Notes.FootnoteOptions footnoteOptions;
        private ZenbeMex.Notes.EndnoteOptions endnoteOptions;

        /// <summary>
        /// Passes the three nodes to fuq, fur and fus, in that order.
        /// </summary>
        internal ConversionOptions(ElementNodeBase footnotePosition, ElementNodeBase endnotePosition, ElementNodeBase convertFootnotes)
        {
            this.fuq(footnotePosition);
            this.fur(endnotePosition);
            this.fus(convertFootnotes);
        }
    }
}
internal sealed class PageState : PrioritizedNode
{
    private int pageIndex;

    private int pageCount;

    public PageState()
    {
    }
}
internal sealed class SuffixSelector : StyleElementBase
{
    private readonly string suffix;

    /// <summary>
    /// The base gets the attribute and context; the suffix is kept only for ToString.
    /// </summary>
    public SuffixSelector(ContextBase attr, string sfx, DocumentContext context) : base(attr, context)
    {
        this.suffix = sfx;
    }

    public override string ToString()
    {
        // The suffix is appended to the text of ckj(), so the result always ends with it.
        return this.ckj().ToString() + this.suffix;
    }
}
internal sealed partial class BorderRadius : PairedSequence, System.IEquatable<BorderRadius>, im, IPageSource
{
    private byte kind;

    private apb angle;

    private BorderRadius(byte kind, apb angle, anf first, anf second) : base(first, second)
    {
        this.kind = kind;
        this.angle = angle;
    }

    public override string ToString()
    {
        // The middle part depends on the kind returned by fvb(). Angle writes the angle, Corner
        // writes fvb(kbl()), and Side writes the lower-cased kbm() name, each closed by the same
        // table string, while NotSpecified leaves it empty. The format then combines
        // __n328b076cdc04c2a3f54db1fd(), that part and the base text.
        string gl;
        if (this.fvb() == BorderRadius.RadiusKind.Angle)
        {
            gl = this.angle.ToString() + StringTable.Lookup(2080127471);
        }
        else if (this.fvb() == BorderRadius.RadiusKind.Corner)
        {
            gl = StringTable.Lookup(2080182108) + this.fvb(this.kbl()) + StringTable.Lookup(2080127471);
        }
        else if (this.fvb() == BorderRadius.RadiusKind.Side)
        {
            gl = StringTable.Lookup(2080182108) + this.kbm().ToString().ToLowerInvariant() + StringTable.Lookup(2080127471);
        }
        else
        {
            gl = string.Empty;
        }
        return string.Format(StringTable.Lookup(2080182122), this.__n328b076cdc04c2a3f54db1fd(), gl, base.ToString());
    }

    /// <summary>
    /// ==, !=, Equals(BorderRadius) and Equals(object) all use the static fvb(left, right).
    /// </summary>
    public static bool operator ==(BorderRadius left, BorderRadius right)
    {
        return BorderRadius.fvb(left, right);
    }

    public static bool operator !=(BorderRadius left, BorderRadius right)
    {
        return !(BorderRadius.fvb(left, right));
    }

    public bool Equals(BorderRadius other)
    {
        return BorderRadius.fvb(this, other);
    }

    public override bool Equals(object other)
    {
        return BorderRadius.fvb(this, other);
    }

    /// <summary>
    /// Stored as a byte; NotSpecified (0) makes ToString leave out the middle part.
    /// </summary>
    internal enum RadiusKind : byte
    {
        NotSpecified = 0,
        Corner = 1,
        Side = 2,
        Angle = 3
    }
}
internal abstract partial class NamedEntity : LayoutNode
{
    private readonly string text;

    internal abstract string GetPrefix();

    internal abstract string GetSuffix();

    protected NamedEntity(DocumentContext context, LayoutNode parent, string text) : base(context, parent)
    {
        this.text = text;
    }

    public override string ToString()
    {
        // Fills the table format with the subclass prefix, the fvd() text and the subclass suffix,
        // so subclasses only choose the two ends.
        return string.Format(StringTable.Lookup(2080147946), this.GetPrefix(), this.fvd(), this.GetSuffix());
    }
}
internal sealed partial class MessageDigest
{
    /// <summary>
    /// State: a 4-byte buffer and its offset, a running byte count, five 32-bit values h0 to h4,
    /// and an 80-word array indexed by wordOffset.
    /// </summary>
    private byte[] buffer;
    private int bufferOffset;
    private long byteCount;
    private uint h0;
    private uint h1;
    private uint h2;
    private uint h3;
    private uint h4;
    private int wordOffset;
    private uint[] words = new uint[80];
    public MessageDigest()
    {
        this.buffer = new byte[4];
        this.kbq();
    }
    /// <summary>
    /// Allocates nothing itself; every field is filled by fvx(id).
    /// </summary>
    public MessageDigest(MessageDigest id)
    {
        this.fvx(id);
    }
}
internal sealed partial class BorderRightValue : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<BorderRightValue>
{
    public const string Name = "border-right";

    private ar style;

    private BorderRightWidthValue width;

    private arq color;

    /// <summary>
    /// Defaults are a style from ar.bdo(KindValue.Unknown), width Auto and color arq.gsb.
    /// </summary>
    public BorderRightValue()
    {
        this.style = ar.bdo(KindValue.Unknown);
        this.width = BorderRightWidthValue.Auto;
        this.color = arq.gsb;
    }

    public BorderRightValue(ar detailed, BorderRightWidthValue reset, arq dropSource)
    {
        this.style = detailed;
        this.width = reset;
        this.color = dropSource;
    }

    /// <summary>
    /// Equals, == and != all use fwd. Equals(object) passes null to fwd when the argument is
    /// another type.
    /// </summary>
    public bool Equals(BorderRightValue other)
    {
        return BorderRightValue.fwd(this, other);
    }

    public override bool Equals(object other)
    {
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }

        BorderRightValue typedOther = other as BorderRightValue;
        return BorderRightValue.fwd(this, typedOther);
    }

    public static bool operator ==(BorderRightValue left, BorderRightValue right)
    {
        return BorderRightValue.fwd(left, right);
    }

    public static bool operator !=(BorderRightValue left, BorderRightValue right)
    {
        return !(BorderRightValue.fwd(left, right));
    }
}
internal sealed class ContentMarker : StyleBase2
{
    public ContentMarker(DocumentContext failure) : base(failure)
    {
    }
}
internal sealed class MarkdownImageLoader : ZenbeMex.Loading.IResourceLoadingCallback
{
    private readonly GalnoRas.Editor.Options.IMarkdownImageLoadCallback callback;

    internal MarkdownImageLoader(GalnoRas.Editor.Options.IMarkdownImageLoadCallback callback)
    {
        this.callback = callback;
    }

    public ZenbeMex.Loading.ResourceLoadingAction ResourceLoading(ZenbeMex.Loading.ResourceLoadingArgs args)
    {
        // Only image requests reach the callback; other resources keep default loading.
        if (args.ResourceType != ZenbeMex.Loading.ResourceType.Image)
        {
            return ZenbeMex.Loading.ResourceLoadingAction.Default;
        }

        GalnoRas.Editor.Options.MarkdownImageLoadArgs eventArgs = new GalnoRas.Editor.Options.MarkdownImageLoadArgs();
        eventArgs.ImageFileName = args.OriginalUri;
        System.Uri uri;
        // True only when OriginalUri parses as absolute and its scheme matches one of two table
        // strings, ignoring case. For example, "img/a.png" fails TryCreate with UriKind.Absolute
        // and gives false.
        eventArgs.IsAbsoluteUri = System.Uri.TryCreate(args.OriginalUri, System.UriKind.Absolute, out uri) &&
                                   (uri.Scheme.Equals(StringTable.Lookup(2080161583), System.StringComparison.OrdinalIgnoreCase) || uri.Scheme.Equals(StringTable.Lookup(2080161594), System.StringComparison.OrdinalIgnoreCase));

        // Any answer other than UserProvided falls back to default loading.
        if  (this.callback.ProcessImage(eventArgs) != GalnoRas.Editor.Options.MarkdownImageLoadingAction.UserProvided)
        {
            return ZenbeMex.Loading.ResourceLoadingAction.Default;
        }

        // The data from eventArgs.hzn() is handed to the loader, and UserProvided tells it to use
        // that data.
        args.SetData(eventArgs.hzn());
        return ZenbeMex.Loading.ResourceLoadingAction.UserProvided;
    }
}
/// <summary>
/// Two indices and four 32-bit state words, all zero after construction.
/// </summary>
internal sealed class CipherState
{
    private int indexI;

    private int indexJ;

    private uint stateA;

    private uint stateB;

    private uint stateC;

    private uint stateD;

    public CipherState()
    {
    }
}
