/// <summary>
/// Declares the contracts that a page-layout and rendering engine is built on: layers and their
/// styling, event and text output, stream and reader operations, element visiting, and DOM-style
/// lists. It also declares a few enums, plain structs and delegates. None of the declarations carry
/// method bodies, so every behavior comes from implementers. The interfaces compose by inheritance,
/// for example the container layer extends the layer contract. Callers can depend on narrow pieces,
/// such as a cursor or a splitter, without knowing the concrete types behind them.
/// </summary>
internal interface IPageLayout : IAsyncRenderer
{
	bool HasPageBreak();
	swb GetPageStyle();
	ushort GetColumnCount();
	cqw GetMargins();
	System.Drawing.RectangleF GetBoundsFor(IDocumentSession2 session);
}

/// <summary>
/// The class constraint limits T to reference types, so implementations can hold and swap a
/// djt&lt;T&gt; for any such element type.
/// </summary>
internal interface IReferenceBuffer<T> : IElementBuffer<T> where T : class
{
	djt<T> GetReference();
	void SetReference(djt<T> reference);
}

internal interface ILayoutResolver
{
	/// <summary>
	/// Maps a parsed SelectorNode to the LayoutItem it applies to.
	/// </summary>
	LayoutItem Resolve(SelectorNode selector);
}

/// <summary>
/// Combines control-model, XML handling and node-list roles, so an implementer must supply both the
/// generic IControlModel enumerator and the non-generic one.
/// </summary>
internal interface IControlNode : IControlModel, IXmlNodeHandler, INodeList, System.Collections.Generic.IEnumerable<IControlModel>, System.Collections.IEnumerable
{
	/// <summary>
	/// The parent getter and setter form a pair, and the contract leaves callers to keep the parent
	/// and child views consistent.
	/// </summary>
	yv GetParentNode();
	void SetParentNode(yv parent);
	hxf[] GetChildArray();
	void SetName(string name);
}

internal interface IContentDocument : IDocumentContext
{
	sdr GetContentFormat();
	IStyleElement GetContentStream();
}

/// <summary>
/// C# picks the Write overload from the argument's static type, so a rule typed as ICSSFontFaceRule
/// goes to the second overload.
/// </summary>
internal interface ICssWriter
{
	void Write(xdj rule);
	void Write(ICSSFontFaceRule rule);
}

/// <summary>
/// The current page and the page limit are separate ints, and nothing in this contract ties one to
/// the other.
/// </summary>
internal interface IPageCursor
{
	int GetCurrentPage();
	void SetCurrentPage(int page);
	int GetPageLimit();
	void SetPageLimit(int limit);
}

internal interface IScaledMetric
{
	string Describe();
	/// <summary>
	/// WithScale returns an IScaledMetric, so an implementer may hand back a new scaled instance or
	/// the same one.
	/// </summary>
	IScaledMetric WithScale(float scale);
	float GetScale();
	/// <summary>
	/// Width and height are both measured over a start and end index pair.
	/// </summary>
	float GetWidth(int start, int end);
	float GetHeight(int start, int end);
}

/// <summary>
/// ComVisible(true) exposes this abstract predicate to COM clients. Subclasses decide acceptance in
/// Accepts.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Method)]
internal abstract class ThemeFilter
{
	public abstract bool Accepts(IPageTheme theme);
}

internal interface IPayloadSource
{
	byu GetPayload();
}

/// <summary>
/// The abstract override members turn inherited members back into abstract ones. Every concrete
/// subclass must therefore supply them, including ToString, which would otherwise fall back to an
/// inherited implementation.
/// </summary>
internal abstract class LabeledNodeVisitor : NodeVisitorBase2
{
	public abstract override string GetLabel();
	public abstract override void ApplyState(IGraphicsState4 state);
	public abstract override int IndexOf(string name);
	public abstract override string ToString();
}

