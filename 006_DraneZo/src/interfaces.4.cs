/*
 * Declares contracts shared across the program: interfaces, abstract bases, enums, delegates and
 * plain field-only classes, with no method bodies, so every behavior lives in the implementing
 * types. The contracts span several areas: page and content rendering, markup and text writing,
 * serialization, styles and resources, document-node trees, and script-facing DOM rectangles. No
 * state is shared and no call order is enforced here. Beyond what the signatures and attributes
 * fix, the rules come from implementers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
interface IReportSection
{
	/// <summary>
	/// Exposes each part of a section through its own getter and serializes through Write, which
	/// targets a ByteSegmentStack; nothing in the contract ties the getters' results to what Write
	/// emits.
	/// </summary>
	fgj GetHeader();	ooe GetFooter();	epc GetBody();	jko GetLayout();	peb GetStyle();	ILogWriter2 GetLog();	void Write(ByteSegmentStack segments);}
interface IStreamParser2
{
	/// <summary>
	/// The count travels alongside the stream, but the contract does not require the returned
	/// list's length to match it.
	/// </summary>
	List<yxk> Load(Stream stream, int count);}
interface IStyleProvider
{
	/// <summary>
	/// The tuh(true) attribute is attached to GetStyle alone; Clone on the next line is declared
	/// without it.
	/// </summary>
	[tuh(true)]
	emb GetStyle(xfh element);	IStyleProvider Clone();}
interface ISourceProvider2
{
	dku GetSource();}
interface IResourceTable
{
	/// <summary>
	/// Characters map to int codes, and names, styles and entries are all keyed by int. AddName
	/// returns an int, and the shorter WriteTo overload simply omits the embed flag.
	/// </summary>
	int GetCode(char character);	void WriteTo(Stream stream, bool compress);	void WriteTo(Stream stream, bool compress, bool embed);	IDictionary<int, IStyleApplier2> GetStyles();	IEnumerable<KeyValuePair<int, string>> GetNames();	bool IsEmpty();	IEnumerable<KeyValuePair<int, object>> GetEntries();	int AddName(int code, string name);}
abstract class ContentRendererBase : pbr
{
	/// <summary>
	/// Subclasses must also satisfy pbr. Render receives its canvas, graphics state and target as
	/// separate arguments rather than holding them.
	/// </summary>
	public abstract void Render(IGraphicsCanvas canvas, IGraphicsState4 state, IRenderTarget2 target);}
enum TextAlignment
{
	/// <summary>
	/// No explicit values are given, so Left is 0 through Justified at 3, and
	/// default(TextAlignment) is Left.
	/// </summary>
	Left, Center, Right, Justified}
abstract class ParagraphBase : yyp
{
	/// <summary>
	/// Both members are public mutable fields, so any holder of the object can replace the format
	/// or the change record directly.
	/// </summary>
	public kfw Format;	public ChangeArgs Changes;}
interface IMarkupNode : py
{
	IPageView GetPage();}
interface ICursor<T>
{
	/// <summary>
	/// Has the shape of an enumerator but implements neither IEnumerator&lt;T&gt; nor
	/// IEnumerable&lt;T&gt;, so foreach and LINQ cannot consume it directly.
	/// </summary>
	bool MoveNext();	T GetCurrent();	void Reset();}
delegate bool CharMatcher(string text, char character);
interface IResourceLoader
{
	/// <summary>
	/// The resolver is read and replaced through a get/set pair, and Open resolves a path against a
	/// separately supplied base Uri.
	/// </summary>
	Aspose.Foundation.UriResolver.UriResolver GetUriResolver();	void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver resolver);	Stream Open(string path, Uri baseUri);}
interface ISymbolMapper
{
	FontFileInfo Resolve(ahv font);}
interface ITextBuffer
{
	/// <summary>
	/// Character data arrives as an array slice of buffer, offset and count, so callers can pass
	/// part of a larger buffer without building a string. Elements and attributes carry prefix and
	/// local name separately.
	/// </summary>
	void StartDocument(IPageInfo page);	void EndDocument();	void Flush();	void StartElement(string prefix, string name);	void EndElement(string prefix, string name);	void WriteComment(string text);	void WriteDocType(string name, string publicId, string systemId, IResourceNames resources);	void WriteAttribute(string prefix, string name, string value);	void WriteChars(char[] buffer, int offset, int count);	void WriteWhitespace(char[] buffer, int offset, int count);	void WriteRaw(string text);}
interface IObjectConverter : IEvaluator
{
	IRecordBase Evaluate(object value);}
interface IBoundsProvider
{
	/// <summary>
	/// RectangleF is a struct and cannot be null, so HasBounds is the only way this contract can
	/// report that no bounds exist.
	/// </summary>
	bool HasBounds();	RectangleF GetBounds();}
interface IItemList2 : IEnumerable<IXmpProperty>, IEnumerable
{
	/// <summary>
	/// Offers both indexed access through GetCount and the indexer, and sequential access through
	/// IEnumerable, over the same IXmpProperty items.
	/// </summary>
	int GetCount();	IXmpProperty this[int index] { get; }	IXmpProperty[] ToArray();	void Add(IXmpProperty item);	void Remove(IXmpProperty item);	void RemoveAt(int index);}
abstract class ProviderBase<T> where T : class
{
	/// <summary>
	/// The class constraint makes T a reference type, so null is a representable value for both Get
	/// and Set.
	/// </summary>
	public abstract T Get();	public abstract void Set(T value);}
interface IDictionaryStore : IEnumerable<KeyValuePair<string, aawk>>, IEnumerable
{
	/// <summary>
	/// Set returns an aawk rather than void. TryGetValue follows the out-parameter lookup pattern,
	/// as an alternative to Get when a key may be absent.
	/// </summary>
	aawk Set(string key, aawk value);	void Remove(string key);	aawk Get(string key);	bool TryGetValue(string key, out aawk value);	int GetCount();	IEnumerable<aawk> GetValues();}
interface IReleasable
{
	void Release();}
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]interface IStreamOpener : IDisposable
{
	/// <summary>
	/// The stream opened here is handed back through Close, and the opener itself is also
	/// IDisposable.
	/// </summary>
	Stream Open(string path, string mode);	Stream Open(string path, string mode, int bufferSize);	void Close(Stream stream);}
interface IMatrixSource : irh, IDisposable
{
	/// <summary>
	/// GetMatrix returns a bare double array, so its length is not fixed by the type.
	/// </summary>
	INativeImage GetImage();	double[] GetMatrix();}
/// <summary>
/// The callback is evaluated at an (x, y) point with an argument array and an opaque state object,
/// and returns an IByteAccessor.
/// </summary>
delegate IByteAccessor ValueEvaluator(double x, double y, object[] arguments, object state);
/// <summary>
/// The depth argument lets a visitor know how far below the starting node the current node sits.
/// </summary>
delegate void NodeVisitor2(IMutableDictionary node, int depth);
interface IStateToggle
{
	void Enable();	void Disable();}
interface ICounter2
{
	int GetValue();	void SetValue(int value);}
interface IGraphicsState
{
	/// <summary>
	/// Line width and miter limit can be read here but flatness only read; only line width and
	/// miter limit have setters.
	/// </summary>
	void Initialize(ITimelineState timeline, oos options);	void SetLineWidth(double width);	void SetMiterLimit(double limit);	double GetLineWidth();	double GetMiterLimit();	double GetFlatness();}
interface IDimensions
{
	int GetWidth();	int GetHeight();}
interface IDocumentContext2 : IResolver2, nvp
{
	aadk CreateView(zpj source);	IRecordWriter CreateWriter(IBrowserWindow window);	nie CreateNavigator(IBrowserWindow window);	IConsoleLogger CreateLogger(IServiceProvider services);}
/// <summary>
/// Is both the enumerable and its own enumerator over Page, so one object serves as source and
/// cursor. SetRange narrows the pages using a PrintRange plus from and to numbers.
/// </summary>
interface IPageEnumerator : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IDisposable, IEnumerator
{
	int GetFirstPage();	int GetLastPage();	void SetRange(DraneZo.Printing.PrintRange range, int from, int to);}
interface IShaderCapability : ITypedResource, IDisposable
{
	bool SupportsShader { get; }}
interface ITextMeasure : IDisposable, INamedResource
{
	/// <summary>
	/// Peek has a no-argument form and an offset form next to Advance, and GetText takes a start
	/// and a length.
	/// </summary>
	int GetY();	int GetLineCount();	int GetColumn();	int GetOffset();	void Advance();	int Peek();	int Peek(int offset);	string GetText(int start, int length);}
sealed class NameIndex
{
	/// <summary>
	/// Holds an array of tqi and a separate name-to-int map; nothing in the class keeps the two
	/// consistent.
	/// </summary>
	public tqi[] Entries;	public Dictionary<string, int> NameMap;}
interface IPlotAdapter
{
	/// <summary>
	/// All three overloads build the same plq result from a target, differing only in whether the
	/// source is an opener, a path or a stream.
	/// </summary>
	plq<vdm.vdn, vfo> Create(vfo target, IStreamOpener opener);	plq<vdm.vdn, vfo> Create(vfo target, string path);	plq<vdm.vdn, vfo> Create(vfo target, Stream stream);}
interface ILogSink
{
	void Info(string message);	void Error(string message);}
interface IBufferedStream : IDocumentScope, IGraphicsState4, IDisposable, IObjectSource
{
	/// <summary>
	/// Buffer size and read position both have getter/setter pairs on top of the four inherited
	/// contracts.
	/// </summary>
	int GetBufferSize();	void SetBufferSize(int size);	int GetReadPosition();	void SetReadPosition(int position);}
interface IProviderGroup
{
	jpx GetKey();	dpq GetSource();	auj GetCache();}
interface IFlushable2
{
	void Flush();}
interface IVisitor3<T>
{
	/// <summary>
	/// The caller's state of type T is threaded through every call. VisitValue and both VisitMember
	/// overloads return bool while the rest return void. The two VisitMember forms differ only in
	/// whether the owner is a value holder or reflection info.
	/// </summary>
	bool VisitValue(IValueHolder value, T state);	bool VisitMember(IValueHolder owner, IValueHolder member, T state);	bool VisitMember(IReflectionInfo info, IValueHolder member, T state);	void VisitNull(IValueHolder value, T state);	void VisitConversion(IValueHolder value, Type sourceType, Type targetType, T state);	void VisitStart(IValueHolder value, T state);	void VisitType(IValueHolder value, Type type, T state);	void VisitEnd(IValueHolder value, T state);}
interface IPermissionSource
{
	/// <summary>
	/// HasPermission tests a single PdfPermission, while GetPermissions returns the whole value at
	/// once.
	/// </summary>
	bool HasPermission(DraneZo.PdfPermission permission);	DraneZo.PdfPermission GetPermissions();}
interface IEntryCollection
{
	/// <summary>
	/// Accepts either a single path builder or another whole collection, and Clone returns a new
	/// IEntryCollection.
	/// </summary>
	void Add(IPathBuilder2 path);	void Add(IEntryCollection entries);	bool IsClosed(IGraphicsState5 state);	bool Contains(IGraphicsState5 state);	IEntryCollection Clone();}
interface IGeometryLayer : eqe
{
	int GetLayerCount();	void BeginLayer();	void EndLayer();}
interface IMetadataSource : IRangedContainer, INodeTree
{
	/// <summary>
	/// Dates come back as strings rather than DateTime, so parsing is left to callers.
	/// GetNamespaces returns a map of maps keyed by string, and GetNamespace(uri) returns one inner
	/// map.
	/// </summary>
	ksh GetMetadata();	string GetVersion();	string GetLanguage();	AttributeMap<string, AttributeMap<string, IPdfNode>> GetNamespaces();	string GetContents();	string GetId();	string GetSubject();	string GetKeywords();	string GetCreator();	string GetProducer();	string GetCreationDate();	string GetModificationDate();	AttributeMap<string, IPdfNode> GetNamespace(string uri);}
interface IEventRouter
{
	void Start();	void Attach(ILayoutMetrics metrics);	void Stop();}
interface IConverter2
{
	ysz Convert(scz source);}
interface IRenderer
{
	kys Render(jah document, IFormatSettings settings, TextWriter writer, IServiceProvider services);}
interface IRecordTable
{
	/// <summary>
	/// Items can be reached by int index or looked up by name through Find.
	/// </summary>
	string GetName();	string GetTitle();	string GetDescription();	int GetPosition();	IResourceInfo this[int index] { get; }	IResourceInfo Find(string name);}
interface IOwner
{
	tbn GetOwner();}
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]interface ITimeoutHolder
{
	TimeSpan GetTimeout();	void SetTimeout(TimeSpan timeout);}
interface IErrorFactory
{
	/// <summary>
	/// CreateFromException carries an isFatal flag alongside the exception. The two listener
	/// factories differ only in taking script code or a handler object.
	/// </summary>
	ErrorMessages CreateError(string message);	ErrorMessages CreateFromException(Exception exception, bool isFatal);	IEventListener CreateScriptListener(BrowserWindow window, ElementBase element, string code);	IEventListener CreateObjectListener(BrowserWindow window, ElementBase element, object handler);}
interface ISerializer2
{
	aoh<T> GetConverter<T>();	string Serialize<T>(T value);	string Serialize<T>(T value, aahw options);}
interface IResultSource
{
	bff GetBefore(ChildNode node);	bff GetAfter(ChildNode node);}
interface IIndexedCollection : ICounterState
{
	/// <summary>
	/// Both GetText overloads take a start and an end, unlike ITextMeasure.GetText, which takes a
	/// start and a length.
	/// </summary>
	IRectangleInfo GetAt(int index);	IRectangleInfo Get(int index);	IDataSource3 GetSource();	string GetText(int start, int end);	string GetText(IRectangleInfo start, IRectangleInfo end);}
interface IGenericIndexedCollection<T> : ICounterState
{
	/// <summary>
	/// SetReadOnly lets the collection be locked through the interface itself, and SetRange takes
	/// start and end items around a from/to pair.
	/// </summary>
	T Get(int index);	T GetLast();	IIndexedCollection GetIndex();	INodeEditor GetEditor();	void SetReadOnly(bool readOnly);	T GetAt(int index);	string GetText(T start, T end);	void SetRange(T start, int from, int to, T end);}
interface IMemoryCleanable
{
	void FreeMemory();}
[Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]enum ElementState
{
	/// <summary>
	/// The values are powers of two under [Flags], so they combine: Active | Opener is 5. Because
	/// Undefined is 0, HasFlag(Undefined) is true for every value.
	/// </summary>
	Undefined = 0, Active = 1, Closer = 2, Opener = 4}
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]interface IBinaryStore : ITypedResource, IDisposable
{
	/// <summary>
	/// Transform and tiling mode each have a getter/setter pair, and the interface carries the same
	/// COM and RemoteAccess markings as the others.
	/// </summary>
	ITransformMatrix GetTransform();	void SetTransform(ITransformMatrix transform);	TilingMode GetTilingMode();	void SetTilingMode(TilingMode mode);}
interface IPathBuilder
{
	void SetScale(double scale);	void Apply(IGraphicsState state);	ifa GetHandler();	void Reset();	esq Build();}
abstract class NameProvider : xhp
{
	/// <summary>
	/// The abstract member is internal, so no type outside this assembly can implement it, and the
	/// class cannot be subclassed from outside.
	/// </summary>
	internal abstract string GetName();}
interface ILocalizable
{
	/// <summary>
	/// Language can be read and written as a string, but the culture is get-only.
	/// </summary>
	string GetLanguage();	void SetLanguage(string language);	CultureInfo GetCulture();}
enum LogPriority
{
	/// <summary>
	/// Explicit values rank Critical highest at 4. No member has value 0, so default(LogPriority)
	/// names no member.
	/// </summary>
	Critical = 4, High = 3, Medium = 2, Low = 1}
enum ScriptPosition
{
	/// <summary>
	/// Subscript is listed first and is therefore 0, so default(ScriptPosition) is Subscript, not
	/// Regular.
	/// </summary>
	Subscript, Superscript, Regular}
interface IContentHandler
{
	/// <summary>
	/// Returns one handler or cache per content area, several typed aakr. SetContext is the only
	/// mutator, and GetService looks up anything else by Type.
	/// </summary>
	bool CanHandle(kmy content);	hzj GetParser();	fla GetFontCache();	bjg GetImageCache();	aakr GetStrokeHandler();	aakr GetFillHandler();	jqv GetColorSpaces();	mhm GetPatterns();	zvc GetShadings();	mve GetXObjects();	aakr GetTextHandler();	aakr GetMarkedContentHandler();	lwi GetAnnotations();	zdp GetForms();	aakr GetClipHandler();	aakr GetPathHandler();	aakr GetImageHandler();	vad GetOptionalContent();	anu GetResourceCache();	void SetContext(duv context);	gld GetService(Type type);}
sealed class TextSegment2
{
	/// <summary>
	/// Position, StartIndex and EndIndex are independent public fields; the class does not check
	/// that they are consistent with Text.
	/// </summary>
	public string Text;	public int Position;	public char Separator;	public int StartIndex;	public int EndIndex;	public string Suffix;}
interface IAnnotationHolder
{
	List<rjx> GetAnnotations();	void SetAnnotations(List<rjx> annotations);	List<ftm> GetFields();	void SetFields(List<ftm> fields);}
interface IVisitorHost
{
	void ProcessContext(Element2 element);	void HandleNotification(Notification notification);}
interface ITextIndexer : ICounter3
{
	/// <summary>
	/// The int and long indexers both read and write short values.
	/// </summary>
	short this[int index] { get; set; }	short this[long index] { get; set; }}
interface ISizeInfo : ITextMetrics
{
	int GetAscent();	int GetDescent();}
interface ITypeResolver2
{
	IEnumerable<IReflectionInfo> GetMembers(Type type, object instance);	IReflectionInfo GetMember(Type type, object instance, string name, bool ignoreCase);}
/// <summary>
/// Has the same shape as Func&lt;TInput, TResult&gt; but is a distinct delegate type, so a Func
/// cannot be passed where a Transform is expected without wrapping.
/// </summary>
delegate TResult Transform<TInput, TResult>(TInput input);
interface IGlyphRenderer
{
	void RenderGlyph(mff font, char character, int code, DraneZo.Page page, brq state);	IConversionContext GetContext();}
interface IByteBuffer : ICounter3
{
	/// <summary>
	/// Supports int and long indexing over bytes. The ranged WriteTo and ReadFrom take long offsets
	/// and counts, and ReadFrom returns an int.
	/// </summary>
	byte this[int index] { get; set; }	byte this[long index] { get; set; }	void WriteTo(Stream stream);	void WriteTo(Stream stream, long offset, long count);	int ReadFrom(Stream stream, long offset, long count);}
sealed class FloatRect
{
	/// <summary>
	/// A class rather than a struct, so instances are shared by reference, unlike RectangleF. The
	/// fields are internal.
	/// </summary>
	internal float X;	internal float Y;	internal float Width;	internal float Height;}
interface ITextStreamHolder : IDisposable
{
	/// <summary>
	/// Content can be supplied as either a stream or text, each with its own setter. IsOwned and
	/// SetOwned carry a separate ownership flag next to the stream.
	/// </summary>
	TextReader GetReader();	Stream GetStream();	void SetStream(Stream stream);	string GetText();	void SetText(string text);	string GetEncoding();	void SetEncoding(string encoding);	string GetBaseUri();	void SetBaseUri(string baseUri);	string GetMediaType();	void SetMediaType(string mediaType);	string GetCharset();	void SetCharset(string charset);	bool IsOwned();	void SetOwned(bool owned);}
interface IObjectSerializer
{
	void Serialize(TextWriter writer, object value);	string Serialize(object value);	void Serialize(TextWriter writer, object value, Type type);	void Serialize(IVisitable target, object value);	void Serialize(IVisitable target, object value, Type type);}
enum BlipType
{
	/// <summary>
	/// Values jump from 7 to 17, so casting any int from 8 to 16 yields an unnamed value for which
	/// Enum.IsDefined returns false.
	/// </summary>
	MsoblipError = 0, MsoblipUnknown = 1, MsoblipEmf = 2, MsoblipWmf = 3, MsoblipPict = 4, MsoblipJpeg = 5, MsoblipPng = 6, MsoblipDib = 7, MsoblipTiff = 17, MsoblipCmykjpeg = 18}
interface IDeserializer
{
	T Deserialize<T>(string text);	T Deserialize<T>(TextReader reader);	object Deserialize(TextReader reader);	object Deserialize(string text, Type type);	object Deserialize(TextReader reader, Type type);	T Deserialize<T>(arm reader);	object Deserialize(arm reader);	object Deserialize(arm reader, Type type);}
interface IBitmapFactory : IGraphicsCanvas, IDisposable
{
	/// <summary>
	/// Images can be built from encoded bytes, raw pixels with given width and height, a stream, a
	/// surface, or as a blank width-by-height buffer.
	/// </summary>
	IViewport2 DrawShapes(RectangleF bounds, float angle, bool extend, IColorSetting[] colors, TilingMode mode);	IImageBuffer FromBytes(byte[] data);	IImageBuffer FromPixels(byte[] data, int width, int height);	IImageBuffer FromStream(Stream stream);	IImageBuffer FromSurface(IColorSurface surface);	IImageBuffer Create(int width, int height);	IStreamReader CreateReader(byte[] data);	PointF[] GetPoints(object path);}
interface IResourceMapper
{
	IAsyncRunner Create(IStreamDecoder decoder, IPageRenderer3 renderer);}
[Exposed]
[DomName("DOMRectReadOnly")]interface IDomRectReadOnly
{
	/// <summary>
	/// DomName maps each property to its script-visible name. All eight are get-only, including the
	/// derived edges left, top, right and bottom.
	/// </summary>
	[DomName("x")]
	double X2 { get; }	[DomName("y")]
	double Y2 { get; }	[DomName("width")]
	double Width2 { get; }	[DomName("height")]
	double Height2 { get; }	[DomName("left")]
	double Left { get; }	[DomName("top")]
	double Top { get; }	[DomName("right")]
	double Right { get; }	[DomName("bottom")]
	double Bottom { get; }}
abstract class ContentOperator
{
	/// <summary>
	/// Process accepts only a BDC operator; being internal abstract, it can only be implemented
	/// within this assembly.
	/// </summary>
	internal abstract void Process(DraneZo.Operators.BDC op);}
[Exposed]
[DomName("DOMRect")]interface IDomRect : IDomRectReadOnly
{
	/// <summary>
	/// Adds settable x, y, width and height under the same DomName strings that the base interface
	/// already uses for X2, Y2, Width2 and Height2.
	/// </summary>
	[DomName("x")]
	double X { get; set; }	[DomName("y")]
	double Y { get; set; }	[DomName("width")]
	double Width { get; set; }	[DomName("height")]
	double Height { get; set; }}
interface ILinkWriter
{
	void WriteLink(string uri, string title, asr options);	void WriteAnchor(string uri, string title, asr options);}
interface IDocumentElement : IMutableNode, IPdfNode, IDocumentNode
{
	/// <summary>
	/// Layout metrics such as offset, client and scroll values all come back as IVectorMetrics.
	/// Parent and state are the only settable members apart from the local name.
	/// </summary>
	IStringValue GetKey();	IStringValue GetLocalName();	void SetLocalName(IStringValue name);	string GetName2();	ITextSource GetTextContent();	IStringValue GetPrefix();	IVectorMetrics GetTabIndex();	lql GetChildren();	IDoubleCollection GetClassList();	IVectorMetrics GetOffsetLeft();	IVectorMetrics GetOffsetTop();	IVectorMetrics GetOffsetWidth();	IVectorMetrics GetOffsetHeight();	IVectorMetrics GetClientLeft();	IVectorMetrics GetClientTop();	IVectorMetrics GetClientWidth();	IVectorMetrics GetClientHeight();	IVectorMetrics GetScrollLeft();	IVectorMetrics GetScrollTop();	IVectorMetrics GetScrollWidth();	IAttributeSet GetAttributes();	IAttributeSet GetStyle();	IAttributeSet GetDataset();	hfi GetParent();	void SetParent(hfi parent);	IMutableDictionary GetProperties();	IStringValue GetId();	IMutableDictionary GetChildMap();	gcn GetState();	void SetState(gcn state);	bool IsConnected();}
interface ICommittable
{
	void Commit();}
interface IDocumentSaver
{
	void Save(IByteWriter writer, IStyledElement element, DraneZo.SaveOptions options);}
interface IPolicyResolver
{
	/// <summary>
	/// Resolve returns its string and string-list results together in a Tuple.
	/// </summary>
	Tuple<string, IStringList> Resolve(string url, BrowserWindow window);	bool IsAllowed(IStringList list, ISettingsBaseExport settings);}
interface IFlag
{
	bool IsSet();}
interface IPageView : auf, IPdfNode
{
	/// <summary>
	/// Render takes a document, a page number and a quality flag, and RenderToStream also returns a
	/// Bitmap besides writing to the stream.
	/// </summary>
	IVectorMetrics GetWidth();	IVectorMetrics GetHeight();	IVectorMath2 GetOrigin();	IVectorMetrics GetRotation();	IStringValue GetLabel();	IActivatable GetVisibility();	IPdfNode GetParentNode();	INodeList GetItems();	INodeList GetAnnotations();	IActivatable GetPrintable();	INodeList GetFields();	IAttributeSet GetAttributes();	IVectorMetrics GetUserUnit();	IStringValue GetName();	IVectorMetrics GetImages();	ITextSource GetContents();	IMutableDictionary GetResources();	IMutableDictionary GetMetadata();	Bitmap Render(DraneZo.Document document, int pageNumber, bool highQuality);	Bitmap RenderToStream(int pageNumber, Stream stream);	bool IsBlank();	py GetMarkup();	bool IsModified();	IPdfNode GetGroup();	Bitmap GetThumbnail();	bool HasPage(string name);}
interface IStorageTable
{
	/// <summary>
	/// Load, Find and Contains all address entries by int number; the trailer is fetched
	/// separately.
	/// </summary>
	IPdfDocumentNode Load(int number);	IPdfDocumentNode Find(int number);	bool Contains(int number);	IPdfDocumentNode GetTrailer();	IVectorMetrics GetCount();}
interface IPageDictionaryHolder
{
	/// <summary>
	/// The two SetEntries overloads differ only in the dictionary's value type.
	/// </summary>
	void SetEntries(Dictionary<int, IColorPair> entries);	void SetEntries(Dictionary<int, IIndexProvider> entries);}
interface IOperatorInfo : IPageContext
{
	DraneZo.Operator GetOperator();	bool IsText();	bool IsGraphics();	bool IsMarked();	bool IsInline();	string GetName();	string GetDescription();}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]interface IAttributeOwner
{
	/// <summary>
	/// OwnerElement is get-only and exposed to script as ownerElement.
	/// </summary>
	[DomName("ownerElement")]
	Element3 OwnerElement { get; }}
interface IResourcesHolder : olq, IPageContext
{
	DraneZo.Resources Resources();}
interface IBinaryValue
{
	/// <summary>
	/// Redeclaring ToString is satisfied by the implementer's public ToString, inherited from
	/// object or overridden.
	/// </summary>
	bool IsHex();	bool IsEmpty();	string GetText();	byte[] GetBytes();	void SetBytes(byte[] data);	int IndexOf(string text);	void Draw(DrawContext context);	string ToString();}
interface IKeyValueStore
{
	object GetValue(object key);	void SetValue(object key, object value);	idp GetOptions();	void SetOptions(idp options);}
interface IStringBuffer : DrawContext
{
	/// <summary>
	/// Holds a stack of graphics states, with Save, Restore, Pop(count), GetDepth and indexed
	/// GetState. ShowText takes characters, codes and widths as parallel arrays plus a vertical
	/// flag.
	/// </summary>
	IGraphicsState3 GetCurrentState();	int GetDepth();	IGraphicsState3 GetState(int index);	void Save();	void Restore();	void BeginText();	void EndText();	void Pop(int count);	void Clear();	void SetFont(int index, aafo font);	void Reset();	void ShowText(char[] characters, int[] codes, int[] widths, bool vertical);}
interface ILayoutList
{
	List<fcw> GetItems();	void Add(fcw item);}
interface INamedItem
{
	string GetName();	string GetFullName();	xxk GetKey();}
interface IBucketTree : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, IEnumerable
{
	/// <summary>
	/// GetLeft and GetRight return the same interface, so the tree is recursive. GetLimits returns
	/// an IDoubleCollection.
	/// </summary>
	IStringValue GetKey();	IElementNode GetElement();	IBucketTree GetLeft();	IBucketTree GetRight();	IPdfDocumentNode GetDocument();	IDoubleCollection GetLimits();}
