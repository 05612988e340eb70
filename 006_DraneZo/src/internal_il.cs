/*
 * Declares contracts for the rest of the program: interfaces, a few abstract classes, three small
 * field-only classes and int-backed enums, none with method bodies, so all behaviour lives in the
 * implementing types. The types connect only through their signatures. IDomCollection and IDomList
 * both extend IDomNode, and IDomNode hands them out from Classes() and Events(). INavigatorInfo
 * exposes an IPluginCollection, IResultSource builds on IScriptHost, and IHtmlWriter.Element takes
 * an IResourceLookup. Nothing here holds shared state or enforces an order of calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

/// <summary>
/// Every getter here has a matching Set method rather than a property, so implementations must keep
/// each pair consistent by hand. Because the interface also extends IDisposable, whoever creates an
/// instance is responsible for calling Dispose. Bounds and Margin share the pbv type, so the same
/// value shape describes both.
/// </summary>
internal interface IDocumentState3 : IDrawable2, IVisualSequence, IBlockSource2, System.IDisposable {
    int PageNumber();
    void SetPageNumber(int pageNumber);
    pbv Bounds();
    void SetBounds(pbv bounds);
    bool IsVisible();
    void SetVisible(bool visible);
    int Width();
    void SetWidth(int width);
    int Height();
    void SetHeight(int height);
    pbv Margin();
    void SetMargin(pbv margin);
}

/// <summary>
/// Exposes only read accessors and no setters, so the canvas, background, depth and transform a
/// renderer sees are fixed by whoever builds the context.
/// </summary>
internal interface IRenderContext {
    nrr Canvas();
    anc Background();
    int Depth();
    EncodingObject Transform();
}

internal interface IPageExporter {
    string Format();
    /// <summary>
    /// The exporter receives the whole DraneZo.Document plus an options object. Format() returns a
    /// string that callers can use to tell one exporter from another.
    /// </summary>
    void Export(DraneZo.Document document, syc options);
}

/// <summary>
/// Every member is a parameterless reader. Version() returns Nullable&lt;int&gt;, so a caller must
/// check HasValue before using it; null means no version was given.
/// </summary>
internal interface IDocumentOptions : IPageContainer, IPageFactory2 {
    kys Encryption();
    string Title();
    IDomCollection Properties();
    IRange2 Compression();
    System.Nullable<int> Version();
    string Author();
    string Subject();
    string Keywords();
    string Creator();
    IDocumentMetadata Security();
    string Producer();
}

/// <summary>
/// Supports two access paths: positional reads through Count() and GetString(long), and keyed reads
/// and edits through Lookup, Add and Remove. Both Count() and the index are long, so positions past
/// int.MaxValue can be expressed.
/// </summary>
internal interface IStringTable {
    long Count();
    string GetString(long index);
    string Lookup(string key);
    void Add(string key, string value);
    void Remove(string key);
    void Clear();
}

internal interface ITextPositionSource {
    /// <summary>
    /// Each tuple pairs a PointF with a string, so a caller walking Positions() gets the text and
    /// its location together in one item.
    /// </summary>
    System.Collections.Generic.IEnumerable<System.Tuple<System.Drawing.PointF, string>> Positions();
}

/// <summary>
/// Output goes to whatever TextWriter the caller passes in, so the same report can be sent to a
/// file, a string or the console.
/// </summary>
internal abstract class ReportWriter {
    public abstract void WriteTo(System.IO.TextWriter writer);
}

/// <summary>
/// Log is a get-only property returning a List&lt;string&gt;. Callers cannot replace the list, but
/// they can still add to or clear its contents through the reference.
/// </summary>
internal interface IUndoHistory {
    System.Collections.Generic.List<string> Log { get; }
    void Recover();
    void TrimTop();
    void TrimBottom();
}

internal interface IAnnotationTarget {
    /// <summary>
    /// Two overloads let an annotation be attached either by integer position or by name.
    /// </summary>
    void Attach(int index, lm annotation);
    void Attach(string name, lm annotation);
}

internal interface IFontReference : ktc {
    string Name();
}

/// <summary>
/// The values are fixed at 0 to 2. An uninitialised OutputProfile field therefore equals Pdf15,
/// because default(OutputProfile) is 0.
/// </summary>
internal enum OutputProfile : int {
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

internal interface IPointMapper {
    /// <summary>
    /// The caller supplies both the source and destination arrays, so the mapper writes results
    /// into caller-owned storage. Matrix() returns the coefficients as a plain float array.
    /// </summary>
    void Transform(float[] source, float[] destination);
    float[] Matrix();
}

internal interface IGlyphProvider {
    void Initialize(zvw source);
    /// <summary>
    /// Initialize takes the source before any lookups. GetGlyph has one overload that takes a font
    /// alone and one that takes a font and a char.
    /// </summary>
    ITextMetrics2 GetGlyph(zlr font);
    ITextMetrics2 GetGlyph(zlr font, char character);
}

internal interface IAnnotationFactory {
    [tnz(true)]
    NodeWalker Create(rry context);
    /// <summary>
    /// Clone returns the same interface type, so a copy can be handed out and used wherever the
    /// original is expected.
    /// </summary>
    IAnnotationFactory Clone();
}

internal interface IValueHolder3 {
    object Value();
}

internal interface IBinaryWriter : lcn {
    void WriteBlock(int tag, byte[] data);
}

/// <summary>
/// Entries can be reached by position through the indexer or by name through GetByName.
/// IndexerName("Item") fixes the name the indexer has in reflection and in languages other than C#.
/// </summary>
internal interface IPluginCollection {
    void Refresh(bool reloadPages);
    int Count();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    INodeList2 this[int index] { get; }
    INodeList2 GetByName(string name);
}

internal interface IValueConverter2 {
    wsq Convert(object value, zcq context);
}

internal interface IShapeBuilder {
    yx AddShape(ejc shape);
    yx AddShape(ejc shape, fgv style);
    yx AddShape(fmv parent, string name, ejc shape, fgv style);
}

/// <summary>
/// Counterclockwise is 0, so it is the value an unassigned RotationDirection holds.
/// </summary>
internal enum RotationDirection : int {
    Counterclockwise = 0,
    Clockwise = 1,
}

/// <summary>
/// Extending System.IServiceProvider obliges implementations to supply GetService(Type).
/// IDisposable makes the owner responsible for releasing the host.
/// </summary>
internal interface IServiceHost : System.IServiceProvider, System.IDisposable {
    EventInfo2 Services();
}

/// <summary>
/// Four getters work by integer index, and GetText also has an overload that looks up by name, so
/// text can be fetched either way.
/// </summary>
internal interface IResourceLookup {
    int Count();
    string GetName(int index);
    string GetDescription(int index);
    string GetPath(int index);
    string GetText(int index);
    string GetText(string name);
}

internal interface ILogSink2 {
    System.IO.TextWriter Writer();
}

/// <summary>
/// The Measure overloads cover a whole string or a slice given by start and length, each at a given
/// size. MeasureChar and MeasureIndex take a single character or an index instead. Red, Green and
/// Blue return short rather than byte.
/// </summary>
internal interface ITextStyle {
    string FontName();
    string Language();
    string Style();
    string Tag();
    string Name();
    ICharTable Paragraphs();
    FontMetricsObject Spacing();
    int Indent();
    rbi Border();
    anc Color();
    int Width();
    int Height();
    int Columns();
    int Rows();
    int Top();
    int Bottom();
    int Left();
    int Right();
    int Padding();
    int Gap();
    int Position();
    int Order();
    int Level();
    int Offset();
    int Weight();
    int Opacity();
    float Ratio();
    bool IsBold();
    bool IsItalic();
    bool IsUnderline();
    ktc Font();
    bool IsVisible();
    byte[] Data();
    short Red();
    short Green();
    short Blue();
    float Measure(string text, float size);
    float Measure(string text, int start, int length, float size);
    float MeasureChar(char character, float size);
    float MeasureIndex(int index, float size);
    float Fit(float width, float height);
    bool IsEmpty(string text);
    IsSerializer Apply(bool first, bool second);
    IsSerializer Apply(bool first);
    IDrawable GetLayer(int index);
}

internal interface ITextFinder {
    /// <summary>
    /// Find returns a string and an IStringList together in one Tuple. Replace reports its outcome
    /// as a bool.
    /// </summary>
    System.Tuple<string, IStringList> Find(string text, ReadContext context);
    bool Replace(IStringList items, IDocumentState2 state);
}

internal interface IPageFactory4 : koy, bvs {
    oju CreatePage(azm info);
    IBoxedValue CreateWrapper(IEventTarget target);
    NavigatorObject CreateSection(IEventTarget target);
    ConsoleObject Resolve(System.IServiceProvider services);
}

internal interface IContentSource3 {
    aagh Content();
}

/// <summary>
/// Delete, Move, Insert, Select and Update all take the same fjd change type, so one change object
/// type describes every edit kind. Attach and Detach register and remove cxl listeners.
/// </summary>
internal interface IDocumentEditor : IDrawingContext2 {
    void Initialize(vam source);
    void Delete(fjd change);
    void Move(fjd change);
    void Insert(fjd change);
    void Select(fjd change);
    void Update(fjd change);
    void Attach(cxl listener);
    void Detach(cxl listener);
}

/// <summary>
/// ComVisible(true) exposes this abstract class to COM. Encode takes the source together with an
/// explicit uint length and returns the encoded bytes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal abstract class PdfEncoder {
    public abstract byte[] Encode(xfy source, uint length);
}

internal interface IRenderSink {
    void Render(IPointLayout layout, msf target);
}

/// <summary>
/// Seven members, Kind0 to Kind6, each equal to the number in its name.
/// </summary>
internal enum ElementKind : int {
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
}

/// <summary>
/// The second Build overload adds a leading PathObject argument; otherwise it has the same
/// parameters as the first. Measure has the same parameter list as the shorter Build. Transform
/// returns an IEntityList rather than a FontResource.
/// </summary>
internal interface IPathBuilder {
    IEntityList Transform(IEntityList entities, IImageProcessor processor);
    FontResource Build(IEntityList entities, IImageProcessor processor, PageRenderInfo info);
    FontResource Build(PathObject path, IEntityList entities, IImageProcessor processor, PageRenderInfo info);
    FontResource Measure(IEntityList entities, IImageProcessor processor, PageRenderInfo info);
    void Reset();
}

internal interface IScaleCalculator {
    float Scale(float value);
}

internal interface IFlushable {
    void Flush();
}

/// <summary>
/// Blit takes a source rectangle, a destination rectangle and another IImageCanvas as the target.
/// Colors() returns a System.Drawing.Color array and Pixels() returns an ImageInfo. Because the
/// canvas is IDisposable, its owner must dispose it.
/// </summary>
internal interface IImageCanvas : System.IDisposable {
    int Width();
    int Height();
    float OffsetX();
    float OffsetY();
    hks Palette();
    System.Drawing.Color[] Colors();
    ImageInfo Pixels();
    void Fill(System.Drawing.Color color);
    void Blit(System.Drawing.Rectangle source, System.Drawing.Rectangle destination, IImageCanvas target);
    void Draw(System.Drawing.Rectangle bounds, IMatrixBase matrix);
    void Apply(fpj filter);
    ICipherParams Crop(bool horizontal, bool vertical);
}

/// <summary>
/// Each property carries a ScriptName attribute giving its camel-case script name: plugins,
/// mimeTypes and javaEnabled. All three are read-only.
/// </summary>
[Stable]
internal interface INavigatorInfo {
    [ScriptName("plugins")]
    IPluginCollection Plugins { get; }
    [ScriptName("mimeTypes")]
    IItemCollection2 MimeTypes { get; }
    [ScriptName("javaEnabled")]
    bool JavaEnabled { get; }
}

internal interface ILayoutEngine {
    PathObject Root();
    void Layout(ovs node, irb box);
    bool IsLaidOut(ovs node);
    irb GetBox(ovs node);
}

/// <summary>
/// Every method returns IBuilderChain, so calls can be chained. The new() constraints require each
/// type argument to have a public parameterless constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIUnknown)]
internal interface IBuilderChain {
    IBuilderChain Use<T>() where T : qiu, new();
    IBuilderChain Wrap<T>() where T : IFieldHandler, new();
    IBuilderChain Append<T>() where T : OperationBase, new();
}

/// <summary>
/// Fields are public and mutable. Until they are assigned, X and Y are 0 and Indices is null, so
/// readers must check Indices before using it.
/// </summary>
internal sealed class PagePosition : RunInfo {
    public int X;
    public int Y;
    public int[] Indices;
}

internal interface IFileSource {
    IAttributeStore File();
}

/// <summary>
/// Var is 0 and therefore the default value.
/// </summary>
internal enum DeclarationKind : int {
    Var = 0,
    Let = 1,
    Const = 2,
}

internal interface IVisitor {
    /// <summary>
    /// The predicate set and the context share the type argument TContext, so the compiler rejects
    /// a context that does not match its predicates.
    /// </summary>
    void Visit<TContext>(IServiceLocator locator, IPredicateSet<TContext> predicates, TContext context);
}

internal interface IPropertyHolder {
    object Property();
    void Bind(IPayloadReceiver receiver);
}

/// <summary>
/// The values rise in declaration order from Unlinked (0) to Evaluated (5), and an unassigned
/// ModuleStatus is Unlinked.
/// </summary>
internal enum ModuleStatus : int {
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}

/// <summary>
/// Children are reached by name through HasChild and GetChild, and by uint position through the
/// indexer, with Length() and SetLength(uint) giving the count. SetChild returns a bool.
/// </summary>
internal abstract class ObjectNode {
    public abstract bool HasChild(string name);
    public abstract ObjectNode GetChild(string name);
    public abstract bool SetChild(string name, bool value);
    public abstract bool IsEnabled();
    public abstract bool IsReadOnly();
    public abstract uint Length();
    public abstract void SetLength(uint length);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract ObjectNode this[uint index] { get; }
    public abstract object Value();
}

internal interface IEventSource {
    void Subscribe(System.Action<object> handler);
    void Unsubscribe(System.Action<object> handler);
}

/// <summary>
/// Find maps a float position to a pair made of an int and a zqb. Lookup takes that int form
/// directly.
/// </summary>
internal interface IRangeMapper {
    bool IsEmpty();
    zqb Lookup(int index);
    System.Tuple<int, zqb> Find(float position);
    float ValueAt(int index);
    float Normalize(float value);
}

/// <summary>
/// Plain int fields that start at 0 until set.
/// </summary>
internal sealed class ColorSample {
    internal int Hue;
    internal int Lightness;
    internal int Saturation;
}

/// <summary>
/// The ScriptName attributes give the interface the script name CSSImportRule and its members the
/// names href, media and styleSheet. All three members are read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSImportRule")]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ICssImportRule : ICssRule {
    [ScriptName("href")]
    string Href { get; }
    [ScriptName("media")]
    IStringList Media { get; }
    [ScriptName("styleSheet")]
    [mrg]
    ICssStyleSheet StyleSheet { get; }
}

internal interface IResultSource : IScriptHost, hrc {
    /// <summary>
    /// Result&lt;T&gt;() takes only a type argument and still returns object, so callers must cast
    /// the result themselves.
    /// </summary>
    object Result<T>();
    bool IsComplete();
}

internal interface IPageLayout : vqq {
    void AddBlock(iom block);
    void AddImage(vdk image);
    void AddTable(nur table);
    void Finish();
}

/// <summary>
/// The second Collect overload adds a Stack&lt;ITreeNode&gt; path, a sha item and an origin node to
/// the visitor and limit that the first overload takes. Filter takes a list of IRequestState and a
/// limit and returns a list of the same type.
/// </summary>
internal interface ITreeNode : ves {
    void AddChild(ITreeNode child);
    ITreeNode Parent();
    void Detach();
    wpj Owner();
    bool IsRoot();
    void SetExpanded(bool expanded);
    vuf Insert(vuf item);
    void Remove(vuf item);
    int Depth();
    int ChildCount();
    bool HasChildren();
    bool IsLeaf();
    void Traverse(ICursor<sha> cursor, niu visitor);
    bool HasIndex(int index);
    System.Collections.Generic.List<ITreeNode> GetChildren();
    bool IsEmptyNode();
    void Adopt(ITreeNode node);
    void SetChildren(System.Collections.Generic.List<ITreeNode> children);
    System.Collections.Generic.List<IRequestState> Collect(niu visitor, int limit);
    System.Collections.Generic.List<IRequestState> Filter(System.Collections.Generic.List<IRequestState> states, int limit);
    int Index();
    int Rank();
    bool IsExpanded();
    bool IsVisible();
    bool IsSelected();
    FilterInput Context();
    sha Resolve(sha item);
    void Refresh();
    bool CanExpand();
    bool CanCollapse();
    bool IsActive();
    System.Collections.Generic.List<IRequestState> Collect(niu visitor, int limit, System.Collections.Generic.Stack<ITreeNode> path, sha item, ITreeNode origin);
}

/// <summary>
/// Next() and Previous() both return IBidiNode, giving links in both directions. Link, IsLinked and
/// SetMarked let implementations change and query that state.
/// </summary>
internal interface IBidiNode : elu {
    IBidiNode Next();
    IBidiNode Previous();
    void Link(IBidiNode node);
    bool IsLinked();
    void SetMarked(bool marked);
}

internal interface IKeyedSetter {
    void Set(object value, string key);
}

/// <summary>
/// The constraint T : gts restricts which types a sink can accept, and the ChangeHandler&lt;T&gt;
/// passed to Submit must use the same T.
/// </summary>
internal interface IGenericSink<T> where T : gts {
    void Submit(ChangeHandler<T> handler);
}

internal interface IFormatter {
    string Format(object value, ips provider);
}

/// <summary>
/// Write and WriteLine use the buffer, index and count shape of TextWriter.Write(char[], int, int),
/// so a slice of a char array can be sent without copying it into a string.
/// </summary>
internal interface IHtmlWriter {
    void Open(ITextSource source);
    void Close();
    void Flush();
    void Attribute(string name, string value);
    void Style(string name, string value);
    void Text(string text);
    void Element(string name, string namespaceUri, string content, IResourceLookup resources);
    void Link(string rel, string href, string type);
    void Write(char[] buffer, int index, int count);
    void WriteLine(char[] buffer, int index, int count);
    void Comment(string text);
}

/// <summary>
/// Declaring ToString() here adds no new duty, because every class already inherits
/// object.ToString, which satisfies the member.
/// </summary>
internal interface IDomNode {
    IOutlineNode Document();
    void Append(IOutlineNode node);
    System.IO.Stream Stream();
    string Name();
    bool IsElement();
    bool IsText();
    bool IsComment();
    bool HasAttributes();
    bool IsReadOnly();
    bool IsEmpty();
    bool IsDisposed();
    bool IsDefault();
    bool IsHidden();
    bool IsNamespace();
    IRunCollection Attributes();
    ITextSpan Children();
    IRange2 Styles();
    IDomCollection Classes();
    IDomList Events();
    IObjectHolder Scripts();
    IFlaggable Links();
    IOutlineNode Value();
    INamedValue Parent();
    IntegerOperand Next();
    IDomNode Clone();
    PdfObjectType Owner();
    IPacketReader Namespace();
    string ToString();
}

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IRenderer {
    ICancellableRunner Render(ElementKind2 kind, IRenderContext2 context);
}

/// <summary>
/// GetColor, SetColor and the two-argument Apply take a bool stroke flag that selects one of two
/// colour or value slots. Save and Restore come as a pair, and BeginPath, EndPath and ClosePath
/// bracket path building.
/// </summary>
internal interface IGraphicsContext {
    IGraphicsState Surface();
    bool IsClipped();
    ITextStyler Pen();
    System.Drawing.RectangleF ClipBounds();
    System.Drawing.RectangleF VisibleBounds();
    void SetClipBounds(System.Drawing.RectangleF bounds);
    float Scale();
    jyt Font();
    void SetFont(jyt font);
    vom Brush();
    iml Matrix();
    void SetMatrix(iml matrix);
    jpo Format();
    void SetFormat(jpo format);
    char Separator();
    void SetSeparator(char separator);
    System.Drawing.PointF Location();
    void SetLocation(System.Drawing.PointF location);
    System.Drawing.PointF Origin();
    void SetOrigin(System.Drawing.PointF origin);
    void Reset();
    void Apply(bool stroke, float[] values);
    void Apply(float[] values);
    void DrawText(string text);
    void Translate(float x, float y);
    ColorRef GetColor(bool stroke);
    void SetColor(ColorRef color, bool stroke);
    void Save();
    void Restore();
    void BeginPath();
    void EndPath();
    void ClosePath();
    void Stroke();
    void SetFillRule(char rule);
    void Fill();
    void Clip(bool evenOdd, ndm path);
    void CurveTo(float x, float y, bool relative, bool smooth);
    void DrawCircle(float x, float y, float radius, bool fill);
    void LineTo(float x, float y);
    void DrawRect(float x, float y, float width, float height, bool fill);
    void DrawRoundRect(float x, float y, float width, float height, float radius, bool fill);
    void DrawPolygon(float[] points, bool fill);
    void DrawPolyline(float[] points, bool close);
    void DrawLine(float length, int direction, bool dashed);
    void SetPixel(int color, float x, float y);
    void DrawImage(int width, int height, int bitsPerComponent, byte[] data);
    void MoveTo(float x, float y);
    void Offset(int dx, int dy);
    nku Path();
    sad Gradient();
    void SetGradient(sad gradient);
    void AddListener(lyj listener);
    void RemoveListener(lyj listener);
    int Quality();
    void SetQuality(int quality);
    void SetDashes(float[] dashes);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    void SetItalic(bool italic);
    bool IsUnderline();
    void SetUnderline(bool underline);
    bool IsStrike();
    void SetStrike(bool strike);
    bool IsVisible();
    void SetVisible(bool visible);
    int Alpha();
    void SetAlpha(int alpha);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    float LineWidth();
    void SetLineWidth(float width);
    float MiterLimit();
    void SetMiterLimit(float limit);
    float DashOffset();
    void SetDashOffset(float offset);
    float Tolerance();
    void SetTolerance(float tolerance);
}

internal interface IAnnotationVisitor2 {
    void Visit(lml annotation, rry context, ywx writer);
    IAnnotationVisitor2 Clone();
}

/// <summary>
/// Count can be read and written directly through Count and SetCount, and Reset is a separate call.
/// </summary>
internal interface IResettable<T> where T : class {
    int Count();
    void SetCount(int count);
    void Reset();
}

internal interface IDocumentSource {
    qlw Document();
}

/// <summary>
/// Keys() returns Dictionary&lt;string, IDomNode&gt;.KeyCollection, and that type can only be built
/// from such a dictionary, so implementations must hold one. Several Get overloads take a default
/// value and a create flag. Find walks a path given as an array or as any enumerable of strings.
/// </summary>
internal interface IDomCollection : IDomNode, IExtendedNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable {
    System.Collections.Generic.ICollection<IDomNode> Values();
    System.Collections.Generic.Dictionary<string, IDomNode>.KeyCollection Keys();
    bool IsReadOnly2();
    IRunCollection Owner2();
    IDomNode Get(string key);
    IDomNode Get(IRange2 key);
    IDomNode Get(IRange2 key, IDomNode defaultValue, bool create);
    IDomNode Get(string key, IDomNode defaultValue, bool create);
    void Put(string key, IDomNode value);
    void Put(IRange2 key, IDomNode value);
    bool ContainsKey(string key);
    bool ContainsKey(IRange2 key);
    void Add(IRange2 key, IDomNode value);
    void Add(string key, IDomNode value);
    void Remove(string key);
    void Remove(IRange2 key);
    IDomNode Find(string[] path);
    IDomNode Find(System.Collections.Generic.IEnumerable<string> path);
    System.Collections.Generic.List<System.Collections.Generic.List<string>> Parse(string text);
}

internal interface IDrawingVisitor {
    void Visit(vux drawing);
}

internal interface IPathResolver {
    IPageRenderer3 Resolve(string path);
}

internal sealed class BoxedValue {
    public object Value;
}

internal interface IIndexBuffer {
    int[] Indices();
    void SetIndices(int[] indices);
}

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IRangeFactory {
    ICanvas Create(int width, int height);
}

/// <summary>
/// Insert takes the node first and the index second, the reverse of List&lt;T&gt;.Insert(index,
/// item). The indexer can both get and set, and is named Item for reflection and other languages.
/// ToList, Snapshot and Replace all work with List&lt;IDomNode&gt;.
/// </summary>
internal interface IDomList : IDomNode, System.Collections.Generic.IEnumerable<IDomNode>, System.Collections.IEnumerable, IExtendedNode {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IDomNode this[int index] { get; set; }
    int Count();
    void Add(IDomNode node);
    void AddRange(IDomNode[] nodes);
    void Insert(IDomNode node, int index);
    void Remove(IDomNode node);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IDomNode node);
    System.Collections.Generic.List<IDomNode> ToList();
    System.Collections.Generic.List<IDomNode> Snapshot();
    void Replace(System.Collections.Generic.List<IDomNode> nodes);
}

internal interface ICounter {
    int Value();
    void SetValue(int value);
}

internal interface IAttributeSource {
    /// <summary>
    /// GetAttributes returns all matches for a type and target. GetAttribute also takes a name and
    /// an inherit flag.
    /// </summary>
    System.Collections.Generic.IEnumerable<zpx> GetAttributes(System.Type type, object target);
    zpx GetAttribute(System.Type type, object target, string name, bool inherit);
}

/// <summary>
/// None is 0 and therefore the default.
/// </summary>
internal enum CompressionMethod : int {
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}

/// <summary>
/// Targets are named either by a uint id or by an ElementRef, and an optional IPathSegment can be
/// added. WriteAsync returns void, so callers get no Task to await and cannot observe when it
/// completes.
/// </summary>
internal interface IStreamWriter {
    void Write(IDocumentNode node, uint id);
    void Write(IDocumentNode node, uint id, IPathSegment segment);
    void Write(IDocumentNode node, ElementRef reference);
    void Write(IDocumentNode node, ElementRef reference, IPathSegment segment);
    void Write(IDocumentNode node, ElementRef reference, ElementInfo info, IPathSegment segment);
    void WriteAsync(IDocumentNode node, ElementRef reference, ElementInfo info, IPathSegment segment);
}

internal interface ITextTransform {
    string Transform(string text);
}

internal interface IValidator {
    bool IsValid();
    string Validate(string value);
}

/// <summary>
/// The collection enumerates kwc items and also extends kwc itself, and it adds an indexer keyed by
/// name.
/// </summary>
internal interface IAttributeCollection : IElementList, System.Collections.Generic.IEnumerable<kwc>, System.Collections.IEnumerable, INamespaceResolver, kwc, tuw {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    kwc this[string name] { get; }
}

/// <summary>
/// SRgbLinearInterpolation is 0 and therefore the default.
/// </summary>
internal enum GradientInterpolation : int {
    SRgbLinearInterpolation = 0,
    ScRgbLinearInterpolation = 1,
}

/// <summary>
/// Every member names its target by a string name plus an int id. The Number variants return double
/// and the others return object. Set and SetNumber both return a value. CallWithArgs passes its
/// arguments as an object array.
/// </summary>
internal interface IScriptHost {
    object Invoke(string name, int id, bool strict, bool construct);
    double InvokeNumber(string name, int id, bool strict);
    object Get(string name, int id, object defaultValue);
    double GetNumber(string name, int id, double defaultValue);
    double SetNumber(string name, int id, double value, bool strict);
    object Set(string name, int id, object value, bool strict);
    object Call(string name, int id, bool strict, bool construct, bool discard);
    double CallNumber(string name, int id, bool strict, bool construct);
    object CallWithArgs(string name, int id, object[] args);
    void Bind(IQueue<string> queue);
}
