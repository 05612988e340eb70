/// <summary>
/// Declares the contracts, delegates, enums and field-only data classes shared by a document, font,
/// style and rendering layer; none of the code here has behaviour, so every rule a caller relies on
/// lives in the implementing types. Several collection contracts (the property bag, style map and
/// colour space collection) extend the same chain of IDocumentCollection, PdfObject, IObjectNode
/// and a string-keyed enumeration of PdfObject values, so any of them can be walked as key/value
/// pairs. Members tagged with DomProperty or ComVisible expose .NET members under script-facing or
/// COM-facing names, and the sealed classes hold public or internal fields with no validation.
/// </summary>
internal interface IPropertyBag : IDocumentCollection, PdfObject, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    /// <summary>
    /// The key comes back as an ILabelledValue, even though enumerating the bag yields plain string
    /// keys.
    /// </summary>
    ILabelledValue GetKey();

    PdfObject GetValue();

    IBoolFlag GetEnabled();

    IBoolFlag GetVisible();

    /// <summary>
    /// IsDirect and IsIndirect are separate queries; nothing in the interface ties one to the
    /// negation of the other.
    /// </summary>
    bool IsDirect();

    bool IsIndirect();

    IBitmapData GetBitmap();
}

/// <summary>
/// Maps a ContentRef to an untyped object, so callers must cast the result to the type they expect.
/// </summary>
internal delegate object ObjectSelector(ContentRef reference);

internal interface IValueFormatter
{
    string Format(object value);

    FormatKind GetKind();
}

internal interface IStyleMap : IDocumentCollection, PdfObject, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    /// <summary>
    /// Each getter returns one resource sub-collection as its own IDocumentCollection; only the
    /// brushes use a separate list type.
    /// </summary>
    IDocumentCollection GetFonts();

    IDocumentCollection GetStyles();

    IDocumentCollection GetColors();

    IDocumentCollection GetPatterns();

    IDocumentCollection GetLayouts();

    IDocumentCollection GetShadings();

    IBrushList GetBrushes();

    /// <summary>
    /// Style entries are keyed by string in an ObservableMap.
    /// </summary>
    ObservableMap<string, StyleEntry> GetEntries();

    /// <summary>
    /// Each Add method returns the ILabelledValue the item is filed under; the Try methods below
    /// follow the usual Try pattern, returning a bool with the label in the out parameter.
    /// </summary>
    ILabelledValue AddNode(IDocumentNode2 node);

    ILabelledValue AddPage(IPageRenderer2 page);

    ILabelledValue AddTarget(IStyleTarget target);

    bool TryGetNode(IDocumentNode2 node, out ILabelledValue label);

    bool TryGetPage(IPageRenderer2 page, out ILabelledValue label);
}

internal interface IValueHolder4
{
    object GetValue();

    /// <summary>
    /// GetValue is untyped; Subscribe registers an IObserver on this holder.
    /// </summary>
    void Subscribe(IObserver observer);
}

/// <summary>
/// COM-visible and disposable; its only member reports which FillType the fill is.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.V3)]
internal interface IFill : System.IDisposable
{
    FillType Type
    {
        get;
    }
}

/// <summary>
/// The Type is passed separately from the instance, so a handler does not need to call GetType and
/// may be handed a type other than the runtime one.
/// </summary>
internal delegate void TypeHandler(object instance, System.Type type);

/// <summary>
/// The DomProperty tag exposes this as the CSSOM CSSKeyframesRule: Name is the animation name,
/// AppendRule takes the text of one keyframe rule, and DeleteRule and FindRule take a keyframe
/// selector string such as "from" or "50%".
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("CSSKeyframesRule")]
[ComVersionAttribute(ComVersion.V3)]
internal interface IKeyframesRule : ICssRule
{
    string Name
    {
        get;
    }

    CSSRuleList CSSRules
    {
        get;
    }

    void AppendRule(string rule);

    void DeleteRule(string key);

    ICssKeyframeRule FindRule(string key);
}

internal interface IIntRange : IBoxMetrics
{
    int GetMinimum();

    int GetMaximum();
}

/// <summary>
/// Mutable field bag: Position is a long while the other fields are int, so a position can exceed
/// the int range even when lengths and sizes cannot.
/// </summary>
internal sealed class BoxMetrics
{
    public int Id;

    public long Position;

    public int Length;

