/// <summary>
/// Declares shared contracts and plain data types for the program. The contracts cover a script
/// context, DOM- and CSS-style objects whose members are tagged with lowercase script names such as
/// getComputedStyle and insertRule, element trees, rendering, fonts, streams, compression and
/// logging. Enums, small field holders and delegates round this out. No member here has a body, so
/// all behaviour lives in implementers and callers, and these declarations fix only signatures,
/// enum numbers and field layouts. Several interfaces share the bases IMarkupList, IPdfElement and
/// IDocumentItem, so one object can serve as a list, an element and a document item at once.
/// </summary>
internal interface IScriptContext
{
	ScriptInvoker GetInvoker();
	void SetValue(string name, object value);
	bzt GetProperty(string name, bbv scope);
	void InvokeMember(object target, object member, object[] arguments);
	object CallFunction(bzt function, bbv scope);
	object CallFunction(string name, bbv scope);
	ml GetGlobalScope();
	ml GetScope(string name);
	string ResolveName(string name);
	string ResolveType(string name);
	tyq<T> CreateInstance<T>();
}

internal interface INamedValue
{
	string GetName();
}

internal interface IElementVisitor
{
	void Visit(acn element);
}

/// <summary>
/// Both lookups return a bool and take their result by ref rather than out, so the caller must
/// assign the variable before the call, and it keeps that earlier value if an implementation never
/// writes it.
/// </summary>
internal interface IKeyLookup
{
	bool TryGetKey(bie element, ref jii key);
	bool TryGetValue(bie element, ref bfb value);
}

