/// <summary>
/// Declares shared contracts and plain types: interfaces for documents, styling, drawing, DOM
/// scripting, compression, HTTP and id maps, plus a few enums, abstract base classes, field-only
/// data classes and one delegate. No member has a body, so behaviour, call order and shared state
/// all live in the implementing or deriving types; the only values fixed here are the enum
/// constants. Some interfaces build on others, such as IIndexedIdMap on IIdMap and IScalable2 on
/// IStatistics, and ILayoutInfo returns the LayoutFlags bit set declared further down. Members
/// marked DomName carry a script-facing name that differs from their C# name.
/// </summary>
internal interface IShadingStops : IBindable, IDocumentObject, System.IDisposable {
    /// <summary>
    /// Both items of the returned pair have the same shape: a jagged array whose entries each pair
    /// an (int, float, int) triple with an (IStopColor, float, Color) triple. SetStops takes
    /// exactly that type, so a value read here can be handed straight back.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<IStopColor, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<IStopColor, float, System.Drawing.Color>>[][]> GetStops();
    void SetStops(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<IStopColor, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<IStopColor, float, System.Drawing.Color>>[][]> stops);
    System.Collections.Generic.List<IDocumentObject> GetLayers();
    void SetLayers(System.Collections.Generic.List<IDocumentObject> layers);
    float[] GetWeights();
    void SetWeights(float[] weights);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    float[] GetScales();
    void SetScales(float[] scales);
    int GetRows();
    void SetRows(int rows);
    int GetColumns();
    void SetColumns(int columns);
    System.Tuple<int, ISelectionRange> GetSelection();
    void SetSelection(System.Tuple<int, ISelectionRange> selection);
    System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> GetRegions();
    void SetRegions(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Drawing.RectangleF, System.Drawing.Color>> regions);
}

/// <summary>
/// None is zero, so a field or variable of this type that is never assigned reads as None.
/// </summary>
internal enum SizeFilter : int {
    None = 0,
    Small = 1,
    All = 2,
}