    public int X;

    public int Y;

    public int Width;

    public int Height;
}

/// <summary>
/// The four Render overloads differ only in the second argument; CreatePath builds a RenderedPath
/// that the last overload can draw.
/// </summary>
internal interface IPathRenderer2
{
    void Render(IDecoderContext context);

    void Render(IDecoderContext context, IDocumentContext2 document);

    void Render(IDecoderContext context, IStyledNode node);

    void Render(IDecoderContext context, RenderedPath path);

    RenderedPath CreatePath(IDocumentNode2 node, IDocumentContext2 document);

    int GetPathCount();
}

internal interface IItemMerger
{
    /// <summary>
    /// Takes a list of IShapeStyle plus an IMeasure and returns a list of MergedItem rather than
    /// changing the input list in place.
    /// </summary>
    System.Collections.Generic.List<MergedItem> Merge(System.Collections.Generic.List<IShapeStyle> styles, IMeasure measure);
}

internal interface INamedItemList
{
    string GetName();

    string GetDescription();

    string GetVersion();

    /// <summary>
    /// GetCount is the only size query, so loops over the int indexer take their bound from it;
    /// Find looks an item up by name instead.
    /// </summary>
    int GetCount();

    IMetadataSource this[int index]
    {
        get;
    }

    IMetadataSource Find(string name);
}

/// <summary>
/// One Draw method per item kind, so a target handles text, images, paths and groups through
/// separate calls.
/// </summary>
internal interface IRenderTarget2
{
    void DrawText(TextItem item);

    void DrawImage(ImageItem item);

    void DrawPath(PathItem item);

    void DrawGroup(GroupItem item);
}

/// <summary>
/// COM-visible with explicit values, so the numbers 0 to 2 are what COM clients see; renumbering
/// members would change meaning on that side.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.V3)]
internal enum FillType : int
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.V3)]
internal interface IStrokeStyle
{
    QueryRequest GetRequest();

    void SetRequest(QueryRequest request);

    ResourceResponse GetResponse();

    void SetResponse(ResourceResponse response);
}

/// <summary>
/// Redeclaring ToString makes it part of the contract; any public ToString on the implementing
/// class, including an override of object.ToString, satisfies it.
/// </summary>
internal interface IFontNameProvider : PdfObject
{
    string GetFullName();

    string GetValue();

    void SetValue(string value);

    string ToString();
}

internal interface IStartable
{
    /// <summary>
    /// The interface itself fixes no order between Start and Initialize, nor between Stop and
    /// Shutdown below.
    /// </summary>
    void Start();

    void Initialize();
}

internal interface IStoppable
{
    void Stop();

    void Shutdown();
}

/// <summary>
/// Combines IServiceProvider with IDisposable; by the IServiceProvider convention GetService
/// returns null for a service type it does not supply.
/// </summary>
internal interface IServiceHost : System.IServiceProvider, System.IDisposable
{
    IDrawVisitor GetVisitor();
}

internal interface IRecordList : INameProvider4, ICompare, System.Collections.Generic.IEnumerable<IFontMetrics2>, System.Collections.IEnumerable
{
    IFontMetrics2 GetFirst();

    IFontMetrics2 GetLast();

    /// <summary>
    /// GetFirstNode, GetLastNode and Find return System.Collections.Generic.LinkedListNode
    /// instances, which carry Next, Previous and List, so callers can walk from a found record to
    /// its neighbours.
    /// </summary>
    System.Collections.Generic.LinkedListNode<IFontMetrics2> GetFirstNode();

    IFontMetrics2 PopFirst();

    System.Collections.Generic.LinkedListNode<IFontMetrics2> GetLastNode();

    IFontMetrics2 PopLast();

    void Reset();

    IFontMetrics2 Peek();

    /// <summary>
    /// Copy returns the same interface, so a copy supports every member above.
    /// </summary>
    IRecordList Copy();

    void Sort();

    System.Collections.Generic.LinkedListNode<IFontMetrics2> Find(IFontMetrics2 item);
}

internal interface IValueBox
{
    object Clone();

    bool Equals(object other);
}

/// <summary>
/// With a plain char or int argument the compiler picks the non-nullable overload; the Nullable
/// overloads take effect when the argument is already a char? or int?.
/// </summary>
internal interface IStringConverter
{
    string ToText(char value);

    string ToText(System.Nullable<char> value);

