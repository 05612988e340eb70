/*
 * Declares internal contracts for the wider program: interfaces for stream reading, script-visible
 * window and style objects, 2D matrix transforms, tree nodes, rendering and script evaluation,
 * plus enums for tokenizer states, alignment, corners, wrapping and unary operators, two plain
 * data classes and a generic predicate delegate. Every member here is a signature, an enum value
 * or a public field, so behaviour comes entirely from the types that implement or use these
 * declarations. No state is shared between the declarations, and none of them fixes an order of
 * calls. Several interfaces carry DomName, Exposure and ComVisible attributes, which tie their
 * members to names seen from script or COM.
 */
using System;
using System.ComponentModel.Design;
using System.Collections;

#region Internal interface

/// <summary>
/// Reader contract that inherits IDisposable and IRandomAccessStream, so an implementer must
/// provide Dispose and the random-access members on top of the reading, replacing and positioning
/// methods listed here.
/// </summary>
internal interface IBinaryReader : System.IDisposable, IRandomAccessStream
{
	System.IO.Stream GetStream();

	/// <summary>
	/// Read(int count) returns a string, while the parameterless Read further down returns a single
	/// char; the overloads differ only by parameters, so callers choose by argument count.
	/// </summary>
	string Read(int count);

	/// <summary>
	/// ReadChars and ReadBytes take the usual buffer, start and count triple and return an int,
	/// which lets an implementation report how many items it actually delivered.
	/// </summary>
	int ReadChars(char[] buffer, int index, int count);

	int ReadBytes(byte[] buffer, int offset, int count);

	/// <summary>
	/// End of input is reported through the out flag rather than through the returned string, so
	/// callers should test endOfStream instead of relying on a particular return value.
	/// </summary>
	string ReadLine(out bool endOfStream);

	byte ReadByte();

	char ReadChar();

	char Read();

	byte PeekByte();

	bool StartsWith(string value, bool ignoreCase);

	void Rewind();

	void Skip();

	void Flush2();

	/// <summary>
	/// Close is declared separately from the Dispose that comes from IDisposable, so implementers
	/// must supply both.
	/// </summary>
	void Close();

	/// <summary>
	/// Unlike ReadBytes, which fills a buffer the caller supplies, ReadBlock returns its bytes as a
	/// new array of the requested count.
	/// </summary>
	byte[] ReadBlock(int count);

	string ReplaceChars(char oldChar, char newChar, bool flag);

	string ReplaceText(string oldValue, string newValue, bool flag);

	string ReplaceTexts(string[] oldValues, string[] newValues, bool flag);

	string TrimText();

	/// <summary>
	/// Positions are typed long here, wider than the int offsets used by ReadBytes and ReadChars.
	/// </summary>
	long GetPosition2();

	void SetPosition(long position);

	IItemIdentity GetCursor();

	void SetCursor(IItemIdentity cursor);

	IDocumentNode GetHeader();
}

#endregion

#region Internal interface

/// <summary>
/// Window contract built from many base interfaces, including timers, event dispatch and document
/// view, and adding history, navigator, console and message posting.
/// </summary>
internal interface IWindow :
	IWindow2, IEventDispatcher2, hcj, bsw, IWindowTimers,
	IDocumentView, IDocumentHolder2, System.IDisposable
{
	/// <summary>
	/// History carries no DomName attribute, unlike Navigator, Console and PostMessage, so it has
	/// no script name assigned here.
	/// </summary>
	IRangeEditor History { get; }

	/// <summary>
	/// The DomName strings give the script-facing names, so "navigator" and "console" are the names
	/// script uses, whatever the C# property is called.
	/// </summary>
	[DomName("navigator")]
	ldf Navigator { get; }

	[DomName("console")]
	IConsole Console { get; }

	/// <summary>
	/// Posts a message to the window.
	/// </summary>
	/// <param name="message">The message to send to the window. The meaning associated with the message is the reponsibility of the application.</param>
	[DomName("postMessage")]
	void
	PostMessage(object message);
}

#endregion

#region Internal interface

/// <summary>
/// Matching contract that extends abij and tests FontProgram instances.
/// </summary>
internal interface IRangeMatcher : abij
{
	bool Matches(FontProgram font);

