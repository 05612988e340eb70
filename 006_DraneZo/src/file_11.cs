/*
 * Declares the contracts, data holders, delegates and enums that the library's other code programs
 * against: path geometry, 2D matrices, compression factories, node and collection views, numeric
 * values, store factories and a script-facing canvas and DOM surface. No interface here has a
 * default implementation, so every behavior comes from the implementing classes, and callers reach
 * those objects only through these members. Script-facing interfaces carry ScriptName attributes,
 * so script code sees standard web names such as fillRect or DOMRectReadOnly while C# code uses
 * the CLR member names. The small classes and the struct are bare public fields with no
 * validation, so any rule on their values is kept by the code that fills them.
 */
using DraneZo;

using DraneZo.Text;

using System;

using System.Collections;

using System.Collections.Generic;

using System.Globalization;

using System.IO.Compression;

using System.Runtime.CompilerServices;

using System.Runtime.InteropServices;


using System.Threading.Tasks;

using System.Xml;

/// <summary>
/// Positions use System.Drawing.PointF, which holds single-precision coordinates, while lengths and
/// sizes are passed as double, so values cross a float/double boundary between these members.
/// </summary>
internal interface IPathGeometry
{
	global::System.Drawing.PointF ToPoint(PathNode node);

	double MeasureLength(PathSegment segment, bool closed);

	void SetSize(double width, double height);

	global::System.Drawing.PointF GetLocation();

	void SetLocation(global::System.Drawing.PointF location);

	INumericParser GetBounds();

	[InternalMember(true)]
	BrushBase GetFillBrush();

	[InternalMember(true)]
	StrokeInfo CreateStroke(IChainable chain, StrokeOptions options);

	double GetWidth();

	double GetHeight();

	bool IsVisible();

	void SetVisible(bool visible);
}

/// <summary>
/// Execute receives its arguments as an untyped object array. ExecuteWith instead takes another
/// handler and a fixed list of typed values, with floats in first, third and eighth position, so
/// callers must match that order exactly.
/// </summary>
internal interface ICommandHandler
{
	object Execute(CommandContext context, object[] arguments);

	object ExecuteWith(ICommandHandler handler, float first, int count, float second, string text1, string text2, string text3, float third, bool flag);
}

/// <summary>
/// Plain holder pairing a key with raw bytes; both fields are public and mutable, and nothing here
/// stops Data from being null or from being changed after the entry is stored.
/// </summary>
internal sealed class ResourceEntry
{
	public ResourceKey Key;

	public byte[] Data;
}

/// <summary>
/// HasValue is the check to make before GetValue; what GetValue returns after ClearValue is left to
/// the implementer.
/// </summary>
internal interface IHolder<T>
{
	bool HasValue();

	T GetValue();

	void ClearValue();
}

/// <summary>
/// Version parts are uint, so they cannot be negative; Name is a separate free-form string not tied
/// to the numbers.
/// </summary>
internal sealed class VersionInfo
{
	public string Name;

	public uint Major;

	public uint Minor;

	public uint Build;
}

/// <summary>
/// Type parameters are ordered input first, output second; compare ValueMapper below, which lists
/// them the other way round.
/// </summary>
internal delegate TOutput ValueConverter<TInput, TOutput>(TInput value);

internal interface IStringSplitter
{
	string[] Split(string text, string separator);
}

internal interface IXmlNodeWalker
{
	XmlNode GetCurrent();

	void SetCurrent(XmlNode node);

	bool MoveTo(XmlNode node);
}

/// <summary>
/// Double-ended store: items can be added at either end, and IsFull together with GetCapacity lets
/// a caller check for room before calling AddFirst or AddLast.
/// </summary>
internal interface ICollectionStore<T>
{
	bool IsEmpty();

	T GetFirst();

	bool IsFull();

	T GetLast();

	int GetCapacity();

	int GetCount();

	void Clear();

	void AddFirst(T item);

	void AddLast(T item);
}

internal delegate object ValueSelector(SelectorInput input);