/// <summary>
/// Any is zero and therefore the default; the other five are plain alternatives with no flag
/// combinations.
/// </summary>
internal enum ScalarStyle : int {
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

/// <summary>
/// Convert returns object, so every caller must cast the result to the type it expects.
/// </summary>
internal abstract class NodeConverter {
    public abstract object Convert(ContextHolder holder, IVisitContext context);
}

/// <summary>
/// Visit is overloaded by parameter type, and the compiler picks the overload from the argument's
/// static type. A value held in a more general variable will not reach one of these overloads
/// without a cast.
/// </summary>
internal interface IRuleVisitor {
    void Visit(TableExtractor extractor);
    void Visit(ITextNode node);
    void Visit(TableCellElement2 cell);
}

/// <summary>
/// Enabled and visible are separate getter/setter pairs, so either can change without touching the
/// other.
/// </summary>
internal interface IVisibilityState : IBindable, IDocumentObject, System.IDisposable {
    bool GetEnabled();
    void SetEnabled(bool value);
    bool GetVisible4();
    void SetVisible4(bool value);
}

internal interface ITextOutput {
    System.IO.TextWriter GetWriter();
}

/// <summary>
/// Receives the argument values rather than their types, so the constructor has to be chosen from
/// what was actually passed.
/// </summary>
internal interface IConstructorResolver {
    System.Reflection.ConstructorInfo FindConstructor(System.Type type, object[] arguments);
}

internal interface IEnvironment {
    NodeKind2 GetContext();
    MemberKind GetSettings();
    AstNode GetLogger();
    bool IsReady();
    Expression4 GetCache();
    NodeSequence GetResources();
}

/// <summary>
/// Resolve and ResolveMap return object rather than the generic type, so callers cast. IndexOf
/// yields an int position of the kind RemoveAt accepts.
/// </summary>
internal interface IRegistry : ICollectionLike, IPropertyAccessor {
    object Resolve<T>();
    object ResolveMap<TKey, TValue>();
    int IndexOf(string name);
    void RemoveAt(int index);
    bool Contains(string name);
    object GetValue();
}

/// <summary>
/// Any method or lambda matching this signature can be bound. The converters arrive as a lazy
/// IEnumerable, which may be enumerated more than once.
/// </summary>
internal delegate IContextualHandler ItemFormatter(IBinder binder, ITypeMapper mapper, System.Collections.Generic.IEnumerable<IJsonConverter> converters, int depth);

/// <summary>
/// Only getters are declared, so neither point list can be replaced through this interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority((PriorityLevel)3)]
internal interface IAnimatedPath {
    [DomName("points")]
    PointList Points2 {
        get;
    }
    [DomName("animatedPoints")]
    PointList AnimatedPoints2 {
        get;
    }

}

/// <summary>
/// Adds node creation, merging, querying and lookup on top of IResourceStore.
/// </summary>
internal interface IDomNodeFactory : IResourceStore {
    string GetName();
    int GetChildCount();
    CounterCollection GetRoot();
    CssStyleDeclaration CreateNode(Element6 element, DataType2 type);
    CssStyleDeclaration MergeNodes(CssStyleDeclaration first, CssStyleDeclaration second);
    CssStyleDeclaration CreateChild(DocumentContext document, string name);
    CssStyleDeclaration CreateWrapper(Element6 element);
    CssValue Query(ValueKind3 kind);
    System.Collections.Generic.List<ICssFontFaceRule> SelectAll(IDocumentStyles styles);
    System.Collections.Generic.Dictionary<IDomKey, CssStyleDeclaration> GetNodeMap(DocumentContext document);
    /// <summary>
    /// Keys are System.Tuple values, which compare component by component. Two separately built
    /// tuples with equal parts, such as (1, 2, "a"), therefore find the same entry.
    /// </summary>
    System.Collections.Generic.Dictionary<System.Tuple<int, int, string>, CssStyleDeclaration> GetIndexedNodes(DocumentContext document);
    CssStyleDeclaration FindNode(DocumentContext document, string name, IDomKey key);
    CssStyleDeclaration GetNodeAt(DocumentContext document, int index);
    bool HasNode(IDomKey key);
    bool IsEmpty();
    /// <summary>
    /// The two Lookup overloads differ only in parameter order, so swapping the arguments silently
    /// selects the other overload instead of failing to compile.
    /// </summary>
    ICssStyleDeclaration Lookup(string name, Element6 element);
    ICssStyleDeclaration Lookup(Element6 element, string name);
    string Normalize(string value);
}

/// <summary>
/// SetFont takes System.Drawing.FontStyle, a flags enum, so Bold and Italic can be passed together
/// as one value.
/// </summary>
internal interface IDrawingContext {
    void MoveTo(float x, float y);
    void BeginText();
    void SetFont(FontData2 font, float size, System.Drawing.FontStyle style, string name);
    void EndText();
    void ShowText(string text);
    void Fill();
    void DrawText(System.Drawing.RectangleF bounds, ColorValue6 color, string text);
    void DrawImage(ImageElement5 image, string name);
}

internal interface IValueHolder6 {
    object GetValue();
}

internal interface INamed3 {
    string GetName();
}

/// <summary>
/// Scale returns an IVector2, so calls can be chained; GetValueAt addresses entries by row and
/// column.
/// </summary>
internal interface IVector2 {
    string GetLabel();
    IVector2 Scale(float factor);
    float GetMagnitude();
    float GetValueAt(int row, int column);
    float GetDelta(int from, int to);
}

/// <summary>
/// Pairs a first and last index with left and right line arrays, dimensions, segments and start and
/// end resource pairs.
/// </summary>
internal interface ITextLayout : IBindable, IDocumentObject, System.IDisposable {
    int GetFirstIndex();
    int GetLastIndex();
    ILine[] GetLeftItems();
    ILine[] GetRightItems();
    float GetWidth();
    float GetHeight();
    ISegment[] GetSegments();
    ResourcePair GetStart();
    ResourcePair GetEnd();
    bool IsClosed();
}

/// <summary>
/// The three BuildStyle overloads take source and target glyphs as Glyph arrays, uint code arrays
/// or uint-keyed dictionaries. GetRules and GetImports are internal abstract, so only types in this
/// assembly can override them.
/// </summary>
internal abstract class StyleBuilder {
    public abstract ElementBase5 GetDefaultStyle();
    public abstract ElementBase5 GetActiveStyle();
    public abstract ElementBase5 BuildStyle(Glyph[] source, Glyph[] target, string name);
    public abstract ElementBase5 BuildStyle(uint[] source, uint[] target, string name);
    public abstract ElementBase5 BuildStyle(System.Collections.Generic.IDictionary<uint, Glyph> source, System.Collections.Generic.IDictionary<uint, Glyph> target, string name);
    internal abstract FontFormat2[] GetRules();
    internal abstract FontFormat2[] GetImports();
}

/// <summary>
/// Alias is zero and is what an unassigned value reads as.
/// </summary>
internal enum NodeKind5 : int {
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}

/// <summary>
/// Current is a method, not a property, so implementations may compute the value on each call.
/// </summary>
internal interface IIterator<T> {
    bool IsEmpty();
    T Current();
    void Reset();
}

internal interface IFilter2 {
    void Include(string pattern);
    void Exclude(string pattern);
}

/// <summary>
/// Request and response are System.Net types, and the caller supplies the body and output streams.
/// </summary>
internal interface IHttpTransport {
    string Encode(string value);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream body);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}