internal interface IMessageHub
{
	/// <summary>
	/// Attach and Detach take the same MessageHandler type, so a handler is removed by passing the
	/// reference that was attached.
	/// </summary>
	void Attach(MessageHandler handler);
	void Detach(MessageHandler handler);
}

internal interface ISelectorLookup
{
	vdl Lookup(SelectorNode selector);
}

/// <summary>
/// Next and previous links are set separately, so whoever relinks nodes must update both directions
/// to keep the chain walkable each way.
/// </summary>
internal interface ILinkedNode
{
	ILinkedNode GetNext();
	void SetNext(ILinkedNode next);
	ILinkedNode GetPrevious();
	void SetPrevious(ILinkedNode previous);
	void Configure(IVisitor6 visitor);
}

/// <summary>
/// The enum is backed by uint. Unknown is 0, which is the enum's default value, so an uninitialized
/// field of this type reads as Unknown.
/// </summary>
internal enum ProfilePlatform : uint
{
	Macintosh = 1095782476u,
	Microsoft = 1297303124u,
	Solaris = 1398099543u,
	Sgi = 1397180704u,
	Taligent = 1413959252u,
	Unknown = 0u,
}

internal interface IReleasable
{
	void FreeMemory();
}

/// <summary>
/// Exposes Content as a get-only property, so this contract gives callers no way to replace it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Property)]
internal interface IContentHolder
{
	suo Content
	{
		get;
	}
}

internal interface AnnotationHost : IFontInfo2, INode2, IDocumentContext
{
	IPdfCanvas GetResources();
	ILayerNode GetStyles();
	jai GetActions();
}

internal interface IEntryStorage : IStreamSink, IBinarySerializer
{
	bool Contains(string name);
	/// <summary>
	/// One OpenEntry overload takes an access mode and returns a sic entry, while the other returns
	/// a plain Stream for the named entry.
	/// </summary>
	sic OpenEntry(string name, sic.sii mode);
	System.IO.Stream OpenEntry(string name);
	void MoveEntry(sic source, sic target);
	void StoreEntry(sic entry, System.IO.Stream content);
}

/// <summary>
/// The BindingName attributes give the script-facing names for the list, its length property and
/// its item method.
/// </summary>
[ComVisible]
[BindingName("DOMRectList")]
internal interface IDomRectList
{
	[BindingName("length")]
	uint Length
	{
		get;
	}

	[BindingName("item")]
	IDomRect Item(uint index);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Method)]
internal interface IImageCore : IResolvedType, System.IDisposable
{
	Spacing GetOwner();
	void SetOwner(Spacing owner);
	gxw GetBuffer();
	void SetBuffer(gxw buffer);
}

internal abstract class RenderableTextState : TextState2
{
	/// <summary>
	/// Render is internal abstract, so only derived classes inside this assembly can override it.
	/// </summary>
	internal abstract void Render(PageContent content);
}

/// <summary>
/// Begin and End, Save and Restore, and Open and Close are declared in pairs, but nothing in this
/// contract checks the order in which they are called.
/// </summary>
internal interface EventBinding
{
	void SetStyle(xwg style);
	xwg GetStyle();
	void SetFrame(EventOptions options);
	EventOptions GetFrame();
	void SetClip(EventOptions options);
	IEventRegistry2 GetFont();
	ITextOutput GetBrush();
	IEventSink3 GetPen();
	bool IsVisible();
	string GetTitle();
	void BeginPage();
	void EndPage();
	void SetCulture(System.Globalization.CultureInfo culture);
	void BeginText();
	void EndText();
	void BeginGroup();
	void EndGroup();
	void SetLanguage(string language);
	void Flush();
	/// <summary>
	/// The image is identified by an index, a name and a path, and its size is given as a float
	/// SizeF.
	/// </summary>
	void DrawImage(int index, string name, string path, System.Drawing.SizeF size);
	void Save();
	void Restore();
	void Reset();
	IGraphicsCanvas GetRenderer();
	void Close();
	void Open();
	void Commit();
	void Bind(object target);
}

