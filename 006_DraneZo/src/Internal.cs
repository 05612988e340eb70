/// <summary>
/// Declares internal contracts used by document, drawing, scripting and styling code. Enums give
/// fixed integer codes to options such as image filters, hash choices, compression levels, CSS
/// units and display types. Interfaces fix the method signatures that other classes implement,
/// delegates fix callback shapes, and small sealed classes carry values in public fields. None of
/// the members has a body, so what a maintainer must keep stable is the numeric value of each enum
/// member, every interface signature and the layout of each field bag. Any code that stores or
/// exchanges these numbers depends on them staying the same.
/// </summary>
internal enum ImageFilter : int
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
/// <summary>
/// Each value is written out explicitly, so reordering the members keeps their codes and
/// renumbering changes them; default(HashAlgorithm) is Sha1 because Sha1 is zero.
/// </summary>
internal enum HashAlgorithm : int
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
/// <summary>
/// A field of this type that is never assigned reads as Normal, the zero member.
/// </summary>
internal enum CoroutineKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
/// <summary>
/// The arguments arrive as one array, so a handler learns how many there are from its Length and
/// reads them by index; the handler returns exactly one ScriptValue.
/// </summary>
internal delegate ScriptValue ResolveHandler(string name, ScriptValue target, ScriptValue[] arguments);
/// <summary>
/// Because this extends IDisposable, a saver can be created in a using statement and disposed once
/// saving is done; every save overload takes a SaveOptions value.
/// </summary>
internal interface IDocumentSaver3 : System.IDisposable
{
    void Save2(DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
    /// <summary>
    /// Both async overloads return a plain Task with no result, so a caller sees completion,
    /// cancellation through the token, or a failure only by awaiting the returned task.
    /// </summary>
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync2(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
/// <summary>
/// TTF is zero, so an unassigned FontFormat field reads as TTF.
/// </summary>
internal enum FontFormat : int
{
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3,
}
/// <summary>
/// The values rise from 0 to 4 in order of quality, so an ordered test works: quality &gt;=
/// ImageQuality.High is true for High (3) and Highest (4) only.
/// </summary>
internal enum ImageQuality : int
{
    Lowest = 0,
    Low = 1,
    Normal = 2,
    High = 3,
    Highest = 4,
}
/// <summary>
/// C# chooses among these Visit overloads by the static type of the argument at compile time. A
/// node held in a variable of a more general type therefore reaches the overload for that type, not
/// the one for its runtime type.
/// </summary>
internal interface ISyntaxVisitor
{
    void Visit(ExpressionNode node);
    void Visit(StatementNode node);
    void Visit(BlockNode node);
    void Visit(IdentifierNode node);
    void Visit(LiteralNode node);
    void Visit(FunctionNode node);
    void Visit(CallNode node);
    void Visit(MemberNode node);
    void Visit(PropertyNode node);
}
/// <summary>
/// The callback has the same sender and arguments shape as standard .NET event handlers, with
/// EventArgsBase in place of EventArgs.
/// </summary>
internal delegate void ValidationHandler(object sender, EventArgsBase e);
/// <summary>
/// ComVisible(true) makes this interface visible to COM clients, and the DomName attribute below
/// pairs the method with the string "dispatchEvent".
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IEventTarget
{
    [DomName("dispatchEvent")]
    bool dispatchEvent(DomEvent domEvent);
}
/// <summary>
/// A subclass must implement every abstract member of System.IO.Stream in addition to ResizeBuffer.
/// The size is an int, so the largest size that can be requested is int.MaxValue.
/// </summary>
internal abstract class ResizableStream : System.IO.Stream
{
    public abstract void ResizeBuffer(int size);
}
internal interface IXmlNodeWrapper2 : IXmpMetadata, IXmlAdapter
{
    bool IsReadOnly();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.All)]
internal abstract class BinaryCodec
{
    /// <summary>
    /// The length argument travels alongside the source, and the encoded result comes back as a new
    /// byte array value from the override.
    /// </summary>
    public abstract byte[] Encode(EncodeSource source, int length);
}
internal interface IStructureElementProvider
{
    DraneZo.LogicalStructure.StructureElement GetStructureElement();
}
/// <summary>
/// Several names share a value here: None and Level0 are both 0, BestSpeed and Level1 are 1,
/// Default and Level6 are 6, and BestCompression and Level9 are 9. CompressionLevel2.Default ==
/// CompressionLevel2.Level6 is therefore true, and Enum.ToString on 6 may return either name, so
/// code must not depend on which name it prints.
/// </summary>
internal enum CompressionLevel2 : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}
internal interface IResourceContainer
{
    System.Collections.Generic.IList<PdfObject> GetItems();
    ColorSpaceKind GetDefault();
}
/// <summary>
/// This interface inherits a sequence of string to PdfObject pairs, so an implementation can be
/// walked with foreach as key and value entries while also exposing the typed getters below.
/// </summary>
internal interface IScriptObject : IHostObject, IPropertyMap, PdfObject, PdfContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    ITextBuffer GetTitle();
    IHostObject GetHost();
    IScriptObject GetPrototype();
    IScriptObject GetNext();
    PdfObject GetOwner();
    IPropertyMap GetProperties();
    IPropertyMap GetAttributes();
    INodeList2 GetChildren();
    INumericValue GetNumber();
}
/// <summary>
/// Count is a method here rather than a property, and the indexer is read-only, so every change to
/// the list goes through Add, Remove or RemoveAt.
/// </summary>
internal interface INodeList4 : System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable
{
    int Count();
    /// <summary>
    /// IndexerName("Item") sets the metadata name of the indexer to Item, the same name the
    /// compiler uses when no attribute is given.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpMetadata this[int index] { get; }
    IXmpMetadata[] ToArray();
    void Add(IXmpMetadata item);
    void Remove(IXmpMetadata item);
    void RemoveAt(int index);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSValueList")]
[ComType(ExposureLevel.All)]
internal interface ICssValueList
{
    [DomName("length")]
    int Length { get; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    CssValue this[int index] { get; }
}
/// <summary>
/// Flat is zero, so a cap field that is never assigned reads as Flat.
/// </summary>
internal enum LineCap : int
{
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}
[Scriptable]
internal interface ILanguageInfo
{
    [DomName("language")]
    string Language { get; }
}
/// <summary>
/// Open and Close are calls separate from GetStream. GetLength returns an int, so a length above
/// int.MaxValue cannot be reported through it.
/// </summary>
internal interface IStreamProvider2
{
    System.IO.Stream GetStream();
    int GetLength();
    void Open();
    void Close();
}
/// <summary>
/// Being a class, a PointPair passed to another method is shared rather than copied, so a change to
/// Index or Weight there is seen by every holder of the same instance.
/// </summary>
internal sealed class PointPair
{
    public int Index;
    public double Weight;
}
internal enum ColorSpaceKind3 : int
{
    /// <summary>
    /// RGB is zero and is the value an unassigned field holds.
    /// </summary>
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}
internal interface ILayerItem : IDocumentBuilder
{
    IPropertyBag2 GetProperties();
    PdfObject GetOwner();
    System.Collections.Generic.List<IOperatorList> GetOperators();
    void SetOwner(PdfObject owner);
    void SetProperties(IPropertyBag2 properties);
}
/// <summary>
/// Every getter and every factory method is abstract, so a concrete descriptor must supply metrics,
/// names, faces, the drawing font, its transform, its size and style, and per-character advance and
/// outline.
/// </summary>
internal abstract class FontDescriptorBase : IFontDescriptor
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetLineSpacing();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetEmSize();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFaceName();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFamilyName();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string[] GetFamilyNames();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Collections.Generic.Dictionary<string, FontFace> GetFontFaces();
    /// <summary>
    /// These two members are internal abstract, so only classes in the same assembly can override
    /// them and derive from this class.
    /// </summary>
    internal abstract FontMetrics GetMetrics();
    internal abstract void SetMetrics(FontMetrics metrics);
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Font GetFont();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Drawing2D.Matrix GetTransform();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract float GetSizeInPoints();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.FontStyle GetStyle();
    /// <summary>
    /// Each With method and Clone return FontDescriptorBase, so calls can be chained, for example
    /// WithSize(12f).WithStyle(FontStyle.Bold).
    /// </summary>
    public abstract FontDescriptorBase WithSize(float size);
    public abstract FontDescriptorBase WithStyle(System.Drawing.FontStyle style);
    public abstract FontDescriptorBase WithSizeAndStyle(float size, System.Drawing.FontStyle style);
    public abstract FontDescriptorBase WithTransform(System.Drawing.Drawing2D.Matrix transform);
    public abstract float GetCharAdvance(char character);
    public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
    public abstract FontDescriptorBase Clone();
}
internal interface IObjectHolder : PdfObject
{
    object GetValue();
    void SetValue(object value);
}
internal interface ITransformable : IShaderSurface, ITypedResource, System.IDisposable
{
    IMatrixTransform TransformMatrix { get; set; }
    System.Drawing.Brush CreateBrush();
}
internal interface IServiceContainer : System.IServiceProvider, System.IDisposable
{
    ServiceScope CreateScope();
}
internal interface ITextSource3
{
    string GetText();
    void Load(System.IO.Stream stream);
    void Load(string path);
}
internal interface IRangeInfo
{
    int GetStart();
    int GetEnd();
    string GetStartText();
    string GetEndText();
}
/// <summary>
/// InlineArray(12) makes the struct hold twelve consecutive elements of T inline, with no separate
/// heap array. Valid indices run from 0 to 11, and a default instance holds twelve default(T)
/// values.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(12)]
internal struct InlineBuffer12<T>
{
    /// <summary>
    /// An inline array type must declare exactly one instance field. Its type sets the element
    /// type, and it serves as the storage for element 0.
    /// </summary>
    private T element;
}
internal interface ITextFilter
{
    string Filter(string text);
}
internal interface IDataTable
{
    int GetId();
    IDataTable GetParent();
    void SetParent(IDataTable parent);
    int GetIndex();
    void SetIndex(int index);
    void Clear();
    bool IsEmpty();
    int GetKind();
    string GetCaption();
    int GetRowCount();
    int GetColumnCount();
    IDataTable GetChild(int index);
    void AddChild(IDataTable child);
    void InsertChild(int index, IDataTable child);
    object GetCell(int index);
    void SetCell(int row, int column, object value);
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    IDataTable Clone();
    string GetText();
    string ToString();
}
internal interface IItemCollection5 : IIndexedCollection<CollectionItem>, System.Collections.Generic.IEnumerable<CollectionItem>, System.Collections.IEnumerable
{
    CollectionItem GetFirst();
    CollectionItem GetLast();
    CollectionItem GetCurrent();
    CollectionItem GetNext();
    bool HasNext();
}
/// <summary>
/// The numbering starts at 1, so zero has no name: default(CssUnit) prints as 0, and Enum.IsDefined
/// returns false for it.
/// </summary>
internal enum CssUnit : int
{
    Em = 1,
    Ex = 2,
    Ch = 3,
    Rem = 4,
    Vw = 5,
    Vh = 6,
    Vmin = 7,
    Vmax = 8,
    Cm = 9,
    Mm = 10,
    Q = 11,
    In = 12,
    Pc = 13,
    Pt = 14,
    Px = 15,
    Deg = 16,
    Grad = 17,
    Rad = 18,
    Turn = 19,
    S = 20,
    Ms = 21,
    Hz = 22,
    KHz = 23,
    Dpi = 24,
    Dpcm = 25,
    Dppx = 26,
    Percentage = 27,
}
internal interface IItemListHolder
{
    System.Collections.Generic.List<ItemEntry> GetItems();
    void AddItem(ItemEntry item);
}
/// <summary>
/// The byte backing keeps each value in one byte. The 25 members run from 0 to 24, so an unassigned
/// field reads as Inline and None is the highest value.
/// </summary>
internal enum DisplayType : byte
{
    Inline = 0,
    Block = 1,
    ListItem = 2,
    Compact = 3,
    InlineBlock = 4,
    Table = 5,
    InlineTable = 6,
    TableRowGroup = 7,
    TableHeaderGroup = 8,
    TableFooterGroup = 9,
    TableRow = 10,
    TableColumnGroup = 11,
    TableColumn = 12,
    TableCell = 13,
    TableCaption = 14,
    Box = 15,
    InlineBox = 16,
    Flex = 17,
    WebKitFlex = 18,
    InlineFlex = 19,
    WebKitInlineFlex = 20,
    Contents = 21,
    Grid = 22,
    InlineGrid = 23,
    None = 24,
}
/// <summary>
/// All fifteen fields are mutable floats that start at 0 and are read or written by name, with no
/// indexed access.
/// </summary>
internal sealed class Matrix4Values
{
    internal float Value1;
    internal float Value2;
    internal float Value3;
    internal float Value4;
    internal float Value5;
    internal float Value6;
    internal float Value7;
    internal float Value8;
    internal float Value9;
    internal float Value10;
    internal float Value11;
    internal float Value12;
    internal float Value13;
    internal float Value14;
    internal float Value15;
}
internal interface IMetadataProvider
{
    IStreamFilter2 GetFilter();
    ICipher GetCipher();
}
internal interface IContentOperator
{
    void Apply(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}
internal interface IPropertyBag3 : IPropertyMap, PdfObject, PdfContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    ITreeNode GetTitle();
    ITreeNode GetAuthor();
    ITreeNode GetSubject();
    ITreeNode GetKeywords();
    ITreeNode GetCreator();
    ITreeNode GetProducer();
    ITreeNode GetCreationDate();
    ITreeNode GetModificationDate();
    ITreeNode GetTrapped();
    ITreeNode GetCustom();
    void Remove(string key);
}
/// <summary>
/// The result is typed object, so a caller must cast or test it before using it as anything more
/// specific.
/// </summary>
internal delegate object LocatorResolver(Locator locator);
internal interface INumericVector : IVisualElement, PdfObject, PdfContext
{
    NumericRange GetRange();
    double[] GetDomain();
    double[] GetOutputRange();
    int GetInputCount();
    int GetOutputCount();
    /// <summary>
    /// Two Evaluate overloads exist: the array form returns an array of outputs, and the scalar
    /// form takes and returns a single double.
    /// </summary>
    double[] Evaluate(double[] input);
    double Evaluate(double input);
}
internal interface IRenderer4
{
    void Render(RenderTarget target, RequestInfo request, System.Collections.Generic.List<RenderResult> results);
}
/// <summary>
/// The counters are int fields. C# arithmetic is unchecked by default, so adding 1 to 2147483647
/// gives -2147483648 unless the code runs in a checked context.
/// </summary>
internal sealed class Statistics32
{
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
    public int Value8;
    public int Value9;
    public int Value10;
}
/// <summary>
/// Long fields hold up to 9223372036854775807, far beyond the limit of the int counters above.
/// </summary>
internal sealed class Statistics64
{
    public long Value1;
    public long Value2;
    public long Value3;
}
/// <summary>
/// This declares three type parameters and a two-argument signature, unlike
/// System.Converter&lt;TInput, TOutput&gt;. Types with different generic arity are distinct, so
/// both names can be used side by side.
/// </summary>
internal delegate TResult Converter<TFirst, TSecond, TResult>(TFirst first, TSecond second);
internal interface IDocumentPart : IDocumentElement, System.IDisposable
{
    IPlaybackTrack GetTrack();
    double[] GetTimes();
}
internal interface IPageStyle
{
    void SetAlignment(ParagraphAlignment alignment);
    PageMargins GetMargins();
    double GetWidth();
    void SetWidth(double width);
    double GetHeight();
    void SetHeight(double height);
    IBounds2 GetBounds();
    bool IsLandscape();
    void SetLandscape(bool landscape);
}
internal interface IFlushable4
{
    void Flush();
}
internal interface ITimedResource
{
    void Release();
    long GetTimestamp();
    ResourceState GetState();
}
internal interface ICounter2
{
    int GetCount();
    void SetCount(int count);
}
internal interface IMatrixProvider
{
    bool IsAvailable();
    /// <summary>
    /// One overload takes an extra limit argument. Both return a jagged int[][], whose inner arrays
    /// may differ in length.
    /// </summary>
    int[][] GetMatrix(IStringSource source, string first, string second, int limit);
    int[][] GetMatrix(IStringSource source, string first, string second);
}
internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}
/// <summary>
/// Offset is a long, so it can hold positions past the int range of two gigabytes.
/// </summary>
internal sealed class HeaderInfo
{
    public int Width;
    public int Height;
    public long Offset;
}
/// <summary>
/// The fields repeat those of HeaderInfo, but the two classes are not related by inheritance, so
/// one cannot be passed where the other is expected. Palette is null until it is assigned.
/// </summary>
internal sealed class ImageHeaderInfo
{
    public int Width;
    public int Height;
    public long Offset;
    public int BitsPerPixel;
    public int[] Palette;
}
/// <summary>
/// These codes do not line up with ImageFilter: casting ImageFilter.Rle (2) to RleMode gives
/// RleMode.Lzw. Conversion between the two must go by name, not by number.
/// </summary>
internal enum RleMode : int
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
internal interface IStreamReader3 : System.IDisposable, ITitled
{
    int GetLineCount();
    int GetColumn();
    int GetLine();
    int GetPosition();
    void Reset();
    /// <summary>
    /// Read returns an int rather than a char, which leaves room for values outside the char range.
    /// </summary>
    int Read();
    int Read(int offset);
    string GetText(int start, int length);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSMarginRule")]
[ComType(ExposureLevel.All)]
internal interface ICssMarginRule : ICssParentRule
{
    [DomName("name")]
    string Name { get; }
    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
internal interface IValueHolder5
{
    bool MoveNext();
    object GetCurrent();
    void Reset();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.Script)]
internal interface ITransformTarget
{
    [DomName("setTransform")]
    void SetTransform(TransformValue transform);
}
internal interface IElementList : IRenderContext2, IVisualElement, PdfObject, PdfContext
{
    string GetName();
    System.Collections.Generic.List<PdfObject> GetItems();
    PdfObject GetCurrent();
    ElementLayout GetLayout();
    void SetLayout(ElementLayout layout);
    int GetStart();
    int GetEnd();
}
internal interface IMeasurable2
{
    MeasureResult Measure();
    float GetScale();
    void SetScale(float scale);
    void Draw(IDrawingSurface surface, float x, float y);
}
internal interface IFontResolver2
{
    ResolvedFont Resolve(FontRequest request);
    ResolvedFont ResolveFallback(FontRequest request);
}
internal interface IStyleResolver4
{
    IPixelInfo Resolve(StyleQuery query);
}
internal interface IObjectWriter
{
    void Write(System.IO.TextWriter writer, object value);
    string Write(object value);
    void Write(System.IO.TextWriter writer, object value, System.Type type);
    void Write(IElementVisitor visitor, object value);
    void Write(IElementVisitor visitor, object value, System.Type type);
}
internal interface IMetricProvider
{
    FontMetrics GetMetrics(MetricRequest request);
}
/// <summary>
/// Every field is a public mutable value that is zero until assigned, and Offset is a long.
/// </summary>
internal sealed class ImageMetrics
{
    public int Index;
    public long Offset;
    public int Width;
    public int Height;
    public int BitsPerComponent;
    public int ColorComponents;
    public int Flags;
}
internal interface IGlyphPainter
{
    void Paint(float[] values, SampleFilter filter, IVectorOps operations);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.Script)]
