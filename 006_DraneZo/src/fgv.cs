/*
 * Declares internal contracts shared across the program: interfaces, abstract base classes,
 * delegates and enums, plus one static lookup array and two classes that only hold fields. No type
 * here has a method body, so control and data pass through whatever implements these contracts.
 * Several interfaces refer to each other: ITextBuffer returns an ISettingsReader, IPaintOperation
 * takes an ITextBuffer, IFontProvider returns an ITextSource2, and IGradientFactory returns an
 * ICanvasGradient. Interfaces marked ComVisible(true) are exposed to COM, and their odl attributes
 * pair each CLR member with a script-style name such as "getElementById" or "querySelector".
 */
#pragma warning disable
#region IPdfResourceResolver
/// <summary>
/// Every member except GetName, GetCount, GetRoot, GetItems, Contains and NormalizeName works with
/// CSS declarations. They resolve one for a node with a context, look one up by document and name,
/// read a node's inline style or combine two into one. Which operand of MergeDeclarations wins is
/// left to the implementation.
/// </summary>
internal interface IPdfResourceResolver : ILookupService
{
	string GetName();
	int GetCount();
	ojq GetRoot();
	CssStyleDeclaration ResolveElement(Node node, pwn context);
	CssStyleDeclaration MergeDeclarations(CssStyleDeclaration first, CssStyleDeclaration second);
	CssStyleDeclaration FindValue(yud document, string name);
	CssStyleDeclaration GetInlineStyle(Node node);
	CssValue CreateNode(CssPropertyName name);
	System.Collections.Generic.List<mw> GetItems(IStyleSheets styleSheets);
	System.Collections.Generic.Dictionary<oew, CssStyleDeclaration> GetAllStyles(yud document);
	bool Contains(oew key);
	ICssStyleDeclaration CreateTarget(string text, Node node);
	ICssStyleDeclaration ResolveName(Node node, string name);
	string NormalizeName(string name);
}
#endregion
#region LookupTables
internal static class LookupTables
{
	/// <summary>
	/// Thirteen distinct values in strictly ascending order from 4 to 19, with 9, 14 and 18 absent.
	/// The field is readonly, so the array reference cannot be replaced, but code in the assembly
	/// can still overwrite its elements.
	/// </summary>
	internal static readonly int[] LookupCodes = new int[13]
	{
        4,
		5,
		6,
		7,
		8,
		10,
		11,
		12,
		13,
		15,
		16,
		17,
		19
	};
}
#endregion
#region RequestHeaderApplier
/// <summary>
/// Subclasses decide how the entries of the header collection are written onto the WebRequest
/// before it is sent.
/// </summary>
internal abstract class RequestHeaderApplier
{
	public abstract void ApplyHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
#endregion
#region ResourceKind2
/// <summary>
/// None is 0 and is therefore the value of an unset field. The other names match resource
/// categories of the PDF resource dictionary.
/// </summary>
internal enum ResourceKind2
{
	None,
	Font,
	Pattern,
	ExtGState,
	XObject
}
#endregion
#region IBinaryDataSource
internal interface IBinaryDataSource : IInputSource
{
	byte[] GetData();
}
#endregion
#region ITypeLocator
internal interface ITypeLocator
{
	/// <summary>
	/// The parameter is ref rather than out, so callers must assign type before the call. An
	/// implementation may leave it unchanged when it returns false.
	/// </summary>
	bool TryLocate(wo key, ref System.Type type);
}
#endregion
#region IDomDocument
/// <summary>
/// ComVisible(true) exposes the interface to COM clients. The odl string gives the name under which
/// script sees the member.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt((kar)3)]
internal interface IDomDocument
{
	[odl("getElementById")]
	[zrr]
	Node GetElementById(string id);
}
#endregion
#region IStreamFactory2
internal interface IStreamFactory2 : System.IDisposable
{
	/// <summary>
	/// The create flag lets one call either open an existing stream or make a new one at the path.
	/// The interface is IDisposable, so the factory itself must be disposed.
	/// </summary>
	mni OpenStream(string path, bool create);
}
#endregion
#region IAnnotationHolder
internal interface IAnnotationHolder
{
	System.Collections.Generic.List<IContainer> GetAnnotations();
	void AddAnnotation(IContainer annotation);
}
#endregion
#region ExceptionFilter
/// <summary>
/// The predicate receives the exception and returns a bool. What true means is decided by the code
/// that invokes it.
/// </summary>
internal delegate bool ExceptionFilter(System.Exception exception);
#endregion
#region IContentVisitor
internal interface IContentVisitor
{
	void Visit(yqb item);
}
#endregion
#region ParagraphProperty
/// <summary>
/// There are fourteen members numbered 0 to 13 in declaration order, from Alignment = 0 to
/// SpaceBefore = 13. Inserting a member renumbers every later one, which would break any stored or
/// cast numeric values.
/// </summary>
internal enum ParagraphProperty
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
#endregion
#region StateOperation
/// <summary>
/// Init is 0, so default(StateOperation) is Init. The values then run in order up to Pop = 4.
/// </summary>
internal enum StateOperation
{
	Init,
	Current,
	Set,
	Push,
	Pop
}
#endregion
#region IScriptHost
/// <summary>
/// Members are reached by name through GetMember, InvokeNamed and SetMember. Already resolved
/// members are invoked through InvokeMember, and each of these lookups except SetMember takes a
/// context argument.
/// </summary>
internal interface IScriptHost
{
	Dispatcher GetDispatcher();
	void SetMember(string name, object value);
	dbu GetMember(string name, tfa context);
	void CallMethod(object target, object method, object[] arguments);
	object InvokeMember(dbu member, tfa context);
	object InvokeNamed(string name, tfa context);
	ITagNode GetScope();
	ITagNode GetScopeByName(string name);
	string ConvertToText(string value);
	string EscapeText(string value);
	/// <summary>
	/// The generic parameter is chosen by the caller, so one host can produce handlers for any
	/// type.
	/// </summary>
	IHandler<T> CreateTyped<T>();
}
#endregion
#region ITextExporter
internal interface ITextExporter
{
	/// <summary>
	/// Each entry is a three-part tuple whose first and third parts are strings. ExportWithEncoding
	/// adds an explicit Encoding, while Export takes none.
	/// </summary>
	string Export(System.Collections.Generic.List<System.Tuple<string,xtw,string>> entries);
	string ExportWithEncoding(System.Collections.Generic.List<System.Tuple<string,xtw,string>> entries,System.Text.Encoding encoding);
}
#endregion
#region GradientSpreadMethod
/// <summary>
/// The names match the SVG spreadMethod values. Pad is 0 and is the default.
/// </summary>
internal enum GradientSpreadMethod
{
	Pad,
	Repeat,
	Reflect
}
#endregion
#region LineCapStyle
/// <summary>
/// Round is 1 and Square is 2, while System.Drawing.Drawing2D.LineCap numbers Square as 1 and Round
/// as 2. Converting between the two must go by name, not by numeric cast, or round and square caps
/// swap.
/// </summary>
internal enum LineCapStyle
{
	Flat,
	Round,
	Square,
	Triangle
}
#endregion
#region MatrixProvider
/// <summary>
/// System.Drawing.Drawing2D.Matrix is IDisposable, so implementers and callers have to agree on who
/// disposes the returned matrix.
/// </summary>
internal abstract class MatrixProvider
{
	internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
#endregion
#region IByteValue
internal interface IByteValue
{
	byte GetByte();
	void SetByte(byte value);
	/// <summary>
	/// Clone returns the interface type, so a copy can be used without knowing the concrete class.
	/// </summary>
	IByteValue Clone();
}
#endregion
#region IContentStream
/// <summary>
/// Combines several base contracts, including IDisposable, with a name and an enabled flag.
/// Implementers must satisfy every base interface.
/// </summary>
internal interface IContentStream : ajt, IElementTree, LayoutNode, System.IDisposable
{
	string GetContentName();
	bool IsEnabled();
	void SetEnabled(bool enabled);
}
#endregion
#region IResultConverter
internal interface IResultConverter
{
	pzv Convert(dyr source);
}
#endregion
#region IObjectConverter
internal interface IObjectConverter
{
	cnf ConvertObject(dhl source);
}
#endregion
#region IGlyphLayout
/// <summary>
/// Under C# out rules, style is assigned on every return. Its value is meaningful only when the
/// method returns true.
/// </summary>
internal interface IGlyphLayout
{
	wtw GetMetrics();
	yhl GetStyle();
	zar GetBounds();
	bool TryGetStyle(ICompressionFactory factory, plo options, char character, IExpressionContext context, out ITextStyle2 style);
}
#endregion
#region MarkerKind
/// <summary>
/// The names from Disc to UpperAlpha match CSS list-style-type keywords. None is 0 and is the
/// default, and Custom is the last value, 11.
/// </summary>
internal enum MarkerKind
{
	None,
	Disc,
	Circle,
	Square,
	Decimal,
	DecimalLeadingZero,
	LowerRoman,
	UpperRoman,
	LowerAlpha,
	UpperAlpha,
	LowerGreek,
	Custom
}
#endregion
#region IBrowserWindow
/// <summary>
/// Window, Self, Top, Opener and Parent all return IBrowserWindow, so script can navigate between
/// windows without leaving this contract.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt((kar)3)]
internal interface IBrowserWindow : IEventDispatcher, wvy, trx, ITimerHost, IDocumentView, IDocumentHolder, System.IDisposable
{
	[odl("window")]
	IBrowserWindow Window { get; }
	[odl("self")]
	IBrowserWindow Self { get; }
	/// <summary>
	/// The CLR name Document2 differs from the script name. Script code sees it as "document", and
	/// WindowName likewise appears as "name".
	/// </summary>
	[odl("document")]
	yud Document2 { get; }
	[odl("name")]
	string WindowName { get; set; }
	[odl("location")]
	apz Location { get; }
	[odl("top")]
	IBrowserWindow Top { get; }
	[odl("opener")]
	IBrowserWindow Opener { get; }
	[odl("parent")]
	IBrowserWindow Parent { get; }
	[odl("frameElement")]
	Node FrameElement { get; }
	[odl("alert")]
	void Alert(string message);
	[odl("confirm")]
	bool Confirm(string message);
	[odl("prompt")]
	string Prompt(string message, string defaultValue);
	/// <summary>
	/// Mapped to the script functions btoa and atob, which encode data to Base64 and decode it
	/// back.
	/// </summary>
	[odl("btoa")]
	string EncodeBase64(string data);
	[odl("atob")]
	string DecodeBase64(string data);
	[odl("localStorage")]
	IWebStorage LocalStorage { get; }
	[odl("matchMedia")]
	hrq MatchMedia(string query);
}
#endregion
#region IFormContext
internal interface IFormContext : IWorkbookView, IDataCursor, IDocumentObject, IDomNode
{
	ScriptScope GetForm();
	INumeric GetFields();
	IOwnedList GetFirstTarget();
	IOwnedList GetSecondTarget();
	IOwnedList GetThirdTarget();
	xoc GetActions();
	void SetActions(xoc actions);
	IMarkupNode GetCalculation();
	void SetCalculation(IMarkupNode calculation);
	fzy GetFormat();
}
#endregion
#region IGradientFactory
[pmt((kar)2)]
internal interface IGradientFactory
{
	/// <summary>
	/// The six numbers match the canvas createRadialGradient arguments: a start circle (x0, y0, r0)
	/// and an end circle (x1, y1, r1). The delegate turns a color string into a
	/// System.Drawing.Color, matching the string colors that AddColorStop accepts.
	/// </summary>
	ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1,System.Func<string,System.Drawing.Color> colorParser);
}
#endregion
#region IMethodInvoker
internal interface IMethodInvoker
{
	/// <summary>
	/// The signature mirrors MethodInfo.Invoke, taking a target object and an argument array, so an
	/// implementation can wrap or replace reflective calls.
	/// </summary>
	object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
#endregion
#region IBoundsSource
/// <summary>
/// RectangleF is a value type, so GetBounds cannot return null. HasBounds is the separate presence
/// flag.
/// </summary>
internal interface IBoundsSource
{
	bool HasBounds();
	System.Drawing.RectangleF GetBounds();
}
#endregion
#region IElementCollection
/// <summary>
/// Items are read by index or enumerated, and the count comes from the GetCount method rather than
/// a Count property. Removal is available both by value and by position.
/// </summary>
internal interface IElementCollection : System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable
{
	int GetCount();

