/*
 * Declares shared internal contracts as interfaces, abstract base classes, delegates and enums,
 * along with a few plain field holders. No method bodies are given, so no data or control flows
 * through this code itself. State lives only in the public fields of the small holder classes and
 * the struct, and in the static readonly table of size entries. No declaration here enforces a
 * call order; any order comes from the implementing classes.
 */
using System;
using System.IO;

/// <summary>
/// Static container for one nested table of size entries; it declares no members of its own and
/// cannot be instantiated.
/// </summary>
internal static class StandardSizes
{
    /// <summary>
    /// Holds 142 ISizeInfo entries, Handle001 through Handle142, each named by a zero-padded
    /// three-digit number. Because they are static readonly, the language allows assigning them
    /// only in a field initializer or a static constructor of this nested class. After type
    /// initialization each reference stays fixed for the process, and a reference field with no
    /// initializer reads as null.
    /// </summary>
    internal static class StandardHandles
    {
        /// <summary>
        /// Numbering runs without gaps from 001 to 142, so the next entry in the sequence would be
        /// Handle143.
        /// </summary>
        public static readonly ISizeInfo Handle001;
        public static readonly ISizeInfo Handle002;
        public static readonly ISizeInfo Handle003;
        public static readonly ISizeInfo Handle004;
        public static readonly ISizeInfo Handle005;
        public static readonly ISizeInfo Handle006;
        public static readonly ISizeInfo Handle007;
        public static readonly ISizeInfo Handle008;
        public static readonly ISizeInfo Handle009;
        public static readonly ISizeInfo Handle010;
        public static readonly ISizeInfo Handle011;
        public static readonly ISizeInfo Handle012;
        public static readonly ISizeInfo Handle013;
        public static readonly ISizeInfo Handle014;
        public static readonly ISizeInfo Handle015;
        public static readonly ISizeInfo Handle016;
        public static readonly ISizeInfo Handle017;
        public static readonly ISizeInfo Handle018;
        public static readonly ISizeInfo Handle019;
        public static readonly ISizeInfo Handle020;
        public static readonly ISizeInfo Handle021;
        public static readonly ISizeInfo Handle022;
        public static readonly ISizeInfo Handle023;
        public static readonly ISizeInfo Handle024;
        public static readonly ISizeInfo Handle025;
        public static readonly ISizeInfo Handle026;
        public static readonly ISizeInfo Handle027;
        public static readonly ISizeInfo Handle028;
        public static readonly ISizeInfo Handle029;
        public static readonly ISizeInfo Handle030;
        public static readonly ISizeInfo Handle031;
        public static readonly ISizeInfo Handle032;
        public static readonly ISizeInfo Handle033;
        public static readonly ISizeInfo Handle034;
        public static readonly ISizeInfo Handle035;
        public static readonly ISizeInfo Handle036;
        public static readonly ISizeInfo Handle037;
        public static readonly ISizeInfo Handle038;
        public static readonly ISizeInfo Handle039;
        public static readonly ISizeInfo Handle040;
        public static readonly ISizeInfo Handle041;
        public static readonly ISizeInfo Handle042;
        public static readonly ISizeInfo Handle043;
        public static readonly ISizeInfo Handle044;
        public static readonly ISizeInfo Handle045;
        public static readonly ISizeInfo Handle046;
        public static readonly ISizeInfo Handle047;
        public static readonly ISizeInfo Handle048;
        public static readonly ISizeInfo Handle049;
        public static readonly ISizeInfo Handle050;
        public static readonly ISizeInfo Handle051;
        public static readonly ISizeInfo Handle052;
        public static readonly ISizeInfo Handle053;
        public static readonly ISizeInfo Handle054;
        public static readonly ISizeInfo Handle055;
        public static readonly ISizeInfo Handle056;
        public static readonly ISizeInfo Handle057;
        public static readonly ISizeInfo Handle058;
        public static readonly ISizeInfo Handle059;
        public static readonly ISizeInfo Handle060;
        public static readonly ISizeInfo Handle061;
        public static readonly ISizeInfo Handle062;
        public static readonly ISizeInfo Handle063;
        public static readonly ISizeInfo Handle064;
        public static readonly ISizeInfo Handle065;
        public static readonly ISizeInfo Handle066;
        public static readonly ISizeInfo Handle067;
        public static readonly ISizeInfo Handle068;
        public static readonly ISizeInfo Handle069;
        public static readonly ISizeInfo Handle070;
        public static readonly ISizeInfo Handle071;
        public static readonly ISizeInfo Handle072;
        public static readonly ISizeInfo Handle073;
        public static readonly ISizeInfo Handle074;
        public static readonly ISizeInfo Handle075;
        public static readonly ISizeInfo Handle076;
        public static readonly ISizeInfo Handle077;
        public static readonly ISizeInfo Handle078;
        public static readonly ISizeInfo Handle079;
        public static readonly ISizeInfo Handle080;
        public static readonly ISizeInfo Handle081;
        public static readonly ISizeInfo Handle082;
        public static readonly ISizeInfo Handle083;
        public static readonly ISizeInfo Handle084;
        public static readonly ISizeInfo Handle085;
        public static readonly ISizeInfo Handle086;
        public static readonly ISizeInfo Handle087;
        public static readonly ISizeInfo Handle088;
        public static readonly ISizeInfo Handle089;
        public static readonly ISizeInfo Handle090;
        public static readonly ISizeInfo Handle091;
        public static readonly ISizeInfo Handle092;
        public static readonly ISizeInfo Handle093;
        public static readonly ISizeInfo Handle094;
        public static readonly ISizeInfo Handle095;
        public static readonly ISizeInfo Handle096;
        public static readonly ISizeInfo Handle097;
        public static readonly ISizeInfo Handle098;
        public static readonly ISizeInfo Handle099;
        public static readonly ISizeInfo Handle100;
        public static readonly ISizeInfo Handle101;
        public static readonly ISizeInfo Handle102;
        public static readonly ISizeInfo Handle103;
        public static readonly ISizeInfo Handle104;
        public static readonly ISizeInfo Handle105;
        public static readonly ISizeInfo Handle106;
        public static readonly ISizeInfo Handle107;
        public static readonly ISizeInfo Handle108;
        public static readonly ISizeInfo Handle109;
        public static readonly ISizeInfo Handle110;
        public static readonly ISizeInfo Handle111;
        public static readonly ISizeInfo Handle112;
        public static readonly ISizeInfo Handle113;
        public static readonly ISizeInfo Handle114;
        public static readonly ISizeInfo Handle115;
        public static readonly ISizeInfo Handle116;
        public static readonly ISizeInfo Handle117;
        public static readonly ISizeInfo Handle118;
        public static readonly ISizeInfo Handle119;
        public static readonly ISizeInfo Handle120;
        public static readonly ISizeInfo Handle121;
        public static readonly ISizeInfo Handle122;
        public static readonly ISizeInfo Handle123;
        public static readonly ISizeInfo Handle124;
        public static readonly ISizeInfo Handle125;
        public static readonly ISizeInfo Handle126;
        public static readonly ISizeInfo Handle127;
        public static readonly ISizeInfo Handle128;
        public static readonly ISizeInfo Handle129;
        public static readonly ISizeInfo Handle130;
        public static readonly ISizeInfo Handle131;
        public static readonly ISizeInfo Handle132;
        public static readonly ISizeInfo Handle133;
        public static readonly ISizeInfo Handle134;
        public static readonly ISizeInfo Handle135;
        public static readonly ISizeInfo Handle136;
        public static readonly ISizeInfo Handle137;
        public static readonly ISizeInfo Handle138;
        public static readonly ISizeInfo Handle139;
        public static readonly ISizeInfo Handle140;
        public static readonly ISizeInfo Handle141;
        public static readonly ISizeInfo Handle142;
    }
}

