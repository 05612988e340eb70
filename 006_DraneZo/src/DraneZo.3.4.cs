/// <summary>
/// Declares contracts only: interfaces, delegates, enums and two small field-only classes, with no
/// method bodies, so nothing here runs or passes data between types. Implementers elsewhere supply
/// the behaviour. Some interfaces build on others: the node collections extend
/// INamedNodeCollection, IDOMRect extends IDOMRectReadOnly, IStreamFilter extends IElementSet, and
/// IImageSource2 extends ISessionScope. Several interfaces carry DomName attributes that give
/// script-facing names to their C# members. The enums fix explicit numeric values, so any int
/// stored or compared against them keeps its meaning even if members are reordered.
/// </summary>
internal interface IMarkupSource
{
    StyleNode GetPrimaryPart();
    TextNode GetSecondaryPart();
    ImageNode GetImagePart();
}
/// <summary>
/// Returns a bare object, so each caller must cast the result to the type it expects, and a wrong
/// cast fails only at run time.
/// </summary>
internal delegate object ObjectFactory(PropertyBag bag);
internal interface IOpcodeLookup
{
    /// <summary>
    /// The two resolve methods take different entry types but both narrow the result to ushort,
    /// while GetValue reports a full 64-bit unsigned value.
    /// </summary>
    ushort ResolveVgmCode(CodeEntry entry);
    ushort ResolveQbsCode(OpcodeEntry entry);
    ulong GetValue();
}
internal interface IExpressionResolver : IBaseResolver
{
    IDomImplementation Resolve(ResolveContext context);
}
/// <summary>
/// Values are pinned explicitly from 0 to 3. Inserting a member without a number would shift
/// nothing, but renumbering an existing one changes every stored int that maps to it.
/// </summary>
internal enum TagKind : int
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}
/// <summary>
/// Extending IDisposable means every scope obtained through this interface should be disposed, for
/// example with a using block, once the caller is done with it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface ISessionScope : System.IDisposable
{
    SessionType Type { get; }
}
internal interface INodeFlag
{
    void SetFlag(bool value);
    bool GetFlag();
    /// <summary>
    /// Clone returns the interface type, so a copy can be made without knowing the concrete flag
    /// class, and Attach links two flags through the same abstraction.
    /// </summary>
    INodeFlag Clone();
    void Attach(INodeFlag other);
}
internal interface IStyleApplier
{
    void Apply(IPathGeometry geometry, StyleValue style);
}
internal delegate void TypeResolvedHandler(object sender, System.Type type);
/// <summary>
/// C# chooses among these overloads by the argument's static type at compile time. A node held
/// through a base type therefore needs its own Accept-style call to reach its specific overload.
/// Adding an overload forces every implementer to add a matching method.
/// </summary>
internal interface IVisitor2
{
    void Visit(VisitItemA item);
    void Visit(VisitItemB item);
    void Visit(VisitItemC item);
    void Visit(AcceptingNode item);
    void Visit(VisitorDispatcher item);
    void Visit(VisitItemF item);
    void Visit(VisitItemG item);
    void Visit(VisitItemH item);
    void Visit(VisitItemI item);
    void Visit(VisitItemJ item);
    void Visit(VisitItemK item);
    void Visit(VisitItemL item);
    void Visit(VisitItemM item);
    void Visit(VisitItemN item);
    void Visit(VisitItemO item);
    void Visit(VisitItemP item);
    void Visit(VisitItemQ item);
    void Visit(VisitItemR item);
    void Visit(VisitItemS item);
    void Visit(VisitItemT item);
    void Visit(VisitItemU item);
    void Visit(VisitItemV item);
    void Visit(VisitItemW item);
    void Visit(VisitItemX item);
    void Visit(VisitItemY item);
    void Visit(VisitItemZ item);
    void Visit(VisitItemAA item);
    void Visit(VisitItemAB item);
    void Visit(VisitItemAC item);
    void Visit(VisitItemAD item);
    void Visit(VisitItemAE item);
    void Visit(VisitItemAF item);
    void Visit(VisitItemAG item);
    void Visit(VisitItemAH item);
    void Visit(VisitItemAI item);
    void Visit(VisitItemAJ item);
}
internal interface IGlyphMatcher : IParseAttempt
{
    bool Matches(GlyphCode code);
    /// <summary>
    /// Position is passed by ref, so an implementation can advance the caller's cursor on a match,
    /// and limit gives the bound the scan is told to stay under.
    /// </summary>
    bool MatchFrom(GlyphCode code, ref int position, int limit);
}
internal interface ITextEncoder
{
    string GetEncodedName(IElementStyle2 style);
    bool IsEncodable(IElementStyle2 style);
    /// <summary>
    /// Returns a concrete Dictionary keyed by int, so callers can mutate the map they receive and
    /// two codes cannot share one entry.
    /// </summary>
    System.Collections.Generic.Dictionary<int, string> BuildCodeMap(DraneZo.Text.FontCollection fonts);
    void WriteOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IElementStyle2 style);
}
internal interface IFontSubstitution
{
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool IsSubstituted();
    IPageContent GetFontInfo();
}
internal interface IRandomAccessStream
{
    IElementSet2 GetReader();
    IBufferHolder GetWriter();
    bool CanSeek();
    long GetPosition();
    long GetLength();
    double GetTimestamp();
    bool IsOpen();
    /// <summary>
    /// SeekOrigin from System.IO gives the offset's base: Begin, Current or End. For example,
    /// offset -4 with End addresses four bytes before the stream's end.
    /// </summary>
    void SeekTo(long offset, System.IO.SeekOrigin origin);
    void Flush();
}
/// <summary>
/// Begin has a plain form and one taking a PseudoElementKind. Both share the single End, and the
/// writer is also IDisposable.
/// </summary>
internal interface IContentWriter2 : IResourceScope, System.IDisposable
{
    void Write(StyleDeclaration declaration);
    ICssStyleDeclaration GetBuffer();
    void Begin();
    void Begin(PseudoElementKind kind);
    void End();
}
internal interface IBoundsProvider
{
    double GetLeft();
    double GetTop();
    double GetWidth();
    double GetHeight();
}
/// <summary>
/// Keys can be given as plain strings or as INamedItem values. Get, Set, Put, Contains and Remove
/// each come in both forms, so implementers must keep the two key forms consistent.
/// </summary>
internal interface INamedNodeCollection : IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    System.Collections.Generic.ICollection<IDocumentNode> GetValues();
    /// <summary>
    /// The return type is Dictionary's own KeyCollection, which can only be built over a
    /// Dictionary&lt;string, IDocumentNode&gt;. Every implementation is therefore tied to holding
    /// one.
    /// </summary>
    System.Collections.Generic.Dictionary<string, IDocumentNode>.KeyCollection GetKeys();
    bool HasItems();
    IAttributeCollection GetAttributes();
    IDocumentNode Get(string key);
    IDocumentNode Get(INamedItem key);
    /// <summary>
    /// The overloads taking defaultValue and resolve let a caller supply a fallback and choose
    /// resolution. What resolve does is left to the implementation.
    /// </summary>
    IDocumentNode Get(INamedItem key, IDocumentNode defaultValue, bool resolve);
    IDocumentNode Get(string key, IDocumentNode defaultValue, bool resolve);
    void Set(string key, IDocumentNode value);
    void Set(INamedItem key, IDocumentNode value);
    bool Contains(string key);
    bool Contains(INamedItem key);
    void Put(INamedItem key, IDocumentNode value);
    void Put(string key, IDocumentNode value);
    void Remove(string key);
    void Remove(INamedItem key);
    IDocumentNode GetMany(string[] keys);
    IDocumentNode GetMany(System.Collections.Generic.IEnumerable<string> keys);
    /// <summary>
    /// Returns a list of string lists, one inner list per group found in the text.
    /// </summary>
    System.Collections.Generic.List<System.Collections.Generic.List<string>> SplitIntoGroups(string text);
}
internal interface IExtendedNodeCollection : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    IStructureNode GetHead();
    IStructureNode GetTail();
    IStructureNode GetParent4();
    IStructureNode GetChild();
    IStructureNode GetSibling();
    IStructureNode GetNode();
    IStructureNode GetRoot3();
    IStructureNode GetLeaf();
    IStructureNode GetFirstChild();
    IStructureNode GetLastChild();
    void Insert(string text);
}
/// <summary>
/// ComVisible exposes the interface to COM, and DomName publishes it to scripts under the CSS rule
/// name shown.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("CSSFontFaceRule")]
[Exposure(ExposureLevel.All)]
internal interface ICSSFontFaceRule : ICssRule
{
    ICssStyleDeclaration Style { get; }
}
internal interface IResourceInfo
{
    bool IsEnabled();
    bool IsVisible();
    bool IsReadOnly();
    bool IsDirty();
    object GetTag();
    string GetName();
    System.IO.Stream OpenStream();
}
/// <summary>
/// The class constraint limits T to reference types. The three flag pairs are independent setters,
/// so nothing in the contract stops a buffer from being both completed and cancelled.
/// </summary>
internal interface IRequestBuffer<T> : IResettable2<T> where T : class
{
    bool IsLoaded();
    void SetLoaded(bool value);
    bool IsCompleted();
    void SetCompleted(bool value);
    bool IsCancelled();
    void SetCancelled(bool value);
}
internal interface IEventSink
{
    void Notify(EventArgsA args);
}
internal interface IMarkupSerializer
{
    SerializeResult Serialize(SerializeContext context, SerializeOptions options, System.IO.TextWriter writer, System.IServiceProvider services);
}
internal interface IEnabledState
{
    bool IsSupported();
}
/// <summary>
/// DomName maps each C# property to its lowercase script name. Left, Top, Right and Bottom have no
/// C# setters, so scripts cannot assign them through this interface.
/// </summary>
[DomInterface]
[DomName("DOMRectReadOnly")]
internal interface IDOMRectReadOnly
{
    /// <summary>
    /// The C# name ReadOnlyX differs from IDOMRect's X although both publish as "x". An
    /// implementing class therefore carries two distinct properties that scripts see under one
    /// name.
    /// </summary>
    [DomName("x")]
    double ReadOnlyX { get; }
    [DomName("y")]
    double ReadOnlyY { get; }
    [DomName("width")]
    double ReadOnlyWidth { get; }
    [DomName("height")]
    double ReadOnlyHeight { get; }
    [DomName("left")]
    double Left { get; }
    [DomName("top")]
    double Top { get; }
    [DomName("right")]
    double Right { get; }
    [DomName("bottom")]
    double Bottom { get; }
}
/// <summary>
/// Both fields are public and mutable with no checks, and they default to 0 until assigned.
/// </summary>
internal sealed class PageRange
{
    public int PageStart;
    public int PageEnd;
}
/// <summary>
/// Receives a range as two 64-bit longs plus a string and returns a bool decision for that range.
/// </summary>
internal delegate bool RangeFilterHandler(long start, long end, string value);
internal interface IAnnotationList : IItemCursor, ISequence<INode>, System.Collections.Generic.IEnumerable<INode>, System.Collections.IEnumerable
{
    FilterSpec GetFilter();
    void SetFilter(FilterSpec spec);
    FilterSpec GetSort();
    void SetSort(FilterSpec spec);
    FilterSpec GetGroup();
    void SetGroup(FilterSpec spec);
    FilterSpec GetLayout();
    void SetLayout(FilterSpec spec);
    bool IsModified();
}
/// <summary>
/// Numbered explicitly from 0 to 13, with None at 0, so a default-initialised field of this type
/// reads as None.
/// </summary>
internal enum PdfObjectKind : int
{
    None = 0,
    Null = 1,
    String = 2,
    Name = 3,
    Comment = 4,
    Boolean = 5,
    Array = 6,
    Dictionary = 7,
    Object = 8,
    Stream = 9,
    Number = 10,
    Trailer = 11,
    FdfTrailer = 12,
    Header = 13,
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface INamedValue
{
    string GetLocalName();
    string GetNamespaceUri();
}
internal interface IPairSource
{
    LeftSide GetLeftSide();
    RightSide GetRightSide();
}
/// <summary>
/// Components are full ints rather than bytes, so the type itself enforces no 0 to 255 range. Each
/// field defaults to 0.
/// </summary>
internal sealed class RgbColor
{
    internal int Red;
    internal int Green;
    internal int Blue;
}
internal interface IScaleCalculator
{
    double Calculate(double value);
}
/// <summary>
/// DomName maps the method to the script name createEvent. The string argument carries the event
/// type to build.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IDocumentFactory
{
    [DomName("createEvent")]
    DomEvent CreateEvent(string eventType);
}
/// <summary>
/// Solid is 0, so a FillStyle left at its default value means a solid fill.
/// </summary>
internal enum FillStyle : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}
/// <summary>
/// Disabled is the only member with a setter. Every other property is read-only, and parent sheet
/// and href are fetched through methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IStyleSheetNode
{
    string Type { get; }
    bool Disabled { get; set; }
    OpcodeEntry OwnerNode { get; }
    IStyleSheetNode GetParentSheet();
    string GetHref();
    string Title { get; }
    IStringList Media { get; }
}
/// <summary>
/// Derived handlers must implement Render. It receives the graphics context, the node to draw and
/// the session together in one call.
/// </summary>
internal abstract class ContentHandler : ActionBase
{
    public abstract void Render(IGraphicsContext2 context, IDocumentNode2 node, IGraphicsSession session);
}
internal interface IVectorMath
{
    void Transform(float[] points, Matrix3 matrix);
    bool IsIdentity(float[] values);
    float Dot(float x, float y);
    float Scale(float factor);
    float GetMagnitude();
    float GetAngle();
    float GetLength();
    float GetDeterminant();
}
internal interface IDeferredValue
{
    object GetValue();
    void SetReceiver(IReceiver receiver);
}
/// <summary>
/// This interface is separate from System.IObserver&lt;T&gt;. A class implementing one does not
/// satisfy the other, so code expecting the framework interface cannot take this one.
/// </summary>
internal interface IObserver<T>
{
    void OnNext(T value);
    void OnError(System.Exception error);
    void OnCompleted();
}
/// <summary>
/// First and Second are typed object, so value types stored in them are boxed and must be cast back
/// on read. Index defaults to 0.
/// </summary>
internal sealed class TaggedPair
{
    public object First;
    public object Second;
    public int Index;
}
internal interface IAvailability
{
    bool IsAvailable();
}
internal interface IPropertySet
{
    string GetName();
    string GetKey();
    string GetNamespace();
    string GetPrefix();
    string GetLabel();
    IIndexedSet GetIndexSet();
    Bounds2 GetBounds();
    int GetCount();
    StyleRecord GetStyleRecord();
    MatrixValue GetMatrix();
    int GetLeft();
    int GetWidth();
    int GetHeight();
    int GetTop();
    int GetIndex();
    int GetRow();
    int GetColumn();
    int GetDepth();
    int GetLevel();
    int GetOffset();
    int GetSize();
    int GetCapacity();
    int GetPriority();
    int GetWeight();
    int GetOrder();
    int GetFlags();
    float GetOpacity();
    bool IsHidden();
    bool IsLocked();
    bool IsShared();
    IStreamSource2 GetPayload();
    bool IsEmpty();
    byte[] GetData();
    short GetCode();
    System.Nullable<short> GetOptionalCode();
    System.Nullable<short> GetOptionalIndex();
    float MeasureText(string text, float size);
    float MeasureTextRange(string text, int start, int length, float size);
    float MeasureChar(char character, float size);
    float MeasureAt(int code, float size);
    float Interpolate(float from, float to);
    bool IsDefined(string name);
    IResourceTable Combine(bool first, bool second);
    IResourceTable Combine(bool first);
    IStrokeApplier GetItemAt(int index);
}
internal interface ISequence<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    T GetFirst();
    T GetLast();
    T GetNext();
    T GetPrevious();
    /// <summary>
    /// IndexerName renames the indexer to Entry for other .NET languages. C# callers still index
    /// with brackets using an IndexKey.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    T this[IndexKey key] { get; }
}
/// <summary>
/// Values are pinned from 0 to 24, with Unknown last at 24. Code that switches over these operators
/// or stores them as ints depends on these exact numbers.
/// </summary>
internal enum BinaryOperator : int
{
    And = 0,
    Or = 1,
    NotEqual = 2,
    LesserOrEqual = 3,
    GreaterOrEqual = 4,
    Lesser = 5,
    Greater = 6,
    Equal = 7,
    Minus = 8,
    Plus = 9,
    Modulo = 10,
    Div = 11,
    Times = 12,
    Pow = 13,
    BitwiseAnd = 14,
    BitwiseOr = 15,
    BitwiseXOr = 16,
    Same = 17,
    NotSame = 18,
    LeftShift = 19,
    RightShift = 20,
    UnsignedRightShift = 21,
    InstanceOf = 22,
    In = 23,
    Unknown = 24,
}
internal interface ICompressionFactory
{
    IArchiveEntries CreateArchive();
    IArchiveEntries CreateArchive(System.IO.Stream stream);
    /// <summary>
    /// CompressionMode from System.IO.Compression selects Compress or Decompress. The same factory
    /// builds every stream kind from one underlying Stream.
    /// </summary>
    CompressorA CreateDeflateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    CompressorB CreateCompressionStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    CompressorB CreateCompressionStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    ZlibStream CreateZlibStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    StreamBase CreateGzipStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
internal enum TextAlignment : int
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}
internal interface IRowSource
{
    System.Collections.Generic.IReadOnlyList<RowItem> GetRows();
}
internal interface IPairResolver
{
    /// <summary>
    /// Returns a Tuple whose Item1 is a string and Item2 a string list, built from the text within
    /// the given context.
    /// </summary>
    System.Tuple<string, IStringList> ResolveTuple(string text, ResolveContext context);
    bool TryMatch(IStringList list, IDocumentState state);
}
internal interface IReceiver
{
    void Receive(object value);
}
internal interface IConverter2
{
    ConvertResult Convert(ConvertSource source);
}
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IDocumentStyleSheets
{
    [DomName("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}
internal interface IRecordValue
{
    short GetKind();
    IRecordValue GetNext();
    IRecordValue GetPrevious();
    IRecordValue GetParent();
    int GetIntValue();
    float GetFloatValue();
    string GetStringValue();
    string GetLabel();
    IRecordValue GetChild();
    bool IsValid();
    string GetDescription();
}
[DomInterface]
[DomName("DOMRect")]
internal interface IDOMRect : IDOMRectReadOnly
{
    [DomName("x")]
    double X { get; set; }
    [DomName("y")]
    double Y { get; set; }
    [DomName("width")]
    double Width { get; set; }
    [DomName("height")]
    double Height { get; set; }
}
internal interface ICounter2
{
    int GetCounter();
    void SetCounter(int value);
}
internal interface IDimensionSetter
{
    void SetWidth(double width);
    void SetHeight(double height);
    void SetVisible(bool visible);
    StyleContext GetContext();
}
internal interface IContextSink
{
    void Accept(object source, string name);
}
/// <summary>
/// The underlying type is uint rather than int. Every member has an explicit value, so values read
/// from stored data compare directly against these members.
/// </summary>
internal enum ColorSpaceKind3 : uint
{
    XyzData = 1482250784u,
    LabData = 1281450528u,
    LuvData = 1282766368u,
    YCbCrData = 1497588338u,
    YxyData = 1501067552u,
    RgbData = 1380401696u,
    GrayData = 1196573017u,
    HsvData = 1213421088u,
    HlsData = 1212961568u,
    CmykData = 1129142603u,
    CmyData = 1129142560u,
    N2ColorData = 843271250u,
    N3ColorData = 860048466u,
    N4ColorData = 876825682u,
    N5ColorData = 893602898u,
    N6ColorData = 910380114u,
    N7ColorData = 927157330u,
    N8ColorData = 943934546u,
    N9ColorData = 960711762u,
    N10CcolorData = 1094929490u,
    N11ColorData = 1111706706u,
    N12ColorData = 1128483922u,
    N13ColorData = 1145261138u,
    N14ColorData = 1162038354u,
    N15ColorData = 1178815570u,
    NamedData = 1852662636u,
    UnknownData = 1061109567u,
}
internal interface IGraphicsState2
{
    void PushTransform(IBox box);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void Stroke();
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    int GetColorSpace();
    /// <summary>
    /// Takes four float components whatever the color space. Spaces needing fewer components leave
    /// the extra arguments for the implementation to ignore or use.
    /// </summary>
    void SetColorComponents(int colorSpace, float c1, float c2, float c3, float c4);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetScale();
    void SetScale(float scale);
    int GetBlendMode();
    void SetBlendMode(int mode);
    int GetFillRule();
    void SetFillRule(int rule);
    int GetStrokeStyle();
    void SetStrokeStyle(int style);
    int GetClipMode();
    void SetClipMode(int mode);
    float GetRotation();
    void SetRotation(float angle);
    void SetAlignment(int alignment);
    System.Drawing.PointF GetTranslation();
    void SetTranslation(System.Drawing.PointF translation);
    System.Drawing.PointF GetSkew();
    void SetSkew(System.Drawing.PointF skew);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    IBox GetTransform();
    void SetTransform(IBox transform);
    /// <summary>
    /// The strict flag is passed with the hit target so one method can serve both hit-test modes.
    /// </summary>
    bool TestHit(HitTarget target, bool strict);
    MeasureUnit GetPath();
    void SetPath(MeasureUnit path);
}
internal interface IFrameResolver
{
    PartA GetFirstPart();
    PartB GetSecondPart();
    bool IsClosed();
    bool IsOpen();
}
/// <summary>
/// Generic over T: the delegate takes a TransformInput&lt;T&gt; and returns a T of the same type.
/// </summary>
internal delegate T Transformer<T>(TransformInput<T> input);
internal interface ISerializerRegistry
{
    bool CanHandle(System.Type type);
    /// <summary>
    /// Deserialize takes the target Type as an argument, so CanHandle can be consulted first to
    /// learn whether this registry supports that type.
    /// </summary>
    object Deserialize(IWorkspaceHolder holder, System.Type type);
    void Serialize(IVisitor visitor, object value, System.Type type);
}
internal interface IIntegerProvider : INodeFilter
{
    long GetValue();
}
internal interface IIdentityInfo
{
    string GetDisplayName();
    string GetIdentifier();
    SourceRef GetSource();
}
/// <summary>
/// Through ISessionScope this interface also inherits IDisposable, so image sources should be
/// disposed, and ComVisible exposes them to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IImageSource2 : IResourceHolder, ISessionScope, System.IDisposable
{
    byte[] GetImageData();
    float GetResolution();
    void SetResolution(float resolution);
    System.Drawing.RectangleF GetCropBox();
    System.Drawing.Color[] GetPalette();
}
/// <summary>
/// IStreamFilter extends IElementSet, so every stream filter also supports the Apply overloads and
/// element enumeration declared below.
/// </summary>
internal interface IStreamFilter : IFilterBase, IElementSet, IDocumentNode2, System.IDisposable
{
    string GetFileName();
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
}
internal interface IElementSet : IDocumentNode2, System.IDisposable
{
    /// <summary>
    /// Each Apply overload returns an IElementSet, so calls can be chained. The shorter overloads
    /// leave recursive and inclusive to the implementation.
    /// </summary>
    IElementSet Apply(Filtering.FilterMode mode);
    IElementSet Apply(Filtering.FilterMode mode, bool recursive);
    IElementSet Apply(Filtering.FilterMode mode, bool recursive, bool inclusive);
    System.Collections.Generic.IEnumerable<IDocumentNode2> GetElements();
    IGradientState GetResult();
    void SetFlags(bool first, bool second);
    void Locate(IndexKey key);
    System.Collections.Generic.IEnumerable<System.Tuple<Font2, IDocumentNode2>> GetPairs(Font2 font);
}
internal interface IEntryResolver
{
    LoadResult Load(ConvertSource source);
}
internal interface IEntryFinder
{
    FindResult Find(FindKey key);
}
internal interface IMessageWriter : ILogBase
{
    /// <summary>
    /// Most overloads take the source object plus an IImageInfo, and vary only in the message data
    /// carried between them.
    /// </summary>
    void Write(object source, int code, int line, int column, IImageInfo info);
    void WriteRaw(object source, IImageInfo info);
    void WriteText(object source, string text, int line, int column, IImageInfo info);
    void WriteCount(object source, string text, int count, IImageInfo info);
    void WriteFlagged(object source, string text, int value, bool first, bool second, IImageInfo info);
    void WriteTyped(object source, string text, string typeName, int value, bool first, bool second, IImageInfo info);
    void WriteKeyValue(object source, string key, string value, IImageInfo info);
    void WriteBool(object source, string text, bool value, IImageInfo info);
    void WriteMessage(object source, string text, IImageInfo info);
    void WriteNamed(object source, string name, string value, IImageInfo info);
    void WriteEnd(object source);
}
internal interface INameInfo
{
    string GetLocalName();
    string GetTypeName();
    string GetQualifiedName();
    INamedItems GetDescriptor();
}
internal interface IIterator<T>
{
    /// <summary>
    /// Current is a method rather than a property, so this interface does not match the pattern
    /// foreach needs and must be driven by explicit MoveNext calls.
    /// </summary>
    bool MoveNext();
    T Current();
    void Reset();
}
internal interface IPixelWriter : IServiceHub
{
    /// <summary>
    /// Returns IPixelWriter, so writes can be chained. The length argument travels with the byte
    /// array and cursor rather than being taken from the array.
    /// </summary>
    IPixelWriter WritePixels(int x, int y, EntryCursor cursor, int length, byte[] data);
}
internal interface ITokenPair
{
    IElementStyle2 GetFirstToken();
    IElementStyle2 GetSecondToken();
}
internal interface IPageMetrics
{
    int GetIndex();
    void SetIndex(int index);
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    int GetCount();
    void SetCount(int count);
    int GetOffset();
    void SetOffset(int offset);
    string GetTitle();
    void SetTitle(string title);
}
internal interface IMutableNodeCollection : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    IMeasurable2 GetFirstEntry();
    IMeasurable2 GetSecondEntry();
    IMeasurable2 GetThirdEntry();
    IMeasurable2 GetFourthEntry();
    IPdfArray GetCollection();
    INamedItem GetKey2();
    IBooleanValue GetState2();
    IMeasurable2 GetFifthEntry();
    IPdfArray GetSnapshot();
    IVectorNode GetAncestor();
    IDocumentNode GetItem();
    IVectorNode GetParentEntry();
    IDocumentNode GetCurrentItem();
    IDocumentNode GetLastItem();
    IDocumentNode GetNextItem();
    IDocumentNode GetPreviousItem();
    IMeasurable2 GetSixthEntry();
    IMeasurable2 GetSeventhEntry();
    IBooleanValue GetSchema();
    IDocumentNode GetValueItem();
    IDocumentNode GetDefaultItem();
    IMeasurable2 GetEighthEntry();
    IMeasurable2 GetNinthEntry();
    IBooleanValue GetRuleState();
    IBooleanValue GetCacheState();
    void Reset();
}
internal interface IRenderContextFactory
{
    /// <summary>
    /// The out message parameter must be assigned by every implementation before it returns, on
    /// both success and failure paths.
    /// </summary>
    ContextResult Resolve(IPdfContainer container, IFontFace2 fontFace, bool embed, bool subset, out string message);
}
/// <summary>
/// Exposure is Window here rather than All, and DomName publishes the method to scripts as
/// setTransform.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.Window)]
internal interface ICanvasTransform
{
    [DomName("setTransform")]
    void SetTransform(TransformValue transform);
}