[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[rrg]
[spp(xhe.All)]
internal interface IComputedStyleProvider : pkz
	{
	/// <summary>
	/// Both overloads carry the same script name, so the one-argument form and the form with a
	/// pseudo-element string are two shapes of one exposed call.
	/// </summary>
	[fuv("getComputedStyle")]
	mch GetComputedStyle(bie element);

	[fuv("getComputedStyle")]
	mch GetComputedStyle(bie element, string pseudoElement);
	}

internal interface IMathConverter
{
	double ToDouble(tkr value);
	dju Convert(dju value);
}

/// <summary>
/// Every member is get-only, so code holding this interface can read the four measurements and the
/// result but never set them through it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[fuv("SVGFilterPrimitiveStandardAttributes")]
[spp(xhe.All)]
internal interface ISvgFilterPrimitiveAttributes
	{
	[fuv("x")]
		nkm X
		{
			get;
		}

	[fuv("y")]
		nkm Y
		{
			get;
		}

	[fuv("width")]
		nkm Width
		{
			get;
		}

	[fuv("height")]
		nkm Height
		{
			get;
		}

	[fuv("result")]
		ktp Result
		{
			get;
		}
	}

[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[rrg]
[spp(xhe.All)]
internal interface ISvgPointList
	{
	/// <summary>
	/// Points and AnimatedPoints share one type and are both read-only here, so callers get two
	/// views of the same kind of value.
	/// </summary>
	[fuv("points")]
		gnp Points
		{
			get;
		}

	[fuv("animatedPoints")]
		gnp AnimatedPoints
		{
			get;
		}
	}

/// <summary>
/// Both fields are public and stay null until assigned, and the class does not keep the two arrays
/// the same length, so code reading them in step must check both.
/// </summary>
internal sealed class PackedGlyphData : wwt
{
	/// <summary>
	/// Glyph ids are ushort, so each lies in 0 to 65535.
	/// </summary>
	public ushort[] GlyphIds;

	public kxf[] Glyphs;
}

internal interface IRecordWriter
{
	void WriteRecord(string name, string value, jov options);
	void WriteRecordAsync(string name, string value, jov options);
}

internal interface IIndexedItem
{
	lpx GetOwner();
	int GetIndex();
	void SetIndex(int index);
}

/// <summary>
/// Every concrete subclass must supply GetTagName, because the base declares it abstract with no
/// default.
/// </summary>
internal abstract class StyleNodeBase : bqb
{
	internal abstract string GetTagName();
}

internal interface ILayerCollectionHolder
{
	System.Collections.Generic.IReadOnlyList<yju> GetLayers();
	void SetLayers(System.Collections.Generic.IReadOnlyList<yju> layers);
	System.Collections.Generic.IReadOnlyList<suc> GetAnnotations();
	void SetAnnotations(System.Collections.Generic.IReadOnlyList<suc> annotations);
}

/// <summary>
/// Default is 0, so a FitMode field that was never set reads as Default.
/// </summary>
internal enum FitMode
{
	Default,
	FitHeight,
	FitWidth,
	FitRect
}

/// <summary>
/// The struct constraint limits keys to non-nullable value types such as int or an enum, so no
/// Write overload can receive a null key.
/// </summary>
internal abstract class KeyedValueWriter<T> : egp
where T : struct
{
	public abstract void Write(T key);

	public abstract void Write(T key, System.Collections.Generic.KeyValuePair<string, object> entry);

	public abstract void WriteAll(T key, System.Collections.Generic.KeyValuePair<string, object>[] entries);
}

/// <summary>
/// Enumerating this node yields IPdfElement items through the inherited IEnumerable, which is
/// separate from the value GetChildren2 returns.
/// </summary>
internal interface IMarkupNode : IMarkupList, IPdfElement, System.Collections.Generic.IEnumerable<IPdfElement>, System.Collections.IEnumerable, IDocumentItem
{
	jgj GetChildren2();
	ehf GetParent2();
}

/// <summary>
/// Implementers supply both this typed Format and the object-taking Format from IStringFormatter; a
/// call with a static type of T picks this overload.
/// </summary>
internal interface ITextFormatter<T> : IStringFormatter
{
	string Format(T value, esl options);
}

internal interface IDisposableResource
{
	void Release();
}

/// <summary>
/// MoveNext and Append return the interface itself, so calls can be chained, for example
/// a.Append(b).MoveNext().
/// </summary>
internal interface IXmlNavigator
{
	IXmlNavigator MoveNext();
	IXmlNavigator Append(IXmlNavigator other);
	cmz Read(System.Xml.XmlNode node);
}

/// <summary>
/// RGB is 0, so an unset ColorSpaceKind reads as RGB.
/// </summary>
internal enum ColorSpaceKind
{
	RGB,
	CMYK,
	GRAY
}

internal abstract class ShapeRendererBase
{
	internal abstract ckw CreateShape(ybe source, IShapeFactory factory, bbv scope);
}

/// <summary>
/// Data is 0 and is the default; Get is 1 and Set is 2.
/// </summary>
internal enum AccessorKind
{
	Data,
	Get,
	Set
}

internal abstract class TextRunPropertyWriter
{
	public abstract void WriteProperty(zcf property, System.Xml.XmlNode node);
}

/// <summary>
/// The 26 members take 0 to 25 in declaration order, for example Bold is 1 and ComplexScriptFont is
/// 25; inserting a member in the middle renumbers every later one and changes any stored or cast
/// numbers.
/// </summary>
internal enum TextRunProperty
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

/// <summary>
/// The overload runs by the argument's static type at compile time, so an argument typed as a
/// common base would not reach these specific overloads.
/// </summary>
internal interface IRunPropertyWriter
{
	void WriteProperty(ihd property);
	void WriteProperty(cyz property);
	void WriteProperty(bzd property);
	void WriteProperty(kwv property);
	void WriteProperty(cmr property);
}

internal enum LayoutMode
{
	Block,
	Line
}

/// <summary>
/// The IndexerName attribute makes the indexer appear as a property named Entry to languages
/// without indexer syntax; C# callers still write list[i].
/// </summary>
internal interface IObjectList : System.Collections.Generic.IEnumerable<INamedEntry>, System.Collections.IEnumerable
{
	int GetCount();

	[System.Runtime.CompilerServices.IndexerName("Entry")]
	INamedEntry this[int index]
	{
		get;
	}

	INamedEntry GetByName(string name);
}

/// <summary>
/// Same names and numbers as HashAlgorithmKind2, Sha1 as 0 through Md5 as 4, but a separate type,
/// so moving between them needs a cast that keeps the number.
/// </summary>
internal enum HashAlgorithmKind
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}

internal interface IValueProvider
{
	double GetValue();
}

internal interface IPathBuilder
{
	void Begin(int index);
	void LineTo(int index, double value);
	void AddText(string text);
	bwv Build();
}

internal interface IClosable
{
	void Close();
}

/// <summary>
/// Start is 0 and the default, and Justify is 8; Left, Right, Top and Bottom are separate members
/// from Start and End.
/// </summary>
internal enum CharacterPlacement
{
	Start,
	Center,
	End,
	Left,
	Right,
	Top,
	Bottom,
	Baseline,
	Justify
}

internal interface IEntryCollectionHolder
{
	System.Collections.Generic.List<eym> GetEntries();
	void SetEntries(System.Collections.Generic.List<eym> entries);
}

internal interface IDocumentSection
{
	aavp GetPageSize();
	void Draw(IDrawingContext context);
	string GetTitle();
	zuh GetResource(IResourceKeyProvider key);
	void RegisterResource(IResourceKeyProvider key);
	int GetPageCount();
	kjd GetPage(int index);
}

internal interface INamedEntry
{
	string GetName();
	string GetDescription();
	string GetKind();
	dhh GetData();
}

/// <summary>
/// Each call passes an item together with an int index.
/// </summary>
internal delegate void ItemVisitDelegate(apw item, int index);

/// <summary>
/// CurrentNode is the only settable member, and each movement method returns a node; the walker is
/// also disposable, so holders should dispose it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[fuv("TreeWalker")]
[spp(xhe.All)]
internal interface ITreeWalker : fud, System.IDisposable
	{
	[fuv("currentNode")]
		reu CurrentNode
		{
			get;
			set;
		}

	[fuv("parentNode")]
		reu ParentNode();

	[fuv("firstChild")]
		reu FirstChild();

	[fuv("lastChild")]
		reu LastChild();

	[fuv("previousSibling")]
		reu PreviousSibling();

	[fuv("nextSibling")]
		reu NextSibling();

	[fuv("previousNode")]
		reu PreviousNode();

	[fuv("nextNode")]
		reu NextNode();
	}

internal interface IValueHolder
{
	object GetValue();
}

/// <summary>
/// The byte base keeps each token kind in one byte; 0x00 to 0x0b run without gaps, and Extension
/// takes 0xff, the largest byte, leaving 0x0c to 0xfe unnamed.
/// </summary>
internal enum TokenKind : byte
{
	Unknown = 0x00,
	BooleanLiteral = 0x01,
	EOF = 0x02,
	Identifier = 0x03,
	Keyword = 0x04,
	NullLiteral = 0x05,
	NumericLiteral = 0x06,
	Punctuator = 0x07,
	StringLiteral = 0x08,
	RegularExpression = 0x09,
	Template = 0x0a,
	BigIntLiteral = 0x0b,
	Extension = 0xff
}

/// <summary>
/// The numbering starts at 1, so default(FontVariant), which is 0, matches neither Normal nor
/// SmallCaps.
/// </summary>
internal enum FontVariant
{
	Normal = 1,
	SmallCaps = 2
}

/// <summary>
/// The read-write indexer holds object values and appears as a property named Value outside C#.
/// </summary>
internal interface ITextRunEditor : bbb, axh
{
	object GetRun<T>();
	string GetText(string name);
	void Clear();
	void Select(int start, int length);
	string GetFontName();
	string GetLanguage();
	void SetFontSize(int size);

	[System.Runtime.CompilerServices.IndexerName("Value")]
	object this[int index]
	{
		get;
		set;
	}
}

/// <summary>
/// Compare returns a double rather than an int. The name matches
/// System.Collections.Generic.IComparer&lt;T&gt;, which this code writes with its full namespace,
/// so an unqualified IComparer&lt;T&gt; here means this interface.
/// </summary>
internal interface IComparer<T>
{
	IComparerWithValue<T> GetEnumerator();
	double Compare(ruk<T> x, ruk<T> y);
}

/// <summary>
/// The two overloads differ only in target type; both take a CancellationToken, so callers can stop
/// a render early.
/// </summary>
[spp(xhe.Rendering)]
internal interface IRenderer
{
	void Render(IRenderContext context, System.Threading.CancellationToken cancellationToken, jnd target, ier[] options);
	void Render(IRenderContext context, System.Threading.CancellationToken cancellationToken, lfm target, ier[] options);
}

internal interface IFormField : fsp
{
	jyc GetForm();
	cmz GetName();
	pnj GetParent();
	pnj[] GetChildren();
	bool IsReadOnly();
	void SetParent(pnj parent);
	void SetName(string name);
}

internal interface IImageHolder : kxl, uif, uwm, jv, ukf
{
	DraneZo.XImage GetImage();
}

internal interface ILayoutNode : jgj, qdf, IPdfElement, IDocumentItem, wah
{
	bool IsVisible2();
	ILayoutNode GetFirstChild();
	ILayoutNode GetLastChild();
	ILayoutNode[] GetChildren();
	System.Collections.Generic.IList<ILayoutNode> GetChildList();
}

internal enum ShapeKind
{
	Rectangle,
	Ellipse,
	Line,
	Path
}

[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.All)]
internal delegate void ElementEventHandler(object sender, zva args);