/// <summary>
/// Single-method source that returns a FontFlags value on each call; the contract does not say
/// whether repeated calls give the same value.
/// </summary>
internal interface IResourceProvider
{
    FontFlags GetResource();
}

/// <summary>
/// Sequential reader that is also IDisposable, so whoever creates it owns it and should dispose it,
/// for example with a using statement, once reading ends.
/// </summary>
internal interface IDocumentReader : IDisposable
{
    int ReadInt32();

    int ReadCount();

    IPixelBuffer ReadObject();

    /// <summary>
    /// Fills an array supplied by the caller rather than returning a new one, so the caller chooses
    /// how many values to read by the length of the array it allocates.
    /// </summary>
    void ReadUInt16Array(ushort[] values);

    /// <summary>
    /// Returns a byte and also reports two integers through out parameters, which the language
    /// requires every implementation to assign before returning.
    /// </summary>
    byte ReadCode(out int first, out int second);

    void Skip();

    void Reset();

    void Finish();

    bool HasMore();
}

/// <summary>
/// Node contract that merges IMapPair and IDomElement with many getters. Several getters share a
/// return type: five return IDocumentRef, three IItemList3, and two each return IHideable,
/// INamedItem, IStyleMap and IDomElement. The type alone therefore does not say which member to
/// call, and the member name has to decide.
/// </summary>
internal interface IDocumentNode2 : IMapPair, IDomElement
{
    IDocumentRef GetOwnerRef();

    IDocumentRef GetRootRef();

    IPixelBuffer GetPixels();

    IDocumentRef GetNextRef();

    INamedItem GetNamedItem();

    IHideable GetHideable();

    IDomElement GetElement();

    IItemList3 GetItems();

    IItemList3 GetChildItems();

    IHideable GetSecondaryHideable();

    IItemList3 GetExtraItems();

    INamedItemCollection GetNamedItems();

    IDocumentRef GetPreviousRef();

    INamedItem GetNameItem();

    IDocumentRef GetParentRef();

    IDocumentNode GetDocumentNode();

    IStyleMap GetStyleMap();

    IStyleMap GetComputedStyleMap();

    bool IsReadOnly();

    aarf GetInfo();

