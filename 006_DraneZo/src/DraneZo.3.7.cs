/// <summary>
/// Declares the contracts, enums, delegates and small field-only classes through which a document
/// engine's parts talk to each other. These include PDF-style dictionary and node trees, graphics
/// state and rendering, fonts, streams, signatures, and script-facing web objects such as windows,
/// timers, CSS page rules and option collections. No member here has a body: interfaces and
/// abstract classes give only signatures, and the sealed classes and struct hold only public
/// fields. Attributes such as JsName pair a member with the name a script sees, for example
/// SetTimeout with setTimeout.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
internal interface IRenderSurface2 : IConnectionContext, TextureHandle, System.IDisposable
{
    byte[] GetData();
    float GetScale();
    void SetScale(float p0);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.Color[] GetPalette();
}

internal interface IOperatorSource
{
    dnl GetValue();
    string GetKey();
    bool IsEmpty();
    bool IsModified();
    void AddHandler(ObjectEventHandler p0);
    void RemoveHandler(ObjectEventHandler p0);
    System.IAsyncResult BeginLoad(wzj p0);
    void Load(wzj p0);
    void Reset();
    void SetElements(System.Collections.Generic.List<IDictionaryItem> p0);
    void Save(IStreamWriter p0);
    bool IsValid();
    bool HasOperators();
    DraneZo.Operator GetOperator(int p0);
    IOperatorSource Clone();
}

/// <summary>
/// Backed by a byte, so each kind fits in one byte. The nine names run 0 through 8 in alphabetical
/// order with no gaps, so a value above 8 matches no named member.
/// </summary>
internal enum JsTypeKind : byte
{
    Arguments = 0, // 0x00
    Boolean = 1, // 0x01
    Date = 2, // 0x02
    Error = 3, // 0x03
    Function = 4, // 0x04
    Number = 5, // 0x05
    Object = 6, // 0x06
    RegExp = 7, // 0x07
    String = 8, // 0x08
}

/// <summary>
/// Returns a fresh or shared List of IMetrics for the given key; the signature alone does not say
/// which, so callers that change the list should not assume it is private.
/// </summary>
internal interface IUnitCollectionProvider
{
    System.Collections.Generic.List<IMetrics> GetMetrics(rka p0);
}

internal interface IValueHolder6
{
    bool HasValue();
    object Value();
    void Clear();
}

internal interface IPdfNodeList : IDictionaryItem
{
    IDescriptor GetPrimaryRef();
    IDescriptor GetSecondaryRef();
}

internal interface IFlagTester
{
    bool Test(int p0);
}

internal interface IByteProvider
{
    byte[] GetBytes();
}

internal interface IStreamFactory2
{
    iqj Create(ListItem p0);
}

internal interface IDocumentServices
{
    bool IsSupported(epj p0);
    niy GetFontManager();
    hcv GetColorManager();
    vib GetImageCache();
    nvd GetPrimaryStore();
    nvd GetSecondaryStore();
    dok GetTextEngine();
    lxf GetLayoutEngine();
    mba GetRenderer();
    zjp GetMeasurer();
    nvd GetHeaderStore();
    nvd GetFooterStore();
    ako GetCompressor();
    rwa GetEncryptor();
    nvd GetAnnotationStore();
    nvd GetBookmarkStore();
    nvd GetOutlineStore();
    jvr GetFormEngine();
    IShadingSource GetShadingSource();
    void Register(ulx p0);
    tok GetService(System.Type p0);
}

/// <summary>
/// Takes two long values and a string and answers a yes/no decision; any method with exactly this
/// shape can be passed where a ValueComparer is expected.
/// </summary>
internal delegate bool ValueComparer(long p0, long p1, string p2);

internal interface IHandleSink
{
    void Attach(hkw p0);
    void Detach(hkw p0);
}

/// <summary>
/// Enumerates as key/value pairs of string to IDictionaryItem, and also as the non-generic
/// IEnumerable, so it works in both typed and untyped foreach loops.
/// </summary>
internal interface IPdfContainer : IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
    IDescriptor GetName();
    IDictionaryItem GetOwnerItem();
    hhe GetFirst();
    hhe GetLast();
    bool IsClosed();
    bool IsReady();
    IPixelConverter GetConverter();
}

