/*
 * Declares shared types with no executable logic: enumerations of states, kinds and numeric codes,
 * interfaces for other classes to implement, two abstract base classes, and two plain data
 * holders. No member has a body, so these types hold no shared state and impose no call order of
 * their own. They fix the names, signatures and numeric values that callers and implementers agree
 * on. Several enums rely on their numeric values, so adding, removing or reordering members can
 * change what a stored or cast value means.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Members take implicit values from 0 upward in declaration order, so Data is 0 and is what
/// default(TokenizerState) yields. Inserting or moving a member renumbers every member after it,
/// which breaks any value that was saved or compared as an integer.
/// </summary>
internal enum TokenizerState
{
	Data,
	TagOpen,
	TagName,
	SelfClosingStartTag,
	EndTagOpen,
	BeforeAttributeName,
	AttributeName,
	AfterAttributeName,
	BeforeAttributeValue,
	AttributeValueUnquoted,
	AttributeValueSingleQuoted,
	AttributeValueDoubleQuoted,
	AfterAttributeValueQuoted,
	BogusComment,
	MarkupDeclarationOpen,
	CommentStart,
	Comment,
	CommentStartDash,
	CommentEndDash,
	CommentEnd,
	CommentEndBang,
	Doctype,
	BeforeDoctypeName,
	DoctypeName,
	AfterDoctypeName,
	BogusDoctype,
	AfterDoctypePublicKeyword,
	BeforeDoctypePublicIdentifier,
	DoctypePublicIdentifierDoubleQuoted,
	DoctypePublicIdentifierSingleQuoted,
	AfterDoctypePublicIdentifier,
	BetweenDoctypePublicAndSystemIdentifiers,
	AfterDoctypeSystemKeyword,
	BeforeDoctypeSystemIdentifier,
	DoctypeSystemIdentifierDoubleQuoted,
	DoctypeSystemIdentifierSingleQuoted,
	AfterDoctypeSystemIdentifier,
	CdataSection,
	CdataSectionBracket,
	CdataSectionEnd,
	Rcdata,
	RcdataLessthanSign,
	RCDATAEndTagOpen,
	RCDATAEndTagName,
	ScriptData,
	ScriptDataLessthanSign,
	ScriptDataEndTagOpen,
	ScriptDataEndTagName,
	ScriptDataEscapeStart,
	ScriptDataEscapeStartDash,
	ScriptDataEscapedDashDash,
	ScriptDataEscaped,
	ScriptDataEscapedDash,
	ScriptDataEscapedLessthanSign,
	ScriptDataEscapedEndTagOpen,
	ScriptDataEscapedEndTagName,
	ScriptDataDoubleEscapeStart,
	ScriptDataDoubleEscaped,
	ScriptDataDoubleEscapedDash,
	ScriptDataDoubleEscapedDashDash,
	ScriptDataDoubleEscapedLessthanSign,
	ScriptDataDoubleEscapeEnd,
	Rawtext,
	PlainText,
	RawtextLessthanSign,
	RawtextEndTagOpen,
	RawtextEndTagName,
	CharacterReferenceState,
	NumericCharacterReferenceState,
	HexadecimalCharacterReferenceStartState,
	DecimalCharacterReferenceStartState,
	HexadecimalCharacterReferenceState,
	DecimalCharacterReferenceState,
	NumericCharacterReferenceEndState,
	CharacterReferenceEndState
}

/// <summary>
/// Data is 0, so a zero-initialized field of this type reads as Data rather than Get or Set.
/// </summary>
internal enum AccessorKind
{
	Data,
	Get,
	Set
}

/// <summary>
/// Because this also extends IDisposable, a resource obtained through this interface can be
/// disposed through the same reference without casting.
/// </summary>
internal interface INamedResource : IPaint, IDisposable
{
	string GetResourceName();
}

/// <summary>
/// Enumerating an implementer with foreach yields KeyValuePair&lt;string, IStreamObject&gt;
/// entries, so each key comes with its stream object. The typed accessors sit alongside that
/// generic key view.
/// </summary>
internal interface IDocumentDictionary : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	ShadingType2 GetCatalog();

	IImageProcessor GetPages();

	IDataSource2 GetInfo();

	IAxisRange GetRange();

	IFlagValue GetFlag();
}

/// <summary>
/// None of the four accessors has a default implementation, so each derived class must override all
/// of them. The class itself cannot be instantiated.
/// </summary>
internal abstract class ColorValueBase : SequenceCursor
{
	public abstract CborKind GetColorSpace();

	public abstract int GetComponentCount();

	public abstract double GetScale();

	public abstract string GetLabel();
}

internal interface IGraphicsCanvas2
{
	LayoutNode13 GetLayout();

	void DrawText(ByteBuffer input, double x_pos, double y_pos, string str, double width, double height);

	void Fill(IPropertySetter simpleBuffer);

	void Stroke(PathData page);

	ContentPainter2 GetTransform();
}

internal interface IMeasurable2
{
	int GetWidth();

	double GetRatio();

	int Measure(Argument2 rect);
}

[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface ITimeSpanHolder
{
	TimeSpan GetElapsed();

	void SetElapsed(TimeSpan ts);
}

/// <summary>
/// Bytes is null until assigned. Being a public array field, it can be replaced or changed element
/// by element by any code holding the instance.
/// </summary>
internal sealed class DataBlock4
{
	public byte[] Bytes;
}

internal interface IPathRenderer
{
	void DrawImageAt(StyledElement3 img, StyledElement3 maskImg, ContentWriter7 cms, PointF offset, SizeF dstSize);
}

internal interface IGraphicsPainter : IDisposable
{
	void PaintPath(Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}

[Scriptable]
[Tag("DOMRectList")]
internal interface IDomRectList
{
	/// <summary>
	/// Length5 is a uint and GetItem takes a uint index, so a negative index cannot be passed
	/// without an explicit cast.
	/// </summary>
	[Tag("length")]
	uint Length5 { get; }

	[Tag("item")]
	IDomRect GetItem(uint index);
}

[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface IStringList : IEnumerable<string>, IEnumerable
{
	string GetTextValue();

	long GetLength();

	/// <summary>
	/// The indexer takes an int while GetLength returns a long, so callers walking the full length
	/// must narrow the count to int before indexing.
	/// </summary>
	string this[int index] { get; }

	void Add(string include);

	void Remove(string exclude);
}

internal interface IResourceProvider2
{
	IntRegistry GetRegistry();
}

internal interface ITextRenderer
{
	void SetPosition(float x, float y);

	void BeginText();

	void SetFont(ItemSettings font, float size, FontStyle style, string text);

	void EndText();

	void ShowText(string type);

	void NewLine();

	void ShowTextInRect(RectangleF rect, ColorValue9 color, string text);

	void ShowImage(EditableImage image, string name);
}

/// <summary>
/// Every value is given explicitly rather than by position, so members can be reordered without
/// changing any value. Each value fits in a 32-bit int.
/// </summary>
internal enum IccTagSignature
{
	AtoB0Tag = 1093812784,
	AtoB1Tag = 1093812785,
	AtoB2Tag = 1093812786,
	/// <summary>
	/// BlueColorantTag and BlueMatrixColumnTag share one value, as do the Green and Red pairs
	/// below. The paired names therefore compare equal, and converting that value back to a name
	/// with Enum.ToString can return either one.
	/// </summary>
	BlueColorantTag = 1649957210,
	BlueMatrixColumnTag = 1649957210,
	BlueTrcTag = 1649693251,
	BtoA0Tag = 1110589744,
	BtoA1Tag = 1110589745,
	BtoA2Tag = 1110589746,
	CalibrationDateTimeTag = 1667329140,
	CharTargetTag = 1952543335,
	ChromaticAdaptationTag = 1667785060,
	ChromaticityTag = 1667789421,
	ColorantOrderTag = 1668051567,
	ColorantTableTag = 1668051572,
	ColorantTableOutTag = 1668050804,
	ColorimetricIntentImageStateTag = 1667852659,
	CopyrightTag = 1668313716,
	CrdInfoTag = 1668441193,
	DataTag = 1684108385,
	DateTimeTag = 1685350765,
	DeviceMfgDescTag = 1684893284,
	DeviceModelDescTag = 1684890724,
	DeviceSettingsTag = 1684371059,
	DtoB0Tag = 1144144432,
	DtoB1Tag = 1144144433,
	DtoB2Tag = 1144144434,
	DtoB3Tag = 1144144435,
	BtoD0Tag = 1110590512,
	BtoD1Tag = 1110590513,
	BtoD2Tag = 1110590514,
	BtoD3Tag = 1110590515,
	GamutTag = 1734438260,
	GrayTrcTag = 1800688195,
	GreenColorantTag = 1733843290,
	GreenMatrixColumnTag = 1733843290,
	GreenTrcTag = 1733579331,
	LuminanceTag = 1819635049,
	MeasurementTag = 1835360627,
	MediaBlackPointTag = 1651208308,
	MediaWhitePointTag = 2004119668,
	NamedColor2Tag = 1852009522,
	OutputResponseTag = 1919251312,
	PerceptualRenderingIntentGamutTag = 1919510320,
	Preview0Tag = 1886545200,
	Preview1Tag = 1886545201,
	Preview2Tag = 1886545202,
	PrintConditionTag = 1886675822,
	ProfileDescriptionTag = 1684370275,
	ProfileSequenceDescTag = 1886610801,
	ProfileSequceIdTag = 1886611812,
	Ps2Crd0Tag = 1886610480,
	Ps2Crd1Tag = 1886610481,
	Ps2Crd2Tag = 1886610482,
	Ps2Crd3Tag = 1886610483,
	Ps2CsaTag = 1886597747,
	Ps2RenderingIntentTag = 1886597737,
	RedColorantTag = 1918392666,
	RedMatrixColumnTag = 1918392666,
	RedTrcTag = 1918128707,
	SaturationRenderingIntentGamutTag = 1919510322,
	ScreeningDescTag = 1935897188,
	ScreeningTag = 1935897198,
	TechnologyTag = 1952801640,
	UcrBgTag = 1650877472,
	ViewingCondDescTag = 1987405156,
	ViewingConditionsTag = 1986618743
}

internal interface ICollectionSource : IMutableNodeList, IStreamObject, IEnumerable<IStreamObject>, IEnumerable, DocumentContext
{
	IPageContext GetEnumerator2();

	FilterKind GetFirst();
}

internal interface IPointSample
{
	float GetRed();

	char GetCode();

	float GetBlue();
}

internal interface IEntryAcceptor
{
	void Accept(Host p0);
}

internal interface IIndexedStore
{
	void SetItem(int index, Value2 val, bool b);

	Value2 GetItem(int index);
}

[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface IColorProfile2
{
	ColorSpace2 GetProfileSpace();

	float[] GetRange();

	float GetThreshold();

	RgbaColor2 GetColorSpace();

	string Describe(bool first, bool second, int count);
}

/// <summary>
/// Any is 0 and is therefore the default value of this type.
/// </summary>
internal enum DisplayMode3
{
	Any,
	Block,
	Flow
}

/// <summary>
/// Numbering starts at 1, so default(FillRule2) is 0, which matches neither named member. A switch
/// over this type sees 0 for any field that was never assigned.
/// </summary>
internal enum FillRule2
{
	Alternate = 1,
	Winding = 2
}

/// <summary>
/// Resources and GetResources have the same return type, but nothing here requires them to return
/// the same instance.
/// </summary>
internal interface IPageContent2
{
	DraneZo.OperatorCollection Contents { get; }

	DraneZo.Resources Resources { get; }

	DraneZo.Resources GetResources();
}

internal abstract class ContentWriterBase
{
	public abstract void WriteXml(ContextBag context, XmlDocument document, string name);

	public abstract bool CanWrite(IDocumentWriter2 writer);

	public abstract string GetFormat();
}

internal interface IOperatorSource
{
	ConfigEntry4[] GetOperators(ResourceKind2 kind);
}

internal interface ITextSerializer
{
	/// <summary>
	/// The Serialize overloads return text. WriteTo and the Write overloads send output to a
	/// TextWriter the caller supplies instead. Both families vary by an ITimedValue options object,
	/// a doNotStoreSchema flag, or a ReportSection2 mapping.
	/// </summary>
	string Serialize(Node4 input);

	string Serialize(Node4 input, ITimedValue options);

	string Serialize(Node4 input, bool doNotStoreSchema);

	string Serialize(Node4 input, ITimedValue options, bool doNotStoreSchema);

	string SerializeToString(Node4 input, ReportSection2 mapping);

	void WriteTo(Node4 input, TextWriter writer);

	void Write(Node4 input, TextWriter writer, ITimedValue options);

	void Write(Node4 input, TextWriter writer, bool doNotStoreSchema);

	void Write(Node4 input, TextWriter writer, ITimedValue options, bool doNotStoreSchema);

	void Write(Node4 input, TextWriter writer, ReportSection2 mapping);
}

internal interface IFilterFactory
{
	DisposableBase3 CreateFilter(NameTable5 nameTable);

	DisposableBase3 CreateNodeWithKind(NameTable5 nameTable, LogSinkBase sink);

	DisposableBase3 CreateNodeFromParts(Document4 document, string name, NameTable5 nameTable, LogSinkBase sink);
}

/// <summary>
/// No is 0, so a field of this type that was never assigned holds No.
/// </summary>
internal enum QuoteStyle
{
	No,
	Single,
	Double
}

[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Interface)]
internal interface IFileInfo2 : IBlobHandle
{
	string Name { get; }

	long LastModified { get; }
}

/// <summary>
/// The underlying type is stated as int. Members run from Normal = 0 to Luminosity = 15 in
/// declaration order, so any value above 15 is not a named mode.
/// </summary>
internal enum BlendMode2 : int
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

internal interface IBuffer<T> : IEnumerable<T>, IEnumerable
{
	void Push(T input);

	T Pop();
}

/// <summary>
/// Most members take or return plain object, so the compiler cannot check which kinds of object
/// each method accepts. Callers and implementers must agree on those kinds themselves.
/// </summary>
internal interface IObjectStore
{
	object GetValue(Token2 size);

	object GetCopy(object secret);

	object GetOwner(object array);

	object GetDefault();

	object Transform(IMatrixView instance, Token2 size, Token2 offset, ScriptException2 order);

	bool Contains(object array);

	void Assign(object dst, object src);

	object Combine(object first, object second);

	object Resolve(object value);

	int GetSize(object array);

	object Combine(Token2 token, object value);

	object GetValueAt(int index, Token2 size);

	object GetValueAt(int index, Token2 size, string name);

	object GetValueByName(int index, string name);

	int GetIndex(object array);

	void SetIndex(object row, int rowIdx);

	string GetText(object row);

	void SetText(object row, string array);

	Token2 GetKey(object arrays);

	void Replace(object arrays, Token2 size, Token2 newSize);

	int GetDepth(object arrays);

	int GetRank(object array);

	object GetElement(object array, int index);

	void SetElement(object array, int index, object value);

	object GetSlot(object array, int index);

	int GetFlags(object array);

	object GetParent(object array);

	void Link(object dst, object src);

	int GetHash(object array);

	void SetHash(object array, int size);

	void SetRange(object arrayStart, int oldConstraint, int newConstraint, object val);
}

internal interface ITypeResolver2
{
	/// <summary>
	/// Follows the Try pattern: the bool result reports success and the resolved object comes back
	/// through the out parameter. C# requires implementations to assign that out value on every
	/// return path, including failure. The feed delegate maps a source and a type to an object and
	/// is available to the implementation.
	/// </summary>
	bool TryResolve(IStyleSource binInfo, Type pointerType, Func<IStyleSource, Type, object> feed, out object mediaTypeHeaderValue);
}

/// <summary>
/// This is a mutable struct, so assignment and passing by value copy all four ints. Changing X on a
/// copy leaves the original unchanged, and the default value has all four fields at 0.
/// </summary>
internal struct Point4
{
	public int X;

	public int Y;

	public int Z;

	public int Alpha;
}

internal interface ISignatureVerifier : IDisposable
{
	bool VerifySignature(byte[] subject, byte[] pattern);

	DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

	int GetKeySize();
}

internal interface IDocumentPartFactory
{
	FontCatalog GetFonts();

	PartCollection GetParts();

	StateHolder5 GetForms();

	ValueStack3 GetPages();

	ActionCollection GetActions();

	ILogger2 GetOutlines();

	void ProcessPath(BufferChain chain);
}
