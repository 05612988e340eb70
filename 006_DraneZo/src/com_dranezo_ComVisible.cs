/// <summary>
/// Declares contracts, enumerations and field-only holders with no method bodies, so no data or
/// control flows through this code; all behavior comes from implementers and callers elsewhere.
/// Several interfaces are marked ComVisible(true) with an InterfaceVersion, and members tagged
/// JsName are exposed under that fixed script name, so changing a JsName string changes what
/// scripts see. The CSS types form a cycle: ICssKeyframesRule extends ICssRule,
/// ICssRule.ParentStyleSheet returns ICssStyleSheet, and ICssStyleSheet.OwnerRule and
/// ICssRule.ParentRule return ICssRule.
/// </summary>
internal interface IEventSink2 : vrv
{
	void HandleStart(hbs start);

	void HandleEnd(pct end);

	void HandleError(nxq error);

	void Flush();
}
/// <summary>
/// Tables is a jagged array, so each inner byte array can have its own length or be null; with no
/// initializer the outer reference is null until something assigns it.
/// </summary>
internal sealed class PackedTables
{
	internal byte[][] Tables;
}
/// <summary>
/// Members take the default values 0 to 5 in declaration order, so Any is 0 and is also
/// default(ScalarStyle); reordering members changes every stored or compared numeric value.
/// </summary>
internal enum ScalarStyle
{
	Any,
	Plain,
	SingleQuoted,
	DoubleQuoted,
	Literal,
	Folded
}
/// <summary>
/// The contract does not tie SetText to GetCulture, so whether setting text changes or depends on
/// the culture is left to each implementer.
/// </summary>
internal interface ILocalizedText
{
	string GetText();

	void SetText(string text);

	System.Globalization.CultureInfo GetCulture();
}
/// <summary>
/// Extending IDisposable lets a holder release the scope with a using statement once it has
/// finished opening sessions.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IConnectionScope : System.IDisposable
{
	pqs OpenSession(jrf request);
}
/// <summary>
/// T is limited to rzq or its subtypes, and each notification arrives wrapped in ume&lt;T&gt; for
/// that same T.
/// </summary>
internal interface IChangeListener<T> where T : rzq
{
	void OnChanged(ume<T> change);
}
/// <summary>
/// Color and width are method pairs rather than properties; the contract states no range for the
/// float width.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IStrokeStyle2
{
	System.Drawing.Color GetColor();

	void SetColor(System.Drawing.Color color);

	float GetWidth();

	void SetWidth(float width);
}
/// <summary>
/// One method per style kind; adding a kind here forces every implementer to add a matching method.
/// </summary>
internal interface IStyleVisitor
{
	void VisitFill(qhu fill);

	void VisitFont(moz font);

	void VisitStroke(wyw stroke);

	void VisitText(lnq text);
}
/// <summary>
/// Both maps use the non-generic IDictionary, so keys and values are typed object and implementers
/// must cast them.
/// </summary>
internal interface IAttributeWriter
{
	void WriteAttributes(rhf writer, System.Collections.IDictionary attributes, System.Collections.IDictionary namespaces);
}
/// <summary>
/// Both members are read-only and are exposed to script as viewBox and preserveAspectRatio.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion(VersionKind.Version3)]
internal interface ISvgViewportElement
{
	[JsName("viewBox")]
	aair ViewBox
	{
		get;
	}

	[JsName("preserveAspectRatio")]
	vmx PreserveAspectRatio
	{
		get;
	}
}
/// <summary>
/// Clone returns the interface type, so a caller can copy a state without knowing the concrete
/// class.
/// </summary>
internal interface ILayoutState
{
	ILayoutState Clone();

	string GetName();

	int GetIndex();

	bool IsEnabled();

	IFormContext GetBounds();

	double GetScale();

	bool IsVisible();

	/// <summary>
	/// Returns the concrete Dictionary type rather than a read-only view, so the contract itself
	/// does not stop a caller from changing the returned map.
	/// </summary>
	System.Collections.Generic.Dictionary<int, uss> GetItems();

	double GetOffsetX();

