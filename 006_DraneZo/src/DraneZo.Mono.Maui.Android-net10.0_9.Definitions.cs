/// <summary>
/// Declares the contracts and plain data holders that other code implements and passes around for
/// document nodes, compression streams, path drawing, style resolution, encryption, text runs and
/// script-facing browser objects. None of these declarations has a method body. Interfaces and
/// abstract classes fix only signatures, and the sealed classes and structs are public or internal
/// fields with no logic, so this code shares no state and requires no call order. The enums assign
/// explicit numbers to shape, alignment, corner, marker, PDF standard, text-run property and PCL
/// operator choices. Several interfaces redeclare inherited members with `new`, which changes which
/// member a caller reaches depending on the static type it holds.
/// </summary>
internal interface IObjectDictionary : IDocumentNode2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode2>>, System.Collections.IEnumerable
{
	new System.Collections.Generic.ICollection<IDocumentNode2> GetValues();
	new System.Collections.Generic.Dictionary<string, IDocumentNode2>.KeyCollection GetKeys();
	bool IsEmpty();
	IStyleSource2 GetStyleSource();
	IDocumentNode2 GetValue(string key);
	IDocumentNode2 GetValue(INamedValue key);
	IDocumentNode2 GetValue(INamedValue key, IDocumentNode2 defaultValue, bool inherit);
	IDocumentNode2 GetValue(string key, IDocumentNode2 defaultValue, bool inherit);
	void SetValue(string key, IDocumentNode2 value);
	void SetValue(INamedValue key, IDocumentNode2 value);
	bool ContainsKey(string key);
	new bool ContainsKey(INamedValue key);
	void Add(INamedValue key, IDocumentNode2 value);
	void Add(string key, IDocumentNode2 value);
	new void Remove(string key);
	new void Remove(INamedValue key);
	IDocumentNode2 FindFirst(string[] keys);
	IDocumentNode2 FindFirst(System.Collections.Generic.IEnumerable<string> keys);
	System.Collections.Generic.List<System.Collections.Generic.List<string>> GetKeyPaths(string key);
}
/// <summary>
/// Every stream-creating method takes the BCL CompressionMode (Compress or Decompress), so one
/// factory serves both directions. The two archive overloads differ only in whether a Stream is
/// supplied.
/// </summary>
internal interface ICompressionStreamFactory
{
	IItemSource2 CreateArchive();
	IItemSource2 CreateArchive(System.IO.Stream stream);
	hbq CreateDeflateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
	zfg CreateZlibStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
	zfg CreateZlibStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
	siw CreateGZipStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
	pou CreateRawStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
internal interface ITypeConverter
{
	/// <summary>
	/// Read and Write both receive the System.Type, so one converter can serve every type it
	/// accepts in CanConvert instead of needing one instance per type.
	/// </summary>
	bool CanConvert(System.Type type);
	object Read(IHasSource source, System.Type type);
	void Write(ICommandSink2 sink, object value, System.Type type);
}
internal interface IGlyphMetrics3 : IGlyphMetrics2
{
	int GetAdvanceWidth();
	int GetLeftSideBearing();
}
/// <summary>
/// Subclasses must supply Map, which turns a T1 into the T0 that the szb&lt;T0&gt; base works with.
/// </summary>
internal abstract class ValueMapper<T0,T1> : szb<T0>
{
	protected abstract T0 Map(T1 value);
}
internal interface ICollectionBuffer<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
{
	void Add(T0 item);
	void Remove(T0 item);
}
/// <summary>
/// This is a mutable value type, so assigning or passing it copies Color, Offset and Index, and
/// changing a copy leaves the stored stop unchanged.
/// </summary>
internal struct GradientStop
{
	internal GraphicsSnapshot Color;
	internal float Offset;
	internal int Index;
}
/// <summary>
/// Holds eight plain counters that start at zero. Because it is a class, every holder of the same
/// instance sees the same counts.
/// </summary>
internal sealed class ReportCounters
{
	public int Count0;
	public int Count1;
	public int Count2;
	public int Count3;
	public int Count4;
	public int Count5;
	public int Count6;
	public int Count7;
}
internal interface IDocumentSource2
{
	xrm GetDocument();
}
/// <summary>
/// Builds and queries a path. CurveTo takes three points, x1,y1 to x3,y3, and QuadraticCurveTo
/// takes two, so both continue from the current point reported by GetCurrentX and GetCurrentY.
/// </summary>
internal interface IGraphicsContext2
{
	void SetMode(int mode);
	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
	void QuadraticCurveTo(float x1, float y1, float x2, float y2);
	void AddEllipse(float x, float y, float width, float height);
	void AddRectangle(float x, float y, float width, float height);
	void Append(IGraphicsContext2 other);
	void MoveTo(float x, float y);
	void LineTo(float x, float y);
	void Transform(IAffineMatrix matrix);
	void ClosePath();
	/// <summary>
	/// Clone returns an IGraphicsContext2, so a copy can be passed to Append or Transform like any
	/// other context.
	/// </summary>
	IGraphicsContext2 Clone();
	float GetCurrentX();
	float GetCurrentY();
	abne GetFillMode();
	void SetFillMode(abne fillMode);
	IPadding GetBounds();
	bool Contains(float x, float y);
	bool IsEmpty();
	bool IsClosed();
}
/// <summary>
/// Its GetStyleSource and the IObjectDictionary returned by GetDictionary both expose an
/// IStyleSource2 through separate members.
/// </summary>
internal interface IDocumentNode4 : IDrawingContext, IDocumentNode2, IDocumentNode
{
	IObjectDictionary GetDictionary();
	INamedValue GetName();
	void SetName(INamedValue name);
	IPatternSet GetPatterns();
	who GetResources();
	void SetResources(who resources);
	IObjectDictionary GetInfo();
	PdfArray GetKids();
	IDocumentNode2 GetContents();
	void SetContents(IDocumentNode2 contents);
	IObjectDictionary GetAttributes();
	IStyleDeclaration2 GetStyle();
	xpm GetOwner();
	IObjectDictionary GetBorder();
	IDrawingContext GetRoot();
	IStyleSource2 GetStyleSource();
	void SetStyleSource(IStyleSource2 source);
	MetadataStream GetStream();
	void SetStream(MetadataStream stream);
	pmv GetFilter();
	IObjectDictionary GetDecodeParameters();
	/// <summary>
	/// The stream can be replaced either as a MetadataStream or as raw bytes, and each overload
	/// takes the same compress flag.
	/// </summary>
	void UpdateStream(MetadataStream stream, bool compress);
	void UpdateStream(byte[] data, bool compress);
	object GetTag();
	void Invalidate();
	void SetEntry(string key, IDocumentNode2 value);
	IStyleDeclaration2 GetComputedStyle(bool create);
}
internal interface IFontResolver3
{
	TextMetrics GetTextMetrics(fid font);
}
internal interface IMatrixOperations
{
	Vector3 Combine(Vector3 left, Vector3 right);
	void CombineInto(Vector3 left, Vector3 right, Vector3 result);
}
/// <summary>
/// Values are pinned explicitly from 0 to 3, so reordering the members leaves their numbers
/// unchanged.
/// </summary>
internal enum EndShape : int
{
	Flat = 0,
	Round = 1,
	Square = 2,
	Triangle = 3,
}
internal interface INamed2
{
	string GetName();
}
internal interface IDocumentFormatter : IReferenceResolver
{
	string GetMediaType();
	int GetVersion();
	apz GetMedium();
	StyleDeclaration GetPseudoElementStyle(HtmlElement element, PseudoElementKind kind);
	StyleDeclaration MergeStyles(StyleDeclaration first, StyleDeclaration second);
	StyleDeclaration GetAnnotationStyle(Annotation3 annotation, string name);
	StyleDeclaration GetComputedStyle(HtmlElement element);
	ConvertedType ConvertValueKind(CssValueKind kind);
	System.Collections.Generic.List<oqh> GetRules(IStyleSheetHolder holder);
	System.Collections.Generic.Dictionary<fim, StyleDeclaration> GetStylesByState(Annotation3 annotation);
	StyleDeclaration GetStyle(Annotation3 annotation, string name, fim state);
	bool IsStateSupported(fim state);
	ICssStyleDeclaration ParseStyle(string text, HtmlElement element);
	ICssStyleDeclaration GetOverrideStyle(HtmlElement element, string pseudoElement);
	string ResolveUrl(string url);
}
internal interface IMarginProvider
{
	int GetLeft();
	int GetTop();
	int GetRight();
	int GetBottom();
}
internal enum TextAlignment3 : int
{
	Left = 0,
	Center = 1,
	Right = 2,
	Justified = 3,
}
/// <summary>
/// Extends System.IDisposable, so implementations can be used in a using statement.
/// </summary>
internal interface IShaderSupport : Point2, System.IDisposable
{
	bool SupportsShader
	{
		get;
	}
}
internal interface IStyledElement : IDrawingContext, IDocumentNode2, IDocumentNode
{
	IPageContentWriter GetContentWriter();
	INodeBuilder GetNodeBuilder();
	ota GetLayout();
}
internal interface IFloatProperty
{
	IByteCursor GetCursor();
	float GetValue();
	void SetValue(float value);
	void Draw(IGraphicsContext2 context, float x, float y);
}
/// <summary>
/// GetCount together with the int indexer allows positional access, and FindItem gives lookup by
/// name.
/// </summary>
internal interface IResourceList
{
	string GetName();
	string GetKind();
	string GetPath();
	int GetCount();
	ItemRecord this[int index]
	{
		get;
	}
	ItemRecord FindItem(string name);
}
internal interface IPageContext
{
	uhc GetPage();
	Spacing GetSpacing();
	int GetPageNumber();
	qnn GetOptions();
}
internal interface IAnnotationSource
{
	abcc GetAnnotation();
	IntPair GetRange();
	System.Collections.Generic.List<qpm> GetItems();
	ikt GetAppearance();
	dzg GetBorder();
	int GetFlags();
}
/// <summary>
/// ComVisible(true) exposes this interface to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Native)]
internal interface IActionHandler
{
	CharSequenceBase GetText();
	ksi GetTarget();
	uiy GetWindow();
	bcc GetContext();
	/// <summary>
	/// Handle is overloaded on ReadOnlyNode and fku, so the overload is chosen by the argument's
	/// static type at compile time.
	/// </summary>
	void Handle(ReadOnlyNode node);
	void Handle(fku node);
}
/// <summary>
/// Offers four source kinds (bwx, sir, jaz, uav), each paired with either a string name or an abph
/// options object, giving eight overloads in total.
/// </summary>
internal interface IRenderFactory
{
	oso CreateRenderer(xxq context, bwx source, string name);
	oso CreateRenderer(xxq context, bwx source, abph options);
	oso CreateRenderer(xxq context, sir source, string name);
	oso CreateRenderer(xxq context, sir source, abph options);
	oso CreateRenderer(xxq context, jaz source, string name);
	oso CreateRenderer(xxq context, jaz source, abph options);
	oso CreateRenderer(xxq context, uav source, string name);
	oso CreateRenderer(xxq context, uav source, abph options);
}
internal interface IDataSource2 : xhp, System.IDisposable
{
	rbv Open(FileReference file);
}
internal interface IDispatcher3
{
	void Dispatch(object sender, vve args);
}
/// <summary>
/// The numbers are not in clockwise order. Bit 0 is set for the top corners (1, 3) and bit 1 for
/// the right corners (2, 3), so TopRight is 3, which is 1 | 2.
/// </summary>
internal enum Corner : int
{
	BottomLeft = 0,
	TopLeft = 1,
	BottomRight = 2,
	TopRight = 3,
}
/// <summary>
/// GetResult is paired with HasResult for checking first, and Clear is declared alongside them for
/// resetting the source.
/// </summary>
internal interface IResultSource<T0>
{
	bool HasResult();
	T0 GetResult();
	void Clear();
}
internal interface IGenericProvider : IBaseCollection, IValueProvider2
{
	/// <summary>
	/// `new` hides the inherited GetValue&lt;T&gt;, and this version returns object instead of T,
	/// so callers must cast.
	/// </summary>
	new object GetValue<T>();
	bool IsDefined();
	string GetTypeName();
}
internal enum OptionMode : int
{
	Option0 = 0,
	Option1 = 1,
	Option2 = 2,
	Option3 = 3,
}
/// <summary>
/// Pdf15 is 0, so default(PdfStandard) and any unset field of this type mean Pdf15.
/// </summary>
internal enum PdfStandard : int
{
	Pdf15 = 0,
	PdfA1a = 1,
	PdfA1b = 2,
}
internal interface IThreadClient
{
	/// <summary>
	/// The token is Nullable&lt;CancellationToken&gt; rather than a plain CancellationToken, so
	/// callers may pass null.
	/// </summary>
	System.Threading.Tasks.Task<string> CreateThreadAsync(System.Collections.Generic.List<DraneZo.AI.ThreadMessageCreateRequest> messages, System.Nullable<System.Threading.CancellationToken> cancellationToken);
	System.Threading.Tasks.Task DeleteThreadAsync(string threadId, System.Nullable<System.Threading.CancellationToken> cancellationToken);
	System.Threading.Tasks.Task CleanupAsync(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
/// <summary>
/// The 26 members run from 0 to 25 with no gaps.
/// </summary>
internal enum TextRunProperty : int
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
/// Size and the Slice bounds are ulong, so they cannot be negative.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.Script)]
internal interface IBlobInfo
{
	[ScriptName("size")]
	ulong Size
	{
		get;
	}
	[ScriptName("type")]
	string Type
	{
		get;
	}
	[ScriptName("slice")]
	IBlobInfo Slice(ulong start, ulong end, string contentType);
}
internal interface IScaleFunction
{
	double Evaluate(double d);
}
internal sealed class ShapeState : ItemViewBase
{
	internal usg Source;
	internal uint Offset;
	internal uint Length;
}
/// <summary>
/// Interpolate receives only the two end values, with no progress fraction, and Apply writes a
/// computed value into target at the given index.
/// </summary>
internal abstract class Interpolator
{
	public abstract double Interpolate(double from, double to);
	public abstract void Apply(uyk target, int index, double value);
}
internal interface IMessageSink
{
	void Post(object message);
}
internal interface IStreamWriter3
{
	bool TryWrite(int id, System.IO.Stream stream);
}
/// <summary>
/// Implementations must supply GetText on top of whatever the ovz base provides.
/// </summary>
internal abstract class TokenBase : ovz
{
	internal abstract string GetText();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Script)]
internal interface ITimed
{
	System.TimeSpan GetDuration();
	void SetDuration(System.TimeSpan duration);
}
internal interface IBinaryPayload2
{
	byte[] GetData();
	byte[] GetHeader();
	bool IsCompressed();
	sun GetFormat();
	int GetLength();
}
internal interface IChartFactory
{
	ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1, System.Func<string, System.Drawing.Color> colorResolver);
}
/// <summary>
/// Numbering starts at 1, so default(MarkerStyle), which is 0, matches no named member.
/// </summary>
internal enum MarkerStyle : int
{
	DOT = 1,
	PLUS = 2,
	ASTERISK = 3,
	CIRCLE = 4,
	CROSS = 5,
}
internal interface IGroupNode2 : IDrawingContext, IDocumentNode2, IDocumentNode
{
	IGroupNode2[] GetChildren();
	/// <summary>
	/// `new` hides the GetKids inherited through IDrawingContext or its bases. Callers holding
	/// IGroupNode2 reach this one.
	/// </summary>
	new PdfArray GetKids();
	ParentTreeEntry[] GetEntries();
	bool IsRoot();
	bool IsLeaf();
	bool HasChildren();
	IGroupNode2 GetFirst();
	IGroupNode2 GetNext();
	void Add(IDocumentNode2 key, IDocumentNode2 value);
	System.Collections.Generic.List<ParentTreeEntry> FindEntries(IDocumentNode2 key);
	void Remove(IDocumentNode2 key);
}
/// <summary>
/// InlineArray(3) makes the runtime treat this struct as three consecutive T0 slots. element0 is
/// the first, and C# indexing and spans reach the other two. The attribute needs exactly one
/// instance field, and LayoutKind.Auto lets the runtime pick field layout.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(3)]
internal struct InlineBuffer3<T0>
{
	private T0 element0;
}
internal sealed class SegmentState
{
	public tjq Segment;
	public int Start;
	public int End;
	public double Length;
	public bool IsClosed;
}
internal interface IDataBlock
{
	bool IsLoaded();
	bool IsEncrypted();
	string GetName();
	byte[] GetBytes();
	void SetBytes(byte[] data);
	int GetOffset(string key);
	void Render(IRenderSurface surface);
	string ToString();
}
/// <summary>
/// default(AffineMatrix) has all six fields zero, and nothing here sets M11 or M22 to 1.
/// </summary>
internal struct AffineMatrix
{
	public double M11;
	public double M12;
	public double M21;
	public double M22;
	public double OffsetX;
	public double OffsetY;
}
internal interface IServiceHost2 : IContentResolver, zkh
{
	Location GetLocation(BrowserWindow2 window);
	IValueHolder7 GetScreen(IWindow window);
	NavigatorInfo GetNavigator(IWindow window);
	ConsoleLog CreateConsole(System.IServiceProvider services);
}
internal interface IRegionEditor
{
	void InsertBefore(Node2 node, Node2 reference);
	void Remove(Node2 node);
	void Insert(Node2 node, Node2 parent, Annotation3 annotation, bool deep);
	void Attach(Node2 node, Annotation3 annotation);
	void Detach(Node2 node);
}
internal interface IWriterFactory
{
	kxx CreateWriter(IDocumentSettings2 settings, System.IO.TextWriter writer);
}
/// <summary>
/// Indices and Sizes are reference fields that stay null until assigned. The numeric fields start
/// at zero.
/// </summary>
internal sealed class StreamHeader2
{
	public int Version;
	public long Offset;
	public int Count;
	public System.Collections.Generic.List<int> Indices;
	public int[] Sizes;
	public long Start;
	public long Length;
}
internal interface IFloatArrayRenderer
{
	void ForEachArray(float[] values, ArrayPredicate predicate, IFloatArrayOps operations);
}
/// <summary>
/// The 96 members run from 0 to 95 in declaration order with no gaps.
/// </summary>
internal enum PclOperator : int
{
	PaletteDepth = 0,
	ColorSpace = 1,
	NullBrush = 2,
	NullPen = 3,
	PaletteData = 4,
	PatternSelectID = 5,
	GrayLevel = 6,
	RGBColor = 7,
	PatternOrigin = 8,
	NewDestinationSize = 9,
	PrimaryArray = 10,
	PrimaryDepth = 11,
	AllObjectTypes = 12,
	TextObjects = 13,
	VectorObjects = 14,
	RasterObjects = 15,
	DeviceMatrix = 16,
	DitherMatrixDataType = 17,
	DitherOrigin = 18,
	MediaDestination = 19,
	MediaSize = 20,
	MediaSource = 21,
	MediaType = 22,
	Orientation = 23,
	PageAngle = 24,
	PageOrigin = 25,
	PageScale = 26,
	ROP3 = 27,
	TxMode = 28,
	CustomMediaSize = 29,
	CustomMediaSizeUnits = 30,
	PageCopies = 31,
	DitherMatrixSize = 32,
	DitherMatrixDepth = 33,
	SimplexPageMode = 34,
	DuplexPageMode = 35,
	DuplexPageSide = 36,
	ArcDirection = 37,
	BoundingBox = 38,
	DashOffset = 39,
	EllipseDimension = 40,
	EndPoint = 41,
	FillMode = 42,
	LineCapStyle = 43,
	LineJoinStyle = 44,
	MiterLength = 45,
	LineDashStyle = 46,
	PenWidth = 47,
	Point = 48,
	NumberOfPoints = 49,
	SolidLine = 50,
	StartPoint = 51,
	PointType = 52,
	ControlPoint1 = 53,
	ControlPoint2 = 54,
	ClipRegion = 55,
	ClipMode = 56,
	ColorDepth = 57,
	BlockHeight = 58,
	ColorMapping = 59,
	CompressMode = 60,
	DestinationBox = 61,
	DestinationSize = 62,
	PatternPersistence = 63,
	PatternDefineID = 64,
	SourceHeight = 65,
	SourceWidth = 66,
	StartLine = 67,
	PadBytesMultiple = 68,
	BlockByteLength = 69,
	NumberOfScanLines = 70,
	ColorTreatment = 71,
	CommentData = 72,
	DataOrg = 73,
	Measure = 74,
	SourceType = 75,
	UnitsPerMeasure = 76,
	StreamName = 77,
	StreamDataLength = 78,
	ErrorReport = 79,
	CharAngle = 80,
	CharCode = 81,
	CharDataSize = 82,
	CharScale = 83,
	CharShear = 84,
	CharSize = 85,
	FontHeaderLength = 86,
	FontName = 87,
	FontFormat = 88,
	SymbolSet = 89,
	TextData = 90,
	CharSubModeArray = 91,
	WritingMode = 92,
	XSpacingData = 93,
	YSpacingData = 94,
	CharBoldValue = 95,
}
internal interface IPropertySetter2
{
	void SetProperty(object target, string name);
}
/// <summary>
/// Concrete operators must implement Execute, which receives an asj context, the scene element and
/// the canvas.
/// </summary>
internal abstract class OperatorBase : aajp
{
	public abstract void Execute(asj context, ISceneElement element, ICanvas canvas);
}
internal interface IRectangleLayout
{
	IRectangleLayout Clone();
	pxw Layout(System.Drawing.RectangleF bounds, abhb options, bool clip);
	bool IsEmpty();
}
/// <summary>
/// GetPrefix and GetNamespace look up in opposite directions. The three-argument AddNamespace also
/// accepts an alias string.
/// </summary>
internal interface IXmlSettings
{
	string GetRootElementName();
	string GetDefaultNamespace();
	IDiffNode GetDiffRoot();
	string GetDataNamespace();
	string GetTemplateNamespace();
	string GetConfigNamespace();
	string GetLocaleSetNamespace();
	string GetSourceSetNamespace();
	string GetStylesheetNamespace();
	string GetPackageNamespace();
	string GetSignatureNamespace();
	void AddNamespace(string prefix, string namespaceUri);
	void AddNamespace(string prefix, string namespaceUri, string alias);
	string GetPrefix(string namespaceUri);
	string GetNamespace(string prefix);
	System.Xml.XmlNamespaceManager GetNamespaceManager();
}
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.Script)]
internal interface IEventTarget
{
	[ScriptName("dispatchEvent")]
	bool DispatchEvent(ztr evt);
}
/// <summary>
/// Only GetTop and GetBottom use `new`, hiding same-named members inherited through
/// IItemSequence&lt;Coordinate2&gt;. GetRight and GetLeft are introduced here.
/// </summary>
internal interface IMessageList : IItemSequence<Coordinate2>, System.Collections.Generic.IEnumerable<Coordinate2>, System.Collections.IEnumerable
{
	new Coordinate2 GetTop();
	Coordinate2 GetRight();
	new Coordinate2 GetBottom();
	Coordinate2 GetLeft();
	bool IsEmpty();
}
internal interface ILocalized
{
	string GetLanguage();
	string GetCountry();
	AttributeFlags GetFlags();
}
internal interface IDictionaryMerger
{
	void Merge(MarkupWriter writer, System.Collections.IDictionary source, System.Collections.IDictionary target);
}
internal interface IStringFormatter
{
	string FormatKey(object value, ztj format);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Script)]