    string ToText(int value);

    string ToText(System.Nullable<int> value);

    int ToCode(string text);

    int ToCode(char value);

    char ToChar(string text);

    string GetName();

    string GetEncodingName();
}

internal interface IColorSpaceCollection : IDocumentCollection, PdfObject, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    ILabelledValue GetKind();

    /// <summary>
    /// Defaults and overrides come back as two separate IPropertyBag2 instances.
    /// </summary>
    IPropertyBag2 GetDefaults();

    IPropertyBag2 GetOverrides();

    INumericValue GetCount();
}

/// <summary>
/// Every Encrypt and Decrypt overload takes the owning PdfObject alongside the data, so callers
/// must have that object at hand; each direction has overloads for byte arrays, strings and
/// streams.
/// </summary>
internal interface ICryptoHandler
{
    string GetPassword();

    void SetPassword(string password);

    /// <summary>
    /// Owner and user passwords are checked through separate methods, each returning a bool.
    /// </summary>
    bool CheckOwnerPassword(string password);

    bool CheckUserPassword(string password);

    IPermissionHolder GetPermissions();

    DraneZo.CryptoAlgorithm GetAlgorithm();

    bool IsEncrypted();

    void SetEncrypted(bool encrypted);

    byte[] Encrypt(byte[] data, PdfObject owner);

    string Encrypt(string text, PdfObject owner);

    System.IO.Stream Encrypt(System.IO.Stream stream, PdfObject owner);

    byte[] Decrypt(byte[] data, PdfObject owner);

    string Decrypt(string text, PdfObject owner);

    System.IO.Stream Decrypt(System.IO.Stream stream, PdfObject owner);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.V3)]
internal interface ISheetHolder
{
    IMediaRule Sheet
    {
        get;
    }
}

internal interface IContentSource2 : IFactoryBase, IOptionReader
{
    /// <summary>
    /// Create&lt;T&gt; returns object, not T, so callers still cast the result.
    /// </summary>
    object Create<T>();

    bool IsReady();
}

internal interface IDocumentPart
{
    void SetSection(DocumentSection section);

    DocumentSection GetSection();

    SectionInfo GetInfo();
}

internal interface ISyntaxReader
{
    SyntaxNode Read(DataKey key);
}

internal interface IContextAware
{
    void SetHandler(ElementHandler handler);
}

internal interface IPageWriter
{
    /// <summary>
    /// Writes to the supplied TextWriter and also returns a TypedValue; any services the writer
    /// needs come from the IServiceProvider argument.
    /// </summary>
    TypedValue Write(PageModel model, PageLayout layout, System.IO.TextWriter writer, System.IServiceProvider services);
}

/// <summary>
/// Each Add method returns the builder, so registrations chain, as in
/// builder.AddRule&lt;A&gt;().AddTransformer&lt;B&gt;(); the new() constraints require public
/// parameterless constructors on the registered types.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute(ComVersion.V1)]
internal interface IComponentBuilder
{
    IComponentBuilder AddRule<T>() where T : IRule, new();

    IComponentBuilder AddTransformer<T>() where T : Transformer, new();

    IComponentBuilder AddExtension<T>() where T : ComponentExtension, new();
}

internal interface IFontResolver
{
    ResolvedFont Resolve(FontRequest request);
}

/// <summary>
/// Open, Close and both Append overloads return the builder so calls chain; the second Append also
/// passes an IDocumentCollection of items.
/// </summary>
internal interface IFigureBuilder : IDocumentBuilder2
{
    IFigureBuilder Open(ILabelledValue label);

    IFigureBuilder Close();

    IFigureBuilder Append(ILabelledValue label);

    IFigureBuilder Append(ILabelledValue label, IDocumentCollection items);
}

internal interface ITextMetric
{
    int GetValue();

    string GetUnit();
}

internal interface ICultureProvider
{
    string GetCultureName();

    void SetCultureName(string name);

    /// <summary>
    /// GetCulture yields a System.Globalization.CultureInfo, while the name accessors work on its
    /// string name such as "en-US".
    /// </summary>
    System.Globalization.CultureInfo GetCulture();
}

internal interface IFlagHolder : IFlagSource
{
    void SetFlag(bool value);

    bool IsFlagSet();

    void ResetFlag();
}