	double GetOffsetY();

	IMatrix GetFirstChild();

	IMatrix GetLastChild();

	aafi GetParent();

	double GetWidth();

	double GetHeight();

	att GetTransform();

	aaut GetChild(int index);
}
/// <summary>
/// Script sees this as CSSRule; cssText is its only writable member, and type is a short.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
[JsName("CSSRule")]
[WebIdl]
internal interface ICssRule
{
	[JsName("type")]
	short Type
	{
		get;
	}

	[JsName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[JsName("parentStyleSheet")]
	ICssStyleSheet ParentStyleSheet
	{
		get;
	}

	/// <summary>
	/// Returning ICssRule lets a caller climb through enclosing rules one step at a time until this
	/// returns whatever marks the top.
	/// </summary>
	[JsName("parentRule")]
	ICssRule ParentRule
	{
		get;
	}
}
/// <summary>
/// Inherits the four CSSRule members; its own members carry no JsName attribute, unlike those of
/// ICssRule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
[JsName("CSSKeyframesRule")]
[WebIdl]
internal interface ICssKeyframesRule : ICssRule
{
	string Name { get; }

	CSSRuleList CSSRules { get; }

	/// <summary>
	/// DeleteRule and FindRule take a key string, while AppendRule takes rule text.
	/// </summary>
	void DeleteRule(string key);

	void AppendRule(string rule);

	aats FindRule(string key);
}
/// <summary>
/// Sixteen ints named by row then column, M11 to M44; being a struct it is copied on assignment,
/// and default(IntMatrix4x4) has all sixteen fields zero, not the identity matrix.
/// </summary>
internal struct IntMatrix4x4
{
	public int M11;

	public int M12;

	public int M13;

	public int M14;

	public int M21;

	public int M22;

	public int M23;

	public int M24;

	public int M31;

	public int M32;

	public int M33;

	public int M34;

	public int M41;

	public int M42;

	public int M43;

	public int M44;
}
/// <summary>
/// Each method takes the charset as a string name; DecodeText is overloaded for raw bytes and for
/// text that is already a string.
/// </summary>
internal interface ITextDecoder
{
	string DecodeWithEncoding(byte[] data, tyk encoding, string charset);

	string DecodeRaw(byte[] data, string charset);

	string DecodeText(byte[] data, string charset);

	string DecodeText(string text, string charset);
}
internal interface IItemProvider2
{
	JoiningType GetItem(int index);
}
/// <summary>
/// T is limited to reference types, so null is a possible value; subclasses provide the storage
/// behind the get and set pair.
/// </summary>
internal abstract class ValueHolder2<T> where T : class
{
	public abstract T GetValue();

	public abstract void SetValue(T value);
}
internal interface IMessageHandler
{
	void Handle(nsb message);
}
internal interface IDataItem
{
	bool IsReadOnly();

	bool IsOptional();

	bool IsDirty();

	bool IsHidden();

	/// <summary>
	/// Returns object, so callers cast to the type they expect.
	/// </summary>
	object GetValue();

	string GetName();

	System.IO.Stream OpenStream();
}
internal interface IConverter4
{
	bsp Convert(csq source);
}
/// <summary>
/// As static readonly, Codes can be assigned only in a field initializer or CodeTable's static
/// constructor; after that the reference is fixed, though the array's elements stay writable.
/// </summary>
internal static class CodeTable
{
	internal static readonly int[] Codes;
}
internal interface IRootedNode
{
	ICounterGroup GetRoot();

	string GetPath();
}
/// <summary>
/// Pairs a value with its Type, the Type that owns it, and a ScalarStyle from the enum above.
/// </summary>
internal interface IScalarInfo
{
	object GetValue();

	System.Type GetValueType();

	System.Type GetOwnerType();

	ScalarStyle GetStyle();
}
/// <summary>
/// Marked Version1, unlike the Version3 interfaces around it; output goes to a TextWriter the
/// caller supplies.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version1)]
internal interface IWritable
{
	void WriteTo(System.IO.TextWriter writer);
}
/// <summary>
/// Each Serialize overload has a SerializeTo twin taking a TextWriter: one returns the result as a
/// string, the other writes it out. Overloads add an ITimedSource, an indent flag, both, or a qmu
/// options object.
/// </summary>
internal interface ISerializer2
{
	string Serialize(DomNode node);