    bool IsValid();

    IDomElement GetRootElement();

    /// <summary>
    /// Takes the attribute name as a string; the contract leaves case handling and null names to
    /// each implementation.
    /// </summary>
    bool HasAttribute(string name);
}

/// <summary>
/// Clone and Merge both return an IXmpValue, so a caller should use the returned object. Whether
/// Merge also changes the receiver depends on the implementation. ParseFieldType takes a System.Xml
/// XmlNode, which ties implementations to the in-memory XML DOM.
/// </summary>
internal interface IXmpValue
{
    IXmpValue Clone();

    IXmpValue Merge(IXmpValue other);

    DraneZo.XmpFieldType ParseFieldType(System.Xml.XmlNode node);
}

/// <summary>
/// Abstract base for a writer driven token by token: subclasses emit structure markers, property
/// names and scalar values, and Flush pushes out whatever they have buffered.
/// </summary>
internal abstract class ValueWriter
{
    public abstract void WriteStartObject();

    /// <summary>
    /// The compiler picks between the two WriteNumber overloads. An int or long argument binds to
    /// the long overload, because long converts implicitly to double but not the other way. So
    /// WriteNumber(5) calls the long version and WriteNumber(5.0) calls the double version.
    /// </summary>
    public abstract void WriteNumber(long value);

    public abstract void WriteNumber(double value);

    /// <summary>
    /// WriteString and WriteNull are separate members, so WriteString(null) is a different call
    /// from WriteNull and its handling is left to the subclass.
    /// </summary>
    public abstract void WriteString(string value);

    public abstract void WriteBoolean(bool value);

    public abstract void WriteNull();

    public abstract void WriteStartArray();

    public abstract void WriteEndObject();

    public abstract void WritePropertyName(string name);

    public abstract void Flush();
}

/// <summary>
/// Offers three input forms: a string, a TextReader and an aahu source. Each comes in a generic
/// version and in versions that return object. The generic forms fix the result type at compile
/// time. The Type forms need a cast, for example (Foo)d.Deserialize(text, typeof(Foo)).
/// </summary>
internal interface IDeserializer
{
    T Deserialize<T>(string text);

    T Deserialize<T>(System.IO.TextReader reader);

    object Deserialize(System.IO.TextReader reader);

    object Deserialize(string text, System.Type type);

    object Deserialize(System.IO.TextReader reader, System.Type type);

    T Deserialize<T>(aahu source);

    object Deserialize(aahu source);

    object Deserialize(aahu source, System.Type type);
}

/// <summary>
/// Font description with get/set pairs for font name, family and style name. It also gives
/// read-only access to attributes, first and last uiq values, an index and several helper objects.
/// Create builds a yfm for a given dlw kind.
/// </summary>
internal interface IFontInfo
{
    dlw GetKind();

    string GetFontName();

    void SetFontName(string name);

    aagu GetAttributes();

    string GetFamily();

    void SetFamily(string family);

    string GetStyleName();

    void SetStyleName(string styleName);

    uiq GetFirst();

    uiq GetLast();

    int GetIndex();

    IMetricsReader GetMetricsReader();

    IPixelMap GetPixelMap();

    IResourceIndex GetResourceIndex();

    ResponseMessage GetResponse();

    IDocumentWriter GetWriter();

    yfm Create(dlw kind);
}

/// <summary>
/// Resolves an array of ValueDefinition entries, plus a separate fallback definition, into one tpj
/// result; how the fallback is used is up to the implementation.
/// </summary>
internal interface IPathResolver
{
    tpj Resolve(ValueDefinition[] definitions, ValueDefinition fallback);
}

/// <summary>
/// Maps a list of IUnitValue to a list of iuu with the help of an IScalarSource2. Returning a List
/// lets the caller add or remove entries afterward.
/// </summary>
internal interface IValueListResolver
{
    System.Collections.Generic.List<iuu> Resolve(System.Collections.Generic.List<IUnitValue> values, IScalarSource2 source);
}

/// <summary>
/// Paired start and end callbacks per tnp node, so an implementation that tracks open nodes can
/// push in VisitStart and pop in VisitEnd.
/// </summary>
internal interface IStreamVisitor
{
    void VisitStart(tnp node);

    void VisitEnd(tnp node);
}

/// <summary>
/// Mutable layout node with get/set pairs for depth, priority, row and column, text format, child
/// list and x/y offsets.
/// </summary>
internal interface ILayoutNode
{
    int GetDepth();

    void SetDepth(int depth);

    int GetPriority();

    void SetPriority(int priority);

    System.Collections.Generic.List<ILayoutNode> GetChildren();

    void SetChildren(System.Collections.Generic.List<ILayoutNode> children);

    int GetRowIndex();

    void SetRowIndex(int rowIndex);

    int GetColumnIndex();

    void SetColumnIndex(int columnIndex);

    ITextStyle GetFormat();

    void SetFormat(ITextStyle format);

    /// <summary>
    /// Offsets are float while row and column indexes are int, so only the offsets can hold
    /// fractional positions.
    /// </summary>
    float GetOffsetX();

