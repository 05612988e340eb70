/// <summary>
/// Declares the contracts, enums and field-only holders that other code is written against. Almost
/// every type is an interface with no bodies, so all behaviour lives in implementers. The only
/// classes are plain data holders (RecordHeader, TaggedPair, BlockInfo), abstract bases
/// (StepperBase, StreamFilterBase, BlockReaderBase, ValueProducer) and the static CodingTables. No
/// type here calls another, so the only order rules are those a signature implies. Several groups
/// share a shape: the maps that enumerate string-to-IDocumentNode pairs, and the script-facing DOM
/// and CSS interfaces that are ComVisible and carry SvgElementAttribute names.
/// </summary>
internal interface IPdfGraphicsState
{
    /// <summary>
    /// Returns the state as a ColorValue. Accept takes a ContentFilter, and its bool result lets
    /// the caller branch on whether the filter was taken.
    /// </summary>
    ColorValue GetState();
    bool Accept(ContentFilter p0);
    /// <summary>
    /// Both setters pair the numeric value with a bool flag; the interface does not define what the
    /// flag means, so callers must follow the implementer.
    /// </summary>
    void SetMiterLimit(float p0, bool p1);
    void SetLineWidth(float p0, bool p1);
    /// <summary>
    /// The path-painting members take no arguments, so they act on whatever path and paint state
    /// the earlier setters left on this object; the order of calls decides the outcome.
    /// </summary>
    void Stroke();
    void CloseAndStroke();
    void FillAndStroke();
    void CloseFillAndStroke();
    void ClosePath();
    void Fill();
    void FillEvenOdd();
    void FillAndStrokeEvenOdd();
    void NewPath();
    /// <summary>
    /// Clip and EndClip come as a pair, and IsClipped reports the current clip status.
    /// </summary>
    void Clip();
    void EndClip();
    /// <summary>
    /// Line cap and line join are plain ints rather than enums, so any int is accepted at compile
    /// time and range checking, if any, is left to implementers.
    /// </summary>
    void SetLineCap(int p0);
    void SetLineJoin(int p0);
    void SetAntiAlias(bool p0);
    FontState GetFontState();
    /// <summary>
    /// Colour space and encoding getters and setters each take a bool selector, unlike the stroke
    /// and fill colour accessors, which have none.
    /// </summary>
    ColorSpace2 GetColorSpace(bool p0);
    void SetColorSpace(ColorSpace2 p0, bool p1);
    System.Text.Encoding GetEncoding(bool p0);
    void SetEncoding(System.Text.Encoding p0, bool p1);
    ColorSpace2 GetStrokeColor();
    void SetStrokeColor(ColorSpace2 p0);
    ColorSpace2 GetFillColor();
    void SetFillColor(ColorSpace2 p0);
    bool IsClipped();
    /// <summary>
    /// GetCurrentMatrix and SetCurrentMatrix exchange a Matrix3, while GetMatrixStack below exposes
    /// a Stack&lt;Matrix3&gt; that callers can push to and pop from directly.
    /// </summary>
    Matrix3 GetCurrentMatrix();
    void SetCurrentMatrix(Matrix3 p0);
    void SetRenderMode(int p0);
    /// <summary>
    /// SetCharacterSpacing and SetCharSpacing both take a single int; they are separate members and
    /// a caller has to pick one.
    /// </summary>
    void SetCharacterSpacing(int p0);
    void BeginMarkedContent();
    void EndMarkedContent();
    /// <summary>
    /// Returns a mutable IDictionary keyed by int, so callers can add or replace Matrix3 entries
    /// through it.
    /// </summary>
    System.Collections.Generic.IDictionary<int, Matrix3> GetObjectMap();
    System.Collections.Generic.Stack<Matrix3> GetMatrixStack();
    void SetWordSpacing(int p0);
    int GetHorizontalScaling();
    void SetLeading(int p0);
    bool HasPendingText();
    void SetUnderline(bool p0);
    IGraphicsState2 GetImageState();
    void SetImageState(IGraphicsState2 p0);
    void DrawShape(Shape2 p0);
    int GetRise();
    void SetRise(int p0);
    Pattern3 GetPattern();
    void SetPattern(Pattern3 p0);
    IGraphicsState GetShading();
    void SetShading(IGraphicsState p0);
    IRasterSettings GetXObject();
    void DrawXObject(IRasterSettings p0);
    void SetTextMode(int p0);
    /// <summary>
    /// Takes a byte array, an int and a bool; the meaning of the int and the flag is left to
    /// implementers.
    /// </summary>
    void WriteBytes(byte[] p0, int p1, bool p2);
    void SetVisible(bool p0);
    Annotation2 GetAnnotation();
    void SetHorizontalScaling(int p0);
    void SetSmooth(bool p0);
    /// <summary>
    /// Takes a whole GraphicsOperation object instead of one of the per-setting calls above.
    /// </summary>
    void ApplyOperation(GraphicsOperation p0);
    BlendSetting GetBlendSetting();
    void SetBlendSetting(BlendSetting p0);
    ImageResourceState GetImageResourceState();
    ClipPath GetClipPath();
    /// <summary>
    /// GetRawData and SetRawData exchange a plain byte array.
    /// </summary>
    byte[] GetRawData();
    void SetRawData(byte[] p0);
    void SetCharSpacing(int p0);
    void SetKnockout(bool p0);
    bool IsKnockout();
    TextMatrix GetTextMatrix();
    void SetFillOverprint(bool p0);
    void SetStrokeOverprint(bool p0);
    void SetOverprintMode(int p0);
    /// <summary>
    /// Takes no arguments; its effect depends on the state built up by the other calls.
    /// </summary>
    void Flush();
}