/// <summary>
/// Maps a Type to an object instance; the result is typed object, so callers must cast it to the
/// requested type themselves.
/// </summary>
internal delegate object ValueFactory2(System.Type p0);

/// <summary>
/// A mutable bag of eight int fields with no checks. A new instance starts with every field at
/// zero, and because it is a class, every holder of a reference sees the same changes.
/// </summary>
internal sealed class RowBounds
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int MinRow;
    public int MaxRow;
    public int MinColumn;
    public int MaxColumn;
}

/// <summary>
/// Because IWindow inherits ITimerHost, every window also exposes setTimeout, clearTimeout,
/// setInterval and clearInterval besides the members declared here.
/// </summary>
internal interface IWindow : IBrowserWindow, IEventDispatcher, rkq, uvy, ITimerHost, IDocumentView, IDocumentHost, System.IDisposable
{
    IPropertyBag2 History { get; }
    [JsName("navigator")]
    tub Navigator { get; }
    [JsName("console")]
    IConsole Console { get; }
    [JsName("postMessage")]
    void PostMessage(System.Object p0);
}

internal interface INumericValues
{
    int AsInt32();
    double AsDouble();
    float AsSingle();
    string AsString();
}

[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion((VersionKind)3)]
internal interface IOwnerNode
{
    [JsName("ownerElement")]
    NodeRef OwnerElement { get; }
}

internal interface IIdList
{
    System.Collections.Generic.List<long> GetIds();
}

internal interface IIndexedText
{
    int GetIndex();
    string GetText();
}

/// <summary>
/// Both Create overloads return IPathBuilder5; the second takes an existing IPathBuilder5 as input,
/// while the first takes none.
/// </summary>
[InterfaceVersion((VersionKind)2)]
internal interface IRecordAccessor
{
    IPathBuilder5 Create();
    IPathBuilder5 Create(IPathBuilder5 p0);
}

/// <summary>
/// Abstract base whose Visit and Clone must both be overridden. Clone returns the NodeVisitor base
/// type, so callers get a visitor they can use without knowing the concrete subclass.
/// </summary>
internal abstract class NodeVisitor
{
    public abstract void Visit(hui p0);
    public abstract NodeVisitor Clone();
}

internal interface INamedItem2
{
    string GetName();
}

internal interface IDrawCommandSink
{
    /// <summary>
    /// The six overloads all start with an IFormContext and differ by whether the shape is given as
    /// a uint or an mei, and by whether a ShapeSegment and an slo are also passed.
    /// </summary>
    void Draw(IFormContext p0, uint p1);
    void Draw(IFormContext p0, uint p1, ShapeSegment p2);
    void Draw(IFormContext p0, mei p1);
    void Draw(IFormContext p0, mei p1, ShapeSegment p2);
    void Draw(IFormContext p0, mei p1, slo p2, ShapeSegment p3);
    void DrawOutline(IFormContext p0, mei p1, slo p2, ShapeSegment p3);
}

internal interface ISignatureSettings
{
    DraneZo.DigestHashAlgorithm GetDigestHashAlgorithm();
    void SetDigestHashAlgorithm(DraneZo.DigestHashAlgorithm p0);
    string GetSubFilter();
    string GetName();
    bool IsLtvEnabled();
    DraneZo.Forms.SignHash GetCustomSignHash();
    void SetCustomSignHash(DraneZo.Forms.SignHash p0);
    /// <summary>
    /// Each element of the returned IList is one List of byte arrays, so the result can hold
    /// several separate chains read from the given stream.
    /// </summary>
    System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> GetCertificateChains(System.IO.Stream p0, string p1, DraneZo.OcspSettings p2);
    /// <summary>
    /// Follows the Try pattern: the bool return reports the outcome, and the ValidationResult comes
    /// back through the out parameter.
    /// </summary>
    bool TryValidate(byte[] p0, DraneZo.Security.ValidationOptions p1, out DraneZo.Security.ValidationResult p2);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}

internal interface IToggle2
{
    bool IsOn();
    void SetOn(bool p0);
}