internal interface ITypeResolver
{
	/// <summary>
	/// Because type is passed by ref, C# requires the caller's variable to be definitely assigned
	/// before the call, unlike an out parameter; the bool result tells whether the resolver
	/// produced a type.
	/// </summary>
	bool TryResolve(TypeRequest request, ref Type type);
}

internal interface INodeList : IEnumerable<INodeItem>, IEnumerable
{
	int GetCount();

	/// <summary>
	/// IndexerName sets the CLR name of the indexer property; C# requires every indexer declared in
	/// one type to use the same name.
	/// </summary>
	[IndexerName("Item")]
	INodeItem this[int index] { get; }

	INodeItem[] ToArray();

	void Add(INodeItem node);

	void Remove(INodeItem node);

	void RemoveAt(int index);
}

internal interface IItemProvider
{
	IReadOnlyList<ItemRecord> GetItems();
}

internal interface IStyleProvider3
{
	SortedDictionary<string, StyleSheet.StyleEntry> GetEntries();

	StyleRoot GetRoot();
}

/// <summary>
/// Holds the six values of a 2D affine matrix: four linear terms plus two offsets, matching the
/// six-argument SetMatrix overload and the element array from GetElements.
/// </summary>
internal interface IMatrix2
{
	float GetM11();

	float GetM12();

	float GetM21();

	float GetM22();

	float GetOffsetX();

	float GetOffsetY();

	float[] GetElements();

	IMatrix2 Clone();

	void Invert();

	void Reset();

	void Multiply(IMatrix2 matrix);

	/// <summary>
	/// MatrixOrder from System.Drawing.Drawing2D has Prepend and Append, which choose the side on
	/// which the argument matrix is multiplied; the one-argument overload leaves that choice to the
	/// implementer.
	/// </summary>
	void Multiply(IMatrix2 matrix, global::System.Drawing.Drawing2D.MatrixOrder order);

	void Translate(float offsetX, float offsetY);

	void SetMatrix(IMatrix2 matrix);

	void SetMatrix(float m11, float m12, float m21, float m22, float offsetX, float offsetY);

	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void TransformRectangle(float x, float y, out float resultX, out float resultY);
}

/// <summary>
/// ComVisible(true) makes the interface visible to COM; the interface also inherits IDisposable, so
/// holders of a shape are expected to dispose it.
/// </summary>
[ComVisible(true)]
[ScriptScope(ScriptScopeKind.Shared)]
internal interface IDisposableShape : IColorTable2, ICanvasState, IDocumentEntry, IDisposable
{
	global::System.Drawing.RectangleF GetRectangle();

	void SetRectangle(global::System.Drawing.RectangleF rectangle);

	float GetOpacity();

	void SetOpacity(float opacity);
}

/// <summary>
/// CompressionMode comes from System.IO.Compression and is either Compress or Decompress. Overloads
/// with leaveOpen let the caller keep ownership of the underlying stream after the wrapper is
/// closed.
/// </summary>
internal interface ICompressionFactory
{
	CompressionSettings CreateDefault();

	CompressionSettings CreateFromStream(global::System.IO.Stream stream);

	CompressorStream CreateCompressor(global::System.IO.Stream stream, CompressionMode mode, bool leaveOpen);

	CompressionStream CreateStream(global::System.IO.Stream stream, CompressionMode mode);

	CompressionStream CreateStream(global::System.IO.Stream stream, CompressionMode mode, bool leaveOpen);

	StreamBase CreateDecoder(global::System.IO.Stream stream, CompressionMode mode, bool leaveOpen);
}

/// <summary>
/// Both fields are static readonly, so they can be assigned only during type initialization; after
/// that the array references are fixed, though array elements stay writable.
/// </summary>
internal static class CodecTables
{
	public static readonly SignalLevel[] Entries;

	internal static readonly char[] Separators;
}

internal interface IColorTable
{
	uint[] GetPalette();

	IDictionary<int, string> GetNames();
}