internal interface IItemCursor<T> where T : class
{
	T Current();
	/// <summary>
	/// Select reports through its bool result whether the item could become current.
	/// </summary>
	bool Select(T item);
}

internal interface IFontSource
{
	FontProgram[] GetFonts();
}

/// <summary>
/// The abstract base requires subclasses to return their DraneZo.Resources. The listed interfaces
/// add the resource-holder and content-tree roles.
/// </summary>
internal abstract class ResourceContainer : ezo, IResourceHolder, IContentTree, glw
{
	public abstract DraneZo.Resources GetResources();
}

/// <summary>
/// Many getters here, such as the header, footer and margin edges, have no matching setter, so
/// those values are read-only through this contract.
/// </summary>
internal interface ILayer : System.IDisposable
{
	ynm.yno GetPageMode();
	void SetPageMode(ynm.yno mode);
	ILayer GetParent();
	void SetParent(ILayer parent);
	System.Collections.Generic.IEnumerable<ILayer> GetChildren();
	/// <summary>
	/// Opacity is nullable, so null (no value set) is distinct from an explicit 0.
	/// </summary>
	System.Nullable<float> GetOpacity();
	void SetOpacity(System.Nullable<float> opacity);
	LayoutLength GetBorder();
	void SetBorder(LayoutLength value);
	LayoutLength GetHeader();
	LayoutLength GetFooter();
	LayoutLength GetSidebar();
	void SetSidebar(LayoutLength value);
	LayoutLength GetLeftMargin();
	void SetLeftMargin(LayoutLength value);
	LayoutLength GetRightMargin();
	void SetRightMargin(LayoutLength value);
	LayoutLength GetTopMargin();
	LayoutLength GetBottomMargin();
	LayoutLength GetPadding();
	void SetPadding(LayoutLength value);
	ynm.ynp GetLayout();
	void SetLayout(ynm.ynp layout);
	System.Collections.Generic.IList<ILayer> GetSections();
	void SetSections(System.Collections.Generic.IList<ILayer> sections);
	LayoutLength GetTitleBox();
	void SetTitleBox(LayoutLength value);
	LayoutLength GetHeaderBox();
	LayoutLength GetFooterBox();
	CssStyleDeclaration GetTabStops();
	void SetTabStops(CssStyleDeclaration value);
	CssStyleDeclaration GetColumns();
	void SetColumns(CssStyleDeclaration value);
	LayoutLength GetRuler();
	void SetRuler(LayoutLength value);
	int GetLineCount();
	void SetLineCount(int count);
	int GetWordCount();
	void SetWordCount(int count);
	bool IsBold();
	void SetBold(bool value);
	bool IsItalic();
	bool IsUnderlined();
	bool IsStrikethrough();
	void SetStrikethrough(bool value);
	bool IsHidden();
	bool IsLocked();
	bool IsReadOnly();
	bool IsEnabled();
	void SetEnabled(bool value);
	bool IsSelected();
	void SetSelected(bool value);
	bool IsExpanded();
	void SetExpanded(bool value);
	bool IsVisibleOnPrint();
	bool IsRequired();
	bool IsMultiline();
	void SetMultiline(bool value);
	bool IsAutoSize();
	bool IsWrapped();
	bool IsJustified();
	void SetJustified(bool value);
	bool IsCentered();
	bool IsRightAligned();
	void SetRightAligned(bool value);
	LayoutLength GetShadow();
	void SetShadow(LayoutLength value);
	LayoutLength GetGlow();
	void SetGlow(LayoutLength value);
	ElementLayoutState GetGradient();
	void SetGradient(ElementLayoutState gradient);
	hri GetPattern();
	void SetPattern(hri pattern);
	fcv GetTexture();
	void SetTexture(fcv texture);
	yna GetImage();
	void SetImage(yna image);
	up GetMask();
	void SetMask(up mask);
	LayoutLength GetClipPath();
	LayoutLength GetHighlight();
	void SetHighlight(LayoutLength value);
	LayoutLength GetUnderline();
	void SetUnderline(LayoutLength value);
	LayoutLength GetStrikeLine();
	void SetStrikeLine(LayoutLength value);
	LayoutLength GetOverline();
	LayoutLength GetBaseline();
	void SetBaseline(LayoutLength value);
	LayoutLength GetAscent();
	void SetAscent(LayoutLength value);
	LayoutLength GetDescent();
	void SetDescent(LayoutLength value);
	LayoutLength GetLeading();
	void SetLeading(LayoutLength value);
	LayoutLength GetKerning();
	void SetKerning(LayoutLength value);
	LayoutLength GetTracking();
	LayoutLength GetSpacing();
	LayoutLength GetIndent();
	LayoutLength GetOutdent();
	void SetIndent(LayoutLength value);
	LayoutLength GetFirstLine();
	void SetFirstLine(LayoutLength value);
	LayoutLength GetHangingLine();
	void SetHangingLine(LayoutLength value);
	LayoutLength GetPosition();
	/// <summary>
	/// Returns a name and a value together as one Tuple of two strings.
	/// </summary>
	System.Tuple<string, string> GetNameAndValue();
	LayoutLength GetSize();
	void SetSize(LayoutLength value);
	LayoutLength GetWeight();
	void SetWeight(LayoutLength value);
	uji GetFamily();
	void SetFamily(uji family);
	LayoutLength GetColor();
	void SetColor(LayoutLength value);
	ymi GetAlignment();
	void SetAlignment(ymi alignment);
	string GetText();
	void SetText(string text);
	LayoutLength GetOrigin();
	void SetOrigin(LayoutLength value);
	bool IsPrinted();
	void SetPrinted(bool value);
	OverflowMode2 GetDirection();
	void SetDirection(OverflowMode2 mode);
	OverflowMode2 GetFlow();
	void SetFlow(OverflowMode2 mode);
	LayoutLength GetScale();
	void SetScale(LayoutLength value);
	PriorityLevel GetCursor();
	bool IsActive();
	void SetActive(bool value);
	ILayer GetNext();
	System.Type[] GetTypes();
	/// <summary>
	/// The Reset overloads each add one argument, from no arguments up to width, height,
	/// keepChildren and keepStyle.
	/// </summary>
	void Reset();
	void Reset(float width);
	void Reset(float width, float height);
	void Reset(float width, float height, bool keepChildren);
	void Reset(float width, float height, bool keepChildren, bool keepStyle);
	sdj GetLeftEdge();
	void SetLeftEdge(sdj edge);
	sdj GetRightEdge();
	void SetRightEdge(sdj edge);
	sdj GetTopEdge();
	void SetTopEdge(sdj edge);
	sdj GetBottomEdge();
	void SetBottomEdge(sdj edge);
	SessionState3 GetCorners();
	void SetCorners(SessionState3 corners);
	meh CreateBox(LayoutLength left, LayoutLength top, LayoutLength right, LayoutLength bottom);
	meh CreateCircle(float radius);
	meh CreateEmpty();
	meh CreateLine();
	meh CreatePath();
	Spacing GetOwner();
	void SetOwner(Spacing owner);
	LayoutLength GetStartPoint();
	void SetStartPoint(LayoutLength value);
	LayoutLength GetEndPoint();
	void SetEndPoint(LayoutLength value);
	LayoutLength GetControlPoint();
	void SetControlPoint(LayoutLength value);
	LayoutLength GetAnchor();
	void SetAnchor(LayoutLength value);
	LayoutLength GetPivot();
	void SetPivot(LayoutLength value);
	LayoutLength GetOffset();
	void SetOffset(LayoutLength value);
	LayoutLength GetExtent();
	void SetExtent(LayoutLength value);
	bool IsClosed();
	void SetClosed(bool value);
	float GetMiterLimit();
	void SetMiterLimit(float limit);
	LayoutLength GetDash();
	void SetDash(LayoutLength value);
	float GetDashOffset();
	void SetDashOffset(float offset);
	float GetLineWidth();
	void SetLineWidth(float width);
	/// <summary>
	/// Groups map each string key to a list of ints.
	/// </summary>
	System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetGroups();
	void SetGroups(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> groups);
	ILayer GetPrevious();
	void SetPrevious(ILayer previous);
	ILayer GetSibling();
	void SetSibling(ILayer sibling);
	/// <summary>
	/// Clip bounds are nullable, so "no clip" is null rather than an empty rectangle.
	/// </summary>
	System.Nullable<System.Drawing.RectangleF> GetClipBounds();
	void SetClipBounds(System.Nullable<System.Drawing.RectangleF> bounds);
	/// <summary>
	/// The two scale factors are passed as a single Tuple of floats.
	/// </summary>
	System.Tuple<float, float> GetScaleFactors();
	void SetScaleFactors(System.Tuple<float, float> factors);
	ILayer GetRoot();
	void SetRoot(ILayer root);
}

