/*
 * Declares further contracts with no bodies, plus several enums. The enums fix integer values that
 * callers can store or compare. Some members carry Binding attributes that pair each C# member
 * with a script-facing name, so two overloads can share one bound name. IElementBuilder extends
 * IDocumentBuilder and adds root and current-object state, which its setters replace.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

internal interface ITextFilter
{
	bool IsEmpty();
	string Filter(string text);
}

/// <summary>
/// All three Save overloads take DraneZo.SaveOptions and differ only in the target: a file name,
/// a stream, or none. The writer is IDisposable.
/// </summary>
internal interface IDocumentWriter : IDisposable
{
	/// <summary>
	/// GetOptions and GetStream return separate IStreamSource and IOutputTarget objects.
	/// </summary>
	IStreamSource GetOptions();
	IOutputTarget GetStream();
	void Save(string fileName, DraneZo.SaveOptions options);
	void Save(Stream stream, DraneZo.SaveOptions options);
	void Save(DraneZo.SaveOptions options);
}

[ComVisible(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Basic)]
internal interface IPathWriter
{
	/// <summary>
	/// Each Binding value gives the script-side name, so renaming the C# method does not change
	/// what script code calls.
	/// </summary>
	[Binding("closePath")]
	void ClosePath();
	[Binding("moveTo")]
	void MoveTo(double x, double y);
	[Binding("lineTo")]
	void LineTo(double x, double y);
	[Binding("quadraticCurveTo")]
	void QuadraticCurveTo(double cpx, double cpy, double x, double y);
	[Binding("bezierCurveTo")]
	void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
	[Binding("arcTo")]
	void ArcTo(double x1, double y1, double x2, double y2, double radius);
	[Binding("rect")]
	void Rect(double x, double y, double width, double height);
	/// <summary>
	/// Both Arc overloads are bound to "arc" and differ only in the anticlockwise flag. The same
	/// holds for the two Ellipse overloads.
	/// </summary>
	[Binding("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle);
	[Binding("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
	[Binding("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
	[Binding("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}

internal interface IRecordCollection2 : IEnumerable<INamedRecord>
{
	/// <summary>
	/// Count is a method here rather than a property. Records can be reached by position through
	/// the indexer or by name through Find.
	/// </summary>
	int Count();
	INamedRecord this[int index]
	{
		get;
	}
	INamedRecord Find(string name);
}

/// <summary>
/// Items and IndexMap are public fields with no initializers, so both start as null and nothing
/// here keeps them in step.
/// </summary>
internal sealed class IndexedRecords
{
	public Record[] Items;
	public Dictionary<string, int> IndexMap;
}

[ComponentFlags(SpecLevel.Extended)]
internal interface IStyleResolver
{
	IAsyncRenderer Resolve(string name, IContext context);
}

/// <summary>
/// The enum and each member carry script binding names. The values run 0 to 2, so
/// default(SvgUnitType) is SVG_UNIT_TYPE_UNKNOWN.
/// </summary>
[ComVisible(true)]
[Legacy]
[Binding("SVGUnitTypes")]
[ComponentFlags(SpecLevel.Full)]
internal enum SvgUnitType : int
{
	[Binding("SVG_UNIT_TYPE_UNKNOWN")]
	SVG_UNIT_TYPE_UNKNOWN = 0,
	[Binding("SVG_UNIT_TYPE_USERSPACEONUSE")]
	SVG_UNIT_TYPE_USERSPACEONUSE = 1,
	[Binding("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
	SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}

internal interface IVectorOps
{
	Vector Combine(Vector first, Vector[] others);
}

internal interface IAutoTaggingApplier
{
	void Apply(DraneZo.Document document, DraneZo.AutoTaggingSettings settings);
}

/// <summary>
/// The values run from 0 to 24 with no gaps. Code that stores these as integers depends on that
/// order, so new members belong at the end.
/// </summary>
internal enum JsBinaryOperator : int
{
	Plus = 0,
	Minus = 1,
	Times = 2,
	Divide = 3,
	Modulo = 4,
	Equal = 5,
	NotEqual = 6,
	Greater = 7,
	GreaterOrEqual = 8,
	Less = 9,
	LessOrEqual = 10,
	StrictlyEqual = 11,
	StrictlyNotEqual = 12,
	BitwiseAnd = 13,
	BitwiseOr = 14,
	BitwiseXor = 15,
	LeftShift = 16,
	RightShift = 17,
	UnsignedRightShift = 18,
	InstanceOf = 19,
	In = 20,
	LogicalAnd = 21,
	LogicalOr = 22,
	Exponentiation = 23,
	NullishCoalescing = 24,
}

/// <summary>
/// Extends Stream and adds only SetCapacity, which every concrete subclass must implement.
/// </summary>
internal abstract class BufferedStreamBase : Stream
{
	public abstract void SetCapacity(int capacity);
}

internal delegate bool StringPairPredicate(string first, string second);

/// <summary>
/// Backed by byte. The 25 values, 0 through 24, fit well within it, and Inline is the default
/// because it is 0.
/// </summary>
internal enum DisplayType : byte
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
	None = 24,
}

/// <summary>
/// Apart from Regular = 0, each value is a distinct power of two, so styles can be OR-ed, for
/// example Bold | Underline = 1 | 4 = 5. Regular means no bit is set.
/// </summary>
internal enum FontStyleFlags : int
{
	Regular = 0,
	Bold = 1,
	Italic = 2,
	Underline = 4,
	Strikeout = 8,
	DoubleStrikeout = 16,
}

internal abstract class XmlNodeHandler
{
	public abstract void ReadXml(XmlReadContext context, XmlNode node);
}

/// <summary>
/// Declares paired calls (Save/Restore, Begin/End, BeginPath/CloseFigure) whose required ordering
/// lies with the implementer. Many calls take a DrawState that carries per-call drawing state.
/// </summary>
internal interface IGraphicsPath2
{
	void SetFillMode(int mode);
	void BeginPath();
	void AddLine(float x, float y);
	void AddLine(float x, float y, DrawState state);
	void CloseFigure();
	void AddRectangle(float x, float y, float width, float height);
	void AddRectangle(DrawState state);
	void ClearPath();
	void AddBounds(RectangleF bounds);
	void Save();
	void AddText(TextRun run, string text);
	void Restore();
	void AddPolygon(DrawState state);
	void Begin();
	void AddCircle(float radius, DrawState state);
	void End();
	void AddFont(FontKey font);
	void Flush();
	void SetBrush(IBrushSource brush);
	void Reset();
	void AddArc(float angle, DrawState state, bool clockwise);
	void Stroke();
	void AddSegment(int index, DrawState state);
	void AddNamed(string name, DrawState state);
	/// <summary>
	/// Image bytes are passed inline together with flags for masking, interpolation and inversion.
	/// </summary>
	void AddInlineImage(PointF location, SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, DrawState state);
	void AddGlyphs(IBrush2 brush, Dictionary<GlyphKey, int> glyphs);
	void Fill(DrawState state);
	void Clip();
	void AddRegions(IDictionary<int, List<RectangleF>> regions);
	void AddFontRegions(IDictionary<int, IDictionary<FontKey, RectangleF>> regions);
}

/// <summary>
/// Code is a ushort, so it holds 0 to 65535. Data has no initializer and starts as null.
/// </summary>
internal sealed class EncodedChunk
{
	public ushort Code;
	public byte[] Data;
}

internal interface IMeasurements
{
	void Measure(IStyleHolder style, MeasureOptions options);
	void SetLeft(double left);
	void SetTop(double top);
	void Align(IStyleHolder style);
	double GetWidth();
	void SetWidth(double width);
	double GetHeight();
	void SetHeight(double height);
	double GetLeft();
	void SetRight(double right);
	double GetTop();
	void SetBottom(double bottom);
	double GetBottom();
}

internal interface IPluginOutputs
{
	/// <summary>
	/// Outputs exposes the List itself, so callers can add to it directly as well as through
	/// AddOutput.
	/// </summary>
	List<DraneZo.Plugins.IDataSource> Outputs
	{
		get;
	}
	void AddOutput(DraneZo.Plugins.IDataSource output);
}

internal interface ILogWriter : ILogBase
{
	/// <summary>
	/// Takes two LogEntry values from one sender in a single call.
	/// </summary>
	void WriteEntry(object sender, LogEntry first, LogEntry second);
	void WriteError(object sender, string message, Exception exception);
	void WriteChar(object sender, char character, string message);
	void WriteInfo(object sender, string message);
	void WriteDebug(object sender, string message);
}

internal delegate TResult CombineFunc<T1, T2, TResult>(T1 first, T2 second);

internal interface IDocumentSettings
{
	void SetEnabled(bool enabled);
	void SetProperty(string name, string value);
	void SetLevel(int level);
	void SetName(string name);
	void Apply();
	void SetVisible(bool visible);
	void Reset();
}

[ComVisible(true)]
[ComponentFlags(SpecLevel.Basic)]
internal enum InputType : int
{
	/// <summary>
	/// Numbering starts at 1, so default(InputType), which is 0, matches no named member.
	/// </summary>
	Hidden = 1,
	Text = 2,
	Search = 3,
	Telephone = 4,
	Url = 5,
	Email = 6,
	Password = 7,
	Date = 8,
	Month = 9,
	Week = 10,
	Time = 11,
	LocalDateTime = 12,
	Number = 13,
	Range = 14,
	Color = 15,
	Checkbox = 16,
	Radio = 17,
	File = 18,
	Submit = 19,
	Image = 20,
	Reset = 21,
	Button = 22,
}

internal interface IBytesTransform
{
	byte[] Transform(byte[] data);
}

/// <summary>
/// Splits presence from value: HasValue lets callers check before GetValue, and Clear resets the
/// holder.
/// </summary>
internal interface IStateHolder2<T>
{
	bool HasValue();
	T GetValue();
	void Clear();
}

internal interface IRangeChecker2 : IRange
{
	/// <summary>
	/// IsInRange tests a value, while Clamp returns a value mapped into the range.
	/// </summary>
	bool IsInRange(double value);
	double Clamp(double value);
}

internal interface IConverterFactory
{
	/// <summary>
	/// ToText comes in two overloads, one taking ConvertOptions and one without.
	/// </summary>
	IAdapter<T> GetAdapter<T>();
	string ToText<T>(T value);
	string ToText<T>(T value, ConvertOptions options);
}

/// <summary>
/// Adds root and current-object state on top of IDocumentBuilder. SetCurrent and SetRoot replace
/// them.
/// </summary>
internal interface IElementBuilder : IDocumentBuilder
{
	IDocumentNodeMap GetRoot();
	IPdfObject GetCurrent();
	List<IChannel> GetChildren();
	void SetCurrent(IPdfObject current);
	void SetRoot(IDocumentNodeMap root);
}

internal interface IPairMapper
{
	void Map(IFormulaEvaluator source, IFormulaEvaluator target, IDocumentNode node);
	void Map(IResult source, IResult target);
	/// <summary>
	/// Returns the font pairs as a Dictionary, so each source font maps to at most one target.
	/// </summary>
	Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetMappings();
}