    void SetOffsetX(float offsetX);

    float GetOffsetY();

    void SetOffsetY(float offsetY);
}

/// <summary>
/// Plain mutable holder of an int Count and a double Duration, both zero at construction. The
/// fields are public and unsynchronized, and an increment such as Count++ is not atomic, so updates
/// from several threads need outside locking.
/// </summary>
internal sealed class TimingInfo
{
    public int Count;

    public double Duration;
}

/// <summary>
/// Accepts any object, so value types passed in are boxed.
/// </summary>
internal interface IVisitorSink
{
    void Accept(object value);
}

/// <summary>
/// Initialize receives an edit session, a page source and glyph info together. Draw, DrawIfVisible
/// and Run take no arguments, so what they work on has to come from state the implementation
/// already holds.
/// </summary>
internal interface IRenderPipeline
{
    void Initialize(IEditSession session, PageSource source, GlyphInfo glyph);

    void DrawIfVisible();

    void Draw();

    void Run();
}

internal interface IStyleApplier
{
    void Apply(lvl target);
}

internal interface IEventSink2
{
    void Notify(object sender);
}

/// <summary>
/// Predicate over a whole text and one character; any method or lambda with this shape fits, for
/// example (t, c) =&gt; t.IndexOf(c) &gt;= 0.
/// </summary>
internal delegate bool CharFilter(string text, char character);

/// <summary>
/// Returns the result as a new string; strings are immutable, so the input text cannot be changed
/// in place.
/// </summary>
internal interface ITextTransform
{
    string Transform(string text);
}

internal interface IPageRenderer
{
    void Render(LinkElement link, IStyleStore styles);
}

/// <summary>
/// Factory that also carries IAttributeConverter and wij. It creates a ptr handler from an hxr
/// source, per-window diagnostics and navigator objects, and a console logger from a
/// System.IServiceProvider.
/// </summary>
internal interface IBrowserServices : IAttributeConverter, wij
{
    ptr CreateHandler(hxr source);

    IDiagnosticSink2 CreateDiagnostics(IWindow window);

    NavigatorObject CreateNavigator(IWindow window);

    IConsoleLogger CreateConsoleLogger(System.IServiceProvider services);
}

/// <summary>
/// Wraps one public non-generic Hashtable, which is null until a caller assigns it because no
/// initializer or constructor is declared. A Hashtable stores keys and values as object, so value
/// types are boxed and reads need casts, and it throws on a null key.
/// </summary>
internal sealed class PropertyBag
{
    public System.Collections.Hashtable Properties;
}

/// <summary>
/// The class constraint limits T to reference types; the interface adds a get/set pair for an
/// IRefSlot&lt;T&gt; on top of ICapacityBuffer&lt;T&gt;.
/// </summary>
internal interface ICollectionStore<T> : ICapacityBuffer<T> where T : class
{
    IRefSlot<T> GetSlot();

    void SetSlot(IRefSlot<T> slot);
}

/// <summary>
/// DomName binds the interface to the script-visible name CSSRuleList and its members to length and
/// item. The standard ComVisible(true) attribute exposes it to COM. It enumerates ICssRule both
/// generically and non-generically, so foreach works over it directly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSRuleList")]
[ComVisible(CompatibilityLevel.dcbk)]
internal interface ICssRuleList : System.Collections.Generic.IEnumerable<ICssRule>, System.Collections.IEnumerable
{
    /// <summary>
    /// Seen from script as length; there is no setter, so the count can change only through the
    /// implementation.
    /// </summary>
    [DomName("length")]
    int Length { get; }


    /// <summary>
    /// IndexerName("Item") fixes the CLR property name of the indexer, which reflection and other
    /// .NET languages see; script sees the member through DomName as item.
    /// </summary>
    [DomName("item")]
    [NullableHint]
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ICssRule this[int index] { get; }
}

/// <summary>
/// GetFontMap returns a dictionary keyed by DraneZo.Text.Font, so lookups depend on that type's
/// Equals and GetHashCode.
/// </summary>
internal interface IFontMapper
{
    void Map(IContentNode2 source, IContentNode2 target, IObjectNode owner);

    void Map(ResponseMessage source, ResponseMessage target);

    System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}

/// <summary>
/// Four compression choices numbered 0 to 3; None is 0, so a field of this type that was never
/// assigned reads as None.
/// </summary>
internal enum CompressionMode
{
    None = 0,

    RunLength = 1,

    Lzw = 2,

    Flate = 3
}

internal interface IColorSpaceHolder
{
    IReadyNotifier GetNotifier();

    void SetNotifier(IReadyNotifier notifier);
}

/// <summary>
/// Encodes a list of (string, ynh, string) triples into one string. One overload leaves the text
/// encoding to the implementation, and the other takes a System.Text.Encoding.
/// </summary>
internal interface ITextEncoder2
{
    string Encode(System.Collections.Generic.List<System.Tuple<string, ynh, string>> entries);

