/// <summary>
/// Declares internal contracts and data shapes: interfaces, abstract bases, classes that hold only
/// fields, enums and two delegates, none of them with a method body. Several interfaces carry
/// binding-name attributes whose strings match DOM and canvas script names, so script reaches those
/// members under the lowercase names while .NET code uses the PascalCase ones. The field-only
/// classes declare no constructors, so every numeric field starts at zero and every reference field
/// at null until a caller assigns it. Interfaces refer to one another: INodeList holds
/// IStyleContext2 items, and IStyleContext2 hands back INodeList and ISelectable.
/// </summary>
internal interface IDocumentLoader
{
	hiy<fgx.fgy, aboj> LoadDocument(aboj options, IPackageStore store);

	hiy<fgx.fgy, aboj> LoadDocumentFromPath(aboj options, string path);

	hiy<fgx.fgy, aboj> LoadDocumentFromStream(aboj options, System.IO.Stream stream);
}
internal interface IValueProvider2 : IProxyBase, IScriptValues
{
	/// <summary>
	/// GetValue&lt;T&gt; returns object, so T does not type the result; callers must cast, and a
	/// wrong cast fails at run time with InvalidCastException rather than at compile time.
	/// </summary>
	object GetValue<T>();

	bool HasValue();

	object GetDefaultValue();
}
internal interface IContentSession : IElementNode3, System.IDisposable
{
	/// <summary>
	/// Each Open variant returns another IContentSession, so calls can chain, and because the
	/// contract extends IDisposable a returned session can sit in a using block.
	/// </summary>
	IContentSession Open(LayoutKit.AlignmentKind alignment);

	IContentSession OpenWithOptions(LayoutKit.AlignmentKind alignment, bool option);

	IContentSession OpenWithFlags(LayoutKit.AlignmentKind alignment, bool first, bool second);

	System.Collections.Generic.IEnumerable<IElementNode3> GetChildren();

	IRenderSettings GetRoot();

	void SetFlags(bool first, bool second);

	void Apply(dti value);

	System.Collections.Generic.IEnumerable<System.Tuple<ILayoutContext, IElementNode3>> GetPairs(ILayoutContext context);
}
internal interface ICalendarSource
{
	System.Collections.Generic.IList<ActionDispatcher> GetDispatchers();

	System.TimeZoneInfo GetTimeZone();

	void SetTimeZone(System.TimeZoneInfo timeZone);

	IScriptHost Convert(IQueryContext context);
}
internal enum TokenKind
{
	Unknown,
	Identifier,
	Text
}
/// <summary>
/// Sealed reference holder: a callee that receives the box can replace Value and the caller sees
/// the new object, which passing a plain object parameter would not allow.
/// </summary>
internal sealed class ValueBox2
{
	public object Value;
}
internal delegate void CompletionHandler();
internal interface IDocumentContext3
{
	cgv GetStyle();

	fkr GetScope();

	bool IsReady();

	bool IsDirty();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IDomElement2
{
	TokenSource GetAttributes();

	CharReader GetNamespace();

	SeekResult GetParent();

	tjm GetOwnerDocument();

	AttributeItem AppendChild(nev node);

	System.Collections.Generic.IEnumerable<AttributeItem> GetChildren();

	AttributeItem RemoveChild();

	void InsertBefore(AttributeItem item);

	void SetAttribute(AttributeItem item, syn value);

	void RemoveAttribute(syn value);

	System.Collections.Generic.IEnumerable<RuleCheckerBase> GetEventListeners();

	System.Collections.Generic.IEnumerable<ConverterBase2> GetRules();
}
internal interface IEventSink
{
	void OnEvent(dcn e);
}
internal interface IXmpProperty : avk
{
	IMetadataAccessor GetNamespace();

	DraneZo.XmpFieldType GetFieldType();

	DraneZo.XmpField GetField();

	DraneZo.XmpField[] GetFields();

	bool IsArray();

	void AddField(DraneZo.XmpField field);

	void SetName(string name);
}
internal interface ICharSequence
{
	int GetLength();