	string Serialize(DomNode node, ITimedSource source);

	string Serialize(DomNode node, bool indent);

	string Serialize(DomNode node, ITimedSource source, bool indent);

	string Serialize(DomNode node, qmu options);

	void SerializeTo(DomNode node, System.IO.TextWriter writer);

	void SerializeTo(DomNode node, System.IO.TextWriter writer, ITimedSource source);

	void SerializeTo(DomNode node, System.IO.TextWriter writer, bool indent);

	void SerializeTo(DomNode node, System.IO.TextWriter writer, ITimedSource source, bool indent);

	void SerializeTo(DomNode node, System.IO.TextWriter writer, qmu options);
}
internal interface IStyleSheetIndex
{
	/// <summary>
	/// SortedDictionary keeps entries ordered by their string key, so enumeration order follows the
	/// key comparer, not insertion order.
	/// </summary>
	System.Collections.Generic.SortedDictionary<string, ety.etz> GetEntries();

	aapy GetOwner();
}
/// <summary>
/// Position and TotalSize are ints, so implementations can report at most int.MaxValue for either.
/// </summary>
internal abstract class TokenReader : sfu
{
	public abstract gky Input { get; }

	public abstract int Position { get; }

	public abstract int TotalSize { get; }
}
internal interface IGraphicsContext6
{
	void MoveTo(float x, float y);

	void ClosePath();

	/// <summary>
	/// Takes three floats rather than coordinate pairs; their meaning is fixed by implementers.
	/// </summary>
	void CurveTo(float value1, float value2, float value3);

	void Stroke();

	void Fill();

	void SetLineWidth(float width);

	/// <summary>
	/// The two DrawText overloads differ only in whether extra is a float or a string, so the
	/// argument's static type picks the overload.
	/// </summary>
	void DrawText(rjc target, string text, float size, System.Drawing.FontStyle style, SpeedMode mode,
		float extra, string tag);

	void DrawText(rjc target, string text, float size, System.Drawing.FontStyle style, SpeedMode mode,
		string extra, string tag);

	void DrawImage(float x, float y, djm image, string name);
}
internal interface INodeCollection2 : ICounterState
{
	BoundValue GetNode(int index);

	BoundValue GetNodeAt(int index);

	aamd GetOwner();

	/// <summary>
	/// Ranges can be given either by int indexes or by BoundValue endpoints.
	/// </summary>
	string GetRange(int start, int end);

	string GetRange(BoundValue start, BoundValue end);
}
internal interface ITextRange : IBuffer
{
	int GetOffset2();

	void SetOffset2(int offset);

	int GetLength();

	void SetLength2(int length);

	int IndexOf(int value);

	/// <summary>
	/// Takes a start and a length, not an end index.
	/// </summary>
	string SliceText(int start, int length);
}
internal interface IRenderable2
{
	void Render(lym renderer);
}
/// <summary>
/// Combines four base interfaces, IDisposable among them, so a viewport can be released with a
/// using statement; bounds are RectangleF and zoom a float.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface ICanvasViewport : IDashPattern, IConnectionContext, TextureHandle, System.IDisposable
{
	System.Drawing.RectangleF GetBounds();

	void SetBounds(System.Drawing.RectangleF bounds);

	float GetZoom();

	void SetZoom(float zoom);
}
/// <summary>
/// SetParent is separate from AddChild, so the contract alone does not guarantee that adding a
/// child also sets that child's parent.
/// </summary>
internal interface ITreeNode3
{
	ITreeNode3 GetParent();

	void SetParent(ITreeNode3 parent);

	ITreeNode3 GetFirstChild();

	void AddChild(ITreeNode3 child);