internal interface ITextOutput
{
	void SetCulture(System.Globalization.CultureInfo culture);
	/// <summary>
	/// Open, Create and Append share the same path-and-options signature and each return a hyl.
	/// </summary>
	hyl Open(string path, gre options);
	void Write(string text);
	hyl Create(string path, gre options);
	hyl Append(string path, gre options);
	void Flush();
}

internal interface EventHandlerRef
{
	void Send(object sender, string message);
}

internal interface ILazyValue : IConvertMeta, IScriptInvoker
{
	/// <summary>
	/// Fetch is generic but returns object, so callers must cast the result to T themselves.
	/// </summary>
	object Fetch<T>();
	bool IsLoaded();
}

/// <summary>
/// A mutable value type, so assigning it copies all four edges, and changing a copy leaves the
/// original untouched.
/// </summary>
internal struct EdgeInsets
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
}

/// <summary>
/// Enumerates pairs of a string key and an INode2 value.
/// </summary>
internal interface INamedMap : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
	INamedValue GetEntries();
	IPdfDictionary GetKeys();
	IPdfDictionary GetValues();
	INumberValue GetCount();
}

internal interface IFileBinder
{
	IFileBase Bind(xaq[] sources, xaq target);
}

internal interface IContentTree : glw
{
	System.Collections.Generic.List<glw> GetGlyphs();
	System.Collections.Generic.List<IAnnotationData> GetSegments();
	System.Collections.Generic.List<IAnnotationData> GetSegments(tuf filter);
	System.Collections.Generic.List<IResourceHolder> GetItems();
}