/// <summary>
/// Line and text state of the canvas 2D context, exposed to script under the standard property
/// names; line cap, join, font and alignment travel as strings, as in the web API.
/// </summary>
[ComVisible(true)]
[ScriptObject]
[ScriptExtension]
[ScriptScope(ScriptScopeKind.Dom)]
internal interface ICanvasDrawState
{
	[ScriptName("lineWidth")]
	double LineWidth { get; set; }

	[ScriptName("lineCap")]
	string LineCap { get; set; }

	[ScriptName("lineJoin")]
	string LineJoin { get; set; }

	[ScriptName("miterLimit")]
	double MiterLimit { get; set; }

	/// <summary>
	/// The dash pattern is passed and returned as an array of segment lengths; lineDashOffset
	/// shifts where that pattern starts.
	/// </summary>
	[ScriptName("setLineDash")]
	void SetLineDash(double[] segments);

	[ScriptName("getLineDash")]
	double[] GetLineDash();

	[ScriptName("lineDashOffset")]
	double LineDashOffset { get; set; }

	[ScriptName("font")]
	string Font { get; set; }

	[ScriptName("textAlign")]
	string TextAlign { get; set; }

	[ScriptName("textBaseline")]
	string TextBaseline { get; set; }
}

internal interface IElementFactory : IDisposable
{
	ElementNode CreateElement(string name, bool flag);
}

/// <summary>
/// The generic methods return object rather than a typed collection, so callers must cast the
/// result to the shape they expect.
/// </summary>
internal interface ICollectionView : IPropertyAccessor, IValueHolder
{
	object GetItems<T>();

	object GetPairs<TKey, TValue>();

	int MapIndex(int index);

	bool Contains(int index);

	bool Remove(int index);

	void Insert(int index);

	object GetCurrent();
}

internal interface IStreamCopier
{
	/// <summary>
	/// Async and sync copy return the count as long, so sizes beyond int range fit.
	/// </summary>
	Task<long> CopyAsync(ITextWriter writer, PdfObject source);

	long Copy(ITextWriter writer, PdfObject source);

	/// <summary>
	/// target is passed by ref, so an implementation may replace the caller's PdfObject reference
	/// rather than only mutate it.
	/// </summary>
	void Transfer(ITextStream stream, ref PdfObject target);
}

internal interface IIndexList : IIndexSource, IDisposable
{
	int[] GetIndices();
}

internal interface IFlagged
{
	bool IsFlagged();
}

/// <summary>
/// Owner and parent are separate Channel slots, each with its own getter and setter; setting one
/// does not imply the other.
/// </summary>
internal interface IDataSource2 : IDataSource, IContainerNode2, IInputSource, IDisposable
{
	int GetCount();

	void SetCount(int count);

	Channel GetOwner2();

	void SetOwner(Channel owner);

	bool IsReadOnly();

	void SetReadOnly(bool readOnly);

	int GetSize();

	void SetSize(int size);

	int GetOffset();

	void SetOffset(int offset);

	Channel GetParent4();

	void SetParent(Channel parent);
}

/// <summary>
/// PdfObject appears in an interface base list, which C# allows only for interfaces, so PdfObject
/// is an interface, not a class.
/// </summary>
internal interface IDocumentNode2 : IExpressionEvaluator, IContentNode, PdfObject, IDocumentNode3
{
	ILineStyle GetStyle();

	INumericValue GetLayout();

	IItemList GetFirstChild();

	IItemList GetLastChild();

	IItemList GetNextSibling();

	BorderInfo GetBorder();

	void SetBorder(BorderInfo border);

	IContainerNode3 GetPadding();

	void SetPadding(IContainerNode3 padding);

	MarginInfo GetMargin();
}

internal delegate void ValueChangedHandler(object sender, ValueChangedArgs e);

/// <summary>
/// Alternate is pinned to 1, so Winding is 2 and 0 is not a named member; a default-initialized
/// LineFillMode holds 0.
/// </summary>
internal enum LineFillMode
{
	Alternate = 1,
	Winding
}

