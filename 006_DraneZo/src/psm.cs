/// <summary>
/// Declares enums, structs, plain field-holding classes, a delegate and many interfaces with no
/// method bodies. Together they give names for JSX, HTML tokenizer, YAML, CSS-unit and script-value
/// categories, and contracts for rendering, storage, security, scripting and DOM access. Each class
/// shown declares either only abstract members or only fields, so behavior comes entirely from
/// implementers and subclasses. No static state is declared, and no declaration imposes a call
/// order; any ordering belongs to the implementing code. Several interfaces carry JsName and WebIdl
/// attributes that pair each member with a name in a web platform API.
/// </summary>
internal enum JsxNodeKind
{
    /// <summary>
    /// Members are in alphabetical order, so their implicit values run from 0 for Attribute to 12
    /// for Text; inserting a member shifts the value of every later one.
    /// </summary>
    Attribute,
    ClosingElement,
    ClosingFragment,
    Element,
    EmptyExpression,
    ExpressionContainer,
    Identifier,
    MemberExpression,
    NamespacedName,
    OpeningElement,
    OpeningFragment,
    SpreadAttribute,
    Text
}

internal interface IHasLabel
{
    string GetLabel();
}

internal interface ISharedRegistry : IRoot, IPropertyAccessor
{
    /// <summary>
    /// Resolve takes no argument and returns object, so the only input that selects what comes back
    /// is the type argument, and callers must cast the result.
    /// </summary>
    object Resolve<T>();

    object CreateMap<TKey, TValue>();

    int IndexOf(string p0);

    void RemoveAt(int p0);

    bool Contains(string p0);

    object Snapshot();
}

/// <summary>
/// Index-taking members such as Get, Replace, Remove, GetValue and SetValue address children by
/// position, while GetIndex, SetIndex and Parent let a node carry its own position and owner.
/// </summary>
internal interface ITreeNode
{
    int Length();

    ITreeNode Clone();

    void Append(ITreeNode p0);

    int Count();

    void SetCapacity(int p0);

    void Clear();

    bool IsEmpty();

    int Weight();

    string Text();

    int Rank();

    int Depth();

    ITreeNode Get(int p0);

    void Insert(ITreeNode p0);

    void Replace(int p0, ITreeNode p1);

    object GetValue(int p0);

    void SetValue(int p0, int p1, object p2);

    int Offset();

    void Remove(int p0);

    int GetIndex();

    void SetIndex(int p0);

    ITreeNode Parent();

    string Name();

    /// <summary>
    /// Redeclaring ToString adds no real obligation, because the public ToString every class
    /// inherits from System.Object already satisfies this member.
    /// </summary>
    string ToString();
}

internal interface IChunkSource
{
    System.Collections.Generic.List<ISourceProvider> GetChunks();

    void AddChunk(ISourceProvider p0);
}

internal interface IPageContext : IDictionaryNode, IDictionaryItem, ISceneNode
{
    wsu GetResources2();

    IDescriptor GetLayout();

    IBatchCollection GetBatches();
}

/// <summary>
/// Because the verifier extends IDisposable, whoever obtains one should dispose it when finished,
/// for example with a using statement.
/// </summary>
internal interface ISignatureVerifier : System.IDisposable
{
    bool VerifySignature(byte[] p0, byte[] p1);

    DraneZo.Security.SignatureAlgorithmType GetSignatureAlgorithm();

    int GetKeyLength();
}

internal interface IMemoryReleaser
{
    void FreeMemory();
}

internal interface ILogTrimmer
{
    /// <summary>
    /// The property has only a getter, but the List it returns is mutable, so callers can still add
    /// or remove entries in the log it exposes.
    /// </summary>
    System.Collections.Generic.List<string> Log
    {
        get;
    }

    void Recover();

    void TrimTop();

    void TrimBottom();
}

internal interface IEntryCollection
{
    System.Collections.Generic.List<IContentNode> GetEntries();