internal abstract class ColorProfileBase
{
    public abstract bool CanHandle(IDocumentHost host);
    public abstract ColorProfile Create(IDocumentHost host);
}
internal static class PredictorTables
{
    /// <summary>
    /// readonly only stops the reference from being replaced after type initialization; the
    /// elements of the array can still be changed through it.
    /// </summary>
    internal static readonly int[] Predictors;
}
internal abstract class ResourceBase : IBufferSource
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetSize();
    public abstract byte[] GetBytes();
    public abstract string GetString(int index);
    public abstract void Add(string value);
    public abstract void Insert(string value, int index);
    public abstract void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int index] { get; set; }
}
internal interface IPathCollection
{
    void Add(PathData path);
    void SetOperators(System.Collections.Generic.List<IOperatorList> operators);
    void AddOperators(System.Collections.Generic.List<IOperatorList> operators);
    int GetCount();
    void SetCount(int count);
}
internal interface IScaleCalculator
{
    double Scale(double value);
}
/// <summary>
/// Each method returns IQueryBuilder, so calls can be chained, as in Select(x).Where(y,
/// p).OrderBy(z).
/// </summary>
internal interface IQueryBuilder : IDocumentBuilder
{
    IQueryBuilder Select(string expression);
    IQueryBuilder Where(string expression, System.Collections.Generic.Dictionary<string, QueryParameter> parameters);
    IQueryBuilder Reset();
    IQueryBuilder OrderBy(string expression);
    IQueryBuilder Join(string expression, System.Collections.Generic.Dictionary<string, QueryParameter> parameters);
}
internal interface IWindow : IWindowHost, IEventTarget, IWindowEvents, IHistoryHost, IWindowBase, IStorageHost, IStyleBase, System.IDisposable
{
    ITraceSink History { get; }
    [DomName("navigator")]
    INavigator Navigator { get; }
    [DomName("console")]
    IConsole Console { get; }
    [DomName("postMessage")]
    void PostMessage(object message);
}
internal interface IDisposeTarget
{
    void Release();
}
internal abstract class ItemProvider : IHandler2<HandlerContext>
{
    public abstract void Handle(HandlerChain<HandlerContext> chain);
}
internal sealed class ValueHolder
{
    public object Value;
}
/// <summary>
/// Because this extends IDisposable, a context can be held in a using statement.
/// </summary>
internal interface IGraphicsContext4 : System.IDisposable
{
    IGraphicsStateHolder GetState();
    void DrawArc(double x, double y, double width, double height, double angle);
    void DrawArc(double x, double y, double width, double height, double angle, bool clockwise);
    void FillArc(double x, double y, double width, double height, double angle);
    void BeginPath();
    void Transform(double a, double b, double c, double d, double e, double f);
    void DrawLine(float x1, float y1, float x2, float y2);
    void Fill(PathGeometry path);
    void Fill(IGraphicsContext3 context, PathGeometry path);
    void ClosePath();
    void DrawImage(byte[] data, ImageFormatInfo format, System.Drawing.RectangleF bounds);
    void DrawArcSegment(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle);
    void DrawArcSegment(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle, bool counterClockwise);
    void Stroke(PathGeometry path);
    void Stroke(IGraphicsContext3 context, PathGeometry path);
    void FillRectangle(float x, float y, float width, float height);
    System.Drawing.RectangleF GetClipBounds();
    /// <summary>
    /// The tuple returned by BeginLayer has the same type that EndLayer takes, so a caller keeps it
    /// and passes it back together with the target x and y.
    /// </summary>
    System.Tuple<int, int, LayerBitmap> BeginLayer(float x, float y, float width, float height);
    bool IsPointInPath(float x, float y, PathGeometry path);
    bool IsPointInPath(IGraphicsContext3 context, float x, float y, PathGeometry path);
    bool IsPointInStroke(float x, float y);
    bool IsPointInStroke(IGraphicsContext3 context, float x, float y);
    float MeasureText(string text);
    void EndLayer(System.Tuple<int, int, LayerBitmap> layer, int x, int y);
    void ClipRectangle(double x, double y, double width, double height);
    void StrokeRectangle(float x, float y, float width, float height);
    void Save();
    void Restore();
    void Clip();
    void Clip(IGraphicsContext3 context);
    void ClearRectangle(float x, float y, float width, float height);
}
internal sealed class ValueCarrier
{
    /// <summary>
    /// Value is read together with Kind, which classifies the double.
    /// </summary>
    public double Value;
    public ValueKind Kind;
}
internal interface IDocumentNode2 : IPropertyMap, PdfObject, PdfContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    ITextValue GetTypeName();
    IDocumentCollection GetCollection();
    IDocumentProperties GetProperties();
}
internal interface IBoundsProvider
{
    SizeValue GetWidth();
    SizeValue GetHeight();
    EdgeValue GetTop();
    EdgeValue GetRight();
    EdgeValue GetBottom();
    EdgeValue GetLeft();
    int GetRow();
    int GetColumn();
    int GetRowSpan();
    int GetColumnSpan();
}
internal interface IGeometryAnimator
{
    void Initialize(IPageStyle style, INumericHelper helper);
    void SetOffsetX(double offset);
    void SetOffsetY(double offset);
    void Apply(IPageStyle style);
    double GetRotation();
    void SetRotation(double rotation);
    double GetScale();
    void SetScale(double scale);
    double GetHeight();
    void SetHeight(double height);
    double GetWidth();
    void SetWidth(double width);
    double GetDuration();
}
internal interface IFontLoader
{
    /// <summary>
    /// The error text comes back through the out parameter, so every call must supply a string
    /// variable for it even when the load succeeds.
    /// </summary>
    LoadedFont Load(IPropertyBag2 settings, IDocumentProperties2 properties, bool embed, bool subset, out string error);
}
internal interface IElementNode2 : IElementList, IRenderContext2, IVisualElement, PdfObject, PdfContext
{
    INodeList2 GetChildNodes();
    IPropertyMap GetAttributes();
    IPropertyBag2 GetProperties();
}
internal enum LicenseState : int
{
    /// <summary>
    /// The values are explicit, 0 to 2; NoVenture is zero and is what an unassigned field holds.
    /// </summary>
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
internal interface IEventRegistry2
{
    void Register(int id, EventCallback callback);
    void Register(string name, EventCallback callback);
}
internal interface IDomNode3 : INodeTree2, IShapeNode, System.IDisposable, IItemSource
{
    int GetStartIndex();
    void SetStartIndex(int index);
    int GetEndIndex();
    void SetEndIndex(int index);
    void SetSessions(System.Collections.Generic.IEnumerable<IDocumentSession2> sessions);
}
internal interface IResourceInfo2
{
    string GetKind();
    string GetValue();
    string GetSource();
    ITextSource2 GetTextSource();
}
internal interface IMeasurementValue
{
    float GetValue();
}
internal interface ITextTransform
{
    string Transform(string text);
}
internal interface INodeTree2 : IShapeNode, System.IDisposable
{
    /// <summary>
    /// The three overloads add the flags one at a time: deep, then includeSelf.
    /// </summary>
    INodeTree2 Find(NodeSelector.SelectorKind kind);
    INodeTree2 Find(NodeSelector.SelectorKind kind, bool deep);
    INodeTree2 Find(NodeSelector.SelectorKind kind, bool deep, bool includeSelf);
    System.Collections.Generic.IEnumerable<IShapeNode> GetChildren();
    IGradientHolder GetGradients();
    void Invalidate(bool layout, bool render);
    void Walk(NodeWalker walker);
    System.Collections.Generic.IEnumerable<System.Tuple<NodeKey, IShapeNode>> Lookup(NodeKey key);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface ILinkElement
{
    [DomName("href")]
    AnimatedString Href { get; }
}
internal interface INodeCollection2 : IDeclarationBlock, IXmlNodeWrapper, INodeContainer, System.Collections.Generic.IEnumerable<IDeclarationBlock>, System.Collections.IEnumerable
{
    NodeParent GetParent();
    void SetParent(NodeParent parent);
    NodeValue[] GetValues();
    void Add(string value);
}
internal interface IXmlAdapter
{
    System.Xml.XmlNode GetXmlNode();
    void SetXmlNode(System.Xml.XmlNode node);
    bool Accepts(System.Xml.XmlNode node);
}
internal interface IXmlNodeSet : IXmpMetadata, IXmlAdapter, INodeList4, System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable
{
    XmpContainer GetParent();
    void SetParent(XmpContainer parent);
    DraneZo.XmpValue[] GetValues();
    void Add(string value);
}
internal interface IRangeCalculator<T>
{
    IDistanceMeasure<T> GetMeasure();
    double Compute(RangeSample<T> sample);
}
internal interface IBinaryTree
{
    /// <summary>
    /// These members are ordinary interface methods, so callers write get_Parent() and set_Next(x)
    /// as calls; there is no Parent or Next property.
    /// </summary>
    IBinaryTree get_Parent();
    void set_Parent(IBinaryTree parent);
    IBinaryTree get_Next();
    void set_Next(IBinaryTree next);
    void Accept(IElementAppender appender);
}
internal interface IPageContents
{
    ContentBlock[] GetBlocks();
    ContentElement[] GetElements();
}
internal interface IPropertyStore
{
    void SetSegment(int index, PathSegment segment, bool replace);
    PathSegment GetSegment(int index);
}
/// <summary>
/// The byte backing stores the kind in one byte. Arguments is zero, so an unassigned field reads as
/// Arguments.
/// </summary>
internal enum JsType : byte
{
    Arguments = 0,
    Boolean = 1,
    Date = 2,
    Error = 3,
    Function = 4,
    Number = 5,
    Object = 6,
    RegExp = 7,
    String = 8,
}