internal interface IValueSlot
{
	object GetValue();

	void SetValue(IObjectReceiver receiver);
}

internal interface IConnectionFactory
{
	void Build(ConnectionRequest request, List<INodeTree3> trees);

	INodeTree3 Create(ConnectionRequest request);

	Connection Connect(ConnectionTarget target, ConnectOptions options);

	OpenedConnection Open(ConnectionTarget target, OpenOptions options);

	ConnectionBinding Bind(Connection connection, BindOptions options);

	ConnectionAttachment Attach(Connection connection, AttachOptions options);

	RouteResult Route(Connection connection, RouteTarget target, RouteOptions options);

	RouteResult Route(Connection connection, RouteTarget target, RouteSettings settings);
}

/// <summary>
/// Read-only rectangle for script as DOMRectReadOnly. The CLR property names end in 2 while script
/// sees x, y, width and height, and left, top, right and bottom are separate getters.
/// </summary>
[ScriptObject]
[ScriptName("DOMRectReadOnly")]
internal interface IDOMRectReadOnly
{
	[ScriptName("x")]
	double X2 { get; }

	[ScriptName("y")]
	double Y2 { get; }

	[ScriptName("width")]
	double Width2 { get; }

	[ScriptName("height")]
	double Height2 { get; }

	[ScriptName("left")]
	double Left { get; }

	[ScriptName("top")]
	double Top { get; }

	[ScriptName("right")]
	double Right { get; }

	[ScriptName("bottom")]
	double Bottom { get; }
}

internal interface IDocumentOptions
{
	RefreshRequestData GetMode();

	void SetMode(RefreshRequestData mode);

	DocumentPolicy GetPolicy();

	void SetPolicy(DocumentPolicy policy);

	bool IsEnabled();

	void SetEnabled(bool enabled);

	DocumentScope GetScope();

	void SetScope(DocumentScope scope);

	bool IsLocked();

	void SetLocked(bool locked);

	BrowserWindow GetFilter();

	void SetFilter(BrowserWindow filter);

	string GetTitle();

	void SetTitle(string title);
}

internal interface INumericValue : PdfObject
{
	int GetInt();

	uint GetUInt();

	double GetDouble();

	long GetLong();

	float GetFloat();

	double GetDecimalValue();

	void SetDouble(double value);

	/// <summary>
	/// Redeclaring ToString in the interface is satisfied by a class's override of object.ToString,
	/// so any implementer already fulfils it.
	/// </summary>
	string ToString();
}

/// <summary>
/// Value type: assignments copy all three fields, and a default PointInfo has X, Y and Flags all
/// zero.
/// </summary>
internal struct PointInfo
{
	public int X;

	public int Y;

	public byte Flags;
}

/// <summary>
/// No explicit values, so HOLLOW is 0 through INTERPOLATED at 6; a default FillStyle is HOLLOW.
/// </summary>
internal enum FillStyle
{
	HOLLOW,
	SOLID,
	PATTERN,
	HATCH,
	EMPTY,
	GEOMETRIC_PATTERN,
	INTERPOLATED
}

/// <summary>
/// None is 0, so a default or uninitialized CompressionKind means no compression; Rle, Lzw and
/// Flate follow as 1, 2 and 3.
/// </summary>
internal enum CompressionKind
{
	None,
	Rle,
	Lzw,
	Flate
}

internal delegate void ActionHandler();

internal interface IObjectSink
{
	void Receive(object value);
}

/// <summary>
/// Counterclockwise is 0, so it is the default direction when none is set.
/// </summary>
internal enum RotationDirection
{
	Counterclockwise,
	Clockwise
}

internal interface IPathBuilder
{
	void SetWidth(double width);

	void SetGraphicsState(IGraphicsState state);

	PathStart GetStart();

	void ClosePath();

	PathEnd GetEnd();
}

internal interface IEditableCollection : IContainerNode2, IInputSource, IDisposable, IItemSource
{
	int GetSize();