    void AddEntry(IContentNode p0);
}

internal interface IByteSource : IStreamSource
{
    byte[] GetBytes();
}

internal interface IOffset
{
    float GetOffsetX();

    float GetOffsetY();
}

internal interface ITimeZoneProvider
{
    System.Collections.Generic.IList<IActionScheduler> GetSchedulers();

    System.TimeZoneInfo GetTimeZone();

    void SetTimeZone(System.TimeZoneInfo p0);

    void ConfigureFrom(BufferSink p0);
}

internal interface IRangeCheck : jre
{
    bool IsInRange(double p0);

    double Clamp(double p0);
}

internal interface IStyleState
{
    IByteHolder GetStyle();

    float GetOpacity();

    void SetOpacity(float p0);

    void Apply(gis p0, float p1, float p2);
}

/// <summary>
/// GetMinimum and GetMaximum return object rather than a numeric type, so callers must cast them;
/// SetAmount and SetCount each come in a one-argument form and a form with an extra bool.
/// </summary>
internal interface IValueStore
{
    long[] GetTicks();

    long[] GetValues();

    int[] GetIndices();

    object GetMinimum();

    object GetMaximum();

    void SetAmount(decimal p0);

    void SetCount(long p0);

    void SetCount(long p0, bool p1);

    void SetAmount(decimal p0, bool p1);

    decimal GetAmount();

    long GetCount();
}

internal interface IElementFactory
{
    gxn CreateElement(BufferSink p0, ushort p1, string p2);

    ISerializer2 GetRenderer();

    gky GetScripts();

    IOutputSink GetEvents();
}

/// <summary>
/// As a struct, an AffineMatrix is copied on assignment, so setting a field on a copy leaves the
/// original unchanged; its default value has all six fields zero.
/// </summary>
internal struct AffineMatrix
{
    public double A;

    public double B;

    public double C;

    public double D;

    public double E;

    public double F;
}

/// <summary>
/// Member names follow the tokenization states of the WHATWG HTML standard; implicit values start
/// at 0 for Data and rise in declaration order, so reordering changes any stored numeric value.
/// </summary>
internal enum HtmlTokenizerState
{
    Data,
    TagOpen,
    TagName,
    SelfClosingStartTag,
    EndTagOpen,
    BeforeAttributeName,
    AttributeName,
    AfterAttributeName,
    BeforeAttributeValue,
    AttributeValueUnquoted,
    AttributeValueSingleQuoted,
    AttributeValueDoubleQuoted,
    AfterAttributeValueQuoted,
    BogusComment,
    MarkupDeclarationOpen,
    CommentStart,
    Comment,
    CommentStartDash,
    CommentEndDash,
    CommentEnd,
    CommentEndBang,
    Doctype,
    BeforeDoctypeName,
    DoctypeName,
    AfterDoctypeName,
    BogusDoctype,
    AfterDoctypePublicKeyword,
    BeforeDoctypePublicIdentifier,
    DoctypePublicIdentifierDoubleQuoted,
    DoctypePublicIdentifierSingleQuoted,
    AfterDoctypePublicIdentifier,
    BetweenDoctypePublicAndSystemIdentifiers,
    AfterDoctypeSystemKeyword,
    BeforeDoctypeSystemIdentifier,
    DoctypeSystemIdentifierDoubleQuoted,
    DoctypeSystemIdentifierSingleQuoted,
    AfterDoctypeSystemIdentifier,
    CdataSection,
    CdataSectionBracket,
    CdataSectionEnd,
    Rcdata,
    RcdataLessthanSign,
    RCDATAEndTagOpen,
    RCDATAEndTagName,
    ScriptData,
    ScriptDataLessthanSign,
    ScriptDataEndTagOpen,
    ScriptDataEndTagName,
    ScriptDataEscapeStart,
    ScriptDataEscapeStartDash,
    ScriptDataEscapedDashDash,
    ScriptDataEscaped,
    ScriptDataEscapedDash,
    ScriptDataEscapedLessthanSign,
    ScriptDataEscapedEndTagOpen,
    ScriptDataEscapedEndTagName,
    ScriptDataDoubleEscapeStart,
    ScriptDataDoubleEscaped,
    ScriptDataDoubleEscapedDash,
    ScriptDataDoubleEscapedDashDash,
    ScriptDataDoubleEscapedLessthanSign,
    ScriptDataDoubleEscapeEnd,
    Rawtext,
    PlainText,
    RawtextLessthanSign,
    RawtextEndTagOpen,
    RawtextEndTagName,
    CharacterReferenceState,
    NumericCharacterReferenceState,
    HexadecimalCharacterReferenceStartState,
    DecimalCharacterReferenceStartState,
    HexadecimalCharacterReferenceState,
    DecimalCharacterReferenceState,
    NumericCharacterReferenceEndState,
    CharacterReferenceEndState
}