/// <summary>
/// Value type: assigning a RasterHeader copies all three fields; Planes is an sbyte, so it holds
/// -128 to 127.
/// </summary>
internal struct RasterHeader
{
    public short BitsPerPixel;

    public sbyte Planes;

    public bool IsCompressed;
}

/// <summary>
/// Mutable field bag in which offsets, start, end, size and position are long while counts, ids and
/// flags are int.
/// </summary>
internal sealed class TableRecord
{
    public int Id;

    public long Offset;

    public int Length;

    public int Flags;

    public long Start;

    public long End;

    public int Count;

    public int Index;

    public int Kind;

    public long Size;

    public int Version;

    public long Position;
}

internal interface IPathFiller
{
    void Fill(PathShape shape, float opacity);

    void Fill(PathShape shape, ICanvas canvas);
}

/// <summary>
/// CanSerialize lets a caller test a type before picking this serializer; Deserialize and Serialize
/// both take the Type explicitly rather than inferring it from a value.
/// </summary>
internal interface IObjectSerializer
{
    bool CanSerialize(System.Type type);

    object Deserialize(IContentSource3 source, System.Type type);

    void Serialize(IAcceptor target, object value, System.Type type);
}

/// <summary>
/// Overloads cover seven template types, each with a Presentation plus name form and a SlideContext
/// plus name form; only text, image, shape and table templates add a SlideContext plus
/// IStreamProvider form, so a literal null last argument in those four is ambiguous and fails to
/// compile.
/// </summary>
internal interface IExpressionFactory
{
    ExpressionNode Create(Presentation presentation, TextTemplate template, string name);

    ExpressionNode Create(SlideContext context, TextTemplate template, string name);

    ExpressionNode Create(SlideContext context, TextTemplate template, IStreamProvider streams);

    ExpressionNode Create(Presentation presentation, NumberTemplate template, string name);

    ExpressionNode Create(SlideContext context, NumberTemplate template, string name);

    ExpressionNode Create(Presentation presentation, ColorTemplate template, string name);

    ExpressionNode Create(SlideContext context, ColorTemplate template, string name);

    ExpressionNode Create(Presentation presentation, ImageTemplate template, string name);

    ExpressionNode Create(SlideContext context, ImageTemplate template, string name);

    ExpressionNode Create(SlideContext context, ImageTemplate template, IStreamProvider streams);

    ExpressionNode Create(Presentation presentation, ShapeTemplate template, string name);

    ExpressionNode Create(SlideContext context, ShapeTemplate template, string name);

    ExpressionNode Create(SlideContext context, ShapeTemplate template, IStreamProvider streams);

    ExpressionNode Create(Presentation presentation, ListTemplate template, string name);

    ExpressionNode Create(SlideContext context, ListTemplate template, string name);

    ExpressionNode Create(Presentation presentation, TableTemplate template, string name);

    ExpressionNode Create(SlideContext context, TableTemplate template, string name);

    ExpressionNode Create(SlideContext context, TableTemplate template, IStreamProvider streams);
}

[ComVersionAttribute(ComVersion.V2)]
internal interface IDimensionHolder2
{
    /// <summary>
    /// The parameterless Create and the one taking a parent IGraphicsContext2 both return a new
    /// context.
    /// </summary>
    IGraphicsContext2 Create();

    IGraphicsContext2 Create(IGraphicsContext2 parent);
}

internal interface IOffsetSource : INodeFilter
{
    long GetOffset();
}

/// <summary>
/// Grid placement: row, column and their spans are ints, while width and height are floats set
/// independently.
/// </summary>
internal interface ILayoutNode2
{
    int GetColumn();

    void SetColumn(int column);

    int GetRow();

    void SetRow(int row);

    System.Collections.Generic.List<ILayoutNode2> GetChildren();

    void SetChildren(System.Collections.Generic.List<ILayoutNode2> children);

    int GetColumnSpan();

    void SetColumnSpan(int span);

    int GetRowSpan();

    void SetRowSpan(int span);

    ITextMeasurer GetMeasurer();

    void SetMeasurer(ITextMeasurer measurer);

    float GetWidth();

    void SetWidth(float width);

    float GetHeight();

    void SetHeight(float height);
}

internal interface IEventSink3
{
    void Handle(EventPayload payload);
}

/// <summary>
/// The four float fields give two points, matching the x1, y1, x2, y2 arguments of
/// IGradientFactory.Create, which takes doubles instead.
/// </summary>
internal sealed class ColorStops
{
    internal float X1;