	/// <summary>
	/// Subsequence names its second parameter end, while IStringBuffer2.Substring and
	/// IIntSource.Substring name theirs length, so a caller moving between these contracts must
	/// convert between the two forms.
	/// </summary>
	char GetCharAt(int index);

	ICharSequence Subsequence(int start, int end);
}
internal interface IResettable4
{
	void Reset();
}
internal interface ITokenParser2
{
	bool ParseToken(string text, AnnotationInfo info, ReplaceState state, bool first, bool second, out IStringBuffer buffer, out FontProgram font, out string result);

	bool ParseTokenWithCheck(string text, AnnotationInfo info, ReplaceState state, bool first, bool second, IFlagCheck check, out IStringBuffer buffer, out FontProgram font, out string result);
}
internal interface IFlushable3
{
	void Flush();
}
internal interface ISelectable : IStyleContext2
{
	bool GetSelected();

	void SetSelected(bool selected);
}
internal interface IItemList4
{
	void SetReadOnly(bool readOnly);

	int GetCount();

	/// <summary>
	/// IndexerName("Item") fixes the metadata name of this indexer as Item, the name other .NET
	/// languages see; C# callers still use brackets.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IElementInfo this[int index] { get; }

	IElementInfo GetItemByName(string name);
}
internal sealed class LayoutBox
{
	private float width;

	private System.Collections.Generic.List<StepPipeline> pipelines;
}
internal interface IVectorMath2
{
	ColorScheme Add(ColorScheme first, ColorScheme second);

	void Interpolate(ColorScheme first, ColorScheme second, ColorScheme result);
}
internal interface IGraphicsContext4 : IDocumentNode
{
	IFormContext GetBrush();

	IContentElement GetPen();

	void SetPen(IContentElement pen);

	INodeList GetTransform();

	PdfDictionary GetClip();

	double GetOpacity();

	ITreeWalker2 GetFont();

	IElementHost GetTextMetrics();

	IDualValue GetImage();

	IContentElement GetFillStyle();

	bool IsAntialiased();

	void SetAntialiased(bool value);

	bool IsSmoothing();

	bool IsVisible();

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
/// <summary>
/// No constructor sets Indices or Offsets, so both stay null until code that fills the header
/// creates them. Offset, Length and Checksum are long, so values beyond int.MaxValue
/// (2,147,483,647) fit.
/// </summary>
internal sealed class BlockHeader
{
	public int Version;

	public long Offset;

	public int Flags;

	public System.Collections.Generic.List<int> Indices;

	public int[] Offsets;

	public long Length;

	public long Checksum;
}
internal interface IObjectCloner : IProxyBase, IScriptValues
{
	/// <summary>
	/// Like GetValue&lt;T&gt; above, Clone&lt;T&gt; returns object, so the caller casts the result.
	/// </summary>
	object Clone<T>();

	bool IsCloneable();
}
internal interface IQueryFactory<T>
{
	sqk<T> CreateQuery(string expression);
}
internal interface ITextTransformer
{
	bool IsEnabled();

	string Transform(string text);
}
internal interface IResourceProvider3
{
	string GetResourceText(string name);

	byte[] GetResourceBytes(string name);

	[ThreadSafe(true)]
	byte[] GetSharedResourceBytes(string name);

	IDecoder GetFont(string name, float size, System.Drawing.FontStyle style);
}
internal interface IRangeFactory
{
	IExtendedMatcher CreateMatcher(tyf pattern, int flags);
}
internal interface IDocumentServices
{
	PageInfo2 GetStyleService();

	DocumentOptions GetLayoutService();

	SourceNode GetResourceService();

	lwd GetEventService();

	ItemCollection<sie> GetItems();

	ResolveArguments GetSettings();
}
internal interface IStyleProperties
{
	/// <summary>
	/// WithScale is the only member here that returns IStyleProperties; the Set methods return
	/// void.
	/// </summary>
	IStyleProperties WithScale(float scale);

	int GetId();

	string GetName();

	float GetWidth();