internal interface IToggle
{
    bool IsActive();
}

internal interface IResettable
{
    void Reset();
}

internal interface IEnablable2
{
    bool IsEnabled();

    void Enable();
}

/// <summary>
/// Each of the ten Draw methods takes an untyped object as its first argument and an IGlyphMetrics
/// as its last; Release takes the same kind of object alone.
/// </summary>
internal interface IDrawCommands : vsl
{
    void DrawImage(object p0, int p1, int p2, int p3, IGlyphMetrics p4);

    void DrawObject(object p0, IGlyphMetrics p1);

    void DrawText(object p0, string p1, int p2, int p3, IGlyphMetrics p4);

    void DrawTextAt(object p0, string p1, int p2, IGlyphMetrics p3);

    void DrawField(object p0, string p1, int p2, bool p3, bool p4, IGlyphMetrics p5);

    void DrawLink(object p0, string p1, string p2, int p3, bool p4, bool p5, IGlyphMetrics p6);

    void DrawNamed(object p0, string p1, string p2, IGlyphMetrics p3);

    void DrawToggle(object p0, string p1, bool p2, IGlyphMetrics p3);

    void DrawString(object p0, string p1, IGlyphMetrics p2);

    void DrawPair(object p0, string p1, string p2, IGlyphMetrics p3);

    void Release(object p0);
}

/// <summary>
/// Being a parameterless void delegate, a RenderCallback combined with += invokes every attached
/// method in the order they were added.
/// </summary>
internal delegate void RenderCallback();

internal interface ISubscriptionHost
{
    void Bind(IEventSubscriber p0);
}

internal sealed class BinaryPayload
{
    /// <summary>
    /// The field starts as null until assigned, so readers must handle a payload whose Data was
    /// never set.
    /// </summary>
    public byte[] Data;
}

internal interface IStreamReader
{
    sdz Read(System.IO.Stream p0);
}

internal interface IIndexedStore : IRoot, IPropertyAccessor
{
    object Fetch<T>();

    object Project<TKey, TValue>();

    int Slot(int p0);

    bool HasSlot(int p0);

    bool IsReserved(int p0);

    void RemoveAt(int p0);

    object Peek();
}

/// <summary>
/// Through IEnumerable of KeyValuePair, a foreach over a script object yields string keys paired
/// with IDictionaryItem values.
/// </summary>
internal interface IScriptObject : INameTable, IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
    IDocumentNode GetProperties();

    INameTable GetPrototype();

    IScriptObject GetOwner();

    IScriptObject Duplicate();

    IDictionaryItem GetSlot();

    IAttributeTable GetKeys2();

    IAttributeTable GetValues3();

    IBatchCollection GetAttributes();

    INumericValue GetEntries2();
}

/// <summary>
/// The class constraint restricts T0 to reference types, which lets Load return null as a result.
/// </summary>
internal interface IRepository<T0> where T0 : class
{
    T0 Load();