    internal float Y1;

    internal float X2;

    internal float Y2;
}

/// <summary>
/// Values equal the TrueType/OpenType cmap subtable format numbers, so a raw format read from a
/// font can be cast directly; an unlisted number such as 3 casts to an undefined value that
/// Enum.IsDefined rejects.
/// </summary>
internal enum CmapFormat : int
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14
}

internal interface IGlyphRegistry : IStreamController
{
    /// <summary>
    /// Glyphs are looked up either by glyph index or by character code; GetKerning returns a string
    /// and accepts either two ints or two glyph objects.
    /// </summary>
    ILineGeometry GetByIndex(int index);

    ILineGeometry GetByCode(int code);

    IResourceLocator GetLocator();

    string GetKerning(int first, int second);

    string GetKerning(ILineGeometry first, ILineGeometry second);
}

/// <summary>
/// The DomProperty names expose this as the DOM DOMRectList with length and item; the index is a
/// uint, so negative indices cannot be passed.
/// </summary>
[InteropMarker]
[DomProperty("DOMRectList")]
internal interface IRectList
{
    [DomProperty("length")]
    uint Length
    {
        get;
    }

    [DomProperty("item")]
    IDomRect Item(uint index);
}

/// <summary>
/// Nothing in the class keeps Count in step with Segments.Length; whoever fills the object sets
/// both.
/// </summary>
internal sealed class SegmentData
{
    public Segment[] Segments;

    public SegmentKind Kind;

    public int Count;
}

internal interface IStringTable
{
    /// <summary>
    /// Add returns a uint, the same type that Get, Remove and Move take as an index.
    /// </summary>
    uint Add(FilterStep step);

    void Move(uint from, uint to);

    FilterStep Get(uint index);

    FilterStep Remove(uint index);

    FilterStep Create(FilterContext context, uint index);
}

internal interface IInterpolator
{
    double Interpolate(double start, double end, double amount);
}

internal interface INameProvider4
{
    string GetName();
}

/// <summary>
/// Colours arrive as strings and are turned into System.Drawing.Color through the supplied
/// resolveColor delegate.
/// </summary>
[ComVersionAttribute(ComVersion.V2)]
internal interface IGradientFactory
{
    IGradientStops Create(double x1, double y1, double x2, double y2, System.Func<string, System.Drawing.Color> resolveColor);
}

/// <summary>
/// The readonly modifier only stops the field being reassigned; elements of the array can still be
/// written.
/// </summary>
internal static class LookupTables3
{
    internal static readonly int[] Values;
}

internal interface IDrawingContext
{
    void Translate(float x, float y);

    /// <summary>
    /// BeginText and EndText are separate calls, and WriteText and SetFont sit between them in the
    /// member order.
    /// </summary>
    void BeginText();

    /// <summary>
    /// FontStyle is a flags enum, so Bold and Italic can be combined in one argument.
    /// </summary>
    void SetFont(FontHandle font, float size, System.Drawing.FontStyle style, string name);

    void EndText();

    void WriteText(string text);

    void Flush();

    void AddBookmark(System.Drawing.RectangleF bounds, TreeNode node, string title);

    void AddLink(LinkTarget target, string text);
}

internal interface IPathBuilder6
{
    IPathBuilder6 Clone();

    /// <summary>
    /// Build takes the target bounds, an IOptions and a clip flag; Clone returns the same interface
    /// so a copy can be built separately.
    /// </summary>
    BuiltPath Build(System.Drawing.RectangleF bounds, IOptions options, bool clip);

    bool IsEmpty();
}

internal interface IResourceProvider
{
    ResourceCache GetCache();
}

/// <summary>
/// Holds a single object, so storing a value type such as an int boxes it.
/// </summary>
internal sealed class ValueCarrier
{
    public object Value;
}

internal interface IStyleApplier2
{
    void ApplyFill(StyledElement element, RenderMode mode);

    void ApplyStroke(StyledElement element, RenderMode mode);

    void ApplyText(StyledElement element, RenderMode mode);
}

internal interface IPageHolder
{
    void SetSlots(SlotPair slots);

    SlotPair GetSlots();
}

internal interface IStreamSource2
{
    string GetPath();

    void Load(System.IO.Stream stream);

    void Load(string path);
}