/// <summary>
/// Install is public, while the AddFunction overloads are protected, so only subclasses can call
/// them. The generic overloads cover script functions taking zero to three typed arguments, each
/// bound to a name string on the given ScriptHostBase.
/// </summary>
internal abstract class IActionScheduler
{
    public abstract void Install(ScriptHostBase p0);
    protected abstract void AddFunction(ScriptHostBase p0, string p1, System.Action p2);
    protected abstract void AddFunction<T1>(ScriptHostBase p0, string p1, System.Action<T1> p2);
    protected abstract void AddFunction<T1, T2>(ScriptHostBase p0, string p1, System.Action<T1, T2> p2);
    protected abstract void AddFunction<T1, T2, T3>(ScriptHostBase p0, string p1, System.Action<T1, T2, T3> p2);
}

internal interface IResourceProvider3
{
    azq GetResource();
}

internal interface IStreamReaderSource : System.IDisposable
{
    uyj Open(System.String p0, System.Boolean p1);
}

internal interface IStreamWriter2
{
    void Write(System.IO.Stream p0);
    void AddEntry(System.String p0, System.String p1, System.IO.Stream p2);
}

/// <summary>
/// Derived classes must override both CanExecute and Execute. IFactoryChain.WithAction accepts any
/// subclass that also has a public parameterless constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)1)]
internal abstract class ActionBase
{
    public abstract bool CanExecute(IDocumentInfo2 p0);
    public abstract aajq Execute(IDocumentInfo2 p0);
}

internal interface IPdfPageContainer : IOperatorItem, IPageContext2, IPageResources, IContainerNode2
{
    IAttributeTable GetAttributes();
    IDictionaryNode GetDictionary();
}

[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
internal interface IPageBoxes
{
    BodyInfo GetPrimaryBody();
    void SetPrimaryBody(BodyInfo p0);
    BodyInfo GetSecondaryBody();
    void SetSecondaryBody(BodyInfo p0);
    CanvasState GetPrimaryCanvas();
    void SetPrimaryCanvas(CanvasState p0);
    CanvasState GetSecondaryCanvas();
    void SetSecondaryCanvas(CanvasState p0);
}

internal interface IObjectFactory2
{
    object Create(System.Type p0);
}

internal interface IUriResolverHost
{
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();
    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver p0);
    System.IO.Stream OpenStream(string p0, System.Uri p1);
}

[System.Flags]
internal enum JsValueKind2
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

/// <summary>
/// Each method returns IFactoryChain, so registrations can be chained in one expression. The new()
/// constraints mean only types with a public parameterless constructor can be named.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)1)]
internal interface IFactoryChain
{
    /// <summary>
    /// T must derive from atd and have a public parameterless constructor, or the call will not
    /// compile.
    /// </summary>
    IFactoryChain WithHandler<T>() where T : atd, new();
    IFactoryChain WithAction<T>() where T : ActionBase, new();
    IFactoryChain WithProvider<T>() where T : bia, new();
}

internal interface IOwnerText
{
    string Format(System.Object p0);
    pdr GetSource();
}

/// <summary>
/// Exposes the same options three ways: by string key, by int position through item, and through
/// enumeration as NodeRef values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("HTMLOptionsCollection")]
[InterfaceVersion((VersionKind)1)]
internal interface HtmlOptionsCollection : System.Collections.Generic.IEnumerable<NodeRef>, System.Collections.IEnumerable
{
    /// <summary>
    /// Both indexers carry IndexerName("Item"), because C# requires every indexer of one type to
    /// share the same emitted name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    NodeRef this[string p0] { get; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [JsName("item")]
    NodeRef this[int p0] { get; }
    [JsName("length")]
    int Length { get; }
    [JsName("namedItem")]
    NodeRef NamedItem(string p0);
}

internal interface IItemArrayProvider
{
    xtx[] GetItems();
}

internal interface IPdfDocumentNode : IElementNode, IDictionaryNode, IDictionaryItem, ISceneNode, IRowSet
{
    bool IsRoot();
    IPdfDocumentNode GetParentNode();
    IPdfDocumentNode GetCatalog();
    IPdfDocumentNode[] GetChildren();
    System.Collections.Generic.IList<IPdfDocumentNode> GetKids();
}