	/// <summary>
	/// index is passed by ref, so the callee can move the caller's position; limit is passed by
	/// value and cannot be changed.
	/// </summary>
	bool TryMatch(FontProgram font, ref int index, int limit);
}

#endregion

#region Internal interface

/// <summary>
/// Offers the same subscription in two forms, keyed by a numeric id or by a string name, each
/// paired with a GlyphCode.
/// </summary>
internal interface ISubscribable
{
	void Subscribe(int id, GlyphCode code);
	void Subscribe(string name, GlyphCode code);
}

#endregion

#region Internal interface

internal interface IEventSink3
{
	void Accept(ITextDocument document);
	void Process(ITextDocument document, uen options);
}

#endregion

#region Internal enums

/// <summary>
/// Any has the value 0, so it is the default for an unassigned ContentFlow field or for
/// default(ContentFlow).
/// </summary>
internal enum ContentFlow
{
	/// <summary>
	/// Any block- or flow-level element
	/// </summary>
	Any = 0,
	/// <summary>
	/// Block-level elements
	/// </summary>
	Block = 1,
	/// <summary>
	/// Flow-level elements
	/// </summary>
	Flow = 2
}

#endregion

#region Internal interface

/// <summary>
/// Matrix contract visible to COM and given full exposure; its six get/set pairs (M11, M12, M21,
/// M22, OffsetX, OffsetY) hold the six values of a 2D affine transform, and GetElements returns
/// them as a float array.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IMatrix2
{
	void SetM11(float value);

	float GetM11();

	void SetM12(float value);

	/// <summary>
	/// Invert returns void and gives no success flag; IsInvertible is the separate query a caller
	/// can make first.
	/// </summary>
	void Invert();

	void SetM22(float value);

	bool IsInvertible();

	float GetM12();

	float GetM21();

	float GetM22();

	float GetOffsetX();

	void SetM21(float value);

	void SetOffsetX(float value);

	float GetOffsetY();

	void SetOffsetY(float value);

	float[] GetElements();

	/// <summary>
	/// PointF and RectangleF are structs, so TransformPoint and TransformRectangle take a copy and
	/// hand back their result as the return value.
	/// </summary>
	System.Drawing.PointF TransformPoint(System.Drawing.PointF point);

	/// <summary>
	/// TransformPoints returns void, so its results can only come back through the elements of the
	/// array it is given.
	/// </summary>
	void TransformPoints(System.Drawing.PointF[] points);

	System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);

	IMatrix2 Clone();

	/// <summary>
	/// Scale, Translate, Multiply, RotateAt and Rotate each have a second overload without the das
	/// argument; which order that overload uses depends on the implementation.
	/// </summary>
	void Scale(float scaleX, float scaleY, das order);

	void Scale(float scaleX, float scaleY);

	void Translate(float offsetX, float offsetY, das order);

	void Translate(float offsetX, float offsetY);

	void Multiply(IMatrix2 matrix, das order);

	void Multiply(IMatrix2 matrix);

	void RotateAt(float angle, System.Drawing.PointF point, das order);

	void RotateAt(float angle, System.Drawing.PointF point);

	void Shear(float shearX, float shearY);

	void Rotate(float angle, das order);

	void Rotate(float angle);

	void Reset();

	bool IsIdentity();
}

#endregion

#region Internal interface

internal interface IPixelWriter2
{
	void WritePixel(int x, int y, abdk pixel);
}

#endregion

#region Internal interface

/// <summary>
/// IToggleable4 and ILayoutNode list the same four base interfaces and differ only in the members
/// they add.
/// </summary>
internal interface IToggleable4 :
	IFilterBase, IElementSet, IDocumentNode2, System.IDisposable
{
	bool IsEnabled2();

	void SetEnabled(bool value);
}

#endregion

#region Internal interface

internal interface ILayoutNode :
	IFilterBase, IElementSet, IDocumentNode2, System.IDisposable
{
	/// <summary>
	/// Depth, index, priority, border, style and visibility are exposed as separate getter and
	/// setter methods rather than properties, so each pair must be kept consistent by the
	/// implementer.
	/// </summary>
	int GetDepth2();

	int GetIndex4();

	int GetPriority();

	void SetDepth(int value);

	void SetIndex(int value);

	INode GetBorder2();

	void SetPriority(int value);

	void SetBorder(INode value);

	INode GetStyle5();

	void SetStyle(INode value);

	bool GetVisible();

	void SetVisible2(bool value);
}