/// <summary>
/// Inherits three node interfaces and adds navigation (parent, root, first and last child, owner)
/// plus attribute, listener and resource accessors.
/// </summary>
internal interface IResourceNode : IElementNode2, IDocumentNode, IDataSource
{
    IPdfDictionary2 GetDocumentNode();
    ITextNode GetResource();
    void SetResource(ITextNode p0);
    ITableLayout GetFont();
    PaintStyle GetPaintStyle();
    void SetPaintStyle(PaintStyle p0);
    IPdfDictionary2 GetParentNode();
    IElementList GetNameTable();
    IDocumentNode GetOwner3();
    void SetOwner(IDocumentNode p0);
    IPdfDictionary2 GetRootNode();
    IElementGroup GetEventTarget();
    IDocumentDictionary GetStyleSheet();
    IPdfDictionary2 GetFirstChild();
    IElementNode2 GetParentHost();
    IFieldCollection GetListener();
    void SetListener(IFieldCollection p0);
    AttributeSet GetAttributeSet();
    void SetAttributeSet(AttributeSet p0);
    ValueRange GetValueRange();
    IPdfDictionary2 GetLastChild();
    /// <summary>
    /// SetAttributes and SetAttributeData each pair their value with a bool flag, which the
    /// interface leaves undefined.
    /// </summary>
    void SetAttributes(AttributeSet p0, bool p1);
    void SetAttributeData(byte[] p0, bool p1);
    object GetUserData();
    void Refresh();
    /// <summary>
    /// Takes a string key with an IDocumentNode value; the interface does not say what happens when
    /// a key is added twice.
    /// </summary>
    void AddEntry(string p0, IDocumentNode p1);
    IElementGroup FindEventTarget(bool p0);
}

internal interface INamedValue
{
    string GetName();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level1)]
internal interface IDescriptor
{
    string GetTitle();
    string GetDescription();
}

/// <summary>
/// An int-valued tree node with parent links, index-based children, a start and end range, depth
/// and capacity.
/// </summary>
internal interface ITreeNode
{
    int GetValue();
    ITreeNode GetParent();
    void SetParent(ITreeNode p0);
    int GetIndex();
    void SetIndex(int p0);
    void Clear();
    bool IsEmpty();
    int GetCount();
    string GetLabel();
    int GetDepth();
    int GetCapacity();
    ITreeNode GetChild(int p0);
    void AddChild(ITreeNode p0);
    /// <summary>
    /// InsertChild takes an index and a node, and RemoveChild returns the node it took out, so a
    /// caller can move a child by removing and reinserting it.
    /// </summary>
    void InsertChild(int p0, ITreeNode p1);
    ITreeNode RemoveChild(int p0);
    /// <summary>
    /// Takes two ints and an object; going by the member names beside it, the ints may be the start
    /// and end that GetStart and GetEnd expose, but the interface does not tie them together.
    /// </summary>
    void SetRange(int p0, int p1, object p2);
    int GetStart();
    void SetStart(int p0);
    int GetEnd();
    void SetEnd(int p0);
    ITreeNode GetRoot();
    string GetText();
    /// <summary>
    /// Redeclaring ToString in an interface adds no new requirement, because every object already
    /// inherits ToString.
    /// </summary>
    string ToString();
}