	void Accept(ISectionVisitor visitor);
}
internal interface IIndexMapper
{
	int MapIndex(int index, bld map);
}
/// <summary>
/// Resolve returns a NodeRef that Open accepts, so a url can be resolved once and opened later;
/// Load takes the url and owner directly.
/// </summary>
internal interface IResourceLoader6
{
	jam Load(string url, DomNode owner);

	NodeRef Resolve(string url, DomNode owner);

	IReadinessReporter Open(NodeRef reference);

	void Register(ICssStyleSheet sheet, string url);
}
/// <summary>
/// Read-only flag exposed to script as onLine.
/// </summary>
[xch]
internal interface INavigatorState
{
	[JsName("onLine")]
	bool OnLine
	{
		get;
	}
}
/// <summary>
/// The two Parse overloads take either a Stream or a string of content, each with the same url and
/// options arguments.
/// </summary>
internal interface IDocumentParser
{
	rvn Parse(System.IO.Stream stream, string url, cqs options);

	rvn Parse(string content, string url, cqs options);
}
internal interface IResizable
{
	void SetSize(float size);
}
internal interface IFontDescriptor
{
	string GetName();

	kkn GetFontFace();

	ITextFormatter2 GetFormatter();
}
internal interface IPageCanvas
{
	Asset GetContext();

	void DrawText(zoy font, double x, double y, string text, double size, double angle);

	void Append(IStreamEmitter emitter);

	void Apply(IStrokeSettings settings);

	xys GetState();
}
internal interface IKeyLookup
{
	xqc Lookup(string key);
}
/// <summary>
/// Remove returns void, so a caller cannot tell from the call whether the item was present.
/// </summary>
internal interface IItemCollection3<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
	void Add(T item);

	void Remove(T item);
}
internal interface IPlaceable
{
	void Place(IPathBuilder4 builder);

	void Place(IPathBuilder4 builder, float offset);
}
/// <summary>
/// Two maps in opposite directions between names and SpeedMode; being private static readonly they
/// can be set only by an initializer or the static constructor, and keeping them inverse of each
/// other is up to whatever fills them.
/// </summary>
internal static class StyleNameLookup
{
	private static readonly System.Collections.Generic.IDictionary<string, SpeedMode> NameToMode;

	private static readonly System.Collections.Generic.IDictionary<SpeedMode, string> ModeToName;
}
[System.Runtime.InteropServices.ComVisible(true)]
[xch]
[InterfaceVersion(VersionKind.Version3)]
[WebIdl]
internal interface IStyleSheetHost
{
	[JsName("styleSheets")]
	CloneResult StyleSheets
	{
		get;
	}
}
/// <summary>
/// Refresh is the only member here that returns void; every other member is a getter.
/// </summary>
internal interface IAttributeMap2 : IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
	INumericValue GetFirstNode();

	INumericValue GetLastNode();

	INumericValue GetNextNode();

	INumericValue GetPreviousNode();

	IBatchCollection GetRange();

	IDescriptor GetKeys3();

	hhe GetSnapshot();

	INumericValue GetParentNode();

	IBatchCollection GetSubset();

	IPathData GetPathData();

	IDictionaryItem GetAttribute();

	IPathData GetIndexedMap();

	IDictionaryItem GetAttributeNode();

	IDictionaryItem GetTextValue();

	IDictionaryItem GetOwnerNode();

	IDictionaryItem GetPrefix();

	INumericValue GetRootNode();

	INumericValue GetSiblingNodes();

	hhe GetLiveList();

	IDictionaryItem GetLocalName();

	IDictionaryItem GetNamespace();

	INumericValue GetDescendantNodes();

	INumericValue GetAncestors();

	hhe GetFilteredList();

	hhe GetCopy();

	void Refresh();
}
/// <summary>
/// Each item is a tuple of a string, a wct and a string; the second overload adds an explicit
/// Encoding.
/// </summary>
internal interface IStringSerializer
{
	string Serialize(System.Collections.Generic.List<System.Tuple<string, wct, string>> items);

	string Serialize(System.Collections.Generic.List<System.Tuple<string, wct, string>> items, System.Text.Encoding encoding);
}
/// <summary>
/// Begin and End take no arguments, so any pairing or nesting is tracked by the implementer.
/// </summary>
internal interface IBatchControl
{
	void Begin();