    string Encode(System.Collections.Generic.List<System.Tuple<string, ynh, string>> entries, System.Text.Encoding encoding);
}

/// <summary>
/// Returns a fixed-length array, so callers cannot grow the result in place.
/// </summary>
internal interface IDataSource
{
    ResponseMessage[] GetMessages();
}

/// <summary>
/// Tree node exposing its element, parent, children and metadata, and two IActivatable getters, one
/// plain and one named as a fallback.
/// </summary>
internal interface INodeTree2
{
    IDomElement GetElement();

    INodeTree2 GetParent();

    IActivatable GetActivatable();

    IMappedMetadata GetMetadata();

    System.Collections.Generic.List<INodeTree2> GetChildren();

    IActivatable GetFallbackActivatable();
}

/// <summary>
/// Width and height as ints, both 0 at construction; being a class, every holder of a reference
/// sees the same two fields.
/// </summary>
internal sealed class Dimensions2
{
    public int Width;

    public int Height;
}

internal interface IMeasurer2
{
    double Measure(INumberParser parser);
}

/// <summary>
/// Four line-end styles numbered 0 to 3; Flat is 0 and therefore the default.
/// </summary>
internal enum LineCap2
{
    Flat = 0,

    Round = 1,

    Square = 2,

    Triangle = 3
}

/// <summary>
/// Two-way direction switch; Compress is 0, so an unassigned value reads as Compress.
/// </summary>
internal enum TransformMode
{
    Compress = 0,

    Decompress = 1
}

/// <summary>
/// MoveTo takes a point as two doubles, Append adds an sjz segment, and Build returns an fjq.
/// </summary>
internal interface IPathBuilder2
{
    void MoveTo(double x, double y);

    void Append(sjz segment);

    fjq Build();
}

internal interface IOperatorSource
{
    dwk GetOperator();
}

/// <summary>
/// The in modifier makes T contravariant, so an IDistanceMetric&lt;object&gt; can be used where an
/// IDistanceMetric&lt;string&gt; is expected.
/// </summary>
internal interface IDistanceMetric<in T>
{
    double Distance(T first, T second);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.dcbg)]
internal interface IContentOwner
{
    gxn Content { get; }
}

/// <summary>
/// Same four names with the same numbers as CompressionMode, so casting between the two keeps the
/// name; for example, (CompressionKind)CompressionMode.Lzw is Lzw, value 2.
/// </summary>
internal enum CompressionKind
{
    None = 0,

    RunLength = 1,

    Lzw = 2,

    Flate = 3
}

/// <summary>
/// Generic converter that lists the result type first and the input second, the reverse of
/// Func&lt;T, TResult&gt;; Transform&lt;int, string&gt; takes a string and returns an int.
/// </summary>
internal delegate TResult Transform<TResult, TInput>(TInput input);

/// <summary>
/// Adds to IFlushable a Write for single nmy items and WriteTo, which writes into a Stream supplied
/// by the caller.
/// </summary>
internal interface IStreamWriter : IFlushable
{
    void WriteTo(System.IO.Stream stream);

    void Write(nmy item);
}

internal interface IPointSource
{
    ISizeInfo GetSize();

    void SetSize(ISizeInfo size);

    float GetScale();

    void SetScale(float scale);
}

/// <summary>
/// Text drawing state with get/set pairs for character and word spacing, horizontal scaling, font,
/// size, rendering mode, leading and rise, plus read access to a text matrix and a line matrix.
/// Through ICloneable, Clone returns object, so a copy needs a cast back to ITextState. The state
/// is also IDisposable.
/// </summary>
internal interface ITextState : ICursor, IListenerHost, System.ICloneable, IDisposable
{
    double GetCharacterSpacing();

    void SetCharacterSpacing(double spacing);

    double GetWordSpacing();

    void SetWordSpacing(double spacing);

    double GetHorizontalScaling();

    void SetHorizontalScaling(double scaling);

    IFontInfo GetFont();

    void SetFont(IFontInfo font);

    double GetFontSize();

    void SetFontSize(double size);

    DraneZo.Text.TextRenderingMode GetRenderingMode();

    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);

    double GetLeading();

    void SetLeading(double leading);

    double GetRise();

    void SetRise(double rise);

    IMatrix GetTextMatrix();

    IMatrix GetLineMatrix();

    object GetTag();

    void SetTag(object tag);

    /// <summary>
    /// Takes and returns an IMatrix; whether it also updates either stored matrix is up to the
    /// implementation.
    /// </summary>
    IMatrix Concatenate(IMatrix matrix);
}

internal interface IPageContext
{
    IStreamProcessor GetStreamProcessor();

    IBlobProcessor GetBlobProcessor();
}

/// <summary>
/// Toggle takes no argument, so to reach a specific state a caller reads IsOn first and calls
/// Toggle only when the state differs.
/// </summary>
internal interface IToggle
{
    bool IsOn();

    void Toggle();
}

/// <summary>
/// If BeginUpdate and EndUpdate are used as a bracket around Update calls, a try/finally keeps
/// EndUpdate running when Update throws.
/// </summary>
internal interface IBuffered
{
    void BeginUpdate();

