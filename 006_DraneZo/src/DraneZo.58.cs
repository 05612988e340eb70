/*
 * Declares the contracts and plain data shapes shared by the rest of the program: interfaces,
 * abstract classes with abstract members only, enums with explicit values, field-only classes and
 * structs, and delegate types. No method body appears, so every behavior named here is supplied by
 * implementers, and the file holds no state or call order of its own. The types connect mainly
 * through signatures. IFontSource2 returns the ICryptoTransform declared here, IDocumentNode
 * returns IMeasurement, IIdentifiable returns IOutlineNode, and IComposable composes with and
 * clones into itself. The imported namespaces supply the framework types used in the signatures:
 * geometry and bitmaps, pixel formats, cultures, streams, reflection, cancellation tokens and XML
 * writers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;

/// <summary>
/// Eighteen members, Stage0 through Stage17, each valued at the number in its name. Any int can
/// still be cast to this type without error, but values outside 0..17 match no name, and
/// default(ProcessingStage) is Stage0.
/// </summary>
internal enum ProcessingStage : int
{
    Stage0 = 0,
    Stage1 = 1,
    Stage2 = 2,
    Stage3 = 3,
    Stage4 = 4,
    Stage5 = 5,
    Stage6 = 6,
    Stage7 = 7,
    Stage8 = 8,
    Stage9 = 9,
    Stage10 = 10,
    Stage11 = 11,
    Stage12 = 12,
    Stage13 = 13,
    Stage14 = 14,
    Stage15 = 15,
    Stage16 = 16,
    Stage17 = 17,
}

internal interface IBlockWriter
{
    /// <summary>
    /// WriteBlock returns nothing, so any result must flow back through its arguments. Because
    /// items is a mutable List, entries an implementer adds or removes are visible to the caller
    /// afterwards.
    /// </summary>
    void WriteBlock(BlockLayout layout, BlockContext context, List<BlockItem> items);
}

/// <summary>
/// Both fields are public and mutable, and there is no constructor or check, so either can be null
/// until assigned.
/// </summary>
internal sealed class Credentials
{
    public string UserName;
    public string Password;
}

internal interface IGlyphLayout
{
    RectangleF MeasureBounds(GlyphRun run);
    GlyphMetrics CreateMetrics(ColorSpaceInput input);
    GlyphLayoutResult LayoutText(GlyphFont font, GlyphMetrics metrics, string text);
}

internal interface IStyleApplier
{
    void ApplyStyle(string name, IValueNode value, bool important);
}

/// <summary>
/// All three numbers are unsigned, so none can be negative, but nothing here relates Offset, Length
/// and Checksum. Adding Offset and Length outside a checked context wraps modulo 2^32 instead of
/// throwing.
/// </summary>
internal sealed class SegmentInfo
{
    public string Name;
    public uint Offset;
    public uint Length;
    public uint Checksum;
}

/// <summary>
/// Amount and label have separate setters, so a caller can change one without the other.
/// </summary>
internal interface IUnitValue : IDomNode
{
    double GetAmount();
    void SetAmount(double amount);
    string GetLabel();
    void SetLabel(string label);
}

internal interface IPageCollection : ITreeNode, IStateNode
{
    /// <summary>
    /// The overloads that take an extra int differ only by that argument, so call sites choose
    /// between them purely by argument count.
    /// </summary>
    List<IRequestState> Select(List<IRequestState> states);
    List<IRequestState> Select(List<IRequestState> states, int index);
    string GetKey(StateKey key);
    void SetKey(StateKey key, StateValue value);
    bool Matches(List<IRequestState> states);
    bool Matches(List<IRequestState> states, int index);
    List<IRequestState> Filter(List<IRequestState> states, int start, int count);
}

/// <summary>
/// Passed and assigned by value as a struct, so a modified copy does not change the original. With
/// no layout attribute it uses the default sequential layout. Value0..Value3 take bytes 0..15 and
/// Value4 sits at 16. Value5 is aligned up to 20, which leaves two padding bytes, and the struct
/// totals 56 bytes.
/// </summary>
internal struct PackedHeader
{
    internal uint Value0;
    internal uint Value1;
    internal uint Value2;
    internal uint Value3;
    /// <summary>
    /// The only ushort among the fourteen fields; the other thirteen are uint.
    /// </summary>
    internal ushort Value4;
    internal uint Value5;
    internal uint Value6;
    internal uint Value7;
    internal uint Value8;
    internal uint Value9;
    internal uint Value10;
    internal uint Value11;
    internal uint Value12;
    internal uint Value13;
}

/// <summary>
/// A delegate type of its own: a method or lambda with the same shape must be converted to it
/// explicitly, and it is not interchangeable with another delegate type of equal signature.
/// </summary>
internal delegate bool StringCharPredicate(string text, char ch);

internal interface IGeometry
{
    FontCollection GetFonts();
    double GetWidth();
    void SetWidth(double width);
    double GetMinWidth();
    ShapeKind GetKind();
    IBounds GetBounds();
    double GetOffset();
    void SetOffset(double offset);
    string ToString();
}

/// <summary>
/// Same field shape as ObjectPair, but the two are distinct sealed classes with no conversion
/// between them. Index defaults to 0 and both objects default to null until set.
/// </summary>
internal sealed class ValuePair
{
    public object First;
    public object Second;
    public int Index;
}

internal interface IDocumentSerializer
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    /// <summary>
    /// XmlTextWriter comes from System.Xml. Write reports its outcome as a bool, so callers must
    /// check it rather than rely on an exception.
    /// </summary>
    XmlTextWriter GetWriter();
    void SetWriter(XmlTextWriter writer);
    object[] GetItems();
    void SetItems(object[] items);
    bool IsIndented();
    bool Write();
}

/// <summary>
/// Implementers must supply both the generic and the non-generic GetEnumerator, because both
/// enumerable interfaces are listed.
/// </summary>
internal interface IRecordSequence : INamed, IRangeComparer, IEnumerable<ITextSpan2>, System.Collections.IEnumerable
{
    ITextSpan2 GetFirst();
    ITextSpan2 GetCurrent();
    /// <summary>
    /// Returning LinkedListNode exposes the framework node, whose Next, Previous and List
    /// properties let a caller walk or reach the underlying LinkedList directly.
    /// </summary>
    LinkedListNode<ITextSpan2> GetFirstNode();
    ITextSpan2 GetLast();
    LinkedListNode<ITextSpan2> GetLastNode();
    ITextSpan2 GetNext();
    void Reset();
    ITextSpan2 GetPrevious();
    IRecordSequence Copy();
    void Clear();
    LinkedListNode<ITextSpan2> Append(ITextSpan2 span);
}

internal interface IStreamSource3
{
    string GetName();
    void Load(Stream stream);
    void Load(string path);
}

internal delegate bool Matcher<T>(T item);

internal interface IComposable
{
    void Compose(IGraphicsContext2 context);
    void Compose(IComposable other);
    bool IsEmpty(IPageRenderer renderer);
    bool IsVisible(IPageRenderer renderer);
    /// <summary>
    /// Clone is typed as the interface, so a caller needing the concrete type must cast the copy.
    /// </summary>
    IComposable Clone();
}

internal abstract class ContentRenderer
{
    /// <summary>
    /// A concrete subclass must override Render. Its only inputs are the render state and an
    /// XmlNode from System.Xml.
    /// </summary>
    public abstract void Render(RenderState state, XmlNode node);
}

internal interface IReportSection
{
    void Apply(SectionData data);
    List<IUnitPoint> GetPoints();
}

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IPageRenderer2
{
    /// <summary>
    /// The two overloads differ only in the third parameter, RenderTarget versus IRenderContext2,
    /// so the argument's static type picks the overload at compile time.
    /// </summary>
    void Render(ElementKind2 kind, CancellationToken cancellationToken, RenderTarget target, ElementNode2[] nodes);
    void Render(ElementKind2 kind, CancellationToken cancellationToken, IRenderContext2 context, ElementNode2[] nodes);
}

internal interface IXmpMetadata : IXmpMetadata3, IXmlNodeHandler, IXmpFieldRemover, IEnumerable<IXmpMetadata3>, System.Collections.IEnumerable
{
    /// <summary>
    /// Get-only indexer keyed by string, so lookups cannot assign through it.
    /// </summary>
    IXmpMetadata3 this[string name]
    {
        get;
    }
    DraneZo.XmpField[] GetFields();
    void Remove(string name);
}

internal interface IScaler
{
    double Apply(double value);
}

internal interface IDocumentVisitor
{
    bool Accept(VisitorNode node);
    SelectorSet GetSelectors();
    StyleSheetSet GetStyleSheets();
    FontTable GetFonts();
    NodeIterator GetChildIterator();
    NodeIterator GetSiblingIterator();
    ResourceTable GetResources();
    EncodingTable GetEncodings();
    OutlineTable GetOutlines();
    LinkTable GetLinks();
    NodeIterator GetAncestorIterator();
    NodeIterator GetDescendantIterator();
    LayerTable GetLayers();
    ObjectRegistry GetObjects();
    NodeIterator GetFollowingIterator();
    NodeIterator GetPrecedingIterator();
    NodeIterator GetAttributeIterator();
    TextTable GetTexts();
    ILinkedNodeList GetNodeList();
    void SetOptions(VisitorOptions options);
    /// <summary>
    /// Handlers are looked up by System.Type, so the static type written at the call site is what
    /// gets passed.
    /// </summary>
    TypeHandler GetHandler(Type type);
}

internal abstract class ContextAwareRenderer : RendererBase
{
    /// <summary>
    /// Adds one abstract Draw to RendererBase, which every concrete subclass must override.
    /// </summary>
    public abstract void Draw(IGraphicsFactory factory, IBlockSource2 source, IGraphicsSurface surface);
}

internal interface IMarkupFactory
{
    /// <summary>
    /// Every MarkupReader overload takes a string name. For four source types, the MarkupWriter
    /// overloads also accept an IStreamFactory2 instead. For those four, passing a bare null
    /// literal as the last argument is a compile error, because null converts to both string and
    /// IStreamFactory2. The overload is resolved from the static type of the source argument.
    /// </summary>
    BindResult Bind(MarkupReader reader, IColumnSource source, string name);
    BindResult Bind(MarkupWriter writer, IColumnSource source, string name);
    BindResult Bind(MarkupWriter writer, IColumnSource source, IStreamFactory2 streams);
    BindResult Bind(MarkupReader reader, RowSource source, string name);
    BindResult Bind(MarkupWriter writer, RowSource source, string name);
    BindResult Bind(MarkupReader reader, CellSource source, string name);
    BindResult Bind(MarkupWriter writer, CellSource source, string name);
    BindResult Bind(MarkupReader reader, IFieldSpec source, string name);
    BindResult Bind(MarkupWriter writer, IFieldSpec source, string name);
    BindResult Bind(MarkupWriter writer, IFieldSpec source, IStreamFactory2 streams);
    BindResult Bind(MarkupReader reader, FieldTarget source, string name);
    BindResult Bind(MarkupWriter writer, FieldTarget source, string name);
    BindResult Bind(MarkupWriter writer, FieldTarget source, IStreamFactory2 streams);
    BindResult Bind(MarkupReader reader, TableSource source, string name);
    BindResult Bind(MarkupWriter writer, TableSource source, string name);
    BindResult Bind(MarkupReader reader, RecordSource source, string name);
    BindResult Bind(MarkupWriter writer, RecordSource source, string name);
    BindResult Bind(MarkupWriter writer, RecordSource source, IStreamFactory2 streams);
}

internal interface IBitmapBuffer
{
    int GetWidth();
    int GetHeight();
    Bitmap GetBitmap();
    void SetBitmap(Bitmap bitmap);
    PixelFormat GetPixelFormat();
    /// <summary>
    /// In System.Drawing, BitmapData is produced by Bitmap.LockBits and stays valid only until
    /// UnlockBits.
    /// </summary>
    BitmapData GetBitmapData();
    long GetPosition();
    void SetPosition(long position);
    void Lock();
    /// <summary>
    /// Span&lt;byte&gt; is a ref struct, so these buffers cannot be stored in class fields, boxed,
    /// or captured by lambdas or async methods.
    /// </summary>
    void WriteRow(int row, ushort[] values, Span<byte> data, Span<byte> alpha);
    /// <summary>
    /// Rows come back through out spans, so the caller must finish using them within the same
    /// synchronous scope.
    /// </summary>
    void GetRow(int row, out Span<byte> data, out Span<byte> alpha);
    void WriteData(Span<byte> data);
    void Unlock();
}

/// <summary>
/// The struct constraint excludes reference types and Nullable&lt;T&gt;, so T is always a
/// non-nullable value type. Each Add overload takes one value, with zero, one or an array of
/// name/object properties.
/// </summary>
internal abstract class MetricsBase<T> : ColorModelBase where T : struct
{
    public abstract void Add(T value);
    public abstract void Add(T value, KeyValuePair<string, object> property);
    public abstract void Add(T value, KeyValuePair<string, object>[] properties);
}

internal interface IFilterable
{
    void Add(FilterItem filter);
}

/// <summary>
/// Parameterless and void, so any data must come from captured state.
/// </summary>
internal delegate void Callback();

internal interface IStyleHost
{
    void Attach(IDrawingVisitor visitor);
    void Detach(IDrawingVisitor visitor);
    bool IsAttached();
    void SetOwner(StyleOwner owner);
    IErrorSink GetErrorSink(Type type);
}

internal interface IActivatable
{
    bool IsActive();
}

internal interface ISplitter
{
    string[] Split(string text, string separator);
}

internal interface IErrorFactory
{
    /// <summary>
    /// The return is typed object, so callers must cast it to whatever the implementation produces.
    /// </summary>
    object Create(int code, Exception exception);
}

/// <summary>
/// Declares one member, which takes a TransformMatrix and returns nothing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ICanvasTransform
{
    [ScriptName("setTransform")]
    void SetTransform(TransformMatrix matrix);
}

internal interface ITextPainter
{
    void Select(string name);
    void Select(int index);
    void DrawText(int index, string text);
    void DrawText(PointF position, int index, string text);
    void AddRegion(int index, RectangleF region);
    /// <summary>
    /// The int key type matches the index parameter of AddRegion, and each key maps to a List of
    /// rectangles.
    /// </summary>
    IDictionary<int, List<RectangleF>> GetRegions();
}

internal interface IPageContext2
{
    HeaderRecord GetHeader();
    PageSettings GetPageSettings();
    LayoutList<LayoutInfo2> GetLayouts();
    TextFlow GetFlow();
    bool IsFirstPage();
    bool IsLastPage();
    bool HasHeader();
    bool HasFooter();
    StyleInfo GetStyle();
}

/// <summary>
/// System.Security.Cryptography is not imported here, so every unqualified ICryptoTransform in this
/// file, including the return type of IFontSource2.GetDecryptor, means this interface, not the
/// framework one.
/// </summary>
internal interface ICryptoTransform
{
    byte[] Transform(byte[] data, object[] parameters);
}

internal interface IFlagHolder
{
    bool GetEnabled();
    void SetEnabled(bool value);
    bool GetVisible();
    void SetVisible(bool value);
    bool GetLocked();
    void SetLocked(bool value);
}

/// <summary>
/// Sixteen int fields in sequential layout, 64 bytes in all, copied by value like any struct.
/// </summary>
internal struct GridCells
{
    public int Cell0;
    public int Cell1;
    public int Cell2;
    public int Cell3;
    public int Cell4;
    public int Cell5;
    public int Cell6;
    public int Cell7;
    public int Cell8;
    public int Cell9;
    public int Cell10;
    public int Cell11;
    public int Cell12;
    public int Cell13;
    public int Cell14;
    public int Cell15;
}

internal interface IAnimationState
{
    void SetAlignment(TextAlignment2 alignment);
    UnitKind GetUnit();
    double GetHeight();
    void SetHeight(double height);
    double GetWidth();
    void SetWidth(double width);
    IBounds GetBounds();
    bool GetAutoSize();
    void SetAutoSize(bool value);
}

internal interface IResourceProvider
{
    ResourceSet GetResources();
}

internal interface IRestartable
{
    bool CanRestart();
    void Restart();
}

/// <summary>
/// default(CompressionMode2) is Compress, because its value is 0.
/// </summary>
internal enum CompressionMode2 : int
{
    Compress = 0,
    Decompress = 1,
}

internal interface IBookmarkHolder
{
    SettingsObject GetOpenSettings();
    void SetOpenSettings(SettingsObject settings);
    SettingsObject GetCloseSettings();
    void SetCloseSettings(SettingsObject settings);
}

internal interface IOutlineNode : IDomNode, IExtendedNode
{
    IDomNode GetOwner();
    bool IsOpen();
    void SetOpen(bool value);
    NodeRange GetRange();
    int GetLevel();
    int GetCount();
    IDomNode GetValue();
    void SetValue(IDomNode value);
    bool IsSelected();
    void SetSelected(bool value);
    bool IsLeaf();
}

internal interface IConnectionRouter
{
    void Connect(XPathNode source, XPathNode target);
    void Disconnect(XPathNode node);
    void Route(XPathNode source, XPathNode target, DrawCommand command, bool reverse);
    void Draw(XPathNode node, DrawCommand command);
    void Remove(XPathNode node);
}

internal interface IValueSource : IScriptHost, IScriptObject
{
    object GetValue<T>();
    bool HasValue();
    string GetName();
}

/// <summary>
/// Non-generic, so with System imported, an unqualified Converter resolves here, while Converter
/// with two type arguments still names the framework delegate.
/// </summary>
internal delegate object Converter(LayoutInfo2 info);

/// <summary>
/// Values run consecutively from 0 to 28 and the names appear in alphabetical order. Each value is
/// written explicitly, so reordering or inserting lines does not renumber existing members, and the
/// default is ATTR_UBYTE.
/// </summary>
internal enum ImageDataType : int
{
    ATTR_UBYTE = 0,
    ATTR_UINT16 = 1,
    EMBEDDED_DATA = 2,
    EMBEDDED_DATA_BYTE = 3,
    REAL32 = 4,
    REAL32_ARRAY = 5,
    REAL32_BOX = 6,
    REAL32_XY = 7,
    SBYTE = 8,
    SINT16 = 9,
    SINT16_ARRAY = 10,
    SINT16_BOX = 11,
    SINT16_XY = 12,
    SINT32 = 13,
    SINT32_ARRAY = 14,
    SINT32_BOX = 15,
    SINT32_XY = 16,
    UBYTE = 17,
    UBYTE_ARRAY = 18,
    UBYTE_BOX = 19,
    UBYTE_XY = 20,
    UINT16 = 21,
    UINT16_ARRAY = 22,
    UINT16_BOX = 23,
    UINT16_XY = 24,
    UINT32 = 25,
    UINT32_ARRAY = 26,
    UINT32_BOX = 27,
    UINT32_XY = 28,
}

/// <summary>
/// Nothing relates Start, End, Index and Character, so callers must keep them consistent
/// themselves.
/// </summary>
internal sealed class TextRun
{
    public string Text;
    public int Index;
    public char Character;
    public int Start;
    public int End;
    public string Style;
}

internal interface IRenderPipeline
{
    /// <summary>
    /// Begin returns an IPathContext that End takes back, so the two are meant to be called as a
    /// pair on the same context.
    /// </summary>
    IPathContext Begin(IRenderContext2 context, ElementKind2 kind, RenderOptions options, bool clip);
    void Fill();
    void StrokePath();
    void ClipPath();
    void End(IPathContext context);
}

internal sealed class ObjectPair
{
    public object First;
    public object Second;
    public int Index;
}

internal interface IDocumentSource4
{
    string GetPath();
    void Save(Stream stream);
    void Close();
    DocumentOptions GetOptions();
    void SetContext(ProcessingContext context);
    bool IsLoaded();
    void SetCulture(CultureInfo culture);
    void SetVersion(IVersionedItem version);
    void AddHandler(DocumentEventHandler handler);
    void Register(FontProvider provider);
    void Register(ImageProvider provider);
    void RemoveHandler(DocumentEventHandler handler);
}

internal interface ITextSpan : IDomNode
{
    bool IsNormalized();
    void SetNormalized(bool value);
    string GetPrefix();
    string GetSuffix();
    string GetSource();
    char CharAt(int index);
    bool IsWhiteSpace(int index);
    ITextNormalizer GetNormalizer();
    void SetNormalizer(ITextNormalizer normalizer);
    int GetLength();
    IFlagProvider GetFlags();
    void Invalidate();
    string GetText();
    void SetText(string text);
    string ToString();
}

/// <summary>
/// Insert, Set and RemoveAt signal their outcome as bool, and ToArray yields IDomNode[] although
/// Get returns IndexedItem.
/// </summary>
internal interface IIndexedCollection
{
    int GetCount();
    int GetCapacity();
    IndexedItem Get(int index);
    bool Insert(int index, IndexedItem item);
    bool Set(int index, IndexedItem item);
    bool RemoveAt(int index);
    IDomNode[] ToArray();
}

internal interface IMeasurement
{
    bool IsValid();
    IColor GetColor();
    IPathSegment GetSegment();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetLeft();
    void SetLeft(double value);
    double GetTop();
    void SetTop(double value);
    double GetRight();
    void SetRight(double value);
    double GetBottom();
    void SetBottom(double value);
    double GetWidth();
    double GetHeight();
    double GetDistance(ElementRef from, ElementRef to);
    double GetSize(ElementRef element);
    IColor GetColorAt(ElementRef element);
    double ToPoints(double value);
    double FromPoints(double value);
    double ToPixels(double value);
    double FromPixels(double value);
    double ToInches(double value);
    /// <summary>
    /// Parse takes a fallback double, so a failed parse can return a value instead of throwing.
    /// </summary>
    double Parse(string text, double defaultValue);
}

/// <summary>
/// Inherits IDisposable, so instances can be used in a using statement.
/// </summary>
internal interface IDisposableCollection : ICountable, IDisposable
{
    int[] GetIndices();
}

internal interface ICharSource2
{
    char GetChar();
    ElementRef GetElement();
    FontInfo GetFont();
    double GetSize();
    int GetStart();
    int GetEnd();
}

internal interface IGraphicsContext3
{
    void SetPairState(PairState state);
    PairState GetPairState();
}

/// <summary>
/// Each ScriptName string differs from its C# member name only in the case of the first letter, for
/// example lineWidth for LineWidth.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIUnknown)]
internal interface ICanvasStyle
{
    [ScriptName("lineWidth")]
    double LineWidth
    {
        get;
        set;
    }
    [ScriptName("lineCap")]
    string LineCap
    {
        get;
        set;
    }
    [ScriptName("lineJoin")]
    string LineJoin
    {
        get;
        set;
    }
    [ScriptName("miterLimit")]
    double MiterLimit
    {
        get;
        set;
    }
    [ScriptName("setLineDash")]
    void SetLineDash(double[] segments);
    [ScriptName("getLineDash")]
    double[] GetLineDash();
    [ScriptName("lineDashOffset")]
    double LineDashOffset
    {
        get;
        set;
    }
    [ScriptName("font")]
    string Font
    {
        get;
        set;
    }
    [ScriptName("textAlign")]
    string TextAlign
    {
        get;
        set;
    }
    [ScriptName("textBaseline")]
    string TextBaseline
    {
        get;
        set;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("NodeFilter")]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface INodeFilter
{
    [ScriptName("acceptNode")]
    short AcceptNode(XPathNode node);
}

internal interface IPositionedShape : IMeasurements, ISizeHolder
{
    void Place(ShapeContext context, PointF location, SizeF size);
}

internal interface IFontSource2
{
    FontCache GetFontCache();
    ICryptoTransform GetDecryptor();
}

internal interface IConverterFactory2
{
    ConverterInstance Create(object source);
}

internal interface ITernaryOperation
{
    double Apply(double first, double second, double third);
}

internal interface IExtendedNode
{
    IExtendedNode GetParent();
    IGraphicsPath GetPath();
    string GetName();
    IPasswordSource GetOwner();
    IDomCollection GetAttributes();
    IResourceMap GetResourceMap();
}

internal interface IVisitor4
{
    void Visit(VisitTarget target);
}

internal interface IEventSource2
{
    void AddHandler(MessageHandler handler);
    void RemoveHandler(MessageHandler handler);
}

internal interface IPathBuilder5
{
    void ClosePath();
    void LineTo(PointF point);
    void MoveTo(PointF point);
    void QuadTo(PointF control, PointF end);
    /// <summary>
    /// PointF holds float coordinates, so any double math must be narrowed before these calls.
    /// </summary>
    void CurveTo(PointF control1, PointF control2, PointF end);
}

internal interface ITypeConverter
{
    bool CanConvert(Type type);
    object Convert(IExpressionContext context, Type type);
    void Register(IRegistrar registrar, object value, Type type);
}

internal interface IDrawingSurface2
{
    void SetSize(float width, float height);
    void Restore();
    void SetFont(MeasureSource source, float size, FontStyle style, string name);
    void Save();
    void DrawText(string text);
    void Flush();
    void DrawImage(RectangleF bounds, ImageSource image, string name);
    void DrawShape(ShapeData shape, string name);
}

internal interface IConstructorResolver
{
    /// <summary>
    /// ConstructorInfo is the System.Reflection type, and the object array supplies the arguments
    /// to match against.
    /// </summary>
    ConstructorInfo Resolve(Type type, object[] arguments);
}

/// <summary>
/// default(GradientSpread) is Pad, because its value is 0.
/// </summary>
internal enum GradientSpread : int
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2,
}

/// <summary>
/// Values run from 0 to 24 with Unknown last. default(BinaryOperator) is And, not Unknown, so an
/// unset field reads as And.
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

internal interface IMarker
{
    void Mark();
}

internal interface IPageFactory2
{
    IPageContainer GetContainer();
    PageResources GetResources();
    IResourceOwner GetOwner();
    DraneZo.Page GetPage();
    PageContent GetContent();
    PageAnnotations GetAnnotations();
    IDocumentOptions GetOptions(OptionsKey key);
    List<PageLink> GetLinks();
}

/// <summary>
/// Accept must be overridden by each concrete subclass and returns a bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal abstract class AttributeProvider
{
    public abstract bool Accept(IStyleHolder holder);
}

internal interface IPointLayout
{
    PointF Locate(PointSource source);
    double Locate(DistanceSource source, bool horizontal);
    void Offset(double dx, double dy);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    IMeasureProvider GetMeasureProvider();
    [Cached(true)]
    NodeWalker GetWalker();
    [Cached(true)]
    PenInfo CreatePen(IValueTransformer transformer, ColorValue color);
    double GetScaleX();
    double GetScaleY();
    bool IsFlipped();
    void SetFlipped(bool value);
}

internal interface IFlaggable : IDomNode
{
    bool GetValue();
    void SetValue(bool value);
}

internal interface IFormatter2
{
    string Format(CultureInfo culture);
    bool Parse(string text);
}

internal interface IContentSource2
{
    ContentKind GetKind();
    ConvertInput GetInput();
}

internal interface IDocumentNode
{
    FontFormat GetFormat();
    string GetName();
    void SetName(string name);
    DocumentInfo GetInfo();
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    SectionRef GetFirstSection();
    SectionRef GetLastSection();
    int GetPageCount();
    IMeasurement GetMeasurement();
    IObjectTable GetObjectTable();
    IElementLookup2 GetLookup();
    ITransformResult GetTransformResult();
    IStreamWriter3 GetWriter();
    ConvertedDocument Convert(FontFormat format);
}

internal interface IIdentifiable : IDomNode, IExtendedNode
{
    long GetId();
    void SetId(long id);
    long GetGeneration();
    void SetGeneration(long generation);
    long GetOffset();
    ObjectStore GetStore();
    bool IsDirty();
    IDomCollection GetChildren();
    long GetLength();
    IOutlineNode GetRange(int start, int count);
    IDomCollection GetValue();
    void SetValue(IDomCollection value);
    void Reset();
}

internal interface IPropertyBag : IScriptHost, IScriptObject
{
    /// <summary>
    /// T appears in no parameter, so it cannot be inferred and must be written at each call, and
    /// the result is still typed object.
    /// </summary>
    object GetList<T>();
    object GetMap<TKey, TValue>();
    int IndexOf(string name);
    void RemoveAt(int index);
    bool Contains(string name);
    object GetDefault();
}

/// <summary>
/// default(RenderingIntent) is Perceptual, because its value is 0.
/// </summary>
internal enum RenderingIntent : int
{
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    /// <summary>
    /// Set far apart from the four named intents, which occupy 0 through 3.
    /// </summary>
    Undefined = 1061109567,
}

internal interface IFilterPredicate
{
    bool Match(FilterSubject subject);
}

internal interface IResettable2 : IDisposable
{
    /// <summary>
    /// Disposable through IDisposable, and it also takes an IVisitor5 through Accept.
    /// </summary>
    void Accept(IVisitor5 visitor);
}