internal interface IPathResolver
{
	string Resolve(string path, bool relative);
}

/// <summary>
/// Current and total are long, so progress can count past int.MaxValue. The bool result goes back
/// to the caller that raised the progress.
/// </summary>
internal delegate bool ProgressCallback(long current, long total, string message);

/// <summary>
/// If this struct is marshaled, C# default sequential layout keeps the declaration order, so
/// reordering fields changes the byte layout. With default packing, two padding bytes follow the
/// ushort Type field before the next uint.
/// </summary>
internal struct ChunkHeader
{
	internal uint Version;
	internal uint Signature;
	internal uint Checksum;
	internal uint Size;
	internal ushort Type;
	internal uint Offset;
	internal uint Length;
	internal uint Reserved1;
	internal uint Reserved2;
	internal uint Reserved3;
	internal uint Reserved4;
	internal uint Reserved5;
	internal uint Reserved6;
	internal uint Reserved7;
}

/// <summary>
/// ICloneable already declares an object Clone(), and C# cannot overload on return type alone, so
/// an implementer must implement one of the two Clone methods explicitly.
/// </summary>
internal interface ITypedCloneable<T> : System.ICloneable
{
	T Clone();
}

internal interface IProfileNode : IFontInfo2, INode2, IDocumentContext
{
	cqe GetProfile();
	INamedValue GetEntries();
	IItemCollection2 GetComponents();
}