/// <summary>
/// Entries are keyed by uint. IndexOf returns one key for an stn value, and FindAll returns every
/// key holding it.
/// </summary>
internal interface IIndexSet
{
    stn GetEntry(uint p0);
    uint IndexOf(stn p0);
    System.Collections.Generic.List<uint> FindAll(stn p0);
    System.Collections.Generic.List<uint> GetKeys();
    void SetEntry(uint p0, stn p1);
    /// <summary>
    /// Begin, Commit and Rollback are declared as separate calls, so grouping changes is left to
    /// callers and implementers; the interface itself holds no state.
    /// </summary>
    void Begin();
    void Commit();
    void Rollback();
    bool Contains(uint p0);
    int GetOffset(uint p0);
    bool IsFree(uint p0);
    int GetCount();
    void Clear();
}

internal interface ITextWriter2
{
    int GetLine();
    int GetColumn();
    void Indent();
    void Unindent();
    void WriteRaw(string p0);
    void Write(string p0);
    void Write(char p0);
    void Flush();
}

internal interface IStreamSink
{
    System.IO.Stream GetStream();
    void Write(int p0, bool p1);
}

internal interface IObjectStore
{
    /// <summary>
    /// The two Load overloads differ only in the dictionary's value type, so the compiler picks one
    /// from the static type of the argument.
    /// </summary>
    void Load(System.Collections.Generic.Dictionary<int, IEngineProvider> p0);
    void Load(System.Collections.Generic.Dictionary<int, IIndexed> p0);
}

internal interface IPdfFormContainer : IScopedNode, IFormulaEngine, IDictionaryNode, IDictionaryItem, ISceneNode
{
    IBatchCollection GetFields();
    IAttributeTable GetAttributes();
    IVariantCollection GetResources();
}

/// <summary>
/// Scale is a single float applied on top of an origin given as a Tuple of two floats. A Tuple is
/// immutable, so SetOrigin must be called with a new tuple to move the origin.
/// </summary>
internal interface IScaleTransform : IContentSource, IPdfElement, System.IDisposable
{
    float GetScale();
    void SetScale(float p0);
    System.Tuple<float, float> GetOrigin();
    void SetOrigin(System.Tuple<float, float> p0);
}

internal interface IXmlNames
{
    string GetNamespaceUri();
    string GetPrefix();
    IXmlTransformer GetTransformer();
    string GetRootName();
    string GetSchemaLocation();
    string GetVersion();
    string GetEncoding();
    string GetDocumentType();
    string GetPublicId();
    string GetSystemId();
    string GetDefaultPrefix();
    void AddNamespace(string p0, string p1);
    void AddNamespace(string p0, string p1, string p2);
    string LookupNamespace(string p0);
    string LookupPrefix(string p0);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}

internal interface IAnnotationCollection
{
    /// <summary>
    /// Initialize takes a kak, and operator sources are then added or removed in batches as Lists
    /// rather than one at a time.
    /// </summary>
    void Initialize(kak p0);
    void AddOperators(System.Collections.Generic.List<IOperatorSource> p0);
    void RemoveOperators(System.Collections.Generic.List<IOperatorSource> p0);
    int GetCurrentIndex();
    void SetCurrentIndex(int p0);
}

internal interface IPageStamper
{
    void Apply(DraneZo.Page p0, aamz p1);
    void Prepare(DraneZo.Page p0);
    void Finish();
}

internal interface IListSource : IContentSource, IPdfElement, System.IDisposable, IItemProvider
{
    int GetZoom();
    void SetZoom(int p0);
    int GetSelectedIndex();
    void SetSelectedIndex(int p0);
    void SetPages(System.Collections.Generic.IEnumerable<IPageState2> p0);
}

internal interface ICheckableItem : krg, IContentSource, IPdfElement, System.IDisposable
{
    bool IsChecked();
    void SetChecked(bool p0);
}

internal interface ITextBuffer4
{
    void SetEnabled(bool p0);
    void SetAttribute(string p0, string p1);
    void SetIndent(int p0);
    void Append(string p0);
    void NewLine();
    void SetPreserveSpace(bool p0);
    void Close();
}