    void Update(IBoxMetrics metrics);

    void EndUpdate();
}

internal interface IScorer<T>
{
    IDistanceMetric<T> GetMetric();

    double Score(woy<T> first, woy<T> second);
}

/// <summary>
/// Eighteen Resolve overloads. Each item type (xpr, qzj, tdj, uzm, mko, ghi, vka) has a form taking
/// IResolveTarget plus path and a form taking vcp plus path. xpr, uzm, mko and vka also have a form
/// taking vcp plus IStreamProvider2. The compiler picks the overload from the static argument
/// types, so an item held in a base-typed variable binds by that static type.
/// </summary>
internal interface IRenderResolver
{
    IResolvedItem Resolve(IResolveTarget target, xpr item, string path);

    IResolvedItem Resolve(vcp context, xpr item, string path);

    IResolvedItem Resolve(vcp context, xpr item, IStreamProvider2 provider);

    IResolvedItem Resolve(IResolveTarget target, qzj item, string path);

    IResolvedItem Resolve(vcp context, qzj item, string path);

    IResolvedItem Resolve(IResolveTarget target, tdj item, string path);

    IResolvedItem Resolve(vcp context, tdj item, string path);

    IResolvedItem Resolve(IResolveTarget target, uzm item, string path);

    IResolvedItem Resolve(vcp context, uzm item, string path);

    IResolvedItem Resolve(vcp context, uzm item, IStreamProvider2 provider);

    IResolvedItem Resolve(IResolveTarget target, mko item, string path);

    IResolvedItem Resolve(vcp context, mko item, string path);

    IResolvedItem Resolve(vcp context, mko item, IStreamProvider2 provider);

    IResolvedItem Resolve(IResolveTarget target, ghi item, string path);

    IResolvedItem Resolve(vcp context, ghi item, string path);

    IResolvedItem Resolve(IResolveTarget target, vka item, string path);

    IResolvedItem Resolve(vcp context, vka item, string path);

    IResolvedItem Resolve(vcp context, vka item, IStreamProvider2 provider);
}

internal interface IGraphicsState2
{
    void SetLineWidth(double width);

    void SetGeometry(IBoxGeometry geometry);

    mgm GetState();

    void Restore();

    dox GetClip();
}

/// <summary>
/// Returns separate fill and stroke PathData for the same xsp shape.
/// </summary>
internal interface IFilterSource
{
    PathData GetFillPath(xsp shape);

    PathData GetStrokePath(xsp shape);
}

internal interface IContentWriter
{
    void Write(mtr target, xdl layout, System.Collections.Generic.List<tb> items);
}

/// <summary>
/// Full and incremental save, each offered as a blocking call and as a Task-returning call with a
/// CancellationToken; awaiting the task brings out any exception thrown by the save.
/// </summary>
internal interface ISaveable : IDisposable
{
    void Save(DraneZo.SaveOptions options);

    void SaveIncremental(DraneZo.SaveOptions options);

    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);

    System.Threading.Tasks.Task SaveIncrementalAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}

/// <summary>
/// Splits on a whole string separator rather than a single character.
/// </summary>
internal interface ISplitter
{
    string[] Split(string text, string separator);
}

/// <summary>
/// Combines IObjectNode with IDisposable. It offers a raw GetStream and a GetDecodedStream, and a
/// Read that takes an explicit position besides buffer, offset and count. The two-argument Seek
/// uses System.IO.SeekOrigin, whose values are Begin, Current and End.
/// </summary>
internal interface IStreamSource2 : IObjectNode, IDisposable
{
    System.Collections.Generic.List<aaqv> GetEntries();

    IStyleMap GetResourceMap();

    IDomElement Seek();

    int Read(byte[] buffer, int offset, int count, int position);

    IDomElement Seek(long offset, SeekOrigin origin);

    Stream GetStream();

    Stream GetDecodedStream();
}

internal interface IShapeMatcher
{
    bool Match(IDocumentNode node, GlyphCode[] glyphs, GraphicsSink sink, dxv options);
}

/// <summary>
/// The token is Nullable&lt;CancellationToken&gt;, so callers may pass null, which is a distinct
/// value from CancellationToken.None; the Task&lt;string&gt; carries the result text.
/// </summary>
internal interface IAsyncSummarizer
{
    System.Threading.Tasks.Task<string> SummarizeAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}

/// <summary>
/// Image description with name, MIME type, path, stream and float resolution, plus two float
/// conversions; ComVisible(true) exposes it to COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.dcbk)]
internal interface IImageInfo
{
    string GetName();

    string GetMimeType();

    string GetPath();

    Stream GetStream();

    float GetResolution();

    float ToPercent(float value);

    float ToEms(float value);
}

/// <summary>
/// Seven token categories numbered 0 to 6. Each Description text equals its member name, so reading
/// it through reflection gives, for example, "EOF" for value 6.
/// </summary>
[kzn]
internal enum TokenKind
{
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,

    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,