	void SetSize(int size);

	int GetCapacity();

	void SetCapacity(int capacity);
}

internal interface IValueSource
{
	object GetValue();
}

/// <summary>
/// Result type comes first and source type second, the reverse of ValueConverter, so swapping the
/// two delegates needs the type arguments swapped too.
/// </summary>
internal delegate TResult ValueMapper<TResult, TSource>(TSource value);

/// <summary>
/// Three overloads chosen at compile time by argument type: a shape, text, or one item from
/// RenderBatch.
/// </summary>
internal interface IRenderTarget
{
	void Draw(RenderShape shape);

	void Draw(RenderText text);

	void Draw(RenderBatch.Item item);
}

internal interface INamedNodeList : INodeItem, IXmlNodeAccessor, INodeList, IEnumerable<INodeItem>, IEnumerable
{
	/// <summary>
	/// Named lookup uses the CLR name ItemByName, distinct from the inherited Item indexer that
	/// takes an int.
	/// </summary>
	[IndexerName("ItemByName")]
	INodeItem this[string name] { get; }

	/// <summary>
	/// Returns NamedNode elements, while the inherited ToArray returns INodeItem; both exist side
	/// by side.
	/// </summary>
	NamedNode[] ToArray2();

	void Remove(string name);
}

/// <summary>
/// Read-only accessor surface over a keyed PdfObject map, enumerable as string-to-PdfObject pairs;
/// Reset is its only mutating member.
/// </summary>
internal interface INamedValues : IAttributeMap4, PdfObject, IDocumentNode3, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	INumericValue GetFirst();
	INumericValue GetSecond();
	INumericValue GetThird();
	INumericValue GetFourth();
	IItemList GetList();
	ItemValueEntry GetTable();
	IFlagHolder3 GetStrings();
	INumericValue GetFifth();
	IItemList GetSixth();
	IGlyphData GetKeys();
	PdfObject GetValueByKey();
	IGlyphData GetNames();
	PdfObject GetNameValue();
	PdfObject GetOwnerValue();
	PdfObject GetDefaultValue();
	PdfObject GetFallbackValue();
	INumericValue GetRoot();
	INumericValue GetChild();
	IFlagHolder3 GetAll();
	PdfObject GetStringValue();
	PdfObject GetItemValue();
	INumericValue GetPrevious();
	INumericValue GetNext();
	IFlagHolder3 GetSnapshot();
	IFlagHolder3 GetDump();
	void Reset();
}

/// <summary>
/// Each setter has a plain overload and one with an extra bool; the bool's effect is left to the
/// implementer.
/// </summary>
internal interface INumericStore
{
	long[] GetLongs();

	long[] GetLongValues();

	int[] GetInts();

	object GetObject();

	object GetBoxed();

	void SetDecimal(decimal value);

	void SetLong(long value);

	void SetLong(long value, bool flag);

	void SetDecimal(decimal value, bool flag);

	decimal GetDecimal();

	long GetLong();
}

internal interface ITreeNode
{
	ITreeNode GetParent();

	void SetParent(ITreeNode parent);

	ITreeNode GetFirstChild();

	void AddChild(ITreeNode child);

	void Accept(IVisitor4 visitor);
}

internal enum MarkupMode
{
	Xhtml,
	Html5
}

internal interface ILocalized
{
	string GetLanguage();

	void SetLanguage(string language);

	CultureInfo GetCulture();
}

/// <summary>
/// The three Open overloads take the same request with different sources (a stream provider, a
/// path, or a stream) and return the same result type.
/// </summary>
[ScriptScope(ScriptScopeKind.Internal)]
internal interface IStoreFactory
{
	StoreResult<StoreStates.State, StoreRequest> Open(StoreRequest request, IResourceStreamProvider provider);

	StoreResult<StoreStates.State, StoreRequest> Open(StoreRequest request, string path);

	StoreResult<StoreStates.State, StoreRequest> Open(StoreRequest request, global::System.IO.Stream stream);
}