/// <summary>
/// All fields are public and mutable. Offset, Size and Flags are unsigned, so subtracting a larger
/// value from a smaller one wraps around in the default unchecked context instead of going
/// negative.
/// </summary>
internal sealed class HeaderInfo {
    public string Name;
    public uint Offset;
    public uint Size;
    public uint Flags;
}

internal interface IDirectiveHandler {
    void Handle(BinaryOperation operation);
    void Handle(ICssFontFaceRule rule);
}

/// <summary>
/// CompressionMode chooses between compressing and decompressing. The WrapStream overload without a
/// leaveOpen argument leaves that choice to the implementation.
/// </summary>
internal interface ICompressionFactory {
    IMessageStream GetCompressor();
    IMessageStream GetCompressor(System.IO.Stream stream);
    CompressionStream CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    WrappedStream WrapStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    WrappedStream WrapStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    TransformStream CreateTransform(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    ByteSink CreateSink(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}

/// <summary>
/// Gradient stops, weights and offsets are separate arrays; nothing declared here ties their
/// lengths together.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority((PriorityLevel)3)]
internal interface IModelBuffer : IDocumentSession2, ITypedObject, System.IDisposable {
    GradientStop[] GetNodes();
    void SetNodes(GradientStop[] nodes);
    float[] GetWeights();
    void SetWeights(float[] weights);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
}

internal interface IHandleProvider {
    ILogger2 GetLogger();
}

/// <summary>
/// Most members address one glyph by index. GetSubPath takes a start and end index, and GetDistance
/// a from and to index.
/// </summary>
internal interface IGlyphPath {
    System.Drawing.PointF GetOrigin();
    float[] GetWidths();
    GlyphOutline GetGlyph(int index);
    System.Drawing.Drawing2D.GraphicsPath GetPath(int index);
    System.Drawing.RectangleF GetBounds9();
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.Drawing2D.GraphicsPath GetOutline();
    System.Drawing.PointF GetStartPoint();
    System.Drawing.PointF GetEndPoint();
    void SetOrigin(System.Drawing.PointF origin);
    void MoveTo(float x, float y, bool relative);
    bool IsSet(int index);
    GlyphSource2 GetCurves();
    float GetLengthAt(int index);
    System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
    int GetCountAt(int index);
    int GetCount();
    int GetDistance(int from, int to);
}

internal interface IStringTransformer2 {
    string Transform(string value);
}

internal interface IIndexedLoader {
    void Load(System.Collections.Generic.Dictionary<int, IDualStream> streams);
    void Load(System.Collections.Generic.Dictionary<int, IStyleLoadAlt> styles);
}

/// <summary>
/// The class constraint limits T to reference types, so an IFlaggedItem&lt;int&gt; is rejected at
/// compile time.
/// </summary>
internal interface IFlaggedItem<T> : IReferenceHolder<T> where T : class {
    bool GetIsDirty();
    void SetIsDirty(bool value);
    bool GetIsLocked();
    void SetIsLocked(bool value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
}

internal interface IResourceLoader2 : IScopeFactory, System.IDisposable {
    FunctionDefinition Load(Hyperlink2 link);
}

/// <summary>
/// Every field starts at zero. Size, offsets, length, capacity, position, checksum and timestamp
/// are long, so values above int.MaxValue fit; counts, stride, depth and mode stay int.
/// </summary>
internal sealed class RecordHeader2 {
    public int Id;
    public long Size;
    public int Flags;
    public long Offset;
    public long Length;
    public long Capacity;
    public long Position;
    public long Checksum;
    public long Timestamp;
    public int Count;
    public int Stride;
    public int Depth;
    public int Mode;
}

internal abstract class HeaderWriter {
    public abstract void ApplyHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}

/// <summary>
/// Payload is null until assigned, so readers must check before taking its length.
/// </summary>
internal sealed class DataBlock2 {
    public byte[] Payload;
}

/// <summary>
/// Create&lt;T&gt; returns object, so callers cast to T.
/// </summary>
internal interface IFactory5 : ICollectionLike, IPropertyAccessor {
    object Create<T>();
    bool IsReady();
}

internal interface IAttachable : System.IDisposable {
    void Attach(IVisitor7 visitor);
}

/// <summary>
/// The single abstract Map is the only member a subclass must supply.
/// </summary>
internal abstract class IndexMapper {
    public abstract int Map(int index);
}

internal abstract class NamedElement2 : FunctionObject {
    internal abstract string GetName();
}

/// <summary>
/// The second Write overload adds an offset and count for writing part of the value.
/// </summary>
internal interface IBufferWriter : IBufferSink {
    void Write(object value, IRange range);
    void Write(object value, int offset, int count, IRange range);
}

/// <summary>
/// The queue's element type is fixed to IByteBuffer.
/// </summary>
internal abstract class SharedQueue {
    internal abstract Queue2<IByteBuffer> GetQueue();
}

/// <summary>
/// Combines events, storage, timers and view access with the window members below.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[Priority((PriorityLevel)3)]
internal interface IWindow : IEventDispatcher, IEventSource, IStorageHost, ITimers, IDefaultViewHost, IDocumentView2, System.IDisposable {
    /// <summary>
    /// Window2 and Self2 both return IWindow, like the DOM window and self properties.
    /// </summary>
    [DomName("window")]
    IWindow Window2 {
        get;
    }
    [DomName("self")]
    IWindow Self2 {
        get;
    }
    [DomName("document")]
    DocumentContext Document2 {
        get;
    }
    [DomName("name")]
    string Name2 {
        get;
        set;
    }
    [DomName("location")]
    ILocation Location2 {
        get;
    }
    [DomName("top")]
    IWindow Top3 {
        get;
    }
    [DomName("opener")]
    IWindow Opener2 {
        get;
    }
    [DomName("parent")]
    IWindow Parent2 {
        get;
    }
    [DomName("frameElement")]
    Element6 FrameElement2 {
        get;
    }
    [DomName("alert")]
    void Alert(string message);
    [DomName("confirm")]
    bool Confirm(string message);
    [DomName("prompt")]
    string Prompt(string message, string defaultValue);
    /// <summary>
    /// The script names btoa and atob are the DOM window methods for Base64 encoding and decoding.
    /// </summary>
    [DomName("btoa")]
    string Btoa(string data);
    [DomName("atob")]
    string Atob(string data);
    [DomName("localStorage")]
    IStorage LocalStorage2 {
        get;
    }
    [DomName("matchMedia")]
    IMediaQuery MatchMedia(string query);
}

/// <summary>
/// The language requires result to be assigned on every return path, including when the method
/// returns false.
/// </summary>
internal interface IExceptionHandler {
    bool TryHandle(ExecutionContext context, System.Exception exception, out IHandlerResult result);
}

/// <summary>
/// All four statistics are double. IScalable2 inherits them.
/// </summary>
internal interface IStatistics {
    double GetMinimum();
    double GetMaximum();
    double GetAverage();
    double GetSum();
}

internal interface IGridProvider {
    IGraphicsContext3 GetCell(int row, int column);
}

/// <summary>
/// Overloads ending in a name string return RenderOutcome, the rest
/// IStyleResultSet&lt;Context4&gt;. With a string first argument, Create(s, options, config)
/// returns the result set, Create(s, options, config, "n") returns RenderOutcome, and Create(s,
/// "base", options, config) takes the baseUri overload and returns the result set.
/// </summary>
internal interface ITemplateFactory {
    RenderOutcome Create(Context4 context, IStyleOptions options, Config config, string name);
    RenderOutcome Create(Hyperlink2 link, IStyleOptions options, Config config, string name);
    RenderOutcome Create(Hyperlink2 link, IStyleSource source, IStyleOptions options, Config config, string name);
    RenderOutcome Create(string content, IStyleOptions options, Config config, string name);
    RenderOutcome Create(string content, IStyleSource source, IStyleOptions options, Config config, string name);
    RenderOutcome Create(string content, string baseUri, IStyleOptions options, Config config, string name);
    RenderOutcome Create(string content, string baseUri, IStyleSource source, IStyleOptions options, Config config, string name);
    IStyleResultSet<Context4> Create(Context4 context, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(Hyperlink2 link, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(Hyperlink2 link, IStyleSource source, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(string content, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(string content, IStyleSource source, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(string content, string baseUri, IStyleOptions options, Config config);
    IStyleResultSet<Context4> Create(string content, string baseUri, IStyleSource source, IStyleOptions options, Config config);
}

/// <summary>
/// The second Apply overload adds a float factor.
/// </summary>
internal interface IStyleApplier {
    void Apply(IStyleTarget target);
    void Apply(IStyleTarget target, float factor);
}

/// <summary>
/// Keys are uint. GetKey returns one key for an entry while GetKeys returns a list for it, and
/// GetSlot maps a key to an int.
/// </summary>
internal interface IIdMap {
    CharCodeEntry GetItem(uint key);
    uint GetKey(CharCodeEntry entry);
    System.Collections.Generic.List<uint> GetKeys(CharCodeEntry entry);
    System.Collections.Generic.List<uint> GetAllKeys();
    void SetItem(uint key, CharCodeEntry entry);
    void Clear();
    void Compact();
    void Flush();
    bool ContainsKey(uint key);
    int GetSlot(uint key);
    bool Remove(uint key);
    int GetCount();
    void Reset();
}

/// <summary>
/// Wraps a System.Xml.XmlNode with append and child-test operations.
/// </summary>
internal interface IXmlNodeHolder {
    System.Xml.XmlNode GetNode();
    void AppendNode(System.Xml.XmlNode node);
    bool HasChild(System.Xml.XmlNode node);
}

internal interface IServiceHost2 {
    NodeKind2 GetContext();
    ExpressionSource GetSession();
    AstNode GetLogger();
    ClassBodyNode GetConfig();
    NodeList<DecoratorExpression> GetQueue();
    NodeSequence GetResources();
}

/// <summary>
/// Default is zero and is what an unassigned value reads as.
/// </summary>
internal enum ZoomMode : int {
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}

internal abstract class RenderBase2 : ElementContainer2 {
    public abstract void Render(IGraphicsBackend backend, IDocumentObject target, IRenderContext context);
}

internal interface IColorMapper2 {
    ChainedScope Map(ElementBase4 element, ChainedScope scope);
}

/// <summary>
/// Unknown sits apart from the contiguous 0 to 6 run, so code treating the known kinds as a dense
/// range must test Unknown separately.
/// </summary>
internal enum ColorProfileType : int {
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}

/// <summary>
/// GetGraph exposes the underlying IDistanceMetric&lt;T&gt;, and Distance compares two clusters.
/// </summary>
internal interface IDistanceMetric2<T> {
    IDistanceMetric<T> GetGraph();
    double Distance(Cluster<T> first, Cluster<T> second);
}

/// <summary>
/// All eight members are read-only doubles. The DOM standard derives left and right as the smaller
/// and larger of x and x + width; for example x 10 and width -4 give left 6 and right 10. Top and
/// bottom follow the same rule with y and height.
/// </summary>
[Scriptable]
[DomName("DOMRectReadOnly")]
internal interface IDOMRectReadOnly {
    [DomName("x")]
    double X4 {
        get;
    }
    [DomName("y")]
    double Y3 {
        get;
    }
    [DomName("width")]
    double Width4 {
        get;
    }
    [DomName("height")]
    double Height4 {
        get;
    }
    [DomName("left")]
    double Left3 {
        get;
    }
    [DomName("top")]
    double Top4 {
        get;
    }
    [DomName("right")]
    double Right3 {
        get;
    }
    [DomName("bottom")]
    double Bottom3 {
        get;
    }

}

internal interface IShapeDrawer {
    void Draw(GroupElement2 source, GroupElement2 target, Canvas2 canvas, System.Drawing.PointF location, System.Drawing.SizeF size);
}

internal interface ITokenSource {
    FlaggedValue GetRoot();
    System.Func<object, System.Collections.Generic.IEnumerable<string>> GetSplitter();
}

/// <summary>
/// Solid is zero and is the default for an unassigned value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority((PriorityLevel)3)]
internal enum BrushKind : int {
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}

internal interface IBlender {
    IBlendResult Blend(int mode, IBlendResult source, FactoryBase2 factory, ChainedScope scope);
}

internal interface IAnimator {
    ITypedValue GetTarget();
    float GetOpacity();
    void SetOpacity(float opacity);
    void Resize(IPathContext context, float width, float height);
}

internal interface IPointValues : IArrayHolder {
    PdfImage GetPoints();
    double[] GetValues();
}

/// <summary>
/// Extends the thirteen IIdMap members with seven of its own. Store is chosen by argument type: 5
/// binds to int, 5u to uint, 'a' to char and 5L to long, while a byte or short argument goes to the
/// int overload.
/// </summary>
internal interface IIndexedIdMap : IIdMap {
    int GetIndex(uint key);
    uint GetKeyAt(int index);
    System.Collections.Generic.List<uint> GetKeysAt(int index);
    void Store(uint key, int value);
    void Store(uint key, uint value);
    void Store(uint key, char value);
    void Store(uint key, long value);
}

/// <summary>
/// Each constant carries its lowercase script-facing string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("ShadowRootMode")]
[Priority((PriorityLevel)3)]
internal enum ShadowMode : int {
    [DomName("open")]
    Open = 0,
    [DomName("closed")]
    Closed = 1,
}

internal interface IStyleDictionary {
    System.Collections.Generic.SortedDictionary<string, AnalyzerBase.IStyleEntry> GetNamedEntries();
    IStyleDefinition GetDefinition();
}

/// <summary>
/// Has the same three signatures as IHttpTransport but is a separate type, so an object
/// implementing one cannot be used as the other unless it implements both.
/// </summary>
internal interface IHttpEndpoint {
    string Encode(string value);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream body);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}

internal interface ITreeNode2 : INode2 {
    INamedNodeCollection GetRoot();
    System.Collections.Generic.List<INode2> GetChildren2();
}

internal interface IIdNameTable {
    uint[] GetIds();
    System.Collections.Generic.IDictionary<int, string> GetNames();
}

internal interface IValidatable {
    bool IsValid();
}

/// <summary>
/// Composite values are unions of the single bits: Location = X | Y = 1 | 2 = 3, Size = Width |
/// Height = 4 | 8 = 12, All = 15. HasFlag(Location) is true only when both X and Y are set.
/// </summary>
[System.Flags]
internal enum LayoutFlags : byte {
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15,
}

internal interface IBufferProvider {
    BrushValue GetBuffer();
}

internal interface IStringTable2 {
    int GetCount();
    string GetName(int index);
    string GetValue(int index);
    string GetDescription(int index);
    string GetLabel(int index);
    string GetLabel(string key);
}

internal interface IAdapter {
    IAdapterResult Create(string name, ExportKey key);
    IWrappedAdapter Wrap(ExecutionContext context, IAdapterResult result);
}

internal interface IStartable {
    void Start();
    void Stop();
}

internal interface ICodec3 {
    IResolver3 GetResolver();
    PdfObjectType GetFilter();
    bool Contains(ITextReader reader);
    bool Contains(byte[] data);
    bool Accept(IBinaryStream stream);
    bool TryParse(byte[] data, ITextReader reader, out PdfObject result);
    bool IsOpen();
    void SetIsOpen(bool value);
}

/// <summary>
/// Holds a front and a back ComparableValue alongside capacity, offset, stride and an active flag.
/// </summary>
internal interface IRingBuffer : IRingBase, IBindable, IDocumentObject, System.IDisposable {
    int GetCapacity();
    void SetCapacity(int capacity);
    ComparableValue GetBuffer();
    void SetBuffer(ComparableValue buffer);
    bool GetIsActive();
    void SetIsActive(bool value);
    int GetOffset();
    void SetOffset(int offset);
    int GetStride();
    void SetStride(int stride);
    ComparableValue GetBackBuffer();
    void SetBackBuffer(ComparableValue buffer);
}

/// <summary>
/// Name has only a getter; Rename is the declared way to change it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSKeyframesRule")]
[Priority((PriorityLevel)3)]
internal interface ICSSKeyframesRule : ICssRule {
    string Name {
        get;
    }
    ICssRuleList CSSRules {
        get;
    }
    void Rename(string name);
    void AppendRule(string rule);
    ICssKeyframeRule FindRule(string key);
}

internal abstract class NamedNodeBase : ColorTableWriter {
    internal abstract string GetName();
}

/// <summary>
/// Href and Media are plain getters, while StyleSheet alone carries NullableResult.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSImportRule")]
[Priority((PriorityLevel)3)]
internal interface ICSSImportRule : ICssRule {
    [DomName("href")]
    string Href {
        get;
    }
    [DomName("media")]
    IStringList Media {
        get;
    }
    [DomName("styleSheet")]
    [NullableResult]
    ICssStyleSheet StyleSheet {
        get;
    }

}

internal interface IRuleCollection {
    AnnotatedPage GetItemAt(int index);
    AnnotatedPage GetRule(int index);
    bool HasRule(int index);
    AnnotatedPage GetAll();
    INumericValue GetSize();
}

internal interface IElementFactory3 {
    Element6 CreateElement(ElementContext2 context, DocumentContext document);
    AttributeNode2 CreateRange(ElementContext2 context, DocumentContext document);
    FontHandle2 SetAttribute(EventListenerHost host, string value);
    FontHandle2 SetAttribute(EventListenerHost host, object value);
}

/// <summary>
/// Delimiter is a char and defaults to '\0'; Line, Column and Position are separate ints with no
/// declared relation.
/// </summary>
internal sealed class Token2 {
    public string Name;
    public int Line;
    public char Delimiter;
    public int Column;
    public int Position;
    public string Value;
}

internal interface ILayoutInfo : IBindable, IDocumentObject, System.IDisposable {
    LayoutFlags GetAlignment();
    LayoutFlags GetSizing();
    ComparableValue GetOuter();
    ComparableValue GetInner();
    ComparableValue GetClip();
    ComparableValue GetBounds8();
}

/// <summary>
/// Indices and Sizes are null until assigned, and Start and End are long, like Offset.
/// </summary>
internal sealed class BlockInfo {
    public int Id;
    public long Offset;
    public int Count;
    public System.Collections.Generic.List<int> Indices;
    public int[] Sizes;
    public long Start;
    public long End;
}

/// <summary>
/// Keys and values are object, so lookups use the keys' own Equals and GetHashCode.
/// </summary>
internal interface IValueStore {
    object GetValue(object key);
    void SetValue(object key, object value);
    IQueryProvider2 GetHandler();
    void SetHandler(IQueryProvider2 handler);
}

internal interface IFieldFactory {
    IDataRecord Create(byte kind, string name, string typeName, object value, object defaultValue, IFieldOptions options);
}

/// <summary>
/// Each member is an abstract override, so ValueBase3 already declares it and every concrete
/// subclass must supply its own version. Re-abstracting ToString keeps a subclass from inheriting
/// an existing implementation.
/// </summary>
internal abstract class DomNodeBase : ValueBase3 {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract override string Name();
    public abstract override void Attach(RenderContext2 context);
    public abstract override int IndexOf(string name);
    public abstract override string ToString();
}

/// <summary>
/// Redeclaring ToString here is satisfied by the public ToString every class inherits from object.
/// </summary>
internal interface IScalable2 : IStatistics {
    TextElement GetRange();
    double GetOffset();
    double GetScale();
    void SetScale(double scale);
    ScaleMatrix GetMatrix();
    string ToString();
}

internal interface IAttributeStore {
    bool Has(string name);
    void Set(string name, object value);
}

/// <summary>
/// Process receives the whole operator collection plus the index of the current text-show operator.
/// </summary>
internal interface ITextShowHandler {
    string GetText(ITextRenderingState state);
    bool IsSpace(ITextRenderingState state);
    System.Collections.Generic.Dictionary<int, string> GetFontNames(DraneZo.Text.FontCollection fonts);
    void Process(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, ITextRenderingState state);
}

/// <summary>
/// Inputs returns a List, so a caller holding it can add items directly as well as through
/// AddInput.
/// </summary>
internal interface IInputSource {
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs {
        get;
    }
    void AddInput(DraneZo.LowCode.IDataSource source);
}

internal interface IValueConverter4 {
    byte[] Serialize(CanvasElement element);
    object Deserialize(CanvasElement element);
    IMeasureResult Interpolate(CanvasElement element, string property, double progress);
    string InterpolateText(CanvasElement element, string property, double progress);
}

internal interface IFlowNode : PdfObject, INodeContainer {
    PdfObject GetParent();
    bool GetIsEmpty();
    void SetIsEmpty(bool value);
    Annotation3 GetOwner2();
    int GetDepth();
    int GetIndex();
    PdfObject GetNext();
    void SetNext(PdfObject next);
    bool GetIsClosed();
    void SetIsClosed(bool value);
    bool GetIsDirty();
    long GetTimestamp();
}

/// <summary>
/// Follows the DOM NodeIterator, where referenceNode and pointerBeforeReferenceNode record the
/// position, and nextNode and previousNode return null at either end.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("NodeIterator")]
[Priority((PriorityLevel)3)]
internal interface INodeIterator : ITreeWalker2, System.IDisposable {
    [DomName("referenceNode")]
    Node3 ReferenceNode {
        get;
    }
    [DomName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode {
        get;
    }
    [DomName("nextNode")]
    Node3 NextNode();
    [DomName("previousNode")]
    Node3 PreviousNode();
    [DomName("detach")]
    void Detach();
}