#endregion

#region Internal interface

internal interface IVisitor6
{
	void Visit(IChainedBuilder builder);
}

#endregion

#region Internal interface

/// <summary>
/// Tree-node contract whose child, parent and value operations all work in terms of INode2 itself.
/// </summary>
internal interface INode2
{
	INode2 Copy();

	void Append(INode2 node);

	/// <summary>
	/// GetValue takes a single index, while SetValue addresses a cell by row and column.
	/// </summary>
	object GetValue(int index);

	void SetValue(int row, int column, object value);

	void SetWidth(int value);

	INode2 GetChild(int index);

	void SetChild(int index, INode2 node);

	void Clear();

	int GetDepth();

	void SetHeight(int value);

	void Insert(INode2 node);

	INode2 Detach();

	int GetCount();

	void SetDepth(int value);

	int GetHeight();

	int GetWidth();

	bool IsEmpty();

	int GetLength();

	string GetLabel();

	/// <summary>
	/// Redeclaring ToString makes it an interface member; a class's public ToString override
	/// satisfies it.
	/// </summary>
	string ToString();

	string GetName();

	int GetIndex();

	int GetOffset();
}

#endregion

#region Internal enums

/// <summary>
/// Values are set explicitly from 0 to 4, so NormalHorizontal is the default and the numbers stay
/// fixed if members are reordered.
/// </summary>
internal enum HorizontalMode
{
	NormalHorizontal = 0,
	Left = 1,
	Centre = 2,
	Right = 3,
	ContinuousHorizontal = 4
}

#endregion

#region Internal interface

internal interface IEmitter
{
	void Emit(IDocumentSettings settings);
}

#endregion

#region Internal interface

internal interface ISizeFactory
{
	xpw CreateSize(float value);
}

#endregion

#region Internal interface

internal interface IResourceCatalog
{
	System.Collections.Generic.SortedDictionary<string, uor.uou> GetEntries();

	ggw GetDefaults();
}

#endregion

#region Internal class

/// <summary>
/// Data is a public field and is null until something assigns it.
/// </summary>
internal sealed class Payload
{
	/// <summary>
	/// Embedded data.
	/// </summary>
	public byte[] Data;
}

#endregion

#region Internal interface

internal interface IResourceOpener : System.IDisposable
{
	abfy Open(string name, bool flag);
}

#endregion

#region Internal interface

internal interface IValueResolver
{
	/// <summary>
	/// Passing another IValueResolver as next lets one resolver hand a request on to the next in a
	/// chain.
	/// </summary>
	object Resolve(IWorkspaceHolder workspace, System.Type type, lah context, IValueResolver next);
}

#endregion

#region Internal interface

internal interface IContextHolder
{
	void SetState(PairState state);
	PairState GetState();
}

#endregion

#region Internal interface

internal interface IByteStream : System.IDisposable
{
	void Write(byte[] buffer);

	void Write(byte[] buffer, int count);

	/// <summary>
	/// The number of bytes read comes back through the out count; the method itself returns
	/// nothing.
	/// </summary>
	void Read(byte[] buffer, out int count);

	void Flush();

	void Seek(int offset);

	bool CanRead();

	bool CanWrite();
}

#endregion

#region Internal interface

/// <summary>
/// Style host exposed to script as a DOM interface with DOM methods; it extends IDocumentHolder2.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IStyleHost : IDocumentHolder2
{
	/// <summary>
	/// Both overloads carry the same DomName, so script sees one getComputedStyle name; the two
	/// differ only in whether a pseudo-element string is passed.
	/// </summary>
	[DomName("getComputedStyle")]
	ICssStyleDeclaration
	GetComputedStyle(
		CodeEntry element);

	[DomName("getComputedStyle")]
	ICssStyleDeclaration
	GetComputedStyle(
		CodeEntry element,
		string pseudoElement);
}

#endregion

#region Internal interface

internal interface IPropertyBag4
{
	char PeekChar();

	char NextChar();

	char CurrentChar();

	int GetCount();

	int GetFlags();

	int GetPosition();

	char GetFirstChar();

	char GetFollowingChar();