    bool Matches(T0 p0);
}

internal interface IStreamMatcher
{
    bool Matches(int p0, System.IO.Stream p1);
}

internal abstract class ElementWriter
{
    public abstract void WriteTo(System.IO.TextWriter p0);
}

internal interface IPageBuilder
{
    IGlyphMetrics2 AddText(IPageContext3 p0, IStyleData p1);

    IGlyphMetrics2 AddText(float p0, ncr p1, IStyleData p2);

    IGlyphMetrics2 AddText(float p0, ncr p1, IStyleData p2, ehe p3);

    IStreamDecoder GetPage();

    hcb CreateFont(string[] p0, bool p1);
}

/// <summary>
/// Parent links each node to its enclosing node, forming a chain that ends at a node whose Parent
/// is null; all int fields start at zero and Label starts as null.
/// </summary>
internal sealed class SourceNode
{
    public int Line;

    public int Column;

    public int Offset;

    public int Length;

    public int Depth;

    public string Label;

    public SourceNode Parent;
}

/// <summary>
/// Values are single bits so they can be combined; a test such as (kind &amp; Primitive) != 0
/// checks membership in a group.
/// </summary>
[System.Flags]
internal enum JsValueKind
{
    /// <summary>
    /// None is zero, so Enum.HasFlag(None) is true for every value and cannot be used to detect an
    /// empty set.
    /// </summary>
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    ObjectEnvironmentRecord = 512,
    RequiresCloning = 1024,
    Module = 2048,
    /// <summary>
    /// Primitive is 4 | 8 | 16 | 32 | 64 | 128, which is 252, and excludes Undefined and Null; for
    /// example Number | Integer is 48, and 48 &amp; 252 is 48, so it counts as primitive.
    /// </summary>
    Primitive = Boolean | String | Number | Integer | Symbol | BigInt,
    /// <summary>
    /// InternalFlags is 1024 | 512, which is 1536, grouping RequiresCloning and
    /// ObjectEnvironmentRecord.
    /// </summary>
    InternalFlags = RequiresCloning | ObjectEnvironmentRecord
}

internal interface IFragmentChain : IDocumentFactory
{
    IFragmentChain Append(IDescriptor p0);

    IFragmentChain Clone();

    IFragmentChain Prepend(IDescriptor p0);

    IFragmentChain Merge(IDescriptor p0, IAttributeTable p1);
}

internal interface IStateProvider
{
    olf GetState();
}

/// <summary>
/// Names mirror the module record status values of the ECMAScript specification, and the
/// declaration order matches that lifecycle, so the implicit values run from 0 for Unlinked to 5
/// for Evaluated.
/// </summary>
internal enum ModuleStatus
{
    Unlinked,
    Linking,
    Linked,
    Evaluating,
    EvaluatingAsync,
    Evaluated
}

/// <summary>
/// Each Encrypt overload, for byte arrays, strings and streams, has a Decrypt overload with the
/// same parameter types, and each takes an IDictionaryItem as its second argument.
/// </summary>
internal interface ISecurityHandler
{
    string GetPassword();

    void SetPassword(string p0);

    bool CheckUserPassword(string p0);

    bool CheckOwnerPassword(string p0);

    IPermissionHolder GetPermissions();

    DraneZo.CryptoAlgorithm GetAlgorithm();

    bool IsEncrypted();

    void SetEncrypted(bool p0);

    byte[] Encrypt(byte[] p0, IDictionaryItem p1);

    string Encrypt(string p0, IDictionaryItem p1);

    System.IO.Stream Encrypt(System.IO.Stream p0, IDictionaryItem p1);

    byte[] Decrypt(byte[] p0, IDictionaryItem p1);

    string Decrypt(string p0, IDictionaryItem p1);

    System.IO.Stream Decrypt(System.IO.Stream p0, IDictionaryItem p1);
}