	void End();
}
/// <summary>
/// Values run 0 to 6 in declaration order; the first four share names and values with
/// TextJustification.
/// </summary>
internal enum TextAlignment2
{
	Left,
	Center,
	Right,
	Justified,
	JustifiedLow,
	Distributed,
	ThaiDistributed
}
/// <summary>
/// Add returns a result, while AddInto writes into the result argument the caller passes.
/// </summary>
internal interface IVectorMath
{
	jvr Add(jvr left, jvr right);

	void AddInto(jvr left, jvr right, jvr result);
}
/// <summary>
/// Both observer and handler can be replaced through setters, so readers may see a different
/// instance after a Set call.
/// </summary>
internal interface IObservableSet<T> : IRecordCounter<T> where T : class
{
	cbc<T> GetObserver();

	void SetObserver(cbc<T> observer);

	aen<T> GetHandler();

	void SetHandler(aen<T> handler);
}
/// <summary>
/// Script sees this as EventListener, with one method named handleEvent.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
[JsName("EventListener")]
[WebIdl]
internal interface IEventListener
{
	[JsName("handleEvent")]
	void HandleEvent(sfu evt);
}
/// <summary>
/// Sixty-six public static readonly arrays of several element types and ranks; readonly fixes only
/// each reference, so any code in the assembly can still change the elements.
/// </summary>
internal static class CompressionTables
{
	public static readonly byte[] Table01;

	public static readonly byte[] Table02;

	public static readonly byte[] Table03;

	public static readonly short[] Table04;

	public static readonly short[] Table05;

	public static readonly byte[][][][] Table06;

	public static readonly sbyte[][] Table07;

	public static readonly byte[][] Table08;

	public static readonly byte[][][][] Table09;

	public static readonly byte[] Table10;

	public static readonly byte[] Table11;

	public static readonly byte[] Table12;

	public static readonly byte[] Table13;

	public static readonly byte[] Table14;

	public static readonly byte[] Table15;

	public static readonly byte[][] Table16;

	public static readonly sbyte[][] Table17;

	public static readonly sbyte[][] Table18;

	public static readonly byte[][][] Table19;

	public static readonly sbyte[][] Table20;

	public static readonly byte[] Table21;

	public static readonly sbyte[][] Table22;

	public static readonly sbyte[][] Table23;

	public static readonly int[][] Table24;

	public static readonly byte[][] Table25;

	public static readonly byte[] Table26;

	public static readonly byte[] Table27;

	public static readonly byte[][] Table28;

	public static readonly byte[][] Table29;

	public static readonly byte[] Table30;

	public static readonly int[] Table31;

	public static readonly byte[] Table32;

	public static readonly byte[] Table33;

	public static readonly byte[] Table34;

	public static readonly byte[] Table35;

	public static readonly byte[] Table36;

	public static readonly byte[] Table37;

	public static readonly byte[][] Table38;

	public static readonly byte[][] Table39;

	public static readonly byte[][] Table40;

	public static readonly int[] Table41;

	public static readonly int[] Table42;

	public static readonly int[] Table43;

	public static readonly byte[] Table44;

	public static readonly byte[] Table45;

	public static readonly short[] Table46;

	public static readonly byte[][] Table47;

	public static readonly byte[] Table48;

	public static readonly byte[] Table49;

	public static readonly short[] Table50;

	public static readonly short[] Table51;

	public static readonly short[] Table52;

	public static readonly short[][][] Table53;

	public static readonly short[] Table54;

	public static readonly byte[] Table55;

	public static readonly byte[] Table56;

	public static readonly byte[] Table57;

	public static readonly byte[] Table58;

	public static readonly byte[] Table59;

	public static readonly byte[] Table60;

	public static readonly short[][] Table61;

	public static readonly byte[][] Table62;

	public static readonly byte[] Table63;

	public static readonly byte[][][] Table64;

	public static readonly int[] Table65;

	public static readonly int[] Table66;
}
internal interface ITimer
{
	bool IsStarted();