internal interface IPathGeometry
{
	System.Drawing.PointF GetOrigin();
	float[] GetDashArray();
	/// <summary>
	/// Segments are read by index. GetSegmentCount gives their number, and GetPointCount gives the
	/// number of points in a given segment.
	/// </summary>
	absq GetSegment(int index);
	System.Drawing.Drawing2D.GraphicsPath GetSegmentPath(int index);
	System.Drawing.RectangleF GetBounds();
	System.Drawing.RectangleF GetControlBounds();
	System.Drawing.Drawing2D.GraphicsPath GetFullPath();
	System.Drawing.PointF GetStartPoint();
	System.Drawing.PointF GetEndPoint();
	void SetEndPoint(System.Drawing.PointF point);
	void AddArc(float startAngle, float sweepAngle, bool clockwise);
	bool IsClosedAt(int index);
	wab GetStroke();
	float GetWidthAt(int index);
	System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
	int GetPointCount(int index);
	int GetSegmentCount();
	/// <summary>
	/// Turns a segment number and a point number within it into a single index.
	/// </summary>
	int GetIndexOf(int segment, int point);
}

internal delegate void SimpleCallback();

internal interface ITableModel<T> : ICounterState
{
	T GetItem(int index);
	T GetDefault();
	IDocumentRange GetInfo();
	IBufferStore GetLayout();
	void SetLocked(bool locked);
	T GetColumn(int index);
	/// <summary>
	/// Compare returns a string rather than an int ordering, so its result cannot be passed to sort
	/// APIs that expect a comparison.
	/// </summary>
	string Compare(T first, T second);
	void Fill(T source, int start, int count, T target);
}

/// <summary>
/// The writer methods take an IStreamWriter3 first and mostly return long, while the reader methods
/// take an ITextReader2.
/// </summary>
internal interface IStreamOperations
{
	long Insert(IStreamWriter3 writer, bool flag);
	long Update(IStreamWriter3 writer, string value);
	long Delete(IStreamWriter3 writer, string value);
	long Count(IStreamWriter3 writer);
	long Add(IStreamWriter3 writer, double value);
	long Add(IStreamWriter3 writer, long value);
	/// <summary>
	/// Start and count are nullable ints, so null can mean that no bound was given.
	/// </summary>
	long Query(IStreamWriter3 writer, string text, bool first, bool second, ISecurityOptions options, System.Nullable<int> start, System.Nullable<int> count);
	long Query(IStreamWriter3 writer, string text);
	long Execute(IStreamWriter3 writer, string command);
	long Range(IStreamWriter3 writer, int start, int end);
	void Import(IStreamWriter3 writer, System.IO.Stream stream);
	long Mark(IStreamWriter3 writer);
	void Clear(IStreamWriter3 writer);
	long Sum(IStreamWriter3 writer);
	void Commit(IStreamWriter3 writer);
	long Offset(IStreamWriter3 writer, int start, int count);
	void Reset(IStreamWriter3 writer);
	bool IsOpen(ITextReader2 reader);
	string GetName(ITextReader2 reader);
	string GetPath(ITextReader2 reader);
	void Close(ITextReader2 reader);
	System.Nullable<double> GetRatio(ITextReader2 reader);
	string GetTitle(ITextReader2 reader);
	string GetEncoding(ITextReader2 reader);
	/// <summary>
	/// As with other Try methods, width and height are out parameters, so the implementer must
	/// assign both even when it returns false.
	/// </summary>
	bool TryGetSize(ITextReader2 reader, out int width, out int height);
	ejd ReadAt(ITextReader2 reader, long position);
	void Begin(ITextReader2 reader);
	void End(ITextReader2 reader);
	void Flush(ITextReader2 reader);
	void Rewind(ITextReader2 reader);
	void GetPosition(ITextReader2 reader, out int line, out int column);
	void Seek(ITextReader2 reader);
	/// <summary>
	/// Prefix and qualified are ref, so callers must initialize them before the call, while
	/// localName is out and always assigned by the implementer.
	/// </summary>
	void ParseName(string input, ref string prefix, out string localName, ref bool qualified);
	bool Compare(PdfObjectType first, PdfObjectType second, int depth);
}