internal interface IPageElement : IPdfPage, IElementNode2, IDocumentNode, IDataSource
{
    IBoundsProvider GetBoundsProvider();
    AnnotationList GetAnnotations();
    IElementList GetResources();
    IElementList GetNames();
    IElementList GetStructure();
    OutlineRoot GetOutline();
    void SetOutline(OutlineRoot p0);
    IElementNode GetMetadata3();
    void SetMetadata(IElementNode p0);
    LinkList GetLinks();
}

/// <summary>
/// Each With method returns IStyleBuilder, so calls can be chained, for example
/// builder.WithFont(a).WithRectangle(b, 1, 2, 3, 4).
/// </summary>
internal interface IStyleBuilder : IGraphicsContext4
{
    IStyleBuilder WithFont(string p0);
    /// <summary>
    /// WithRectangle takes a string and four ints, and WithRectangleF takes the same shape with
    /// floats.
    /// </summary>
    IStyleBuilder WithRectangle(string p0, int p1, int p2, int p3, int p4);
    IStyleBuilder WithRectangleF(string p0, float p1, float p2, float p3, float p4);
}

internal interface IVisitable
{
    void Accept(Visitor p0);
}

/// <summary>
/// Members take default values in order: Subscript is 0, Superscript 1 and Regular 2, so
/// default(TextScript) is Subscript.
/// </summary>
internal enum TextScript
{
    Subscript,
    Superscript,
    Regular,
}

internal interface ITypeProvider
{
    System.Type GetValueType();
}

/// <summary>
/// Values run from Plus = 0 to NullishCoalescing = 24. For example, Modulo is 4 and LogicalAnd is
/// 21. Inserting a member in the middle shifts every value after it, which breaks any stored or
/// serialized numbers.
/// </summary>
internal enum BinaryOperator
{
    Plus,
    Minus,
    Times,
    Divide,
    Modulo,
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    Less,
    LessOrEqual,
    StrictlyEqual,
    StrictlyNotEqual,
    BitwiseAnd,
    BitwiseOr,
    BitwiseXor,
    LeftShift,
    RightShift,
    UnsignedRightShift,
    InstanceOf,
    In,
    LogicalAnd,
    LogicalOr,
    Exponentiation,
    NullishCoalescing,
}

internal interface IProvider
{
    Source GetSource();
}

/// <summary>
/// Enumerates string-to-IDocumentNode pairs, so it can be read with foreach, and adds head, tail
/// and sibling navigation.
/// </summary>
internal interface IPropertyMap : IPdfDictionary2, IDocumentNode, IDataSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    IPdfDictionary2 GetHead();
    IPdfDictionary2 GetTail();
    IPdfDictionary2 GetPrevious();
    IPdfDictionary2 GetNext();
    IPdfDictionary2 GetLeft();
    IPdfDictionary2 GetRight();
    IElementList GetKeys();
    Dictionary2<string, PropertyValue> GetProperties();
    /// <summary>
    /// GetValue is overloaded for IPdfPage, IPdfPageRenderer and Locator, but TryGetValue exists
    /// only for the first two, so a Locator lookup has no non-throwing form here.
    /// </summary>
    ITextNode GetValue(IPdfPage p0);
    ITextNode GetValue(IPdfPageRenderer p0);
    ITextNode GetValue(Locator p0);
    bool TryGetValue(IPdfPage p0, out ITextNode p1);
    bool TryGetValue(IPdfPageRenderer p0, out ITextNode p1);
}

internal interface IMemoryReleaser
{
    void FreeMemory();
}

internal interface IPageDrawer
{
    void DrawPage(DraneZo.Page p0, Graphics2 p1);
}

/// <summary>
/// Extends IEnumerable&lt;T0&gt;, so a sequence can be used with foreach as well as through Add and
/// GetNext.
/// </summary>
internal interface IItemSequence<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
    void Add(T0 p0);
    T0 GetNext();
}

/// <summary>
/// Sixteen members, from Normal = 0 to Luminosity = 15; default(BlendMode) is Normal.
/// </summary>
internal enum BlendMode
{
    Normal,
    Multiply,
    Screen,
    Overlay,
    Darken,
    Lighten,
    ColorDodge,
    ColorBurn,
    HardLight,
    SoftLight,
    Difference,
    Exclusion,
    Hue,
    Saturation,
    Color,
    Luminosity,
}

internal interface INameList
{
    string[] GetNames();
    string GetPrimaryName();
}

internal interface IHasContent
{
    Content GetContent();
}