internal interface ILinkElement
{
	[ScriptName("href")]
	alf Href
	{
		get;
	}
}
/// <summary>
/// Ten plain counters starting at zero, shared by reference like ReportCounters.
/// </summary>
internal sealed class ColorCounters
{
	public int Count0;
	public int Count1;
	public int Count2;
	public int Count3;
	public int Count4;
	public int Count5;
	public int Count6;
	public int Count7;
	public int Count8;
	public int Count9;
}
internal interface IFontInfo3
{
	rba GetStyle();
	bool IsEmbedded();
	string GetName();
	eax GetEncoding();
	string GetFamily();
	string GetFullName();
	string GetPostScriptName();
}
internal interface IObjectSink3
{
	void Write(object value);
}
internal interface IEntityLoader : IAsyncRenderer
{
	System.Collections.Generic.List<HtmlElement> LoadElements(System.Collections.Generic.List<hmd> items);
	/// <summary>
	/// `new` hides the base Load&lt;TValue&gt;. This version restricts TValue to cxr.
	/// </summary>
	new TValue Load<TValue>(string name) where TValue : cxr;
}
internal interface IGraphicsBuilder : asj, System.IDisposable
{
	/// <summary>
	/// Every Create method returns an object built from the supplied data, and the builder itself
	/// is IDisposable.
	/// </summary>
	IBoundedRenderable CreateLinearGradient(System.Drawing.RectangleF bounds, float angle, bool scale, IColorState[] colors, TileMode mode);
	yda CreateImage(byte[] data);
	yda CreateRawImage(byte[] data, int width, int height);
	yda CreateImageFromStream(System.IO.Stream stream);
	yda CreateGlyphImage(IGlyphShape shape);
	yda CreateBitmap(int width, int height);
	xjc CreateFont(byte[] data);
	System.Drawing.PointF[] GetPoints(object path);
}
internal sealed class MeasureState
{
	public int Count;
	public double Value;
}
internal interface IFilterSource2
{
	bool HasMask(ColorMaskFlags flags);
	ColorMaskFlags GetMaskFlags();
}
internal interface ISelectorSource
{
	System.Collections.Generic.IEnumerable<Candidate> FindBySelector(fbl selector);
	System.Collections.Generic.IEnumerable<Candidate> FindByDeclaration(Declaration declaration);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Script)]
