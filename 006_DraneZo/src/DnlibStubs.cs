/*
 * Declares the shared types the rest of the program works against: plain field-holder classes and
 * structs, enums that fix integer codes, two delegates, and many interfaces. None of these types
 * has method bodies, so all behaviour comes from the classes that implement the interfaces or fill
 * the fields. Several interfaces are marked ComVisible and carry DomName names on their members,
 * and those members use the same lowercase names as their DomName strings. The interfaces refer to
 * one another heavily, for example IPathBuilder6 in IStrokeStyle and IPropertyDictionary in
 * IPropertyNode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

/// <summary>
/// As a struct, an IntQuad is copied on assignment and when passed by value, so changing a copy's
/// Left or Bottom leaves the original unchanged. A default IntQuad has all four edges at zero.
/// </summary>
internal struct IntQuad
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

/// <summary>
/// Subclasses supply ReadByte. The abstract class keeps no position or buffer itself, so any read
/// cursor belongs to the subclass.
/// </summary>
internal abstract class ByteSource
{
    public abstract byte ReadByte();
}

/// <summary>
/// A value type, so each copy is independent, and default(IntPair) has both First and Second at
/// zero.
/// </summary>
internal struct IntPair
{
    public int First;
    public int Second;
}

/// <summary>
/// The six dictionaries are static, so every reader in the application domain shares one instance
/// of each. The class is sealed and has no instance members, so it serves only as a holder for
/// them.
/// </summary>
internal sealed class NameIndexTables
{
    internal static System.Collections.Generic.Dictionary<string, int> GlyphCodes;
    internal static System.Collections.Generic.Dictionary<string, int> FontCodes;
    internal static System.Collections.Generic.Dictionary<string, int> ColorCodes;
    internal static System.Collections.Generic.Dictionary<string, int> CharCodes;
    internal static System.Collections.Generic.Dictionary<string, int> EncodingCodes;
    internal static System.Collections.Generic.Dictionary<string, int> StreamCodes;
}

/// <summary>
/// A reference type, so two holders of the same NamePair see each other's edits to Name or Value.
/// </summary>
internal sealed class NamePair
{
    public string Name;
    public string Value;
}

internal interface IItemHolder
{
    List<IItemWrapper> GetItems();
    void AddItem(IItemWrapper item);
}

/// <summary>
/// Filter and Matches each pair a whole-list overload with one that also takes an int index. Slice
/// takes a start and a count over the same List&lt;IResourceSet&gt; type, so its result can be
/// passed straight back to Filter or Matches.
/// </summary>
internal interface IListProcessor : IStyleNode, IBase
{
    List<IResourceSet> Filter(List<IResourceSet> items);
    List<IResourceSet> Filter(List<IResourceSet> items, int index);
    string GetText(Item2 item);
    void SetStyle(Item2 item, StyleValue style);
    bool Matches(List<IResourceSet> items);
    bool Matches(List<IResourceSet> items, int index);
    List<IResourceSet> Slice(List<IResourceSet> items, int start, int count);
}

internal interface IResolver4
{
    ResolvedItem Resolve(string name);
}

/// <summary>
/// Lookup and LookupReverse take the same two inputs in opposite order: name then context, versus
/// context then name. Because string and AttributeContext are distinct types, passing them in the
/// wrong order fails to compile instead of reaching the other method.
/// </summary>
internal interface IDocumentModel : IElementFactory2
{
    string GetTitle();
    int GetPageCount();
    DocumentRootNode GetRoot();
    CssStyleDeclaration CreateNode(AttributeContext context, PseudoElementKind pseudoElement);
    CssStyleDeclaration Merge(CssStyleDeclaration first, CssStyleDeclaration second);
    CssStyleDeclaration FindNode(ElementInfo element, string name);
    CssStyleDeclaration Clone(AttributeContext context);
    CssValue GetResources(ValueKind kind);
    List<ICSSFontFaceRule> GetAnnotations(IDocumentStyles styles);
    Dictionary<StyleRuleKey, CssStyleDeclaration> BuildMap(ElementInfo element);
    bool HasRule(StyleRuleKey key);
    ICssStyleDeclaration Lookup(string name, AttributeContext context);
    ICssStyleDeclaration LookupReverse(AttributeContext context, string name);
    string Normalize(string value);
}

/// <summary>
/// ComVisible(true) exposes this interface to COM clients. Its single method keeps the lowercase
/// createEvent name that its DomName attribute carries.
/// </summary>
[ComVisible(true)]
[ScriptObject]
[Config(ElementFlags.ReadWrite)]
internal interface IEventFactory
{
    [DomName("createEvent")]
    DomEvent createEvent(string eventInterface);
}

/// <summary>
/// Save and Restore take no arguments, so whatever they keep must live inside the implementer.
/// GetEntries returns TransformMatrix values keyed by int, and GetEntry takes an int of the same
/// kind.
/// </summary>
internal interface IRenderState
{
    void SetMode(int mode);
    bool IsEnabled();
    void SetFlag(bool value);
    void SetEnabled(bool value);
    int GetLevel();
    void SetLevel(int level);
    TransformMatrix GetMatrix();
    void SetMatrix(TransformMatrix matrix);
    int GetIndex();
    void SetIndex(int index);
    BrushState GetBrush();
    void SetBrush(BrushState brush);
    void SetData(byte[] data);
    void Translate(float x, float y);
    void Save();
    void Restore();
    void Clear();
    IDictionary<int, TransformMatrix> GetEntries();
    TransformMatrix GetEntry(int index);
    TransformMatrix GetMatrixFor(BrushState brush);
    GraphicsStateData ApplyState(GraphicsStateData state);
}

/// <summary>
/// setTimeout and setInterval return an int handle, which is the same type that clearTimeout and
/// clearInterval take. The handler is typed object, and any extra arguments arrive as an object
/// array.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[ScriptObject]
[Config(ElementFlags.ReadWrite)]
internal interface ITimers
{
    [DomName("setTimeout")]
    int setTimeout(object handler, int timeout, object[] arguments);
    [DomName("clearTimeout")]
    void clearTimeout(int handle);
    [DomName("setInterval")]
    int setInterval(object handler, int timeout, object[] arguments);
    [DomName("clearInterval")]
    void clearInterval(int handle);
}

/// <summary>
/// The fifteen members run without gaps from 0 to 14, so a value cast to int can index an array of
/// length 15. ColorSpaces is 0, so it is what default(FontResourceKind) yields.
/// </summary>
internal enum FontResourceKind : int
{
    ColorSpaces = 0,
    Caches = 1,
    PredefinedCMaps = 2,
    NewTtfFonts = 3,
    SavedNewTtfFonts = 4,
    PreSavedNewTtfFonts = 5,
    Encoding = 6,
    XObject = 7,
    FontEncodedStreams = 8,
    Ifonts = 9,
    StandardIFont = 10,
    Ipdffonts = 11,
    ParsedContents = 12,
    CommandParameter = 13,
    NotResolvedNewTtfFonts = 14,
}

internal interface ITypeInfo
{
    int GetTag();
    Type GetClrType();
}

/// <summary>
/// Each node exposes a next link and a previous link, each with its own setter, so nodes can form a
/// chain that is walkable both ways. Nothing in the interface ties SetNext to SetPrevious, so each
/// direction is set by a separate call.
/// </summary>
internal interface IChainNode
{
    IChainNode GetNext();
    void SetNext(IChainNode next);
    IChainNode GetPrevious();
    void SetPrevious(IChainNode previous);
    void SetValue(IItemConsumer consumer);
}

/// <summary>
/// SetItems has a list overload and a single-element overload, alongside AddItem for one Element4.
/// </summary>
internal interface IStyleHolder4
{
    PaintValue GetFill();
    void SetFill(PaintValue fill);
    PaintValue GetStroke();
    void SetStroke(PaintValue stroke);
    float GetWidth();
    void SetWidth(float width);
    bool IsVisible();
    void SetVisible(bool visible);
    void SetItems(List<Element4> items);
    void SetItems(Element4 item);
    ShapePath GetPath();
    void AddItem(Element4 item);
}

/// <summary>
/// Coordinates are floats, held in System.Drawing's PointF and RectangleF and in GDI+ GraphicsPath
/// objects. Segments are addressed by int index, and GetPointIndex takes a segment and a point
/// number and returns a single int.
/// </summary>
internal interface IPathProvider
{
    PointF GetOrigin();
    float[] GetDashes();
    PathSegment GetSegment(int index);
    GraphicsPath GetPathAt(int index);
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    GraphicsPath GetFullPath();
    PointF GetStart();
    PointF GetCursor();
    void SetStart(PointF start);
    void Offset(float dx, float dy, bool relative);
    bool HasFlag(int flag);
    PenInfo GetPen();
    float GetWeight(int index);
    GraphicsPath GetOutline(int start, int end);
    int GetSegmentKind(int index);
    int GetCount();
    int GetPointIndex(int segment, int point);
}

/// <summary>
/// The constraint limits T0 to types implementing ITitledItem, so Validate can only be closed over
/// such items.
/// </summary>
internal interface IValidator2<T0> where T0 : ITitledItem
{
    bool Validate(T0 item);
}

/// <summary>
/// The two Measure overloads share their first eight parameters and differ only in whether the four
/// out bounds are float or int. C# chooses between them from the types of the out variables, so a
/// caller wanting integer bounds must pass int locals.
/// </summary>
internal interface IGlyphMeasurer
{
    int GetCount();
    void Measure(int glyph, int x, int y, int width, int height, int size, int flags, int[] advances, out float left, out float top, out float right, out float bottom);
    void Measure(int glyph, int x, int y, int width, int height, int size, int flags, int[] advances, out int left, out int top, out int right, out int bottom);
}

internal interface IHandleHolder
{
    NativeHandle GetHandle();
    void Lock();
    void Unlock();
    void SetReadOnly(bool readOnly);
}

internal interface ISplitter
{
    string[] Split(string text, string separator);
}

/// <summary>
/// Visit is overloaded on five item types. The overload is chosen at compile time from the
/// argument's static type, not from its runtime type.
/// </summary>
internal interface IVisitor6
{
    void Visit(ElementItem item);
    void Visit(TextItem item);
    void Visit(CommentItem item);
    void Visit(AttributeItem item);
    void Visit(DocumentItem item);
}

/// <summary>
/// GetFormat, GetFallback and GetOverride share one signature, a string key plus an
/// INamespaceTable, and each returns a LocalizedValue.
/// </summary>
internal interface ILocalization
{
    void SetCulture(CultureInfo culture);
    LocalizedValue GetFormat(string key, INamespaceTable table);
    void SetResource(string name);
    LocalizedValue GetFallback(string key, INamespaceTable table);
    LocalizedValue GetOverride(string key, INamespaceTable table);
    void Reset();
}

/// <summary>
/// Both properties are get-only, so the PointList references can be read through this interface but
/// not replaced.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[ScriptObject]
[Config(ElementFlags.ReadWrite)]
internal interface IPointsHolder
{
    [DomName("points")]
    PointList points { get; }

    [DomName("animatedPoints")]
    PointList animatedPoints { get; }
}

/// <summary>
/// Clone returns IPathBuilder6, and Append takes another IPathBuilder6, so builders combine only
/// with builders of the same interface. GetX and GetY take no arguments, so the position they
/// report is state held inside the builder.
/// </summary>
internal interface IPathBuilder6
{
    void SetLineWidth(int width);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void QuadTo(float x1, float y1, float x2, float y2);
    void ArcTo(float x, float y, float width, float height);
    void EllipseTo(float x, float y, float width, float height);
    void Append(IPathBuilder6 path);
    void LineTo(float x, float y);
    void MoveTo(float x, float y);
    void SetTransform(IMatrixTransform transform);
    void ClosePath();
    IPathBuilder6 Clone();
    float GetX();
    float GetY();
    FillBrush GetBrush();
    void SetBrush(FillBrush brush);
    IRectangleBounds GetBounds();
    bool Contains(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}

internal interface IHasSource
{
    EventBase GetSource();
    bool IsReady();
}

/// <summary>
/// GetEnumerator here returns IAttributeMap2, while the inherited IEnumerable interfaces declare
/// GetEnumerator with other return types. A class can expose only one of these three parameterless
/// methods publicly, so at least two must be implemented explicitly.
/// </summary>
internal interface IPropertyDictionary : IDomNode, IPropertyNode, IEnumerable<KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    ICollection<IDomNode> GetValues();
    Dictionary<string, IDomNode>.KeyCollection GetKeys();
    bool IsEmpty2();
    IAttributeMap2 GetEnumerator();
    IDomNode GetItem(string key);
    IDomNode GetItem(ITextValue2 key);
    IDomNode GetItem(ITextValue2 key, IDomNode defaultValue, bool create);
    IDomNode GetItem(string key, IDomNode defaultValue, bool create);
    void SetItem(string key, IDomNode value);
    void SetItem(ITextValue2 key, IDomNode value);
    bool ContainsKey(string key);
    bool ContainsKey(ITextValue2 key);
    void Add(ITextValue2 key, IDomNode value);
    void Add(string key, IDomNode value);
    void Remove(string key);
    void Remove(ITextValue2 key);
    IDomNode GetByPath(string[] path);
    IDomNode GetByPath(IEnumerable<string> path);
    List<List<string>> GetPaths(string key);
}

/// <summary>
/// Every read takes a name and an int index. The ReadNumberOr, ReadObjectOr and ReadDoubleOr
/// variants end with a bool required flag.
/// </summary>
internal interface IValueAccessor
{
    object ReadBool(string name, int index, bool defaultValue, bool required);
    double ReadDouble(string name, int index, bool required);
    object ReadObject(string name, int index, object defaultValue);
    double ReadNumber(string name, int index, double defaultValue);
    double ReadNumberOr(string name, int index, double defaultValue, bool required);
    object ReadObjectOr(string name, int index, object defaultValue, bool required);
    object ReadFlags(string name, int index, bool first, bool second, bool third);
    double ReadDoubleOr(string name, int index, bool defaultValue, bool required);
    object ReadArray(string name, int index, object[] values);
    void SetArguments(ArgumentList<string> arguments);
}

internal abstract class ContextFactory
{
    internal abstract IMetricsProvider3 CreateContext(ICompressionProvider compression, IShapeFactory shapes, Descriptor descriptor);
}

internal interface IFormSource : IHierarchyNode, IContentOperator, IPageLayout, IResourceTree, IPageTree
{
    DraneZo.XForm GetForm();
}

/// <summary>
/// TContext is fixed per call and carries from the caller into IVisitor&lt;TContext&gt;, so the
/// visitor and the context passed with it must agree on that type.
/// </summary>
internal interface IContentWriter
{
    void Write<TContext>(IDescriptor descriptor, IVisitor<TContext> visitor, TContext context);
}

/// <summary>
/// TTF is 0, so an unset FontFileType reads as TTF.
/// </summary>
internal enum FontFileType : int
{
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3,
}

/// <summary>
/// Offset and Capacity are long while Ordinal and Length are int. Positions beyond int range
/// therefore fit, but a single Length is capped at int.MaxValue.
/// </summary>
internal class FontTableRecord
{
    public int Ordinal;
    public long Offset;
    public int Length;
    public long Capacity;
}

/// <summary>
/// The field stores an array reference, so every holder of the same DataBlock or array sees writes
/// to its bytes.
/// </summary>
internal sealed class DataBlock
{
    public byte[] Data;
}

/// <summary>
/// None is 0 and is the default. The other eleven kinds run from 1 to 11, with start and end kinds
/// paired for stream, document, sequence and mapping.
/// </summary>
internal enum YamlEventKind : int
{
    None = 0,
    StreamStart = 1,
    StreamEnd = 2,
    DocumentStart = 3,
    DocumentEnd = 4,
    Alias = 5,
    Scalar = 6,
    SequenceStart = 7,
    SequenceEnd = 8,
    MappingStart = 9,
    MappingEnd = 10,
    Comment = 11,
}

internal interface IElementVisitor
{
    void Visit(ContentElement element);
    void Visit(BlockElement element);
    void Visit(InlineElement element);
    void Visit(FrameElement element);
    void Visit(GroupElement element);
}

/// <summary>
/// All thirteen methods return object, and each takes its own args type.
/// </summary>
internal interface IValueVisitor
{
    object Visit(SessionArgs args);
    object NotifyConnection(ConnectionArgs args);
    object NotifyRequest(RequestArgs args);
    object NotifyResponse(ResponseArgs args);
    object NotifyMessage(MessageArgs args);
    object NotifyPacket(PacketArgs args);
    object NotifyFrame(FrameArgs args);
    object NotifyUpdate(UpdateArgs args);
    object NotifyPayment(PaymentArgs args);
    object NotifyStatus(StatusArgs args);
    object NotifyError(ErrorArgs args);
    object NotifyProgress(ProgressArgs args);
    object NotifyClose(CloseArgs args);
}

/// <summary>
/// In global-namespace code, an unqualified Converter names this delegate rather than
/// System.Converter. Members declared in the namespace are found before those imported by using
/// directives.
/// </summary>
internal delegate T1 Converter<T0, T1>(T0 input);

internal interface IDispatcher
{
    void Dispatch(DispatchItem item);
}

internal interface IDrawingScope
{
    void BeginScope();
    void EndScope();
}

/// <summary>
/// Block is 0, so a default LayoutMode is Block.
/// </summary>
internal enum LayoutMode : int
{
    Block = 0,
    Line = 1,
}

/// <summary>
/// IDisposable is in the inheritance list, so a viewport can be used in a using statement. Zoom is
/// a float, and bounds are a RectangleF.
/// </summary>
[ComVisible(true)]
[Config(ElementFlags.ReadWrite)]
internal interface IViewport : IBitmapDrawable, IRenderSession, IHasType, IDisposable
{
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetZoom();
    void SetZoom(float zoom);
}

/// <summary>
/// Each part is a string, JoinPart, string triple. The second overload adds an Encoding.
/// </summary>
internal interface ITextJoiner
{
    string Join(List<Tuple<string, JoinPart, string>> parts);
    string Join(List<Tuple<string, JoinPart, string>> parts, Encoding encoding);
}

/// <summary>
/// ToString is redeclared on the interface. Every class already has a public ToString from object,
/// so any implementer satisfies it without writing one.
/// </summary>
internal interface IDimension : IMetricsProvider
{
    TextAnnotationNode GetFormat();
    double GetValue();
    double GetScale();
    void SetScale(double scale);
    DimensionUnit GetUnit();
    string ToString();
}

internal interface ITypeResolver
{
    Type ResolveType(string name);
}

internal interface IEventHandler
{
    void Handle(OpenEvent item);
    void Handle(ContentEvent item);
    void Handle(CloseEvent item);
}

/// <summary>
/// The class constraint limits T0 to reference types, so null is a legal T0 for Get to return and
/// for Return to receive.
/// </summary>
internal interface IRepository<T0> where T0 : class
{
    T0 Get();
    bool Return(T0 item);
}

internal interface IResettable
{
    void Reset();
}

/// <summary>
/// Next is the only link, so from a node you can reach later nodes but not earlier ones. Kind is an
/// int code, and Text sits beside the four int edges.
/// </summary>
internal sealed class LayoutNode
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Kind;
    public string Text;
    public LayoutNode Next;
}

[ComVisible(true)]
[Config(ElementFlags.ReadWrite)]
internal interface ITimeSource
{
    TimeSpan GetDuration();
    void SetDuration(TimeSpan duration);
}

internal interface ILogger
{
    void Log(string message);
}

internal interface IBinder
{
    int GetCount();
    IMetricsSource2 GetOwner();
    KeyBase Bind(KeyBase[] keys, BindOptions options);
    bool IsBound();
}

internal interface IAttachable
{
    void Attach(AttachTarget target);
    void Detach(AttachTarget target);
}

/// <summary>
/// As a reference type, one GridPosition shared between holders shows updates to Row, Column and
/// Depth in all of them.
/// </summary>
internal sealed class GridPosition
{
    internal int Row;
    internal int Column;
    internal int Depth;
}

internal interface IValueHolder : IDomNode
{
    object GetValue();
    void SetValue(object value);
}

/// <summary>
/// Mark comes in a no-argument form and a form taking a position. Advance returns an int while Skip
/// returns nothing.
/// </summary>
internal interface IIndexer
{
    void Rewind();
    int Advance(int count);
    int GetCurrent();
    int GetLimit();
    void Mark(int position);
    void Mark();
    void Skip(int count);
    void Seek(int position);
    int GetPosition();
    string GetName();
}

/// <summary>
/// NoVenture is 0, so a default LicenseState is NoVenture rather than Evaluation or Licensed.
/// </summary>
internal enum LicenseState : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}

/// <summary>
/// The enum is backed by uint so the large constants fit without a sign bit. Unknown is 0 and is
/// the default.
/// </summary>
internal enum PlatformId : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

internal interface IGenericAccessor : IAccessor, IValueAccessor
{
    object GetValue<T>();
    bool HasValue();
    object GetDefault();
}

internal interface IDataSource2
{
    ColorSpace2 GetSource();
}

internal interface IShapeRenderer
{
    void DrawShape(ShapeInfo shape, ShapeInfo clip, ShapeStyle style, PointF location, SizeF size);
}

/// <summary>
/// Values are stored as a byte. Numeric order is not grouped by signedness or width: BigInt64 sits
/// at 3 between Int32 and Float32, and the unsigned kinds start at 6.
/// </summary>
internal enum TypedArrayKind : byte
{
    Int8 = 0,
    Int16 = 1,
    Int32 = 2,
    BigInt64 = 3,
    Float32 = 4,
    Float64 = 5,
    Uint8 = 6,
    Uint8C = 7,
    Uint16 = 8,
    Uint32 = 9,
    BigUint64 = 10,
}

/// <summary>
/// Each metadata string has its own getter and setter. IDisposable lets a using block release the
/// store.
/// </summary>
internal interface IDocumentStore : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetCreator();
    void SetCreator(string creator);
    bool IsOpen();
    void SetOpen(bool open);
}

/// <summary>
/// Pt is 0, so default(CssUnit) is Pt, not None. An unset unit reads as points unless code sets it
/// to None, which is 9.
/// </summary>
internal enum CssUnit : int
{
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9,
}

internal interface IFontSource
{
    FontMetrics GetMetrics();
    Stream GetStream();
    int GetIndex();
    bool IsSubset();
}

internal enum FitMode : int
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}

internal interface IFactory<T0>
{
    IResettable6<T0> Create();
}

internal interface ITextRange : IDisposable, INameProvider
{
    int GetStart();
    int GetEnd();
    int GetLength();
    int Peek();
    void Reset();
    int Read();
    int Read(int count);
    string GetSubstring(int start, int length);
}

/// <summary>
/// NoTag is 0, so it is what an uninitialized LayoutTagKind holds.
/// </summary>
internal enum LayoutTagKind : int
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}

/// <summary>
/// Values is static readonly, so the array reference cannot change after type initialization,
/// though its elements still can.
/// </summary>
internal static class FontTables
{
    internal static readonly int[] Values;
}

internal interface IRenderTarget
{
    void Accept(ITextWriter2 writer);
}

internal sealed class ImageBuffer
{
    public byte[] Bytes;
}

internal interface IStrokeStyle
{
    IByteValue GetBrush();
    float GetWidth();
    void SetWidth(float width);
    void Apply(IPathBuilder6 path, float x, float y);
}

/// <summary>
/// The 26 members run without gaps from 0 to 25, so an int cast can index a 26-slot array.
/// </summary>
internal enum TextPropertyKind : int
{
    AlternativeLanguage = 0,
    Bold = 1,
    Baseline = 2,
    BookmarkLinkTarget = 3,
    Capitalization = 4,
    IsDirty = 5,
    HasSpellingError = 6,
    Italics = 7,
    Kerning = 8,
    Kumimoji = 9,
    Language = 10,
    NoProofing = 11,
    NormalizeHeights = 12,
    SmartTagsClean = 13,
    SmartTagID = 14,
    Spacing = 15,
    Strikethrough = 16,
    FontSize = 17,
    Underline = 18,
    Fill = 19,
    Outline = 20,
    HighlightColor = 21,
    LatinFont = 22,
    EastAsianFont = 23,
    SymbolFont = 24,
    ComplexScriptFont = 25,
}

/// <summary>
/// Invoke is overloaded by how many type arguments the Action takes, from none to three, and every
/// overload returns object.
/// </summary>
internal abstract class ActionInvoker
{
    public abstract object Invoke(Action action);
    public abstract object Invoke<T>(Action<T> action);
    public abstract object Invoke<T1, T2>(Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(Action<T1, T2, T3> action);
    public abstract object CallMethod(object target, string methodName);
    public abstract WrappedObject Wrap(object value);
}

/// <summary>
/// The type parameters run opposite to Converter: Selector takes a T1 and returns a T0, while
/// Converter takes a T0 and returns a T1.
/// </summary>
internal delegate T0 Selector<T0, T1>(T1 input);

/// <summary>
/// Clone2 returns IPropertyMap, while the inherited IPropertyNode.Clone returns only IPropertyNode,
/// so a map offers a typed copy beside the untyped one.
/// </summary>
internal interface IPropertyMap : IPropertyDictionary, IDomNode, IPropertyNode, IEnumerable<KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable
{
    ITextValue2 GetRootNode2();
    IDocumentRoot GetOwner3();
    IPropertyMap Clone2();
    IPropertyMap GetParent();
    IPathSource GetMetadata2();
    IDoubleSet GetTarget();
}

/// <summary>
/// GetRegions groups rectangles under int keys, and DrawRect takes an int page of the same type.
/// </summary>
internal interface IPageTextLayer
{
    void DrawText(string text, PointF location);
    void DrawRect(int page, RectangleF rect);
    IDictionary<int, List<RectangleF>> GetRegions();
}

[ComVisible(true)]
[ElementMarker]
[DomName("XPathExpression")]
[Config(ElementFlags.ReadWrite)]
internal interface IXPathExpression
{
    [DomName("evaluate")]
    XPathResult evaluate(SourceItem contextNode, XPathNamespaceResolver resolver, object result);
}

internal interface IGraphicsState
{
    void ApplyTransform(IRenderSettings2 settings, IMeasurer measurer);
    void SetRotation(double rotation);
    void SetAlpha(double alpha);
    double GetScaleX();
    double GetScaleY();
    double GetRotation();
}

internal interface IPropertyNode
{
    IPropertyNode Clone();
    IPageLayout3 GetOwner();
    string GetName();
    IEncryptionSettings GetEncryption();
    IPropertyDictionary GetAttributes();
    IEditorState GetMetadata();
}

internal interface IDictionaryMember : IPageTree2
{
    IPropertyDictionary GetDictionary();
    List<IPageTree2> GetChildren();
}

internal interface IItemWrapper
{
    ItemData GetItem();
}

/// <summary>
/// Load has two overloads, and only the longer one takes the embedded flag. GetCodeToNameMap yields
/// int-to-string pairs, while GetNameToCodeMap yields int keys with object values.
/// </summary>
internal interface IGlyphSource
{
    int GetGlyphIndex(char c);
    void Load(Stream stream, bool closeStream);
    void Load(Stream stream, bool closeStream, bool embedded);
    IDictionary<int, IStyleApplier2> GetGlyphMap();
    IEnumerable<KeyValuePair<int, string>> GetCodeToNameMap();
    bool HasGlyphs();
    IEnumerable<KeyValuePair<int, object>> GetNameToCodeMap();
    int GetGlyphName(int code, string name);
}

/// <summary>
/// The edges are floats here, unlike the int edges of IntQuad and LayoutNode.
/// </summary>
internal interface IRectangleBounds
{
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
}

/// <summary>
/// Holds a System.Xml XmlNode through a getter and a setter, plus HasNode, which takes a node to
/// test.
/// </summary>
internal interface IXmlNodeHolder
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool HasNode(XmlNode node);
}