	void SetWidth(float value);

	float GetHeight();

	void SetHeight(float value);

	float GetTop();

	void SetTop(float value);

	float GetLeft();

	void SetLeft(float value);

	float GetRight();

	void SetRight(float value);

	float GetBottom();

	void SetBottom(float value);

	float GetMarginX();

	void SetMarginX(float value);

	float GetMarginY();

	void SetMarginY(float value);

	bool IsVisible();

	void SetVisible(bool visible);
}
internal interface IStyleSheetSink
{
	void Accept(xuj rule);

	void AcceptRule(ICssFontFaceRule rule);
}
internal interface IFontSource
{
	ScriptGlobal GetFontFamily();

	xd GetFontData();
}
internal abstract class NamedValueBase
{
	public abstract bool Contains(string name);

	public abstract NamedValueBase GetByName(string name);

	public abstract bool SetByName(string name, bool value);

	public abstract bool IsEmpty();

	public abstract bool IsReadOnly();

	/// <summary>
	/// Count and index are uint, so a negative int must be cast and wraps: (uint)-1 becomes
	/// 4,294,967,295.
	/// </summary>
	public abstract uint GetCount();

	public abstract void SetCount(uint count);

	[System.Runtime.CompilerServices.IndexerName("Item")]
	public abstract NamedValueBase this[uint index] { get; }

	public abstract object GetValue();
}
/// <summary>
/// GetLength and GetBytes match IByteSource2's members by signature, so these abstract declarations
/// implement that interface and each subclass fills it by overriding them.
/// </summary>
internal abstract class TextBuffer2 : IByteSource2
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetLength();

	public abstract byte[] GetBytes();

	public abstract string GetLine(int index);

	public abstract void Append(string text);

	public abstract void Insert(string text, int index);

	public abstract void Remove(int index);

	[System.Runtime.CompilerServices.IndexerName("Item")]
	public abstract string this[int index] { get; set; }
}
internal interface ILayoutNode
{
	int GetX();

	void SetX(int value);

	int GetY();

	void SetY(int value);

	/// <summary>
	/// GetChildren returns the List itself, so a caller can add or remove children through it;
	/// SetChildren swaps in a whole new list.
	/// </summary>
	System.Collections.Generic.List<ILayoutNode> GetChildren();

	void SetChildren(System.Collections.Generic.List<ILayoutNode> children);

	int GetDepth();

	void SetDepth(int depth);

	int GetIndex();

	void SetIndex(int index);

	ITextMetrics GetStyle();

	void SetStyle(ITextMetrics style);

	float GetScaleX();

	void SetScaleX(float value);

	float GetScaleY();

	void SetScaleY(float value);
}
/// <summary>
/// Plain record with no constructor: a new instance has every int and long field at 0.
/// </summary>
internal sealed class MetricsRecord
{
	public int Index;

	public long Offset;

	public int Flags;

	public int Width;

	public long Start;

	public long End;

	public int Descent;

	public int Height;

	public int Ascent;

	public long Timestamp;

	public int Count;