internal interface IItemCollection
{
    System.Collections.Generic.List<ITreeNode3> GetItems();

    void AddItem(ITreeNode3 p0);

    void RemoveItem(ITreeNode3 p0);

    void Bind(gfj p0);
}

internal interface IEventHandler
{
    void Handle(xsa p0);
}

internal interface IErrorFactory
{
    sfu CreateError(string p0);

    sfu CreateError(System.Exception p0, bool p1);

    IEventListener CreateResult(BufferSink p0, xse p1, string p2);

    IEventListener CreateResult(BufferSink p0, xse p1, object p2);
}

internal interface IVisitor
{
    void Visit(atd p0);
}

internal interface IProvider
{
    IStringSerializer GetSource();
}

internal enum YamlNodeKind
{
    Alias,
    Mapping,
    Scalar,
    Sequence
}

internal interface IAstVisitor
{
    object Visit(bbk p0);

    object Visit(hty p0);

    object Visit(aoc p0);

    object Visit(hts p0);

    object Visit(uxq p0);

    object Visit(wtt p0);

    object Visit(yhp p0);

    object Visit(jdv p0);

    object Visit(eda p0);

    object Visit(cqw p0);

    object Visit(tsg p0);

    object Visit(ueo p0);

    object Visit(fbt p0);
}

internal interface IChildNodeProvider : IContentNode2
{
    IAttributeTable GetValueSlots();

    System.Collections.Generic.List<IContentNode2> GetSiblings();
}

internal interface IRuleMapper
{
    IIndexedSetter MapRule(bau p0);
}

/// <summary>
/// Each member carries a Description holding the CSS unit suffix, keeping CSS casing such as Hz and
/// kHz; implicit values run from 0 for Number to 19 for Dppx.
/// </summary>
[ads]
internal enum CssUnit
{
    [System.ComponentModel.Description("")]
    Number,
    [System.ComponentModel.Description("%")]
    Percent,
    [System.ComponentModel.Description("em")]
    Ems,
    [System.ComponentModel.Description("ex")]
    Exs,
    [System.ComponentModel.Description("px")]
    Px,
    [System.ComponentModel.Description("cm")]
    Cm,
    [System.ComponentModel.Description("mm")]
    Mm,
    [System.ComponentModel.Description("in")]
    In,
    [System.ComponentModel.Description("pt")]
    Pt,
    [System.ComponentModel.Description("pc")]
    Pc,
    [System.ComponentModel.Description("deg")]
    Deg,
    [System.ComponentModel.Description("rad")]
    Rad,
    [System.ComponentModel.Description("grad")]
    Grad,
    [System.ComponentModel.Description("ms")]
    Ms,
    [System.ComponentModel.Description("s")]
    S,
    [System.ComponentModel.Description("Hz")]
    Hz,
    [System.ComponentModel.Description("kHz")]
    Khz,
    [System.ComponentModel.Description("dpi")]
    Dpi,
    [System.ComponentModel.Description("dpcm")]
    Dpcm,
    [System.ComponentModel.Description("dppx")]
    Dppx
}

internal interface IServiceLocator
{
    fdg GetRenderer();

    zn GetLayout();

    jtz GetFontProvider();

    nxr GetSettings();

    kda GetLogger();

    ILogger GetClock();

    twx GetResources();

    void Install(wuw p0);
}

internal interface IReleasable
{
    void Release(object p0);
}

/// <summary>
/// Implicit values are 0 for NoVenture, 1 for Evaluation and 2 for Licensed, so a
/// default-initialized field holds NoVenture.
/// </summary>
internal enum LicenseState
{
    NoVenture,
    Evaluation,
    Licensed
}

internal interface IHandlerBinder
{
    void Bind(hrs p0);
}

internal interface ICounter
{
    int GetCount();

    void SetCount(int p0);
}

internal abstract class LifecycleBase
{
    public abstract void OnEnter();