/// <summary>
/// Numbering starts at DOT = 1, so default(MarkerStyle) is 0, which matches no named member. Code
/// that switches on this enum should handle that value.
/// </summary>
internal enum MarkerStyle
{
    DOT = 1,
    PLUS = 2,
    ASTERISK = 3,
    CIRCLE = 4,
    CROSS = 5,
}

internal interface IActionBinder
{
    void Attach(BindingTarget p0);
    void AttachScoped(BindingTarget p0, IDocumentContext3 p1);
    void AttachHost(BindingTarget p0, IElementNode2 p1);
    void AttachListener(BindingTarget p0, IFieldCollection p1);
    /// <summary>
    /// Resolve takes a page and a context and returns the IFieldCollection, the same type that
    /// AttachListener receives.
    /// </summary>
    IFieldCollection Resolve(IPdfPage p0, IDocumentContext3 p1);
    int GetBindingCount();
}

internal interface IStreamSource
{
    IDocumentPart2 GetDocument();
    void Load(string p0);
    /// <summary>
    /// Load has overloads for a string and a Stream; GetDocument returns the IDocumentPart2.
    /// </summary>
    void Load(System.IO.Stream p0);
}

[ScriptableAttribute]
[SvgElementAttribute("CSSCharsetRule")]
[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssCharsetRule : ICssRule
{
    /// <summary>
    /// Encoding here is a string property, not a System.Text.Encoding, despite the shared name.
    /// </summary>
    [SvgElementAttribute("encoding")]
    string Encoding { get; set; }
}

internal interface IElementCollection : ElementSet, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable, IXmlContext, IXmpProperty, Countable
{
    /// <summary>
    /// IndexerName makes the compiled indexer property appear as "Property" instead of the default
    /// "Item" to reflection and other .NET languages; C# callers still write collection["key"].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Property")]
    IXmpProperty this[string p0] { get; }
}

internal interface IStyleResolver
{
    /// <summary>
    /// Four resolver methods, each mapping its own input type to a different result interface; the
    /// two FontNameParser overloads return different types.
    /// </summary>
    IMatrixTransform ResolveStyle(StyleInput p0);
    IResourceHolder ResolveFormat(FontNameParser p0);
    IEncodingInfo ResolveLayout(FontNameParser p0);
    ICounterSource ResolveBox(BoxInput p0, BoxOptions p1);
}

internal interface IDocumentContext
{
    /// <summary>
    /// IndexerName renames the compiled indexer to "Entry". The indexer has both get and set and
    /// stores values as object, so readers must cast.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    object this[string p0] { get; set; }
    SessionState GetSession();
    void SetSession(SessionState p0);
    Request GetRequest();
    Response GetResponse();
    AccessChecker GetCache();
    void SetCache(AccessChecker p0);
    Logger2 GetLogger();
}

internal interface IBinarySerializable
{
    /// <summary>
    /// BinaryReader and BinaryWriter write no field markers, so ReadFrom has to read values in the
    /// same order and types that WriteTo wrote them.
    /// </summary>
    void ReadFrom(System.IO.BinaryReader p0);
    void WriteTo(System.IO.BinaryWriter p0);
}

internal interface IFactory
{
    Product Create(FactoryArgs p0);
}

internal interface IStringTransformer
{
    string Transform(string p0);
}

/// <summary>
/// The fields are readonly, which stops them being reassigned after the static constructor runs but
/// does not stop writes into the arrays' elements. Any code holding a reference can change table
/// contents for every user.
/// </summary>
internal static class CodingTables
{
    public static readonly byte[] ByteTable01;
    public static readonly byte[] ByteTable02;
    public static readonly byte[] ByteTable03;
    public static readonly short[] ShortTable01;
    public static readonly short[] ShortTable02;
    public static readonly byte[][][][] ByteTable4D01;
    public static readonly sbyte[][] SByteTable01;
    public static readonly byte[][] ByteTable2D01;
    public static readonly byte[][][][] ByteTable4D02;
    public static readonly byte[] ByteTable04;
    public static readonly byte[] ByteTable05;
    public static readonly byte[] ByteTable06;
    public static readonly byte[] ByteTable07;
    public static readonly byte[] ByteTable08;
    public static readonly byte[] ByteTable09;
    public static readonly byte[][] ByteTable2D02;
    public static readonly sbyte[][] SByteTable02;
    public static readonly sbyte[][] SByteTable03;
    public static readonly byte[][][] ByteTable3D01;
    public static readonly sbyte[][] SByteTable04;
    public static readonly byte[] ByteTable10;
    public static readonly sbyte[][] SByteTable05;
    public static readonly sbyte[][] SByteTable06;
    public static readonly int[][] IntTable2D01;
    public static readonly byte[][] ByteTable2D03;
    public static readonly byte[] ByteTable11;
    public static readonly byte[] ByteTable12;
    public static readonly byte[][] ByteTable2D04;
    public static readonly byte[][] ByteTable2D05;
    public static readonly byte[] ByteTable13;
    public static readonly int[] IntTable01;
    public static readonly byte[] ByteTable14;
    public static readonly byte[] ByteTable15;
    public static readonly byte[] ByteTable16;
    public static readonly byte[] ByteTable17;
    public static readonly byte[] ByteTable18;
    public static readonly byte[] ByteTable19;
    public static readonly byte[][] ByteTable2D06;
    public static readonly byte[][] ByteTable2D07;
    public static readonly byte[][] ByteTable2D08;
    public static readonly int[] IntTable02;
    public static readonly int[] IntTable03;
    public static readonly int[] IntTable04;
    public static readonly byte[] ByteTable20;
    public static readonly byte[] ByteTable21;
    public static readonly short[] ShortTable03;
    public static readonly byte[][] ByteTable2D09;
    public static readonly byte[] ByteTable22;
    public static readonly byte[] ByteTable23;
    public static readonly short[] ShortTable04;
    public static readonly short[] ShortTable05;
    public static readonly short[] ShortTable06;
    public static readonly short[][][] ShortTable3D01;
    public static readonly short[] ShortTable07;
    public static readonly byte[] ByteTable24;
    public static readonly byte[] ByteTable25;
    public static readonly byte[] ByteTable26;
    public static readonly byte[] ByteTable27;
    public static readonly byte[] ByteTable28;
    public static readonly byte[] ByteTable29;
    public static readonly short[][] ShortTable2D01;
    public static readonly byte[][] ByteTable2D10;
    public static readonly byte[] ByteTable30;
    public static readonly byte[][][] ByteTable3D02;
    public static readonly int[] IntTable05;
    public static readonly int[] IntTable06;
}

internal interface IStyledNode : ILinkedListNode
{
    string GetLabel();
    void SetLabel(string p0);
    Styler GetStyler();
    void SetStyler(Styler p0);
}

/// <summary>
/// Extends IDisposable, so a Buffer should be used in a using block.
/// </summary>
internal interface Buffer : System.IDisposable, CharSource
{
    char ReadChar();
    int Read(char[] p0, int p1, int p2);
    int ReadBytes(byte[] p0, int p1, int p2);
    byte ReadByte();
    /// <summary>
    /// ReadToken has overloads taking paired strings, paired string arrays and paired chars, each
    /// with a bool flag, plus a no-argument overload.
    /// </summary>
    string ReadToken(string p0, string p1, bool p2);
    string ReadToken(string[] p0, string[] p1, bool p2);
    string ReadToken(char p0, char p1, bool p2);
    string ReadToken();
    System.Text.StringBuilder GetBuilder();
    /// <summary>
    /// Peek overloads return a string of a given length, a single char, or bytes; they sit beside
    /// the Read methods.
    /// </summary>
    string Peek(int p0);
    byte[] PeekBytes(int p0);
    char Peek();
    byte PeekByte();
    bool StartsWith(string p0);
    void SkipWhitespace();
    void SkipLine();
    /// <summary>
    /// Mark and ResetToMark are a pair: ResetToMark refers to an earlier Mark call.
    /// </summary>
    void Mark();
    void ResetToMark();
    System.IO.Stream GetStream();
    IDocumentNode ReadObject();
    /// <summary>
    /// Returns the line and sets the out bool; the interface does not say what the flag reports.
    /// </summary>
    string ReadLine(out bool p0);
    /// <summary>
    /// Positions here are long, unlike IPositioned and IBufferState, which use int.
    /// </summary>
    long GetPosition();
    void SetPosition(long p0);
}

internal abstract class StepperBase
{
    public abstract void Advance();
    public abstract void Reset();
}

/// <summary>
/// Plain mutable fields with no constructor or checks, so a new instance has all four fields at
/// zero and nothing keeps EndOffset consistent with Offset and Length.
/// </summary>
internal class RecordHeader
{
    public int Index;
    public long Offset;
    public int Length;
    public long EndOffset;
}

[ScriptableAttribute]
[SvgElementAttribute("CSSPageRule")]
[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssPageRule : ICssRule
{
    [SvgElementAttribute("selectorText")]
    string SelectorText { get; set; }
    [SvgElementAttribute("style")]
    ComputedStyle Style { get; }
}

[ScriptableAttribute]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IViewCss : IDocumentHost3
{
    [SvgElementAttribute("getComputedStyle")]
    ComputedStyle GetComputedStyle(DomElement p0);
    [SvgElementAttribute("getComputedStyle")]
    ComputedStyle GetComputedStyle(DomElement p0, string p1);
}

internal interface IValueHolder
{
    int GetValue();
    void SetValue(int p0);
}

internal interface IStreamOpener
{
    System.IO.Stream OpenStream(string p0);
    bool IsAvailable();
}

internal interface IPositioned
{
    int GetPosition();
    void SetPosition(int p0);
}

/// <summary>
/// First and Second are typed object, so a value type stored in them is boxed and must be cast back
/// when read.
/// </summary>
internal sealed class TaggedPair
{
    public object First;
    public object Second;
    public int Tag;
}

[ElementKindAttribute(ApiLevel.Level2)]
internal interface IGradientFactory
{
    /// <summary>
    /// Takes six doubles and a callback that turns a string into a System.Drawing.Color, so the
    /// caller supplies how names become colours.
    /// </summary>
    IGradientStop CreateGradientStop(double p0, double p1, double p2, double p3, double p4, double p5, System.Func<string, System.Drawing.Color> p6);
}

internal interface IItemQuery : IQuerySession, ByteStream, System.IDisposable, IOutlineSource
{
    int GetStartIndex();
    void SetStartIndex(int p0);
    int GetEndIndex();
    void SetEndIndex(int p0);
    /// <summary>
    /// The start and end indices are ints with separate setters, so nothing in the interface
    /// requires start to be at most end.
    /// </summary>
    void AddItems(System.Collections.Generic.IEnumerable<Item2> p0);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level3)]
internal interface IDocumentHost
{
    /// <summary>
    /// These are ordinary methods named like property accessors, not a C# property, so callers
    /// invoke get_Format() and set_Format(value) directly.
    /// </summary>
    FormatOptions get_Format();
    void set_Format(FormatOptions p0);
    LayoutOptions2 get_Layout();
}

internal interface ILogManager
{
    void AddHandler(Handler p0);
    void RemoveHandler(Handler p0);
    bool IsEnabled();
    void SetRegistry(Registry p0);
    LogBase GetLogger(System.Type p0);
}

internal enum CompressionKind
{
    None,
    Rle,
    Lzw,
    Flate,
}

internal interface ICompressor
{
    /// <summary>
    /// Compress returns CompressedData but Decompress takes a plain byte array, so a round trip
    /// needs the caller to get bytes out of CompressedData first.
    /// </summary>
    CompressedData Compress(byte[] p0);
    byte[] Decompress(byte[] p0);
}

internal abstract class StreamFilterBase
{
    internal abstract System.IO.Stream Filter(System.IO.Stream p0);
    internal abstract void Configure(FilterInput p0);
}

internal interface ITextSourceProvider
{
    TextSource GetTextSource();
}

/// <summary>
/// Twelve public fields, seven int and five long, with no validation, so any combination of values
/// can be stored.
/// </summary>
internal sealed class BlockInfo
{
    public int Id;
    public long Position;
    public int Size;
    public int Capacity;
    public long Offset;
    public long Limit;
    public int Width;
    public int Height;
    public int Depth;
    /// <summary>
    /// Stride is long while Width, Height and Depth are int.
    /// </summary>
    public long Stride;
    public int Count;
    public long Base;
}

[ScriptableAttribute]
[DomAttribute]
[SvgElementAttribute("NonDocumentTypeChildNode")]
[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IElementSiblings
{
    /// <summary>
    /// Both sibling properties are read-only, and their script names match the member names in
    /// camelCase.
    /// </summary>
    [SvgElementAttribute("previousElementSibling")]
    DomElement PreviousElementSibling { get; }
    [SvgElementAttribute("nextElementSibling")]
    DomElement NextElementSibling { get; }
}

[ElementKindAttribute(ApiLevel.Level3)]
[DomAttribute]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IBrowserWindow : Context2, EventHost, EventTarget, Timer, IDocumentWindow, IDocumentHost3, System.IDisposable
{
    /// <summary>
    /// SvgElementAttribute gives each member's script-visible name; Document2 is exposed under the
    /// name "document".
    /// </summary>
    [SvgElementAttribute("window")]
    IBrowserWindow Window { get; }
    [SvgElementAttribute("self")]
    IBrowserWindow Self { get; }
    [SvgElementAttribute("document")]
    ElementSpec Document2 { get; }
    [SvgElementAttribute("name")]
    string Name { get; set; }
    [SvgElementAttribute("location")]
    Location Location { get; }
    [SvgElementAttribute("top")]
    IBrowserWindow Top { get; }
    [SvgElementAttribute("opener")]
    IBrowserWindow Opener { get; }
    [SvgElementAttribute("parent")]
    IBrowserWindow Parent { get; }
    [SvgElementAttribute("frameElement")]
    DomElement FrameElement { get; }
    [SvgElementAttribute("alert")]
    void Alert(string p0);
    [SvgElementAttribute("confirm")]
    bool Confirm(string p0);
    [SvgElementAttribute("prompt")]
    string Prompt(string p0, string p1);
    [SvgElementAttribute("btoa")]
    string Btoa(string p0);
    [SvgElementAttribute("atob")]
    string Atob(string p0);
    [SvgElementAttribute("localStorage")]
    IWebStorage LocalStorage { get; }
    [SvgElementAttribute("matchMedia")]
    MediaQuery MatchMedia(string p0);
}

/// <summary>
/// NoJump is 0 and PageNum is 7; default(SlideJumpAction) is NoJump.
/// </summary>
internal enum SlideJumpAction
{
    NoJump,
    NextPage,
    PreviousPage,
    FirstPage,
    LastPage,
    LastSlideViewed,
    EndShow,
    PageNum,
}

/// <summary>
/// Numbering starts at FontRelative = 1 and runs to Percentage = 8, so default(CssUnitType) is 0,
/// which matches no member.
/// </summary>
internal enum CssUnitType
{
    FontRelative = 1,
    ViewportRelative,
    Length,
    Angle,
    Time,
    Frequency,
    Resolution,
    Percentage,
}

[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal abstract class BlockReaderBase
{
    /// <summary>
    /// Returns a byte array for a ReadRequest and a uint argument.
    /// </summary>
    public abstract byte[] ReadBlock(ReadRequest p0, uint p1);
}

internal interface IBufferState
{
    void Reset();
    int ReadAt(int p0);
    int GetPosition();
    int GetCapacity();
    void SetPosition(int p0);
    /// <summary>
    /// Reset and Rewind are separate members, and SetCapacity and SetLimit set separate values; the
    /// interface leaves how they differ to implementers.
    /// </summary>
    void Rewind();
    void SetCapacity(int p0);
    void SetLimit(int p0);
    int GetLimit();
    string Describe();
}

internal interface IElementFactory
{
    DomElement CreateElement(ElementContext p0, ElementSpec p1);
    AttributeNode CreateAttribute(ElementContext p0, ElementSpec p1);
    /// <summary>
    /// CreateNode has overloads for a string and an object payload, and both return IEventListener.
    /// </summary>
    IEventListener CreateNode(NodeKind p0, string p1);
    IEventListener CreateNode(NodeKind p0, object p1);
}

internal interface IDispatcher2
{
    void Dispatch(Event p0, Argument p1, EventContext p2);
    IDispatcher2 Clone();
}

/// <summary>
/// A pull-style source with HasNext, Next and Reset. It does not implement IEnumerable, so foreach
/// cannot be used on it directly.
/// </summary>
internal interface IBatchSource<T0>
{
    bool HasNext();
    T0 Next();
    void Reset();
}

internal interface IFlagged : IDocumentNode
{
    bool GetFlag();
    void SetFlag(bool p0);
}

[DomAttribute]
[ElementKindAttribute(ApiLevel.Level3)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IDocumentTraversal
{
    /// <summary>
    /// All three overloads share the script name "createNodeIterator" while their C# names differ.
    /// The long argument and the INodeFilter are added step by step.
    /// </summary>
    [SvgElementAttribute("createNodeIterator")]
    NodeIterator CreateNodeIterator(ChildNode p0);
    [SvgElementAttribute("createNodeIterator")]
    NodeIterator CreateNodeIteratorWhat(ChildNode p0, long p1);
    [SvgElementAttribute("createNodeIterator")]
    NodeIterator CreateNodeIteratorFiltered(ChildNode p0, long p1, INodeFilter p2);
    /// <summary>
    /// The same pattern as above, with all three overloads mapped to "createTreeWalker".
    /// </summary>
    [SvgElementAttribute("createTreeWalker")]
    TreeWalker CreateTreeWalker(ChildNode p0);
    [SvgElementAttribute("createTreeWalker")]
    TreeWalker CreateTreeWalkerWhat(ChildNode p0, long p1);
    [SvgElementAttribute("createTreeWalker")]
    TreeWalker CreateTreeWalkerFiltered(ChildNode p0, long p1, INodeFilter p2);
}

/// <summary>
/// The class constraint allows only reference types for T0.
/// </summary>
internal abstract class ValueProducer<T0> : ISlot<T0> where T0 : class
{
    public abstract T0 GetCurrent();
    public abstract bool Contains(T0 p0);
}

internal interface IResourceLocator
{
    ResourceStream Locate(string p0);
}

internal interface ILogger : LogBase
{
    /// <summary>
    /// LogValues takes an object and two FaceHandle values; the other methods take an object plus
    /// message text, and LogException adds an exception.
    /// </summary>
    void LogValues(object p0, FaceHandle p1, FaceHandle p2);
    void LogException(object p0, string p1, System.Exception p2);
    void LogSymbol(object p0, char p1, string p2);
    void LogMessage(object p0, string p1);
    void LogInfo(object p0, string p1);
}

internal enum FlowContext
{
    Any,
    Block,
    Flow,
}

internal interface IByteTransform
{
    byte[] Transform(byte[] p0);
}

[ElementKindAttribute(ApiLevel.Level2)]
internal interface IGraphicsContext : System.IDisposable
{
    FillMode GetFillPaint();
    FillMode GetStrokePaint();
    Glyph GetGlyph(IResourceScope p0);
    Glyph CreateGlyph(IResourceScope p0);
    IPathBuilder3 GetTransformState();
    NumericValue GetScaleX();
    NumericValue GetScaleY();
    Tint GetColorTint();
    float GetAlphaValue();
    BlendState GetBlendState();
    NumericValue GetTranslateX();
    float[] GetDashArray();
    NumericValue GetTranslateY();
    NumericValue GetSkewX();
    NumericValue GetSkewY();
    NumericValue GetShearX();
    NumericValue GetShearY();
    NumericValue GetRotation();
    NumericValue GetOpacity();
    NumericValue GetDashPhase();
    NumericValue GetMiterLimit();
    NumericValue GetFlatness();
    NumericValue GetSmoothness();
    CssValue GetShadingSource();
    NumericValue GetLeading();
    float GetCharWidth();
    float GetCharHeight();
    float GetCharSpacing();
    CssValue GetGradient();
    Vertex GetVertexA();
    Vertex GetVertexB();
    Vertex GetVertexC();
    CssValue GetTexture();
    Mask GetMask();
    CssValue GetSoftMask();
    CssValue GetClipSource();
    CssValue GetMaskSource();
}

internal interface IRectangleMapper
{
    int GetMappedCount();
    /// <summary>
    /// Takes seven ints and an int array and must assign all four out floats before returning.
    /// MapRectangleInt has the same shape with int outputs.
    /// </summary>
    void MapRectangle(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int[] p7, out float p8, out float p9, out float p10, out float p11);
    void MapRectangleInt(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int[] p7, out int p8, out int p9, out int p10, out int p11);
}

internal interface IByteMatcher
{
    /// <summary>
    /// Matches is overloaded for a single byte or char, and for an array with an int argument.
    /// </summary>
    bool Matches(byte p0);
    bool Matches(byte[] p0, int p1);
    bool Matches(char p0);
    bool Matches(char[] p0, int p1);
    bool EndsWith(byte[] p0, int p1);
    int GetMatchCount();
    void Replace(byte[] p0, byte[] p1);
}

internal interface IStringNormalizer
{
    string Normalize(string p0);
}

/// <summary>
/// Values are set explicitly, and Center = 0 makes Center the default value of a TextAlignment
/// field.
/// </summary>
internal enum TextAlignment
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}

/// <summary>
/// Enumerates string-to-IDocumentNode pairs like IPropertyMap, and adds accessors for a resource
/// node, a node list and a reference.
/// </summary>
internal interface IResourceMap : IPdfDictionary2, IDocumentNode, IDataSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    ITextNode GetResourceNode();
    NodeCollection GetNodeList();
    IDocumentNode GetReference();
}

internal interface IItemCollection
{
    /// <summary>
    /// InsertItem takes an index, an AddressBase and a bool flag that the interface leaves
    /// undefined; GetItem reads by the same int index.
    /// </summary>
    void InsertItem(int p0, AddressBase p1, bool p2);
    AddressBase GetItem(int p0);
}