	public long Extent;
}
internal interface IValueResolver2
{
	/// <summary>
	/// Resolve receives another IValueResolver2 as next, so resolvers can be linked into a chain.
	/// </summary>
	object Resolve(IResultSource2 source, System.Type type, ypd options, IValueResolver2 next);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("StyleSheetList")]
[ComPolicy(CompatibilityMode.Full)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<obh>, System.Collections.IEnumerable
{
	[BindingName("length")]
	int Length { get; }

	/// <summary>
	/// IndexerName gives .NET callers the name Item, while BindingName gives script the lowercase
	/// item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[BindingName("item")]
	obh this[int index] { get; }
}
internal interface IConverter5
{
	qis Convert(zsm value);
}
/// <summary>
/// INodeList is itself an IStyleContext2 and holds IStyleContext2 items, and
/// IStyleContext2.GetChildren returns INodeList, so lists and their items nest to any depth.
/// </summary>
internal interface INodeList : IStyleContext2, System.Collections.Generic.IEnumerable<IStyleContext2>, System.Collections.IEnumerable, IDocumentNode
{
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IStyleContext2 this[int index] { get; set; }

	int GetLength();

	void Add(IStyleContext2 item);

	void AddRange(IStyleContext2[] items);

	void Insert(IStyleContext2 item, int index);

	void Remove(IStyleContext2 item);

	void RemoveAt(int index);

	void Clear();

	int IndexOf(IStyleContext2 item);

	System.Collections.Generic.List<IStyleContext2> ToList();

	System.Collections.Generic.List<IStyleContext2> GetSelectedItems();

	void SetItems(System.Collections.Generic.List<IStyleContext2> items);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("ShadowRootMode")]
[ComPolicy(CompatibilityMode.Full)]
internal enum ShadowRootMode
{
	[BindingName("open")]
	Open,
	[BindingName("closed")]
	Closed
}
internal interface IEventRegistrar
{
	/// <summary>
	/// The two Register overloads key the same handler type either by numeric id or by name.
	/// </summary>
	void Register(int eventId, xrx handler);

	void Register(string eventName, xrx handler);
}
internal enum BreakMode
{
	/// <summary>
	/// Any is 0, so it is the default for an unassigned BreakMode.
	/// </summary>
	Any,
	Block,
	Flow
}
internal interface IAnnotationVisitor2
{
	void Visit(abdd annotation);
}
internal interface IScaleable
{
	wfz Scale(float factor);
}
internal interface IKeyStore : System.IDisposable
{
	byte[] Protect(byte[] data);

	spx GetKey();

	string GetKeyName();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Standard)]
internal interface ICanvasPath2D
{
	[BindingName("closePath")]
	void ClosePath();

	[BindingName("moveTo")]
	void MoveTo(double x, double y);

	[BindingName("lineTo")]
	void LineTo(double x, double y);

	[BindingName("quadraticCurveTo")]
	void QuadraticCurveTo(double controlX, double controlY, double x, double y);

	[BindingName("bezierCurveTo")]
	void BezierCurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

	[BindingName("arcTo")]
	void ArcTo(double x1, double y1, double x2, double y2, double radius);

	[BindingName("rect")]
	void Rect(double x, double y, double width, double height);

	[BindingName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle);

