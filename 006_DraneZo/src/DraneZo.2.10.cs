/*
 * Declares the contracts that the rest of the program builds on: interfaces for paths, document
 * nodes, drawing and print state, script-bound objects, configuration, buffers and readers, plus
 * enums, delegates and abstract base classes. No member here has a body. Every interface member
 * and every abstract method is supplied by implementing or deriving types, and the one concrete
 * class carries only public fields. Several interfaces inherit others, so whoever implements a
 * derived interface must also supply the inherited members. The generic contracts use variance and
 * constraints (in, out, where) to fix which type arguments may be substituted.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Drawing;
using global::System.Drawing.Drawing2D;
using global::System.IO;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

/// <summary>
/// Each bounds and extent query comes as a pair, one plain and one taking a
/// System.Drawing.Drawing2D.Matrix. Matrix is IDisposable, and nothing in this contract assigns the
/// disposal of a Matrix that is passed in or returned by GetMatrix, GetInverseMatrix or
/// GetTransform.
/// </summary>
internal interface IGraphicsPath
{
	RectangleF GetBounds();

	RectangleF GetBounds(Matrix p0);

	RectangleF GetControlBounds();

	RectangleF GetControlBounds(Matrix p0);

	void Transform(Matrix p0);

	Matrix GetMatrix();

	Matrix GetInverseMatrix();

	Matrix GetTransform();

	RectangleF GetExtent();

	RectangleF GetExtent(Matrix p0);

	void SetClosed(bool p0);

	bool IsClosed();

	void SetFillMode(PathFillMode p0);

	PathFillMode GetFillMode();

	bool ContainsPoint(PointF p0);

	bool ContainsRect(RectangleF p0);
}
/// <summary>
/// Extends IDualDataSource and IPdfObject, so implementers must also provide their members. The
/// navigation getters split by return type: parent, previous node and root come back as
/// INumericValue2, while first child, last child, next sibling, owner document and document element
/// come back as BorderStyle2.
/// </summary>
internal interface IDocumentNode2 : IDualDataSource, IPdfObject
{
	INumericValue2 GetParent();

	IMatrix2 GetChildren();

	INodeList3 GetAttributes();

	IDocumentNodeMap GetStyle();

	BorderStyle2 GetFirstChild();

	BorderStyle2 GetLastChild();

	INamedNodeMap GetNodeMap();

	BorderStyle2 GetNextSibling();

	IMetadata GetNodeType();

	INumericValue2 GetPreviousNode();

	INumericValue2 GetRootNode();

	BorderStyle2 GetOwnerDocument();

	BorderStyle2 GetDocumentElement();

	ITextLabel GetRange();
}
/// <summary>
/// The in modifier makes T0 contravariant, because T0 appears only as a parameter. A writer for
/// IFontSource can therefore stand in wherever a writer for a type deriving from IFontSource is
/// expected. The where clause still rejects any type argument that does not implement IFontSource.
/// </summary>
internal interface IBatchWriter<in T0> where T0 : IFontSource
{
	void Write(T0[] p0);
}
/// <summary>
/// All three members are read-only properties. Each one pairs its C# name with a lower camel-case
/// string in BindingAttribute.
/// </summary>
[Exposed]
internal interface INavigator
{
	[BindingAttribute("plugins")]
	IRecordCollection Plugins { get; }

	[BindingAttribute("mimeTypes")]
	IRecordCollection2 MimeTypes { get; }

	[BindingAttribute("javaEnabled")]
	bool JavaEnabled { get; }
}
/// <summary>
/// Backed by uint, with Unknown at 0, so default(Platform) and any zero-initialized field read as
/// Unknown. The other members use fixed, non-sequential constants. A raw uint cast to Platform that
/// matches none of them is still a legal value, so check it with Enum.IsDefined or an explicit
/// comparison.
/// </summary>
internal enum Platform : uint
{
	Macintosh = 1095782476u,
	Microsoft = 1297303124u,
	Solaris = 1398099543u,
	Sgi = 1397180704u,
	Taligent = 1413959252u,
	Unknown = 0u
}
internal interface IStringTable
{
	string GetValue(int p0);

	void SetValue(string p0, int p1);

	void Remove(string p0);

	void RemoveAt(int p0);

	/// <summary>
	/// IndexerName compiles the indexer's accessors as get_Entry and set_Entry, so code that calls
	/// properties by name sees Entry. In C# it is still used as table[i].
	/// </summary>
	[IndexerName("Entry")]
	string this[int p0] { get; set; }

	byte[] ToBytes();
}
/// <summary>
/// The constraint T1 : T0 makes the output type equal to the input type or derived from it.
/// ConverterDelegate&lt;object, string&gt; compiles, but ConverterDelegate&lt;string, object&gt;
/// does not.
/// </summary>
internal delegate T1 ConverterDelegate<T0, T1>(T0 p0) where T1 : T0;
internal interface IRenderState : IAsyncRenderer
{
	bool IsEnabled();

	ClipRegion GetClip();

	ushort GetBlendMode();

	PaintSource GetPaint();

	RectangleF GetBounds(IRenderTarget p0);
}
internal interface ILocaleInfo
{
	string GetLanguage();

	string GetRegion();

	Binding GetCulture();
}
/// <summary>
/// The out modifier makes T0 covariant, because T0 appears only as a return type. An
/// IProducer&lt;string&gt; can therefore be used as an IProducer&lt;object&gt;.
/// </summary>
internal interface IProducer<out T0>
{
	T0 Produce();
}
/// <summary>
/// A sealed holder of mutable public fields with no validation, all zero until assigned. Length and
/// Size are separate fields and nothing keeps them equal, so code filling this class must set each
/// one that readers rely on.
/// </summary>
internal sealed class FileStatInfo
{
	public int Mode;

	public long Length;

	public int Attributes;

	public long CreatedTime;

	public long ModifiedTime;

	public long AccessedTime;

	public long DeviceId;

	public long InodeNumber;

	public long Size;

	public int UserId;

	public int GroupId;

	public int LinkCount;

	public int RootDevice;
}
/// <summary>
/// Normal is 0, so an unassigned FunctionKind reads as Normal.
/// </summary>
internal enum FunctionKind
{
	Normal,
	Async,
	Generator,
	AsyncGenerator
}
internal interface IModuleBuilder
{
	void AddAttribute(IChildCollector p0);

	void AddInterface(IChildCollector p0);

	bool IsSealed();

	void DefineMember(MemberDefinition p0);

	TypeEntry GetTypeBuilder(Type p0);
}
/// <summary>
/// Each member's value equals the number in its name, so an integer format read from data can be
/// cast directly. Values such as 1, 3, 5, 7, 9 and 11 have no member and should be checked with
/// Enum.IsDefined before use.
/// </summary>
internal enum CmapFormat
{
	Format0 = 0,
	Format2 = 2,
	Format4 = 4,
	Format6 = 6,
	Format8 = 8,
	Format10 = 10,
	Format12 = 12,
	Format13 = 13,
	Format14 = 14
}
/// <summary>
/// Values run in declaration order from 0 for UNENCODED to 10 for PCL6_DELTA_ROW. Inserting a
/// member mid-list shifts every later value and changes the meaning of any integer already stored.
/// </summary>
internal enum CompressionType
{
	UNENCODED,
	RUN_LENGTH,
	TIFF,
	DELTA_ROW,
	EMPTY_ROW,
	ADAPTIVE,
	DUPLICATE_ROW,
	JPEG,
	PCL6_UNENCODED,
	PCL6_RUN_LENGTH,
	PCL6_DELTA_ROW
}
internal interface ITextOutput
{
	TextWriter GetWriter();
}
internal interface IStreamStore : ITextCodec2
{
	Stream OpenStream(string p0);

	void CloseStream(Stream p0);
}
[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface ITimerHost
{
	/// <summary>
	/// The callback is typed object, so the signature accepts any value and the implementer must
	/// check its runtime type. SetInterval has the same parameter list.
	/// </summary>
	[BindingAttribute("setTimeout")]
	int SetTimeout(object p0, int p1, object[] p2);

	[BindingAttribute("clearTimeout")]
	void ClearTimeout(int p0);

	[BindingAttribute("setInterval")]
	int SetInterval(object p0, int p1, object[] p2);

	[BindingAttribute("clearInterval")]
	void ClearInterval(int p0);
}
/// <summary>
/// Enumeration yields string[] items, so the signature does not fix how many strings each item
/// holds.
/// </summary>
[ComVisible(true)]
[Legacy]
[BindingAttribute("UrlSearchParams")]
[ComponentFlags(SpecLevel.Level3)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
	[BindingAttribute("append")]
	void Append(string p0, string p1);

	[BindingAttribute("delete")]
	void Delete(string p0);

	[BindingAttribute("get")]
	string Get(string p0);

	/// <summary>
	/// GetAll returns IList&lt;string&gt; while Get returns a single string, so the contract allows
	/// one name to carry several values.
	/// </summary>
	[BindingAttribute("getAll")]
	IList<string> GetAll(string p0);

	[BindingAttribute("has")]
	bool Has(string p0);

	[BindingAttribute("set")]
	void Set(string p0, string p1);

	[BindingAttribute("sort")]
	void Sort();
}
/// <summary>
/// The global:: prefix resolves XmpFieldType and XmpField from the root DraneZo namespace, so a
/// nearer type with the same name cannot shadow them. FontSubsetStrategy in IFontSubsetter is
/// resolved the same way.
/// </summary>
internal interface IXmpValue : IXmlNodeHandler
{
	IXmlContext GetOwner();

	global::DraneZo.XmpFieldType GetFieldType();

	global::DraneZo.XmpField GetField();

	global::DraneZo.XmpField[] GetFields();

	bool IsArray();

	void AddField(global::DraneZo.XmpField p0);

	void SetNamespace(string p0);
}
/// <summary>
/// BorderStyle2 must be an interface, because interfaces can only inherit interfaces. Enumerating
/// this map yields KeyValuePair&lt;string, IPdfObject&gt;, so foreach gives string keys paired with
/// IPdfObject values.
/// </summary>
internal interface INamedNodeMap : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	IDataStore GetFirst();

	IParagraphState GetByName();

	IDataStore GetLast();

	void SetEntry(IDataStore p0);
}
[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level1)]
internal interface ICanvasContext2
{
	[BindingAttribute("lineWidth")]
	double LineWidth { get; set; }

	[BindingAttribute("lineCap")]
	string LineCap { get; set; }

	[BindingAttribute("lineJoin")]
	string LineJoin { get; set; }

	[BindingAttribute("miterLimit")]
	double MiterLimit { get; set; }

	/// <summary>
	/// The dash pattern is set and read through methods taking and returning double[], while the
	/// dash offset is a property.
	/// </summary>
	[BindingAttribute("setLineDash")]
	void SetLineDash(double[] p0);

	[BindingAttribute("getLineDash")]
	double[] GetLineDash();

	[BindingAttribute("lineDashOffset")]
	double LineDashOffset { get; set; }

	[BindingAttribute("font")]
	string Font { get; set; }

	[BindingAttribute("textAlign")]
	string TextAlign { get; set; }

	[BindingAttribute("textBaseline")]
	string TextBaseline { get; set; }
}
/// <summary>
/// An implementer must supply every member, including a getter and setter for each flag and paired
/// operations such as Save and Restore, Begin and End, and Commit and Rollback. The interface does
/// not enforce that these pairs are called in matching order.
/// </summary>
internal interface IGraphicsContext2
{
	string GetFontFamily();

	void SetFontFamily(string p0);

	string GetFontName();

	void SetFontName(string p0);

	string GetText();

	void SetText(string p0);

	void SetBrush(Justification p0);

	Keyframe DrawCurve(float p0, float p1, float p2, float p3, float p4, float p5, TextStyle p6);

	Keyframe DrawAngle(float p0, TextStyle p1, bool p2);

	Keyframe DrawArc(float p0, float p1, TextStyle p2, bool p3);

	Keyframe DrawText(float p0, float p1, string p2, TextStyle p3);

	void DrawString(string p0, TextStyle p1);

	Keyframe DrawImage(string p0, float p1, float p2, IElementFactory p3);

	Keyframe DrawImage(string p0, IElementFactory p1);

	Keyframe Rotate(float p0, float p1, float p2);

	Keyframe Rotate(float p0, float p1, float p2, float p3);

	void SetTransform(TransformState.TransformKind p0);

	void SetFilter(ImageFilter p0);

	void SetItems(List<Keyframe> p0);

	Keyframe Insert(InsertPosition p0, Keyframe p1);

	Keyframe Combine(IList<Keyframe> p0);

	Keyframe Merge(IList<Keyframe> p0);

	Keyframe FindItem(string p0);

	void Remove(Keyframe p0);

	TextStyle GetNamedStyle(string p0);

	IDictionary<string, TextStyle> GetStyles();

	TransformState GetTransformation();

	TransformState.TransformKind GetTransformMode();

	Timeline GetCompositeMode();

	int GetLayerCount();

	void SetLayerCount(int p0);

	List<Keyframe> GetItems();

	PathGeometry GetPath();

	int GetWidth();

	TextAlignment GetAlignment();

	float GetFontSize();

	FontStyle GetFontStyle();

	void BeginPath();

	bool IsBold();

	void SetBold(bool p0);

	bool IsItalic();

	void SetItalic(bool p0);

	bool IsUnderline();

	void SetUnderline(bool p0);

	bool IsStrikeout();

	void SetStrikeout(bool p0);

	bool IsAntialiased();

	void SetAntialiased(bool p0);

	bool IsVisible();

	void SetVisible(bool p0);

	bool IsFilled();

	bool IsClipped();

	void SetClipped(bool p0);

	void ClosePath();

	void SetFilled(bool p0);

	void Stroke();

	void Fill();

	void MoveTo(float p0, float p1, bool p2);

	Justification GetBrush();

	TransformState GetBaseTransformation();

	void Save();

	void Restore();

	Justification GetPen();

	void SetPen(Justification p0);

	void SetPenEnabled(bool p0);

	TextStyle GetFont();

	void SetFont(TextStyle p0);

	void SetFontIndex(int p0, bool p1);

	void ResetTransform();

	void ResetClip();

	bool HasClip();

	void AddHandler(ChangeHandler p0);

	void RemoveHandler(ChangeHandler p0);

	IList<Keyframe> GetElements();

	void Flush();

	float GetLineWidth();

	void SetLineWidth(float p0);

	float GetOpacity();

	float GetRotation();

	void SetRotation(float p0);

	float GetScale();

	void SetScale(float p0);

	float GetMeasure(string p0);

	void SetMeasure(string p0, float p1);

	bool IsSmooth();

	void SetSmooth(bool p0);

	Timeline GetShadow();

	void SetShadow(Timeline p0);

	Timeline GetHighlight();

	void SetHighlight(Timeline p0);

	SizeF GetSize();

	void SetSize(SizeF p0);

	Timeline GetBorder();

	bool IsBorderVisible();

	void SetBorderVisible(bool p0);

	FontStyle GetStyleFlags();

	void SetStyleFlags(FontStyle p0);

	void SetNamedStyle(string p0, bool p1);

	void SetScaled(float p0, bool p1);

	void SetSpacing(float p0);

	void SetStyleFlag(FontStyle p0, bool p1);

	void SetLabel(string p0);

	void Reset();

	void SetEnabled(bool p0);

	void Add(Keyframe p0);

	void Clear();

	void Commit();

	void Rollback();

	EasingCurve GetPageSize();

	bool IsPrinting();

	void SetPrinting(bool p0);

	void SetPrintScale(float p0, bool p1);

	void SetPrintWidth(float p0);

	void ResetPrintScale();

	float GetPrintWidth();

	float GetPrintHeight();

	float GetPrintDepth();

	void SetPrintOptions(PrintOptions p0);

	PrintSettings GetPrintSettings();

	void SetPrintSettings(PrintSettings p0);

	bool IsDirty();

	bool Contains(Timeline p0);

	bool IsEmpty();

	void SetEmpty(bool p0);

	PathPoint GetStartPoint();

	PathPoint GetEndPoint();

	bool IsReversed();

	void SetReversed(bool p0);

	bool IsHidden();

	void SetHidden(bool p0);

	void Begin();

	void End();

	List<Keyframe> Find(string p0, Timeline p1);

	TextLayout GetTextLayout();

	void SetTextLayout(TextLayout p0);
}
/// <summary>
/// Data is 0, so default(AccessorKind) is Data.
/// </summary>
internal enum AccessorKind
{
	Data,
	Get,
	Set
}
[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IColorSetting
{
	Color GetColor();

	void SetColor(Color p0);

	float GetOpacity();

	void SetOpacity(float p0);
}
internal interface IMetricsProvider
{
	IMetricsSource GetMetrics(MetricsKey p0);
}
internal interface DomNode
{
	int GetX();

	void SetX(int p0);

	int GetY();

	void SetY(int p0);

	int GetWidth();

	void SetWidth(int p0);

	int GetHeight();

	void SetHeight(int p0);

	int GetZIndex();

	void SetZIndex(int p0);

	string GetId();

	void SetId(string p0);
}
/// <summary>
/// Enter and Exit are separate abstract calls and the class is not IDisposable, so a using block
/// cannot pair them. Callers must call Exit themselves, for example in a finally block, for it to
/// run when Enter's scope throws.
/// </summary>
internal abstract class ScopeHandler
{
	public abstract void Enter();

	public abstract void Exit();
}
internal interface IMemoryOwner
{
	void FreeMemory();
}
internal interface IFontSubsetter
{
	void SetSubsetStrategy(global::DraneZo.FontSubsetStrategy p0);
}
/// <summary>
/// Has the same shape as System.Action, but the two delegate types are not convertible to each
/// other without wrapping one in the other.
/// </summary>
internal delegate void ActionCallback();
internal abstract class FunctionEvaluator
{
	public abstract double Evaluate(double p0, double p1);

	public abstract void Store(SampleBuffer p0, int p1, double p2);
}
internal interface IScriptRunner : IScriptComponent
{
	ScriptResult Run(IScriptOptions p0);
}
internal interface IValueSource : IEquatable2, IIndexedValues
{
	/// <summary>
	/// The type argument does not type the result, because it returns object. Callers must cast,
	/// and a cast to the wrong type throws InvalidCastException.
	/// </summary>
	object GetValue<T_c>();

	bool IsEmpty();

	string GetKey();
}
internal interface IPageFilterFactory
{
	IPageFilter CreateFilter(CacheKey p0, int p1);
}
internal interface IConfigService
{
	/// <summary>
	/// p0 is passed by ref, so the method can replace the caller's string as well as return the
	/// list of parts.
	/// </summary>
	List<string> SplitPath(ref string p0, PathParser.SplitMode p1);

	void SetNames(List<string> p0);

	string Find(string p0, string p1);

	void Load();

	void Register(string p0, ConfigHandler p1);

	string Replace(string p0, string p1);

	string Combine(string p0, string p1);

	string GetName();

	void SetName(string p0);

	ConfigOptions GetOptions();

	void SetOptions(ConfigOptions p0);

	bool IsEnabled();

	void SetEnabled(bool p0);

	void SetVerbose(bool p0);

	bool IsReadOnly();

	void SetReadOnly(bool p0);

	void SetCached(bool p0);

	void SetStrict(bool p0);

	void SetHandler(ConfigEventHandler p0);

	void Initialize();

	IList<Keyframe> GetEntries();

	void Add(Keyframe p0);

	string GetSource();

	IElementFactory GetRange();

	void SetValues(string p0, List<string> p1);

	bool IsValid();

	void SetValid(bool p0);

	bool IsDirty();

	void SetDirty(bool p0);

	DateTime GetTimestamp();

	void SetTimestamp(DateTime p0);

	SettingsForwarder GetProvider();
}
internal interface IDataTransformer
{
	EncodedData Encode(byte[] p0);

	byte[] Decode(byte[] p0);
}
[ComponentFlags(SpecLevel.Level2)]
internal interface IBufferReader
{
	byte[] ReadBytes();

	byte[] PeekBytes();

	bool IsEndOfStream();

	BufferPosition GetPosition();

	int GetLength();
}
/// <summary>
/// Extends IDisposable, so an implementation can be released with a using block.
/// </summary>
[ComponentFlags(SpecLevel.Level2)]
internal interface IResourceScope : IDisposable
{
	RenderRequest GetResource();

	ResourceHandle GetHandle();

	void SetHandle(ResourceHandle p0);

	bool IsOpen();
}
internal interface IRecordCollection
{
	void SetCompact(bool p0);

	int GetCount();

	/// <summary>
	/// IndexerName compiles this read-only indexer's getter as get_Record, so it appears as Record
	/// to code that calls it by name.
	/// </summary>
	[IndexerName("Record")]
	RecordEntry this[int p0] { get; }

	RecordEntry GetByName(string p0);
}
internal interface IResolver2
{
	SanitizationResult Resolve(BorderStyle2 p0);
}
/// <summary>
/// None is 0 and the values rise in declaration order up to All at 2, so comparisons such as value
/// &gt;= Granularity.Small follow that order.
/// </summary>
internal enum Granularity
{
	None,
	Small,
	All
}
internal interface IGlyphMapper
{
	ushort MapGlyph(ElementNode p0);

	ushort MapCharacter(IDocumentNode4 p0);

	ulong GetMask();
}
internal interface IPolynomialSource : IFunctionSource
{
	IPageNode GetPolynomial();

	double[] GetCoefficients();
}
/// <summary>
/// This is not IEnumerator&lt;T0&gt;: the current value comes from a method, so foreach cannot
/// consume it. Loops drive it with explicit MoveNext and GetCurrent calls.
/// </summary>
internal interface IValueCursor<T0>
{
	bool MoveNext();

	T0 GetCurrent();

	void Reset();
}
/// <summary>
/// Apply is internal abstract, so only types in the same assembly can override it and become
/// concrete subclasses.
/// </summary>
internal abstract class ContentOperator : OperatorBase
{
	internal abstract void Apply(OperatorContext p0);
}
internal interface ISegmentTable
{
	bool IsEmpty();

	IDataSession GetSegment(int p0);

	Tuple<int, IDataSession> FindSegment(float p0);

	float GetOffset(int p0);

	float GetScaled(float p0);
}
internal interface ITextMetrics2
{
	string GetFontName();

	float GetAscent();

	float GetDescent();

	int GetGlyphCount();

	int GetKerningCount();

	int GetLineCount();

	bool IsWithin(double p0);
}
/// <summary>
/// Copy returns IAffineTransform directly, while the inherited ICloneable.Clone returns object and
/// needs a cast.
/// </summary>
internal interface IAffineTransform : ICloneable
{
	IAffineTransform Copy();

	void Translate(double p0, double p1);

	void Apply(GlyphInfo p0);
}
internal interface IDomNode : ICompositeNode, IParagraphState, IPdfObject, IDocumentNode, IRowSource
{
	bool IsLeaf();

	IDomNode GetFirstChild();

	IDomNode GetLastChild();

	IDomNode[] GetChildArray();

	IList<IDomNode> GetChildList();
}
/// <summary>
/// GetLength returns int, so a source longer than int.MaxValue bytes cannot report its full length
/// through it. OpenStream returns a Stream, which is IDisposable.
/// </summary>
internal abstract class ContentSource
{
	[OwnedResult(true)]
	public abstract Stream OpenStream();

	public abstract int GetLength();

	public abstract bool IsSeekable();
}
internal interface ISampleReader
{
	int GetWidth();

	int GetHeight();

	double GetSample(int p0);

	bool SetSample(int p0, double p1);

	bool TrySetSample(int p0, double p1);

	bool HasSample(int p0);

	IPdfObject[] GetChannels();
}
internal delegate void ItemCallback(BorderStyle2 p0, int p1);
internal interface IFormulaEvaluator : IParagraphState, IPdfObject, IDocumentNode
{
	ITextLabel GetValueType();

	ITextLabel GetResultType();

	ITextLabel GetOperandType();

	IDocumentContext GetOperator();

	IElementProperties GetDefinition();

	IResult GetLeftNode();

	IElementProperties GetRightOperand();

	IResult GetRightNode();

	bool IsSymbolic();

	bool IsVariable();

	bool IsFunction();

	void SetFunction(bool p0);

	bool IsNegated();

	bool IsConstant();

	string GetText();

	string GetName2();

	string GetSymbol();

	double Measure(string p0, double p1);

	double Measure(string p0, double p1, out IGlyph[] p2);

	double Measure(IDocumentNode5 p0, double p1);

	double Measure(IDocumentNode5 p0, double p1, out IGlyph[] p2);

	/// <summary>
	/// This overload returns void and hands back all results through out parameters: two doubles,
	/// the glyph array and a bool. The other Measure overloads return a double, and some also
	/// return glyphs through an out IGlyph[].
	/// </summary>
	void Measure(IDocumentNode5 p0, double p1, out double p2, out double p3, out IGlyph[] p4, out bool p5, bool p6);

	double Measure(IDocumentNode5 p0, int p1, int p2, double p3);

	double Measure(IDocumentNode5 p0, int p1, int p2, double p3, out IGlyph[] p4);

	double Measure(IDocumentNode5 p0, int p1, int p2, double p3, out IGlyph[] p4, bool p5);

	double MeasureChar(char p0, double p1);

	double GetDefaultWidth();

	string Decode(IDocumentNode5 p0, bool p1);

	string Decode(IDocumentNode5 p0);

	double Sin(double p0);

	double Cos(double p0);

	double Tan(double p0);

	double Sqrt(double p0);

	bool TryParse(TextSpan p0, out IDocumentNode5 p1, ParseOptions p2);

	bool TryParse(string p0, out IDocumentNode5 p1, ParseOptions p2);

	ITextLayout2 GetErrors();

	void Prepare();

	void Compile();

	void Optimize();

	bool IsCompiled();

	bool IsResolved();

	bool IsValid();

	bool IsEmpty();
}
/// <summary>
/// The T0 : class constraint limits held values to reference types, so ValueHolder&lt;int&gt; does
/// not compile.
/// </summary>
internal abstract class ValueHolder<T0> where T0 : class
{
	public abstract T0 Get();

	public abstract void Set(T0 p0);
}
internal interface IPathDrawer
{
	void LineTo(double p0, double p1);

	void QuadraticTo(double p0, double p1);

	/// <summary>
	/// QuadTo takes four doubles and CurveTo takes six, while QuadraticTo takes only two, the same
	/// count as LineTo.
	/// </summary>
	void QuadTo(double p0, double p1, double p2, double p3);

	void CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);

	void ClosePath();

	void Flatten();

	bool Append(GraphicsPath p0);
}
internal interface IFilterTransformer
{
	ObjectTable Transform(TableBuilder p0, ObjectTable p1);
}
internal interface IResourceCollection
{
	ImageResource[] GetImages();

	FontResource[] GetFonts();
}
internal interface IReflectionVisitor
{
	void VisitType(TypeContext p0, Type p1, TypeFactory p2);

	void VisitMember(IMarkupVisitor p0, MemberContext p1);
}
internal interface ISplitter
{
	string[] Split(string p0, string p1);
}
/// <summary>
/// Extends IDisposable, so a channel can be released with a using block.
/// </summary>
internal interface IChannel2 : IDisposable
{
	void Accept(IEntityVisitor2 p0);
}