internal interface IContentSource
{
	txk GetContent();
}

/// <summary>
/// Several names share one value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, BestCompression and Level9 are 9. A number such as 6 cannot tell which name was
/// meant.
/// </summary>
internal enum CompressionLevel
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
	Level9 = 9
}

/// <summary>
/// Each write returns a bool, so a caller can learn from the result whether the call succeeded, not
/// from an exception.
/// </summary>
internal interface IByteWriter
{
	bool Write(byte value);
	bool Write(byte[] buffer, int count);
	bool Write(char value);
	bool Write(char[] buffer, int count);
	bool TryRead(byte[] buffer, int count);
	int GetPosition();
	void Copy(byte[] source, byte[] destination);
}

[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.All)]
internal interface ITimeSpanHolder
{
	System.TimeSpan GetDuration();
	void SetDuration(System.TimeSpan duration);
}

internal interface IMatrixHolder : qdf, IPdfElement, IDocumentItem
{
	ujr GetMatrix();
	double[] GetElements();
	double[] GetData();
	int GetRows();
	int GetColumns();
	double[] Multiply(double[] vector);
	double Scale(double value);
}

/// <summary>
/// Info and Debug take a details string, while Error, Warning and Critical take an Exception
/// instead.
/// </summary>
internal interface ILogger : ppl
{
	void LogInfo(object source, string message, string details);
	void LogDebug(object source, string message, string details);
	void LogError(object source, string message, System.Exception exception);
	void LogWarning(object source, string message, System.Exception exception);
	void LogCritical(object source, string message, System.Exception exception);
}