/// <summary>
/// Contains is overloaded for a string and for a float start/end pair; Merge takes another
/// IRangeSet.
/// </summary>
internal interface IRangeSet
{
    void Reset();

    bool Contains(string value);

    bool Contains(float start, float end);

    void Normalize();

    void Merge(IRangeSet other);

    int GetCount();
}

/// <summary>
/// Sender and Args are both object, so readers cast them to the expected types.
/// </summary>
internal sealed class EventArgsHolder
{
    public object Sender;

    public object Args;

    public int Id;
}

internal interface IBufferFilter
{
    /// <summary>
    /// Takes and returns a whole byte array, so each call works on a complete buffer rather than a
    /// stream.
    /// </summary>
    byte[] Apply(byte[] data);
}

internal interface IMatchResolver
{
    /// <summary>
    /// CreatePattern builds a MatchPattern from a name and a value; Match then tests an
    /// IMetadataKey against it.
    /// </summary>
    MatchPattern CreatePattern(string name, string value);

    MatchResult Match(IMetadataKey key, MatchPattern pattern);
}

internal interface IXmpReader
{
    IXmpReader GetParent();

    IXmpReader Merge(IXmpReader other);

    /// <summary>
    /// XMP metadata is XML, so field types are read from System.Xml.XmlNode instances.
    /// </summary>
    DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode node);
}

internal interface IVisitor4
{
    void Visit(ElementRef element, CssStyleDeclaration style);
}

/// <summary>
/// Explicit values make the order numeric, so relational comparisons between members follow the
/// listed order.
/// </summary>
internal enum LicenseLevel : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2
}

internal interface IDocumentContext2
{
    FontFileType GetFileType();

    string GetFontName();

    void SetFontName(string name);

    FontEncoding GetEncoding();

    string GetFamily();

    void SetFamily(string family);

    string GetStyle();

    void SetStyle(string style);

    FontMatrix GetMatrix();

    FontMatrix GetInverseMatrix();

    int GetGlyphCount();

    IMeasurement GetMetrics();

    /// <summary>
    /// Returns the IStringTable declared in this file.
    /// </summary>
    IStringTable GetStrings();

    IPackageSource GetPackage();

    FontPair GetPair();

    ISaveable GetSaver();

    StreamHandle OpenStream(FontFileType type);
}

/// <summary>
/// Generic over the point type; Solve takes two PointPair&lt;T&gt; values and returns a double, and
/// GetDistance exposes the distance measure used on the same type.
/// </summary>
internal interface IQuadraticSolver<T>
{
    IPairDistance<T> GetDistance();

    double Solve(PointPair<T> first, PointPair<T> second);
}

internal interface IRunCollection : ITimeoutSettings
{
    int GetRunCount();

    void SetRunCount(int count);

    bool IsEnabled();

    void SetEnabled(bool enabled);
}

/// <summary>
/// The DomProperty names mirror the HTML canvas path methods, where angles are in radians; the
/// shorter Arc and Ellipse overloads share the script name of the longer ones and stand for calls
/// that omit anticlockwise, which the canvas standard treats as false.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersionAttribute(ComVersion.V1)]
internal interface IPathContext
{
    [DomProperty("closePath")]
    void ClosePath();

    [DomProperty("moveTo")]
    void MoveTo(double x, double y);

    [DomProperty("lineTo")]
    void LineTo(double x, double y);