	/// <summary>
	/// IndexOf and LastIndexOf each come in two forms, one taking a single fdd key and one taking a
	/// map keyed by fdd.
	/// </summary>
	int IndexOf(fdd key);

	int LastIndexOf(fdd key);

	int GetLevel();

	void SetName(string name);

	char GetCharAt(int index);

	int GetSize();

	int IndexOf(System.Collections.Generic.Dictionary<fdd, object> map);

	int LastIndexOf(System.Collections.Generic.Dictionary<fdd, object> map);

	System.Collections.Generic.IDictionary<fdd, object> GetMap();

	System.Collections.Generic.Dictionary<string, object> GetAttributes();
}

#endregion

#region Internal interface

internal interface IBounds2
{
	void Transform(ISettingsHolder settings, IMeasurer measurer);

	void SetTop(double value);

	double GetLeft();

	void SetLeft(double value);

	double GetTop();

	double GetRight();
}

#endregion

#region Internal interface

internal interface IServiceHost : IFactoryBase, IValueReader2
{
	bool IsReady();

	object Resolve<T>();
}

#endregion

#region Internal interface

/// <summary>
/// Stack contract that lists both IEnumerable&lt;T&gt; and the non-generic IEnumerable, so
/// implementers must provide both GetEnumerator forms as well as Push and Pop.
/// </summary>
internal interface IStack<
	T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	T Pop();

	void Push(T item);
}

#endregion

#region Internal interface

internal interface IItemCollection3 : aafm, iuh
{
	System.Collections.Generic.List<IFrameResolver> ResolveItems(System.Collections.Generic.List<IFrameResolver> items);

	System.Collections.Generic.List<IFrameResolver> ResolveItems(System.Collections.Generic.List<IFrameResolver> items, int index);

	string GetLabel(cwk key);

	void SetLabel(cwk key, jiz value);

	bool Contains(System.Collections.Generic.List<IFrameResolver> items);

	bool Contains(System.Collections.Generic.List<IFrameResolver> items, int index);

	/// <summary>
	/// Slice takes a start and a count, not an end index.
	/// </summary>
	System.Collections.Generic.List<IFrameResolver> Slice(System.Collections.Generic.List<IFrameResolver> items, int start, int count);
}

#endregion

#region Internal interface

internal interface IIdentifiable
{
	string GetIdentifier();
}

#endregion

#region Internal enums

/// <summary>Specifies tiling mode for a pattern.</summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal enum WrapMode
{
	/// <summary>Tile the pattern</summary>
	Tile = 0,
	/// <summary>Tile the pattern with X reflect</summary>
	TileFlipX = 1,
	/// <summary>Tile the pattern with Y reflect</summary>
	TileFlipY = 2,
	/// <summary>Tile the pattern with XY reflect</summary>
	TileFlipXY = 3,
	/// <summary>Clamp</summary>
	Clamp = 4
}

#endregion

#region Internal enums

/// <summary>
/// No explicit values are given, so NoVenture is 0, Evaluation 1 and Licensed 2, and NoVenture is
/// the default; reordering the members changes these numbers.
/// </summary>
internal enum LicenseState
{
	NoVenture,
	Evaluation,
	Licensed,
}

#endregion

#region Internal interface

internal interface ITable<T> : ICounter4
{
	T GetNext(int index);

	T GetCurrent();

	ITextRangeProvider GetTextRange();

	ITreeBuilder GetBorder();

	void SetVisible(bool value);

	T GetItemAt(int index);

	/// <summary>
	/// Compare returns a string, not an int, so it cannot be used where a standard comparison
	/// result is expected.
	/// </summary>
	string Compare(T first, T second);

	void Fill(T value, int start, int count, T other);
}

#endregion

#region Internal class

/// <summary>
/// Width and Height start at 0 and Pixels is null until assigned; nothing here ties the length of
/// Pixels to Width and Height.
/// </summary>
internal sealed class ImageData : PixelRecord
{
	public int Width;
	public int Height;
	public int[] Pixels;
}

#endregion

#region Internal interface

internal interface IDocumentWriter3 : IFilterable, System.IDisposable
{
	fsx OpenDocument(RenderOptions2 options);
}

#endregion

#region Internal enums

