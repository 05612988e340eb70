/*
 * Declares the contracts of a document and rendering engine, with no method bodies: script-facing
 * DOM shapes such as a 2D canvas context, storage, rectangles and blobs, and internal contracts
 * for tokenizing, path and style data, image sampling, serialization and writing. All behaviour
 * belongs to implementers, and these declarations fix only signatures, type constraints and
 * constant values. The CssName attribute pairs each script-facing member with a script-side name
 * string, and JsAccess marks a type as Import, Export or Both. Enum values such as tokenizer
 * states and node flags are explicit numbers, so code that stores or compares them depends on
 * those exact values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Script-side 2D drawing context whose CssName strings follow the HTML canvas 2D API. Several C#
/// overloads share one script name (fill, clip, isPointInPath, drawImage, putImageData), matching
/// that API's optional arguments. The path-free Fill, Stroke, Clip and IsPointInPath work on the
/// current path, which is built through the inherited path-builder members.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible]
[Dom]
[JsAccess(JsExposureKind.Import)]
internal interface ICanvasContext2D2 : ICanvasContext2D, IPathBuilder6
{
	[CssName("canvas")]
	HtmlCanvasElement Canvas
	{
		get;
	}

	/// <summary>
	/// Save pushes the current drawing state (transform, styles, alpha, shadow, clip) and Restore
	/// pops it, so calls must pair up; a Restore with nothing saved leaves the state unchanged
	/// under the canvas API.
	/// </summary>
	[CssName("save")]
	void Save();

	[CssName("restore")]
	void Restore();

	/// <summary>
	/// Scale multiplies the current transform: after Scale(2, 2), FillRect(1, 1, 1, 1) covers
	/// device pixels 2 to 4 on each axis.
	/// </summary>
	[CssName("scale")]
	void Scale(double x, double y);

	/// <summary>
	/// The angle is in radians and is applied about the current origin, so callers rotating about a
	/// point translate there first.
	/// </summary>
	[CssName("rotate")]
	void Rotate(double angle);

	[CssName("translate")]
	void Translate(double x, double y);

	/// <summary>
	/// Transform multiplies the current matrix by [a c e; b d f; 0 0 1], while SetTransform below
	/// replaces it. For example, SetTransform(1, 0, 0, 1, 10, 20) maps point (0, 0) to (10, 20),
	/// whatever transform was set before.
	/// </summary>
	[CssName("transform")]
	void Transform(double a, double b, double c, double d, double e, double f);

	[CssName("setTransform")]
	void SetTransform(double a, double b, double c, double d, double e, double f);

	[CssName("resetTransform")]
	void ResetTransform();

	/// <summary>
	/// Multiplies the alpha of everything drawn afterwards; the canvas range is 0 to 1, and
	/// out-of-range values are ignored there rather than clamped.
	/// </summary>
	[CssName("globalAlpha")]
	double GlobalAlpha
	{
		get;
		set;
	}

	[CssName("globalCompositeOperation")]
	string GlobalCompositeOperation
	{
		get;
		set;
	}

	/// <summary>
	/// Typed as object because it accepts a CSS colour string, a gradient from CreateLinearGradient
	/// or CreateRadialGradient, or a pattern from CreatePattern; FillStyle below accepts the same
	/// kinds.
	/// </summary>
	[CssName("strokeStyle")]
	object StrokeStyle
	{
		get;
		set;
	}

	[CssName("fillStyle")]
	object FillStyle
	{
		get;
		set;
	}

	[CssName("imageSmoothingEnabled")]
	bool ImageSmoothingEnabled
	{
		get;
		set;
	}

	[CssName("createLinearGradient")]
	ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

	[CssName("createRadialGradient")]
	ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

	/// <summary>
	/// The two overloads differ only in the source element. The repetition string takes canvas
	/// values such as "repeat" or "no-repeat".
	/// </summary>
	[CssName("createPattern")]
	ISvgTransformable CreatePattern(HtmlImageElement image, string repetition);

	[CssName("createPattern")]
	ISvgTransformable CreatePattern(HtmlCanvasElement canvas, string repetition);

	[CssName("shadowOffsetX")]
	double ShadowOffsetX
	{
		get;
		set;
	}

	[CssName("shadowOffsetY")]
	double ShadowOffsetY
	{
		get;
		set;
	}

	[CssName("shadowBlur")]
	double ShadowBlur
	{
		get;
		set;
	}

	/// <summary>
	/// A CSS colour string; under canvas rules, shadows are drawn only when this colour is not
	/// fully transparent and blur or an offset is nonzero.
	/// </summary>
	[CssName("shadowColor")]
	string ShadowColor
	{
		get;
		set;
	}

	[CssName("clearRect")]
	void ClearRect(double x, double y, double width, double height);

	[CssName("fillRect")]
	void FillRect(double x, double y, double width, double height);

	[CssName("strokeRect")]
	void StrokeRect(double x, double y, double width, double height);

	/// <summary>
	/// Clears the current path, so a Fill or Stroke without a Path2D argument after BeginPath
	/// affects only the segments added since.
	/// </summary>
	[CssName("beginPath")]
	void BeginPath();

	[CssName("fill")]
	void Fill();

	/// <summary>
	/// The fill rule chooses nonzero or even-odd: with two nested squares drawn in the same
	/// direction, nonzero fills the inner one while even-odd leaves it hollow.
	/// </summary>
	[CssName("fill")]
	void Fill(CanvasFillRule fillRule);

	[CssName("fill")]
	void Fill(Path2D path);

	[CssName("fill")]
	void Fill(Path2D path, CanvasFillRule fillRule);

	[CssName("stroke")]
	void Stroke();

	[CssName("stroke")]
	void Stroke(Path2D path);

	[CssName("drawFocusIfNeeded")]
	void DrawFocusIfNeeded(Element2 element);

	[CssName("clip")]
	void Clip();

	[CssName("clip")]
	void Clip(CanvasFillRule fillRule);

	[CssName("clip")]
	void Clip(Path2D path, CanvasFillRule fillRule);

	/// <summary>
	/// Tests the point against the current path, or against the given Path2D, using the fill rule.
	/// The current transform is applied to the path, not to the point.
	/// </summary>
	[CssName("isPointInPath")]
	bool IsPointInPath(double x, double y);

	[CssName("isPointInPath")]
	bool IsPointInPath(double x, double y, CanvasFillRule fillRule);

	[CssName("isPointInPath")]
	bool IsPointInPath(Path2D path, double x, double y);

	[CssName("isPointInPath")]
	bool IsPointInPath(Path2D path, double x, double y, CanvasFillRule fillRule);

	[CssName("isPointInStroke")]
	bool IsPointInStroke(double x, double y);

	bool IsPointInStroke(Path2D path, double x, double y);

	[CssName("fillText")]
	void FillText(string text, double x, double y);

	[CssName("fillText")]
	void FillText(string text, double x, double y, double maxWidth);

	[CssName("strokeText")]
	void StrokeText(string text, double x, double y);

	/// <summary>
	/// Unlike FillText, this maxWidth is nullable, so one overload can be called with or without a
	/// width limit.
	/// </summary>
	[CssName("strokeText")]
	void StrokeText(string text, double x, double y, double? maxWidth);

	[CssName("measureText")]
	TextMetrics MeasureText(string text);

	[CssName("drawImage")]
	void DrawImage(HtmlImageElement image, double dx, double dy);

	[CssName("drawImage")]
	void DrawImage(HtmlCanvasElement canvas, double dx, double dy);

	[CssName("drawImage")]
	void DrawImage(HtmlImageElement image, double dx, double dy, double dWidth, double dHeight);

	[CssName("drawImage")]
	void DrawImage(HtmlCanvasElement canvas, double dx, double dy, double dWidth, double dHeight);

	/// <summary>
	/// The nine-argument form copies the source rectangle (sx, sy, sWidth, sHeight) into the
	/// destination rectangle, scaling as needed. Drawing a 10x10 source into a 20x20 destination
	/// doubles each source pixel on both axes.
	/// </summary>
	[CssName("drawImage")]
	void DrawImage(HtmlImageElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

	[CssName("drawImage")]
	void DrawImage(HtmlCanvasElement canvas, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

	/// <summary>
	/// Has no CssName, so no script-side name is attached to it, unlike the members around it.
	/// </summary>
	void SetOptions(Dictionary<string, string> options);

	[CssName("removeHitRegion")]
	void RemoveHitRegion(string id);

	[CssName("clearHitRegions")]
	void ClearHitRegions();

	[CssName("createImageData")]
	IImageData CreateImageData(double width, double height);

	[CssName("createImageData")]
	IImageData CreateImageData(IImageData imageData);

	/// <summary>
	/// Reads pixels in device space, ignoring the current transform, and is unaffected by
	/// GlobalAlpha or compositing.
	/// </summary>
	[CssName("getImageData")]
	IImageData GetImageData(double sx, double sy, double sw, double sh);

	[CssName("putImageData")]
	void PutImageData(IImageData imageData, double dx, double dy);

	/// <summary>
	/// Only the part of imageData inside the dirty rectangle is written, placed at (dx + dirtyX, dy
	/// + dirtyY). For example, dirty (2, 2, 4, 4) with dx = 10 writes columns 12 to 15.
	/// </summary>
	[CssName("putImageData")]
	void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}

/// <summary>
/// Exported to script. It turns raw image bytes into a pattern for the given canvas, taking the
/// same repetition strings as CreatePattern.
/// </summary>
[JsAccess(JsExposureKind.Export)]
internal interface IPatternLoader
{
	ISvgTransformable LoadPattern(IGraphicsCanvas2 canvas, byte[] data, string repetition);
}

internal delegate void ChangeHandler2(object sender, ChangeEventArgs args);

/// <summary>
/// Extends IDisposable, so an implementer may hold resources that are released only when Dispose is
/// called.
/// </summary>
internal interface IStreamProcessor2 : IDisposable
{
	byte[] Process(byte[] data);
	ProcessingSession OpenSession();
	string GetName();
}

/// <summary>
/// Indexed by an unsigned position, so valid indices run from 0 to Length minus 1 and negative
/// values cannot be expressed.
/// </summary>
[ComVisible]
[CssName("DOMRectList")]
internal interface IDomRectList
{
	[CssName("length")]
	uint Length
	{
		get;
	}

	[CssName("item")]
	IDOMRect ItemAt(uint index);
}

internal abstract class ElementProcessor
{
	internal abstract ITextStyleSource Process(ICompressionFactory factory, ProcessingOptions options, HttpSession session);
}

/// <summary>
/// Plain mutable record of a token: its name, value, line, column, offset and quote character. The
/// fields are public and unvalidated, so their consistency rests on whoever fills them.
/// </summary>
internal sealed class TokenState
{
	public string Name;
	public int Line;
	public char Quote;
	public int Column;
	public int Offset;
	public string Value;
}

internal interface IDocumentSource
{
	ICounterSet Load();
	string Name();
}

/// <summary>
/// Visitor with one overload per node kind. C# picks the overload from the argument's static type,
/// so a node held as a base type must be dispatched by its own type before a specific Visit is
/// reached.
/// </summary>
internal interface IRenderTarget2
{
	void Visit(TextNode node);
	void Visit(ElementNode node);
	void Visit(CommentNode node);
	void Visit(DocumentNode node);
	void Visit(AttributeNode node);
}

internal interface ISettingsWriter
{
	void SetEnabled(bool enabled);
	void SetPair(string key, string value);
	void SetIndex(int index);
	void SetName(string name);
	void Reset();
	void SetVisible(bool visible);
	void Commit();
}

/// <summary>
/// Script-facing key/value store using the Web Storage member names. Key(index) returns the key at
/// that position, from 0 up to Length minus 1.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible]
[CssName("Storage")]
[JsAccess(JsExposureKind.Both)]
internal interface IStorage
{
	[CssName("length")]
	long Length
	{
		get;
	}

	[CssName("key")]
	string Key(long index);

	[CssName("getItem")]
	string GetItem(string key);

	[CssName("setItem")]
	void SetItem(string key, string value);

	[CssName("removeItem")]
	void RemoveItem(string key);

	[CssName("clear")]
	void Clear();
}

/// <summary>
/// The type parameters run result first and input second, the reverse of Func&lt;TInput,
/// TResult&gt;, so Transformer2&lt;string, int&gt; takes an int and returns a string.
/// </summary>
internal delegate TResult Transformer2<TResult, TInput>(TInput input);

/// <summary>
/// Values start at 1, so default(PathFillMode) is 0, which names no member; an uninitialised field
/// holds neither Alternate nor Winding.
/// </summary>
internal enum PathFillMode
{
	Alternate = 1,
	Winding = 2,
}

internal interface IPathSink
{
	void AddPoints(List<PathPoint> points, PathOptions options);
	void AddTransform(TransformInfo transform);
	void Close();
	void End();
}

/// <summary>
/// The two Sample overloads share every input and differ only in the out types. The compiler picks
/// the float or int form from the variables the caller passes.
/// </summary>
internal interface ArgbSamplerBase
{
	int get_Kind();
	void Sample(int x, int y, int width, int height, int stride, int offset, int bitsPerComponent, int[] data, out float a, out float r, out float g, out float b);
	void Sample(int x, int y, int width, int height, int stride, int offset, int bitsPerComponent, int[] data, out int a, out int r, out int g, out int b);
}

/// <summary>
/// Receives a batch of mutation records together with the observer that collected them, so one
/// callback can serve several observers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Both)]
internal delegate void MutationCallback(IList<MutationRecord> records, MutationObserver observer);

internal interface IDocumentWriter3
{
	string GetName();
	void Write(DraneZo.Document document, WriterOptions options);
}

/// <summary>
/// Tokenizer states numbered without gaps from 0 (Data) to 74. Any stored or compared number
/// depends on these values, so inserting a member mid-list would renumber every member after it.
/// </summary>
internal enum HtmlTokenizerState
{
	Data = 0,
	TagOpen = 1,
	TagName = 2,
	SelfClosingStartTag = 3,
	EndTagOpen = 4,
	BeforeAttributeName = 5,
	AttributeName = 6,
	AfterAttributeName = 7,
	BeforeAttributeValue = 8,
	AttributeValueUnquoted = 9,
	AttributeValueSingleQuoted = 10,
	AttributeValueDoubleQuoted = 11,
	AfterAttributeValueQuoted = 12,
	BogusComment = 13,
	MarkupDeclarationOpen = 14,
	CommentStart = 15,
	Comment = 16,
	CommentStartDash = 17,
	CommentEndDash = 18,
	CommentEnd = 19,
	CommentEndBang = 20,
	Doctype = 21,
	BeforeDoctypeName = 22,
	DoctypeName = 23,
	AfterDoctypeName = 24,
	BogusDoctype = 25,
	AfterDoctypePublicKeyword = 26,
	BeforeDoctypePublicIdentifier = 27,
	DoctypePublicIdentifierDoubleQuoted = 28,
	DoctypePublicIdentifierSingleQuoted = 29,
	AfterDoctypePublicIdentifier = 30,
	BetweenDoctypePublicAndSystemIdentifiers = 31,
	AfterDoctypeSystemKeyword = 32,
	BeforeDoctypeSystemIdentifier = 33,
	DoctypeSystemIdentifierDoubleQuoted = 34,
	DoctypeSystemIdentifierSingleQuoted = 35,
	AfterDoctypeSystemIdentifier = 36,
	CdataSection = 37,
	CdataSectionBracket = 38,
	CdataSectionEnd = 39,
	Rcdata = 40,
	RcdataLessthanSign = 41,
	RCDATAEndTagOpen = 42,
	RCDATAEndTagName = 43,
	ScriptData = 44,
	ScriptDataLessthanSign = 45,
	ScriptDataEndTagOpen = 46,
	ScriptDataEndTagName = 47,
	ScriptDataEscapeStart = 48,
	ScriptDataEscapeStartDash = 49,
	ScriptDataEscapedDashDash = 50,
	ScriptDataEscaped = 51,
	ScriptDataEscapedDash = 52,
	ScriptDataEscapedLessthanSign = 53,
	ScriptDataEscapedEndTagOpen = 54,
	ScriptDataEscapedEndTagName = 55,
	ScriptDataDoubleEscapeStart = 56,
	ScriptDataDoubleEscaped = 57,
	ScriptDataDoubleEscapedDash = 58,
	ScriptDataDoubleEscapedDashDash = 59,
	ScriptDataDoubleEscapedLessthanSign = 60,
	ScriptDataDoubleEscapeEnd = 61,
	Rawtext = 62,
	PlainText = 63,
	RawtextLessthanSign = 64,
	RawtextEndTagOpen = 65,
	RawtextEndTagName = 66,
	CharacterReferenceState = 67,
	NumericCharacterReferenceState = 68,
	HexadecimalCharacterReferenceStartState = 69,
	DecimalCharacterReferenceStartState = 70,
	HexadecimalCharacterReferenceState = 71,
	DecimalCharacterReferenceState = 72,
	NumericCharacterReferenceEndState = 73,
	CharacterReferenceEndState = 74,
}

internal interface IFontTable
{
	uint[] GetWidths();
	IDictionary<int, string> GetNames();
}

/// <summary>
/// The members are internal abstract, so only types in the same assembly, or in one granted
/// internal access, can derive a concrete class.
/// </summary>
internal abstract class StreamFilterBase2
{
	[Preserve(true)]
	internal abstract Stream Filter(Stream stream);
	[Preserve(true)]
	internal abstract void Apply(FilterParameters parameters);
}

/// <summary>
/// A mutable rectangle that adds setters over the read-only base; each CssName maps a property to
/// its DOMRect name.
/// </summary>
[ComVisible]
[CssName("DOMRect")]
internal interface IDOMRect : IDOMRectReadOnly
{
	[CssName("x")]
	double X
	{
		get;
		set;
	}

	[CssName("y")]
	double Y
	{
		get;
		set;
	}

	[CssName("width")]
	double Width
	{
		get;
		set;
	}

	[CssName("height")]
	double Height
	{
		get;
		set;
	}
}

/// <summary>
/// The WriteNumber overloads are chosen from the argument's static type: WriteNumber(5) binds to
/// the long form, and WriteNumber(5.0) binds to the double form.
/// </summary>
internal abstract class Writer
{
	public abstract void Execute();
	public abstract void WriteNumber(long value);
	public abstract void WriteNumber(double value);
	public abstract void SetText(string text);
	public abstract void SetFlag(bool flag);
	public abstract void Start();
	public abstract void Stop();
	public abstract void Flush();
	public abstract void SetLabel(string label);
	public abstract void Dispose();
}

internal interface IPathSource2 : IContentElement, IPdfObject, INodeInfo
{
	PathData GetPath();
	double[] GetValues();
	double[] GetOffsets();
	int GetWidth();
	int GetHeight();
	double[] Map(double[] values);
	double Map(double value);
}

/// <summary>
/// Open is 0, so default(ShadowRootMode) is Open; a mode that is never assigned reads as open, not
/// closed.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible]
[CssName("ShadowRootMode")]
[JsAccess(JsExposureKind.Both)]
internal enum ShadowRootMode
{
	[CssName("open")]
	Open = 0,
	[CssName("closed")]
	Closed = 1,
}

internal interface IElementInfo
{
	TreeNode GetNode();
	ParentNode GetParent();
	int GetDepth();
	ElementKind GetKind();
}

internal interface IRangeHolder
{
	VisitableBase GetStart();
	void SetStart(VisitableBase start);
	VisitableBase GetEnd();
	void SetEnd(VisitableBase end);
}

internal interface IProvider4
{
	IFlaggedValues GetSource();
}

/// <summary>
/// The class constraint restricts T to reference types, so null is a value that SetValue can
/// receive and GetValue can return.
/// </summary>
internal abstract class ValueHolderBase2<T> where T : class
{
	public abstract T GetValue();
	public abstract void SetValue(T value);
}

internal interface IRangeSource2 : IPdfContainer
{
	RangeInfo GetRange();
}

internal delegate ProgressResult ProgressHandler(ProgressSource source, object state);

internal sealed class PositionInfo
{
	public SourceNode Node;
	public int Line;
	public int Column;
}

internal interface IXmlNodeHolder
{
	XmlNode GetNode();
	void SetNode(XmlNode node);
	bool Contains(XmlNode node);
}

internal interface IBatchable
{
	void BeginBatch();
	void EndBatch();
}

internal interface IItemCollection4
{
	List<CollectionItem> GetItems();
	void SetItems(List<CollectionItem> items);
}

internal delegate void EventHandlerDelegate(object sender, HandlerEventArgs args);

/// <summary>
/// Script-facing blob shape. Size and the Slice bounds are unsigned 64-bit byte offsets, and Slice
/// also sets the content type of the result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Both)]
internal interface IBlobLike
{
	[CssName("size")]
	ulong Size
	{
		get;
	}

	[CssName("type")]
	string Type
	{
		get;
	}

	[CssName("slice")]
	IBlobLike Slice(ulong start, ulong end, string contentType);
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Both)]
internal interface IFontInfo4
{
	string GetFamily();
	string GetStyle();
	string GetName();
	Stream OpenStream();
	float GetSize();
	float SetScale(float scale);
	float Multiply(float value);
}

/// <summary>
/// ReadSample returns a sample byte and reports its coordinates through out parameters. Rewind,
/// Advance, NextRow and IsAtEnd steer the read position.
/// </summary>
internal interface IImageReader : IDisposable
{
	int GetWidth();
	int GetHeight();
	ColorSpace GetPalette();
	void SetTable(ushort[] table);
	byte ReadSample(out int x, out int y);
	void Rewind();
	void Advance();
	void NextRow();
	bool IsAtEnd();
}

internal interface IEncoder
{
	byte[] Encode(EncoderInput input);
}

internal interface IPathStyle : IContentElement, IPdfObject, INodeInfo
{
	INumericValue2 GetFill();
	INumericValue2 GetStroke();
	void SetFill(INumericValue2 value);
	ArrayOperand GetDash();
	void SetDash(ArrayOperand value);
	INumericValue2 GetStart();
	void SetStart(INumericValue2 value);
	INumericValue2 GetEnd();
	void SetEnd(INumericValue2 value);
	INumericValue2 GetMiter();
	void SetMiter(INumericValue2 value);
	INumericValue2 GetJoin();
	void SetJoin(INumericValue2 value);
	INumericValue2 GetCap();
	void SetCap(INumericValue2 value);
}

/// <summary>
/// Extends IDisposable, so the bytes, bounds and colours it exposes come from a resource that may
/// be released by Dispose.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Both)]
internal interface IBitmapSource : IResourceHolder, IDisposableHandle, IDisposable
{
	byte[] GetBytes();
	float GetOpacity();
	void SetOpacity(float opacity);
	System.Drawing.RectangleF GetBounds();
	System.Drawing.Color[] GetColors();
}

internal interface IGraphicsState6 : IDocumentElement, IStateItem
{
	int Compare(int index, StateComparison comparison);
	void Apply(StateChange change);
	ColorValue GetFillColor();
	bool HasFill();
	ColorValue GetStrokeColor();
	bool HasStroke();
	ColorValue GetTextColor();
	bool HasText();
	KeepSetting GetTransform();
	KeepSetting GetClipPath();
	KeepSetting GetMatrix();
}

internal interface IStyleable
{
	ResourceSet GetResources();
	TextValue GetTitle();
	TextValue GetAuthor();
	TextValue GetSubject();
	TextValue GetKeywords();
	TextValue GetCreator();
	AnnotationSet GetAnnotations();
}

internal interface ISerializer
{
	void Serialize(TextWriter writer, object value);
	string Serialize(object value);
	void Serialize(TextWriter writer, object value, Type type);
	void Serialize(IEventHandler handler, object value);
	void Serialize(IEventHandler handler, object value, Type type);
}

internal interface IDocumentSaver3
{
	void Save(DraneZo.Document document, WriterOptions options, string path);
	void Export(DraneZo.Document document, WriterOptions options, string path);
}

/// <summary>
/// Marked Flags, so members combine bitwise: Undefined | Null gives 3, and testing with (flags
/// &amp; NodeFlags.String) != 0 checks one kind. None (0) can't be tested that way, so compare it
/// for equality.
/// </summary>
[Flags]
internal enum NodeFlags
{
	None = 0,
	Undefined = 1,
	Null = 2,
	Boolean = 4,
	String = 8,
	Number = 16,
	Symbol = 64,
	BigInt = 128,
	Object = 256,
}

internal interface ICharSequence
{
	int GetLength();
	char CharAt(int index);
	ICharSequence Slice(int start, int end);
}

/// <summary>
/// Offers the same two-vector operation in two forms: as separate float components with out
/// results, or as Vector4 values.
/// </summary>
internal abstract class VectorTransformBase
{
	public abstract void Apply(float x1, float y1, float z1, float w1, float x2, float y2, float z2, float w2, out float x, out float y, out float z, out float w);
	public abstract System.Numerics.Vector4 Apply(System.Numerics.Vector4 first, System.Numerics.Vector4 second);
}

internal interface IStreamProvider2
{
	Stream OpenStream(string name);
	bool IsAvailable();
}

internal interface INodeProvider2
{
	NodeHandle GetNode();
	bool IsLoaded();
}

internal interface IIndexedList : ICounterState
{
	int GetCount2();
	void SetCount(int count);
	int GetCapacity();
	void SetCapacity(int capacity);
	int IndexOf(int value);
	string GetRange(int start, int length);
}

internal interface IGraphicsFactory2 : IGraphicsContext6, IDisposable
{
	IBoundedObject CreateTextLayout(System.Drawing.RectangleF bounds, float size, bool vertical, IColorStyle[] styles, WrapMode wrapMode);
	IBitmapSurface CreateImage(byte[] data);
	IBitmapSurface CreateImageSegment(byte[] data, int offset, int length);
	IBitmapSurface CreateImageFromStream(Stream stream);
	IBitmapSurface CreateImageFromBitmap(IBitmapSource source);
	IBitmapSurface CreateBlank(int width, int height);
	IImageInfo CreateFont(byte[] data);
	System.Drawing.PointF[] MeasurePoints(object value);
}

internal delegate T Reducer<T>(Accumulator<T> accumulator);

internal interface IAnimationState2
{
	void Advance(double time);
	void SetKeyframe(Keyframe keyframe);
	Glyph GetCurrent();
	void Reset();
	FrameInfo GetNext();
}

/// <summary>
/// Mirrors IIndexedList but names its count accessor GetCount rather than GetCount2, and derives
/// from a different base interface.
/// </summary>
internal interface IIndexedListAsync : IPositionTracker
{
	int GetCount();
	void SetCount(int count);
	int GetCapacity();
	void SetCapacity(int capacity);
	int IndexOf(int value);
	string GetRange(int start, int length);
}

/// <summary>
/// Both overloads produce one linked entry list, from either two glyph infos or two nodes of a
/// LinkedList of them.
/// </summary>
internal interface IComparer2
{
	ILinkedEntryList Merge(IGlyphInfo2 first, IGlyphInfo2 second);
	ILinkedEntryList Merge(LinkedListNode<IGlyphInfo2> first, LinkedListNode<IGlyphInfo2> second);
}

internal interface IRecordStore
{
	void SetRecord(int index, StoredRecord record, bool replace);
	StoredRecord GetRecord(int index);
}

internal interface IFormatter2
{
	string Format(int value);
	string Format(int value, bool upperCase);
}

[JsAccess(JsExposureKind.Export)]
internal interface IGradientFactory
{
	ICanvasGradient CreateGradient(double x0, double y0, double x1, double y1, Func<string, System.Drawing.Color> colorParser);
}

internal interface IStyleHolder2
{
	StyleTable.Entry GetStyle();
	LayoutNode GetFont();
	void SetFont(LayoutNode font);
}

internal interface IFontProvider
{
	FontFamilyInfo GetFontFamily();
	FontFaceInfo GetFontFace();
}

internal interface IIntCalculator
{
	int Calculate(int value);
	int Combine(int first, int second);
}

internal interface IPropertyBag
{
	bool ContainsKey(string key);
	void Set(string key, object value);
}

internal interface IRenderQueue
{
	void Enqueue(RenderItem item);
	void AddRange(List<IContentParser> items);
	void RemoveRange(List<IContentParser> items);
	int Count();
	void SetCapacity(int capacity);
}

internal interface IMarginSet
{
	FlowAssignmentInfo GetLeft();
	FlowAssignmentInfo GetRight();
	MarginValue GetTop();
	MarginValue GetBottom();
	MarginValue GetInnerLeft();
	MarginValue GetInnerTop();
	int GetLeftWidth();
	int GetRightWidth();
	int GetTopWidth();
	int GetBottomWidth();
}

internal interface IRangeSet
{
	IReadOnlyList<RangeEntry> GetFirst();
	void SetFirst(IReadOnlyList<RangeEntry> items);
	IReadOnlyList<RangeMarker> GetSecond();
	void SetSecond(IReadOnlyList<RangeMarker> items);
}

internal interface IOwnerHolder
{
	Node GetOwner();
}

internal interface IValueHolder7<T> : IValueSource
{
	T GetValue();
	void SetValue(T value);
}

internal interface INamedItem : ITreeNavigator
{
	string GetName();
	void SetName(string name);
	ItemKind GetKind();
	void SetKind(ItemKind kind);
}

/// <summary>
/// Overloads are chosen from the static types of the first two arguments and of the third (string
/// or ResourceLocator). A bare null third argument is ambiguous wherever both forms exist for the
/// same first two types, so it must be cast.
/// </summary>
internal interface IElementFactory3
{
	OperationResult Create(MarkupDocument document, PageOptions options, string value);
	OperationResult Create(MarkupElement element, PageOptions options, string value);
	OperationResult Create(MarkupElement element, PageOptions options, ResourceLocator locator);
	OperationResult Create(MarkupDocument document, ImageOptions options, string value);
	OperationResult Create(MarkupElement element, ImageOptions options, string value);
	OperationResult Create(MarkupDocument document, TextOptions options, string value);
	OperationResult Create(MarkupElement element, TextOptions options, string value);
	OperationResult Create(MarkupDocument document, StyleOptions options, string value);
	OperationResult Create(MarkupElement element, StyleOptions options, string value);
	OperationResult Create(MarkupElement element, StyleOptions options, ResourceLocator locator);
	OperationResult Create(MarkupDocument document, LayoutOptions options, string value);
	OperationResult Create(MarkupElement element, LayoutOptions options, string value);
	OperationResult Create(MarkupElement element, LayoutOptions options, ResourceLocator locator);
	OperationResult Create(MarkupDocument document, FontOptions options, string value);
	OperationResult Create(MarkupElement element, FontOptions options, string value);
	OperationResult Create(MarkupDocument document, RenderOptions options, string value);
	OperationResult Create(MarkupElement element, RenderOptions options, string value);
	OperationResult Create(MarkupElement element, RenderOptions options, ResourceLocator locator);
}

/// <summary>
/// Unset is -1 and is separate from the default: default(Step) is Zero, so a field that is never
/// assigned reads as Zero, not Unset.
/// </summary>
internal enum Step
{
	Unset = -1,
	Zero = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
}

internal delegate TResult Combiner<TFirst, TSecond, TResult>(TFirst first, TSecond second);

/// <summary>
/// The struct constraint admits only non-nullable value types, so T can't be a class or a
/// Nullable&lt;T&gt;.
/// </summary>
internal abstract class PropertyWriter2<T> : IUriParts where T : struct
{
	public abstract void Write(T value);
	public abstract void Write(T value, KeyValuePair<string, object> property);
	public abstract void Write(T value, KeyValuePair<string, object>[] properties);
}

internal interface IRenderable2
{
	RenderResult Render();
}

internal interface IItemSource
{
	IEnumerable<IRenderState> GetItems();
}

/// <summary>
/// The abstract override makes Paint abstract again, so every concrete subclass must supply its own
/// Paint whatever PainterBase provides.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Import)]
internal abstract class ContextPainter : PainterBase
{
	public abstract override void Paint(PaintContext context);
}
