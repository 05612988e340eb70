/*
 * Declares internal contracts for a document, styling and rendering layer: interfaces, abstract
 * base classes, enums, delegates and plain data holders, with no method bodies. Nothing here runs,
 * so there is no control flow; the types only reference one another, for example IWindowView
 * extends IStyleSheetHost, and the builder interfaces return themselves so calls can be chained.
 * Interfaces marked ComVisible, ComVersion and DomProperty pair each member with a lower camel
 * case name such as getElementById. Enums that set explicit numbers keep those numbers fixed when
 * members are reordered, while the rest count up from zero in declaration order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Opacity is exposed as a get and set pair, and Translate moves a path built through an
/// IPathBuilder by the horizontal and vertical offsets it is given.
/// </summary>
internal interface IPageLayer
{
    IByteSource GetBounds();
    float GetOpacity();
    void SetOpacity(float opacity);
    void Translate(IPathBuilder path, float dx, float dy);
}

internal interface IListenerRegistry
{
    void AddHandler(MessageHandler handler);
    void RemoveHandler(MessageHandler handler);
}

internal interface IResourceLookup
{
    IMeasurer FindResource(string name);
}

internal interface IWriterProvider
{
    System.IO.TextWriter GetTextWriter();
}

internal interface INameProvider
{
    string GetName();
}

/// <summary>
/// The returned IRawText implements IDisposable, so whoever receives the result of ResolveColor is
/// responsible for disposing it; the Color argument is passed alongside the string value.
/// </summary>
[ComVersion(ComVersion.Version2)]
internal interface IColorResolver
{
    IRawText ResolveColor(string value, Color defaultColor);
}

/// <summary>
/// Because it inherits IStyleSheetHost, any implementer must also supply the StyleSheets property,
/// not only GetOverrideStyle.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IWindowView : IStyleSheetHost
{
    [DomProperty("getOverrideStyle")]
    ICssStyleDeclaration GetOverrideStyle(ElementRef element, string pseudoElement);
}

/// <summary>
/// GetTransform returns a GDI+ Matrix, which implements IDisposable, so callers that create or keep
/// one must dispose it.
/// </summary>
internal abstract class TransformProvider
{
    internal abstract System.Drawing.Drawing2D.Matrix GetTransform();
}

/// <summary>
/// Implementers are disposable and also resource handles; every session is created for one
/// ColorSpace3 value chosen by the caller.
/// </summary>
internal interface ISessionFactory : IResourceHandle, IDisposable
{
    RenderSession CreateSession(ColorSpace3 colorSpace);
}

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IStyleSheetHost
{
    [DomProperty("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}

[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IDocumentLookup
{
    [DomProperty("getElementById")]
    [Browser]
    ElementRef GetElementById(string id);
}

/// <summary>
/// The Visit overload is picked at compile time from the argument's static type, so adding a node
/// kind means adding an overload here and in every implementer.
/// </summary>
internal interface INodeVisitor
{
    void Visit(BlockNode node);
    void Visit(InlineNode node);
    void Visit(TextRunNode node);
    void Visit(ImageNode node);
    void Visit(TableNode node);
    void Visit(ListItemNode node);
    void Visit(FloatNode node);
}

/// <summary>
/// Each method returns IStyleBuilder so calls can be chained. With Configure("a", 1, 2, 3, 4) the
/// int overload binds; with Configure("a", 1f, 2, 3, 4) only the float overload applies, because
/// float does not convert implicitly to int.
/// </summary>
internal interface IStyleBuilder : IDocumentBuilder2
{
    IStyleBuilder WithName(string name);
    IStyleBuilder Configure(string name, int left, int top, int right, int bottom);
    IStyleBuilder Configure(string name, float left, float top, float right, float bottom);
}

internal interface ISampleSource : IMatrixSource
{
    int[] GetSamples();
}

/// <summary>
/// The two Save overloads differ only in the target, an open Stream or a file path, and both take
/// the DocumentKind to write.
/// </summary>
internal interface IDocumentSaver
{
    void Save(DocumentKind docType, Stream stream);
    void Save(DocumentKind docType, string path);
}

/// <summary>
/// Subclasses implement Process, which receives a graphics factory, a data reader and an image
/// source together in a single call.
/// </summary>
internal abstract class PipelineStage : StageBase
{
    public abstract void Process(IGraphicsFactory factory, IDataReader reader, ImageSource source);
}

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IElementNavigator
{
    [DomProperty("previousElementSibling")]
    ElementRef PreviousElementSibling { get; }
    [DomProperty("nextElementSibling")]
    ElementRef NextElementSibling { get; }
}

/// <summary>
/// Callback that receives two doubles, an object array and a context object, and returns an
/// IByteSource.
/// </summary>
internal delegate IByteSource DrawCallback(double h, double v, object[] atts, object cont);

internal interface IResolver2<T>
{
    ResolveResult<T> Resolve(string pathToFile);
}

/// <summary>
/// Represents a CSS <code>@charset</code> rule in a CSS style sheet.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSCharsetRule")]
[ComVersion(ComVersion.Version3)]
internal interface ICharsetRule : ICssRule
{
    /// <summary>
    /// Maps the read-write Encoding property to the script-visible name encoding.
    /// </summary>
    [DomProperty("encoding")]
    string Encoding { get; set; }
}

internal interface IIndexedCollection2 : IFactoryBase, IOptionReader
{
    /// <summary>
    /// Fetch is generic in T but returns object, so callers must cast the result themselves.
    /// </summary>
    object Fetch<T>();
    string Format(string value);
    void Reset();
    void Resize(int width, int height);
    string GetTitle();
    string GetLabel();
    void SetIndent(int indent);
    /// <summary>
    /// Read-write indexer typed as object; callers cast the values they read back.
    /// </summary>
    object this[int index] { get; set; }
}

internal interface IObservableSource<T>
{
    /// <summary>
    /// Subscribe hands back an IDisposable that represents the subscription made for the given
    /// observer.
    /// </summary>
    System.IDisposable Subscribe(IObserver2<T> observer);
}

/// <summary>
/// Character access is split into peek, read, skip, current, previous and positional reads, and
/// PushBack takes a whole string. Match and IndexOf come in two forms, one for a single TokenKind
/// and one for a dictionary keyed by TokenKind.
/// </summary>
internal interface ITokenReader
{
    int GetOffset();
    char PeekChar();
    char ReadChar();
    char SkipChar();
    int Match(TokenKind token);
    int Match(Dictionary<TokenKind, object> tokens);
    int GetLength();
    int IndexOfToken(TokenKind token);
    int IndexOfEntry(Dictionary<TokenKind, object> tokens);
    char GetCurrentChar();
    char GetPreviousChar();
    int GetLine();
    int GetColumn();
    void PushBack(string text);
    Dictionary<string, object> GetStringMap();
    IDictionary<TokenKind, object> GetTokenMap();
    char CharAt(int pos);
    int GetPosition();
}

/// <summary>
/// The class constraint limits T to reference types, so null is a value that SetValue can receive
/// and GetValue can return.
/// </summary>
internal abstract class ValueHolder<T> where T : class
{
    public abstract T GetValue();
    public abstract void SetValue(T value);
}

internal interface IDescriptor
{
    string GetDescription();
    DescriptorParent GetParent();
    ICodeFormatter GetFormatter();
}

/// <summary>
/// Several overloads share a name and differ by parameter types. Bind(null, v) binds to the
/// ILineGeometry overload because ILineGeometry is more specific than object, while Get(0, null) is
/// ambiguous between the ILineGeometry and string overloads and will not compile without a cast.
/// </summary>
internal interface IObjectStore2
{
    object Get(ILineGeometry line);
    object Wrap(object value);
    object Unwrap(object value);
    object Create();
    object Transform(IGlyphRegistry registry, ILineGeometry from, ILineGeometry to, TransformMode mode);
    bool Contains(object value);
    void Set(object target, object value);
    object Bind(object target, object value);
    object Clone(object value);
    int Size(object value);
    object Bind(ILineGeometry line, object value);
    object Get(int index, ILineGeometry line);
    object Get(int index, ILineGeometry line, string name);
    object Get(int index, string name);
    int IndexOf(object value);
    void SetLength(object target, int length);
    string ToText(object value);
    void SetText(object target, string text);
    ILineGeometry GetKey(object value);
    void Replace(object target, ILineGeometry from, ILineGeometry to);
    int GetFlags(object value);
    int GetHash(object value);
    object ItemAt(object target, int index);
    void InsertAt(object target, int index, object value);
    object GetEntry(object target, int index);
    int GetRank(object value);
    object Detach(object value);
    void Merge(object target, object source);
    int GetWeight(object value);
    void SetWeight(object target, int weight);
    void Fill(object target, int start, int count, object value);
}

internal interface IPageServices
{
    ItemCollection<IEncodedValue> GetCollection();
    PageSettings GetSettings();
    PageResources GetResources();
    PageContext GetContext();
    PageSurface GetSurface();
    PageMetrics GetMetrics();
    PageCursor GetCursor();
    PageLayoutInfo GetLayout();
    PagePalette GetPalette();
    PointF GetOrigin();
    /// <summary>
    /// The relative flag passed to SetPosition tells the implementer whether x and y are taken
    /// relative to a prior position or as absolute coordinates.
    /// </summary>
    void SetPosition(float x, float y, bool relative);
    void Flush();
}

/// <summary>
/// Defines how every closed figure is filled.
/// </summary>
internal enum FillRule : int
{
    /// <summary>
    /// No member is 0, so default(FillRule) is not a named value. System.Drawing.Drawing2D.FillMode
    /// numbers Alternate as 0 and Winding as 1, so a plain cast between the two enums does not line
    /// up.
    /// </summary>
    Alternate = 1,
    Winding = 2,
}

internal enum MarkupFormat : int
{
    /// <summary>
    /// Xhtml is 0 and therefore the default value of a MarkupFormat field.
    /// </summary>
    Xhtml = 0,
    Html5 = 1,
}

[EnumDescription]
internal enum CssUnit2 : int
{
    [Description("")]
    Number = 0,
    [Description("%")]
    Percent = 1,
    [Description("em")]
    Ems = 2,
    [Description("ex")]
    Exs = 3,
    [Description("px")]
    Px = 4,
    [Description("cm")]
    Cm = 5,
    [Description("mm")]
    Mm = 6,
    [Description("in")]
    In = 7,
    [Description("pt")]
    Pt = 8,
    [Description("pc")]
    Pc = 9,
    [Description("deg")]
    Deg = 10,
    [Description("rad")]
    Rad = 11,
    [Description("grad")]
    Grad = 12,
    [Description("ms")]
    Ms = 13,
    [Description("s")]
    S = 14,
    [Description("Hz")]
    Hz = 15,
    [Description("kHz")]
    Khz = 16,
    [Description("dpi")]
    Dpi = 17,
    [Description("dpcm")]
    Dpcm = 18,
    [Description("dppx")]
    Dppx = 19,
}

/// <summary>
/// Getters for bounds, stroke, font, shadow, fill, clip and effects, typed as change, event and
/// command argument classes.
/// </summary>
internal interface IRenderContext
{
    ChangeArgs GetBounds();
    EventArgsBase GetStrokeStyle();
    EventArgsBase GetFontStyle();
    EventArgsBase GetShadow();
    EventArgsBase GetFillStyle();
    EventArgsBase GetClip();
    CommandArgs GetEffects();
}

/// <summary>
/// Inherits from IStyledNode, PdfObject and IObjectNode. Geometry, offsets, scroll and line metrics
/// all come back as INumericValue, and the first child, outline and script have setters as well as
/// getters.
/// </summary>
internal interface IDocumentNode : IStyledNode, PdfObject, IObjectNode
{
    ILabelledValue GetParent();
    ILabelledValue GetFirstChild();
    void SetFirstChild(ILabelledValue child);
    string GetTagName();
    ITextRun GetTextRun();
    ILabelledValue GetLastChild();
    INumericValue GetStartOffset();
    NodeStyleMap GetStyleMap();
    IFontMetrics GetEventQueue();
    INumericValue GetEndOffset();
    INumericValue GetWidth();
    INumericValue GetHeight();
    INumericValue GetLeft();
    INumericValue GetTop();
    INumericValue GetRight();
    INumericValue GetBottom();
    INumericValue GetScrollX();
    INumericValue GetScrollY();
    INumericValue GetLineHeight();
    INumericValue GetBaseline();
    NodeRegion GetDirtyRegion();
    NodeRegion GetClipRegion();
    NodeRegion GetHitRegion();
    NodeOutline GetOutline();
    void SetOutline(NodeOutline outline);
    IDocumentCollection GetChildren();
    ILabelledValue GetRoot();
    IDocumentCollection GetDescendants();
    NodeScript GetScript();
    void SetScript(NodeScript script);
    bool IsReady();
}

/// <summary>
/// BinaryReader and BinaryWriter are sequential, so an implementer must read fields in the same
/// order Write emits them for a record to round-trip.
/// </summary>
internal interface IBinaryRecord
{
    void Read(System.IO.BinaryReader reader);
    void Write(System.IO.BinaryWriter writer);
}

internal interface ICounter2
{
    int GetIndex();
    void SetIndex(int index);
}

internal enum DisplayKind : int
{
    Block = 0,
    Line = 1,
}

/// <summary>
/// The SetValue overloads are picked by the value's type. SetValue(k, 5) binds to int, SetValue(k,
/// 5u) to uint, SetValue(k, 'a') to char and SetValue(k, 5L) to long.
/// </summary>
internal interface IKeyTable : IObjectIndex
{
    string GetString(uint key);
    List<int> GetValues(uint key);
    int GetInt(uint key);
    uint ToKey(List<int> values);
    uint ToKeyIndex(int value);
    List<uint> ToKeys(List<int> values);
    List<uint> ToKeys(int value);
    void SetValue(uint key, int value);
    void SetValue(uint key, uint value);
    void SetValue(uint key, char value);
    void SetValue(uint key, long value);
    void SetValue(uint key, List<int> values);
    void SetValue(uint key, int[] values);
    void AddValues(uint key, int value);
    void AddValues(uint key, List<int> values);
}

/// <summary>
/// Debug and Info entries carry a string of details, while Error, Warning and Critical entries
/// carry an Exception instead.
/// </summary>
internal interface ILogSink2 : IEventBase
{
    void LogDebug(object source, string message, string details);
    void LogInfo(object source, string message, string details);
    void LogError(object source, string message, Exception exception);
    void LogWarning(object source, string message, Exception exception);
    void LogCritical(object source, string message, Exception exception);
}

/// <summary>
/// GetBitmap returns a System.Drawing.Bitmap, which is itself IDisposable, in addition to the
/// source being disposable.
/// </summary>
internal interface IImageSource : System.IDisposable
{
    double GetZoom();
    void SetZoom(double value);
    int GetPageCount();
    int GetRotation();
    bool IsLoaded();
    System.Drawing.Bitmap GetBitmap();
    IBitmapData GetDecoder();
}

/// <summary>
/// The second Apply overload adds a CascadeScope in front of the same container, bitmap and context
/// arguments.
/// </summary>
internal interface ICascadeResolver
{
    IChildContainer Prepare(IChildContainer container, IBitmapData bitmap);
    IByteSource Apply(IChildContainer container, IBitmapData bitmap, ContextRef context);
    IByteSource Apply(CascadeScope scope, IChildContainer container, IBitmapData bitmap, ContextRef context);
    IByteSource Compute(IChildContainer container, IBitmapData bitmap, ContextRef context);
    void Reset();
}

[ComVersion(ComVersion.Version2)]
internal interface IReaderSource2 : System.IDisposable
{
    ReaderHandle OpenReader();
}

internal interface IStateApplier
{
    void ApplyState(ICanvasDrawer drawer);
}

internal interface ISelectorQuery
{
    SelectorResult Query(string source);
}

internal sealed class Payload2
{
    /// <summary>
    /// A public array field, so any holder of a Payload2 can replace or change its bytes.
    /// </summary>
    public System.Byte[] m_uValue;
}

internal interface IRecordWriter
{
    long GetHandle();
    object GetTag();
    void Seek();
    /// <summary>
    /// The int overload of Seek takes a timeout in milliseconds, as its parameter name states.
    /// </summary>
    void Seek(int millisecondsTimeout);
    void Flush();
    void Commit();
    void Write(object value, string name);
    void Write(object value, string name, string details);
    void Append(object value, string name);
    void Append(object value, string name, string details);
}

internal interface IFontSet
{
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool HasFallback();
    IDocumentContainer GetFallback();
}

internal interface IBuilderChain
{
    /// <summary>
    /// BuildNode carries a BuildHint attribute set to true, and Fork returns another IBuilderChain.
    /// </summary>
    [BuildHint(true)]
    BuiltNode BuildNode(IOptions options);
    IBuilderChain Fork();
}

internal interface IRowProvider
{
    JoiningType GetRow(int index);
}

internal interface INodeAcceptor
{
    void Accept(HeaderNode node);
    void Accept(FooterNode node);
    void Accept(BodyNode node);
    void Accept(SectionNode node);
    void Accept(PageBreakNode node);
}

/// <summary>
/// Each method returns IPathBuilder2 so stroke, fill and path steps can be chained in a single
/// expression.
/// </summary>
internal interface IPathBuilder2 : IDocumentBuilder2
{
    IPathBuilder2 WithStroke(IBitmapData bitmap);
    IPathBuilder2 WithFill(IBitmapData bitmap);
    IPathBuilder2 LineTo(IChildContainer target);
    IPathBuilder2 MoveTo(IChildContainer target);
    IPathBuilder2 CurveTo(double x, double y, double z);
    IPathBuilder2 ArcTo(double x, double y, double z);
    IPathBuilder2 Rotate(double angle);
    IPathBuilder2 Scale(double factor);
    IPathBuilder2 QuadTo(double x, double y, double width, double height);
    IPathBuilder2 BezierTo(double x, double y, double width, double height);
}

/// <summary>
/// Eight public int fields in four x and y pairs; on a new instance all of them start at zero.
/// </summary>
internal sealed class PathSegment
{
    public int OriginX;
    public int OriginY;
    public int ExtentX;
    public int ExtentY;
    public int StepX;
    public int StepY;
    public int ClipX;
    public int ClipY;
}

/// <summary>
/// No explicit values, so members count from 0 in declaration order: Assign is 0, NullishAssign is
/// 13 and OrAssign is 15. Inserting a member shifts the number of every member after it.
/// </summary>
internal enum AssignmentOperator : int
{
    Assign,
    PlusAssign,
    MinusAssign,
    TimesAssign,
    DivideAssign,
    ModuloAssign,
    BitwiseAndAssign,
    BitwiseOrAssign,
    BitwiseXorAssign,
    LeftShiftAssign,
    RightShiftAssign,
    UnsignedRightShiftAssign,
    ExponentiationAssign,
    NullishAssign,
    AndAssign,
    OrAssign,
}

internal interface IStringOps
{
    string GetText();
    char TrimChar(char separator);
    string[] SplitLines();
    char[] GetSeparators();
}

internal interface IColorComponents
{
    float GetRed();
    float GetGreen();
    float GetBlue();
    float GetAlpha();
}

internal interface IPrioritized
{
    int GetPriority();
    void SetPriority(int priority);
}

internal enum UrlResolutionMode : int
{
    /// <summary>
    /// Error is 0, so an unset UrlResolutionMode field holds Error.
    /// </summary>
    Error,
    RelativeOrAbsolute,
    Bare,
}

internal interface IResourceLocator
{
    ILineGeometry GetLocation();
    string GetName();
}

internal interface ICacheHolder
{
    void SetCache(PendingEntry entry);
    PendingEntry GetCache();
}

internal interface IStreamOpener : System.IDisposable
{
    OpenedStream OpenStream(string path, bool writable);
}

/// <summary>
/// Width and Height are unsigned 64-bit values, so they cannot be negative, and Data exposes the
/// pixel buffer as ImageDataBuffer.
/// </summary>
[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Version1)]
internal interface IImageData
{
    [DomProperty("width")]
    ulong Width { get; }
    [DomProperty("height")]
    ulong Height { get; }
    [DomProperty("data")]
    ImageDataBuffer Data { get; }
}

internal interface IItemCollection2
{
    void AddItem(CollectionItem item);
    void RemoveItem(CollectionItem item);
}

/// <summary>
/// Plain holder whose Indices array starts as null on a new instance until it is assigned.
/// </summary>
internal sealed class FrameHeader
{
    public int Width;
    public int Height;
    public long Length;
    public int Count;
    public int[] Indices;
}

internal interface IPdfConverter
{
    /// <summary>
    /// Both Convert overloads report their outcome as a bool; the first takes its settings as
    /// separate arguments and the second takes them bundled in a single options object.
    /// </summary>
    bool Convert(System.Xml.XmlTextWriter output, DraneZo.PdfFormat format, DraneZo.Document document, bool validatePdfA, DraneZo.ConvertErrorAction convertErrorAction);
    bool Convert(DraneZo.PdfFormatConversionOptions conversionOptions);
}

[ComVisible(true)]
[ComVersion(ComVersion.Version1)]
internal interface ISegmentList : IElementFactory3
{
    Segment GetFirst();
    void SetFirst(Segment segment);
    Segment GetLast();
    void SetLast(Segment segment);
    List<OperatorBase> GetItems();
    LinkedList<Segment> GetQueue();
    bool Contains(string name);
}

internal interface IDocumentMap : IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    ILabelledValue GetOwner();
    AttributeMap GetAttributeMap();
    INumericValue GetDepth();
    DocumentLocation GetLocation();
    MapTemplate GetTemplate();
    NamespaceInfo GetNamespace2();
    INumericValue GetIndex();
    IBoolFlag GetWalker();
}

internal interface IResultMapper
{
    MappedResult MapResult(QueryResult result);
}

internal interface IFormatter<T> : ITextFormatter
{
    string Format(T value, FormatContext context);
}

internal interface ITextEmitter
{
    void Emit(CSSStyleSheet styleSheet, System.IO.TextWriter writer);
    void Emit(CSSStyleSheet styleSheet, System.IO.TextWriter writer, IDocumentOptions options);
    void Emit(CSSRuleList rules, System.IO.TextWriter writer);
    void Emit(CSSRuleList rules, System.IO.TextWriter writer, IDocumentOptions options);
    void Emit(ICssRule rule, System.IO.TextWriter writer);
    void Emit(ICssRule rule, System.IO.TextWriter writer, IDocumentOptions options);
    void EmitNode(ElementRef element, NodeFilter filter, System.IO.TextWriter writer);
    void EmitNode(ElementRef element, NodeFilter filter, System.IO.TextWriter writer, IDocumentOptions options);
}

internal interface IFactoryBuilder
{
    IAttributeSource Create(byte tag, string name, string description, object defaultValue, object flags, DecodeFunction decodeFunction);
}

internal interface IMemoryReclaimable
{
    void FreeMemory();
}

internal interface IPropertySetter
{
    void SetProperty(string name, PropertyValue value, bool important);
}

internal enum ImageFormat3 : int
{
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6,
}

[ComVersion(ComVersion.Version2)]
internal interface IRawText : IFill, System.IDisposable
{
    string GetRawValue();
}

internal interface IEmptiness
{
    bool IsEmpty();
}

internal interface IProjector<TSource, TResult> : IMapFactory, IFactoryBase, IOptionReader
{
    Projection<TResult> Project(TSource key);
}

internal abstract class ResourceHolder : HolderBase
{
    public PrimaryResource Primary;
    public SecondaryResource Secondary;
}

internal interface IEventRegistry
{
    void Subscribe(string file, Action<TraceChannel.TraceEntry> trace);
}

internal interface IValueLookup
{
    IScene Lookup(string code);
}

/// <summary>
/// A struct, so assignment copies all three fields. C# structs default to sequential layout, giving
/// Low, then High, then Value in 8 bytes of fields.
/// </summary>
internal struct RecordHeader
{
    public System.UInt16 Low;
    public System.UInt16 High;
    public System.UInt32 Value;
}

internal interface IRenderState
{
    IDrawingState GetPen();
    int GetIndex();
    void SetIndex(int value);
    int GetDepth();
    void SetDepth(int value);
    int GetLevel();
    int GetCount();
    void SetCount(int value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetLineWidth();
    void SetLineWidth(float value);
    int GetStartX();
    void SetStartX(int value);
    int GetStartY();
    void SetStartY(int value);
    int GetEndX();
    int GetEndY();
    void SetEndY(int value);
    int GetRotation();
    byte[] GetBuffer();
    void SetBuffer(byte[] data);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF value);
    BrushInfo GetBrush();
    float GetOpacity();
    void SetOpacity(float value);
    void ApplyFilter(RenderFilter value);
    ClipPathInfo GetClipPath();
    int Measure(int depth);
    void Draw(byte[] buffer, int position, bool verify);
    int Draw(byte[] buffer, int position, int index, DrawContext context, bool verify);
    int GetFlags();
    int GetSize();
    int GetCapacity();
    void SetCapacity(int value);
    void SetPosition(int value);
    byte[] GetBytes();
    /// <summary>
    /// Encode has a one-flag form that takes only includeHeader and a two-flag form that adds
    /// isLocal before it.
    /// </summary>
    byte[] Encode(bool includeHeader);
    byte[] Encode(bool isLocal, bool includeHeader);
    int GetMode();
    void SetTag(object tag);
    int Lookup(int key);
}

[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version1)]
internal interface ICanvasDrawingContext
{
    /// <summary>
    /// Each property or method is paired with the canvas drawing-state name given in its
    /// DomProperty attribute; the line cap, join, font, alignment and baseline settings are held as
    /// strings.
    /// </summary>
    [DomProperty("lineWidth")]
    double LineWidth { get; set; }
    [DomProperty("lineCap")]
    string LineCap { get; set; }
    [DomProperty("lineJoin")]
    string LineJoin { get; set; }
    [DomProperty("miterLimit")]
    double MiterLimit { get; set; }
    [DomProperty("setLineDash")]
    void SetLineDash(double[] segments);
    [DomProperty("getLineDash")]
    double[] GetLineDash();
    [DomProperty("lineDashOffset")]
    double LineDashOffset { get; set; }
    [DomProperty("font")]
    string Font { get; set; }
    [DomProperty("textAlign")]
    string TextAlign { get; set; }
    [DomProperty("textBaseline")]
    string TextBaseline { get; set; }
}

internal interface IStyleSheetBundle
{
    StyleRule[] GetRules();
    MediaQuery[] GetMedia();
}

internal sealed class ChartLayer
{
    private float offset;
    private System.Collections.Generic.List<LayerItem> items;
}

internal interface IRunnable
{
    void Execute();
}

internal enum PseudoElementKind : int
{
    /// <summary>
    /// Unknown is 0, so an unset PseudoElementKind reads as Unknown.
    /// </summary>
    Unknown,
    FirstLine,
    FirstLetter,
    Selection,
    Before,
    After,
    TargetText,
    SpellingError,
    GrammarError,
    Placeholder,
    Marker,
    FileSelectorButton,
}

internal interface IStreamLoader
{
    bool Load(int pageNumber, System.IO.Stream outputStream);
}

internal interface INumericValue : PdfObject
{
    int GetIntValue();
    System.UInt32 GetUIntValue();
    double GetDoubleValue();
    long GetLongValue();
    float GetFloatValue();
    double GetAltDoubleValue();
    void SetDoubleValue(double value);
    /// <summary>
    /// ToString is declared as an interface member, and an implementing class's public ToString
    /// override satisfies it.
    /// </summary>
    string ToString();
}

internal interface IStreamCapabilities : INodeCursor, IDataReader, System.IDisposable
{
    bool CanRead();
    void SetCanRead(bool value);
    bool CanWrite();
    void SetCanWrite(bool value);
}

internal class SegmentInfo
{
    public int Index;
    public long Offset;
    public int Count;
    public long Capacity;
}

internal interface IXFormProvider : IDocumentNode5, ITextOperator, IPageNode, IResourceHolder, IPageTreeNode
{
    DraneZo.XForm GetXForm();
}

internal interface IDepthTracker
{
    int GetDepth();
    void SetDepth(int depth);
}

internal sealed class EncodedBlock
{
    public BlockHeader Header;
    public byte[] Data;
}

/// <summary>
/// The constraint TResult : TSource means a mapped result can always be used wherever the source
/// type is expected.
/// </summary>
internal delegate TResult TypeMapper<TSource, TResult>(TSource value) where TResult : TSource;

internal interface ICombiner
{
    CombineValue Combine(CombineValue first, CombineValue second);
    void Merge(CombineValue first, CombineValue second, CombineValue target);
}

[Restricted]
[DomProperty("GetSVGDocument")]
internal interface ISvgHost
{
    [DomProperty("getSVGDocument")]
    SvgDocumentRef GetSVGDocument();
}

/// <summary>
/// Subclasses supply the input, the current position and the total size as read-only properties.
/// </summary>
internal abstract class BufferedInput : ErrorInfo
{
    public abstract InputSource Input { get; }
    public abstract int Position { get; }
    public abstract int TotalSize { get; }
}

internal interface IBezierMath
{
    bool IsValid();
    void ComputeCoefficients(float width, float max, float param, float[] tempX);
    /// <summary>
    /// Subdivide takes a jagged buffer with the same shape as its return type along with the
    /// endpoint coordinates, depth and step count.
    /// </summary>
    float[][][] Subdivide(float x0, float y0, float x1, float y1, int depth, int steps, float[][][] buffer);
    float[][] Refine(float s, float width, float max, int x, float[][] tmp, float[][] tmpX);
    float[] GetValues(bool flag);
    void SetColor(System.Drawing.Color c);
}