/// <summary>
/// Values follow declaration order, so BottomLeft is 0, TopLeft 1, BottomRight 2 and TopRight 3,
/// which matters to any code that casts integers to Corner.
/// </summary>
internal enum Corner
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight
}

#endregion

#region Internal interface

internal interface IConsumer
{
	void Consume(LeftSide side);
}

#endregion

#region Internal interface

internal interface IPropertySetter
{
	void SetLevel(int level);

	void SetValue(int level, double value);

	void SetText(string text);

	bwg GetTarget();
}

#endregion

#region Internal interface

/// <summary>
/// Script-engine contract for reaching the global bridge, resolving names, reading and setting
/// members and variables, calling functions and obtaining scopes.
/// </summary>
internal interface IScriptEngine
{
	ScriptBridge GetGlobal();

	string GetIdFor(string name);

	string ResolveName(string name);

	/// <summary>
	/// LookupMember returns a bdo, which is the type taken by the second GetMember overload, so a
	/// member can be looked up once and then read with that overload.
	/// </summary>
	bdo LookupMember(string name, ResolveContext context);

	void SetVariable(string name, object value);

	object GetMember(string name, ResolveContext context);

	object GetMember(bdo member, ResolveContext context);

	void Call(object target, object function, object[] arguments);

	AbstractNodeList GetRootScope();

	AbstractNodeList GetScope(string name);

	/// <summary>
	/// CreateWrapper is generic in T and takes no arguments, so the wrapped type is chosen only by
	/// the type argument.
	/// </summary>
	IHandler3<T> CreateWrapper<
		T>();
}

#endregion

#region Internal interface

internal interface ITextBuffer2 : System.IDisposable, INamedItem3
{
	int GetCount();

	int GetCapacity();

	int GetPosition();

	int GetLength();

	void Reset();

	string Substring(int start, int length);

	/// <summary>
	/// Both Read overloads return int rather than char, and one of them takes an index.
	/// </summary>
	int Read();

	int Read(int index);
}

#endregion

#region Internal interface

internal interface IListener
{
	void Notify(object value);
}

#endregion

#region Internal interface

/// <summary>
/// The class constraint restricts T to reference types.
/// </summary>
internal interface IBufferPool<
	T> where T : class
{
	int GetSize();

	void SetSize(int size);
	void Clear();
}

#endregion

#region Internal interface

internal interface IArrangeable
{
	bool IsCollapsed();

	IArrangeable Clone();

	txa Arrange(System.Drawing.RectangleF bounds, ykf context, bool flag);
}

#endregion

#region Internal interface

internal interface IConverter4
{
	gds Convert(Notifier notifier);
}

#endregion

#region Internal interface

internal interface IMapper3
{
	aakc MapPrimary(mso source);
	gdr MapSecondary(mso source);
}

#endregion

#region Internal interface

/// <summary>
/// Exposure is set to Window here, unlike the ExposureLevel.All used on the other exposed
/// interfaces.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface ITranslator
{
	vfo Translate(IChainedCollection collection);
}

#endregion

#region Internal interface

internal interface IEventSource
{
	void Emit(string name, IRecordValue value, bool flag);

	void Remove(string name, bool flag);

	/// <summary>
	/// EmitAll is the list form of Emit and also takes a ResultCode.
	/// </summary>
	void EmitAll(string name, System.Collections.Generic.List<IRecordValue> values, bool flag, ResultCode code);
}

#endregion

#region Internal interface

/// <summary>
/// Groups a MemoryStream, an int list and a flushed flag that can be both read and set.
/// </summary>
internal interface IBufferState
{
	System.IO.MemoryStream GetStream();

	System.Collections.Generic.List<int> GetIndices();

	bool IsFlushed();

	void SetFlushed(bool value);
}

#endregion

#region Internal interface

internal interface ITokenized : ITokenPair
{
	int[] GetTokens();
}

#endregion

#region Internal interface

/// <summary>
/// The three Render overloads are picked at compile time from the static type of the argument, not
/// from its runtime type.
/// </summary>
internal interface IRenderer5 : sdj
{
	void Render(utr item);

	void Render(qzl item);

	void Render(phq item);

	void Flush();
}

#endregion

#region Internal interface

internal interface ISettingsProvider
{
	wue GetSettings();
}

#endregion

#region Internal interface