internal interface IShapeInfo
{
	iwu GetPath();
	float[] GetDashPattern();
	float GetLineWidth();
	bvs GetColor();
	string Format(bool includeStyle, bool absolute, int precision);
}
internal interface INamedValue2
{
	string GetName();
	bool Matches(IStyleSheetHost2 host);
}
/// <summary>
/// Two ushort fields and one uint give 8 bytes. With C#'s default sequential struct layout the uint
/// starts at byte 4 without padding.
/// </summary>
internal struct RgbHeader
{
	public ushort Kind;
	public ushort Flags;
	public uint Length;
}
internal interface IEncryptionService
{
	hdb GetAlgorithm();
	string Encrypt(byte[] data, ydq key, string password);
	string Decrypt(byte[] data, ydq key, string password);
	/// <summary>
	/// result is passed by ref, not out, so the caller's variable must be assigned before the call.
	/// </summary>
	bool TryValidate(string value, ref string result);
	void SetPasswords(string userPassword, string ownerPassword);
	string EncryptStream(System.IO.Stream stream, string password);
	void DecryptStream(System.IO.Stream stream, string password);
	string GenerateKey(int length, int revision);
	string ComputeHash(System.IO.Stream stream, string algorithm);
	string GetVersion();
}
internal interface IIndexedType
{
	int GetIndex();
	System.Type GetElementType();
}
internal interface IPropertyBag3
{
	bool IsEnabled();
	ContentToken this[string name]
	{
		get;
	}
	string GetName();
	bool IsAntialiased();
	void SetAntialiased(bool value);
	bool IsOptimized();
	void SetOptimized(bool value);
	DraneZo.RenderingOptions GetRenderingOptions();
	void SetRenderingOptions(DraneZo.RenderingOptions options);
	bool IsClipped();
	void SetClipped(bool value);
	bool IsCached();
	void SetCached(bool value);
	/// <summary>
	/// The Render overloads differ by input: a styled element, a node with fonts and a matrix or
	/// ContentState, or a token list. Only one of them hands back a ContentState through out.
	/// </summary>
	IGraphicsWriter Render(IPdfSecureDocument document, IStyledElement element, IStateMap states);
	IGraphicsWriter Render(IPdfSecureDocument document, IStyledElement element, IStateMap states, out ContentState state);
	IGraphicsWriter Render(IPdfSecureDocument document, IDocumentNode2 node, FontHost fonts, IStateMap states, IAffineMatrix matrix);
	IGraphicsWriter Render(System.Collections.Generic.List<ContentToken> tokens, ContentState state);
	/// <summary>
	/// Returns List&lt;ContentToken&gt;, the same type the token-list Render overload takes, so its
	/// output can be passed straight to that overload.
	/// </summary>
	System.Collections.Generic.List<ContentToken> CollectTokens(IDocumentNode2 node, IDocumentNode resources);
	IGraphicsWriter Render(IPdfSecureDocument document, IDocumentNode2 node, FontHost fonts, ContentState state);
	IGraphicsWriter Render(IPdfSecureDocument document, IStyledElement element, ContentState state);
}
internal interface IPageElements
{
	IGraphicGroup GetParent();
	nvn GetContents();
	pok GetOwner();
	DraneZo.Page GetPage();
	IDocumentCatalog GetCatalog();
	IItemList2 GetItems();
	IElementInfo GetElement(scg key);
	System.Collections.Generic.List<IOperatorItem> GetOperators();
}
/// <summary>
/// Combines page elements, output device, operator item and graphic group in one type, adding only
/// GetXForm.
/// </summary>
internal interface IXFormPage : IOutputDevice, IOperatorItem, IPageElements, pok, IGraphicGroup
{
	DraneZo.XForm GetXForm();
}
internal interface IServiceResolver
{
	object GetService(System.Type serviceType);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Script)]
internal interface IStyleResolver3 : IStyleSheetHolder
{
	[ScriptName("getOverrideStyle")]
	new ICssStyleDeclaration GetOverrideStyle(HtmlElement element, string pseudoElement);
}
internal interface ICharSequence
{
	int GetLength();
	char CharAt(int index);
	ICharSequence SubSequence(int start, int end);
}
internal interface ITextSearcher
{
	/// <summary>
	/// Both lookups use ref for their result, so callers must initialize the variable before
	/// calling.
	/// </summary>
	bool TryFindStyleSheet(HtmlElement element, ref StyleSheetHost host);
	bool TryFind(HtmlElement element, ref qza result);
}
/// <summary>
/// The type-level ScriptName gives this interface its own script name, separate from its C# name.
/// Its two properties share the bis type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("SVGAnimatedPathData")]
[Flags2(DispatchKind.Script)]
internal interface IAnimatedPathData
{
	[ScriptName("pathSegList")]
	bis PathSegList
	{
		get;
	}
	[ScriptName("animatedPathSegList")]
	bis AnimatedPathSegList
	{
		get;
	}
}
