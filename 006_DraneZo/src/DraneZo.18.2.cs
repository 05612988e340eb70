/*
 * Declares shared contracts for a document, page and rendering model: interfaces for pages and
 * page trees, content streams, fonts and metrics, number formatting, and the window, timer and
 * XPath APIs named for script. It also declares a few enums, delegates and field-only data
 * holders. None of the members here has a body, so all behavior lives in implementing types. What
 * these declarations fix is signatures, inheritance and enum values. Several interfaces use a
 * same-named getter overload and setter overload in place of a property, and several name their
 * methods in Begin/End or Save/Restore pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using DraneZo;
using DraneZo.Security;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;
using SizeF = System.Drawing.SizeF;
/// <summary>
/// Size() reads and Size(SizeF) writes. They are two overloads rather than a property, so callers
/// use method-call syntax for both.
/// </summary>
internal interface ISized
{
	SizeF Size();
	void Size(SizeF size);
}
internal interface IFontFactory
{
	/// <summary>
	/// The embed flag travels with the name and style into the factory. GetFont and GetDefaultFont
	/// take no name, so they resolve by style alone or by no input at all.
	/// </summary>
	FontData2 CreateFont(string name, FontStyle style, bool embed);
	FontData2 GetFont(FontStyle style);
	FontData2 GetDefaultFont();
}
internal sealed class BinaryPayload
{
	/// <summary>
	/// A reference-type field, so it is null until something assigns an array; readers must handle
	/// that case.
	/// </summary>
	public byte[] Bytes;
}
internal interface IParityScope
{
	void BeginScope();
	void ApplyParitySwitch(INumericValue2 value);
	void EndScope();
}
internal interface ILayoutProperties
{
	int GetFirstProperty();
	int GetSecondProperty();
}
internal static class TypeRegistry3
{
	/// <summary>
	/// Keyed by name, so each name maps to exactly one ColorValue6.
	/// </summary>
	private static readonly IDictionary<string, ColorValue6> colorsByName;

	/// <summary>
	/// This is the reverse direction, keyed by color. If two names share one color, this map can
	/// keep only one of those names for it.
	/// </summary>
	private static readonly IDictionary<ColorValue6, string> namesByColor;
}
internal interface IClipSettings
{
	bool IsEnabled();
	void SetEnabled(bool enabled);
	ClipMode2 GetClipMode();
	void SetClipMode(ClipMode2 mode);
	object GetResult();
}
/// <summary>
/// The constraint ties the element type to Expression4, so a factory can only build lists of
/// Expression4 or its subclasses from the given expression.
/// </summary>
internal delegate NodeList<T> NodeListFactory<T>(Expression4 expression) where T : Expression4;
/// <summary>
/// ChildPage already extends ContentItem2 and IContainerNode, so listing them again here adds no
/// members; the only new member is XForm().
/// </summary>
internal interface TextObject : IContentSource2, IContentOperator, ContentItem2, ChildPage, IContainerNode
{
	XForm XForm();
}
/// <summary>
/// Being IDisposable, any implementation's owner must call Dispose when finished with the page.
/// </summary>
internal interface RenderedPage : IHandlerRegistry, IDisposable
{
	bool IsActive();
	void SetActive(bool active);
	string GetTitle();
	void SetTitle(string title);
	IDisplaySurface GetSurface();
	bool IsReady();
	int GetWidth();
	int GetHeight();
	void Begin();
	void SetPageIndex(int index);
	void End();
	/// <summary>
	/// Get and set hand over a Stack&lt;IMatrixTransform&gt; reference, so a stack obtained from
	/// GetTransformStack is the same object the page holds unless the implementation copies it.
	/// </summary>
	Stack<IMatrixTransform> GetTransformStack();
	void SetTransformStack(Stack<IMatrixTransform> stack);
	int GetStateDepth();
	ITextState GetTextState();
	IStyleSheet GetStyleSheet();
	IPathContext GetPathContext();
	BoundsOptions Snapshot();
	IBindingSource GetCanvas();
	void SaveState();
	void RestoreState();
	void BeginText();
	void EndText();
	void Stroke();
	void Fill();
	void FillAndStroke();
	/// <summary>
	/// The EvenOdd variants differ from Fill and FillAndStroke only by fill rule. The even-odd rule
	/// counts path crossings, so overlapping subpaths can leave holes where nonzero winding would
	/// fill.
	/// </summary>
	void FillEvenOdd();
	void FillAndStrokeEvenOdd();
	void Clip();
	void ClipEvenOdd();
	/// <summary>
	/// A single call that covers both Clip and ClipEvenOdd; true selects the even-odd rule.
	/// </summary>
	void ApplyClip(bool evenOdd);
	void ClosePath();
	void BeginMarkedContent();
	void EndMarkedContent();
	void ResetTransform();
	/// <summary>
	/// Six values in the a b c d e f order of a 2D affine matrix, distinct from Translate, which
	/// takes only an x and y offset.
	/// </summary>
	void Transform(float a, float b, float c, float d, float e, float f);
	void BeginGroup();
	void EndGroup();
	void SetStrokeColor(INullableFlags color);
	void SetFillColor(INullableFlags color);
	void SetColor(INullableFlags color, ITypedValue value);
	void SetColorSpace(INullableFlags color);
	void NewPath();
	void EndPath();
	void MoveTo(float x, float y);
	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
	void LineTo(float x, float y);
	void Arc(float x, float y, float width, float height);
	void DrawNode(IDocumentNode2 node, IRenderContext2 context);
	void Translate(float x, float y);
	void DrawSurface(IDisplaySurface surface);
	void PaintSurface(IDisplaySurface surface, ITypedValue value);
	void SetLifecycleHooks(ILifecycleHooks hooks);
	void AddComment(string text);
	void Flush();
}
internal interface ObjectCast : ITagScope, IDisposable
{
	void SetDefaultStyle(CssStyleDeclaration style);
	ICssStyleDeclaration GetStyleSheet();
	void Reset();
	/// <summary>
	/// A second Reset overload takes a DataType2, so resets can be scoped to one type instead of
	/// the parameterless full reset.
	/// </summary>
	void Reset(DataType2 type);
	void ReleaseObserver();
	void Detach();
}
internal interface ISecondaryItemSource
{
	List<IContextProvider> GetSecondaryItems();
	void AddSecondaryItem(IContextProvider item);
}
internal interface IColorSink
{
	/// <summary>
	/// A gradient stop gets an index, a color and a float position along the ramp. The interface
	/// itself does not bound position or index.
	/// </summary>
	void SetColorStop(int index, Color color, float position);
}
internal interface INumberFormat
{
	int GetGroupSize();
	char GetDecimalSeparator();
	char GetGroupSeparator();
	char GetMinusSign();
	/// <summary>
	/// Two overloads: one reads digits for a single BoundsContext, the other for a dictionary of
	/// contexts to values. GetMaxDigits and GetMaxDigitsFor split the same way under different
	/// names.
	/// </summary>
	int GetDigits(BoundsContext context);
	int GetDigits(Dictionary<BoundsContext, object> values);
	int GetMinDigits();
	int GetMaxDigits(BoundsContext context);
	int GetMaxDigitsFor(Dictionary<BoundsContext, object> values);
	char GetPercentSign();
	char GetPlusSign();
	int GetPrecision();
	int GetScale();
	void SetPattern(string pattern);
	Dictionary<string, object> GetOptions();
	IDictionary<BoundsContext, object> GetBoundsOptions();
	/// <summary>
	/// Maps a digit to the character used to print it, alongside GetZeroDigit, which returns an int
	/// rather than a char.
	/// </summary>
	char GetDigitChar(int digit);
	int GetZeroDigit();
}
internal interface ILayoutBox
{
	ContainerRef GetParentReference();
}
/// <summary>
/// Implementations own disposable state, so verifiers should be disposed after use; Verify takes
/// the data and the signature as separate byte arrays.
/// </summary>
internal interface ISignatureVerifier : IDisposable
{
	bool Verify(byte[] data, byte[] signature);
	SignatureAlgorithmType GetAlgorithmType();
	int GetKeySize();
}
internal interface IStyledLink : INodeLink
{
	string GetName();
	void SetName(string name);
	TextStyleFlags GetStyle();
	void SetStyle(TextStyleFlags style);
}
internal interface IResourceTarget
{
	bool IsLoaded();
	string[] GetAliases();
	/// <summary>
	/// Handlers are registered under a name as a whole list, and GetAliases returns an array of
	/// other names for the same target.
	/// </summary>
	void RegisterHandlers(string name, List<Handler3> handlers);
}
internal interface IImageDrawer : IImageSink
{
	/// <summary>
	/// CanDraw lets a caller test an image and property bag before Draw commits to painting it into
	/// the given bounds.
	/// </summary>
	bool CanDraw(IPropertyBag3 properties, Image image);
	void Draw(IPropertyBag3 properties, Image image, Rectangle bounds);
}
internal interface IElementWrapper : IElementHost
{
	ElementMode GetMode();
	void SetMode(ElementMode mode);
	Element6 GetElement();
}
[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface ILinkStyle
{
	/// <summary>
	/// A read-only property; the interface offers no setter for the sheet.
	/// </summary>
	CssStyleSheet Sheet
	{
		get;
	}
}
internal interface ICodecPipeline
{
	ICodec2 GetCodec();
	IBlockTransform GetTransform();
}
internal interface PageTree
{
	IResourceStore2 GetResourceStore();
	XrefTable GetXrefTable();
	void Add(IFlowNode page);
	IFlowNode Resolve(IFlowNode page);
	void Insert(IFlowNode page, int index);
	void Remove(IFlowNode page);
	void Add(IIndexedList3 kids);
	void Clear();
	/// <summary>
	/// Pages are addressed by object number plus generation. The three-argument overload adds a
	/// load flag, which pairs with the lazy-loading switch further down.
	/// </summary>
	IFlowNode GetPage(int objectNumber, int generation);
	IFlowNode GetPage(int objectNumber, int generation, bool load);
	IIndexedList3 GetKids(int index);
	void Rebuild();
	void Delete(int index);
	bool Contains(IFlowNode page);
	int GetCount();
	int GetLoadedCount();
	void Flush();
	Document GetDocument();
	int GetObjectNumber(int index);
	Annotation3 GetAnnotation(int objectNumber, int generation);
	Annotation3 GetAnnotation(IFlowNode page);
	IFlowNode GetPage(Annotation3 annotation);
	/// <summary>
	/// Note the argument order: this overload takes the index first, while Insert(IFlowNode, int)
	/// takes the page first and the index second.
	/// </summary>
	void Insert(int index, int objectNumber, int generation);
	void Remove(Annotation3 annotation);
	bool IsLoaded(IFlowNode page);
	void SetLoaded(IFlowNode page, bool loaded);
	Annotation3[] GetAnnotations();
	bool GetLazyLoading();
	void SetLazyLoading(bool value);
	bool GetCacheEnabled();
	void SetCacheEnabled(bool value);
	bool GetModified();
	void SetModified(bool value);
	XrefTable GetTrailerXref();
	void AddAnnotation(Annotation3 annotation);
	void ReleaseCache();
	/// <summary>
	/// Raw object access uses the same object number and generation pair as GetPage and
	/// GetAnnotation.
	/// </summary>
	PdfObject GetObject(int objectNumber, int generation);
	void SetObject(int objectNumber, int generation, PdfObject value);
}
internal interface AddHandler
{
	void Handle(object sender, ItemEventArgs args);
}
internal interface ResourceScope : IDisposable
{
	CodecKind GetCodecKind();
	int GetHeight();
	int GetWidth();
	/// <summary>
	/// Resolutions are floats while width and height are ints, so resolution can hold fractional
	/// values.
	/// </summary>
	float GetHorizontalResolution();
	float GetVerticalResolution();
}
internal enum BrushType
{
	/// <summary>
	/// No explicit values, so members number 0 to 6 in declaration order; inserting a member in the
	/// middle renumbers those after it.
	/// </summary>
	Solid,
	Hatch,
	Texture,
	LinearGradient,
	RadialGradient,
	PathGradient,
	Tiling
}
internal enum CompressionLevel2
{
	/// <summary>
	/// Aliases share values: None and Level0 are 0, Default and Level6 are 6, BestCompression and
	/// Level9 are 9. Comparing CompressionLevel2.Default == CompressionLevel2.Level6 is true, and
	/// ToString on a duplicated value may print either name.
	/// </summary>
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
	Level9 = 9
}
internal interface IValueParser<T> : IParserBase
{
	T Parse(CreationContext context, string text);
}
internal interface ItemAdjuster : IBufferSink
{
	/// <summary>
	/// Each Adjust overload takes a target, some positional or named data, and an IRange.
	/// Reset(object) takes only the target.
	/// </summary>
	void AdjustIndex(object target, int index, int start, int length, IRange range);
	void Adjust(object target, IRange range);
	void AdjustText(object target, string text, int start, int length, IRange range);
	void AdjustAt(object target, string text, int index, IRange range);
	void AdjustFlags(object target, string text, int index, bool first, bool second, IRange range);
	void AdjustPair(object target, string name, string value, int index, bool first, bool second, IRange range);
	void AdjustNamed(object target, string name, string value, IRange range);
	void AdjustToggle(object target, string name, bool enabled, IRange range);
	void AdjustName(object target, string name, IRange range);
	void AdjustValue(object target, string name, string value, IRange range);
	void Reset(object target);
}
internal interface EvalScope
{
	/// <summary>
	/// Looks up a named value as a double; the signature has no failure path for unknown names.
	/// </summary>
	double Get(string name);
}
internal interface IProcessorSink
{
	void Register(ProcessorBase processor);
}
internal interface ResourceContext3
{
	void AddCharacter(TextElement2 element, char character, int index, Page page, FontHandler fontHandler);
	IConversionOptions GetOptions();
}
internal interface IXmlRawSink
{
	void WriteStartElement(string prefix, string localName, string namespaceUri);
	void WriteEndElement();
	void WriteString(string text);
	void WriteFullEndElement();
	void Flush();
	void WriteChars(char[] buffer, int index, int count);
}
internal sealed class ModulationState
{
	/// <summary>
	/// Plain mutable fields with no validation, so any double, including NaN, can be stored in
	/// Phase.
	/// </summary>
	public double Phase;
	public BoundsRect2 Envelope;
}
internal interface FontMetrics4
{
	bool IsEnabled();
	BoundsRect2 GetQuantity();
	EmitContext2 GetEmitContext();
	/// <summary>
	/// The divisor is unsigned, so negative values cannot be stored; zero is still representable.
	/// </summary>
	uint GetDivisor();
	void SetDivisor(uint divisor);
	double GetRate();
	void SetRate(double rate);
	/// <summary>
	/// Rate, Ratio and Zero each come with a View counterpart. Zero and ZeroView have getters only,
	/// while the others have setters too.
	/// </summary>
	double GetRateView();
	void SetRateView(double rate);
	double GetRatio();
	void SetRatio(double ratio);
	double GetRatioView();
	void SetRatioView(double ratio);
	double GetZero();
	double GetZeroView();
	/// <summary>
	/// The pair lookup takes an ordered first and second Glyph, so swapping them is a different
	/// query.
	/// </summary>
	double GetPairValue(Glyph first, Glyph second);
	double GetEntryRate(Glyph glyph);
	void ApplyValue(Glyph glyph, double value);
	BoundsRect2 GetEntryBounds(Glyph glyph);
	double ScaleByRate(double value);
	double ScaleByRatio(double value);
	double ScaleByRatioView(double value);
	double ScaleByZero(double value);
	double ScaleByZeroView(double value);
	double ComputeScalar(string name, double value);
}
internal interface Token4
{
	/// <summary>
	/// The kind is a short rather than an enum, so any numeric value can come back. Parent,
	/// first-child, next-sibling and previous links give tree navigation.
	/// </summary>
	short GetKind();
	Token4 GetParent();
	Token4 GetFirstChild();
	Token4 GetNextSibling();
	int GetIndex();
	float GetNumber();
	string GetText();
	string GetRawText();
	Token4 GetPrevious();
	bool IsOperator();
	string GetTypeName();
}
internal interface IBinarySerializable
{
	/// <summary>
	/// Read and Write are a symmetric pair over BinaryReader and BinaryWriter; each implementation
	/// must read fields in the same order it writes them.
	/// </summary>
	void Read(BinaryReader reader);
	void Write(BinaryWriter writer);
}
internal enum CompressionMode3
{
	/// <summary>
	/// Implicit values: Compress is 0 and Decompress is 1.
	/// </summary>
	Compress,
	Decompress
}
internal interface IPropertyEnumerator : ICollectionLike, IPropertyAccessor
{
	/// <summary>
	/// Shares its base interfaces with IEntryReader, IIndexEnumerator and IConvertTarget. This one
	/// adds forward-only iteration by name through MoveNext and NextName.
	/// </summary>
	object ConvertTo<T>();
	bool MoveNext();
	string NextName();
}
internal interface IEntryReader : ICollectionLike, IPropertyAccessor
{
	object ConvertTo<TKey, TValue>();
	object GetValue();
}
internal interface IContextLoader
{
	Context4 Load(Stream stream, string name, Config config);
	Context4 Load(string path, string name, Config config);
}
internal interface IMatcher
{
	IMatcher GetNext();
	/// <summary>
	/// Linking and matching use the same type, so matchers form a singly linked chain through
	/// GetNext and SetNext.
	/// </summary>
	IMatcher SetNext(IMatcher next);
	MatchResult2 Match(XmlNode node);
}
internal sealed class BoxExtents
{
	/// <summary>
	/// Eight independent int fields; no relation between them, such as MinWidth against MaxWidth or
	/// Left against Right, is enforced here.
	/// </summary>
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public int MinWidth;
	public int MinHeight;
	public int MaxWidth;
	public int MaxHeight;
}
internal interface Options3
{
	OptionKind GetKind();
	string GetName();
	bool IsDefault();
}
internal interface ITemperatureAdjuster
{
	/// <summary>
	/// Works on a float array through two passed-in collaborators, one for array handling and one
	/// for vector math.
	/// </summary>
	void AdjustTemperature(float[] values, IFloatArrayHandler handler, IVectorMath math);
}
[ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface ITimers
{
	/// <summary>
	/// DomName maps each method to its script-facing name. SetTimeout and SetInterval return an int
	/// handle, and ClearTimeout and ClearInterval take that handle back.
	/// </summary>
	[DomName("setTimeout")]
	int SetTimeout(object handler, int timeout, object[] arguments);

	[DomName("clearTimeout")]
	void ClearTimeout(int handle);

	[DomName("setInterval")]
	int SetInterval(object handler, int timeout, object[] arguments);

	[DomName("clearInterval")]
	void ClearInterval(int handle);
}
/// <summary>
/// The struct constraint restricts event kinds to value types such as enums. The three Track
/// overloads carry no property, one property, or an array of them.
/// </summary>
internal abstract class EventTrackerBase<T> : TrackerBase where T : struct
{
	public abstract void Track(T eventKind);

	public abstract void Track(T eventKind, KeyValuePair<string, object> property);

	public abstract void Track(T eventKind, KeyValuePair<string, object>[] properties);
}
[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal interface IElementsHost
{
	CellList Elements
	{
		get;
	}
}
internal interface IStyleOwner<T>
{
	IDisposable Subscribe(EventHandlerRef<T> handler);
}
internal interface IStyleLoadAlt : IDualStream
{
	int[] GetOffsets();
}
internal interface FontCacheBase
{
	StyledFont GetFont(ConversionInput input);
}
internal interface IIndexEnumerator : ICollectionLike, IPropertyAccessor
{
	/// <summary>
	/// Enumerates by integer index rather than by name, which is its only difference from
	/// IPropertyEnumerator apart from the Cast name.
	/// </summary>
	object Cast<T>();
	bool MoveNext();
	int NextIndex();
}
/// <summary>
/// Takes the whole text and one character, so a predicate can judge the character in context.
/// </summary>
internal delegate bool CharPredicate(string text, char character);
internal interface AnnotatedPage : IFlowNode, PdfObject, INodeContainer
{
	IDocumentModel GetDocumentModel();
	ContentStream2 GetContentStream();
	PageModel GetPageModel();
}
internal interface IPathResolver
{
	bool IsEnabled();
	string Resolve(string path);
}
internal enum RenderingIntent2
{
	/// <summary>
	/// Implicit values 0 to 3 in declaration order; reordering changes the stored numbers.
	/// </summary>
	AbsoluteColorimetric,
	RelativeColorimetric,
	Saturation,
	Perceptual
}
internal interface IHandlerWriter
{
	[ElementTag(true)]
	void Write(BinaryRecordWriter writer, IDictionary<string, HandlerTarget> handlers, IDictionary<string, HandlerTarget> targets);
}
internal interface ITextProvider
{
	string GetText();
}
internal interface IBoxCursor : IIndexCursor
{
	IBoxMetrics GetBoxAt(int index);
	IBoxMetrics GetBoxBefore(int index);
	IInfoProvider GetInfo();
	/// <summary>
	/// Text can be taken by integer positions or between two box metrics, so callers with either
	/// kind of cursor position can extract the same span.
	/// </summary>
	string GetText(int start, int end);
	string GetText(IBoxMetrics start, IBoxMetrics end);
}
[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface IRendererHost
{
	IRendererFactory GetRendererFactory();
	void SetRendererFactory(IRendererFactory factory);
	Renderer4 GetRenderer();
}
internal interface IResultHandler<T> where T : CanvasAdapterBase
{
	void OnResult(SegmentInfo<T> result);
}
internal abstract class DashStyleBase
{
	/// <summary>
	/// Subclasses must both apply dashes to a pen and produce a copy of themselves as the abstract
	/// base type.
	/// </summary>
	public abstract void ApplyDashes(PenSettings pen);
	public abstract DashStyleBase CloneElement();
}
internal interface ITypedValue
{
	/// <summary>
	/// Value() reads and Value(byte) writes a single byte, and Clone returns another ITypedValue.
	/// </summary>
	byte Value();
	void Value(byte value);
	ITypedValue Clone();
}
internal interface IStyleNode
{
	List<TabStop> TabStops();
	void TabStops(List<TabStop> tabStops);
	List<BorderInfo> Borders();
	void Borders(List<BorderInfo> borders);
}
internal interface ICellLayout
{
	Measure2 GetWidth();
	Measure2 GetHeight();
	CellBox GetTopCell();
	CellBox GetRightCell();
	CellBox GetBottomCell();
	CellBox GetLeftCell();
	int GetRowIndex();
	int GetColumnIndex();
	int GetRowSpan();
	int GetColumnSpan();
}
internal abstract class TrackerBase
{
	/// <summary>
	/// Derived trackers, including EventTrackerBase, must supply a name, version, description and
	/// enabled flag.
	/// </summary>
	public abstract string GetName();
	public abstract string GetVersion();
	public abstract string GetDescription();
	public abstract bool IsEnabled();
}
internal interface IDisplayStyle
{
	/// <summary>
	/// Values are exposed as parameterless methods. ParentName and ResolvedParentName are separate,
	/// so a raw and a resolved parent name can differ.
	/// </summary>
	FloatKind FloatMode();
	bool IsDisplayNone();
	string Name();
	DisplayKind DisplayType();
	string ResolvedParentName();
	string ParentName();
	string ValueText();
}
internal interface ContentItem2
{
	IContainerNode GetSibling();
	PageEntry GetPageEntry();
	ChildPage GetChildPage();
	Page GetPage();
	IDocumentNode3 GetDocumentNode();
	IObjectGroup GetObjectGroup();
	/// <summary>
	/// The only lookup here that is parameterized; a ContentKind3 picks which descriptor comes
	/// back.
	/// </summary>
	IElementDescriptor GetDescriptor(ContentKind3 kind);
	List<IContentOperator> GetOperators();
}
internal interface IConvertTarget : ICollectionLike, IPropertyAccessor
{
	object ConvertTo<T>();
}
[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal interface IEntryList2
{
	void WriteTo(TextWriter writer);
}
internal interface ITextSinkFactory
{
	ITextSink2 CreateSink(string name, string publicId, string systemId, string subset, string encoding);
}
internal interface ContentContext2
{
	OperatorCollection Contents
	{
		get;
	}
	Resources Resources
	{
		get;
	}
	/// <summary>
	/// Resources is reachable both as a property and through GetResources().
	/// </summary>
	Resources GetResources();
}
internal interface IAstSource
{
	NodeKind2 GetKind();
	AstNode GetAst();
	NodeSequence GetNodes();
}
/// <summary>
/// Public mutable fields, so any code holding the node can replace State or Change directly.
/// </summary>
internal abstract class LayoutNode4 : LayoutBox
{
	public LayoutState State;
	public ChangeArgs Change;
}
internal interface IEntryCollection : IPropertyAccessor
{
	int GetCount();
	void AddEntry(string name, string type, string description, ByteBuffer5 data);
	NamedLink GetEntry(int index);
	/// <summary>
	/// The deep flag selects how far the conversion to a property bag reaches.
	/// </summary>
	LinkedPropertyBag<object> ToCollection(bool deep);
}
internal interface ContentStream2 : IThemeHost
{
	IDictionaryMap GetResources();
	PdfObject GetStreamObject();
	List<IOperatorSink> GetOperators();
	void SetStreamObject(PdfObject streamObject);
	void SetResources(IDictionaryMap resources);
}
internal interface ChildPage : IContainerNode, ContentItem2
{
	Resources GetResources2();
}
internal interface IVisitable2
{
	/// <summary>
	/// These are ordinary methods named like accessor methods, not a property, so callers must use
	/// call syntax such as get_Title().
	/// </summary>
	string get_Title();
	void set_Title(string title);
	List<string> get_Tags();
	void set_Tags(List<string> tags);
	ItemBase3 get_Parent();
	void set_Parent(ItemBase3 parent);
}
internal interface IFormatter
{
	string Format(object value, FormatProvider provider);
}
internal interface IMutationObserver
{
	void OnChildAdded(Node3 parent, Node3 child);
	void OnNodeRemoved(Node3 node);
	/// <summary>
	/// OnInserted carries the document context and a deep flag, unlike OnChildAdded, which gets
	/// only the parent and child.
	/// </summary>
	void OnInserted(Node3 parent, Node3 child, DocumentContext context, bool deep);
	void OnAttached(Node3 node, DocumentContext context);
	void OnDetached(Node3 node);
	IDisposable Subscribe(IArchiveOps operations);
}
internal delegate T CentroidSelector<T>(Cluster<T> cluster);
[ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal abstract class InlineParser
{
	public abstract bool IsValidText(IResourceProvider2 provider);
	public abstract FilteredText FilterCharacters(IResourceProvider2 provider);
}
internal interface EvaluatorBase2
{
	/// <summary>
	/// Three variants return a Value2 and a bool: an out result, a ref result that starts from the
	/// caller's value, and one evaluating a given object. IsSupported tests a Value2 up front.
	/// </summary>
	bool TryEvaluate(ExecutionContext context, EvalOptions options, out Value2 result);
	bool TryEvaluateRef(ExecutionContext context, EvalOptions options, ref Value2 result);
	bool TryEvaluateObject(ExecutionContext context, object value, out Value2 result);
	bool IsSupported(Value2 value);
}
[ComVisible(true)]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IXPathEvaluator
{
	[DomName("createExpression")]
	IXPathExpression CreateExpression(string expression, IXPathNamespaceResolver resolver);

	[DomName("createNSResolver")]
	IXPathNamespaceResolver CreateNSResolver(Node3 nodeResolver);

	[DomName("evaluate")]
	IXPathResult Evaluate(string expression, Node3 contextNode, IXPathNamespaceResolver resolver, XPathNodeKind type, object result);
}
internal interface ILogger2
{
	void Log(string message);
	void Log(string message, Exception exception);
	void Log(Exception exception);
	void Debug(string message);
}
internal interface ProjectionSpec
{
	IScalable GetScalable();
	float GetScale();
	Stream OpenStream(string name);
}
/// <summary>
/// Aggregates ITimers and other window-facing interfaces, so every implementation also carries the
/// timer methods declared above.
/// </summary>
internal interface IWindow2 : IWindow, IEventDispatcher, IEventSource, IStorageHost, ITimers, IDefaultViewHost, IDocumentView2, IDisposable
{
	ITransactionLog History
	{
		get;
	}

	[DomName("navigator")]
	IReader2 Navigator2
	{
		get;
	}

	[DomName("console")]
	IConsole Console2
	{
		get;
	}

	[DomName("postMessage")]
	void PostMessage(object message);
}
internal interface Section
{
	bool HasTitlePage();
}
internal sealed class ScopeEntry : CharCell
{
	/// <summary>
	/// Parent is typed CharCell, and ScopeEntry itself derives from CharCell, so a parent can be
	/// another ScopeEntry.
	/// </summary>
	internal CharCell Parent;
}
internal interface FontBase2
{
	IRenderSettings BaseFont();
	FontStyle3 Style();
	bool IsBold();
	bool IsItalic();
	Behavior CapsMode();
	float SynthScale();
	string Name();
	/// <summary>
	/// Size() and Size(float) form a read and write pair. The Nullable variants return float? so an
	/// absent ascent or descent can be reported as null.
	/// </summary>
	float Size();
	void Size(float size);
	float Ascent();
	float Descent();
	float LineGap();
	float CapHeight();
	float ResolvedAscent();
	float ResolvedDescent();
	float ResolvedXHeight();
	float? NullableAscent();
	float? NullableDescent();
	float ResolvedLeading();
	float GetCharWidth(char character);
	float MeasureString(string text);
	float MeasureSubstring(string text, int start, int length);
	SizeF MeasureSize(string text);
	/// <summary>
	/// Takes two ushort glyph values as an ordered pair, separate from the single-glyph
	/// GetGlyphWidth.
	/// </summary>
	float GetAdvanceWidth(ushort first, ushort second);
	float GetGlyphWidth(int glyphIndex, int size);
	List<ILayoutNode3> ShapeNodes(List<ILayoutNode3> nodes);
}
internal interface ContentVisitorBase
{
	/// <summary>
	/// One Visit overload per node type; the overload is picked from the compile-time type of the
	/// argument.
	/// </summary>
	void Visit(CompositeNode2 node);
	void Visit(ParagraphContent node);
	void Visit(ChildNode3 node);
	void Visit(TextRun2 node);
	void Visit(ImageRegion node);
	void Visit(ImageElement2 node);
	void Visit(EmptyNode2 node);
}
internal interface IItemSet<T> : IEnumerable<T>, IEnumerable
{
	void Add(T item);
	void Remove(T item);
}
internal interface IGlyphFilter : ItemBase
{
	bool Accepts(GlyphRun3 run);
	/// <summary>
	/// The position is passed by ref so a successful match can move it forward, with limit bounding
	/// how far matching may read.
	/// </summary>
	bool TryMatch(GlyphRun3 run, ref int position, int limit);
}
internal sealed class RangeEntry
{
	public int Start;
	public int End;
	/// <summary>
	/// Offset is a long while Start and End are ints, so offsets can exceed the int range that
	/// positions are limited to.
	/// </summary>
	public long Offset;
}
internal interface IElementRewriter
{
	/// <summary>
	/// Two setup steps: services are registered through Configure, and options are given to
	/// Initialize.
	/// </summary>
	void Configure(IServiceCollection services);
	void Initialize(ConfigurationOptions options);
}
internal interface IRenderingSessionFactory
{
	IRenderingSession Create(IRenderContext context, IRenderer renderer);
}
internal interface IElementObserver
{
	void Observe(HtmlElement element, IObserverList observers);
}