internal interface IPageRenderer2
{
	IPdfConversionSource GetCanvas();

	void Draw(TextDrawingHelper helper, char character, int index, DraneZo.Page page, vhj state);
}

#endregion

#region Internal interface

/// <summary>
/// As with IRenderer5, the Dispatch overload is chosen from the argument's compile-time type.
/// </summary>
internal interface IDispatcher
{
	void Dispatch(xvp item);

	void Dispatch(gmr item);

	void Dispatch(abjx.abjy item);
}

#endregion

#region Internal interface

internal interface IDocumentNode6
{
	void Attach(aaye item);

	string GetTitle();
}

#endregion

#region Internal enums

/// <summary>
/// The names match the states of an HTML tokenizer; no values are given, so Data is 0 and the
/// default, and each later member is one higher in declaration order.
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
	/// <summary>
	/// The character-reference states come last, so inserting a state earlier in the list shifts
	/// all of their numbers.
	/// </summary>
	CharacterReferenceState,
	NumericCharacterReferenceState,
	HexadecimalCharacterReferenceStartState,
	DecimalCharacterReferenceStartState,
	HexadecimalCharacterReferenceState,
	DecimalCharacterReferenceState,
	NumericCharacterReferenceEndState,
	CharacterReferenceEndState
}

#endregion

#region Internal interface

/// <summary>
/// CSS style contract exposed to script; each string property is mapped by DomName to its
/// camel-cased style name, and every one has both get and set.
/// </summary>
[Exposure(ExposureLevel.All)]
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomMethod]
internal interface ICssStyle
{
	[DomName("azimuth")]
	string Azimuth2 { set; get; }

	[DomName("background")]
	string Background2 { set; get; }

	[DomName("backgroundAttachment")]
	string BackgroundAttachment2 { set; get; }

	[DomName("backgroundColor")]
	string BackgroundColor2 { set; get; }

	[DomName("backgroundImage")]
	string BackgroundImage2 { set; get; }

	[DomName("backgroundPosition")]
	string BackgroundPosition2 { set; get; }

	[DomName("backgroundRepeat")]
	string BackgroundRepeat2 { set; get; }

	[DomName("border")]
	string Border2 { set; get; }

	[DomName("borderCollapse")]
	string BorderCollapse2 { set; get; }

	[DomName("borderColor")]
	string BorderColor2 { set; get; }

	[DomName("borderSpacing")]
	string BorderSpacing2 { set; get; }

	[DomName("borderStyle")]
	string BorderStyle2 { set; get; }

	[DomName("borderTop")]
	string BorderTop2 { set; get; }

	[DomName("borderRight")]
	string BorderRight2 { set; get; }

	[DomName("borderBottom")]
	string BorderBottom2 { set; get; }

	[DomName("borderLeft")]
	string BorderLeft2 { set; get; }

	[DomName("borderTopColor")]
	string BorderTopColor2 { set; get; }

	[DomName("borderRightColor")]
	string BorderRightColor2 { set; get; }

	[DomName("borderBottomColor")]
	string BorderBottomColor2 { set; get; }

	[DomName("borderLeftColor")]
	string BorderLeftColor2 { set; get; }

	[DomName("borderTopStyle")]
	string BorderTopStyle2 { set; get; }

	[DomName("borderRightStyle")]
	string BorderRightStyle2 { set; get; }

	[DomName("borderBottomStyle")]
	string BorderBottomStyle2 { set; get; }

	[DomName("borderLeftStyle")]
	string BorderLeftStyle2 { set; get; }

	[DomName("borderTopWidth")]
	string BorderTopWidth2 { set; get; }

	[DomName("borderRightWidth")]
	string BorderRightWidth2 { set; get; }

	[DomName("borderBottomWidth")]
	string BorderBottomWidth2 { set; get; }

	[DomName("borderLeftWidth")]
	string BorderLeftWidth2 { set; get; }

	[DomName("borderWidth")]
	string BorderWidth2 { set; get; }

	[DomName("bottom")]
	string Bottom2 { set; get; }

	[DomName("captionSide")]
	string CaptionSide2 { set; get; }

	[DomName("clear")]
	string Clear2 { set; get; }

	[DomName("clip")]
	string Clip2 { set; get; }