	[System.Runtime.CompilerServices.IndexerName("Item")]
	IXmpField this[int index] { get; }

	IXmpField[] ToArray();
	void Add(IXmpField field);
	void Remove(IXmpField field);
	void RemoveAt(int index);
}
#endregion
#region IVariableScope
internal interface IVariableScope
{
	bool TryResolve(uuu name, bng<object> result);
	/// <summary>
	/// Extend returns an IVariableScope instead of void, so callers must use the returned scope to
	/// see the new binding.
	/// </summary>
	IVariableScope Extend(uuu name, object value);
}
#endregion
#region ITextBuffer
internal interface ITextBuffer : IDocumentObject
{
	bool IsReadOnly2();
	void SetReadOnly(bool readOnly);
	string GetTitle();
	string GetSource();
	string GetLanguage();
	char GetCharAt(int index);
	/// <summary>
	/// Both this and GetCharAt take an index, and GetLength reports the buffer size those indexes
	/// refer to.
	/// </summary>
	bool IsSpaceAt(int index);
	ISettingsReader GetSettings();
	void SetSettings(ISettingsReader settings);
	int GetLength();
	IColorTable GetPosition();
	void Clear();
	string GetText();
	void SetText(string text);
	/// <summary>
	/// ToString is redeclared here, but every class already meets it through object.ToString.
	/// </summary>
	string ToString();
}
#endregion
#region ValueFactory2
internal abstract class ValueFactory2
{
	/// <summary>
	/// The class constraint limits T to reference types.
	/// </summary>
	public abstract ValueHolder<T> Create<T>(IRecordFilter<T> filter) where T : class;
}
#endregion
#region INodeLinker
internal interface INodeLinker
{
	pvh Link(xxe first, xxe second);
	/// <summary>
	/// This overload takes LinkedList nodes instead of bare values, so the caller supplies the list
	/// positions directly.
	/// </summary>
	pvh LinkNodes(System.Collections.Generic.LinkedListNode<xxe> first, System.Collections.Generic.LinkedListNode<xxe> second);
}
#endregion
#region PathSegmentGroup
/// <summary>
/// Holds a width and a list of segments in private fields.
/// </summary>
internal sealed class PathSegmentGroup
{
	private float width;
	private System.Collections.Generic.List<cuu> segments;
}
#endregion
#region IFloatTransform
internal interface IFloatTransform
{
	/// <summary>
	/// Both arrays belong to the caller: source is read and results go into target. GetValues
	/// returns the transform's own values.
	/// </summary>
	void Apply(float[] source, float[] target);
	float[] GetValues();
}
#endregion
#region IPaintOperation
internal interface IPaintOperation
{
	bool Paint(ITextBuffer buffer, jqq[] runs, dsy surface, jmc options);
}
#endregion
#region ISettingsReader
internal interface ISettingsReader
{
	string GetString(string key);
	/// <summary>
	/// The two flags let a lookup ignore case and trim whitespace without the caller normalizing
	/// the key first.
	/// </summary>
	string GetStringOptions(string key, bool ignoreCase, bool trim);
	char GetChar(char key);
	char GetCharOptions(char key);
	/// <summary>
	/// The buffer is passed by ref, so the implementation can replace it. If TokenBuffer is a
	/// struct, the implementation can also change the caller's copy.
	/// </summary>
	void ReadChar(char character,ref TokenBuffer buffer);
}
#endregion
#region ITextRunProvider
internal interface ITextRunProvider
{
	/// <summary>
	/// Each run pairs a position with the text drawn there.
	/// </summary>
	System.Collections.Generic.IEnumerable<System.Tuple<System.Drawing.PointF, string>> GetTextRuns();
}
#endregion
#region IGraphicsContext
/// <summary>
/// The getters cover parameters named after PDF graphics and text state, such as line width, dash
/// array and phase, miter limit, cap and join, character and word spacing, horizontal scale,
/// leading, rise, render mode, flatness and smoothness. Disposing the context releases whatever it
/// holds.
/// </summary>
[pmt((kar)2)]
internal interface IGraphicsContext : System.IDisposable
{
	roh GetTransform();
	roh GetClip();
	/// <summary>
	/// PushState and SetClip each take a session and return an IFillSource.
	/// </summary>
	IFillSource PushState(IReaderSession session);
	IFillSource SetClip(IReaderSession session);
	aafj GetMatrix();
	qvc GetX();
	qvc GetY();
	fof GetPen();
	float GetWidth();
	ult GetFill();
	qvc GetLineWidth();
	float[] GetDashArray();
	qvc GetMiterLimit();
	qvc GetOpacity();
	qvc GetDashPhase();
	qvc GetLineCap();
	qvc GetLineJoin();
	qvc GetFontSize();
	qvc GetCharSpacing();
	qvc GetWordSpacing();
	qvc GetHorizontalScale();
	qvc GetLeading();
	qvc GetRise();
	CssValue GetFontName();
	qvc GetRenderMode();
	float GetFlatness();
	float GetSmoothness();
	float GetAlpha();
	CssValue GetBlendMode();
	Header GetStrokeColor();
	Header GetFillColor();
	Header GetShadingColor();
	CssValue GetSoftMask();
	sin GetColorSpace();
	CssValue GetPattern();
	CssValue GetShading();
	CssValue GetXObject();
}
#endregion
#region IPathData
internal interface IPathData
{
	System.Drawing.PointF GetStartPoint();
	float[] GetPointValues();
	qkw GetSegment(int index);
	System.Drawing.Drawing2D.GraphicsPath GetSegmentPath(int index);
	System.Drawing.RectangleF GetBounds();
	System.Drawing.RectangleF GetControlBounds();
	System.Drawing.Drawing2D.GraphicsPath GetPath();
	System.Drawing.PointF GetCurrentPoint();
	System.Drawing.PointF GetLastPoint();
	void MoveTo(System.Drawing.PointF point);
	/// <summary>
	/// When relative is true, x and y are offsets from the current point rather than absolute
	/// coordinates.
	/// </summary>
	void LineTo(float x, float y, bool relative);
	bool IsClosed(int index);
	cfh GetStyle();
	float GetWidthAt(int index);
	System.Drawing.Drawing2D.GraphicsPath GetRange(int start, int end);
	int GetIndex(int index);
	int GetCount();
	int Compare(int first, int second);
}
#endregion
#region IHasTransform
internal interface IHasTransform
{
	IFillSource GetTransform();
}
#endregion
#region IValueHolder2
internal interface IValueHolder2<T> : IInteractionState, IRefreshable2
{
	[System.Runtime.CompilerServices.SpecialName]
	T GetContext();
}
#endregion
#region INamedElementCollection
internal interface INamedElementCollection : INodeCollection, System.Collections.Generic.IEnumerable<INamedField>, System.Collections.IEnumerable, IXmlDocumentInfo, INamedField, IXmlNodeHolder2
{
	/// <summary>
	/// Adds lookup by name on top of the positional access from the inherited collection contracts.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	INamedField this[string name] { get; }

}
#endregion
#region IEncryptor
internal interface IEncryptor
{
	/// <summary>
	/// Extra arguments travel as an untyped object array, so each implementation defines which
	/// values it expects.
	/// </summary>
	byte[] Encrypt(byte[] data,object[] parameters);
}
#endregion
#region WrapperFactory
/// <summary>
/// The constraint limits T to yom or a type derived from it. The factory receives the node and
/// returns the wrapper built for it.
/// </summary>
internal delegate swn<T> WrapperFactory<T>(yom node) where T : yom;
#endregion
#region IStreamCopy
/// <summary>
/// Besides ICloneable.Clone, four methods return IStreamCopy, so a copy can be used as a stream
/// again without casting.
/// </summary>
internal interface IStreamCopy : IPathVisitor, System.ICloneable, System.IDisposable
{
	bool CanRead();
	bool CanWrite();
	IStreamCopy CloneStream();
	IStreamCopy Duplicate();
	IStreamCopy Detach();
	IStreamCopy Snapshot();
}
#endregion
#region IKeyedStore
internal interface IKeyedStore
{
	bool HasKeys();
	string[] GetKeys();
	/// <summary>
	/// Entries are set per key as a whole list, one call per key.
	/// </summary>
	void SetEntries(string key, System.Collections.Generic.List<yfl> entries);
}
#endregion
#region IDocumentLayer
/// <summary>
/// Visibility is exposed in two ways, as a visibility value and as a bool. FindByName and
/// FindByItems search for a layer and return it as IDocumentLayer.
/// </summary>
internal interface IDocumentLayer : LayoutNode, System.IDisposable
{
	float GetOpacity();
	void SetOpacity(float opacity);
	jdu.jdv GetVisibility();
	void SetVisibility(jdu.jdv visibility);
	bool IsVisible();
	void SetVisible(bool visible);
	string GetLayerName();
	void SetLayerName(string name);
	System.Collections.Generic.IList<xtb> GetItems();
	void SetItems(System.Collections.Generic.IList<xtb> items);
	nfs GetBorder();
	void SetBorder(nfs border);
	ITextStyle2 GetFill();
	void SetFill(ITextStyle2 fill);
	IDocumentLayer FindByName(string name);
	IDocumentLayer FindByItems(System.Collections.Generic.List<xtb> items);
}
#endregion
#region IValueCloneable
/// <summary>
/// ICloneable.Clone returns object and this Clone returns T. Because the two differ only in return
/// type, an implementer must implement at least one of them explicitly.
/// </summary>
internal interface IValueCloneable<T> : System.ICloneable
{
	T Clone();
}
#endregion
#region UnitKind
/// <summary>
/// Numbering starts at 1, so default(UnitKind), which is 0, is not a named member and marks an
/// unset value.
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
#endregion
#region ITextSource2
/// <summary>
/// Content is offered both as a TextReader and as a Stream. The remaining members are get and set
/// pairs for name, path, encoding, MIME type, tag and caching.
/// </summary>
internal interface ITextSource2 : System.IDisposable
{
	System.IO.TextReader GetReader();
	System.IO.Stream GetStream();
	void SetStream(System.IO.Stream stream);
	string GetName();
	void SetName(string name);
	string GetPath();
	void SetPath(string path);
	string GetEncoding();
	void SetEncoding(string encoding);
	string GetMimeType();
	void SetMimeType(string mimeType);
	string GetTag();
	void SetTag(string tag);
	bool IsCached();
	void SetCached(bool cached);
}
#endregion
#region ITextMatcher
internal interface ITextMatcher
{
	/// <summary>
	/// Start and length bound the part of text that is tested, while flags and mode shape how the
	/// pattern is applied.
	/// </summary>
	bool Match(string text, string pattern, string flags, gbs mode, int start, int length);
}
#endregion
#region IDictionaryBase
internal interface IDictionaryBase : PdfDictionary, IDocumentObject, IDomNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
	ITextRun GetNames();
	gq GetFirstEntry();
	gq GetLastEntry();
	INumeric GetCount();
}
#endregion
#region IPageBuilder
/// <summary>
/// FindElement and FindElementAll both take a node and return the same type. GetNode maps a node to
/// its value holder, and GetRootNode returns the root one.
/// </summary>
internal interface IPageBuilder
{
	void AddElement(ITextMatcher2 matcher);
	epr FindElement(Node node);
	epr FindElementAll(Node node);
	ChildNode.olu GetResources();
	IValueHolder4 GetRootNode();
	IValueHolder4 GetNode(Node node);
}
#endregion
#region ICanvasGradient
[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt((kar)3)]
internal interface ICanvasGradient
{
	/// <summary>
	/// In the HTML canvas API a stop offset runs from 0 to 1. The color is given as a CSS color
	/// string.
	/// </summary>
	[odl("addColorStop")]
	void AddColorStop(double offset, string color);
}
#endregion
#region IDomRect
/// <summary>
/// Extends the read-only rectangle with settable x, y, width and height, each mapped to its script
/// name.
/// </summary>
[lda]
[odl("DOMRect")]
internal interface IDomRect : DOMRectReadOnly
{
	[odl("x")]
	double X { get; set; }