    [System.ComponentModel.Description("Character")]
    Character = 2,

    [System.ComponentModel.Description("Comment")]
    Comment = 3,

    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,

    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,

    [System.ComponentModel.Description("EOF")]
    EOF = 6
}

/// <summary>
/// Three kinds numbered 0 to 2; Any is 0 and therefore the default.
/// </summary>
internal enum ContainerKind
{
    Any = 0,

    Block = 1,

    Flow = 2
}

/// <summary>
/// Loads from a file path or from an open Stream; GetBody returns the resulting IBodySource.
/// </summary>
internal interface IStreamLoader2
{
    IBodySource GetBody();

    void Load(string path);

    void Load(Stream stream);
}

/// <summary>
/// Three Create overloads that widen step by step: source alone, then source with gqt options, then
/// an xqv context, a name, the source and options.
/// </summary>
internal interface IFactory
{
    zwp Create(zsp source);

    zwp Create(zsp source, gqt options);

    zwp Create(xqv context, string name, zsp source, gqt options);
}

/// <summary>
/// Eight independent int fields, all 0 at construction: four outer sides, then four padding sides,
/// each group in left, top, right, bottom order.
/// </summary>
internal sealed class Margins
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int PaddingLeft;

    public int PaddingTop;

    public int PaddingRight;

    public int PaddingBottom;
}

/// <summary>
/// Width, color, style, radius and spacing are each a single int, and the dash pattern is a string.
/// </summary>
internal interface IBorderStyle
{
    int GetWidth();

    void SetWidth(int width);

    int GetColor();

    void SetColor(int color);

    int GetStyle();

    void SetStyle(int style);

    int GetRadius();

    void SetRadius(int radius);

    int GetSpacing();

    void SetSpacing(int spacing);

    string GetDashPattern();

    void SetDashPattern(string pattern);
}

/// <summary>
/// One character together with its glyph code, glyph data, a double advance, and an int index and
/// length.
/// </summary>
internal interface ICharSource2
{
    char GetChar();

    GlyphCode GetGlyphCode();

    qxr GetGlyphData();

    double GetAdvance();

    int GetIndex();

    int GetLength();
}

/// <summary>
/// Abstract encoder that turns an lyf source and a length into a byte array; the uint type rules
/// out negative lengths at compile time.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.dcbk)]
internal abstract class ByteCodec
{
    public abstract byte[] Encode(lyf source, uint length);
}

/// <summary>
/// Extends IShapeTransform and BrushPaint with three arrays: colors, float positions and float
/// blend factors.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.dcbk)]
internal interface IGlyphRun : IShapeTransform, BrushPaint
{
    IColorSource[] GetColors();

    float[] GetPositions();

    float[] GetBlendFactors();
}

internal interface INamed
{
    string GetName();
}

/// <summary>
/// Key, string value and a deleted flag for one entry.
/// </summary>
internal interface IRecord
{
    wkx GetKey();

    string GetValue();

    bool IsDeleted();
}

/// <summary>
/// Only getters, for x, y, width, height and dpi plus an IsEmpty test, so the contract itself
/// offers no way to change a value.
/// </summary>
internal interface ISizeInfo
{
    int GetX();

    int GetY();

    int GetWidth();

    int GetHeight();

    bool IsEmpty();

    int GetDpi();
}

/// <summary>
/// Enumerable collection that adds Add and Take; the contract does not say which end Take removes
/// from.
/// </summary>
internal interface IChain<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    void Add(T item);

    T Take();
}

/// <summary>
/// Values are consecutive integers and the type has no Flags attribute, so each value names one
/// state; 3 is NoExport.
/// </summary>
internal enum FieldFlags
{
    None = 0,

    ReadOnly = 1,

    Required = 2,

    NoExport = 3
}

/// <summary>
/// Contains tests a key as a bool, and Find returns the lkq for that key.
/// </summary>
internal interface IKeyLookup
{
    bool Contains(string key);

    lkq Find(string key);
}

/// <summary>
/// Arrays are reference types, so an array returned by Indices can be modified by the caller unless
/// the implementation hands out a copy.
/// </summary>
internal interface IIndexTable
{
    int[] Indices();

    void SetIndices(int[] indices);
}

internal interface IPageElements
{
    eet GetAnnotations();

    jei GetResources();

    System.Collections.Generic.List<yci> GetElements();

    ihp GetLayout();

    kmv GetContents();

    int GetPageNumber();
}

/// <summary>
/// Disposable scope with Begin and End, and GetStyle with or without a selector string.
/// </summary>
internal interface IResourceScope : IDisposable
{
    void Begin();

    ICssStyleDeclaration GetStyle();

    ICssStyleDeclaration GetStyle(string selector);

    void End();
}

/// <summary>
/// Try pattern: returns whether the exception was handled, and the language requires the out result
/// to be assigned on every return.
/// </summary>
internal interface IErrorHandler
{
    bool TryHandle(EmitContext context, System.Exception exception, out mml result);
}

