/*
 * Declares contracts and plain data shapes only: internal interfaces, enums, delegates, a few
 * abstract base classes and two field-only types, none with method bodies. Behaviour comes from
 * the classes that implement these interfaces or derive from the abstract classes. Several
 * interfaces extend shared bases such as IPdfObject, IKeyedSource and IAttributeMap3, so one
 * object can be passed wherever any of those is expected. INodeList3 links several of them: it is
 * returned by IPropertyMap2.GetList and by three IDocumentNode2 getters. ApiName attributes give
 * some members a separate lower-camel-case name alongside their C# name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Plugins;

/// <summary>
/// Because it extends both IEnumerable&lt;IPdfObject&gt; and the non-generic IEnumerable, an
/// implementer must supply both enumerators, and foreach over it yields IPdfObject items.
/// </summary>
internal interface INodeList3 : IPdfObject, IEnumerable<IPdfObject>, IEnumerable, IKeyedSource
{
	IPdfObject this[int p0]
	{
		get;
		set;
	}

	int GetCount();

	void Add(IPdfObject p0);

	void AddRange(IPdfObject[] p0);

	/// <summary>
	/// The object comes first and the integer second, the reverse of the argument order of
	/// List&lt;T&gt;.Insert, so callers moving code between the two must swap arguments.
	/// </summary>
	void Insert(IPdfObject p0, int p1);

	void Remove(IPdfObject p0);

	void RemoveAt(int p0);

	void Clear();

	int IndexOf(IPdfObject p0);

	/// <summary>
	/// ToList and Snapshot share a return type, so their difference lies in the implementation;
	/// check it before assuming a returned list is independent of the collection.
	/// </summary>
	List<IPdfObject> ToList();

	List<IPdfObject> Snapshot();

	/// <summary>
	/// SetItems takes a whole List, so callers pass a complete set of items in one call.
	/// </summary>
	void SetItems(List<IPdfObject> p0);
}

/// <summary>
/// Position and length are int here, so values above int.MaxValue cannot pass through this
/// interface, unlike IRandomAccessStream, which uses long.
/// </summary>
internal interface IPositionedStream : IInfoNode, IElementNode, IDisposable, IItemSource
{
	int GetPosition();

	void SetPosition(int p0);

	int GetLength();

	void SetLength(int p0);
}

internal interface ITextState2
{
	mqq GetState();

	rfe GetStyle();

	bool IsVisible();

	bool IsDefault();

	void Reset();
}

internal interface IMeasurable2
{
	double Measure(PolicyContext p0);

	IMeasurementSource Transform(IMeasurementSource p0);
}

/// <summary>
/// Only getters are declared, so callers can read the length and index items but cannot add or
/// replace style sheets through this interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("StyleSheetList")]
[ComponentVersion((AttributeTarget)3)]
internal interface IStyleSheetList2 : IEnumerable<ICssStyleSheet>, IEnumerable
{
	[ApiName("length")]
	int Length { get; }

	[ApiName("item")]
	ICssStyleSheet this[int p0]
	{
		get;
	}

}

internal interface IEventBinder
{
	void Subscribe(eyb p0);

	void Unsubscribe(eyb p0);

	bool IsBound();

	void Dispatch(eji p0);

	/// <summary>
	/// Resolve returns IBaseWriter, and ILogger2 extends IBaseWriter, so a logger can be handed
	/// back through this method.
	/// </summary>
	IBaseWriter Resolve(Type p0);
}

internal interface IToggleable : IPdfObject
{
	bool IsEnabled();

	void SetEnabled(bool p0);
}

/// <summary>
/// The indexer is read-only; changes go through Add, Remove and RemoveAt.
/// </summary>
internal interface IItemCollection3 : IEnumerable<IXmpField2>, IEnumerable
{
	int GetCount();

	IXmpField2 this[int p0]
	{
		get;
	}

	IXmpField2[] ToArray();

	void Add(IXmpField2 p0);

	void Remove(IXmpField2 p0);

	void RemoveAt(int p0);
}

internal interface IFlagged2 : IXmpField2, IXmlNodeHelper
{
	bool IsFlagged();
}

internal interface IFlushable4
{
	void Flush();
}

internal interface IFontSubsetter
{
	void SetStrategy(FontSubsetStrategy p0);
}

/// <summary>
/// The two overloads differ only by an explicit Encoding; callers that care about byte output
/// should use the second.
/// </summary>
internal interface ITextSerializer2
{
	string Serialize(List<Tuple<string, pmc, string>> p0);

	string Serialize(List<Tuple<string, pmc, string>> p0, Encoding p1);
}

[ComponentVersion((AttributeTarget)2)]
internal interface IResourceFactory4
{
	ICanvasTransform Create(IGraphicsContext3 p0, byte[] p1, string p2);
}

internal interface IPageSource2
{
	hqk GetSource();
}

/// <summary>
/// All ten getters return the same type, and RemoveEntry takes a string key, matching the
/// KeyValuePair&lt;string, IPdfObject&gt; enumeration inherited here.
/// </summary>
internal interface IMetadataDictionary : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	ehb GetTitle();

	ehb GetAuthor();

	ehb GetSubject();

	ehb GetKeywords();

	ehb GetCreator();

	ehb GetProducer();

	ehb GetCreationDate();

	ehb GetModificationDate();

	ehb GetVersion();

	ehb GetLanguage();

	void RemoveEntry(string p0);
}

internal interface IPieceCollection
{
	List<IHandleProvider> GetPieces();

	void AddPiece(IHandleProvider p0);
}

/// <summary>
/// Encode has both a byte-array and a string input, and every overload returns a string, so encoded
/// output is always passed back as text.
/// </summary>
internal interface ITextEncoder
{
	string Decode(byte[] p0, ugx p1, string p2);

	string Decode(byte[] p0, string p1);

	string Encode(byte[] p0, string p1);

	string Encode(string p0, string p1);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Definition]
[ComponentVersion((AttributeTarget)3)]
internal interface ICanvasGradient
{
	[ApiName("addColorStop")]
	void AddColorStop(double p0, string p1);
}

internal interface IResettable3
{
	void Reset();
}

/// <summary>
/// AddInPlace returns void, so its outcome reaches the caller only through side effects, while Add
/// returns a new llr value.
/// </summary>
internal interface IVectorMath2
{
	llr Add(llr p0, llr p1);

	void AddInPlace(llr p0, llr p1, llr p2);
}

/// <summary>
/// Lookup has three overloads but TryLookup has only two; a lookup keyed by iix has no non-throwing
/// variant declared here.
/// </summary>
internal interface IPropertyMap2 : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	IAttributeMap3 GetParentNode();

	IAttributeMap3 GetNextSibling();

	IAttributeMap3 GetPreviousSibling();

	IAttributeMap3 GetFirstChild();

	IAttributeMap3 GetLastChild();

	IAttributeMap3 GetOwner4();

	INodeList3 GetList();

	LookupMap<string, kcr> GetTable();

	INamedNode Lookup(IFontFamily p0);

	INamedNode Lookup(IRenderContext4 p0);

	INamedNode Lookup(iix p0);

	bool TryLookup(IFontFamily p0, out INamedNode p1);

	bool TryLookup(IRenderContext4 p0, out INamedNode p1);
}

internal interface IPageRenderer2
{
	IDocument Render(IPageContent p0, Page p1);
}

/// <summary>
/// Seek takes a System.IO.SeekOrigin, so offsets are relative to the start, the current position or
/// the end, the same as Stream.Seek.
/// </summary>
internal interface IRandomAccessStream
{
	IColumnSet GetSource();

	IBinaryPayload2 GetTarget();

	bool CanSeek();

	long GetLength();

	long GetPosition();

	double GetProgress();

	bool CanRead();

	void Seek(long p0, SeekOrigin p1);

	void Flush();
}

/// <summary>
/// Extends IDisposable, so whoever obtains an instance should dispose it, for example in a using
/// block, to release the reader or stream it hands out.
/// </summary>
internal interface IConfigStore : IDisposable
{
	TextReader GetReader();

	Stream GetStream();

	void SetStream(Stream p0);

	string GetName();

	void SetName(string p0);

	string GetPath();

	void SetPath(string p0);

	string GetDescription();

	void SetDescription(string p0);

	string GetAuthor();

	void SetAuthor(string p0);

	string GetVersion();

	void SetVersion(string p0);

	bool IsEnabled();

	void SetEnabled(bool p0);
}

/// <summary>
/// The two Wrap overloads differ only in the third parameter; C# overload resolution sends a string
/// argument to the string overload because it is more specific than object.
/// </summary>
internal interface ILogFactory
{
	IEventArgs Create(string p0);

	IEventArgs Create(Exception p0, bool p1);

	IEventListener Wrap(RenderContext2 p0, cxf p1, string p2);

	IEventListener Wrap(RenderContext2 p0, cxf p1, object p2);
}

internal interface IDimensions : ITextMetrics
{
	int GetWidth();

	int GetHeight();
}

internal interface IVisualState
{
	void BeginState();

	void EndState();

	void PushState();

	void PopState();

	void ResetState();
}

internal interface IInterpolator2
{
	bool IsValid();

	mei Interpolate(IPaintMode p0, double p1);

	mei Extrapolate(IPaintMode p0, double p1);
}

internal interface IGraphicsState6 : IDocumentLog, IInfoNode, IElementNode, IDisposable
{
	int GetAlpha();

	void SetAlpha(int p0);

	PropertyValue GetClip2();

	void SetClip2(PropertyValue p0);

	bool IsAntiAlias();

	void SetAntiAlias(bool p0);

	int GetOffset2();

	void SetOffset(int p0);

	int GetLineWidth();

	void SetLineWidth(int p0);

	PropertyValue GetClipPath();

	void SetClipPath(PropertyValue p0);
}

/// <summary>
/// Save/Restore, BeginPath/ClosePath and BeginGroup/EndGroup are separate void calls, so the
/// interface itself does not check that they are paired; callers and implementers must keep them
/// balanced.
/// </summary>
internal interface IGraphicsContext4
{
	CodeWriter GetBrush();

	bool IsOpaque();

	aaxb GetPen();

	RectangleF GetBounds();

	RectangleF GetClipBounds();

	void SetBounds(RectangleF p0);

	float GetOpacity();

	lts GetFont();

	void SetFont(lts p0);

	aaqn GetFormat();

	irl GetTransform();

	void SetTransform(irl p0);

	gke GetLayout();

	void SetLayout(gke p0);

	char GetSymbol();

	void SetSymbol(char p0);

	PointF GetLocation();

	void SetLocation(PointF p0);

	PointF GetOrigin();

	void SetOrigin(PointF p0);

	void Save();

	void SetDashPattern(bool p0, float[] p1);

	void SetDashPattern(float[] p0);

	void SetLabel(string p0);

	void Translate(float p0, float p1);

	Label GetGradient(bool p0);

	void SetGradient(Label p0, bool p1);

	void Restore();

	void BeginPath();

	void ClosePath();

	void FillPath();

	void StrokePath();

	void BeginGroup();

	void DrawChar(char p0);

	void EndGroup();

	void DrawImage(bool p0, wrp p1);

	/// <summary>
	/// The overloads differ only in the third argument; an integer literal converts implicitly to
	/// float but not to bool, so it selects the float overload.
	/// </summary>
	void ArcTo(float p0, float p1, bool p2, bool p3);

	void ArcTo(float p0, float p1, float p2, bool p3);

	void LineTo(float p0, float p1);

	/// <summary>
	/// The two CurveTo overloads take four or five floats before the bool, so the count of numeric
	/// arguments decides which one binds.
	/// </summary>
	void CurveTo(float p0, float p1, float p2, float p3, bool p4);

	void CurveTo(float p0, float p1, float p2, float p3, float p4, bool p5);

	void DrawPolygon(float[] p0, bool p1);

	void DrawPolyline(float[] p0, bool p1);

	void SetFlatness(float p0, int p1, bool p2);

	void SetStop(int p0, float p1, float p2);

	void WriteBitmap(int p0, int p1, int p2, byte[] p3);

	void MoveTo(float p0, float p1);

	void SetPixel(int p0, int p1);

	qwj GetDashPattern();

	xic GetColorSpace();

	void SetColorSpace(xic p0);

	void SetShading(phb p0);

	void SetPattern(phb p0);

	int GetRenderMode();

	void SetRenderMode(int p0);

	void SetDashArray(float[] p0);

	bool IsStrokeAdjust();

	void SetStrokeAdjust(bool p0);

	bool IsFilled();

	void SetFilled(bool p0);

	bool IsClosed();

	void SetClosed(bool p0);

	bool IsHidden();

	void SetHidden(bool p0);

	bool IsLocked();

	void SetLocked(bool p0);

	bool IsSelected();

	void SetSelected(bool p0);

	int GetWeight();

	void SetWeight(int p0);

	bool IsBold();

	void SetBold(bool p0);

	float GetSize();

	void SetSize(float p0);

	float GetSpacing();

	void SetSpacing(float p0);

	float GetAngle();

	void SetAngle(float p0);

	float GetMiterLimit();

	void SetMiterLimit(float p0);
}

/// <summary>
/// Numbering starts at 1, so default(CssUnit3), the value of an unassigned field, is 0, which has
/// no named member; code switching on this enum should handle that case.
/// </summary>
internal enum CssUnit3 : int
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
	Percentage = 27
}

/// <summary>
/// Flat is 0, so an unassigned field of this type reads as Flat.
/// </summary>
internal enum LineCapStyle3 : int
{
	Flat = 0,
	Round = 1,
	Square = 2,
	Triangle = 3
}

/// <summary>
/// An interface can extend only interfaces, so FactoryBase must itself be an interface.
/// </summary>
internal interface IFactory4 : FactoryBase
{
	IBrowserWindow2 Create(RenderContext2 p0);
}

internal interface IStrokeStyle2
{
	ofg CreateStyle(bool p0, bool p1, bool p2, bool p3);

	void Invalidate();

	bool IsEmpty();

	bool IsDirty();

	bool IsInitialized();

	void Attach(vaa p0);

	bool Validate(Dictionary<string, IRegion> p0);

	bool IsActive();

	bool IsReady();
}

/// <summary>
/// Solid is 0, so an unassigned field of this type reads as Solid.
/// </summary>
internal enum BrushType : int
{
	Solid = 0,
	Hatch = 1,
	Texture = 2,
	LinearGradient = 3,
	PathGradient = 4
}

/// <summary>
/// Subdivide returns a jagged float[][][] and takes one as its last argument, so callers should
/// check whether the implementation fills and returns that array or allocates a new one.
/// </summary>
internal interface IPathBuilder7
{
	bool IsOpen();

	void Evaluate(float p0, float p1, float p2, float[] p3);

	float[][][] Subdivide(float p0, float p1, float p2, float p3, int p4, int p5, float[][][] p6);

	float[][] InterpolateRows(float p0, float p1, float p2, int p3, float[][] p4, float[][] p5);

	float[] GetCoefficients(bool p0);

	void SetColor(System.Drawing.Color p0);
}

internal interface IDrawingVisitor2
{
	void Visit(IAsyncSource p0, Type p1, qet p2);

	void Visit(IAttachable2 p0, TypeHandler p1);
}

/// <summary>
/// Any class's public ToString, including the one inherited from object, satisfies the declared
/// ToString, so implementers need not write their own.
/// </summary>
internal interface INumericValue
{
	nat GetUnit();

	double GetValue();

	void SetValue(double p0);

	double GetMin();

	otq GetKind();

	IMeasurementSource GetConverter();

	double GetMax();

	void SetMax(double p0);

	string ToString();
}

internal interface IConverter5
{
	BorderElement Convert(ConverterInput p0);
}

internal interface IGroupedNode : ITreeNode
{
	IAttributeMap3 GetGroup();

	List<ITreeNode> GetMembers();
}

internal interface IDocumentContext6
{
	IPathContainer GetResources2();

	hwy GetFonts();

	IPdfResourceHost GetPages();

	Page GetCurrentPage();

	IContentCollections GetImages();

	IChildContainer GetAnnotations();

	IFormField GetFormField(uhx p0);

	List<IPlainSpec> GetItems();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("SVGAnimatedPathData")]
[ComponentVersion((AttributeTarget)3)]
internal interface IAnimatedPathData
{
	[ApiName("pathSegList")]
	mcx PathSegments { get; }

	[ApiName("animatedPathSegList")]
	mcx AnimatedPathSegments { get; }

}

/// <summary>
/// Data is a reference field, so a new ImageData holds null until something assigns it.
/// </summary>
internal sealed class ImageData
{
	public byte[] Data;
}

internal interface IIndexedList2 : IIndexTracker
{
	int GetCount();

	void SetCount(int p0);

	int GetCapacity();

	void SetCapacity(int p0);

	int IndexOfItem(int p0);

	string GetText(int p0, int p1);
}

internal interface IStringInfo
{
	string GetName();

	string GetValue();

	ConvertedValue GetSource();
}

internal interface IDataBlock2 : aamc
{
	IRenderContext4 GetData();

	double[] GetValues();
}

internal interface IVisitor4
{
	void Accept(zqw p0);
}

internal interface IFlag2
{
	bool IsSet();
}

/// <summary>
/// TryGet uses ref rather than out, so the caller must initialise the string first, and the
/// implementation is not required to assign it, so the earlier value may remain when the lookup
/// fails.
/// </summary>
internal interface IResourceStore2
{
	dhk GetStore();

	string Read(byte[] p0, gui p1, string p2);

	string Write(byte[] p0, gui p1, string p2);

	bool TryGet(string p0, ref string p1);

	void Set(string p0, string p1);

	string ReadStream(Stream p0, string p1);

	void WriteStream(Stream p0, string p1);

	string GetKey(int p0, int p1);

	string Hash(Stream p0, string p1);

	string GetId();
}

internal interface ICounter3
{
	int GetCount();

	void SetCount(int p0);
}

/// <summary>
/// As with INumericValue, the ToString declared here is satisfied by any public ToString a class
/// already has.
/// </summary>
internal interface INumericNode : IMeasurementSource
{
	TargetEntry GetUnit();

	double GetMin();

	double GetValue();

	void SetValue(double p0);

	vfy GetConverter();

	string ToString();
}

internal interface IRenderer5
{
	void Render(nat p0, nat p1, iry p2, PointF p3, SizeF p4);
}

internal interface ILogger2 : IBaseWriter
{
	void LogChange(object p0, aatq p1, aatq p2);

	void LogError(object p0, string p1, Exception p2);

	void LogChar(object p0, char p1, string p2);

	void LogInfo(object p0, string p1);

	void LogWarning(object p0, string p1);
}

/// <summary>
/// Derived classes must implement Accept; FilterBase adds nothing else of its own.
/// </summary>
internal abstract class FilterBase : yok
{
	public abstract bool Accept(IDataRecord p0);
}

internal interface ITextMapper
{
	string GetText();

	char MapChar(char p0);

	string[] GetLines();

	char[] GetChars();
}

internal interface IFunctionInput : aamc
{
	IRenderContext4 GetData();
}

/// <summary>
/// Values are explicit and run from 0 to 10 without gaps; the trailing comma after the last member
/// is legal C#.
/// </summary>
internal enum ImageEncoding : int
{
	UNENCODED = 0,
	RUN_LENGTH = 1,
	TIFF = 2,
	DELTA_ROW = 3,
	EMPTY_ROW = 4,
	ADAPTIVE = 5,
	DUPLICATE_ROW = 6,
	JPEG = 7,
	PCL6_UNENCODED = 8,
	PCL6_RUN_LENGTH = 9,
	PCL6_DELTA_ROW = 10,
}

/// <summary>
/// Read takes a buffer and three integers, one more than Stream.Read, and Seek returns an
/// IPdfObject rather than a position, so neither maps directly onto System.IO.Stream.
/// </summary>
internal interface IStreamReader2 : IKeyedSource, IDisposable
{
	int GetLength();

	List<IRangeHolder> GetRanges();

	IAttributeMap3 GetRoot();

	IPdfObject GetHeader();

	int Read(byte[] p0, int p1, int p2, int p3);

	IPdfObject Seek(long p0, SeekOrigin p1);

	Stream GetStream();

	Stream GetBaseStream();
}

internal interface IWriter
{
	void Write(vwq p0, Stream p1);

	void Write(vwq p0, string p1);
}

internal interface IDocumentNode2 : IFontFamily, IListNode, IPdfObject, IKeyedSource
{
	IRangeProvider GetRangeProvider();

	PdfIntegerValue GetCountValue();

	INodeList3 GetChildren();

	INodeList3 GetElements();

	INodeList3 GetItems();

	iox GetCatalog();

	void SetCatalog(iox p0);

	INodeContainer GetAnnotation();

	void SetAnnotation(INodeContainer p0);

	qst GetTrailer();
}

internal delegate T0 ValueTransform2<T0>(ifa<T0> p0);

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion((AttributeTarget)1)]
internal interface ITextDumper
{
	void Dump(TextWriter p0);
}

/// <summary>
/// Copying this struct copies the array reference, so both copies share one Indices array;
/// default(ChunkRef) has Indices null and Offset 0.
/// </summary>
internal struct ChunkRef
{
	public int[] Indices;
	public long Offset;
}

internal delegate llr CombineFunc(llr[] p0);

internal interface IContainer2 : INodeTree
{
	IPropertyMap2 GetProperties();

	IPdfObject GetParent6();

	List<IRequestChannel> GetEntries();

	void SetParent(IPdfObject p0);

	void SetProperties(IPropertyMap2 p0);
}

internal delegate bool NameComparer(string p0, string p1);

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[ApiName("CSSStyleRule")]
[ComponentVersion((AttributeTarget)3)]
internal interface ICssStyleRule : ICSSRule
{
	[ApiName("selectorText")]
	string SelectorText { get; }

	[ApiName("style")]
	ICssStyleDeclaration Style { get; }

}

internal interface IFontLoader
{
	ILineWeight GetFontFile();

	float GetSize();

	Stream OpenStream(string p0);
}

/// <summary>
/// Backed by byte; the 25 values, 0 for Inline up to 24 for None, fit well within its range, and an
/// unassigned field reads as Inline.
/// </summary>
internal enum DisplayType2 : byte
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
	None = 24
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion((AttributeTarget)3)]
internal interface IStyleSheetHolder
{
	IStyleSheet Sheet { get; }

}

internal interface IOutputSink3
{
	List<IDataSource> Outputs { get; }

	void AddOutput(IDataSource p0);
}

internal interface IListNode2
{
	int GetIndex();

	IListNode2 GetNext();

	void SetNext(IListNode2 p0);

	int GetLevel();

	void SetLevel(int p0);

	void Reset();

	bool IsEmpty();

	int GetHeight();

	string GetLabel();

	int GetCount();

	int GetCapacity();

	IListNode2 GetChild(int p0);

	void AddChild(IListNode2 p0);

	void InsertChild(int p0, IListNode2 p1);

	IListNode2 RemoveChild(int p0);

	void SetCell(int p0, int p1, object p2);

	int GetDepth();

	void SetDepth(int p0);

	int GetWidth();

	void SetWidth(int p0);

	IListNode2 GetParent();

	string GetName();

	string ToString();
}

internal interface IFormatter4
{
	gpu Format(xwf p0, oiv p1, TextWriter p2, IServiceProvider p3);
}

internal interface IScaler2
{
	float Scale(float p0);
}

internal interface IViewerHook
{
	void Register(PdfViewer p0);
}

/// <summary>
/// readonly stops reassignment of each array reference after type initialisation, but elements of
/// every array can still be written by any code that reaches them. ShortGrid is a rectangular
/// array, while ByteRows and SignedRows are jagged, so their rows may differ in length.
/// </summary>
internal static class LookupTables
{
	public static readonly double[] Weights;
	public static readonly double[] Offsets;
	public static readonly byte[] Bytes;
	public static readonly byte[][] ByteRows;
	public static readonly byte[] Palette;
	public static readonly sbyte[][] SignedRows;
	public static readonly sbyte[] SignedBytes;
	public static readonly byte[] Masks;
	public static readonly byte[] Codes;
	public static readonly short[] Shorts;
	public static readonly short[,] ShortGrid;
}

/// <summary>
/// abstract override makes Visit abstract again, so every concrete subclass must supply it even if
/// awt has an implementation.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion((AttributeTarget)1)]
internal abstract class BaseVisitor : awt
{
	public abstract override void Visit(iaa p0);
}

/// <summary>
/// Values are implicit, so Normal is 0 and each following member adds 1, ending at Luminosity with
/// 15; reordering members changes their numbers.
/// </summary>
internal enum BlendMode : int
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
	Luminosity
}

/// <summary>
/// Derived classes must implement both Matches and Process, and both take an IDocumentAccessor2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion((AttributeTarget)1)]
internal abstract class BaseFilter
{
	public abstract bool Matches(IDocumentAccessor2 p0);

	public abstract zqp Process(IDocumentAccessor2 p0);
}

internal interface IRecordList
{
	string GetTitle();

	string GetDescription();

	string GetAuthor();

	int GetCount();

	IMetadataProvider this[int p0]
	{
		get;
	}

	IMetadataProvider FindRecord(string p0);
}

internal abstract class BaseCurve : ContentHolderBase
{
	public abstract float[] GetControlPoints();

	public abstract float[] GetKnots();
}

/// <summary>
/// Through IItemCollection3 it already has Add(IXmpField2), so Add(string) here is an overload
/// chosen by argument type.
/// </summary>
internal interface IXmpMetadata : IXmpField2, IXmlNodeHelper, IItemCollection3, IEnumerable<IXmpField2>, IEnumerable
{
	aho GetProperty();

	void SetProperty(aho p0);

	DraneZo.XmpValue[] GetValues();

	void Add(string p0);
}

/// <summary>
/// GetAscent returns short while the other measures return int; arithmetic mixing them promotes the
/// short to int, so no cast is needed to combine them.
/// </summary>
internal interface IFontMetrics
{
	short GetAscent();

	int GetDescent();

	int GetLineGap();

	string GetFamily();

	int GetWeight();

	int GetStyle();

	INamedEntity GetFlags();
}