internal interface IPointHolder : IMarkupList, IPdfElement, System.Collections.Generic.IEnumerable<IPdfElement>, System.Collections.IEnumerable, IDocumentItem
{
	double GetX();
	void SetX(double x);
	double GetY();
	void SetY(double y);
	double GetWidth();
	void SetWidth(double width);
	double GetHeight();
	void SetHeight(double height);
}

internal delegate void LogHandler(string message);

internal interface IStringFormatter
{
	string Format(object value, esl options);
}

/// <summary>
/// QuadraticTo takes one control point and CubicTo takes two, each before the end point; IsEqualTo
/// compares the recorded figures against a System.Drawing GraphicsPath.
/// </summary>
internal interface IPathSink
{
	void MoveTo(double x, double y);
	void LineTo(double x, double y);
	void QuadraticTo(double controlX, double controlY, double x, double y);
	void CubicTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
	void CloseFigure();
	void StartFigure();
	bool IsEqualTo(System.Drawing.Drawing2D.GraphicsPath path);
}

[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.Core)]
internal interface IPathFactory
	{
	jxy CreatePath(who source);
	}

internal interface IDocumentNode : IDocumentNode2, qdf, IPdfElement, IDocumentItem
{
	string GetName2();
	System.Collections.Generic.List<IPdfElement> GetChildElements();
	IPdfElement GetParent4();
	lhz GetStyle3();
	void SetStyle(lhz value);
	int GetStartIndex();
	int GetEndIndex();
}