    public abstract void OnExit();
}

/// <summary>
/// Overload resolution picks a Store method from the static type of the second argument: Store(k,
/// 5) binds the int form, 5u the uint form, 'a' the char form and 5L the long form.
/// </summary>
internal interface IUIntMap : IIndexSet
{
    int IndexOf(uint p0);

    uint ValueAt(int p0);

    System.Collections.Generic.List<uint> GetRange(int p0);

    void Store(uint p0, int p1);

    void Store(uint p0, uint p1);

    void Store(uint p0, char p1);

    void Store(uint p0, long p1);
}

internal interface IContentNode
{
    guj GetContent();
}

internal interface IGraphicsContext
{
    void SetScale(double p0);

    void SetClip(IBoundsAccessor p0);

    lmo GetTransform();

    void Restore();

    rka GetPaint();
}

internal interface IBoundedItem
{
    bool HasBounds();

    System.Drawing.RectangleF GetBounds();
}

internal interface IErrorHandler
{
    object HandleError(int p0, System.Exception p1);
}

internal abstract class AbstractResolver : SettingsBase
{
    public abstract override int GetIndex(string p0);

    public abstract override void Visit(IStateMachine p0);
}

internal sealed class ColorTriplet
{
    internal int R;

    internal int G;

    internal int B;
}

internal interface IPositionable
{
    int GetX();

    int GetY();
}

internal interface IScopedNode : IFormulaEngine, IDictionaryNode, IDictionaryItem, ISceneNode
{
    string GetNamespace();

    System.Collections.Generic.List<IDictionaryItem> GetChildren();

    IDictionaryItem GetParent2();

    ng GetScope();

    void SetScope(ng p0);

    int GetStart();

    int GetEnd();
}

internal interface IResourceLoader
{
    lns GetReader();

    void Register(IPageCanvas p0);

    string GetSource();

    zoy Load(IRangeProvider p0);

    void Unload(IRangeProvider p0);

    int GetCount();

    eqp GetItem(int p0);
}

/// <summary>
/// The int indexer and InsertEntry and RemoveAt address entries by position on top of the key-based
/// dictionary members, so an implementation keeps an order alongside key lookup.
/// </summary>
internal interface IIndexedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
    System.Collections.Generic.KeyValuePair<T0, T1> this[int index]
    {
        get;
        set;
    }

    void InsertEntry(int p0, T0 p1, T1 p2);

    void RemoveAt(int p0);
}

internal interface ITextBuffer : IRoot, IPropertyAccessor
{
    object ReadAs<T>();

    string Lookup(string p0);

    void Reset();

    void Move(int p0, int p1);

    string GetText();

    string ReadAll();

    void RemoveAt(int p0);

    /// <summary>
    /// The indexer reads and writes entries by integer position and returns object, so callers cast
    /// values they read.
    /// </summary>
    object this[int index]
    {
        get;
        set;
    }
}

/// <summary>
/// All fields are int and start at zero, so an unset Zoom reads as zero rather than any other
/// default.
/// </summary>
internal sealed class BoxMetrics
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int PaddingLeft;

    public int PaddingTop;

    public int PaddingRight;

    public int PaddingBottom;

    public int BorderWidth;

    public int Zoom;
}

internal interface IDimensional
{
    int GetWidth();

    int GetHeight();

    int GetDepth();
}

internal interface IPageState
{
    bool IsDirty();

    void SetDirty(IFormulaEngine p0, bool p1);

    void Commit();

    System.Collections.Generic.Dictionary<int, usv> GetPages();

    bool IsLocked();

    void SetLocked(bool p0);
}

internal interface IQueryBuilder : IPageRenderer3
{
    System.Collections.Generic.List<NodeRef> Select(System.Collections.Generic.List<NodeKind2> p0);

    TValue Resolve<TValue>(string p0) where TValue : ibr;
}