internal interface ITypeMapper
{
	Type Map(Type type, object value);
}

internal interface IBoundValue : IContentNode, PdfObject, IDocumentNode3
{
	IDocumentContext5 GetSource();
	IGroupBuilder GetTarget();
	BindingInfo GetBinding();
}

internal interface IUrlSetter
{
	void SetUrl(string url);
}

internal abstract class ResourceVisitorBase : VisitorBase
{
	public abstract void Visit(IGraphicsFactory2 factory, IInputSource source, IPdfGraphicsContext context);
}

[ComVisible(true)]
[ScriptObject]
[ScriptName("DOMImplementation")]
[ScriptScope(ScriptScopeKind.Shared)]
internal interface IDOMImplementation
{
	[ScriptName("hasFeature")]
	bool HasFeature();

	[ScriptName("createDocumentType")]
	IDocumentType CreateDocumentType(string qualifiedName, string publicId, string systemId);

	/// <summary>
	/// namespaceUri and doctype carry ScriptNullable while qualifiedName does not.
	/// </summary>
	[ScriptName("createDocument")]
	IHtmlDocument CreateDocument([ScriptNullable] string namespaceUri, string qualifiedName, [ScriptNullable] IDocumentType doctype);

	[ScriptName("createHTMLDocument")]
	IHtmlDocument CreateHTMLDocument([ScriptNullable] string title);
}

internal interface IEventBinder
{
	void Bind(IValueReader reader, Type type, TypeFactory factory);

	void Register(IQueryHandler handler, TypeVisitHandler visitHandler);
}

/// <summary>
/// Each Append overload returns IContainerNode2, so calls can be chained on the result.
/// </summary>
internal interface IContainerNode2 : IInputSource, IDisposable
{
	IContainerNode2 Append(DeviceSettings settings);

	IContainerNode2 Append(DeviceSettings settings, bool flag);

	IContainerNode2 Append(DeviceSettings settings, bool flag, bool secondFlag);

	IEnumerable<IInputSource> GetChildren2();

	IDashboardState GetAttributes();

	void SetFlags(bool flag, bool secondFlag);

	void Insert(SignalLevel level);

	IEnumerable<Tuple<NodeKey, IInputSource>> GetPairs(NodeKey key);
}

/// <summary>
/// Four float channels with no range enforced here.
/// </summary>
internal sealed class ColorComponents
{
	internal float Red;

	internal float Green;

	internal float Blue;

	internal float Alpha;
}

[ComVisible(true)]
[ScriptObject]
[ScriptName("HTMLOptionsCollection")]
[ScriptScope(ScriptScopeKind.Dom)]
internal interface IHTMLOptionsCollection : IEnumerable<Context>, IEnumerable
{
	/// <summary>
	/// Both indexers share the CLR name Item, as C# requires within one type; only the int indexer
	/// is exposed to script as item, and name lookup from script goes through namedItem.
	/// </summary>
	[IndexerName("Item")]
	Context this[string name] { get; }

	[IndexerName("Item")]
	[ScriptName("item")]
	Context this[int index] { get; }

	[ScriptName("length")]
	int Length { get; }

	[ScriptName("namedItem")]
	Context NamedItem(string name);
}

internal interface IDualSlot
{
	SlotValue GetFirst();

	void SetFirst(SlotValue value);

	SlotValue GetSecond();

	void SetSecond(SlotValue value);
}

/// <summary>
/// Mirrors IStoreFactory with the async request and state types; the same three source kinds are
/// accepted.
/// </summary>
[ScriptScope(ScriptScopeKind.Internal)]
internal interface IStoreFactoryAsync
{
	StoreResult<AsyncStoreStates.State, AsyncStoreRequest> Open(AsyncStoreRequest request, IResourceStreamProvider provider);

	StoreResult<AsyncStoreStates.State, AsyncStoreRequest> Open(AsyncStoreRequest request, string path);