	[odl("y")]
	double Y { get; set; }

	[odl("width")]
	double Width { get; set; }

	[odl("height")]
	double Height { get; set; }
}
#endregion
#region CssUnit2
/// <summary>
/// Numbering starts at 1: Em = 1, Rem = 4, Vw = 5, Px = 15, Percentage = 27. The groups follow the
/// same sequence as UnitKind: font-relative, viewport, length, angle, time, frequency, resolution,
/// then percentage.
/// </summary>
internal enum CssUnit2
{
	Em = 1,
	Ex,
	Ch,
	Rem,
	Vw,
	Vh,
	Vmin,
	Vmax,
	Cm,
	Mm,
	Q,
	In,
	Pc,
	Pt,
	Px,
	Deg,
	Grad,
	Rad,
	Turn,
	S,
	Ms,
	Hz,
	KHz,
	Dpi,
	Dpcm,
	Dppx,
	Percentage
}
#endregion
#region IDocumentSaver
internal interface IDocumentSaver : System.IDisposable
{
	/// <summary>
	/// Synchronous and asynchronous forms take the same options. The async forms also take a
	/// CancellationToken.
	/// </summary>
	void Save(DraneZo.SaveOptions options);
	void SaveAs(DraneZo.SaveOptions options);
	System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
	System.Threading.Tasks.Task SaveAsAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
#endregion
#region IEncodingTable2
internal interface IEncodingTable2 : IIndexTable2
{
	/// <summary>
	/// Each uint code maps to a list of ints. The Find methods go the other way, from values back
	/// to codes, and the Assign and Append overloads either replace a code's values or add to them.
	/// </summary>
	string GetName(uint code);
	System.Collections.Generic.List<int> GetCodes(uint code);
	int GetCodeCount(uint code);
	uint FindCode(System.Collections.Generic.List<int> values);
	uint FindCodeFor(int value);
	System.Collections.Generic.List<uint> GetGlyphs(System.Collections.Generic.List<int> values);
	System.Collections.Generic.List<uint> GetGlyphsFromInt(int value);
	void Assign(uint code, int value);
	void AssignUnsigned(uint code, uint value);
	void AssignChar(uint code, char value);
	void AssignLong(uint code, long value);
	void AssignList(uint code, System.Collections.Generic.List<int> values);
	void AssignArray(uint code, int[] values);
	void Append(uint code, int value);
	void AppendList(uint code, System.Collections.Generic.List<int> values);
}
#endregion
#region PdfStandard
/// <summary>
/// The values are explicit, so reordering the members keeps their numbers. Pdf15 is 0 and is the
/// default.
/// </summary>
internal enum PdfStandard
{
	Pdf15 = 0,
	PdfA1a = 1,
	PdfA1b = 2
}
#endregion
#region BoxKind
/// <summary>
/// Any is 0 and is the default.
/// </summary>
internal enum BoxKind
{
	Any,
	Block,
	Flow,
}
#endregion
#region IElementChildren
[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt((kar)3)]
internal interface IElementChildren : IElementNavigator
{
	/// <summary>
	/// FirstElementChild, LastElementChild and ChildElementCount carry no odl name, unlike the
	/// other members.
	/// </summary>
	[odl("children")]
	IElementList Children { get; }
	Node FirstElementChild { get; }
	Node LastElementChild { get; }
	int ChildElementCount { get; }
	[odl("querySelector")]
	[zrr]
	Node QuerySelector(string selectors);
	[odl("querySelectorAll")]
	FieldList QuerySelectorAll(string selectors);
}
#endregion
#region TextStyleRecord
/// <summary>
/// Every field is public and mutable. All are ints except Name and FamilyName.
/// </summary>
internal sealed class TextStyleRecord
{
	public int Id;
	public string Name;
	public string FamilyName;
	public int Size;
	public int Weight;
	public int Flags;
	public int Ascent;
	public int Descent;
	public int CapHeight;
	public int LineGap;
	public int XHeight;
	public int Width;
	public int Height;
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
	public int Stretch;
}
#endregion
#region ShapeRecord
/// <summary>
/// Holds an owner together with the integer left and top values.
/// </summary>
internal sealed class ShapeRecord
{
	public qgm Owner;
	public int Left;
	public int Top;
}
#endregion
#region ResultFunc
internal delegate T ResultFunc<T>(ghs<T> source);
#endregion
#region IPdfPageContext
/// <summary>
/// IsLocked and IsModified have setters, while IsReadOnly and IsVisible can only be read.
/// </summary>
internal interface IPdfPageContext : IDomNode
{
	IFormField GetField();
	IDataCursor GetCursor();
	void SetCursor(IDataCursor cursor);
	IOwnedList GetItems();
	PdfDictionary GetDictionary();
	double GetScale();
	ICollectionAccessor GetAccessor();
	qen GetPage();
	aaim GetResources();
	IDataCursor GetParentCursor();
	bool IsModified();
	void SetModified(bool modified);
	bool IsReadOnly();
	bool IsVisible();
	bool IsLocked();
	void SetLocked(bool locked);
}
#endregion
#region IValueSetter
internal interface IValueSetter
{
	void SetValue(object value);
}
#endregion
#region IStreamWriter
internal interface IStreamWriter : IResettable4
{
	void WriteStream(System.IO.Stream stream);
	void WriteTo(cjq target);
}
#endregion
#region IAsyncLoader
[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)3)]
internal interface IAsyncLoader
{
	eod GetState();
	void SetState(eod state);
	ugm GetResult();
}
#endregion
#region IThreadClient
/// <summary>
/// The tokens are Nullable&lt;CancellationToken&gt;, so callers may pass null instead of
/// CancellationToken.None. SendMessages completes with a string result.
/// </summary>
internal interface IThreadClient
{
	System.Threading.Tasks.Task<string> SendMessages(System.Collections.Generic.List<DraneZo.AI.ThreadMessageCreateRequest> messages,System.Nullable<System.Threading.CancellationToken> cancellationToken);
	System.Threading.Tasks.Task DeleteThread(string threadId,System.Nullable<System.Threading.CancellationToken> cancellationToken);
	System.Threading.Tasks.Task CancelRun(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
#endregion
#region IStreamTransform
/// <summary>
/// Transform writes into a stream the caller provides, whereas TransformToStream returns a stream.
/// In both, mode and parameters select and configure the operation.
/// </summary>
internal interface IStreamTransform
{
	oam GetOptions();
	void Transform(System.IO.Stream input, System.IO.Stream output, int mode, object[] parameters);
	System.IO.Stream TransformToStream(System.IO.Stream input, int mode, object[] parameters);
	bool IsReversible();
}
#endregion
#region IFontProvider
internal interface IFontProvider
{
	/// <summary>
	/// A resource is requested by both a numeric id and a name, within a context.
	/// </summary>
	IResourceProvider4 GetResource(tfa context, ushort id, string name);
	IXmlSerializer GetSerializer();
	ITextSource2 GetTextSource();
	IWriterSession GetWriterSession();
}
#endregion
#region IResourceHolder
internal interface IResourceHolder
{
	IPropertyStore GetResource();
}
#endregion
#region IElementTree
internal interface IElementTree : LayoutNode, System.IDisposable
{
	/// <summary>
	/// The three overloads add deep and includeSelf flags in turn. The shorter forms leave those
	/// choices to the implementation.
	/// </summary>
	IElementTree GetChildren(zkb.ChildSet set);
	IElementTree GetChildren(zkb.ChildSet set, bool deep);
	IElementTree GetChildren(zkb.ChildSet set, bool deep, bool includeSelf);
	System.Collections.Generic.IEnumerable<LayoutNode> GetNodes();
	ColorTable GetColorTable();
	void Update(bool recursive, bool force);
	void Accept(pcs visitor);
	System.Collections.Generic.IEnumerable<System.Tuple<ViewportInfo,LayoutNode>> GetVisibleNodes(ViewportInfo viewport);
}
#endregion
#region FontBase
/// <summary>
/// The With methods return a FontBase instead of void, so callers must use the returned font.
/// GetSystemFont returns System.Drawing.Font, which is IDisposable.
/// </summary>
internal abstract class FontBase : IFontSpec
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetCharset();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetFontWeight();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetTypeface();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetFamilyName();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract string[] GetFontNames();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract System.Collections.Generic.Dictionary<string, ISymbolReader> GetFontTable();
	internal abstract yhi GetEncoding();
	internal abstract void SetEncoding(yhi encoding);
	[System.Runtime.CompilerServices.SpecialName]
	public abstract System.Drawing.Font GetSystemFont();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract System.Drawing.Drawing2D.Matrix GetTransform();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract float GetSize();
	[System.Runtime.CompilerServices.SpecialName]
	public abstract System.Drawing.FontStyle GetStyle();
	public abstract FontBase WithSize(float size);
	public abstract FontBase WithStyle(System.Drawing.FontStyle style);
	public abstract FontBase WithSizeAndStyle(float size, System.Drawing.FontStyle style);
	public abstract FontBase WithTransform(System.Drawing.Drawing2D.Matrix transform);
	public abstract float GetCharWidth(char character);
	public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
	public abstract FontBase Clone();
}
#endregion
#region HashAlgorithmKind
/// <summary>
/// Sha1 is 0 and is the default.
/// </summary>
internal enum HashAlgorithmKind
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}
#endregion
#region IPropertyContainer
/// <summary>
/// The string indexer reads and writes untyped values by key alongside the typed accessors.
/// </summary>
internal interface IPropertyContainer
{
	[System.Runtime.CompilerServices.IndexerName("Item")]
	object this[string key] { get; set; }
	qhb GetAction();
	void SetAction(qhb action);
	nox GetAnnotation();
	afs GetBorderStyle();
	rrj GetBorder();
	void SetBorder(rrj border);
	msf GetHighlight();
}
#endregion
#region INamedField
internal interface INamedField : IXmlNodeHolder2
{
	IXmlDocumentInfo GetParent();
	unm GetNames();
	qev GetValue();
	qev[] GetValues();
	/// <summary>
	/// GetValue returns one value and GetValues returns an array. IsMultiValue tells which view
	/// applies, and AddValue appends to it.
	/// </summary>
	bool IsMultiValue();
	void AddValue(qev value);
	void SetName(string name);
}
#endregion
#region IFontDescriptor
internal interface IFontDescriptor
{
	IFontDescriptor Clone();
	string GetTitle();
	int GetWeight();
	bool IsItalic();
	ICssRule GetRule();
	double GetOpacity();
	bool IsEmbedded();
	System.Collections.Generic.Dictionary<int, wtu> GetWidths();
	double GetAscent();
	double GetDescent();
	IMatrix GetBBoxMin();
	IMatrix GetBBoxMax();
	nyz GetFlags();
	double GetItalicAngle();
	double GetCapHeight();
	mrx GetMetrics();
	IValueReader GetGlyphWidth(int glyphId);
}
#endregion
#region ValueTransformer
/// <summary>
/// The result type comes first and the input type second, the reverse of Func&lt;TInput,
/// TResult&gt;.
/// </summary>
internal delegate TResult ValueTransformer<TResult, TInput>(TInput value);
#endregion