internal interface IOptionalStore : IRoot, IPropertyAccessor
{
    object Get<T>();

    bool HasValue();
}

internal interface IFlagProvider
{
    uint[] GetFlags();
}

/// <summary>
/// Both bounds are uint, so neither can be negative; End - Start in an unchecked context wraps when
/// End is below Start, for example 2 - 5 gives 4294967293.
/// </summary>
internal sealed class TextSpan : vqb
{
    internal mwk Owner;

    internal uint Start;

    internal uint End;
}

internal interface IStageRunner
{
    void Prepare();

    void Execute();

    void Flush();

    void Cancel();

    void Complete();
}

/// <summary>
/// The four coordinates are redeclared with setters, matching DOMRect in the Geometry Interfaces
/// standard, where they are writable, unlike DOMRectReadOnly.
/// </summary>
[WebIdl]
[JsName("DOMRect")]
internal interface IDomRect : DOMRectReadOnly
{
    [JsName("x")]
    double X
    {
        get;
        set;
    }

    [JsName("y")]
    double Y
    {
        get;
        set;
    }

    [JsName("width")]
    double Width
    {
        get;
        set;
    }

    [JsName("height")]
    double Height
    {
        get;
        set;
    }
}

/// <summary>
/// Implicit values follow declaration order from 0 for X, so inserting a member changes the number
/// of every later property.
/// </summary>
internal enum TextStyleProperty
{
    X,
    Y,
    LeftMargin,
    FirstLineLeftMargin,
    RightMargin,
    TopMargin,
    BottomMargin,
    Width,
    Height,
    FontFace,
    FontSize,
    FontStyle,
    HorizontalAlignment,
    VerticalAlignment,
    LineInterval,
    TabPosition,
    ListNumberPosition,
    ListTextPosition,
    ListLevel,
    ListStartAt,
    ListStyleName,
    ListNumberFormat,
    Color,
    CellSpacing,
    Font,
    ZId,
    TabsPositions,
    FirstLineHeight,
    Superscript,
    WordSpacing,
    LetterSpacing,
    ElementID,
    Invisible,
    YScale,
    LayerId,
    LayerAngle,
    OverflowHeight,
    ShiftY,
    CorrectionY,
    BaseLine,
    Highlight,
    Right,
    LineHeightCorrection
}

/// <summary>
/// The X bounds are int while the Y bounds are long, so vertical positions can go beyond the int
/// range that horizontal positions are limited to.
/// </summary>
internal class ClipBounds
{
    public int X1;

    public long Y1;

    public int X2;

    public long Y2;
}

/// <summary>
/// As a struct, PaddingBox is copied on assignment, so changing a copy's sides does not affect the
/// original, and its default has all four sides zero.
/// </summary>
internal struct PaddingBox
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}

