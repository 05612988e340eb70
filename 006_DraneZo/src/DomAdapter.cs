/*
 * Declares the contracts and small data holders that the document, layout, scripting and rendering
 * layers pass between each other. The interfaces cover DOM-style navigation, PDF page trees,
 * drawing and text output, affine matrices, fonts, parsing and document saving. The enums number
 * operators, style properties, color spaces, font styles and render quality. Members tagged
 * DomProperty carry the lowercase name under which they are exposed, mirroring the standard DOM
 * surface (children, querySelector, getComputedStyle, item). The classes and the struct are plain
 * field bags with no behavior, and nothing here keeps shared state or fixes a call order; such
 * rules belong to the implementing types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// The compiler picks a Visit overload from the argument's static type, not its runtime type, so a
/// call site must hold the argument as tkv or as ICssFontFaceRule to reach the matching overload.
/// </summary>
internal interface IElementVisitor2
{
	void Visit(tkv node);
	void Visit(ICssFontFaceRule rule);
}
/// <summary>
/// Every field is public and starts at zero. Nothing in the class ties Length to StartOffset and
/// EndOffset, or Index to Count, so whoever fills an instance must keep those values consistent.
/// </summary>
internal sealed class LayoutMetrics2
{
	public int Flags;

	public long Length;

	public int Index;

	public int Count;

	public int Depth;

	public long StartOffset;

	public long EndOffset;
}
internal interface IDimensioned
{
	SizeF GetSize();

	void SetSize(SizeF size);
}
/// <summary>
/// Because the interface is both IEnumerable&lt;Page&gt; and IEnumerator&lt;Page&gt;, one object
/// serves as the sequence and as its own cursor. A foreach over it disposes that same object when
/// the loop ends.
/// </summary>
internal interface IPageRangeEnumerator : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IDisposable, IEnumerator
{
	int GetFirstPage();

	int GetLastPage();

	void SetRange(DraneZo.Printing.PrintRange range, int firstPage, int lastPage);
}
/// <summary>
/// Apart from Regular, each member is a distinct power of two, so styles combine with bitwise OR.
/// For example, Bold | Underline is 1 | 4 = 5, and masking 5 with Italic (2) yields 0.
/// </summary>
internal enum FontStyleFlags
{
	/// <summary>
	/// Regular is 0, so it is the absence of every other bit: Bold | Regular equals Bold, and x
	/// &amp; Regular is always 0. Test for plain text by comparing the whole value to Regular, not
	/// by masking.
	/// </summary>
	Regular,
	Bold,
	Italic,
	Underline = 4,
	Strikeout = 8,
	DoubleStrikeout = 0x10
}
internal interface IPermissionHolder
{
	bool HasPermission(DraneZo.PdfPermission permission);

	DraneZo.PdfPermission GetPermission();
}
/// <summary>
/// Each member is a single distinct bit, so one value can describe a set of accepted spaces. For
/// example, DeviceGray | DeviceRGB | DeviceCMYK is 1 | 2 | 4 = 7. The names match the color space
/// families defined by PDF.
/// </summary>
internal enum ColorSpaceKind
{
	DeviceGray = 1,
	DeviceRGB = 2,
	DeviceCMYK = 4,
	CalGray = 0x10,
	CalRGB = 0x20,
	Lab = 0x40,
	ICCBased = 0x80,
	Indexed = 0x100,
	Pattern = 0x200,
	Separation = 0x400,
	DeviceN = 0x800,
	/// <summary>
	/// No member has the value 0, so default(ColorSpaceKind), for example an unassigned field,
	/// names no member. It is also not equal to Unknown.
	/// </summary>
	Unknown = 0x1000
}
[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IParentNode : IElementNavigation
{
	/// <summary>
	/// Only Children and the two query methods carry a DomProperty name. FirstElementChild,
	/// LastElementChild and ChildElementCount are declared without one.
	/// </summary>
	[DomProperty("children")]
	mce Children { get; }

	ElementRef FirstElementChild { get; }

	ElementRef LastElementChild { get; }

	int ChildElementCount { get; }

	[DomProperty("querySelector")]
	[Browser]
	ElementRef QuerySelector(string selectors);

	[DomProperty("querySelectorAll")]
	qzy QuerySelectorAll(string selectors);
}
internal interface INodeCollection2 : IStyledNode, PdfObject, IObjectNode
{
	ITextRun GetAttributes();

	ITextRun GetChildNodes();

	INumericValue GetNodeMap();
}
internal interface INamedNodeMap : IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	ILabelledValue GetKeys2();

	INamedCollection2 GetValues2();

	INamedNodeMap Clone();

	INamedNodeMap Merge();

	INodeDocument GetFirstItem();

	IFontMetrics GetItemCursor();
}
/// <summary>
/// Three ways of reaching an item are offered: GetItemAt, GetItemAtOrNull, and IsValidIndex as a
/// check before GetItemAt. The interface states nothing about what an out-of-range index does in
/// the first method.
/// </summary>
internal interface IRangeAccessor
{
	INodeDocument GetItemAt(int index);

	INodeDocument GetItemAtOrNull(int index);

	bool IsValidIndex(int index);

	INodeDocument GetFirstItem();

	INumericValue GetTotal();
}
internal interface IRendererSink
{
	void Render(INodeTree tree);
}
/// <summary>
/// The interface declares paired members (SaveState/RestoreState, BeginText/EndText,
/// BeginGroup/EndGroup) along with path, fill, stroke, clip, text and image operations. How the
/// pairs must nest is left to each implementation.
/// </summary>
internal interface IGraphicsContext4
{
	void SetFillMode(int mode);

	void ClosePath();

	void MoveTo(float x, float y);

	void MoveTo(float x, float y, sxc state);

	void StrokePath();

	void AddRectangle(float x, float y, float width, float height);

	void AddRectangle(sxc rectangle);

	void FillPath();

	void SetClip(RectangleF clip);

	void EndText();

	void DrawText(umg font, string text);

	void BeginText();

	void SetFontColor(sxc color);

	void SaveState();

	void SetLineWidth(float width, sxc state);

	void EndGroup();

	void SetFont(ipl font);

	void Flush();

	void DrawImage(pfj image);

	void NewLine();

	void SetStroke(float width, sxc color, bool dashed);

	void RestoreState();

	void SetTextRise(int rise, sxc state);

	void DrawNamedText(string name, sxc state);

	/// <summary>
	/// The bitmap arrives as a raw byte array with a location and size in floats. The three flags
	/// mark it as a mask, as interpolated and as inverted, and the last parameter is the sxc state
	/// passed through with it.
	/// </summary>
	void DrawBitmap(PointF location, SizeF size, byte[] data, bool isMask, bool interpolate, bool invert, sxc state);

	void DrawGlyphs(wtx glyphs, Dictionary<ICanvas, int> indices);

	void SetFillColor(sxc color);

	void BeginGroup();

	/// <summary>
	/// Regions are grouped under an int key, each key holding a list of rectangles. SetFontRegions
	/// nests one more level, mapping each key to a rectangle per ipl font.
	/// </summary>
	void SetRegions(IDictionary<int, List<RectangleF>> regions);

	void SetFontRegions(IDictionary<int, IDictionary<ipl, RectangleF>> regions);
}
internal interface IPixelDataProvider
{
	uint[] GetPixels();
}
internal interface IRangeOperations
{
	void ConnectNodes(ElementRef2 first, ElementRef2 second);

	void RemoveNode(ElementRef2 node);

	void InsertNode(ElementRef2 node, ElementRef2 reference, HtmlDocument document, bool before);

	void AdoptNode(ElementRef2 node, HtmlDocument document);

	void DetachNode(ElementRef2 node);
}
[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface INodeIterator2 : IDisposable
{
	[DomProperty("root")]
	ElementRef2 Root { get; }

	[DomProperty("whatToShow")]
	long WhatToShow { get; }

	[DomProperty("filter")]
	INodeFilter Filter { get; }
}
internal interface ITransformer2
{
	MarkerInfo Transform(int index, MarkerInfo marker, trw context, atp options);
}
internal interface IGeometryProvider
{
	RectangleF MeasureRect(PatternNode pattern);

	wcp GetMetrics(ElementRef element);

	Result CreateFont(kxw source, wcp metrics, string name);
}
/// <summary>
/// The indexer is exposed under the script name "item" and Length under "length", so a script reads
/// a sheet either by list.item(i) or by enumeration.
/// </summary>
[ComVisible(true)]
[InteropMarker]
[DomProperty("StyleSheetList")]
[ComVersion(ComVersion.Version3)]
internal interface IStyleSheetList : IEnumerable<CSSStyleSheet>, IEnumerable
{
	[DomProperty("length")]
	int Length { get; }

	[DomProperty("item")]
	CSSStyleSheet this[int index] { get; }
}
internal interface IGenericCloneable : IFactoryBase, IOptionReader
{
	object CreateCopy<T>();

	bool HasValue();
}
/// <summary>
/// Most setters take an update flag alongside the value. SetBold, the full SetFont and CreateFont
/// take none.
/// </summary>
internal interface IFontSettings
{
	void SetBold(bool bold);

	void SetFont(string name, bool bold, bool italic, float size, bool underline, bool strikeout);

	void SetFontName(string name, bool update);

	void SetStyle(bool bold, bool italic, float size, bool update);

	void SetDecoration(bool underline, bool strikeout, bool update);

	void SetDecoration(bool underline, bool update);

	void SetItalic(bool italic, bool update);

	void SetSize(float size, bool update);

	void SetEntry(Entry entry, bool update);

	void SetVisibility(bool visible, bool update);

	void SetEmbedding(bool embed, bool update);

	void SetSpacing(float spacing, bool update);

	void SetRotation(int rotation, bool update);

	void SetScale(float scale, bool update);

	rzd CreateFont(string name, float size, FontStyle style);
}
[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IEventFactory2
{
	[DomProperty("createEvent")]
	ErrorInfo CreateEvent(string eventType);
}
internal interface IBorderDrawer
{
	void DrawBorder(int side, Color color, float width);
}
internal interface IPropertyProvider
{
	phx GetContext();
}
internal interface IActionHandler
{
	void HandleAction(erl action);
}
internal interface IStringProvider : IStreamSource
{
	string GetString();
}
internal interface IStreamProcessor
{
	int ProcessStream(int streamId, ISubscriptionOptions options);
}
internal interface IAsyncHandler : IEventBase
{
	void OnComplete(object sender, IRangeInfo range);

	void OnProgress(object sender, int current, int total, IRangeInfo range);
}
internal interface IResettable
{
	void Reset();
}
internal interface ITryParser : IGlyphLookup
{
	bool CanParse(uxx input);

	bool TryParseAt(uxx input, ref int position, int end);
}
/// <summary>
/// Elements are short values reachable through two indexers, one taking an int index and one a long
/// index. The long form allows positions beyond int.MaxValue where an implementation supports them.
/// </summary>
internal interface IIntegerBuffer : ICounted
{
	short this[int index] { get; set; }

	short this[long index] { get; set; }
}
internal interface IDocumentSaver3 : IDisposable
{
	void Save(DraneZo.SaveOptions options);

	void Write(DraneZo.SaveOptions options);
}
internal interface IConverterProvider
{
	FontPair CreateConverter(gkv source);
}
internal interface IImageDrawer : ITypeDescriptor
{
	bool CanDraw(IPropertyMap properties, Image image);

	void DrawImageRect(IPropertyMap properties, Image image, Rectangle bounds);
}
internal interface IObjectNode
{
	IObjectNode GetNextNode();

	IDocumentContainer GetNamespace();

	string GetLocalName();

	ICryptoHandler GetOwnerDocument();

	IDocumentCollection GetChildNodeList();

	IAttributeMap GetPrefix();
}
/// <summary>
/// GetElements returns the matrix as a float array. Multiply has a second overload taking
/// System.Drawing.Drawing2D.MatrixOrder, so a caller can choose whether the other matrix is applied
/// before or after this one.
/// </summary>
internal interface IMatrixTransform
{
	float GetScaleX();

	float GetShearY();

	float GetScaleY();

	float GetTranslateX();

	float GetTranslateY();

	float GetRotation();

	float[] GetElements();

	IMatrixTransform Duplicate();

	void Invert();

	void ResetTransform();

	void Multiply(IMatrixTransform matrix);

	void Multiply(IMatrixTransform matrix, MatrixOrder order);

	void Translate(float offsetX, float offsetY);

	void SetElements(IMatrixTransform matrix);

	/// <summary>
	/// The six values are the a, b, c, d, tx and ty entries of a 2D affine matrix, in that order.
	/// For example, (1, 0, 0, 1, 5, 10) describes a pure translation by 5 and 10.
	/// </summary>
	void SetElements(float a, float b, float c, float d, float tx, float ty);

	void TransformPoint(float x, float y, out float resultX, out float resultY);

	void TransformVector(float x, float y, out float resultX, out float resultY);

	void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}
internal interface IDocumentElement2
{
	void SetOpacity(double opacity);

	void SetPaint(IBoxMetrics2 paint);

	IDocumentElement GetBorder();

	void Apply();

	aazp GetStyleInfo();
}
/// <summary>
/// All fields are public and mutable. Delimiter is a char, so an unset token holds '\0' there,
/// while Text and Value stay null and Line and Column stay 0.
/// </summary>
internal sealed class TokenInfo
{
	public string Text;

	public int Type;

	public char Delimiter;

	public int Line;

	public int Column;

	public string Value;
}
internal interface IFlagged2
{
	bool IsEnabled();
}
internal interface INodeTree2 : INodeDocument, IStyledNode, PdfObject, IObjectNode, IRangeAccessor
{
	bool IsLeaf();

	INodeTree2 GetParent();

	INodeTree2 GetNext();

	INodeTree2[] GetChildren();

	IList<INodeTree2> GetChildList();
}
internal interface INamedCollection2 : IDocumentCollection, PdfObject, IObjectNode, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	ILabelledValue GetNames();

	INamedNodeMap GetNamespaceMap();

	IMetadataRecord GetTypeDefinition();
}
internal interface IResourceManager : ISiblingTree, IScopeNode
{
	sbo<string, string> GetStringMap();

	sbo<int, IItemSource> GetPageMap();

	sbo<string, IPropertyTable> GetResourceMap();

	List<IPropertyTable> GetResourceList();

	List<IPageTree> GetTemplateList();

	IPropertyTable GetResource(IStyledNode node);
}
/// <summary>
/// Data is a reference to an array, so copying an ImageData2 reference or assigning Data elsewhere
/// shares the same bytes instead of duplicating them.
/// </summary>
internal sealed class ImageData2
{
	public byte[] Data;
}
internal interface IPathBuilder8
{
	abh CreatePath(bool closed);

	bool IsClosed();

	abh BuildPath(ueg<int, Dictionary<int, List<IFilterTarget>>> segments, Dictionary<int, IFilterTarget> points, bool closed);

	void ConnectPoints(IFilterTarget start, IFilterTarget end);
}
/// <summary>
/// Members are numbered implicitly, so Subscript is 0. An unassigned ScriptPosition field therefore
/// reads as Subscript, not Regular.
/// </summary>
internal enum ScriptPosition
{
	Subscript,
	Superscript,
	Regular
}
internal interface IByteSerializer
{
	byte[] Serialize(hsj value);
}
internal interface IPageTreeNode : IPageNode
{
	List<IPageNode> GetChildPages();

	List<IFieldSource> GetFields();

	List<IFieldSource> GetFields(smu filter);

	List<IResourceHolder> GetLinks();
}
[ComVisible(true)]
[InteropMarker]
[Restricted]
[ComVersion(ComVersion.Version3)]
internal interface IComputedStyleProvider : IDocumentHost
{
	/// <summary>
	/// Both overloads share the exposed name "getComputedStyle". The one-argument form takes no
	/// pseudo-element string.
	/// </summary>
	[DomProperty("getComputedStyle")]
	ICssStyleDeclaration GetComputedStyle(ElementRef element);

	[DomProperty("getComputedStyle")]
	ICssStyleDeclaration GetComputedStyle(ElementRef element, string pseudoElement);
}
internal interface IVectorRenderer
{
	void DrawPath(float[] coordinates, SampleCallback callback, xdk options);
}
internal interface IListHolder
{
	int GetCount();

	ILayoutMetrics GetIterator();

	MarkerInfo Combine(MarkerInfo[] markers, ihv mode);

	bool HasItems();
}
/// <summary>
/// GetCurveData returns a pair of jagged arrays. Each element pairs an (int, float, int) triple
/// with a (yoh, float, Color) triple, and SetCurveData takes the same shape back.
/// </summary>
internal interface ICurveStore : INodeCursor, IDataReader, IDisposable
{
	Tuple<Tuple<Tuple<int, float, int>, Tuple<yoh, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<yoh, float, Color>>[][]> GetCurveData();

	void SetCurveData(Tuple<Tuple<Tuple<int, float, int>, Tuple<yoh, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<yoh, float, Color>>[][]> curveData);

	List<IDataReader> GetItems();

	void SetItems(List<IDataReader> items);

	float[] GetWeights();

	void SetWeights(float[] weights);

	float[] GetOffsets();

	void SetOffsets(float[] offsets);

	float[] GetScales();

	void SetScales(float[] scales);

	int GetIndex();

	void SetIndex(int index);

	int GetCapacity();

	void SetCapacity(int capacity);

	Tuple<int, qgl> GetPair();

	void SetPair(Tuple<int, qgl> pair);
}
internal interface IStreamWriter2
{
	void SetPosition(int position);

	void SetValue(int index, double value);

	void SetName(string name);

	pdy GetResult();
}
internal interface IStyleSheetCollection : IStyleSheetList, IEnumerable<CSSStyleSheet>, IEnumerable
{
	bool HasEntries();

	void Add(CSSStyleSheet sheet);

	void Remove(CSSStyleSheet sheet);
}
internal interface ICharacterMapper
{
	string GetName();

	string GetPath();

	List<string> GetNames();

	string GetTitle();

	nfr GetMetrics();

	int GetAdvance(int glyph);

	int GetKerning(int glyph);

	int GetWidth(int glyph);

	int GetHeight(int glyph);

	int GetAscent(int glyph);

	int GetDescent(int glyph);

	int GetGlyphId(int code);

	int GetKerningPair(int first, int second);

	int[] GetGlyphIds();

	bool IsFixedPitch();

	Dictionary<int, Dictionary<int, int>> GetKerningTable();
}
internal interface IMeasurer
{
	double Measure(IParser parser);
}
/// <summary>
/// The transform getters take an xrm space argument, so a caller asks for the forward or the
/// inverse mapping for a particular coordinate space. Nearly every other member returns one piece
/// of the current graphics state.
/// </summary>
[ComVersion(ComVersion.Version2)]
internal interface IRenderingContext : IDisposable
{
	ata GetCurrentState();

	ata GetSavedState();

	IFill GetTransform(xrm space);

	IFill GetInverseTransform(xrm space);

	IShapeStyle2 GetBounds();

	Result GetFillColor();

	Result GetStrokeColor();

	jih GetDash();

	float GetLineWidth();

	aiq GetLineJoin();

	Result GetBackgroundColor();

	float[] GetDashArray();

	Result GetTextColor();

	Result GetShadowColor();

	Result GetBorderColor();

	Result GetHighlightColor();

	Result GetOverlayColor();

	Result GetGridColor();

	Result GetCaretColor();

	Result GetSelectionColor();

	Result GetHoverColor();

	Result GetFocusColor();

	Result GetDisabledColor();

	CssValue GetPaths();

	Result GetAccentColor();

	float GetOpacity();

	float GetMiterLimit();

	float GetFlatness();

	CssValue GetSegments();

	OperatorNode GetFontDescriptor();

	OperatorNode GetFontFile();

	OperatorNode GetFontProgram();

	CssValue GetGlyphs();

	ggl GetBlendMode();

	CssValue GetClipPaths();

	CssValue GetOperators();

	CssValue GetResources();
}
/// <summary>
/// The values are separate bits marked with the Flags attribute, so both can be set at once:
/// EmbeddedProfile | UseWithEmbeddedDataOnly is 3.
/// </summary>
[Flags]
internal enum ProfileFlags : uint
{
	EmbeddedProfile = 1u,
	UseWithEmbeddedDataOnly = 2u
}
internal interface INameNormalizer
{
	string Normalize(string name);
}
internal interface IShortReceiver
{
	void SetShortValue(short value);
}
internal interface IResourceNames
{
	void SetSourceName(string name);

	void SetTargetName(string name);
}
internal interface IResultProvider2
{
	IFill GetResult();
}
/// <summary>
/// Copying this struct copies the Characters reference, not the array, so two copies share one
/// array while each keeps its own Character. In a default instance Characters is null.
/// </summary>
internal struct CharBuffer
{
	public char Character;

	public char[] Characters;
}
internal interface INodeLinker
{
	INodeLinker GetRoot();

	void AppendChild(INodeLinker child);

	INodeLinker RemoveFirstChild();

	void InsertBefore(INodeLinker node);

	void SetAttribute(INodeAcceptor attribute);
}
internal interface IStringFlags
{
	bool IsAvailable();

	bool IsValid();

	void SetKey(string key);

	void SetValueText(string text);
}
/// <summary>
/// A subclass reports through CanCompute whether it handles a given xgh operand. Compute then
/// produces a double from the incoming value and the left and right operands.
/// </summary>
internal abstract class Evaluator
{
	public abstract bool CanCompute(xgh operand);

	public abstract double Compute(double value, xgh left, xgh right);
}
internal interface INamedValue2
{
	string GetIdentifier();
}
internal interface ICollectionWrapper : IFactoryBase, IOptionReader
{
	object CreateValue<T>();

	object CreateMap<TKey, TValue>();

	int IndexOfValue(int value);

	bool ContainsValue(int value);

	bool ContainsItem(int item);

	void RemoveItem(int item);

	object GetValue();
}
internal interface ITextWriter2
{
	void Write(IDocumentContext2 context, uint code);

	void Write(IDocumentContext2 context, uint code, Matrix2 matrix);

	void Write(IDocumentContext2 context, FilterStep step);

	void Write(IDocumentContext2 context, FilterStep step, Matrix2 matrix);

	void Write(IDocumentContext2 context, FilterStep step, xke options, Matrix2 matrix);

	void WriteAll(IDocumentContext2 context, FilterStep step, xke options, Matrix2 matrix);
}
[ComVisible(true)]
[ComVersion(ComVersion.Version3)]
internal interface IColorStroke
{
	Color GetColor();

	void SetColor(Color color);

	float GetStrokeWidth();

	void SetStrokeWidth(float width);
}
internal interface IPaintTarget
{
	void Begin();

	void Draw(INumericProvider provider);

	void End();
}
/// <summary>
/// The members are numbered implicitly from Plus = 0 to NullishCoalescing = 24, 25 in all. Any
/// stored numeric value depends on this order, and inserting a member shifts every later number.
/// The names match the JavaScript binary operators, including ===, &gt;&gt;&gt;, **, in, instanceof
/// and ??.
/// </summary>
internal enum BinaryOperator
{
	Plus,
	Minus,
	Times,
	Divide,
	Modulo,
	Equal,
	NotEqual,
	Greater,
	GreaterOrEqual,
	Less,
	LessOrEqual,
	StrictlyEqual,
	StrictlyNotEqual,
	BitwiseAnd,
	BitwiseOr,
	BitwiseXor,
	LeftShift,
	RightShift,
	UnsignedRightShift,
	InstanceOf,
	In,
	LogicalAnd,
	LogicalOr,
	Exponentiation,
	NullishCoalescing
}
/// <summary>
/// The members are numbered implicitly from X = 0 to LineHeightCorrection = 42, 43 in all.
/// Inserting or reordering a member changes the number of every member after it, and
/// default(StyleProperty) is X.
/// </summary>
internal enum StyleProperty
{
	X,
	Y,
	LeftMargin,
	FirstLineLeftMargin,
	RightMargin,
	TopMargin,
	BottomMargin,
	Width,
	Height,
	FontFace,
	FontSize,
	FontStyle,
	HorizontalAlignment,
	VerticalAlignment,
	LineInterval,
	TabPosition,
	ListNumberPosition,
	ListTextPosition,
	ListLevel,
	ListStartAt,
	ListStyleName,
	ListNumberFormat,
	Color,
	CellSpacing,
	Font,
	ZId,
	TabsPositions,
	FirstLineHeight,
	Superscript,
	WordSpacing,
	LetterSpacing,
	ElementID,
	Invisible,
	YScale,
	LayerId,
	LayerAngle,
	OverflowHeight,
	ShiftY,
	CorrectionY,
	BaseLine,
	Highlight,
	Right,
	LineHeightCorrection
}
internal interface IEncodedData : IStreamSource
{
	byte[] GetBytes();
}
/// <summary>
/// Each method follows the Try pattern, returning success as a bool and the parsed xpi through the
/// out parameter. One overload also accepts a password string, and TryDecode is a separate entry
/// point.
/// </summary>
internal interface IDataParser
{
	bool TryParse(byte[] data, out xpi result);

	bool TryParse(byte[] data, string password, out xpi result);

	bool TryDecode(byte[] data, out xpi result);
}
internal interface IPageNode
{
	IPageTreeNode GetPageTree();

	qtw GetResources();

	IResourceHolder GetDefaultResource();

	DraneZo.Page GetPage();

	IResourceManager GetDocument();

	IItemSource GetMetadata();

	IFieldSource GetAnnotation(smu key);

	List<ITextOperator> GetFormFields();
}
[InteropMarker]
[DomProperty("Console")]
internal interface IConsoleLogger
{
	[DomProperty("log")]
	void Log(object[] args);
}
/// <summary>
/// The numbers match System.Drawing.Drawing2D.SmoothingMode member for member (Invalid -1, Default
/// 0, HighSpeed 1, HighQuality 2, None 3, AntiAlias 4). A cast between the two enums therefore
/// keeps the same-named mode.
/// </summary>
internal enum RenderQuality
{
	Invalid = -1,
	Default,
	HighSpeed,
	HighQuality,
	None,
	AntiAlias
}
internal interface IDescribed2
{
	string GetDescription();
}
[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSKeyframeRule")]
[ComVersion(ComVersion.Version3)]
internal interface ICssKeyframeRule : ICssRule
{
	string KeyText { get; }

	ICssStyleDeclaration Style { get; }
}
internal interface IStreamHolder
{
	Stream GetStream();

	void SetStream(Stream stream);
}
/// <summary>
/// The host bundles document access with saving, encryption, signing and validation. Save and
/// Encrypt each come in path, Stream and parameterless or options forms. As an IDisposable it
/// belongs in a using block or an explicit Dispose call.
/// </summary>
internal interface IPdfDocumentHost : IDisposable
{
	IDocumentWriter5 GetSettings();

	IPdfElement GetDocumentInfo();

	IRangeAccessor GetPageCollection();

	IMetadataRecord GetCatalog();

	bool IsEncrypted();

	void SetEncrypted(bool encrypted);

	double GetVersion();

	IBrushList GetCertificate();

	xlq GetSignatures();

	void Encrypt(string outputFile);

	void Encrypt(string userPassword, string ownerPassword, DraneZo.Security.ICustomSecurityHandler securityHandler);

	void Save();

	void Save(DraneZo.SaveOptions options);

	void Save(string outputFile);

	void Save(string outputFile, DraneZo.SaveOptions options);

	void Save(Stream output);

	void Save(Stream output, DraneZo.SaveOptions options);

	/// <summary>
	/// Both overloads report the verdict as a bool and the details through the out
	/// ValidationResult. The second overload adds one specific X509Certificate2 alongside the
	/// certificate list.
	/// </summary>
	bool Validate(SignatureContext context, IBrushList certificates, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

	bool Validate(SignatureContext context, X509Certificate2 certificate, IBrushList certificates, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

	/// <summary>
	/// The signing certificate is supplied either as a Stream with its password or as an
	/// X509Certificate2 already loaded. Both overloads name the target field first.
	/// </summary>
	void Sign(string fieldName, SignatureContext context, SigningContext signing, Stream certificate, string password);

	void Sign(string fieldName, SignatureContext context, SigningContext signing, X509Certificate2 certificate);

	void SetPasswords(string userPassword, string ownerPassword, string newOwnerPassword);

	void Optimize();

	void Encrypt(Stream output);

	void Encrypt(Stream output, string password, DraneZo.Security.ICustomSecurityHandler securityHandler);

	void Shutdown();

	Stream GetOutputStream();

	IDocumentCollection GetRootNode();
}
internal interface IBounds
{
	double GetLeft();

	double GetTop();

	double GetRight();

	double GetBottom();
}
internal interface IDocumentNode4 : IElementContainer, IDocumentNode2, IStyledNode, PdfObject, IObjectNode
{
	IBrushList GetDocumentState();

	IDocumentCollection GetParentNode2();

	IStyleMap GetStyleMap();
}
/// <summary>
/// GetLabel is internal abstract, so only subclasses inside the same assembly can override it, and
/// every concrete subclass must.
/// </summary>
internal abstract class ContentBase : IPainter
{
	internal abstract string GetLabel();
}