	[DomName("color")]
	string Color2 { set; get; }

	[DomName("content")]
	string Content2 { set; get; }

	[DomName("counterIncrement")]
	string CounterIncrement2 { set; get; }

	[DomName("counterReset")]
	string CounterReset2 { set; get; }

	[DomName("cue")]
	string Cue2 { set; get; }

	[DomName("cueAfter")]
	string CueAfter2 { set; get; }

	[DomName("cueBefore")]
	string CueBefore2 { set; get; }

	[DomName("cursor")]
	string Cursor2 { set; get; }

	[DomName("direction")]
	string Direction2 { set; get; }

	[DomName("display")]
	string Display2 { set; get; }

	[DomName("elevation")]
	string Elevation2 { set; get; }

	[DomName("emptyCells")]
	string EmptyCells2 { set; get; }

	/// <summary>
	/// Unlike its neighbours, this C# name has no 2 suffix, and its DOM name is cssFloat rather
	/// than float.
	/// </summary>
	[DomName("cssFloat")]
	string CssFloat { set; get; }

	[DomName("font")]
	string Font2 { set; get; }

	[DomName("fontFamily")]
	string FontFamily2 { set; get; }

	[DomName("fontSize")]
	string FontSize2 { set; get; }

	[DomName("fontSizeAdjust")]
	string FontSizeAdjust2 { set; get; }

	[DomName("fontStretch")]
	string FontStretch2 { set; get; }

	[DomName("fontStyle")]
	string FontStyle2 { set; get; }

	[DomName("fontVariant")]
	string FontVariant2 { set; get; }

	[DomName("fontWeight")]
	string FontWeight2 { set; get; }

	[DomName("gridTemplateColumns")]
	string GridTemplateColumns2 { set; get; }

	[DomName("gridTemplateRows")]
	string GridTemplateRows2 { set; get; }

	[DomName("gridTemplateAreas")]
	string GridTemplateAreas2 { set; get; }

	[DomName("height")]
	string Height2 { set; get; }

	[DomName("left")]
	string Left2 { set; get; }

	[DomName("letterSpacing")]
	string LetterSpacing2 { set; get; }

	[DomName("lineHeight")]
	string LineHeight2 { set; get; }

	[DomName("listStyle")]
	string ListStyle2 { set; get; }

	[DomName("listStyleImage")]
	string ListStyleImage2 { set; get; }

	[DomName("listStylePosition")]
	string ListStylePosition2 { set; get; }

	[DomName("listStyleType")]
	string ListStyleType2 { set; get; }

	[DomName("margin")]
	string Margin2 { set; get; }

	[DomName("marginTop")]
	string MarginTop2 { set; get; }

	[DomName("marginRight")]
	string MarginRight2 { set; get; }

	[DomName("marginBottom")]
	string MarginBottom2 { set; get; }

	[DomName("marginLeft")]
	string MarginLeft2 { set; get; }

	[DomName("markerOffset")]
	string MarkerOffset2 { set; get; }

	[DomName("marks")]
	string Marks2 { set; get; }

	[DomName("maxHeight")]
	string MaxHeight2 { set; get; }

	[DomName("maxWidth")]
	string MaxWidth2 { set; get; }

	[DomName("minHeight")]
	string MinHeight2 { set; get; }

	[DomName("minWidth")]
	string MinWidth2 { set; get; }

	[DomName("orphans")]
	string Orphans2 { set; get; }

	[DomName("outline")]
	string Outline2 { set; get; }

	[DomName("outlineColor")]
	string OutlineColor2 { set; get; }

	[DomName("outlineStyle")]
	string OutlineStyle2 { set; get; }

	[DomName("outlineWidth")]
	string OutlineWidth2 { set; get; }

	[DomName("overflow")]
	string Overflow2 { set; get; }

	[DomName("padding")]
	string Padding2 { set; get; }

	[DomName("paddingTop")]
	string PaddingTop2 { set; get; }

	[DomName("paddingRight")]
	string PaddingRight2 { set; get; }

	[DomName("paddingBottom")]
	string PaddingBottom2 { set; get; }

	[DomName("paddingLeft")]
	string PaddingLeft2 { set; get; }

	[DomName("page")]
	string Page2 { set; get; }

	[DomName("pageBreakAfter")]
	string PageBreakAfter2 { set; get; }