	StoreResult<AsyncStoreStates.State, AsyncStoreRequest> Open(AsyncStoreRequest request, global::System.IO.Stream stream);
}

/// <summary>
/// Index0 through Index8 map to 0 through 8, nine members in all.
/// </summary>
internal enum ColorIndex
{
	Index0,
	Index1,
	Index2,
	Index3,
	Index4,
	Index5,
	Index6,
	Index7,
	Index8
}

internal interface IVisitor3
{
	VisitResult Visit(VisitTarget target);
}

internal interface IConverter2
{
	ConversionResult Convert();
}

internal interface IObjectMapper
{
	bool CanMap(Type type);

	object Map(IValueReader reader, Type type);

	void Store(IQueryHandler handler, object value, Type type);
}

internal interface IRecordReader
{
	global::System.Collections.Generic.List<Record> ReadRecords(global::System.IO.Stream stream, int count);
}

/// <summary>
/// Full script-facing canvas 2D context: it inherits the drawing state and path members and adds
/// transforms, styles, drawing, hit testing and pixel access under the standard web names.
/// </summary>
[ComVisible(true)]
[ScriptObject]
[ScriptExtension]
[ScriptScope(ScriptScopeKind.Dom)]
internal interface ICanvasRenderingContext2D : ICanvasDrawState, ICanvasPath2D
{
	[ScriptName("canvas")]
	ICanvasElement Canvas { get; }

	[ScriptName("save")]
	void Save();

	[ScriptName("restore")]
	void Restore();

	[ScriptName("scale")]
	void Scale(double x, double y);

	[ScriptName("rotate")]
	void Rotate(double angle);

	[ScriptName("translate")]
	void Translate(double x, double y);

	[ScriptName("transform")]
	void Transform(double a, double b, double c, double d, double e, double f);

	/// <summary>
	/// Per the canvas standard, transform multiplies onto the current matrix while setTransform
	/// replaces it; both take the six values a to f.
	/// </summary>
	[ScriptName("setTransform")]
	void SetTransform(double a, double b, double c, double d, double e, double f);

	[ScriptName("resetTransform")]
	void ResetTransform();

	[ScriptName("globalAlpha")]
	double GlobalAlpha { get; set; }

	[ScriptName("globalCompositeOperation")]
	string GlobalCompositeOperation { get; set; }

	[ScriptName("strokeStyle")]
	object StrokeStyle { get; set; }

	[ScriptName("fillStyle")]
	object FillStyle { get; set; }

	[ScriptName("imageSmoothingEnabled")]
	bool ImageSmoothingEnabled { get; set; }