	bool IsActive();

	uku GetState();

	bool IsPaused();

	/// <summary>
	/// Duration is a TimeSpan, so its unit is built in rather than a bare number.
	/// </summary>
	System.TimeSpan GetDuration();
}
internal interface IMetrics
{
	oxx GetOrigin();

	double GetAngle();

	void SetAngle(double angle);

	double GetScale();

	xuz GetSize();

	IRectangle GetRectangle();

	double GetRotation();

	void SetRotation(double rotation);

	/// <summary>
	/// Redeclares ToString, which every object already has, so object's version or an override
	/// satisfies it without extra code.
	/// </summary>
	string ToString();
}
internal interface IRenderCommands
{
	void Execute(ctm command);

	/// <summary>
	/// Returns a concrete List, so callers get an indexable, growable collection.
	/// </summary>
	System.Collections.Generic.List<ISizedRect> GetRects();
}
internal interface IElementContext
{
	hid GetOwner();

	scc GetDocument();

	bxo<any> GetChildren();

	drr GetStyle();

	bool IsReady();

	bool IsEmpty();

	bool IsLocked();

	bool IsDetached();

	piv GetPosition();
}
/// <summary>
/// Left, Center, Right and Justified are 0 to 3, matching the same names in TextAlignment2, so
/// casting between the two enums keeps those four.
/// </summary>
internal enum TextJustification
{
	Left,
	Center,
	Right,
	Justified
}
internal interface IPrintable
{
	void Start();

	void Print(IMeasurementSource source);

	void Finish();
}
/// <summary>
/// The CancellationToken lets a caller request cancellation; whether and when a run stops is up to
/// the implementer.
/// </summary>
internal interface IJobRunner
{
	void RunJob(ObservableSource source, hli[] items, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken);
}
internal interface IAttributeSource : IRoot, IPropertyAccessor
{
	/// <summary>
	/// Generic in T but returns object, so callers still cast the result.
	/// </summary>
	object GetValue<T>();

	bool IsSupported();

	string GetLabel();
}
internal interface IScaler2
{
	double Scale(double value);
}
internal interface IChildProvider
{
	System.Collections.Generic.IList<IDictionaryItem> GetChildren();

	aarh GetOwner();
}
internal interface INamed
{
	string GetName();
}
/// <summary>
/// Nine Visit overloads chosen by overload resolution on the argument's static type at compile
/// time, not its runtime type.
/// </summary>
internal interface IElementVisitor3
{
	void Visit(cit element);

	void Visit(jnb element);

	void Visit(rly element);

	void Visit(fgm element);

	void Visit(uxh element);

	void Visit(qke element);

	void Visit(abb element);

	void Visit(obm element);

	void Visit(pkd element);
}
internal interface IFunctionHolder
{
	object Function { get; }
}
internal interface IListNode
{
	int GetIndex();

	IListNode GetNext();

	void SetNext(IListNode next);

	int GetLevel();

	void SetLevel(int level);

	void Reset();

	bool IsRoot();

	int GetKey();

	string GetLabel();

	int GetWeight();

	int GetSize();

	IListNode GetChild(int index);

	void SetChild(IListNode child);

	void InsertChild(int index, IListNode child);

	IListNode RemoveChild(int index);

	void SetValue(int row, int column, object value);

	int GetCount();

	void Resize(int size);

	int GetCapacity();

	void SetCapacity(int capacity);

	IListNode GetParent();

	string GetDescription();

	/// <summary>
	/// Redeclared like IMetrics.ToString; object's implementation satisfies it.
	/// </summary>
	string ToString();
}
internal interface IAttributeCollection : IBatchCollection, IDictionaryItem, System.Collections.Generic.IEnumerable<IDictionaryItem>, System.Collections.IEnumerable, ISceneNode
{
	IElementNode GetItems();