/// <summary>
/// The implicit values 0, 1 and 2 match the numeric constants of the same names in the SVG DOM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("SVGUnitTypes")]
[InterfaceVersion(VersionKind.Level3)]
internal enum SvgUnitType
{
    [JsName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN,
    [JsName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE,
    [JsName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX
}

/// <summary>
/// Both payload fields are untyped objects that start as null, and Tag starts at zero until set.
/// </summary>
internal sealed class TaggedPair
{
    public object First;

    public object Second;

    public int Tag;
}

internal interface IChildCollection
{
    IContentNode2 GetFirstChild();

    System.Collections.Generic.List<IContentNode2> GetChildren();

    bool HasChildren();
}

internal abstract class NamedElementBase : zrd
{
    internal abstract string GetTagName();
}

/// <summary>
/// In the CSSOM standard, insertRule takes a rule text and an index and returns the index of the
/// inserted rule, and deleteRule removes the rule at an index; here indices are long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("CSSMediaRule")]
[InterfaceVersion(VersionKind.Level3)]
internal interface ICssMediaRule : ICssRule
{
    [JsName("media")]
    IStringList2 Media
    {
        get;
    }

    [JsName("cssRules")]
    CSSRuleList CssRules
    {
        get;
    }

    [JsName("insertRule")]
    long InsertRule(string p0, long p1);

    [JsName("deleteRule")]
    void DeleteRule(long p0);
}

/// <summary>
/// GetSubstitutions maps each Font to the Font that replaces it.
/// </summary>
internal interface IFontMap
{
    void Merge(IFormulaEngine p0, IFormulaEngine p1, ISceneNode p2);

    void Merge(xtx p0, xtx p1);

    System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetSubstitutions();
}

internal interface IDataInputHolder
{
    /// <summary>
    /// The property has no setter, yet the returned List is mutable, so inputs can also be added to
    /// it directly as well as through AddInput.
    /// </summary>
    System.Collections.Generic.List<DraneZo.Plugins.IDataSource> Inputs
    {
        get;
    }

    void AddInput(DraneZo.Plugins.IDataSource p0);
}

internal abstract class FilterBase
{
    public abstract bool Accepts(RequestInfo p0);
}

internal interface IResolver
{
    IQueryMatcher ResolveType(string p0);
}

internal interface IConverter<T0, T1> : IKeyValueSource, IRoot, IPropertyAccessor
{
    bko<T1> Convert(T0 p0);
}

internal interface IEventSubscriber
{
    void Subscribe(string p0, System.Action<zsz.zta> p1);
}

[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Level1)]
internal abstract class ElementBinding : nzv
{
    public abstract override void Bind(gkb p0);
}

internal struct PackedFlags
{
    public short Weight;

    public sbyte Shift;

    public bool IsSet;
}

/// <summary>
/// Evaluate takes either a string or a tqt, and Escape and Unescape each map a string to a string,
/// so a subclass supplies every script operation.
/// </summary>
internal abstract class ScriptHostBase : IScriptHost
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract ScriptInvoker GetEngine();

    public abstract void SetVariable(string p0, object p1);

    public abstract void Register(CssObject p0);

    public abstract void LoadModules(System.Collections.Generic.Dictionary<string, zsz> p0);

    public abstract tqt GetVariable(string p0, BufferSink p1);

    public abstract tqt CreateObject(string p0, idf p1, BufferSink p2);

    public abstract object Evaluate(tqt p0, BufferSink p1);

    public abstract object Evaluate(string p0, BufferSink p1);

    public abstract BaseNameTree GetGlobal();

    public abstract void CallFunction(object p0, object p1, params object[] p2);

    public abstract string Escape(string p0);

    public abstract string Unescape(string p0);

    public abstract IValueSink<T> Resolve<T>();

    public abstract BaseNameTree GetNamespace(string p0);
}

[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("CSSCounterStyleRule")]
[InterfaceVersion(VersionKind.Level3)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name
    {
        get;
    }

    string CounterType
    {
        get;
    }

    string GetCounterSystem();

    string Prefix
    {
        get;
    }

    string Suffix
    {
        get;
    }

    string Fallback
    {
        get;
    }
}

/// <summary>
/// Mirrors the HTML standard's registerProtocolHandler and unregisterProtocolHandler, each taking a
/// scheme and a URL string.
/// </summary>
[WebIdl]
[xch]
internal interface IProtocolRegistry
{
    [JsName("registerProtocolHandler")]
    void RegisterProtocolHandler(string p0, string p1);

    [JsName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string p0, string p1);
}

/// <summary>
/// Mirrors the DOM properties previousElementSibling and nextElementSibling, which skip non-element
/// nodes and give null when no such sibling exists.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion(VersionKind.Level3)]
internal interface IElementSiblings
{
    [JsName("previousElementSibling")]
    NodeRef PreviousElementSibling
    {
        get;
    }

    [JsName("nextElementSibling")]
    NodeRef NextElementSibling
    {
        get;
    }
}