	/// <summary>
	/// Both Arc overloads bind to "arc" and differ only by the trailing anticlockwise flag.
	/// </summary>
	[BindingName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

	[BindingName("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	/// <summary>
	/// EllipseWithDirection binds to "ellipse" like Ellipse above, so here the C# names differ
	/// while the script name is shared, unlike the two Arc overloads.
	/// </summary>
	[BindingName("ellipse")]
	void EllipseWithDirection(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IEncodingInfo
{
	string GetEncodingName();

	string GetMimeType();
}
internal interface IDeepCopyable : IProxyBase, IScriptValues
{
	/// <summary>
	/// Copy&lt;T&gt; also returns object, so the caller casts the copy.
	/// </summary>
	object Copy<T>();

	bool CanCopy();
}
internal interface IAttributeValue
{
	short GetShortValue();

	IAttributeValue Next();

	IAttributeValue Previous();

	IAttributeValue Clone();

	int GetIntValue();

	float GetFloatValue();

	string GetName();

	string GetNamespace();

	IAttributeValue GetParent();

	string GetStringValue();

	IAttributeValue GetFirstChild();
}
/// <summary>
/// Width and Height are stored apart from the edge fields; nothing in this class keeps Width equal
/// to Right minus Left (for example Left 10, Right 110 and Width 100), so whoever fills the record
/// keeps them in step.
/// </summary>
internal sealed class ViewportInfo
{
	public int Left;

	public int Top;

	public int Right;

	public int Bottom;

	public int Width;

	public int Height;

	public int ScrollX;

	public int ScrollY;
}
internal interface IContentFilter : IQueueHandler
{
	ElementRef Filter(ISegmentSource source, dbr rule);

	IContentFilter Clone();

	System.Collections.Generic.List<dbr> GetRules();

	void SetRules(System.Collections.Generic.List<dbr> rules);
}
internal interface IStyleOwner
{
	ITupleEncoder GetStyleSheet();
}
internal interface IRenderTarget
{
	dlw GetCanvas();

	ValidationError GetContext();
}
/// <summary>
/// Values run from None = 0 to Property = 6 in declaration order; inserting a member in the middle
/// renumbers those after it.
/// </summary>
internal enum AccessorKind
{
	None,
	Get,
	Set,
	Init,
	Constructor,
	Method,
	Property
}
internal interface ILocalized
{
	string GetLocale();

	void SetLocale(string locale);

	System.Globalization.CultureInfo GetCulture();
}
internal interface ILogWriter2 : IErrorSink
{
	void WriteDebug(object message, IMeasurementInfo info);

	void WriteInfo(object message, IMeasurementInfo info);

	void WriteWarning(object message, string name, IMeasurementInfo info);

	void WriteError(object message, string name, IMeasurementInfo info);

	void WriteTrace(object message, IMeasurementInfo info);

	void WriteFatal(object message, IMeasurementInfo info);

	void WriteWithCode(object message, string name, int code, IMeasurementInfo info);

	void WriteMessage(object message, IMeasurementInfo info);

	void WriteNamed(object message, string name, IMeasurementInfo info);

	void WriteNamedWithCode(object message, string name, int code, IMeasurementInfo info);

	void WriteFormatted(object message, string name, object argument, int code, IMeasurementInfo info);

	void WriteFlagged(object message, string name, bool flag, IMeasurementInfo info);
}
internal interface IStringBuffer2 : ICounter4
{
	int GetLength();

	void SetLength(int length);

	int GetCapacity();

	void SetCapacity(int capacity);

	int GetCharCount(int index);

	string Substring(int start, int length);
}
internal interface IAnchorHandler
{
	void Attach(aap anchor);

	void Detach(aap anchor);
}
/// <summary>
/// TResult comes first and TInput second, the reverse of Func&lt;TInput, TResult&gt;, so a
/// Transformer&lt;string, int&gt; takes an int and returns a string.
/// </summary>
internal delegate TResult Transformer<TResult, TInput>(TInput input);
internal interface IBitmapSource : iwy, System.IDisposable
{
	abd GetBitmap();

	double[] GetPixels();
}
internal interface IIdentified
{
	int GetId();

	void SetId(int id);
}
internal interface IRectangleLayout
{
	IRectangleLayout Clone();

	sxi Layout(System.Drawing.RectangleF bounds, abbd context, bool measureOnly);

	bool IsValid();
}
internal interface ISizeProvider
{
	System.Drawing.SizeF GetSize();

	void SetSize(System.Drawing.SizeF size);
}
internal interface IGenericCloner : IProxyBase, IScriptValues
{
	object Clone<T>();
}
internal interface IFlagSet
{
	bool GetFlagA();

	void SetFlagA(bool value);

	bool GetFlagB();

	void SetFlagB(bool value);

	bool GetFlagC();

	void SetFlagC(bool value);
}
internal interface IByteWriter
{
	bool WriteByte(byte value);

	bool WriteBytes(byte[] buffer, int count);

	bool WriteChar(char value);

	bool WriteChars(char[] buffer, int count);

	bool ReadBytes(byte[] buffer, int count);

	int GetPosition();

	void Transform(byte[] input, byte[] output);
}
/// <summary>
/// Inner has the same base type as the wrapper, so wrappers can nest; it is null until assigned.
/// </summary>
internal sealed class Wrapper : nwp
{
	internal nwp Inner;
}
internal interface IScopeHandler : System.IDisposable
{
	void Handle(IVisitor7 visitor);
}
internal static class Tables
{
	/// <summary>
	/// readonly means only a static initializer or static constructor of Tables can assign the
	/// array; its elements stay writable by any code that can see it.
	/// </summary>
	internal static readonly int[] Lookup;
}
internal interface IQueryBuilder
{
	IMetricsSource2 Build(xcl query);
}
internal interface IStreamLoader
{
	int IndexOfChar(char value);

	void Load(System.IO.Stream stream, bool leaveOpen);

	void Load(System.IO.Stream stream, bool leaveOpen, bool strict);

	System.Collections.Generic.IDictionary<int, IStyleApplier> GetEntries();

	System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> GetStringPairs();

	bool IsLoaded();

	System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, object>> GetObjectPairs();

	int Store(int key, string value);
}
internal interface IIntSource : System.IDisposable, IKeyed
{
	int GetLength();

	int GetFirst();

	int GetLast();

	int GetCurrent();

	void Advance();

	int GetValue();

	int SetValue(int value);

	string Substring(int start, int length);
}
internal interface IPatchEngine
{
	void ApplyPatches(System.Collections.Generic.List<wdv> patches, zue target);

	void Register(hic handler);

	void Begin();

	void Commit();
}
/// <summary>
/// Get and Set have the values 1 and 2 here as in AccessorKind, but the two enums are distinct
/// types and converting between them needs an explicit cast.
/// </summary>
internal enum PropertyKind
{
	Data,
	Get,
	Set
}
internal interface IStringStore
{
	string GetName();

	void SetName(string name);

	System.Collections.Generic.List<string> GetValues();

	void SetValues(System.Collections.Generic.List<string> values);

	jpj GetOwner();

	void SetOwner(jpj owner);
}
/// <summary>
/// Default is 0 and so is the value of an unassigned ZoomMode.
/// </summary>
internal enum ZoomMode
{
	Default,
	FitHeight,
	FitWidth,
	FitRect
}
internal interface IEncoder
{
	Glyph Encode(hrw source);

	void Write(Glyph glyph, uint code);

	void WriteNamed(Glyph glyph, uint code, string name);
}
internal interface IFormControl : IPropertyLink, IStyleContext2
{
	INumericValue GetMaxLength();

	IBoundsValues GetForm();

	INodeList GetItems();

	AnnotationInfo GetLabel();

	PdfDictionary GetDisabled();

	PdfDictionary GetReadOnly();

	IAnnotationCollection GetValidity();

	PdfDictionary GetRequired();

	IClock2 GetSelection2();

	INumericValue SetValue();

	INumericValue GetMinLength();

	PdfDictionary SetDisabled();

	PdfDictionary GetMultiple();

	/// <summary>
	/// An implicit implementation must declare a public GetType returning IStringSource, which
	/// hides object.GetType on that class; the runtime System.Type is then reached through a cast
	/// to object.
	/// </summary>
	IStringSource GetType();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface INodeIterator2 : System.IDisposable
{
	[BindingName("root")]
	EvaluationContext2 Root { get; }

	[BindingName("whatToShow")]
	long WhatToShow { get; }

	[BindingName("filter")]
	IEvaluator Filter { get; }
}
internal interface IMarkupSource
{
	GraphicsContext GetMarkup();

	ajj GetDocument();
}
internal sealed class TransformMatrix
{
	internal float Coefficient1;

	internal float Coefficient2;

	internal float Coefficient3;

	internal float Coefficient4;

	internal float Coefficient5;

	internal float Coefficient6;

	internal float Coefficient7;

	internal float Coefficient8;

	internal float Coefficient9;

	internal float Coefficient10;

	internal float Coefficient11;

	internal float Coefficient12;

	internal float Coefficient13;

	internal float Coefficient14;

	internal float Coefficient15;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IXPathResult
{
	[BindingName("resultType")]
	gix ResultType { get; }

	[BindingName("numberValue")]
	double NumberValue { get; }

	[BindingName("stringValue")]
	string StringValue { get; }

	[BindingName("booleanValue")]
	bool BooleanValue { get; }

	[BindingName("singleNodeValue")]
	[JsNullable]
	EvaluationContext2 SingleNodeValue { get; }

	[BindingName("invalidIteratorState")]
	bool InvalidIteratorState { get; }

	[BindingName("snapshotLength")]
	int SnapshotLength { get; }

	[BindingName("iterateNext")]
	EvaluationContext2 IterateNext();

	[BindingName("snapshotItem")]
	[JsNullable]
	EvaluationContext2 SnapshotItem(int index);
}
internal interface IHandlerResolver
{
	qwi Resolve(ImageSource2 source);
}
internal interface IAttributeSetter
{
	void SetAttribute(string value);

	void SetProperty(string value);
}
internal interface IStyleContext2
{
	IContentElement GetStyle();

	void SetStyle(IContentElement style);

	System.IO.Stream GetStream();

	string GetContent();

	bool IsEnabled();

	bool IsVisible();

	bool IsActive();

	bool IsFocused();

	bool IsHidden();

	bool IsLocked();

	bool IsSelected();

	bool IsDirty();

	bool IsExpanded();

	bool IsReadOnly();

	IAnnotationCollection GetScope();

	IStringBuffer GetTarget();

	IStringSource GetFont();

	PdfDictionary GetCanvas();

	INodeList GetChildren();

	ISettingsContainer GetLayout();

	ISelectable GetSelection();

	IContentElement GetValue();

	INamedValue GetHandlers();

	INumericValue GetNumericValue();

	IStyleContext2 GetParent5();

	PdfObjectType GetBounds();

	bool IsOpen();

	void SetOpen(bool open);

	IRangeReader GetRenderer();

	/// <summary>
	/// Every class already inherits a public ToString from object, which satisfies this member
	/// without further code.
	/// </summary>
	string ToString();
}
internal abstract class TextNodeBase : tve
{
	internal abstract string GetTextValue();
}
internal sealed class ElementStore
{
	/// <summary>
	/// A non-generic Hashtable: keys and values are object, and indexing with an absent key returns
	/// null instead of throwing.
	/// </summary>
	public System.Collections.Hashtable Table;
}
internal enum MarkupFormat
{
	Xhtml,
	/// <summary>
	/// Xhtml is 0 and therefore the default format.
	/// </summary>
	Html5
}
internal interface IByteSource2
{
	/// <summary>
	/// TextBuffer2 implements this contract through its abstract members.
	/// </summary>
	int GetLength();

	byte[] GetBytes();
}
internal interface IOwnerCollection : LoadedItem, vhz
{
	System.Collections.Generic.List<IDocumentContext3> Filter(System.Collections.Generic.List<IDocumentContext3> items);

	System.Collections.Generic.List<IDocumentContext3> FilterTop(System.Collections.Generic.List<IDocumentContext3> items, int count);

	string GetName(qtb owner);

	void SetName(qtb owner, ots name);

	bool Contains(System.Collections.Generic.List<IDocumentContext3> items);

	bool ContainsFrom(System.Collections.Generic.List<IDocumentContext3> items, int start);

	System.Collections.Generic.List<IDocumentContext3> GetRange(System.Collections.Generic.List<IDocumentContext3> items, int start, int count);
}
internal interface IPathTransform
{
	void Translate(double x, double y);

	void Apply(kzq matrix);

	rez GetMatrix();
}
internal interface IRegistrationOrder<TService>
{
	/// <summary>
	/// The constraint allows only types assignable to TService as anchors for InsteadOf, Before and
	/// After.
	/// </summary>
	void InsteadOf<TRegistrationType>() where TRegistrationType : TService;

	void Before<TRegistrationType>() where TRegistrationType : TService;

	void After<TRegistrationType>() where TRegistrationType : TService;

	void OnTop();

	void OnBottom();
}
internal interface IPathVisitor : oei
{
	/// <summary>
	/// One method per path segment kind; VisitClose takes no argument since closing a path carries
	/// no segment data.
	/// </summary>
	void VisitMove(qzb move);

	void VisitLine(fbc line);

	void VisitCurve(zgl curve);

	void VisitClose();
}
internal interface IImageData
{
	byte[] GetPixels();

	byte[] GetPalette();

	bool HasAlpha();

	pij GetFormat();

	int GetBitsPerComponent();
}