	ekw GetOwnerElement();
}
/// <summary>
/// Extending ICloneable means implementers also provide Clone returning object, while Copy returns
/// the typed T.
/// </summary>
internal interface ICopyable<T> : System.ICloneable
{
	T Copy();
}
internal interface IAttributeDictionary : IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
	IDescriptor GetKeys4();

	IAttributeMap GetValues4();

	IDateTimeMetadata GetEntries();
}
[System.Runtime.InteropServices.ComVisible(true)]
[xch]
[InterfaceVersion(VersionKind.Version3)]
[WebIdl]
internal interface IDocumentView : IDocumentHost
{
	/// <summary>
	/// Exposed to script as defaultView and returns IDocumentHost, the same type this interface
	/// extends.
	/// </summary>
	[JsName("defaultView")]
	IDocumentHost DefaultView
	{
		get;
	}
}
internal interface IResolver5 : IFontMapper
{
	vqb Resolve(object key);
}
/// <summary>
/// Values run 0 to 7, so NoJump is the default value.
/// </summary>
internal enum SlideAction
{
	NoJump,
	NextPage,
	PreviousPage,
	FirstPage,
	LastPage,
	LastSlideViewed,
	EndShow,
	PageNum
}
internal interface IStyleNode : IContentNode2
{
	qnb GetStyles();
}
internal interface ICharReader
{
	int GetPosition();

	char PeekChar();

	char ReadChar();

	char NextChar();

	int Scan(RectSource source);

	/// <summary>
	/// Scan and CountMatches take a Dictionary keyed by RectSource, while their single-argument
	/// forms take one RectSource.
	/// </summary>
	int Scan(System.Collections.Generic.Dictionary<RectSource, object> sources);

	int GetLength();

	int Count(RectSource source);

	int CountMatches(System.Collections.Generic.Dictionary<RectSource, object> sources);

	char PeekNext();

	char ReadNext();

	int GetLineNumber();

	int GetColumn();

	void Expect(string text);

	System.Collections.Generic.Dictionary<string, object> GetAttributes();

	System.Collections.Generic.IDictionary<RectSource, object> GetProperties();

	char PeekAt(int offset);

	int GetBufferLength();
}
internal interface IValueMap
{
	object GetValue(object key);

	void SetValue(object key, object value);

	IStructureSource GetStore();

	void SetStore(IStructureSource store);
}
/// <summary>
/// Default is 0 and so is what an uninitialized PrintScale holds.
/// </summary>
internal enum PrintScale
{
	Default,
	FitHeight,
	FitWidth,
	FitRect
}
[InterfaceVersion(VersionKind.Version2)]
internal interface IGradientFactory
{
	/// <summary>
	/// The colorResolver turns a string into a Color, so the factory needs no color table of its
	/// own.
	/// </summary>
	aaqp CreateGradient(double x1, double y1, double x2, double y2, System.Func<string, System.Drawing.Color> colorResolver);
}
internal interface IPageState3 : ISceneNode
{
	IEditorModel GetEditor();

	IDictionaryNode GetCurrent();

	void SetCurrent(IDictionaryNode node);

	IBatchCollection GetItems();

	IAttributeTable GetDictionary();

	double GetScale();

	IRowSet GetUnit();

	IAnnotationProvider GetSource();

	INumericProperty GetContext();

	IDictionaryNode GetPrevious();

	bool IsDirty();

	void SetDirty(bool dirty);

	bool IsLocked();

	bool IsHidden();

	bool IsOpen();

	void SetOpen(bool open);
}
/// <summary>
/// Codes come back as uint values and names as a map from int to string.
/// </summary>
internal interface IIndexTable
{
	uint[] GetCodes();

	System.Collections.Generic.IDictionary<int, string> GetNames();
}
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
[JsName("CSSStyleSheet")]
[WebIdl]
internal interface ICssStyleSheet : IStyleSheetNode
{
	[JsName("ownerRule")]
	[NamespaceUri]
	ICssRule OwnerRule
	{
		get;
	}

	[JsName("cssRules")]
	CSSRuleList CssRules
	{
		get;
	}

	/// <summary>
	/// Exposed as insertRule; it takes the rule text and an insertion index and returns a long.
	/// </summary>
	[JsName("insertRule")]
	long InsertRule(string rule, int index);