internal interface INamedValue2
{
    string GetValue();
}

/// <summary>
/// Length is a long, while the indexer takes an int, so not every length the property can report is
/// reachable by index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
internal interface IStringList2 : System.Collections.Generic.IEnumerable<System.String>, System.Collections.IEnumerable
{
    string GetText();
    long GetLength();
    /// <summary>
    /// Marked Item so COM and other languages see the indexer under that name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int p0] { get; }
    void Add(string p0);
    void Remove(string p0);
}

internal interface ITextFormatter2
{
    string Format(int p0);
    string Format(int p0, bool p1);
}

/// <summary>
/// SelectorText can be read and written, but Style has only a getter: the declaration object is
/// fixed, and callers change its contents instead of replacing it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("CSSPageRule")]
[InterfaceVersion((VersionKind)3)]
internal interface CssPageRule : ICssRule
{
    [JsName("selectorText")]
    System.String SelectorText { get; set; }
    [JsName("style")]
    ICSSStyleDeclaration Style { get; }
}

internal abstract class ISourceProvider2
{
    internal abstract tkk<QueryFilter> GetFilters();
}

internal interface IVisitorTarget2
{
    void Accept(uaw p0);
}

internal interface IResultProvider
{
    hrs GetResult();
    bool IsAvailable();
}

internal interface IColorSource3
{
    float GetWidth();
    char GetCharacter();
    float GetHeight();
}

/// <summary>
/// Holds two untyped object slots and an int index in public fields; the objects start as null and
/// Index at zero.
/// </summary>
internal sealed class ObjectPair
{
    public object First;
    public object Second;
    public int Index;
}

internal interface IPdfField : IChildNodeProvider, IContentNode2
{
    gsi GetFieldType();
    string GetName();
    string GetFullName();
    lqq<string, lqq<string, IDictionaryItem>> GetOptionGroups();
    string GetAlternateName();
    string GetMappingName();
    string GetDefaultValue();
    string GetFormat();
    string GetTooltip();
    string GetDescription();
    string GetCaption();
    string GetStyle();
    lqq<string, IDictionaryItem> GetOptionGroup(string p0);
}

/// <summary>
/// A struct, so assigning it copies Value, but the Indices array is a reference, and all copies
/// share and change the same array. A default instance has null Indices and a Value of zero.
/// </summary>
internal struct IndexedLong
{
    public int[] Indices;
    public long Value;
}

internal interface IResourceStore2 : IDocumentWriter, IBytesProvider
{
    bool Exists(string p0);
    jjj Open(string p0, jjj.jjn p1);
    System.IO.Stream Open(string p0);
    void Copy(jjj p0, jjj p1);
    void Write(jjj p0, System.IO.Stream p1);
}

/// <summary>
/// Holds ICssStyleSheet items; IsReadOnly is a method rather than a property, so callers must check
/// it before calling Add or Remove.
/// </summary>
internal interface IIntegerList : CloneResult, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool IsReadOnly();
    void Add(ICssStyleSheet p0);
    void Remove(ICssStyleSheet p0);
}

/// <summary>
/// ByteCount is a long, so a size past int.MaxValue can be stored even though Width, Height and
/// Stride are int. Offsets is null until assigned.
/// </summary>
internal sealed class SizeInfo
{
    public int Width;
    public int Height;
    public long ByteCount;
    public int Stride;
    public int[] Offsets;
}

/// <summary>
/// Wraps one byte array in a class, so several holders can share a reference and see Data replaced
/// in one place. Data is null until assigned.
/// </summary>
internal sealed class ByteHolder
{
    public byte[] Data;
}

internal interface IAnnotationProvider : IDictionaryNode, IDictionaryItem, ISceneNode
{
    INumericValue GetRotation();
    INumericValue GetWidth();
    void SetWidth(INumericValue p0);
    IBatchCollection GetItems();
    void SetItems(IBatchCollection p0);
    INumericValue GetHeight();
    void SetHeight(INumericValue p0);
    INumericValue GetLeft();
    void SetLeft(INumericValue p0);
    INumericValue GetTop();
    void SetTop(INumericValue p0);
    INumericValue GetRight();
    void SetRight(INumericValue p0);
    INumericValue GetBottom();
    void SetBottom(INumericValue p0);
}

