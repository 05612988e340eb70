/*
 * Declares contracts: interfaces, abstract base classes, enums, delegates and a few field-only
 * classes. No member here has a body, so all behaviour comes from the classes that implement or
 * derive from these types. The only static state is the set of readonly arrays in LookupTables;
 * every other field belongs to an instance. Most enums use implicit numbering, so their numeric
 * values depend on declaration order, and no declaration here enforces any order of calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using DraneZo;
using Color = System.Drawing.Color;
using Font = DraneZo.Text.Font;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;

/// <summary>
/// The same Type argument is passed to both ReadValue and WriteValue, so one converter can serve
/// several types and branch on the type it is given. ReadValue returns object, so callers must cast
/// the result.
/// </summary>
internal interface ITypeConverter
{
	bool CanConvert(Type type);

	object ReadValue(IResultProvider provider, Type type);

	void WriteValue(IHandlerBinder binder, object value, Type type);
}
/// <summary>
/// GetTransform and GetTable are marked new, so they hide same-named members inherited from the
/// base interfaces. Calls through an IStreamBuffer reference resolve to these versions, and an
/// implementer must supply both the hiding and the hidden members.
/// </summary>
internal interface IStreamBuffer : IDictionaryItem, ISceneNode
{
	long GetPosition();

	void SetPosition(long position);

	long GetLength();

	void SetLength(long length);

	long GetCapacity();

	new ITextReader GetTransform();

	bool IsEmpty();

	IAttributeTable GetParent4();

	long GetSize();

	IDictionaryNode GetRange(int start, int count);

	new IAttributeTable GetTable();

	void SetContainer(IAttributeTable container);

	void Flush();
}
/// <summary>
/// The values are None = 0, Small = 1 and All = 2, so default(InclusionLevel) is None.
/// </summary>
internal enum InclusionLevel : int
{
	None,
	Small,
	All
}
/// <summary>
/// Holds three public mutable fields with no validation. Any code holding the instance can
/// overwrite them, and they start as null, null and 0.
/// </summary>
internal sealed class PropertyBag
{
	public object Payload;

	public object Owner;

	public int Flags;
}
internal interface ISubsetConfigurable
{
	void SetSubsetStrategy(FontSubsetStrategy strategy);
}
internal interface IVisitor4
{
	bool Visit(VisitTarget target);
}
[ComVisible(true)]
[Scriptable]
[InterfaceVersion(VersionKind.Version3)]
internal interface ITransformable2
{
	[JsName("setTransform")]
	void SetTransform(TransformData transform);
}
internal interface IContextFactory
{
	ContextData CreateContext(ContextOptions options);
}
/// <summary>
/// An implementer must also provide IServiceProvider.GetService and IDisposable.Dispose, because
/// both are inherited here.
/// </summary>
internal interface IScopeProvider : IServiceProvider, IDisposable
{
	ScopeData CreateScope();
}
internal interface IOutputSink : IDisposable
{
	TextWriter GetWriter();

	void SetWriter(TextWriter writer);

	Stream GetStream();

	void SetStream(Stream stream);

	string GetOutputPath();

	void SetOutputPath(string path);

	string GetTempPath();

	void SetTempPath(string path);
}
/// <summary>
/// Most members come in Get/Set pairs over one property. Flags breaks the pattern: HasFlags only
/// returns a bool while SetFlags takes a BitVector32, so the stored flags cannot be read back
/// through this interface. Clone returns object, so callers must cast it.
/// </summary>
internal interface IGraphicState2
{
	void Begin();

	void End();

	bool IsActive();

	void Apply();

	void Rollback();

	void Commit();

	object Clone();

	void CopyFrom(IGraphicState2 source);

	EdgeStyle GetBorder();

	void SetBorder(EdgeStyle border);

	EdgeStyle GetShadow();

	void SetShadow(EdgeStyle shadow);

	FillData GetFill();

	void SetFill(FillData fill);

	LineData GetLine();

	void SetLine(LineData line);

	StyleKind GetGlow();

	void SetGlow(StyleKind glow);

	WeightKind GetEffect();

	void SetEffect(WeightKind effect);

	float GetOpacity();

	void SetOpacity(float opacity);

	Matrix2D GetMatrix();

	void SetMatrix(Matrix2D matrix);

	float GetRotation();

	void SetRotation(float rotation);

	TextBoxData GetTextBox();

	void SetTextBox(TextBoxData textBox);

	int GetZOrder();

	void SetZOrder(int zOrder);

	PointF GetLocation();

	void SetLocation(PointF location);

	PaddingData GetPadding();

	void SetPadding(PaddingData padding);

	MarginData GetMargin();

	void SetMargin(MarginData margin);

	int GetIndex();

	void SetIndex(int index);

	bool IsVisible();

	void SetVisible(bool visible);

	PointF GetOffset();

	void SetOffset(PointF offset);

	IDictionary<int, AttributeValue> GetAttributes();

	void SetAttributes(IDictionary<int, AttributeValue> attributes);

	StateItem GetItem(int index);

	bool IsLocked();

	void SetLocked(bool locked);

	int GetLevel();

	void SetLevel(int level);

	ShapeStyleData GetStyle();

	void SetStyle(ShapeStyleData style);

	void Refresh();

	LineData GetOutline();

	void SetOutline(LineData outline);

	EncodingInfo GetFormat();

	void SetFormat(EncodingInfo format);

	float GetWidth();

	void SetWidth(float width);

	PointF GetSize();

	void SetSize(PointF size);

	PointF GetAnchor();

	void SetAnchor(PointF anchor);

	PatternData GetPattern();

	void SetPattern(PatternData pattern);

	float GetScale();

	void SetScale(float scale);

	BrushData GetBrush();

	void SetBrush(BrushData brush);

	PenData GetPen();

	void SetPen(PenData pen);

	PointF GetCenter();

	bool HasFlags();

	void SetFlags(BitVector32 flags);

	void SetCenter(PointF center);

	CropData GetCrop();

	void SetCrop(CropData crop);

	ClipData GetClip();

	void SetClip(ClipData clip);

	ActionData GetSource();

	void SetSource(ActionData source);

	ActionData GetTarget();

	void SetTarget(ActionData target);

	ActionData GetAction();

	void SetAction(ActionData action);
}
internal interface IPageContext2
{
	IContainerNode2 GetDocument();

	CatalogData GetCatalog();

	IPageResources GetResources();

	Page GetPage();

	IEntityCollection GetNames();

	IChildCollection GetContext();

	IDocumentNode2 FindItem(ItemKey key);

	List<IOperatorItem> GetOperators();
}
/// <summary>
/// Solid is 0, so an uninitialized FillType field reads as Solid. Tiling is 6.
/// </summary>
internal enum FillType : int
{
	Solid,
	Hatch,
	Texture,
	LinearGradient,
	RadialGradient,
	PathGradient,
	Tiling
}
/// <summary>
/// Takes two strings and returns a bool. What the bool means is decided by the method bound to the
/// delegate.
/// </summary>
internal delegate bool StringPredicate(string first, string second);
/// <summary>
/// Every callback takes the sender first. The file, IO and XML variants also carry the path or
/// document involved, so a listener can report failures without keeping its own state.
/// </summary>
internal interface IErrorListener : IListener
{
	void OnFileNotFound(object sender, string path, FileNotFoundException exception, IGlyphMetrics metrics);

	void OnError(object sender, string message, Exception exception, IGlyphMetrics metrics);

	void OnIOError(object sender, string path, IOException exception, IGlyphMetrics metrics);

	void OnException(object sender, Exception exception);

	void OnFailure(object sender, string message, Exception exception, IGlyphMetrics metrics);

	void OnComplete(object sender, IGlyphMetrics metrics);

	void OnXmlError(object sender, XmlDocument document, string path, Exception exception);

	void OnXmlLoaded(object sender, XmlDocument document, string path);

	void OnMessage(object sender, string message);

	void OnClose(object sender);

	void OnWarning(object sender, string message);
}
/// <summary>
/// Both members are marked new and hide same-named members from IRoot or IPropertyAccessor, so an
/// implementer has to satisfy the hidden versions as well.
/// </summary>
internal interface IKeyValueSource : IRoot, IPropertyAccessor
{
	new object CreateMap<TKey, TValue>();

	new object Snapshot();
}
internal interface IProgressReporter : IListener
{
	void OnProgress(object sender, IGlyphMetrics metrics);

	void OnPageProgress(object sender, int current, int total, IGlyphMetrics metrics);
}
/// <summary>
/// The backing type is uint. Casting a raw uint that matches no member still yields a value of this
/// enum; that value has no name, and Enum.IsDefined returns false for it.
/// </summary>
internal enum ColorSpaceSignature : uint
{
	XyzData = 1482250784u,
	LabData = 1281450528u,
	LuvData = 1282766368u,
	YCbCrData = 1497588338u,
	YxyData = 1501067552u,
	RgbData = 1380401696u,
	GrayData = 1196573017u,
	HsvData = 1213421088u,
	HlsData = 1212961568u,
	CmykData = 1129142603u,
	CmyData = 1129142560u,
	N2ColorData = 843271250u,
	N3ColorData = 860048466u,
	N4ColorData = 876825682u,
	N5ColorData = 893602898u,
	N6ColorData = 910380114u,
	N7ColorData = 927157330u,
	N8ColorData = 943934546u,
	N9ColorData = 960711762u,
	N10CcolorData = 1094929490u,
	N11ColorData = 1111706706u,
	N12ColorData = 1128483922u,
	N13ColorData = 1145261138u,
	N14ColorData = 1162038354u,
	N15ColorData = 1178815570u,
	NamedData = 1852662636u,
	UnknownData = 1061109567u
}
internal interface IBorderedItem : IPageBoxes
{
	LayerData GetLayer();

	void SetLayer(LayerData layer);

	TemplateData GetTemplate();

	BorderStyleData GetBorderStyle();

	void SetBorderStyle(BorderStyleData style);

	bool IsHidden();

	void SetHidden(bool hidden);

	RectData GetRect();

	void SetRect(RectData rect);

	/// <summary>
	/// Clone is redeclared with new so that callers get an IBorderedItem back without casting. The
	/// inherited Clone still has to be implemented.
	/// </summary>
	new IBorderedItem Clone();
}
/// <summary>
/// Dispose is abstract, so every concrete subclass must supply its own disposal logic. Nothing is
/// inherited to fall back on.
/// </summary>
internal abstract class DisposableBase : TrackedObject, IDisposable
{
	public abstract void Dispose();
}
internal interface IRectangle
{
	double GetLeft();

	double GetTop();

	double GetRight();

	double GetBottom();
}
internal delegate bool ExceptionFilter(Exception exception);
internal interface IStyleSheetHolder
{
	StyleSheetData GetStyleSheet();
}
/// <summary>
/// As a struct, a default CellRef has Row 0, Column 0 and Kind 0. Copies are independent, so
/// changing a copy does not change the original.
/// </summary>
internal struct CellRef
{
	public int Row;

	public int Column;

	public byte Kind;
}
internal interface IResourceSet
{
	IFormulaEngine[] GetImages();

	Font[] GetFonts();
}
/// <summary>
/// The properties have getters only, so no member of this interface can change the rule once it is
/// obtained.
/// </summary>
[ComVisible(true)]
[WebIdl]
[JsName("CSSImportRule")]
[InterfaceVersion(VersionKind.Version3)]
internal interface ICssImportRule : ICssRule
{
	[JsName("href")]
	string Href
	{
		get;
	}

	[JsName("media")]
	IStringList2 Media
	{
		get;
	}

	[JsName("styleSheet")]
	[NamespaceUri]
	ICssStyleSheet StyleSheet
	{
		get;
	}
}
internal interface IIndexedReader : IDisposable, IHasLabel
{
	int GetLength();

	int GetCapacity();

	int GetPosition();

	int GetOffset();

	void Flush();

	/// <summary>
	/// Index has two overloads, one with no argument and one taking a position. ReadText takes a
	/// start and a length, not a start and an end index.
	/// </summary>
	int Index();

	int Index(int position);

	string ReadText(int start, int length);
}
[ComVisible(true)]
[WebIdl]
[JsName("SVGAnimatedPathData")]
[InterfaceVersion(VersionKind.Version3)]
internal interface ISvgAnimatedPathData
{
	[JsName("pathSegList")]
	SvgPathSegList PathSegList
	{
		get;
	}

	[JsName("animatedPathSegList")]
	SvgPathSegList AnimatedPathSegList
	{
		get;
	}
}
internal interface IKeyCodeMap
{
	ushort GetCode(NodeRef node);

	ushort GetCode(DomNode node);

	ulong GetTimestamp();
}
internal interface IStreamSource
{
	StreamEnvironment GetEnvironment();

	Stream GetStream();

	int GetSize();

	bool IsOpen();
}
/// <summary>
/// The class constraint allows Load to return null, which a value type could not do.
/// </summary>
internal abstract class ItemSetBase<T> : IRepository<T> where T : class
{
	public abstract T Load();

	public abstract bool Matches(T item);
}
internal abstract class NamedNode : ElementRenderer
{
	internal abstract string GetName();
}
internal interface IByteHolder
{
	byte GetFlag();

	void SetFlag(byte flag);

	IByteHolder Clone();
}
internal interface IPartProvider
{
	PartData[] GetParts(PartSelector selector);
}
internal interface INamedNodeList : IChainedProvider, IXmlNodeCursor, INodeSource, IEnumerable<IChainedProvider>, IEnumerable
{
	/// <summary>
	/// IndexerName("Entry") makes the indexer compile to a property named Entry rather than the
	/// default Item. Callers that reach it by reflection or from other languages must use that
	/// name.
	/// </summary>
	[IndexerName("Entry")]
	IChainedProvider this[string name]
	{
		get;
	}

	NodeEntry[] GetEntries();

	void Remove(string name);
}
/// <summary>
/// None (0) and Null (1) are separate members, so a default value does not mean a null object.
/// Header is the last member at 13.
/// </summary>
internal enum PdfObjectType : int
{
	None,
	Null,
	String,
	Name,
	Comment,
	Boolean,
	Array,
	Dictionary,
	Object,
	Stream,
	Number,
	Trailer,
	FdfTrailer,
	Header
}
/// <summary>
/// FloatRect is a class, so it is shared by reference. Nothing here keeps Left at or below Right or
/// Top at or below Bottom.
/// </summary>
internal sealed class FloatRect
{
	internal float Left;

	internal float Top;

	internal float Right;

	internal float Bottom;
}
/// <summary>
/// Numbering starts at FontRelative = 1, so the default value 0 names no member and can mark an
/// unset unit. Percentage ends at 8.
/// </summary>
internal enum LengthUnit : int
{
	FontRelative = 1,
	ViewportRelative,
	Length,
	Angle,
	Time,
	Frequency,
	Resolution,
	Percentage
}
/// <summary>
/// Current takes no argument and there is no advance method, so how iteration moves forward is
/// decided by the implementer.
/// </summary>
internal interface IValueIterator<T>
{
	bool IsEmpty();

	T Current();

	void Reset();
}
internal interface IVariantCollection : IAttributeTable, IDictionaryItem, ISceneNode, IEnumerable<KeyValuePair<string, IDictionaryItem>>, IEnumerable
{
	IAttributeTable GetNamedItem();

	IAttributeTable GetFirstItem();

	IAttributeTable GetLastItem();

	IAttributeTable GetNextItem();

	IAttributeTable GetPreviousItem();

	IAttributeTable GetItemAt();

	IBatchCollection GetBatches();

	LookupMap<string, LookupEntry> GetLookup();

	IDescriptor Find(IFormulaEngine engine);

	IDescriptor Find(IDocumentContext3 context);

	IDescriptor Find(KeyData key);

	bool TryFind(IFormulaEngine engine, out IDescriptor descriptor);

	bool TryFind(IDocumentContext3 context, out IDescriptor descriptor);
}
internal interface IPageContentHolder
{
	OperatorCollection Contents
	{
		get;
	}

	Resources Resources
	{
		get;
	}

	Resources GetResources();
}
/// <summary>
/// Values run from Alignment = 0 to SpaceBefore = 13 in declaration order. Inserting a member
/// renumbers every member after it.
/// </summary>
internal enum ParagraphProperty : int
{
	Alignment,
	DefaultTabSize,
	IsEastAsianLineBreakAllowed,
	FontAlignment,
	IsHangingPunctuationAllowed,
	TextIdentation,
	IsLatinLineBreakAllowed,
	LeftMargin,
	RightMargin,
	RightToLeftFlowDirection,
	DefaultRunProperties,
	LineSpacing,
	SpaceAfter,
	SpaceBefore
}
internal interface ITextContainer
{
	ParagraphData GetParagraph();

	TextRunData GetRun();
}
internal interface IBinaryWriter : IXmlReaderHandler
{
	void Write(int offset, byte[] data);
}
/// <summary>
/// Each member carries a Description text equal to its name. The implicit values run from StartTag
/// = 0 to EOF = 6.
/// </summary>
[DescribedEnum]
internal enum TokenKind : int
{
	[System.ComponentModel.Description("StartTag")]
	StartTag,
	[System.ComponentModel.Description("EndTag")]
	EndTag,
	[System.ComponentModel.Description("Character")]
	Character,
	[System.ComponentModel.Description("Comment")]
	Comment,
	[System.ComponentModel.Description("Doctype")]
	Doctype,
	[System.ComponentModel.Description("Attribute")]
	Attribute,
	[System.ComponentModel.Description("EOF")]
	EOF
}
internal interface IGlyphMerger
{
	MergeResult Merge(GlyphEntry[] first, GlyphEntry[] second, string name);

	MergeResult Merge(uint[] first, uint[] second, string name);

	MergeResult Merge(IDictionary<uint, GlyphEntry> first, IDictionary<uint, GlyphEntry> second, string name);
}
/// <summary>
/// ReadGlyph is the only member, and every subclass must supply it.
/// </summary>
[ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal abstract class FontTableReader
{
	public abstract byte[] ReadGlyph(FontTableData table, uint glyphIndex);
}
internal interface IValueFormatter
{
	string Format(CultureInfo culture);

	bool IsValid(string value);
}
internal interface ITextTransformer
{
	string Transform(string text, bool flag);
}
/// <summary>
/// readonly stops the array references from being reassigned after type initialization, but the
/// array elements can still be written. ByteTables and SignedTables are jagged arrays, while
/// ShortMatrix is a rectangular two-dimensional array.
/// </summary>
internal static class LookupTables
{
	public static readonly double[] DoubleTableA;

	public static readonly double[] DoubleTableB;

	public static readonly byte[] ByteTableA;

	public static readonly byte[][] ByteTables;

	public static readonly byte[] ByteTableB;

	public static readonly sbyte[][] SignedTables;

	public static readonly sbyte[] SignedTable;

	public static readonly byte[] ByteTableC;

	public static readonly byte[] ByteTableD;

	public static readonly short[] ShortTable;

	public static readonly short[,] ShortMatrix;
}
internal interface IScriptInvoker
{
	object Invoke(ScriptFunction function, object[] arguments);

	object Evaluate(IScriptInvoker invoker, float first, int count, float second, string name, string format, string text, float third, bool flag);
}
internal interface IStringStore
{
	bool ContainsKey(string key);

	void Set(string key, object value);
}
internal interface IVisitorTarget
{
	void Apply(IVisitor3 visitor);
}
/// <summary>
/// EOF is set to -1 and Whitespace to 1, and the members after Whitespace count up from there:
/// String is 2, Comma is 13 and IncludeMatch is 32. The value 0 names no member, so
/// default(CssTokenType) is neither EOF nor Whitespace.
/// </summary>
internal enum CssTokenType : int
{
	EOF = -1,
	Whitespace = 1,
	String,
	BadString,
	Hash,
	Delimiter,
	SuffixMatch,
	LeftParenthesis,
	RightParenthesis,
	SubstringMatch,
	Number,
	Dimension,
	Percentage,
	Comma,
	Ident,
	Function,
	AtKeyword,
	Url,
	BadUrl,
	CDC,
	CDO,
	Comment,
	Column,
	Semicolon,
	Colon,
	LeftSquareBracket,
	RightSquareBracket,
	PrefixMatch,
	LeftCurlyBracket,
	RightCurlyBracket,
	UnicodeRange,
	DashMatch,
	IncludeMatch
}
internal interface IParser
{
	IMappingRegistry Parse(ItemKind kind);
}
/// <summary>
/// Wrap returns a Stream, so filters can be layered by passing one filter's result to the next.
/// </summary>
internal abstract class StreamFilter
{
	internal abstract Stream Wrap(Stream stream);

	internal abstract void Attach(FilterContext context);
}
/// <summary>
/// Default is 0 and Last is 4, so Last is itself a member, not a count outside the range.
/// </summary>
internal enum ImageKind : int
{
	Default,
	Picture,
	Photo,
	Graph,
	Last
}
internal interface ITextLayout
{
	void DrawText(string text, PointF location);

	void AddRegion(int index, RectangleF region);

	IDictionary<int, List<RectangleF>> GetRegions();
}
/// <summary>
/// None is 0, so an unset underline reads as None. DoubleWavy is last at 17.
/// </summary>
internal enum UnderlineStyle : int
{
	None,
	Words,
	Single,
	Double,
	Heavy,
	Dotted,
	HeavyDotted,
	Dashed,
	HeavyDashed,
	LongDashed,
	HeavyLongDashed,
	DotDash,
	HeavyDotDash,
	DotDotDash,
	HeavyDotDotDash,
	Wavy,
	HeavyWavy,
	DoubleWavy
}
internal interface ILayoutResolver
{
	List<LayoutItemData> Resolve(List<IMetrics> metrics, IScaleProvider2 scaleProvider);
}
internal interface IScaleProvider2
{
	double GetScale();
}
[ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IColorSource2 : TextureHandle, IDisposable
{
	Color GetColor();
}
internal interface ILayoutEngine
{
	MeasureResult Measure(LayoutContext context);

	ArrangeResult Arrange(LayoutContext context);
}
/// <summary>
/// There is one Visit overload per node class. C# picks the overload by the argument's compile-time
/// type, so a node held in a base-typed variable cannot be passed to Visit without a cast or a
/// dispatch method on the node.
/// </summary>
internal interface IVisitor5
{
	void Visit(LiteralNode node);

	void Visit(IdentifierNode node);

	void Visit(UnaryNode node);

	void Visit(BinaryNode node);

	void Visit(ConditionalNode node);

	void Visit(CallNode node);

	void Visit(MemberNode node);

	void Visit(IndexNode node);

	void Visit(ArrayNode node);

	void Visit(ObjectNode node);

	void Visit(PropertyNode node);

	void Visit(FunctionNode node);

	void Visit(BlockNode node);

	void Visit(ReturnNode node);

	void Visit(IfNode node);

	void Visit(WhileNode node);

	void Visit(ForNode node);

	void Visit(ForInNode node);

	void Visit(BreakNode node);

	void Visit(ContinueNode node);

	void Visit(ThrowNode node);

	void Visit(TryNode node);

	void Visit(SwitchNode node);

	void Visit(CaseNode node);

	void Visit(VarNode node);

	void Visit(AssignNode node);

	void Visit(NewNode node);

	void Visit(ThisNode node);

	void Visit(SequenceNode node);

	void Visit(LabelNode node);

	void Visit(ChainedPair node);

	void Visit(EmptyNode node);

	void Visit(DoWhileNode node);

	void Visit(WithNode node);

	void Visit(RegexNode node);

	void Visit(DeleteNode node);
}
/// <summary>
/// Data is 0, so a default AccessorKind is Data, not Get or Set.
/// </summary>
internal enum AccessorKind : int
{
	Data,
	Get,
	Set
}
internal interface ISourceProvider
{
	SourceInfo GetSource();
}
/// <summary>
/// The indexer is renamed to Entry through IndexerName and has both get and set, so subclasses must
/// implement reading and writing by index. GetCount carries SpecialName.
/// </summary>
internal abstract class StringTable2 : ICountedBytes
{
	[SpecialName]
	public abstract int GetCount();

	public abstract byte[] GetBytes();

	public abstract string GetName(int index);

	public abstract void Add(string value);

	public abstract void Insert(string value, int index);

	public abstract void RemoveAt(int index);

	[IndexerName("Entry")]
	public abstract string this[int index]
	{
		get;
		set;
	}
}
/// <summary>
/// The Load overloads differ only by a second bool. With one argument missing, the caller gets the
/// two-parameter form.
/// </summary>
internal interface IFontReader
{
	int FindChar(char value);

	void Load(Stream stream, bool flag);

	void Load(Stream stream, bool flag, bool secondFlag);

	IDictionary<int, IPlaceable> GetGlyphs();

	IEnumerable<KeyValuePair<int, string>> GetNames();

	bool HasKerning();

	IEnumerable<KeyValuePair<int, object>> GetValues();

	int AddName(int id, string name);
}
internal interface IReadinessProbe
{
	bool IsReady();
}
/// <summary>
/// There are 26 members, numbered AlternativeLanguage = 0 through ComplexScriptFont = 25 in
/// declaration order.
/// </summary>
internal enum RunProperty : int
{
	AlternativeLanguage,
	Bold,
	Baseline,
	BookmarkLinkTarget,
	Capitalization,
	IsDirty,
	HasSpellingError,
	Italics,
	Kerning,
	Kumimoji,
	Language,
	NoProofing,
	NormalizeHeights,
	SmartTagsClean,
	SmartTagID,
	Spacing,
	Strikethrough,
	FontSize,
	Underline,
	Fill,
	Outline,
	HighlightColor,
	LatinFont,
	EastAsianFont,
	SymbolFont,
	ComplexScriptFont
}
internal sealed class ValueHolder
{
	public object Value;
}
/// <summary>
/// SweepTo and BezierTo each have a second overload that adds a clockwise flag. Implementers must
/// provide both forms.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IPathBuilder5
{
	PaintHandle GetPenState();

	void SetPenState(PaintHandle state);

	bool IsStarted();

	object GetTag();

	void AppendPath(IPathBuilder5 path, ITransformMatrix matrix);

	void Begin();

	void End();

	void Apply(ITransformMatrix matrix);

	void QuadTo(float x1, float y1, float x2, float y2);

	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

	void ArcTo(float x1, float y1, float x2, float y2, float radius);

	void LineTo(float x1, float y1, float x2, float y2);

	void SweepTo(float x, float y, float width, float height, float angle);

	void SweepTo(float x, float y, float width, float height, float angle, bool clockwise);

	void BezierTo(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle);

	void BezierTo(float x, float y, float width, float height, float rotation, float startAngle, float sweepAngle, bool clockwise);
}
[ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IFontMetrics
{
	GlyphSet GetGlyphs();

	float[] GetWidths();

	float GetLineHeight();

	MetricsData GetMetrics();

	string Format(bool flag, bool secondFlag, int count);
}
internal interface IOperatorItem : IPageContext2
{
	Operator GetOperator();

	bool IsInline();

	bool IsNested();

	bool IsVisible();

	bool IsMarked();

	string GetOperatorText();

	string GetOperatorName();
}
internal interface IStreamEmitter
{
	void SetIndent(int indent);

	void SetValue(int index, double value);

	void WriteText(string text);

	Asset GetWriter();
}
internal interface IResourceOpener
{
	Stream OpenResource(string name);

	bool CanOpen();
}
internal abstract class MatcherBase
{
	public abstract string GetKey();

	public abstract bool Matches(IAttributeTable table, IDocument document);
}
internal delegate FactoryResult ResultFactory(NodeKind3 kind, object state);
/// <summary>
/// Redeclaring ToString adds no obligation, because every class inherits a public ToString from
/// object that satisfies it.
/// </summary>
internal interface ISizedRect : IRectangle
{
	SpaceInfo GetSpace();

	double GetWidth();

	double GetHeight();

	void SetWidth(double width);

	DimensionData GetDimensions();

	string ToString();
}
internal interface IRegistrar
{
	void Register(IGraphicsContext5 context);

	void RegisterWith(IGraphicsContext5 context, RegistrationOptions options);
}
/// <summary>
/// None is 0, so a default YamlEventType is None. Comment is last at 11.
/// </summary>
internal enum YamlEventType : int
{
	None,
	StreamStart,
	StreamEnd,
	DocumentStart,
	DocumentEnd,
	Alias,
	Scalar,
	SequenceStart,
	SequenceEnd,
	MappingStart,
	MappingEnd,
	Comment
}