	[DomName("pageBreakBefore")]
	string PageBreakBefore2 { set; get; }

	[DomName("pageBreakInside")]
	string PageBreakInside2 { set; get; }

	[DomName("pause")]
	string Pause2 { set; get; }

	[DomName("pauseAfter")]
	string PauseAfter2 { set; get; }

	[DomName("pauseBefore")]
	string PauseBefore2 { set; get; }

	[DomName("pitch")]
	string Pitch2 { set; get; }

	[DomName("pitchRange")]
	string PitchRange2 { set; get; }

	[DomName("playDuring")]
	string PlayDuring2 { set; get; }

	[DomName("position")]
	string Position2 { set; get; }

	[DomName("quotes")]
	string Quotes2 { set; get; }

	[DomName("richness")]
	string Richness2 { set; get; }

	[DomName("right")]
	string Right2 { set; get; }

	[DomName("size")]
	string Size2 { set; get; }

	[DomName("speak")]
	string Speak2 { set; get; }

	[DomName("speakHeader")]
	string SpeakHeader2 { set; get; }

	[DomName("speakNumeral")]
	string SpeakNumeral2 { set; get; }

	[DomName("speakPunctuation")]
	string SpeakPunctuation2 { set; get; }

	[DomName("speechRate")]
	string SpeechRate2 { set; get; }

	[DomName("stress")]
	string Stress2 { set; get; }

	[DomName("tableLayout")]
	string TableLayout2 { set; get; }

	[DomName("textAlign")]
	string TextAlign2 { set; get; }

	[DomName("textDecoration")]
	string TextDecoration2 { set; get; }

	[DomName("textIndent")]
	string TextIndent2 { set; get; }

	[DomName("textShadow")]
	string TextShadow2 { set; get; }

	[DomName("textTransform")]
	string TextTransform2 { set; get; }

	[DomName("top")]
	string Top2 { set; get; }

	[DomName("unicodeBidi")]
	string UnicodeBidi2 { set; get; }

	[DomName("verticalAlign")]
	string VerticalAlign2 { set; get; }

	[DomName("visibility")]
	string Visibility2 { set; get; }

	[DomName("voiceFamily")]
	string VoiceFamily2 { set; get; }

	[DomName("volume")]
	string Volume2 { set; get; }

	[DomName("whiteSpace")]
	string WhiteSpace2 { set; get; }

	[DomName("widows")]
	string Widows2 { set; get; }

	[DomName("width")]
	string Width2 { set; get; }

	[DomName("wordSpacing")]
	string WordSpacing2 { set; get; }

	[DomName("zIndex")]
	string ZIndex2 { set; get; }
}

#endregion

#region Internal interface

internal interface IScriptCompiler
{
	ICanvasTransform Compile(IDrawingContext context, byte[] data, string name);
}

#endregion

#region Internal enums

/// <summary>
/// The members match the script unary operators +, -, ~, !, delete, void, typeof, ++ and --,
/// numbered from 0 in that order.
/// </summary>
internal enum UnaryOperator
{
	Plus,
	Minus,
	BitwiseNot,
	LogicalNot,
	Delete,
	Void,
	TypeOf,
	Increment,
	Decrement
}

#endregion

#region Internal interface

/// <summary>
/// Bind returns an ISubscribable, so what it produces can be subscribed to by id or by name.
/// </summary>
internal interface IBindingProvider
{
	ISubscribable Bind(ier source);
}

#endregion

#region Internal interface

internal interface IResourceManager
{
	/// <summary>
	/// Register and Unregister take the same IVisitor8 type as a matched pair, and FindProvider
	/// looks up an ILogBase by System.Type.
	/// </summary>
	void Register(IVisitor8 visitor);

	void Apply(gvi item);

	void Unregister(IVisitor8 visitor);

	ILogBase FindProvider(System.Type type);

	bool IsActive();
}

#endregion

#region Internal delegate

/// <summary>
/// Has the same shape as System.Predicate&lt;T&gt; but is a distinct delegate type, so a
/// Predicate&lt;T&gt; instance cannot be passed where an ItemPredicate&lt;T&gt; is expected without
/// converting it.
/// </summary>
internal delegate bool ItemPredicate<
	T>(T item);

#endregion