/// <summary>
/// BeginRender returns an IDisposable of the same type that both Render overloads take first. The
/// CancellationToken lets a caller stop a render, and the second overload also passes NodeRef
/// values alongside the documents.
/// </summary>
internal interface IRenderer
{
    System.IDisposable BeginRender();
    void Render(System.IDisposable p0, IGraphicsContext2 p1, System.Threading.CancellationToken p2, DomDocument[] p3);
    void Render(System.IDisposable p0, IGraphicsContext2 p1, System.Threading.CancellationToken p2, NodeRef[] p3, DomDocument[] p4);
}

internal interface IStructureSource
{
    IValueMap GetValueMap();
}

/// <summary>
/// Inherits ICloneable and IDisposable, so a state can be copied with Clone and released with
/// Dispose. Reset is declared alongside the getters and setters.
/// </summary>
internal interface IGraphicsState : hct, IHandlerRegistry, System.ICloneable, System.IDisposable
{
    IMatrix GetMatrix();
    gzz GetClip();
    void SetClip(gzz p0);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode p0);
    double GetFlatness();
    void SetFlatness(double p0);
    LineCapStyle GetLineCap();
    void SetLineCap(LineCapStyle p0);
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle p0);
    float[] GetDashPattern();
    void SetDashPattern(float[] p0);
    float GetLineWidth();
    void SetLineWidth(float p0);
    float GetMiterLimit();
    void SetMiterLimit(float p0);
    float GetStrokeAlpha();
    void SetStrokeAlpha(float p0);
    float GetFillAlpha();
    void SetFillAlpha(float p0);
    INodeChain GetClipPath();
    void SetClipPath(INodeChain p0);
    gis GetFont();
    void SetFont(gis p0);
    IByteHolder GetStrokeColor();
    void SetStrokeColor(IByteHolder p0);
    IByteHolder GetFillColor();
    void SetFillColor(IByteHolder p0);
    IPixelConverter GetStrokeConverter();
    void SetStrokeConverter(IPixelConverter p0);
    IPixelConverter GetFillConverter();
    void SetFillConverter(IPixelConverter p0);
    IStateFlags2 GetOwner();
    void SetOwner(IStateFlags2 p0);
    bool GetOverprint();
    void SetOverprint(bool p0);
    void Reset();
}

/// <summary>
/// Each set call returns an Int32 handle of the type the matching clear call takes. The object
/// argument is the callback, the Int32 is the delay, and the object array carries extra arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion((VersionKind)3)]
internal interface ITimerHost
{
    [JsName("setTimeout")]
    System.Int32 SetTimeout(object p0, System.Int32 p1, object[] p2);
    [JsName("clearTimeout")]
    void ClearTimeout(System.Int32 p0);
    [JsName("setInterval")]
    System.Int32 SetInterval(object p0, System.Int32 p1, object[] p2);
    [JsName("clearInterval")]
    void ClearInterval(System.Int32 p0);
}

/// <summary>
/// Mixes char and byte access over one source. GetPosition and SetPosition use long, so positions
/// past int range can be expressed, and the Peek overloads return data without a matching Read.
/// </summary>
internal interface ITextReader : System.IDisposable, IFileStream
{
    char ReadChar();
    int Read(char[] p0, int p1, int p2);
    int ReadBytes(byte[] p0, int p1, int p2);
    byte ReadByte();
    /// <summary>
    /// The three ReadToken overloads take their two delimiter inputs as strings, string arrays or
    /// chars, each with a bool flag; the parameterless overload takes none.
    /// </summary>
    string ReadToken(string p0, string p1, bool p2);
    string ReadToken(string[] p0, string[] p1, bool p2);
    string ReadToken(char p0, char p1, bool p2);
    string ReadToken();
    System.Text.StringBuilder GetBuilder();
    string Peek(int p0);
    byte[] PeekBytes(int p0);
    char Peek();
    byte PeekByte();
    bool StartsWith(string p0);
    void SkipWhitespace();
    void SkipLine();
    void SkipComment();
    void SkipToken();
    System.IO.Stream GetBaseStream();
    IDictionaryItem ReadObject();
    string ReadName(out bool p0);
    long GetPosition();
    void SetPosition(long p0);
}