/// <summary>
/// Has the sender-plus-arguments shape of .NET event handlers, but with IEventArgs2 as the argument
/// type.
/// </summary>
internal delegate void ProgressHandler(object sender, IEventArgs2 args);

/// <summary>
/// GetParent returns the same interface, so walking upward repeats GetParent. Each node also
/// exposes pages, a user password string, an encryption handler, a style map and named items.
/// </summary>
internal interface IObjectNode
{
    IObjectNode GetParent();

    IDocumentPages GetPages();

    string GetUserPassword();

    IEncryptionHandler GetEncryptionHandler();

    IStyleMap GetStyleMap();

    INamedItems GetNamedItems();
}

/// <summary>
/// Receives a mutable IList of aaak together with an ldb context; ComVisible(true) exposes it to
/// COM.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.dcbk)]
internal delegate void ItemsHandler(System.Collections.Generic.IList<aaak> items, ldb context);

/// <summary>
/// Unlike IToggle, this sets the state directly through SetEnabled(bool).
/// </summary>
internal interface IToggleFlag
{
    bool IsEnabled();

    void SetEnabled(bool enabled);
}

/// <summary>
/// Builds on INodeHolder with single-field and array access (GetField, GetFields, IsArray) and the
/// mutators AddField and SetValue.
/// </summary>
internal interface IXmpField : INodeHolder
{
    IStringTable GetStringTable();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool IsArray();

    void AddField(DraneZo.XmpField field);

    void SetValue(string value);
}

internal interface IFilterMatch
{
    bool Matches(fdv item);
}

/// <summary>
/// Looks up an hs by character through the indexer or Get, by position through GetAt, and also
/// gives a count and a default. GetCharacters maps an int code to a list of characters, so one code
/// can correspond to several characters.
/// </summary>
internal interface ICharIndexer
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    hs this[char character] { get; }

    int GetCount();

    hs GetDefault();

    hs Get(char character);

    hs GetAt(int index);

    System.Collections.Generic.IList<char> GetCharacters(int code);
}

internal interface ITypedValue
{
    int GetTypeCode();

    System.Type GetValueType();
}

internal interface IExporter
{
    void Export(Stream output);

    void ExportEntry(string name, string contentType, Stream output);
}

/// <summary>
/// A generic method, so the context passes through at its own type and a value-type context is not
/// boxed.
/// </summary>
internal interface IContextVisitor
{
    void Accept<TContext>(IValueHolder2 holder, IVisitor4<TContext> visitor, TContext context);
}

internal interface IShyTransform
{
    shy Apply(shy value);
}

/// <summary>
/// CreateChild returns another ITreeBuilder, so builders nest. Close takes flush and recursive
/// flags, and Find returns (djd, IToggleSink) pairs for a key.
/// </summary>
internal interface ITreeBuilder : IToggleSink, IDisposable
{
    ITreeBuilder CreateChild(qdu.qdv kind, bool inline, bool visible);

    System.Collections.Generic.IEnumerable<IToggleSink> GetChildren();

    IDataPackage GetPackage();

    void Close(bool flush, bool recursive);

    void SetBorder(BorderSide side);

    System.Collections.Generic.IEnumerable<System.Tuple<djd, IToggleSink>> Find(djd key);
}

/// <summary>
/// The abstract member is internal, so only classes in the same assembly can override it.
/// </summary>
internal abstract class ContentSource2
{
    internal abstract wst<IDataBlock> GetBlocks();
}

/// <summary>
/// CreateOptions takes four positional bools, so named arguments make call sites readable, for
/// example CreateOptions(flag1: true, flag2: false, flag3: false, flag4: true).
/// </summary>
internal interface IFlagsHolder
{
    cvp CreateOptions(bool flag1, bool flag2, bool flag3, bool flag4);

    void Reset();

    bool IsEmpty();

    bool IsModified();

    bool IsLocked();

    void Apply(pkf source);

    bool TryApply(System.Collections.Generic.Dictionary<string, NodeOptions> options);

    bool IsDirty();

    bool IsValid();
}

/// <summary>
/// Thirteen uint fields and one ushort. Under the default sequential layout for structs, Field05
/// sits at offset 16 and two padding bytes follow it, so Field06 starts at 20. The marshaled size
/// comes to 56 bytes rather than 54.
/// </summary>
internal struct RawHeader
{
    internal uint Field01;

    internal uint Field02;

    internal uint Field03;

    internal uint Field04;

    /// <summary>
    /// The only 16-bit member; its position in the list decides where the padding falls.
    /// </summary>
    internal ushort Field05;

    internal uint Field06;

    internal uint Field07;

    internal uint Field08;

    internal uint Field09;

    internal uint Field10;

    internal uint Field11;

    internal uint Field12;

    internal uint Field13;

    internal uint Field14;
}

/// <summary>
/// Exposes its entries as a List of strings; Recover, TrimTop and TrimBottom take no arguments and
/// act on that held state.
/// </summary>
internal interface ILogSink
{
    System.Collections.Generic.List<string> Log { get; }

    void Recover();

    void TrimTop();

    void TrimBottom();
}