    [DomProperty("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);

    [DomProperty("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

    [DomProperty("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [DomProperty("rect")]
    void Rect(double x, double y, double width, double height);

    [DomProperty("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [DomProperty("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    [DomProperty("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [DomProperty("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}

internal interface IQueryBuilder
{
    /// <summary>
    /// Parameters come in a Dictionary, so each name appears once; repeated parameter names cannot
    /// be expressed.
    /// </summary>
    QueryResult Build(System.Collections.Generic.Dictionary<string, string> parameters);
}

/// <summary>
/// The struct constraint limits keys to non-nullable value types such as enums; subclasses
/// implement all three Add overloads.
/// </summary>
internal abstract class BaseAttributeWriter<T> : ResourceDescriptor where T : struct
{
    public abstract void Add(T key);

    public abstract void Add(T key, System.Collections.Generic.KeyValuePair<string, object> attribute);

    public abstract void Add(T key, System.Collections.Generic.KeyValuePair<string, object>[] attributes);
}

/// <summary>
/// Holds both a Steps list and a Values array alongside long bounds in Minimum and Maximum.
/// </summary>
internal sealed class ZoomState
{
    public int Level;

    public long Start;

    public int Count;

    public System.Collections.Generic.List<int> Steps;

    public int[] Values;

    public long Minimum;

    public long Maximum;
}

internal interface ICodeFormatter
{
    string Format(int code);

    string Format(int code, bool upperCase);
}

/// <summary>
/// Formatters are registered and unregistered individually, with default and fallback set through
/// their own methods; Resolve returns a string for an index and count.
/// </summary>
internal interface IFieldResolver
{
    void Register(IValueFormatter formatter);

    void Unregister(IValueFormatter formatter);

    void SetDefault(IValueFormatter formatter);

    void SetFallback(IValueFormatter formatter);

    string Resolve(int index, int count);
}

internal interface IPaintState2
{
    void SetMode(int mode);

    bool IsActive();

    void SetActive(bool active);

    void SetLocked(bool locked);

    int GetFillIndex();

    void SetFillIndex(int index);

    PaintEntry GetCurrent();

    void SetCurrent(PaintEntry entry);

    int GetStrokeIndex();

    void SetStrokeIndex(int index);

    PaintKey GetKey();

    void SetKey(PaintKey key);

    void SetDash(byte[] pattern);

    void SetOrigin(float x, float y);

    void Push();

    void Pop();

    void Reset();

    System.Collections.Generic.IDictionary<int, PaintEntry> GetEntries();

    /// <summary>
    /// Entries can be fetched by int index or by PaintKey; GetEntries exposes an int-keyed
    /// IDictionary.
    /// </summary>
    PaintEntry GetEntry(int index);

    PaintEntry GetEntry(PaintKey key);

    PaintColor Convert(PaintColor color);
}

internal interface IStreamAccessor
{
    IChainNode GetChain();

    IBinaryData GetData();

    bool CanSeek();

    long GetPosition();

    long GetLength();

    double GetProgress();

    bool IsAtEnd();

    /// <summary>
    /// Seek takes a System.IO.SeekOrigin, so offsets are relative to Begin, Current or End; CanSeek
    /// mirrors the Stream convention of checking before seeking.
    /// </summary>
    void Seek(long offset, System.IO.SeekOrigin origin);

    void Close();
}

internal interface ITextPositions
{
    /// <summary>
    /// Each Tuple pairs a PointF in Item1 with the text in Item2.
    /// </summary>
    System.Collections.Generic.IEnumerable<System.Tuple<System.Drawing.PointF, string>> GetPositions();
}

internal sealed class GlyphTable : TableBase
{
    public ushort[] GlyphIds;

    public GlyphRecord[] Records;
}

internal interface IKeyStore
{
    bool Contains(string key);

    void Set(string key, object value);
}

/// <summary>
/// Callbacks for a markup tokenizer; every callback but OnEnd carries an IRangeInfo, OnCharacters
/// passes positions rather than a string, and OnAttribute and OnEndElement report duplicates and
/// implied end tags through flags.
/// </summary>
internal interface ITextRenderer : IEventBase
{
    void OnCharacters(object sender, int start, int length, int offset, IRangeInfo range);

    void OnWhitespace(object sender, IRangeInfo range);

    void OnText(object sender, string text, int start, int length, IRangeInfo range);

    void OnEntity(object sender, string name, int code, IRangeInfo range);

    void OnStartElement(object sender, string name, int depth, bool isEmpty, bool isSpecial, IRangeInfo range);

    void OnAttribute(object sender, string name, string value, int index, bool isQuoted, bool isDuplicate, IRangeInfo range);

    void OnProcessingInstruction(object sender, string target, string data, IRangeInfo range);

    void OnEndElement(object sender, string name, bool isImplicit, IRangeInfo range);

    void OnComment(object sender, string text, IRangeInfo range);

    void OnDoctype(object sender, string name, string identifier, IRangeInfo range);

    void OnEnd(object sender);
}

internal interface IVisualHandler
{
    void Register(IEventRegistry registry);
}

internal interface INamedCollection : INodeLinker
{
    string GetName();

    void SetName(string name);

    NodeKind GetKind();

    void SetKind(NodeKind kind);
}

internal interface IReaderFactory
{
    IContentReader Create(ReaderSettings settings);
}

internal interface IClosable
{
    void Close();
}

/// <summary>
/// Values 0 to 15 are contiguous and the names match the standard PDF and CSS blend modes, of which
/// the last four, Hue, Saturation, Color and Luminosity, are the non-separable ones.
/// </summary>
internal enum BlendMode : int
{
    Normal = 0,
    Multiply = 1,
    Screen = 2,
    Overlay = 3,
    Darken = 4,
    Lighten = 5,
    ColorDodge = 6,
    ColorBurn = 7,
    HardLight = 8,
    SoftLight = 9,
    Difference = 10,
    Exclusion = 11,
    Hue = 12,
    Saturation = 13,
    Color = 14,
    Luminosity = 15
}

internal interface IBitmapReader : System.IDisposable
{
    int GetWidth();

    int GetHeight();

    IBitmapData GetData();

    void SetPalette(ushort[] palette);

    /// <summary>
    /// Coordinates come back through out parameters rather than being passed in, so the reader
    /// chooses which pixel is next; HasMore reports whether another call is possible.
    /// </summary>
    byte ReadPixel(out int x, out int y);

    void Begin();

    void End();

    void Reset();

    bool HasMore();
}

internal interface IByteSource
{
    byte GetValue();

    void SetValue(byte value);

    IByteSource Clone();
}

internal interface IPageSet
{
    void Add(IPathBuilder path);

    void Add(IPageSet other);

    bool Contains(RenderedImage image);

    bool Intersects(RenderedImage image);

    IPageSet Clone();
}

/// <summary>
/// Same shape as System.Predicate&lt;T&gt; but a separate delegate type, so instances do not
/// convert between the two; inside this namespace an unqualified Predicate&lt;T&gt; refers to this
/// one.
/// </summary>
internal delegate bool Predicate<T>(T item);

internal interface ITokenReader2
{
    char GetChar();

    FilterStep GetStep();

    TokenKind GetKind();

    double GetNumber();

    int GetLine();

    int GetColumn();
}

internal interface IShapeCollection
{
    void Subscribe(IMessageSink sink);

    void Unsubscribe(IMessageSink sink);
}

internal interface IContentContext2
{
    ContentOptions GetOptions();

    ContentFilter GetFilter();

    ContentRenderer GetRenderer();

    ContentStyle GetStyle();
}

internal interface IPageTree : IScopeNode
{
    PageNode GetRoot();
}

internal interface IFontSource2 : IGradientBase
{
    IPageRenderer2 GetRenderer();
}

internal interface IErrorHandler
{
    /// <summary>
    /// Try pattern: a false return means the error was not handled, with the chosen RecoveryAction
    /// in the out parameter otherwise.
    /// </summary>
    bool TryHandle(IMetadataKey key, System.Exception error, out RecoveryAction action);
}

internal interface IResourceFactory
{
    ResourceLoader CreateLoader(string url, ElementRef2 owner);

    ElementRef CreateElement(string name, ElementRef2 owner);

    IReadinessTracker Track(ElementRef element);

    void AddStyleSheet(CSSStyleSheet sheet, string url);
}

internal interface IStreamProvider2
{
    System.IO.Stream Open(string path);

    bool IsAvailable();
}

internal interface IBinaryBuffer : ICounted
{
    byte this[int index]
    {
        get;

        set;
    }

    /// <summary>
    /// An int argument picks the int indexer and a long picks the long one; ReadFrom takes a long
    /// count but returns an int.
    /// </summary>
    byte this[long index]
    {
        get;

        set;
    }

    void WriteTo(System.IO.Stream stream);

    void WriteTo(System.IO.Stream stream, long offset, long count);

    int ReadFrom(System.IO.Stream stream, long offset, long count);
}

internal interface IBoolFlag : PdfObject
{
    bool GetValue();

    void SetValue(bool value);
}

internal interface ITextRange
{
    string GetText();

    string GetLanguage();

    TextRangeKind GetKind();
}

internal interface INullableRange
{
    bool HasEnd();

    bool HasStart();

    IDocumentCollection GetItems();

    /// <summary>
    /// The count is an int?, so an unknown count is null and stays distinct from zero.
    /// </summary>
    System.Nullable<int> GetCount();
}

internal enum RenderOptions2 : int
{
    None = 0,
    Small = 1,
    All = 2
}
