/// <summary>
/// Declares internal contracts and plain data shapes that other parts of the program implement,
/// pass around or switch on: interfaces, enums, field-only classes and structs, abstract bases and
/// one delegate. None of the declarations holds executable logic. Every member is an interface
/// member, an abstract method, a delegate signature or a field, so behaviour and any required call
/// order live in the implementing types. Some interfaces and enums carry ComVisible, JsName and
/// ComInterfaceKind attributes, which expose them to COM and attach script-facing names such as
/// document, length and item. In the layout node declared here, each value is read by a
/// parameterless method and written by a Set method of the same type, so an implementer holds that
/// state itself.
/// </summary>
internal interface ILayoutNode
{
    int Depth();
    void SetDepth(int depth);
    int Index();
    void SetIndex(int index);
    System.Collections.Generic.List<ILayoutNode> Children();
    void SetChildren(System.Collections.Generic.List<ILayoutNode> children);
    int Width();
    void SetWidth(int width);
    int Height();
    void SetHeight(int height);
    IFontMetrics Style();
    void SetStyle(IFontMetrics style);
    float Scale();
    void SetScale(float scale);
    float Opacity();
    void SetOpacity(float opacity);
}
/// <summary>
/// Members take the implicit values 0 through 8 in declaration order, so Step0 is also the value of
/// any uninitialized field of this type.
/// </summary>
internal enum NodeKind2
{
    Step0,
    Step1,
    Step2,
    Step3,
    Step4,
    Step5,
    Step6,
    Step7,
    Step8,
}
internal interface IStyleHolder
{
    void SetBox(ItemSlot box);
    ItemSlot GetBox();
}
internal interface IValueConverter2
{
    ConvertedValue Convert(IEntryProvider provider);
}
/// <summary>
/// Backed by a single byte: Visible is 0 and the default, and PagedY is 5. Casting any other byte
/// to this type still succeeds and yields an unnamed value.
/// </summary>
internal enum OverflowMode : byte
{
    Visible,
    Hidden,
    Scroll,
    Auto,
    PagedX,
    PagedY,
}
/// <summary>
/// Sealed reference type made only of public mutable fields. Each field starts at zero on
/// construction, and instances are shared by reference, so a change made through one holder is seen
/// by every other holder.
/// </summary>
internal sealed class TimingRecord
{
    public int Id;
    public long StartTime;
    public int Flags;
    public int Priority;
    public long Duration;
    public long Deadline;
    public int Counter1;
    public int Counter2;
    public int Counter3;
    public long Time1;
    public int Counter4;
    public long Time2;
}
/// <summary>
/// Extends IDisposable as well as IStreamSource2, so a holder can release the reader with a using
/// statement. Position and SetPosition use long, so offsets past the int range can be expressed.
/// </summary>
internal interface IStreamReader : System.IDisposable, IStreamSource2
{
    char PeekChar();
    int ReadChars(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte PeekByte();
    /// <summary>
    /// The ReadUntil overloads differ only in how the delimiters are given: as a pair of strings, a
    /// pair of string arrays, a pair of chars, or not at all.
    /// </summary>
    string ReadUntil(string start, string end, bool inclusive);
    string ReadUntil(string[] starts, string[] ends, bool inclusive);
    string ReadUntil(char start, char end, bool inclusive);
    string ReadUntil();
    string ReadString(int length);
    byte[] ReadByteArray(int length);
    char ReadCharacter();
    byte ReadByteValue();
    bool TryConsume(string text, bool ignoreCase);
    void Flush();
    void Reset();
    void Close();
    void Rewind();
    System.IO.Stream BaseStream();
    INode3 Context();
    /// <summary>
    /// End of stream is reported through the out flag rather than the return value, so a caller
    /// reads both after each call.
    /// </summary>
    string ReadLine(out bool endOfStream);
    long Position();
    void SetPosition(long position);
    IDocumentSource Buffer();
    void SetBuffer(IDocumentSource buffer);
}
internal interface IResolver3
{
    ResolvedValue Resolve(ContentOperator contentOperator);
}
internal interface IHandlerHost
{
    void SetHandler(Handler handler);
    Handler GetHandler();
    ProviderRequest GetViewState();
}
internal enum LayoutFlow
{
    Any,
    Block,
    Flow,
}
/// <summary>
/// IDocumentContext2 derives from this interface, so every document context also has a Document
/// property, and its DefaultView returns this window type in turn.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IWindowContext
{
    /// <summary>
    /// JsName attaches the script-facing name document to this property, independently of the C#
    /// property name.
    /// </summary>
    [JsName("document")]
    IDocumentContext2 Document { get; }
}
internal interface IResourceFactory
{
    Resource Open(FontHandle3 font, bool cache);
    Resource Open(FontHandle3 font, bool cache, ContentSource source);
}
internal interface IVisitor
{
    void Visit(hzz node, InjectionTarget target);
    void Visit(bpb node, InjectionTarget target);
    void Visit(gni node, InjectionTarget target);
    void Visit(wer node, InjectionTarget target);
    void Visit(boo node, InjectionTarget target);
    void Visit(lrc node, InjectionTarget target);
}
internal interface IOutputChannel
{
    void SetDelay(double delay);
    void Attach(ICoordinate2D coordinate);
    hyj Output();
    void Flush();
    Handler GetHandler();
}
internal interface IProcessor
{
    void Process(jer item);
    void Process(wjh item);
    void Process(adr item);
    void Process(zdu item);
    void Process(fdj item);
    void Process(aavm item);
    void Process(zus item);
    void Process(zkx item);
    void Process(abdm item);
}
/// <summary>
/// Because it implements IEnumerable&lt;CSSStyleSheet&gt;, the list can be walked with foreach as
/// well as through Length and the indexer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("StyleSheetList")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<CSSStyleSheet>, System.Collections.IEnumerable
{
    [JsName("length")]
    int Length { get; }

    /// <summary>
    /// The indexer is published to script under the name item, while C# code reaches it as
    /// list[index].
    /// </summary>
    [JsName("item")]
    CSSStyleSheet this[int index] { get; }
}
internal interface IToggleSurface : IChainEnumerator, IStateful, System.IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsVisible();
    void SetVisible(bool visible);
}
internal interface IReadyCheck
{
    bool IsReady();
}
internal interface IResourceLoader
{
    IAsyncRenderer Load(string url, InsertRule rule);
}
/// <summary>
/// Both arrays are public fields that start as null and can be replaced by any code that holds the
/// table.
/// </summary>
internal sealed class GlyphTable : TableBase
{
    public ushort[] GlyphIndices;
    public GlyphOutline[] GlyphShapes;
}
/// <summary>
/// Members number 0 through 13 in declaration order, and None is 0 and the default.
/// </summary>
internal enum PdfToken
{
    None,
    Null,
    String,
    Name,
    Comment,
    Boolean,
    Array,
    Dictionary,
    Object,
    Stream,
    Number,
    Trailer,
    FdfTrailer,
    Header,
}
internal interface IMessageBuilder
{
    ITextStreamHolder Create(string first, string second, string third, string fourth, string fifth);
}
internal interface INamedEntry
{
    string Name();
    void SetName(string name);
    short Rank();
    void SetRank(short rank);
}
internal interface IContextProvider
{
    RenderContext2 GetContext();
}
/// <summary>
/// The two indexers are chosen by argument type: an int index binds to the int indexer, and a long
/// index binds to the long one. A long variable holding a small value, such as 5L, still goes to
/// the long indexer.
/// </summary>
internal interface ISparseShortArray : IMetricSource
{
    short this[int index] { get; set; }