/// <summary>
/// Declares one Visit overload per element type, chosen at compile time from the argument's static
/// type. Adding an element type means adding an overload here and implementing it in every visitor.
/// </summary>
internal interface IElementVisitor
{
	void Visit(azk element);
	void Visit(wmr element);
	void Visit(ni element);
	void Visit(cik element);
	void Visit(yju element);
	void Visit(ryn element);
	void Visit(gli element);
	void Visit(aani element);
	void Visit(zuc element);
	void Visit(gry element);
	void Visit(tww element);
	void Visit(yrs element);
	void Visit(dpk element);
	void Visit(scu element);
	void Visit(ozf element);
	void Visit(dab element);
	void Visit(rbb element);
	void Visit(crp element);
	void Visit(jfz element);
	void Visit(jjo element);
	void Visit(wpz element);
	void Visit(abcc element);
	void Visit(hzo element);
	void Visit(kpr element);
	void Visit(yto element);
	void Visit(zcp element);
	void Visit(fpe element);
	void Visit(rbi element);
	void Visit(dpj element);
	void Visit(jaw element);
	void Visit(rnb element);
	void Visit(ytl element);
	void Visit(hwy element);
	void Visit(qif element);
	void Visit(mgi element);
	/// <summary>
	/// OptionSet gets a Visit overload of its own, like the element types above.
	/// </summary>
	void Visit(OptionSet element);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Property)]
internal interface IElementContainer
{
	ChildCollection Elements
	{
		get;
	}
}

internal interface IStringSplitter
{
	/// <summary>
	/// The separator is a whole string, not a single character.
	/// </summary>
	string[] Split(string text, string separator);
}

internal interface IHeaderComparer
{
	IObjectList Compare(IFileHeader first, IFileHeader second);
	/// <summary>
	/// This overload takes LinkedListNode wrappers, which gives the comparison access to
	/// neighboring headers through the node links.
	/// </summary>
	IObjectList Compare(System.Collections.Generic.LinkedListNode<IFileHeader> first, System.Collections.Generic.LinkedListNode<IFileHeader> second);
}

internal interface IIntArrayProvider : vkz
{
	int[] GetValues();
}

internal interface INumericSource
{
	long[] GetLongValues();
	long[] GetLongBuffer();
	int[] GetInts();
	object GetValue();
	object GetBoxed();
	void SetDecimal(decimal value);
	void SetLong(long value);
	/// <summary>
	/// The overloads with a notify flag let callers set a value with or without notification.
	/// </summary>
	void SetLong(long value, bool notify);
	void SetDecimal(decimal value, bool notify);
	decimal GetDecimal();
	long GetLong();
}

internal interface IUintSource
{
	uint[] GetUints();
	System.Collections.Generic.List<xkr> GetEntries();
}

/// <summary>
/// The enum is backed by a byte. Inline is 0 and so is the default value, and None is 24, the
/// highest value.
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
/// The enum is backed by a byte. NON_JOINING is 0, so a zeroed value reads as non-joining.
/// </summary>
internal enum JoiningType : byte
{
	NON_JOINING = 0,
	RIGHT_JOINING = 1,
	LEFT_JOINING = 2,
	DUAL_JOINING = 3,
	TRANSPARENT = 4,
	JOIN_CAUSING = 5,
}

/// <summary>
/// ILayer already extends IDisposable, and listing it again here is allowed and changes nothing.
/// </summary>
internal interface IContainerLayer : fkv, IContainer, ILayer, System.IDisposable
{
	/// <summary>
	/// The dirty flag has a getter and a setter, so the layer can be marked changed and later
	/// cleared.
	/// </summary>
	bool IsDirty();
	void SetDirty(bool dirty);
}