	[ScriptName("createLinearGradient")]
	IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);

	[ScriptName("createRadialGradient")]
	IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

	[ScriptName("createPattern")]
	ITransformTarget CreatePattern(IImageElement image, string repetition);

	[ScriptName("createPattern")]
	ITransformTarget CreatePattern(ICanvasElement canvas, string repetition);

	[ScriptName("shadowOffsetX")]
	double ShadowOffsetX { get; set; }

	[ScriptName("shadowOffsetY")]
	double ShadowOffsetY { get; set; }

	[ScriptName("shadowBlur")]
	double ShadowBlur { get; set; }

	[ScriptName("shadowColor")]
	string ShadowColor { get; set; }

	[ScriptName("clearRect")]
	void ClearRect(double x, double y, double width, double height);

	[ScriptName("fillRect")]
	void FillRect(double x, double y, double width, double height);

	[ScriptName("strokeRect")]
	void StrokeRect(double x, double y, double width, double height);

	[ScriptName("beginPath")]
	void BeginPath();

	[ScriptName("fill")]
	void Fill();

	/// <summary>
	/// The four fill overloads share the script name fill and differ by whether a Path2D and a fill
	/// rule are given.
	/// </summary>
	[ScriptName("fill")]
	void Fill(CanvasFillRule fillRule);

	[ScriptName("fill")]
	void Fill(Path2D path);

	[ScriptName("fill")]
	void Fill(Path2D path, CanvasFillRule fillRule);

	[ScriptName("stroke")]
	void Stroke();

	[ScriptName("stroke")]
	void Stroke(Path2D path);

	[ScriptName("drawFocusIfNeeded")]
	void DrawFocusIfNeeded(Context element);

	[ScriptName("clip")]
	void Clip();

	[ScriptName("clip")]
	void Clip(CanvasFillRule fillRule);

	[ScriptName("clip")]
	void Clip(Path2D path, CanvasFillRule fillRule);

	[ScriptName("isPointInPath")]
	bool IsPointInPath(double x, double y);

	[ScriptName("isPointInPath")]
	bool IsPointInPath(double x, double y, CanvasFillRule fillRule);

	[ScriptName("isPointInPath")]
	bool IsPointInPath(Path2D path, double x, double y);

	[ScriptName("isPointInPath")]
	bool IsPointInPath(Path2D path, double x, double y, CanvasFillRule fillRule);

	[ScriptName("isPointInStroke")]
	bool IsPointInStroke(double x, double y);

	bool IsPointInStroke(Path2D path, double x, double y);

	[ScriptName("fillText")]
	void FillText(string text, double x, double y);

	[ScriptName("fillText")]
	void FillText(string text, double x, double y, double maxWidth);

	[ScriptName("strokeText")]
	void StrokeText(string text, double x, double y);

	/// <summary>
	/// maxWidth here is nullable.
	/// </summary>
	[ScriptName("strokeText")]
	void StrokeText(string text, double x, double y, double? maxWidth);

	[ScriptName("measureText")]
	TextMetrics MeasureText(string text);

	[ScriptName("drawImage")]
	void DrawImage(IImageElement image, double dx, double dy);

	[ScriptName("drawImage")]
	void DrawImage(ICanvasElement image, double dx, double dy);

	[ScriptName("drawImage")]
	void DrawImage(IImageElement image, double dx, double dy, double dWidth, double dHeight);

	[ScriptName("drawImage")]
	void DrawImage(ICanvasElement image, double dx, double dy, double dWidth, double dHeight);

	/// <summary>
	/// Nine-argument form: sx, sy, sWidth and sHeight pick the source rectangle, and dx, dy, dWidth
	/// and dHeight place and scale it on the canvas.
	/// </summary>
	[ScriptName("drawImage")]
	void DrawImage(IImageElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

	[ScriptName("drawImage")]
	void DrawImage(ICanvasElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

	void SetAttributes(Dictionary<string, string> attributes);

	[ScriptName("removeHitRegion")]
	void RemoveHitRegion(string id);

	[ScriptName("clearHitRegions")]
	void ClearHitRegions();

	[ScriptName("createImageData")]
	IRasterImage CreateImageData(double width, double height);

	[ScriptName("createImageData")]
	IRasterImage CreateImageData(IRasterImage imageData);

	[ScriptName("getImageData")]
	IRasterImage GetImageData(double sx, double sy, double sWidth, double sHeight);

	[ScriptName("putImageData")]
	void PutImageData(IRasterImage imageData, double dx, double dy);

	/// <summary>
	/// The dirty arguments limit which part of imageData is written, offset from dx and dy.
	/// </summary>
	[ScriptName("putImageData")]
	void PutImageData(IRasterImage imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}

internal interface IIdList
{
	List<long> GetIds();
}

internal interface IPageRenderer2
{
	/// <summary>
	/// Page, operators and resources are written with global::DraneZo qualification, so they bind
	/// to the types in the DraneZo namespace.
	/// </summary>
	void Render(global::DraneZo.Page page, global::DraneZo.OperatorCollection operators, global::DraneZo.Resources resources);
}

/// <summary>
/// Validate takes the value to check; IsValid and IsEmpty then report state, and Report accepts a
/// message.
/// </summary>
internal interface IValidator
{
	bool IsValid();

	bool IsEmpty();

	void Validate(string value);

	void Report(string message);
}