    short this[long index] { get; set; }
}
/// <summary>
/// Value type with sixteen int fields, copied as a whole on assignment. Its default has every field
/// at 0. It shares its name with the float-based System.Numerics.Matrix4x4, so files that import
/// System.Numerics must qualify which type they mean.
/// </summary>
internal struct Matrix4x4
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
internal interface ISourceDescriptor
{
    ValueKinds GetKinds();
    ArrayLength GetSourceOptions();
}
/// <summary>
/// The cipher is disposable. Transform takes a whole byte array and returns a new array reference,
/// so callers work with buffers rather than streams.
/// </summary>
internal interface ICipher : System.IDisposable
{
    byte[] Transform(byte[] data);
    DigestComputer GetSession();
    string GetAlgorithmName();
}
internal interface IValueBox
{
    object GetValue();
    void Subscribe(ISink sink);
}
internal interface IQueryPlanner
{
    QueryPlan Plan(bool optimize);
    bool IsComplete();
    /// <summary>
    /// This Plan overload receives the symbol table and node dictionary directly, while the
    /// single-argument Plan at 258 takes only the optimize flag.
    /// </summary>
    QueryPlan Plan(SymbolTable<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<QueryNode>>> table, System.Collections.Generic.Dictionary<int, QueryNode> nodes, bool optimize, bool strict);
    void Link(QueryNode from, QueryNode to);
}
/// <summary>
/// Declaring int explicitly matches the default underlying type, and the members are 0, 1 and 2.
/// </summary>
internal enum SegmentKind : int
{
    First,
    Second,
    Third,
}
internal interface IStateMachine
{
    void Reset();
    bool IsRunning();
    bool IsFinished();
    State GetState();
}
/// <summary>
/// Var is 0 and therefore the default when a field of this type is never assigned.
/// </summary>
internal enum DeclarationKind : int
{
    Var,
    Let,
    Const,
}
internal interface IOpenable : IRenderTarget, IChainEnumerator, IStateful, System.IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
internal interface IExtendedNode : hft
{
    ConfigValues Settings();
    void SetSettings(ConfigValues settings);
    Context GetContext();
    Range Selection();
    void SetSelection(Range selection);
    bool IsLocked();
    void SetLocked(bool locked);
    TokenValue Token();
    void SetToken(TokenValue token);
    IExtendedNode Clone();
}
internal interface IParentProvider
{
    ILayoutSettingsProvider GetParent();
}
internal interface IStyleApplier
{
    void Apply(Target2 target, float value);
    void Apply(Target2 target, Effect effect);
}
/// <summary>
/// Values run from Tile at 0 to Clamp at 4. IGradientBrush.Spread returns this type, so a new
/// member here becomes a possible spread value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal enum TileMode
{
    Tile,
    TileFlipX,
    TileFlipY,
    TileFlipXY,
    Clamp,
}
internal interface IGlyphMetrics
{
    float Scale();
    char Character();
    float Offset();
}
internal interface ITokenizer
{
    string[] GetTokens();
    string GetDelimiter();
}
internal interface IScopedContext : IScopeBase
{
    ScopeInfo Scope();
    void SetScope(ScopeInfo scope);
    Element4 GetEnvironment();
}
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IViewportAttributes
{
    [JsName("viewBox")]
    Rect2 ViewBox { get; }

    [JsName("preserveAspectRatio")]
    AspectRatioMode PreserveAspectRatio { get; }
}
internal interface ISegmentList : IStreamWriter
{
    IRenderState GetSegment();
    int GetCount();
    IRenderState GetSegmentAt(int index);
    void Clear();
    void Flush2();
    void Compact();
    void Normalize();
    void SetLeft(int left);
    void Rewind();
    void Insert(int index, SegmentValue value);
    void Reverse();
    void Transform(char[] chars, int[] starts, int[] lengths, bool rightToLeft);
}
/// <summary>
/// The interface extends IRenderSettings, so an implementer must supply that interface's members as
/// well.
/// </summary>
internal interface IStyledElement : IRenderSettings
{
    string Label();
    IIndexedList GetFill();
    void SetFill(IIndexedList fill);
    System.Collections.Generic.IEnumerable<xaa.xac> GetEntries();
    PaperSize GetPaper();
    void SetPaper(PaperSize paper);
    int GetCopies();
    void SetWidth(int value);
    DashPattern GetDash();
    void SetDash(DashPattern dash);
    ClipShape GetMargins();
    void SetClip(ClipShape clip);
    int GetWidth();
    void SetPixelWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetDpiY();
    void SetTop(int value);
    int GetDpiX();
    void SetDpiX(int value);
    int GetLeft();
    void SetBottom(int value);
    int GetRight();
    void SetRight(int value);
    int GetMargin();
    void SetMargin(int value);
    int GetStartPage();
    void SetSpacing(int value);
    int GetEndPage();
    void SetEndPage(int value);
    int GetAngle();
    void SetAngle(int value);
    int GetBitDepth();
    void SetOffset(int value);
    int GetResolution();
    void SetScale(int value);
    int GetBrightness();
    void SetRotation(int value);
    int GetContrast();
    void SetWeight(int value);
    int GetTension();
    void SetTension(int value);
    float GetScale();
    void SetRatio(float value);
    bool IsActive();
    void SetActive(bool active);
    TintValue Tint();
    void SetTint(TintValue tint);
    bool IsDuplex();
    void SetEnabled(bool enabled);
    bool IsLandscape();
    void SetLocked(bool locked);
    IStreamProvider3 GetStreamProvider();
    void SetStreamProvider(IStreamProvider3 provider);
    byte[] GetData();
    void SetData(byte[] data);
    short GetWeight();
    void SetCode(short code);
    /// <summary>
    /// Nullable&lt;short&gt; keeps "no value" distinct from 0. Reading Value while HasValue is
    /// false throws InvalidOperationException, so callers test HasValue first.
    /// </summary>
    System.Nullable<short> GetHint();
    void SetHint(System.Nullable<short> hint);
    System.Nullable<short> GetOptionalSize();
    void SetAlternate(System.Nullable<short> value);
    ElementHandle Handle();
    void SetHandle(ElementHandle handle);
    double MeasureAt(int index);
}
internal enum RotationDirection
{
    Counterclockwise,
    Clockwise,
}
internal interface IZoneInfoProvider
{
    System.Collections.Generic.IList<hk> GetEntries();
    System.TimeZoneInfo GetTimeZone();
    void SetTimeZone(System.TimeZoneInfo timeZone);
    IScriptHost GetZoneInfo(ProviderFactory2 factory);
}
/// <summary>
/// Three long fields, each zero after construction and shared by reference like the other record
/// classes here.
/// </summary>
internal sealed class TimestampRecord
{
    public long Seconds;
    public long Nanos;
    public long Offset;
}
internal interface ILockScope : System.IDisposable
{
    void Begin();
    ICssStyleDeclaration Lock();
    ICssStyleDeclaration Lock(string name);
    void End();
}
/// <summary>
/// InlineArray(2) makes the runtime repeat the single field so that the struct holds exactly two T0
/// values in one block. Only indexes 0 and 1 are valid.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(2)]
internal struct InlineBuffer2<T0>
{
    /// <summary>
    /// An inline array struct must declare exactly one instance field, so adding or removing a
    /// field stops the type from compiling as an inline array.
    /// </summary>
    private T0 _element0;
}
internal interface IMetadataSetter
{
    void SetTitle(string title);
    void SetDescription(string description);
}
internal interface ILayoutEngine
{
    System.Drawing.RectangleF GetBounds(Element5 element);
    Result Resolve(Element4 element);
    ComputedValue Compute(Request request, Result result, string name);
}
internal interface IItemCollection2
{
    ItemSource GetSource();
    GlyphInfo[] GetItems();
    GlyphInfo[] FindItems(string text);
    SelectedItem Select(GlyphInfo item);
}
/// <summary>
/// Members get 0, 1 and 2 implicitly, and each carries its own JsName so that script sees the
/// constant names given in the attributes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("SVGUnitTypes")]
[ComInterfaceKind(VersionLevel.Level3)]
internal enum SvgUnitType
{
    [JsName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN,
    [JsName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE,
    [JsName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX,
}
internal interface IOpenAiClient
{
    /// <summary>
    /// Cancellation is a Nullable&lt;CancellationToken&gt;, so an implementer can receive null as a
    /// value distinct from CancellationToken.None.
    /// </summary>
    System.Threading.Tasks.Task Connect(string id, DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    /// <summary>
    /// Disconnect has two overloads: this one takes an OpenAIContext, and the next one takes a
    /// string id.
    /// </summary>
    System.Threading.Tasks.Task Disconnect(DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task Disconnect(string id, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task<bool> Exists(string id, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    DraneZo.AI.OpenAIContext GetContext();
}
internal interface IThreadClient
{
    /// <summary>
    /// The messages are passed as a List, and the returned task yields a string once it completes.
    /// </summary>
    System.Threading.Tasks.Task<string> SendMessagesAsync(System.Collections.Generic.List<DraneZo.AI.ThreadMessageCreateRequest> messages, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task Connect(string id, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task Disconnect(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
internal interface IStreamWriter2
{
    void Write(string name, IValueNode value, bool important);
    void Write(string name, System.Collections.Generic.List<IValueNode> values, bool important, CssValue separator);
    void WriteLine(string text, bool important);
}
/// <summary>
/// Members number 0 through 6, with Kind0 as the default.
/// </summary>
internal enum StepKind : int
{
    Kind0,
    Kind1,
    Kind2,
    Kind3,
    Kind4,
    Kind5,
    Kind6,
}
/// <summary>
/// Length holds a value from 0 to 65535. It is a field separate from Payload's own array length,
/// and either can be set without the other.
/// </summary>
internal sealed class Chunk
{
    public ushort Length;
    public byte[] Payload;
}
internal interface IChildrenHost
{
    System.Collections.Generic.IList<INode3> GetChildren();
    PageRenderer GetRoot();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IGradientBrush : IBrushBase, System.IDisposable
{
    AffineMatrix Geometry();
    void SetGeometry(AffineMatrix geometry);
    /// <summary>
    /// Uses the TileMode enum declared above, so spread values range over Tile through Clamp.
    /// </summary>
    TileMode Spread();
    void SetSpread(TileMode spread);
}
internal interface ISyntaxProcessor
{
    void Process(TypeAlias node);
    void Process(hhc node);
    void Process(wjm node);
    void Process(tnr node);
    void Process(amr node);
    void Process(dyn node);
    void Process(ikb node);
    void Process(cak node);
    void Process(hkw node);
    void Process(qwk node);
    void Process(zhx node);
}
internal interface IDrawingContext
{
    void DrawText(string text, System.Drawing.PointF location);
    void AddGlyphBounds(int index, System.Drawing.RectangleF bounds);
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> GetGlyphBounds();
}
/// <summary>
/// Instances can be built from any method with this exact parameter list. The items parameter is a
/// lazy IEnumerable, so it can be enumerated more than once only if its source allows that.
/// </summary>
internal delegate IContextVisitor RenderCallback(IAttributeResolver resolver, ITypeResolver typeResolver, System.Collections.Generic.IEnumerable<abgg> items, int count);
internal sealed class GlyphMetrics
{
    public int Metric0;
    public int Metric1;
    public int Metric2;
    public int Metric3;
    public int LeftBearing;
    public int Metric5;
    public int Metric6;
    public int Metric7;
}
/// <summary>
/// Any concrete subclass must override Render, which receives the graphics context, a state object
/// and the options together.
/// </summary>
internal abstract class RendererBase : RendererRoot
{
    public abstract void Render(IGraphicsContext4 graphics, IStateful state, RenderOptions options);
}
internal interface IPropertyInfo
{
    byte Tag();
    string GetName();
    string GetDisplayName();
    object GetValue();
    object GetDefault();
    ValueType GetValueType();
}
/// <summary>
/// Value type holding five string references. Copies share those strings, which are immutable, and
/// the default record has all five set to null.
/// </summary>
internal struct AttributeRecord
{
    public string LocalName;
    public string Prefix;
    public string Namespace;
    public string Value;
    public string Id;
}
internal abstract class MatcherBase : MatcherRoot
{
    /// <summary>
    /// Subclasses decide a match from an IPropertyInfo alone, so the tag, name, value and type
    /// getters declared on that interface are what they can inspect.
    /// </summary>
    public abstract bool Matches(IPropertyInfo property);
}
/// <summary>
/// Enumerating yields KeyValuePair&lt;string, INode3&gt; entries, so foreach produces name and node
/// pairs. Copy and Snapshot both return this same interface type.
/// </summary>
internal interface IAttributeMap : IPropertyBag, INodeCollection, INode3, IElementContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode3>>, System.Collections.IEnumerable
{
    FontHandle3 GetSource();
    IPropertyBag ToBase();
    IAttributeMap Copy();
    IAttributeMap Snapshot();
    INode3 GetAttribute();
    INodeCollection GetNode();
    INodeCollection GetParentNode2();
    IChildList GetChildList();
    INumericValue3 GetStore();
}
internal interface IAttributeView : INodeCollection, INode3, IElementContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode3>>, System.Collections.IEnumerable
{
    INamedValue GetNamedValue();
    IDictionaryNode GetContext2();
    IDocumentInfo GetScope();
}
internal interface IPropertyFactory
{
    /// <summary>
    /// The parameters line up one to one with IPropertyInfo's getters: tag with Tag, name with
    /// GetName, displayName with GetDisplayName, value with GetValue, defaultValue with GetDefault
    /// and valueType with GetValueType.
    /// </summary>
    IPropertyInfo CreateProperty(byte tag, string name, string displayName, object value, object defaultValue, ValueType valueType);
}
internal interface IOutputProvider
{
    hyj GetOutput();
}
internal interface IRunnable : ytq
{
    void SetRunning(bool running);
    bool IsRunning();
    void Start();
}
/// <summary>
/// Overloads with the same name are told apart by parameter count and by the argument that sits
/// between message and element. For example, Log(source, "x", true, e) binds to the bool overload,
/// and Log(source, "x", 3, e) binds to the int overload.
/// </summary>
internal interface ILogWriter : IErrorSink
{
    void Log3(object source, IElementInfo element);
    void Log(object source, IElementInfo element);
    void Log2(object source, string message, IElementInfo element);
    void Log3(object source, string message, IElementInfo element);
    void Log2(object source, IElementInfo element);
    void Log4(object source, IElementInfo element);
    void Log2(object source, string message, int code, IElementInfo element);
    void Log5(object source, IElementInfo element);
    void Log(object source, string message, IElementInfo element);
    void Log(object source, string message, int code, IElementInfo element);
    void Log(object source, string message, object argument, int code, IElementInfo element);
    void Log(object source, string message, bool flag, IElementInfo element);
}
internal interface ILookupProvider
{
    LookupResult Lookup(string key);
}
/// <summary>
/// Unlike the other field-only classes in this file, this one is not sealed, so other types can
/// derive from it and add fields.
/// </summary>
internal class TimingSample
{
    public int Count;
    public long Ticks;
    public int Frame;
    public long Elapsed;
}
internal interface IEventHandler
{
    void Handle(Message message);
    void Notify(Notification notification);
}
internal interface IDispatchTarget
{
    void Dispatch(DispatchItem item);
    void Post(DispatchItem item);
    void Send(DispatchItem item);
}
/// <summary>
/// Inheriting IWindowContext gives a document both Document and DefaultView.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IDocumentContext2 : IWindowContext
{
    [JsName("defaultView")]
    IWindowContext DefaultView { get; }
}
/// <summary>
/// Subclasses must implement both Format and Compare. Compare takes a strict flag alongside the two
/// operands and returns a string.
/// </summary>
internal abstract class FormatterBase
{
    public abstract string Format(string text, FormatOptions options);
    public abstract string Compare(Operand left, Operand right, bool strict);
}
internal interface IAttachable
{
    void Attach(IPathBuilder4 path);
    void Attach(IAttachable other);
    bool Accepts(RenderedPage page);
    bool Supports(RenderedPage page);
    IAttachable Clone();
}
internal interface ILogRangeWriter : IErrorSink
{
    void LogItem(object source, IElementInfo element);
    void LogRange(object source, int start, int end, IElementInfo element);
}
internal interface ISerializer
{
    void Serialize(System.IO.TextWriter writer, object value);
    string Serialize(object value);
    void Serialize(System.IO.TextWriter writer, object value, System.Type type);
    void Serialize(InjectionTarget target, object value);
    void Serialize(InjectionTarget target, object value, System.Type type);
}
/// <summary>
/// Stored in a byte, with Int8 at 0 and BigUint64 at 10. Reordering the members changes the stored
/// numbers.
/// </summary>
internal enum ArrayElementType : byte
{
    Int8,
    Int16,
    Int32,
    BigInt64,
    Float32,
    Float64,
    Uint8,
    Uint8C,
    Uint16,
    Uint32,
    BigUint64,
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IChainable
{
    /// <summary>
    /// Then returns IChainable, so calls can be written one after another as x.Then(a).Then(b).
    /// </summary>
    IChainable Then(System.Action<ILoggerScope> action);
}
internal interface IDomNode : IBuilderBase, INode3
{
    INumericValue3 GetNumeric();
    IBox GetFilter();
    IChildList GetSchema();
    IResourceGroup GetIndex();
    INodeCollection GetNode();
    INodeCollection GetParentNode3();
    IKeyedCollection GetOwner2();
    INodeCollection GetSibling();
    ITimedRecord Snapshot();
    INumericValue3 GetCache();
    INumericValue3 GetCacheAlt();
    INodeCollection GetFirstChild();
    INodeCollection GetLastChild();
    INamedValue GetDescriptor();
}
internal interface IMeasurable
{
    double Measure();
}
internal abstract class DelegateInvokerBase
{
    /// <summary>
    /// The Invoke overloads cover Action delegates with zero to three parameters, and each returns
    /// object, so callers cast the result.
    /// </summary>
    public abstract object Invoke(System.Action action);
    public abstract object Invoke<T>(System.Action<T> action);
    public abstract object Invoke<T1, T2>(System.Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(System.Action<T1, T2, T3> action);
    public abstract object GetProperty(object target, string name);
    public abstract Descriptor GetDescriptor(object target);
}
/// <summary>
/// Sealed, so no other type can extend it. It is marked ComInterfaceKind Level1, whereas the other
/// attributed types here use Level3.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("HTMLFieldSetElement")]
[ComInterfaceKind(VersionLevel.Level1)]
internal sealed class HtmlFieldSetElement : ElementBase
{
    /// <summary>
    /// Private, so only this class reads or writes it. It holds the default ControlState until
    /// assigned.
    /// </summary>
    private ControlState _state;
}
