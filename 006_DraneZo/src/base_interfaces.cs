/*
 * Declares the contracts other parts of the program implement and call: interfaces, abstract base
 * classes, two delegates, an enum, a plain data class and an explicit-layout struct. They cover
 * drawing and text state, document metadata, streams and serialization, node trees, factories and
 * collections. The interfaces marked ComVisible with DomProperty names are the ones exposed to
 * scripts under web-style member names. Apart from the struct's field layout, the enum values and
 * the class's fields, nothing here carries behaviour, so no state or call order is fixed at this
 * level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Reports extent twice: once as a bounds object and once as separate float edges and sizes.
/// Callers can read a single value without unpacking GetBounds. Scale is a float, while rotation
/// comes back as a whole-number angle.
/// </summary>
internal interface IDimensions
{
	muv GetBounds();

	aaaa.aaak GetOrigin();

	float Width();

	float Height();

	float Depth();

	float Left();

	float Top();

	float Right();

	float Bottom();

	float Scale();

	int GetRotationAngle();
}
/// <summary>
/// Transform takes one Stream and returns another, so filters can be chained by passing each result
/// to the next; ProcessItem handles a single item instead of a stream.
/// </summary>
internal abstract class StreamFilter
{
	[jqq(true)]
	internal abstract Stream Transform(Stream p0);

	[jqq(true)]
	internal abstract void ProcessItem(pid p0);
}
/// <summary>
/// The three Visit overloads share one return type, so the argument's static type picks which one
/// runs. Complete takes no argument and produces a final value.
/// </summary>
internal interface IVisitor
{
	wnc Visit(ehh p0);

	wnc Visit(rqh p0);

	wnc Visit(anq p0);

	INamedCollection Inspect(mfj p0);

	ddm Resolve(igg p0);

	nox Evaluate(ContextBase p0);

	kro Translate(rpb p0);

	men Complete();
}
/// <summary>
/// Converts a whole byte array into a returned array; with no offset or length parameters, callers
/// pass exactly the bytes to convert.
/// </summary>
internal interface IByteTransform
{
	byte[] Transcode(byte[] p0);
}
/// <summary>
/// Holds one float plus a range carried as a pair of floats. Which item is the lower bound, and
/// whether the value is kept inside the range, is left to implementations.
/// </summary>
internal interface IScalarStore : INodeCursor, IDataReader, IDisposable
{
	float GetValue();

	void SetValue(float p0);

	Tuple<float, float> GetRange();

	void SetRange(Tuple<float, float> p0);
}
/// <summary>
/// Keeps capacity and length as separate settable counts and appends many ISettingsHolder items in
/// one AddRange call.
/// </summary>
internal interface ICollectionStore : INodeCursor, IDataReader, IDisposable, IEnumerableProvider
{
	int GetCapacity();

	void SetCapacity(int p0);

	int GetLength();

	void SetLength(int p0);

	void AddRange(IEnumerable<ISettingsHolder> p0);
}
internal interface IByteSink : IXmlReaderHandler
{
	void WriteBytes(int p0, byte[] p1);
}
/// <summary>
/// Position is a PointF and the anchor is a graphics context; both have setters, so an implementer
/// can be moved or re-anchored after creation.
/// </summary>
internal interface IPositioned : ISettingsHolder2, IPathHolder, IFill, IDisposable
{
	IGraphicsContext2 GetAnchor();

	void SetAnchor(IGraphicsContext2 p0);

	PointF GetPosition();

	void SetPosition(PointF p0);
}
internal interface ILabelled
{
	string GetLabel();
}
internal interface IResourceLoader : IOptionReader
{
	int GetItemCount();

	void Register(string p0, string p1, string p2, xxo p3);

	nua Resolve(int p0);

	qfz<object> Fetch(bool p0);
}
/// <summary>
/// Builds text output through separate calls for declarations, elements, attributes, pairs and
/// text. The two char-array methods take a buffer plus two ints, while AppendEscaped takes a whole
/// string. Reset and Close are the only members with no parameters.
/// </summary>
internal interface ITextWriter
{
	void Append(IRangeInfo p0);

	void Close();

	void Reset();

	void AddPair(string p0, string p1);

	void AddAttribute(string p0, string p1);

	void AddText(string p0);

	void AddElement(string p0, string p1, string p2, IStringTable2 p3);

	void AddDeclaration(string p0, string p1, string p2);

	void AppendChars(char[] p0, int p1, int p2);

	void AppendRaw(char[] p0, int p1, int p2);

	void AppendEscaped(string p0);
}
internal interface IGlyphSource
{
	FontPair[] GetItems();
}
internal interface ISessionState
{
	maz GetState();

	void Start();

	void Stop();

	void SetEnabled(bool p0);
}
/// <summary>
/// Paints a GraphicsPath onto a System.Drawing Graphics; because it is IDisposable, holders should
/// dispose it when done.
/// </summary>
internal interface IPathRenderer : IDisposable
{
	void Paint(Graphics p0, GraphicsPath p1);
}
/// <summary>
/// Parameterless void delegate for plain notifications that carry no data.
/// </summary>
internal delegate void Callback();
/// <summary>
/// Each output target, TextWriter or IAcceptor, appears once with and once without an explicit Type
/// argument; ToText returns a string instead of writing to a target.
/// </summary>
internal interface ISerializer
{
	void Serialize(TextWriter p0, object p1);

	string ToText(object p0);

	void Serialize(TextWriter p0, object p1, Type p2);

	void Serialize(IAcceptor p0, object p1);

	void Serialize(IAcceptor p0, object p1, Type p2);
}
/// <summary>
/// Width and spacing have setters but scale does not. Declaring ToString here lets an implementing
/// class satisfy it with its ordinary object override, so any IShapeStyle can be turned into text
/// without a cast.
/// </summary>
internal interface IShapeStyle
{
	wtx GetFill();

	double GetWidth();

	void SetWidth(double p0);

	double GetScale();

	jsm GetStroke();

	IBounds GetBounds();

	double GetSpacing();

	void SetSpacing(double p0);

	string ToString();
}
/// <summary>
/// Every text field has a setter except the producer, which can only be read through this
/// interface. Points in time are DateTime values and the duration and timeout are TimeSpan values.
/// </summary>
internal interface IMetadataRecord
{
	IDocumentCollection GetContext();

	string GetTitle();

	void SetTitle(string p0);

	string GetAuthor();

	void SetAuthor(string p0);

	string GetSubject();

	void SetSubject(string p0);

	string GetKeywords();

	void SetKeywords(string p0);

	string GetCreator();

	void SetCreator(string p0);

	string GetProducer();

	DateTime GetCreationDate();

	void SetCreationDate(DateTime p0);

	TimeSpan GetDuration();

	void SetDuration(TimeSpan p0);

	DateTime GetModificationDate();

	void SetModificationDate(DateTime p0);

	TimeSpan GetTimeout();

	void SetTimeout(TimeSpan p0);

	bool GetIsLocked();

	void SetIsLocked(bool p0);

	string GetVersion();

	void SetVersion(string p0);
}
/// <summary>
/// The two Open overloads differ only by a trailing int; Close takes the stream to release, and the
/// provider itself is disposable.
/// </summary>
[ComVisible(true)]
[ComVersionAttribute(ComVersion.input)]
internal interface IStreamProvider : IDisposable
{
	Stream Open(string p0, string p1);

	Stream Open(string p0, string p1, int p2);

	void Close(Stream p0);
}
/// <summary>
/// The DomProperty attributes give each member its CSS object model name. Only CssText is writable,
/// and ParentRule returns the same interface, so nested rules can be walked upward.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSRule")]
[ComVersionAttribute(ComVersion.input)]
internal interface ICssRule
{
	[DomProperty("type")]
	short Type
	{
		get;
	}

	[DomProperty("cssText")]
	string CssText
	{
		get;
		set;
	}

	[DomProperty("parentStyleSheet")]
	CSSStyleSheet ParentStyleSheet
	{
		get;
	}

	[DomProperty("parentRule")]
	ICssRule ParentRule
	{
		get;
	}
}
internal interface IReaderProvider
{
	IItemReader GetReader();
}
internal interface IStringSplitter
{
	string[] Split(string p0, string p1);
}
internal interface IStateFlags
{
	bool IsEnabled();

	bool IsVisible();

	bool IsReadOnly();

	bool IsDirty();

	object GetTag();

	string GetName();

	Stream OpenStream();
}
internal interface IEntryCollection
{
	bool HasEntries();

	string[] GetKeys();

	void AddEntries(string p0, List<blt> p1);
}
/// <summary>
/// Exposes a single method to scripts under the name setTransform.
/// </summary>
[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.input)]
internal interface ITransformTarget
{
	[DomProperty("setTransform")]
	void SetTransform(tsd p0);
}
/// <summary>
/// Both a node and a collection of nodes, since it derives from ITreeNode3 and enumerates
/// ITreeNode3. Children are found through a string indexer, whose runtime name is fixed to Item,
/// and removed by a string key.
/// </summary>
internal interface IIndexedCollection : ITreeNode3, ITraversable, bqv, IEnumerable<ITreeNode3>, IEnumerable
{
	[IndexerName("Item")]
	ITreeNode3 this[string p0]
	{
		get;
	}

	ChildNode[] GetEntries();

	void Remove(string p0);
}
/// <summary>
/// Children are read and replaced as a whole list, and Clone returns a new tree through the same
/// interface.
/// </summary>
internal interface INodeTree : IRendererSink
{
	TreeNode Connect(IElementBuilder p0, INodeTransformer p1);

	INodeTree Clone();

	List<INodeTransformer> GetChildren();

	void SetChildren(List<INodeTransformer> p0);
}
/// <summary>
/// Overlays a 16-bit char with its two bytes. LowByte shares offset 0 with Symbol and HighByte sits
/// at offset 1, so writing either side changes the other without shifting or masking. On a
/// little-endian machine, Symbol 'A' (0x0041) reads back as LowByte 0x41 and HighByte 0x00; on
/// big-endian hardware the two bytes swap roles.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharOverlay
{
	[FieldOffset(1)]
	public byte HighByte;

	[FieldOffset(0)]
	public byte LowByte;

	[FieldOffset(0)]
	public char Symbol;
}
internal interface ITemplateProvider
{
	IDocumentNode2[] GetNodes();

	DraneZo.Text.Font[] GetFonts();
}
internal interface IContentSource : IStyledNode, PdfObject, IObjectNode
{
	nog GetOwner();

	ILabelledValue GetCurrent();

	IBrushList GetContainer();
}
internal interface ISiblingTree : IScopeNode
{
	IDocumentCollection GetParent();

	List<IScopeNode> GetSiblings();
}
internal interface IObjectStore : IStreamController
{
	object GetItem(int p0);

	object GetData();

	IGlyphRegistry GetSchema();

	IObjectStore2 GetStore();

	void SetReadOnly(bool p0);

	object GetEntry(int p0);

	string Format(object p0, object p1);

	void Copy(object p0, int p1, int p2, object p3);
}
/// <summary>
/// Subclasses supply the format name, the check on a serializer and the export itself, which
/// receives an XmlDocument and a string beside the source object.
/// </summary>
internal abstract class ExportProcessor
{
	public abstract void Export(cln p0, XmlDocument p1, string p2);

	public abstract bool CanExport(IDocumentSerializer2 p0);

	public abstract string GetFormat();
}
internal interface IValueBinder
{
	void Bind(IContentSource3 p0, Type p1, TypeFactory p2);

	void Populate(IAcceptor p0, TypeHandler p1);
}
/// <summary>
/// Offers both a synchronous Write and a BeginWrite returning IAsyncResult for the same argument
/// type, paired listener registration, operator lookup by integer index, and Clone through the same
/// interface.
/// </summary>
internal interface IOperatorSource
{
	xez GetSource();

	string GetIdentifier();

	bool IsOpen();

	bool IsBusy();

	void AddListener(ItemEventHandler p0);

	void RemoveListener(ItemEventHandler p0);

	IAsyncResult BeginWrite(ContextRef p0);

	void Write(ContextRef p0);

	void Flush();

	void LoadItems(List<PdfObject> p0);

	void Notify(IBinaryWriter p0);

	bool HasPending();

	bool IsEmpty();

	DraneZo.Operator GetOperator(int p0);

	IOperatorSource Clone();
}
/// <summary>
/// Save and Restore take no arguments, so whatever they keep is held inside the implementation.
/// SetDashStyle takes an integer style and four floats, but GetDashStyle returns only the integer,
/// so the floats cannot be read back here.
/// </summary>
internal interface IDrawingState
{
	void Apply(ITransform2 p0);

	void Save();

	void Restore();

	void BeginPath();

	void EndPath();

	void ClosePath();

	float GetLineWidth();

	void SetLineWidth(float p0);

	float GetMiterLimit();

	void SetMiterLimit(float p0);

	float GetDashPhase();

	void SetDashPhase(float p0);

	int GetDashStyle();

	void SetDashStyle(int p0, float p1, float p2, float p3, float p4);

	PointF GetOffset();

	void SetOffset(PointF p0);

	RectangleF GetClipBounds();

	void SetClipBounds(RectangleF p0);

	float GetOpacity();

	void SetOpacity(float p0);

	float GetScaleX();

	void SetScaleX(float p0);

	int GetFillRule();

	void SetFillRule(int p0);

	int GetBlendMode();

	void SetBlendMode(int p0);

	int GetTextMode();

	void SetTextMode(int p0);

	int GetRenderMode();

	void SetRenderMode(int p0);

	float GetFontSize();

	void SetFontSize(float p0);

	void SetFlags(int p0);

	PointF GetTextPosition();

	void SetTextPosition(PointF p0);

	PointF GetTextMatrixOffset();

	void SetTextMatrixOffset(PointF p0);

	PointF GetScale();

	void SetScale(PointF p0);

	ITransform2 GetPaint();

	void SetPaint(ITransform2 p0);

	bool TryApply(vin p0, bool p1);

	lvh GetFilter();

	void SetFilter(lvh p0);
}
internal interface IQueryResolver
{
	TreeNode Select(tlp p0);

	TreeNode Lookup(tlp p0);
}
/// <summary>
/// Named after the SVG DOM path data members, which expose a base segment list and an animated one;
/// both are read-only here.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("SVGAnimatedPathData")]
[ComVersionAttribute(ComVersion.input)]
internal interface ISvgAnimatedPathData
{
	[DomProperty("pathSegList")]
	qbg PathSegList
	{
		get;
	}

	[DomProperty("animatedPathSegList")]
	qbg AnimatedPathSegList
	{
		get;
	}
}
/// <summary>
/// Exposes the collected outputs as a List alongside a method that adds one output at a time.
/// </summary>
internal interface IOutputCollector
{
	List<DraneZo.Plugins.IDataSource> Outputs
	{
		get;
	}

	void AddOutput(DraneZo.Plugins.IDataSource p0);
}
/// <summary>
/// Stroke and Fill take no path argument, so they act on whatever the earlier MoveTo, CurveTo and
/// CloseSubpath calls built inside the implementation.
/// </summary>
internal interface IGraphicsContext
{
	void MoveTo(float p0, float p1);

	void CloseSubpath();

	void CurveTo(float p0, float p1, float p2);

	void Stroke();

	void Fill();

	void SetLineWidth(float p0);

	void DrawText(FontHandle p0, string p1, float p2, FontStyle p3, TreeNode p4, float p5, string p6);

	void DrawTextAligned(FontHandle p0, string p1, float p2, FontStyle p3, TreeNode p4, string p5, string p6);

	void DrawImage(float p0, float p1, ehc p2, string p3);
}
/// <summary>
/// CreateInstance&lt;T&gt; returns object rather than T, so callers must cast. CreateMap and
/// CreateDefault match IMapFactory's signatures, so one class implementing both satisfies them with
/// a single public method each.
/// </summary>
internal interface IGenericFactory : IFactoryBase, IOptionReader
{
	object CreateInstance<T>();

	object CreateMap<TKey, TValue>();

	int IndexOf(string p0);

	void RemoveAt(int p0);

	bool ContainsKey(string p0);

	object CreateDefault();
}
/// <summary>
/// Items can be reached by position through the int indexer or by name through FindByName.
/// </summary>
internal interface IItemCollection : IEnumerable<IMetadataSource>, IEnumerable
{
	int GetCount();

	[IndexerName("Item")]
	IMetadataSource this[int p0]
	{
		get;
	}

	IMetadataSource FindByName(string p0);
}
internal interface IPackageSource
{
	bxm GetRoot();

	FilterStep[] GetSteps();

	FilterStep[] FindSteps(string p0);

	xke GetMetadata(FilterStep p0);
}
internal interface IRequestFactory
{
	void Register(ldc p0);

	ozj Create(ElementRef p0);

	ozj Prepare(ElementRef p0);

	ElementRef2.xud GetSettings();

	IStateHolder2 GetCache();

	IStateHolder2 GetCacheFor(ElementRef p0);
}
internal interface IStreamSource
{
	udj GetHeader();

	Stream GetBody();

	int GetLength();

	bool IsComplete();
}
/// <summary>
/// Values come back as an unsigned array and names as a dictionary keyed by int.
/// </summary>
internal interface IEncodingTable
{
	uint[] GetValues();

	IDictionary<int, string> GetNames();
}
/// <summary>
/// Clone produces a new node, while CopyFrom overwrites this node from another; GetFirst and GetAt
/// read the held tables.
/// </summary>
internal interface IChainNode
{
	int GetCount();

	bool IsVisible();

	void SetVisible(bool p0);

	bool IsLocked();

	void SetLocked(bool p0);

	void Add(ILongTable p0);

	ILongTable GetFirst();

	ILongTable GetAt(int p0);

	void Clear();

	IChainNode Clone();

	void CopyFrom(IChainNode p0);
}
internal interface ISelectionState
{
	yyh GetPosition();

	uxj GetSize();

	bool IsValid();

	bool IsSelected();
}
internal interface ILayoutProvider
{
	piz GetLayout();
}
/// <summary>
/// Leaves the single batch-processing method abstract, so each subclass supplies its own handling.
/// </summary>
internal abstract class ObservableSource : IBatchHandler<ckx>
{
	public abstract void Process(yvj<ckx> p0);
}
internal interface ITransformable : IFill, IDisposable
{
	IShapeStyle2 TransformMatrix
	{
		get;
		set;
	}

	object GetTag();
}
internal interface IInvokeHandler
{
	void Invoke(object p0, iqi p1);
}
/// <summary>
/// Normal is pinned to 1 and SmallCaps follows as 2, so no member has the value 0; a default or
/// uninitialized FontVariant is 0 and matches neither name.
/// </summary>
internal enum FontVariant
{
	Normal = 1,
	SmallCaps
}
internal interface IResultProvider
{
	rj GetResult();
}
[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.input)]
internal interface IDocumentHost
{
	[DomProperty("document")]
	IDocumentView Document
	{
		get;
	}
}
internal interface IItemProvider
{
	IList<ICharset> GetItems(Element2 p0, bool p1);
}
/// <summary>
/// Entries can be added from a Stream or a byte array, and each AddEntry returns the same entry
/// type that enumeration yields. Save writes the archive to a target stream.
/// </summary>
internal interface IArchiveWriter : IEnumerable<IStringHolder>, IEnumerable, IDisposable
{
	CompressionLevel2 GetOptions();

	void SetOptions(CompressionLevel2 p0);

	IStringHolder AddEntry(string p0, string p1, Stream p2);

	IStringHolder AddEntry(string p0, string p1, byte[] p2);

	void Save(Stream p0);
}
internal interface ITypedCollection<T> : IEnumerable<T>, IEnumerable
{
	void Add(T p0);

	void Remove(T p0);
}
internal abstract class DualSource
{
	public abstract zag GetPrimary();

	public abstract zag GetSecondary();
}
internal interface IPlacementTarget
{
	void Place(int p0, int p1, low p2);
}
internal interface IEncodedValue
{
	bool IsEmpty();

	bool IsFrozen();

	string GetLabel();

	byte[] GetBytes();

	void SetBytes(byte[] p0);

	int IndexOf(string p0);

	void Accept(IGraphicsStateWriter p0);

	string ToString();
}
internal interface IRecordSet
{
	bool IsActive();

	void Apply(IDocumentNode2 p0, bool p1);

	void Reset();

	Dictionary<int, jtm> GetMapping();

	bool IsDirty();

	void SetDirty(bool p0);
}
internal interface IHeaderProvider
{
	nnk GetHeader();
}
internal interface IResolverSource
{
	INodeTree Find(DataKey p0);

	INodeTree Lookup(DataKey p0);
}
internal interface ILineGeometry
{
	int GetStartX();

	void SetStartX(int p0);

	int GetStartY();

	void SetStartY(int p0);

	int GetEndX();

	void SetEndX(int p0);

	int GetEndY();

	void SetEndY(int p0);

	int GetOrder();

	void SetOrder(int p0);

	string GetCaption();

	void SetCaption(string p0);
}
internal interface IPageRenderer
{
	void Render(DraneZo.Page p0, bvd p1);

	void Release(DraneZo.Page p0);

	void Clear();
}
internal interface IPipelineFactory : IDisposable
{
	IBitmapFilter Create(IDocumentNode2 p0, ProjectHost2 p1);
}
internal interface ITextState : IMutableRange, IListenerRegistry, ICloneable, IDisposable
{
	double GetSpacing();

	void SetSpacing(double p0);

	double GetWordSpacing();

	void SetWordSpacing(double p0);

	double GetHorizontalScale();

	void SetHorizontalScale(double p0);

	IDocumentContext2 GetFont();

	void SetFont(IDocumentContext2 p0);

	double GetFontSize();

	void SetFontSize(double p0);

	DraneZo.Text.TextRenderingMode GetRenderingMode();

	void SetRenderingMode(DraneZo.Text.TextRenderingMode p0);

	double GetRise();

	void SetRise(double p0);

	double GetLeading();

	void SetLeading(double p0);

	IMatrixTransform GetFillColor();

	IMatrixTransform GetStrokeColor();

	object GetPattern();

	void SetPattern(object p0);

	IMatrixTransform Blend(IMatrixTransform p0);
}
/// <summary>
/// Follows the usual sender-plus-arguments event shape.
/// </summary>
internal delegate void StateEventHandler(object p0, rvi p1);
/// <summary>
/// A mutable pair of public fields. A new instance starts at Position 0 and Scale 0.0, and because
/// it is a class, every holder of the same reference sees changes made through any of them.
/// </summary>
internal sealed class ScaledPosition
{
	public int Position;

	public double Scale;
}
/// <summary>
/// Forms a cursor. HasItems is the only member that reports anything about the end, since Advance
/// returns nothing and GetCurrent returns a plain object.
/// </summary>
internal interface IItemReader
{
	bool HasItems();

	object GetCurrent();

	void Advance();
}
internal interface IContextProvider
{
	IValueAccessor GetContext();
}
[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.input)]
internal interface IEventTarget
{
	[DomProperty("dispatchEvent")]
	bool DispatchEvent(ErrorInfo p0);
}
internal interface IFontMetrics : IBrushList, PdfObject, IEnumerable<PdfObject>, IEnumerable, IObjectNode
{
	double GetAscent();

	void SetAscent(double p0);

	double GetDescent();

	void SetDescent(double p0);

	double GetCapHeight();

	void SetCapHeight(double p0);

	double GetXHeight();

	void SetXHeight(double p0);
}
internal interface ICharLookup
{
	char GetFirstChar(string p0);
}
internal interface ITextLayoutEngine : IGraphicsFactory, IDisposable
{
	IDrawingSurface Layout(RectangleF p0, float p1, bool p2, IColorStroke[] p3, PathOptions p4);

	IGraphicsContext5 Load(byte[] p0);

	IGraphicsContext5 Load(byte[] p0, int p1, int p2);

	IGraphicsContext5 Load(Stream p0);

	IGraphicsContext5 Load(IRenderSurface2 p0);

	IGraphicsContext5 Create(int p0, int p1);

	IDimensionSource Parse(byte[] p0);

	PointF[] MeasurePoints(object p0);
}
/// <summary>
/// Marking these inherited members abstract override forces every concrete subclass to supply its
/// own GetLabel, Accept, IndexOf and ToString, even where IndexerBase had an implementation.
/// </summary>
internal abstract class ValueBase : IndexerBase
{
	[SpecialName]
	public abstract override string GetLabel();

	public abstract override void Accept(IGraphicsStateWriter p0);

	public abstract override int IndexOf(string p0);

	public abstract override string ToString();
}
internal interface IPrimitiveVisitor
{
	void Visit(xzv p0);

	void Visit(dai p0);

	void Visit(pzr p0);

	void Visit(yzl p0);

	void Visit(zre p0);

	void Visit(zze p0);

	void Visit(ljv p0);

	void Visit(eos p0);

	void Visit(elu p0);

	void Visit(jsq p0);

	void Visit(jbu p0);
}
internal interface IBoxMetrics
{
	string GetName();

	float GetWidth();

	float GetHeight();

	int GetRows();

	int GetColumns();

	int GetPadding();

	bool Fits(double p0);
}
/// <summary>
/// The class constraint on T limits the generic method to reference types.
/// </summary>
internal abstract class FontLoader
{
	public abstract ValueHolder<T> FetchAll<T>(IProvider<T> p0) where T : class;
}
/// <summary>
/// The DomProperty names match the URLSearchParams web API. GetAll returns a list, so a name may
/// carry several values, and enumeration yields each entry as a string array.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("UrlSearchParams")]
[ComVersionAttribute(ComVersion.input)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[DomProperty("append")]
	void Append(string p0, string p1);

	[DomProperty("delete")]
	void Delete(string p0);

	[DomProperty("get")]
	string Get(string p0);

	[DomProperty("getAll")]
	IList<string> GetAll(string p0);

	[DomProperty("has")]
	bool Has(string p0);

	[DomProperty("set")]
	void Set(string p0, string p1);

	[DomProperty("sort")]
	void Sort();
}
internal interface IKeyedTable
{
	IValueHolder2 GetTable();

	string GetKey();
}
/// <summary>
/// Keeps a list of names that can be read, appended, inserted and removed by position, both through
/// methods and through the read-write indexer, beside raw bytes from GetData.
/// </summary>
internal abstract class ByteBuffer : xqm
{
	[SpecialName]
	public abstract int GetSize();

	public abstract byte[] GetData();

	public abstract string GetNameAt(int p0);

	public abstract void AddName(string p0);

	public abstract void InsertName(string p0, int p1);

	public abstract void RemoveAt(int p0);

	[IndexerName("Item")]
	public abstract string this[int p0]
	{
		get;
		set;
	}
}
/// <summary>
/// T is contravariant, so a sink accepting a base IMatrixSource type can be used where a sink for a
/// derived type is expected.
/// </summary>
internal interface IItemSink<in T> where T : IMatrixSource
{
	void Receive(T[] p0);
}
internal interface IMapFactory : IFactoryBase, IOptionReader
{
	object CreateMap<TKey, TValue>();

	object CreateDefault();
}
/// <summary>
/// Copy, Duplicate, Reverse and Invert all return IMutableRange, giving typed results beside
/// ICloneable.Clone, which returns object.
/// </summary>
internal interface IMutableRange : IListenerRegistry, ICloneable, IDisposable
{
	bool IsEmpty();

	bool IsTerminal();

	IMutableRange Copy();

	IMutableRange Duplicate();

	IMutableRange Reverse();

	IMutableRange Invert();
}
/// <summary>
/// Coordinates come back as separate X and Y arrays with a count and a dimension. Transform has
/// overloads for an array of values and for a single value.
/// </summary>
internal interface IPathData : IStyledNode, PdfObject, IObjectNode
{
	gpt GetMatrix();

	double[] GetX();

	double[] GetY();

	int GetCount();

	int GetDimension();

	double[] Transform(double[] p0);

	double Transform(double p0);
}
internal interface IReadyCheck
{
	bool IsReady();
}