	[JsName("deleteRule")]
	void DeleteRule(int index);
}
internal interface IIndexedCollection
{
	void SetLive(bool live);

	int GetCount();

	/// <summary>
	/// IndexerName fixes the name reflection and other languages see for the indexer as Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	INodeTable this[int index] { get; }

	INodeTable GetNamedItem(string name);
}
internal abstract class ElementBase2 : kum
{
	internal abstract string GetTag();
}
/// <summary>
/// Twelve public fields mixing int and long; as a class it is shared by reference, and every field
/// starts at 0.
/// </summary>
internal sealed class BinaryRecord
{
	public int Value01;

	public long Value02;

	public int Value03;

	public int Value04;

	public long Value05;

	public long Value06;

	public int Value07;

	public int Value08;

	public int Value09;

	public long Value10;

	public int Value11;

	public long Value12;
}
/// <summary>
/// Both fields start as null until assigned.
/// </summary>
internal sealed class NameValuePair2
{
	public string Key;

	public string Value;
}
internal abstract class HasValueBase : wfc
{
	public abstract bool HasValue();

	public abstract hwj GetOwner();
}
internal interface IGenericFactory
{
	IValueReader<T> CreateFactory<T>();

	string Format<T>(T value);

	string Format<T>(T value, ixi options);
}
/// <summary>
/// Each script name is shared by three overloads, taking a root, then whatToShow, then a
/// NodeFilter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
[xch]
internal interface IDocumentTraversal
{
	[JsName("createNodeIterator")]
	NodeIterator CreateNodeIterator(DomNode root);

	[JsName("createNodeIterator")]
	NodeIterator CreateNodeIterator(DomNode root, long whatToShow);

	[JsName("createNodeIterator")]
	NodeIterator CreateNodeIterator(DomNode root, long whatToShow, NodeFilter filter);

	[JsName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root);

	[JsName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow);

	[JsName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow, NodeFilter filter);
}
/// <summary>
/// Most lookups, sets, adds, removes and contains checks come in a string-name form and an
/// IDescriptor form.
/// </summary>
internal interface IAttributeTable : IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
	System.Collections.Generic.ICollection<IDictionaryItem> GetValues();

	/// <summary>
	/// Returns Dictionary.KeyCollection, which exists only for a Dictionary instance, so
	/// implementers need a Dictionary&lt;string, IDictionaryItem&gt; to hand one back.
	/// </summary>
	System.Collections.Generic.Dictionary<string, IDictionaryItem>.KeyCollection GetKeys();

	bool IsEmpty();

	IKeyedSequence GetOwnerElement();

	IDictionaryItem GetItem(string name);

	IDictionaryItem GetItem(IDescriptor descriptor);

	/// <summary>
	/// The create flag and defaultValue appear together; how they interact when the item is missing
	/// is decided by the implementer.
	/// </summary>
	IDictionaryItem GetItem(IDescriptor descriptor, IDictionaryItem defaultValue, bool create);

	IDictionaryItem GetItem(string name, IDictionaryItem defaultValue, bool create);

	void SetItem(string name, IDictionaryItem value);

	void SetItem(IDescriptor descriptor, IDictionaryItem value);

	bool ContainsItem(string name);

	bool ContainsItem(IDescriptor descriptor);

	void AddItem(IDescriptor descriptor, IDictionaryItem value);

	void AddItem(string name, IDictionaryItem value);

	void RemoveItem(string name);

	void RemoveItem(IDescriptor descriptor);

	IDictionaryItem SelectItems(string[] names);

	IDictionaryItem SelectItems(System.Collections.Generic.IEnumerable<string> names);

	System.Collections.Generic.List<System.Collections.Generic.List<string>> ParseTokens(string text);
}
internal interface IInfoHolder
{
	nag GetInfo();
}
/// <summary>
/// Marked Version2 and disposable; HasMore reports whether the cursor has more to read, and
/// SetCursor can replace the position.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IDataCursor : System.IDisposable
{
	IGraphicsContext2 GetSource();

	woj GetCursor();

	void SetCursor(woj cursor);

	bool HasMore();
}