/// <summary>
/// Nodes are passed as arguments to the tree instead of carrying their own methods, so every read
/// or change of a node's kind, text, bounds, level or children goes through this interface.
/// </summary>
internal interface INodeTree
{
    IListNode Create(BoundValue p0);
    IListNode GetParent(IListNode p0);
    IListNode GetNextSibling(IListNode p0);
    IListNode GetRoot();
    IListNode FindRange(INodeCollection2 p0, BoundValue p1, BoundValue p2, BoundKind p3);
    bool IsLeaf(IListNode p0);
    void SetChild(IListNode p0, IListNode p1);
    IListNode Merge(IListNode p0, IListNode p1);
    IListNode GetPreviousSibling(IListNode p0);
    int GetDepth(IListNode p0);
    IListNode Find(BoundValue p0, IListNode p1);
    IListNode Create(int p0, BoundValue p1);
    IListNode Create(int p0, BoundValue p1, string p2);
    IListNode Create(int p0, string p1);
    int GetKind(IListNode p0);
    void SetKind(IListNode p0, int p1);
    string GetText(IListNode p0);
    void SetText(IListNode p0, string p1);
    BoundValue GetBound(IListNode p0);
    void SetBounds(IListNode p0, BoundValue p1, BoundValue p2);
    int GetChildCount(IListNode p0);
    int GetStart(IListNode p0);
    IListNode GetChild(IListNode p0, int p1);
    void InsertChild(IListNode p0, int p1, IListNode p2);
    IListNode RemoveChild(IListNode p0, int p1);
    int GetFlags(IListNode p0);
    IListNode GetFirstChild(IListNode p0);
    void Replace(IListNode p0, IListNode p1);
    int GetLevel(IListNode p0);
    void SetLevel(IListNode p0, int p1);
    void SetValue(IListNode p0, int p1, int p2, IListNode p3);
}

internal interface INamedNode
{
    wmo GetNode();
    string GetName();
    bool IsAvailable();
}

internal interface IFontProvider
{
    hid GetFontSource();
    scc GetFontCache();
    ujq GetSubstitutions();
    kkl GetEncoding();
    bxo<swq> GetFamilies();
    piv GetSettings();
}

/// <summary>
/// Four font container kinds numbered 0 through 3, with plain int as the underlying type.
/// </summary>
internal enum FontFormat
{
    TTF = 0, // 0x00
    Type1 = 1, // 0x01
    CFF = 2, // 0x02
    OTF = 3, // 0x03
}

/// <summary>
/// Has the same three fields as ObjectPair, but the two are separate types, and one cannot be
/// assigned to the other.
/// </summary>
internal sealed class ObjectPair2
{
    public object First;
    public object Second;
    public int Index;
}

internal interface IHeaderReader
{
    IStreamHeader ReadHeader(nrr p0);
}

internal interface IPathSetter
{
    void SetPath(string p0);
    void SetBasePath(string p0);
}

/// <summary>
/// Adds only GetXForm. Every other listed base is already inherited through IPdfPageContainer.
/// </summary>
internal interface IXFormContainer : IPdfPageContainer, IOperatorItem, IPageContext2, IPageResources, IContainerNode2
{
    DraneZo.XForm GetXForm();
}

internal interface IDocumentNode : IDictionaryItem
{
    bool IsHidden();
    void SetHidden(bool p0);
    string GetName();
    string GetLabel();
    string GetPath();
    char GetCharAt(int p0);
    bool IsDelimiterAt(int p0);
    hfg GetStyle();
    void SetStyle(hfg p0);
    int GetDepth();
    IFlagProvider GetFlags();
    void Refresh();
    string GetText();
    void SetValue(string p0);
    /// <summary>
    /// Declaring ToString here adds no new duty, because the public object.ToString every class
    /// inherits already satisfies it unless a class overrides it.
    /// </summary>
    string ToString();
}

internal interface ICompletable
{
    bool IsComplete();
}

internal interface IEnablable
{
    bool IsEnabled();
}