internal interface IResourceKeyProvider
{
	bfi GetKey();
}

internal interface IContextVisitor
{
	void Accept<TContext>(IValueProvider2 value, INodeVisitor<TContext> visitor, TContext context);
}

internal interface ICipher
{
	byte[] Encrypt(byte[] data, object[] parameters);
}

/// <summary>
/// Each value equals the number in its name, as the hex comments show, so casting the integer 12
/// gives Format12; an integer with no member, such as 5, still casts but matches no name.
/// </summary>
internal enum CmapFormat
{
	Format0 = 0,	// 0x0000
	Format2 = 2,	// 0x0002
	Format4 = 4,	// 0x0004
	Format6 = 6,	// 0x0006
	Format8 = 8,	// 0x0008
	Format10 = 10,	// 0x000A
	Format12 = 12,	// 0x000C
	Format13 = 13,	// 0x000D
	Format14 = 14	// 0x000E
}

internal interface IIntArrayHolder : rhr
{
	int[] GetValues();
}

[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[rrg]
[spp(xhe.All)]
internal interface IStyleHolder
	{
	[fuv("style")]
		mch Style
		{
			get;
		}

	}

/// <summary>
/// None is 0, so an unset ColorMode reads as None rather than any real mode.
/// </summary>
internal enum ColorMode
{
	None,
	Rgb,
	Cmyk,
	Gray,
	Indexed
}

internal interface IFlagComparer
{
	bool Matches(int flags, int mask);
}

internal interface IStreamInfo
{
	bool CanRead();
	bool CanWrite();
	bool CanSeek();
	bool IsOpen();
	object GetState();
	string GetPath();
	System.IO.Stream GetStream();
}

internal interface IEvaluator
{
	zgl Evaluate(object target, rix context);
}

/// <summary>
/// Length and the item indexer are both read-only, so the list cannot change through this
/// interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[fuv("CSSValueList")]
[spp(xhe.All)]
internal interface ICSSValueList
	{
	[fuv("length")]
		int Length
		{
			get;
		}

	[System.Runtime.CompilerServices.IndexerName("Item")]
		[fuv("item")]
		nop this[int index]
		{
			get;
		}
	}

/// <summary>
/// Alpha is a byte, so it lies in 0 to 255; a default PixelPoint has X, Y and Alpha all 0.
/// </summary>
internal struct PixelPoint
{
	public int X;

	public int Y;

	public byte Alpha;
}

internal interface IEnabledState
{
	bool IsEnabled();
}

/// <summary>
/// Compress writes into a stream the caller supplies, while Decompress returns a stream, so the
/// caller owns the returned stream and disposes it.
/// </summary>
internal interface ICompressor
{
	ddc GetFormat();
	void Compress(System.IO.Stream input, System.IO.Stream output, int level, object[] options);
	System.IO.Stream Decompress(System.IO.Stream input, int length, object[] options);
	bool IsSupported();
}

/// <summary>
/// Any is 0 and the default; the trailing comma after Flow has no effect.
/// </summary>
internal enum FlowContext
{
	Any = 0,
	Block = 1,
	Flow = 2,
}

/// <summary>
/// The string indexer appears as Field outside C#; Remove also takes a name, so entries are
/// addressed by name as well as enumerated.
/// </summary>
internal interface IXmpNodeCollection : evf, IXmlNodeHolder, IKeyedList, System.Collections.Generic.IEnumerable<evf>, System.Collections.IEnumerable
{
	[System.Runtime.CompilerServices.IndexerName("Field")]
	evf this[string name]
	{
		get;
	}

	DraneZo.XmpField[] GetFields();
	void Remove(string name);
}

/// <summary>
/// Same string-keyed access as IXmpNodeCollection, but the indexer appears as Node, and there is no
/// Remove or GetFields here.
/// </summary>
internal interface IXmpNodeList : IKeyedList, System.Collections.Generic.IEnumerable<evf>, System.Collections.IEnumerable, dgp, evf, IXmlNodeHolder
{
	[System.Runtime.CompilerServices.IndexerName("Node")]
	evf this[string name]
	{
		get;
	}
}

internal interface IRangeValue : uzo
{
	int GetMinimum();
	void SetMinimum(int minimum);
	int GetMaximum();
	void SetMaximum(int maximum);
	int Clamp(int value);
	string Format(int value, int precision);
}

/// <summary>
/// The three overloads accept the two inputs as object arrays, uint arrays or dictionaries keyed by
/// uint.
/// </summary>
internal interface ITableBuilder
{
	vzq Build(tvm[] first, tvm[] second, string name);
	vzq Build(uint[] first, uint[] second, string name);
	vzq Build(System.Collections.Generic.IDictionary<uint, tvm> first, System.Collections.Generic.IDictionary<uint, tvm> second, string name);
}

/// <summary>
/// This type is disposable, so holders dispose it once done; the timestamp, timeout and handle are
/// each settable.
/// </summary>
internal interface ITimedResource : System.IDisposable
{
	System.DateTime GetTimestamp();
	void SetTimestamp(System.DateTime timestamp);
	System.TimeSpan GetTimeout();
	void SetTimeout(System.TimeSpan timeout);
	ITextRun GetHandle();
	void SetHandle(ITextRun handle);
}

internal interface IVectorMath
{
	void Transform(float[] values, pky transform);
	bool IsZero(float[] values);
	float Dot(float first, float second);
	float Normalize(float value);
	float GetX();
	float GetY();
	float GetZ();
	float GetW();
}

internal interface IFontSubsetting
{
	void SetStrategy(DraneZo.FontSubsetStrategy strategy);
}

internal interface IDocumentContext
{
	vsd GetName();
	efu GetOwner();
	ukh<atc> GetItems();
	qo GetSettings();
	bool IsLoaded();
	bool IsDirty();
	bool IsReadOnly();
	bool IsEncrypted();
	glv GetMetadata();
}

internal interface IKeyValueStore
{
	object Get(object key);
	void Set(object key, object value);
	qgb GetCache();
	void SetCache(qgb cache);
}

internal delegate int IIntCallback(int value, int[] values, int offset);

/// <summary>
/// Six double fields named A to F; a default Matrix2D has all six at 0.
/// </summary>
internal struct Matrix2D
{
	public double A;

	public double B;

	public double C;

	public double D;

	public double E;

	public double F;
}

[System.Runtime.InteropServices.ComVisible(true)]
[rrg]
[spp(xhe.All)]
internal interface ICanvasGradient
	{
	[fuv("addColorStop")]
	void AddColorStop(double offset, string color);
	}

/// <summary>
/// Tile is 0 and the default, Clamp is 4.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.All)]
internal enum GradientSpread
{
	Tile,
	TileFlipX,
	TileFlipY,
	TileFlipXY,
	Clamp
}

/// <summary>
/// Each single member takes its own bit, from Undefined at 1 to Module at 2048, so values combine
/// with bitwise OR and are tested with AND.
/// </summary>
[System.Flags]
internal enum ValueFlags
{
	None = 0,
	Undefined = 0b_1,
	Null = 0b_10,
	Boolean = 0b_100,
	String = 0b_1000,
	Number = 0b_1_0000,
	Integer = 0b_10_0000,
	Symbol = 0b_100_0000,
	BigInt = 0b_1000_0000,
	Object = 0b_1_0000_0000,
	ObjectEnvironmentRecord = 0b_10_0000_0000,
	RequiresCloning = 0b_100_0000_0000,
	Module = 0b_1000_0000_0000,
	/// <summary>
	/// Primitive is 4+8+16+32+64+128 = 252, so it excludes Undefined, Null and Object, and a test
	/// such as (flags &amp; Primitive) != 0 is false for a null value.
	/// </summary>
	Primitive = Boolean | String | Number | Integer | Symbol | BigInt,
	/// <summary>
	/// InternalFlags is 512+1024 = 1536.
	/// </summary>
	InternalFlags = ObjectEnvironmentRecord | RequiresCloning,
}

internal interface ITreeNode
{
	ITreeNode GetFirstChild();
	void SetFirstChild(ITreeNode child);
	ITreeNode GetNextSibling();
	void SetNextSibling(ITreeNode sibling);
	void Attach(IRunPropertyWriter writer);
}

internal interface IGraphicsState : IDocumentItem
{
	emh GetContext();
	qdf GetFillColor();
	void SetFillColor(qdf color);
	IMarkupList GetStrokeColor();
	apw GetFont();
	double GetLineWidth();
	wah GetTransform();
	cbt GetDashPattern();
	uon GetBlendMode();
	qdf GetBackground();
	bool IsVisible();
	void SetVisible(bool visible);
	bool IsStroked();
	bool IsFilled();
	bool IsClipped();
	void SetClipped(bool clipped);
}

/// <summary>
/// Alias is 0 and the default, Sequence is 3.
/// </summary>
internal enum NodeKind
{
	Alias,
	Mapping,
	Scalar,
	Sequence
}

internal interface IFilterChain
{
	int GetCount();
	ker GetOptions();
	yqn Apply(yqn[] inputs, srf context);
	bool IsEmpty();
}

internal interface IConverterRegistry
{
	void Register(IPathSource source, System.Type type, ttb context);
	void Unregister(tns key, TypeHandler handler);
}

/// <summary>
/// FontRelative is 1, so the others follow as 2 to 8, ViewportRelative to Percentage, and
/// default(UnitKind), which is 0, has no name.
/// </summary>
internal enum UnitKind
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
/// The offsets are unsigned, so neither can be negative; this class leaves any order between start
/// and end to the code that fills them.
/// </summary>
internal sealed class ContextualSource : jbt
{
	internal drx Source;

	internal uint startOffset;

	internal uint endOffset;
}

/// <summary>
/// Each member is one bit, 4, 8, 16 and 32 for the whitespace kinds and 256 to 2048 for the styles,
/// so they combine by OR; for example Bold|Italic is 768, which has no name. There is no 0 member.
/// </summary>
internal enum SpacingFlags
{
	Space = 1 << 2,
	Tab = 1 << 3,
	LineFeed = 1 << 4,
	Return = 1 << 5,
	Bold = 1 << 8,
	Italic = 1 << 9,
	Underlined = 1 << 10,
	Strike = 1 << 11
}

/// <summary>
/// The indexer appears as Field outside C#; entries can be removed either by field or by position.
/// </summary>
internal interface IHjkCollection : System.Collections.Generic.IEnumerable<IFormField>, System.Collections.IEnumerable
{
	int GetCount();

	[System.Runtime.CompilerServices.IndexerName("Field")]
	IFormField this[int index]
	{
		get;
	}

	IFormField[] ToArray();
	void Add(IFormField field);
	void Remove(IFormField field);
	void RemoveAt(int index);
}

/// <summary>
/// GetValue carries SpecialName, so tools treat it as a special method, not an ordinary one.
/// </summary>
internal interface IReadOnlyValue<T> : IResettable, uxl
{
	[System.Runtime.CompilerServices.SpecialName]
	T GetValue();
}

internal delegate zfw ArrayTransform(zfw[] values);

[spp(xhe.Rendering)]
internal interface IShadingEvaluator
{
	yqd Evaluate(IRenderContext context, lfm target);
}

[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[fuv("CSSStyleSheet")]
[spp(xhe.All)]
internal interface ICSSStyleSheet : jwe
	{
	[fuv("ownerRule")]
	[thz]
		mv OwnerRule
		{
			get;
		}

	[fuv("cssRules")]
		bzg CssRules
		{
			get;
		}

	[fuv("insertRule")]
	long InsertRule(string rule, int index);

	[fuv("deleteRule")]
	void DeleteRule(int index);
	}

/// <summary>
/// Because this is a class, every holder of the same instance sees a write to Value.
/// </summary>
internal sealed class ObjectHolder
{
	public object Value;
}

[spp(xhe.Rendering)]
internal interface IRenderContext : System.IDisposable
{
	IGraphicsSurface GetCanvas();
	kbe GetState();
	void SetState(kbe value);
	bool IsDisposed();
}

internal interface IPageContext
{
	uiv<ebm> GetElements();
	sxe GetSize();
	ywf GetBounds();
	aasb GetLayout();
	gsf GetSettings();
	emq GetStyle();
	chc GetFont();
	opc GetColor();
	bae GetBorder();
	System.Drawing.PointF GetPosition();
	void MoveTo(float x, float y, bool relative);
	void Reset();
}

internal interface IFontLoader
{
	tmd Load(byte kind, string name, string path, object source, object options, vuw settings);
}

internal enum HashAlgorithmKind2
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}

internal interface IMatrixAccess
{
	int GetRows();
	int GetColumns();
	double GetValue(int index);
	bool SetValue(int index, double value);
	bool SetValueAt(int index, double value);
	bool IsSet(int index);
	IPdfElement[] GetItems();
}

/// <summary>
/// None comes last as 9, so the default value 0 is Point, not None.
/// </summary>
internal enum LengthUnit
{
	Point,
	Em,
	Ex,
	Percents,
	Pixel,
	Inch,
	Centimeter,
	Millimeter,
	Pica,
	None
}

/// <summary>
/// None is 0 and the default; Comment is 11, the last member.
/// </summary>
internal enum EventKind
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

/// <summary>
/// T is contravariant, so a comparer for a base type can be used wherever a comparer for a derived
/// type is needed.
/// </summary>
internal interface IComparerWithValue<in T>
{
	double Compare(T x, T y);
}

internal interface IPageRenderer
{
	void RenderPage(DraneZo.Page page, wqs options);
	void LoadPage(DraneZo.Page page);
	void Flush();
}

internal interface IDynamicObject : IStreamState
{
	object GetByIndex(int index);
	object GetDefault();
	pac GetPrototype();
	js GetRealm();
	void SetExtensible(bool value);
	object GetAt(int index);
	string Concat(object first, object second);
	void Splice(object target, int start, int deleteCount, object items);
}

internal interface IXmlNodeHolder
{
	System.Xml.XmlNode GetNode();
	void SetNode(System.Xml.XmlNode xmlNode);
	bool Contains(System.Xml.XmlNode node);
}

/// <summary>
/// Every method returns the builder type, so calls can be chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.All)]
internal interface ILoggerFactoryBuilder
{
	ILoggerFactoryBuilder WithLogger(Microsoft.Extensions.Logging.ILogger logger);
	ILoggerFactoryBuilder Build();
	ILoggerFactoryBuilder Reset();
}

/// <summary>
/// The constraint makes each result a TInput, so a result can be passed back in as the next input.
/// </summary>
internal delegate TResult ValueSelector<TArg, TInput, TResult>(TInput input, TArg argument)
where TResult : TInput;
