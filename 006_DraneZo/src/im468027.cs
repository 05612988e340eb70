/*
 * Declares internal contracts for a document, rendering, font, signature and script layer:
 * interfaces, small field-only classes, abstract bases and enums. No member here has a body, so
 * nothing in the file holds shared state or enforces a call order; each contract leaves that to
 * its implementers. Several interfaces carry ScriptName attributes that pair members with
 * lowercase script-facing names, and ComVisible exposes some of them to COM. A using-alias makes
 * every Matrix in the file mean System.Drawing.Drawing2D.Matrix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;
using Matrix = System.Drawing.Drawing2D.Matrix;
/// <summary>
/// Maps a browsing context to the window that serves it; implementers must also satisfy zkh.
/// </summary>
internal interface IContentResolver : zkh {
    IWindow Resolve(BrowsingContext context);
}
/// <summary>
/// One-way callback: Notify returns nothing, so a listener cannot report a result back to its
/// caller.
/// </summary>
internal interface IListener {
    void Notify(IPaintable paintable);
}
/// <summary>
/// Joins message-list, indexed-sequence and Coordinate2 enumeration contracts with four positional
/// mqu slots; IsComplete's criterion is left to implementers.
/// </summary>
internal interface IFieldList : IMessageList, IItemSequence<Coordinate2>, IEnumerable<Coordinate2>, IEnumerable {
    mqu GetFirst();
    void SetFirst(mqu value);
    mqu GetSecond();
    void SetSecond(mqu value);
    mqu GetThird();
    void SetThird(mqu value);
    mqu GetFourth();
    void SetFourth(mqu value);
    bool IsComplete();
}
/// <summary>
/// Three independent boolean flags, each exposed as a getter/setter method pair rather than as a
/// property.
/// </summary>
internal interface IFlagSet {
    bool GetVisible();
    void SetVisible(bool value);
    bool GetEnabled();
    void SetEnabled(bool value);
    bool GetLocked();
    void SetLocked(bool value);
}
/// <summary>
/// Clone, Normalize, Simplify and Convert all return IScalarValue, so calls can be chained before
/// reading the result with one of the As methods.
/// </summary>
internal interface IScalarValue {
    short AsInt16();
    IScalarValue Clone();
    IScalarValue Normalize();
    IScalarValue Simplify();
    int AsInt32();
    float AsSingle();
    string AsString();
    string GetTypeName();
    IScalarValue Convert();
    bool AsBoolean();
    string ToDisplayString();
}
/// <summary>
/// Turns an arbitrary object into an ItemViewBase, on top of the IResolver6 contract.
/// </summary>
internal interface IValueConverter : IResolver6 {
    ItemViewBase Convert(object value);
}
/// <summary>
/// WithScale returns a settings object rather than void, so a scaled variant can be obtained in one
/// call; the edge, size, spacing and opacity values are separate float slots.
/// </summary>
internal interface IStyleSettings {
    IStyleSettings WithScale(float scale);
    int GetCount();
    string GetLabel();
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
    float GetSpacing();
    void SetSpacing(float value);
    float GetOpacity();
    void SetOpacity(float value);
    bool IsEnabled();
    void SetEnabled(bool value);
}
/// <summary>
/// Explicit values keep None as default(AliasingMode), so an unset field reads as None.
/// </summary>
internal enum AliasingMode : int {
    None = 0,
    Aliased = 1,
}
internal interface IItemEnumerator<T> : IReadyState, IFlushable4 {
    /// <summary>
    /// SpecialName sets the specialname metadata flag on GetState; C# callers still call it as an
    /// ordinary method.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    T GetState();
}
/// <summary>
/// Count is a method, not a property, and positions are plain ints for the indexer, Insert,
/// InsertRange and RemoveAt.
/// </summary>
internal interface IItemList {
    int Count();
    /// <summary>
    /// IndexerName pins the indexer's metadata name to Item, so other .NET languages see it under
    /// that name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ssn this[int index] {
        get;
        set;
    }
    IEnumerable<ssn> GetItems();
    void Insert(int index, ssn item);
    void InsertRange(int index, IEnumerable<ssn> items);
    void RemoveAt(int index);
}
/// <summary>
/// Read-only connectivity flag for the browser window object.
/// </summary>
[BrowserWindow]
internal interface INetworkStatus {
    /// <summary>
    /// Exposed to script under the name onLine; there is no setter, so script can only read it.
    /// </summary>
    [ScriptName("onLine")]
    bool OnLine {
        get;
    }

}
/// <summary>
/// Start, Attach and Stop are separate calls; the interface does not fix their order, so
/// implementers decide what calling Attach after Start means.
/// </summary>
internal interface ILifecycle {
    void Start();
    void Attach(IMeasurementSource source);
    void Stop();
}
/// <summary>
/// Holds IStringSource items reachable by index or at either end; Clone returns a new container
/// while CopyFrom fills this one from another.
/// </summary>
internal interface IShapeContainer {
    int GetIndex();
    bool IsActive();
    void SetActive(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    ObjectKind GetStyle();
    void SetStyle(ObjectKind value);
    void Add(IStringSource item);
    IStringSource GetFirstItem();
    IStringSource GetLastItem();
    IStringSource GetItem(int index);
    void Clear();
    IShapeContainer Clone();
    void CopyFrom(IShapeContainer source);
}
/// <summary>
/// Returns a single graphics path covering count items beginning at start.
/// </summary>
internal interface IRangeProvider2 {
    IGraphicsPath GetRange(int start, int count);
}
internal interface IInfoProvider {
    string GetName();
    um GetInfo();
    IStringFormatter2 GetData();
}
/// <summary>
/// Writes ints, indexed doubles and strings, then GetOutput hands back the accumulated result.
/// </summary>
internal interface IValueWriter {
    void WriteInt(int value);
    void WriteNumber(int index, double value);
    void WriteString(string value);
    pyv GetOutput();
}
/// <summary>
/// NoTag is 0, so a default TagKind means no tag.
/// </summary>
internal enum TagKind : int {
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}
/// <summary>
/// Per-glyph geometry addressed by index, plus whole-run queries such as GetPath, GetBounds and
/// GetExtent.
/// </summary>
internal interface IGlyphGeometry {
    GraphicsPath GetGlyphPath(int index);
    GraphicsPath GetOutlinePath(int index);
    RectangleF GetGlyphBounds(int index);
    IGlyphMetrics GetMetrics();
    int GetAdvance(int index);
    /// <summary>
    /// Takes a caller array along with start and count and also returns an int[], so callers should
    /// use the returned reference.
    /// </summary>
    int[] GetRangeCodes(int start, int count, int[] codes);
    PointF GetOrigin(int index);
    /// <summary>
    /// Same shape as GetRangeCodes but for float widths.
    /// </summary>
    float[] GetRangeWidths(int start, int count, float[] widths);
    /// <summary>
    /// Matrix resolves through this file's alias to System.Drawing.Drawing2D.Matrix, not to the
    /// DraneZo type of the same name.
    /// </summary>
    Matrix GetTransform(int index);
    GraphicsPath GetCurvePath(int index);
    RectangleF GetBounds();
    void SetOrigin(int index, PointF origin);
    void SetTransform(int index, Matrix transform);
    void SetHinted(int index, bool hinted);
    bool IsHinted(int index);
    int GetCount();
    GraphicsPath GetPath();
    /// <summary>
    /// Takes a point in float coordinates instead of a glyph index.
    /// </summary>
    GraphicsPath GetPathAt(float x, float y);
    RectangleF GetExtent();
    RectangleF GetBoundsFor(uhu target);
}
internal interface IFormatter {
    xdx Format(itu value);
}
/// <summary>
/// ComVisible(true) exposes this interface to COM clients.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.InterfaceIsIUnknown)]
internal interface ITextSerializable {
    /// <summary>
    /// Writes the object's text form to the writer it is given; the writer belongs to the caller.
    /// </summary>
    void WriteTo(TextWriter writer);
}
/// <summary>
/// GetLength returns an int, so lengths beyond int.MaxValue cannot be reported; Rewind and Clear
/// are separate operations.
/// </summary>
internal interface IStreamSource {
    Stream OpenStream();
    int GetLength();
    void Rewind();
    void Clear();
}
internal interface IFlushable3 {
    void Flush();
}
/// <summary>
/// Pairs a canvas with a renderer and returns the session that ties them together.
/// </summary>
internal interface IBinder {
    IStreamSession Bind(ICanvas canvas, IRenderer3 renderer);
}
/// <summary>
/// Append, AppendText and AppendChar add content, Reset and Clear are distinct, and Finish ends the
/// buffer; their exact differences belong to implementers.
/// </summary>
internal interface ITextBuffer {
    int GetLength();
    int GetPosition();
    void Reset();
    void Clear();
    void Append(string text);
    void AppendText(string text);
    void AppendChar(char value);
    void Finish();
}
/// <summary>
/// GetItems returns a List&lt;INode2&gt;, a mutable type, alongside explicit Add and Remove calls.
/// </summary>
internal interface IItemStore {
    List<INode2> GetItems();
    void Add(INode2 item);
    void Remove(INode2 item);
    void Notify(IDispatcher2 dispatcher);
}
/// <summary>
/// Plain holder: First and Second are untyped objects and Index defaults to 0 until set.
/// </summary>
internal sealed class ItemPair {
    public object First;
    public object Second;
    public int Index;
}
internal interface IEntryWriter {
    /// <summary>
    /// WriteEntry and AppendEntry share one signature and differ only in name.
    /// </summary>
    void WriteEntry(string key, string value, ITextStyle style);
    void AppendEntry(string key, string value, ITextStyle style);
}
internal interface IPropertyFormatter {
    string Format(object value);
    /// <summary>
    /// Returns the jrj used for serialization alongside the string Format.
    /// </summary>
    jrj GetSerializer();
}
/// <summary>
/// HasEntries and GetKeys read the table; Register files a list of entries under a key.
/// </summary>
internal interface IResourceTable2 {
    bool HasEntries();
    string[] GetKeys();
    void Register(string key, List<aub> entries);
}
/// <summary>
/// Two public arrays that stay null until assigned; nothing in this class ties their lengths
/// together.
/// </summary>
internal sealed class GlyphTable : KeyedListBase {
    public ushort[] Codes;
    public tin[] Entries;
}
internal interface IFontResolver {
    aiy ResolveFont(string name);
}
/// <summary>
/// Untyped value slot on top of the IDocumentNode2 contract.
/// </summary>
internal interface IValueHolder : IDocumentNode2 {
    object GetValue();
    void SetValue(object value);
}
/// <summary>
/// Vertical metrics as floats, plus the character to fall back to.
/// </summary>
internal interface IMetricsSource {
    float GetAscent();
    char GetDefaultChar();
    float GetDescent();
}
internal interface ITransformer {
    /// <summary>
    /// Takes a Dispatcher and returns a Dispatcher, which may or may not be the same instance.
    /// </summary>
    Dispatcher Transform(Dispatcher dispatcher);
}
/// <summary>
/// Auto is 0, so an unset filter field means Auto; the other values name image compression schemes
/// such as RLE, Flate, LZW with predictors, and JPEG.
/// </summary>
internal enum ImageFilter : int {
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
internal interface IFontFactory {
    /// <summary>
    /// Creating a font by name returns an IFieldValidator, as declared.
    /// </summary>
    IFieldValidator CreateFont(string name);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal interface IEventChain {
    /// <summary>
    /// Subscribe returns IEventChain, so several configure callbacks can be chained in one
    /// expression.
    /// </summary>
    IEventChain Subscribe(System.Action<ILoggingConfigurable> configure);
}
internal interface IResourceReader {
    /// <summary>
    /// Opens the resource as an fcs, with separate stream, size and readiness queries.
    /// </summary>
    fcs OpenResource();
    Stream GetStream();
    int GetSize();
    bool IsReady();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal abstract class ContentFilterBase {
    public abstract bool Accepts(IFieldSet fields);
}
/// <summary>
/// Public fields exposing a document and its resources; both are null until assigned.
/// </summary>
internal abstract class StyleSheetBase : odm {
    public npl Document;
    public INodeVisitor Resources;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSValueList")]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal interface ICssValueList {
    [ScriptName("length")]
    int Length {
        get;
    }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [ScriptName("item")]
    ConvertedType this[int index] {
        get;
    }

}
internal interface IPageProcessor {
    /// <summary>
    /// Processes one page with its operator collection and resources passed together.
    /// </summary>
    void Process(Page page, OperatorCollection operators, Resources resources);
}
internal interface IAnnotationBuilder {
    List<kan> Build(List<IPaintSource> sources, IMeasurable measurable);
}
internal interface ISignatureOptions {
    /// <summary>
    /// Digest algorithm and sign hash are read-write; reason, location and the enabled flag are
    /// read-only here.
    /// </summary>
    DigestHashAlgorithm GetDigestAlgorithm();
    void SetDigestAlgorithm(DigestHashAlgorithm algorithm);
    string GetReason();
    string GetLocation();
    bool IsEnabled();
    SignHash GetSignHash();
    void SetSignHash(SignHash signHash);
    /// <summary>
    /// Reads OCSP responses from a password-protected stream; each outer entry holds a list of raw
    /// byte arrays.
    /// </summary>
    System.Collections.Generic.IList<List<byte[]>> GetOcspResponses(System.IO.Stream stream, string password, OcspSettings settings);
    /// <summary>
    /// Returns success as a bool and writes details to result; the overload below validates against
    /// an explicit X509Certificate2 instead.
    /// </summary>
    bool Validate(byte[] data, ValidationOptions options, out ValidationResult result);
    bool ValidateWithCertificate(byte[] data, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, ValidationOptions options, out ValidationResult result);
    SignatureAlgorithmInfo GetAlgorithmInfo();
}
/// <summary>
/// Margin values as IntegerValue2 for the four edges plus inner, outer and middle, with a PdfArray
/// mode.
/// </summary>
internal interface IPageMargins : IDrawingContext, IDocumentNode2, IDocumentNode {
    IntegerValue2 GetTop();
    IntegerValue2 GetBottom();
    void SetTop(IntegerValue2 value);
    PdfArray GetMode();
    void SetMode(PdfArray value);
    IntegerValue2 GetLeft();
    void SetLeft(IntegerValue2 value);
    IntegerValue2 GetRight();
    void SetRight(IntegerValue2 value);
    IntegerValue2 GetInner();
    void SetInner(IntegerValue2 value);
    IntegerValue2 GetOuter();
    void SetOuter(IntegerValue2 value);
    IntegerValue2 GetMiddle();
    void SetMiddle(IntegerValue2 value);
}
internal interface IStreamParser {
    /// <summary>
    /// Both overloads take a base URI and options; one reads a stream and the other a string
    /// already in memory.
    /// </summary>
    yjy Parse(System.IO.Stream stream, string baseUri, kdh options);
    yjy Parse(string content, string baseUri, kdh options);
}
/// <summary>
/// Center is 0 and therefore the default edge style.
/// </summary>
internal enum EdgeStyle : int {
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
/// <summary>
/// Link holder with untyped Previous and Next references and an Index that defaults to 0.
/// </summary>
internal sealed class LinkedSlot {
    public object Previous;
    public object Next;
    public int Index;
}
internal interface IUintSource {
    uint[] GetCodes();
}
internal interface IFilterSource {
    FoundItem GetSource();
    /// <summary>
    /// Returns a function mapping an item to the strings it can be searched by.
    /// </summary>
    Func<object, IEnumerable<string>> GetSearchKeys();
}
internal interface IListenerRegistry {
    /// <summary>
    /// Adds and removes LogHandler instances; how duplicate adds behave is up to implementers.
    /// </summary>
    void AddHandler(LogHandler handler);
    void RemoveHandler(LogHandler handler);
}
internal interface IInterpolator {
    /// <summary>
    /// Takes only the two endpoints; there is no fraction parameter, so the position between them
    /// is not a parameter of this call.
    /// </summary>
    double Interpolate(double start, double end);
}
internal interface IPropertyWriter {
    /// <summary>
    /// Each value goes in with an important flag; SetValues passes a list together with a
    /// ConvertedType.
    /// </summary>
    void SetValue(string name, IScalarValue value, bool important);
    void SetValues(string name, List<IScalarValue> values, bool important, ConvertedType type);
    void SetFlag(string name, bool value);
}
internal abstract class RenderOperation {
    /// <summary>
    /// Apply is internal abstract, so only derived classes inside this assembly can implement it.
    /// </summary>
    internal abstract void Apply(Writer writer, bool flag);
}
/// <summary>
/// Converts values between host and script form and reads, writes, calls and splices script
/// objects; Get and Lookup have overloads keyed by IMarginSet, index and name.
/// </summary>
internal interface IScriptBridge {
    object Get(IMarginSet key);
    object ToHost(object value);
    object ToScript(object value);
    object CreateUndefined();
    object CallFunction(ISelectorList function, IMarginSet target, IMarginSet arguments, yhm options);
    bool IsCallable(object value);
    void Assign(object target, object value);
    object Lookup(object target, object key);
    object Clone(object value);
    int GetLength(object value);
    object Lookup(IMarginSet target, object key);
    object Get(int index, IMarginSet key);
    object Get(int index, IMarginSet key, string name);
    object Get(int index, string name);
    int GetSize(object value);
    void SetIndex(object target, int index);
    string ToText(object value);
    void SetProperty(object target, string name);
    IMarginSet GetHandle(object value);
    void Bind(object target, IMarginSet first, IMarginSet second);
    int GetIdentity(object value);
    int GetHashValue(object value);
    object GetItem(object target, int index);
    void SetItem(object target, int index, object value);
    object ReadSlot(object target, int index);
    int GetTypeCode(object value);
    object Resolve(object value);
    void Transfer(object source, object target);
    int GetRank(object value);
    void SetRank(object target, int rank);
    void Splice(object target, int start, int count, object items);
}
internal interface IRenderTarget {
    brt<IDataBlock> GetBlocks();
    ViewportRenderer GetPen();
    eiv GetBrush();
    rte GetTextState();
    fvm GetTransform();
    cnx GetClip();
    nje GetPaint();
    mce GetImage();
    znk GetLayer();
    PointF GetPosition();
    /// <summary>
    /// relative chooses whether x and y are offsets from the current position or absolute values.
    /// </summary>
    void MoveTo(float x, float y, bool relative);
    void Reset();
}
/// <summary>
/// Text source that must be disposed once its text has been read.
/// </summary>
internal interface ITextSource : Point2, System.IDisposable {
    string GetText();
}
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.InterfaceIsIUnknown)]
internal interface ICanvasGradient {
    /// <summary>
    /// Script name addColorStop; takes the stop offset as a double and the colour as a string.
    /// </summary>
    [ScriptName("addColorStop")]
    void AddColorStop(double offset, string color);
}
internal interface IBlockParser {
    List<IPaintSource> ParseBlocks(kcv source);
}
/// <summary>
/// One Visit overload per node type, each returning object; C# picks the overload from the
/// argument's static type at compile time.
/// </summary>
internal interface INodeVisitor2 {
    object Visit(ldq node);
    object Visit(ofr node);
    object Visit(ufn node);
    object Visit(gff node);
    object Visit(vrf node);
    object Visit(fqk node);
    object Visit(IdentifierNode node);
    object Visit(rec node);
    object Visit(fur node);
    object Visit(ksg node);
    object Visit(xyj node);
    object Visit(ena node);
    object Visit(qeb node);
}
/// <summary>
/// Sha1 is 0 and so the default DigestKind; the other values are explicit.
/// </summary>
internal enum DigestKind : int {
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}
/// <summary>
/// Same overload scheme as the visitor above, but Accept returns nothing.
/// </summary>
internal interface IElementAcceptor {
    void Accept(jnx element);
    void Accept(ywq element);
    void Accept(uzo element);
    void Accept(tcs element);
    void Accept(ruh element);
    void Accept(lls element);
    void Accept(gyr element);
    void Accept(zhb element);
    void Accept(yhf element);
}
internal interface IQueryResult {
    IList<ElementFilterBase> GetItems();
}
internal interface IQueryHandle : hgv, System.IDisposable {
    /// <summary>
    /// Runs a query string and returns a ContentStream; the handle must be disposed afterwards.
    /// </summary>
    ContentStream Execute(string query);
}
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal interface XPathEvaluator {
    [ScriptName("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNSResolver resolver);
    [ScriptName("createNSResolver")]
    IXPathNSResolver CreateNSResolver(Node2 node);
    [ScriptName("evaluate")]
    IXPathResult Evaluate(string expression, Node2 contextNode, IXPathNSResolver resolver, mpd type, object result);
}
/// <summary>
/// Clone and the With methods return FontBase values instead of changing this one; Matrix here is
/// the System.Drawing type.
/// </summary>
internal interface IFontInfo {
    System.Collections.Generic.Dictionary<string, IMetricsSource> GetMetrics();
    string[] GetFontNames();
    string GetFamilyName();
    int GetGlyphCount();
    string GetStyleName();
    int GetUnitsPerEm();
    Font GetFont();
    float GetSize();
    FontStyle GetStyle();
    Matrix GetTransform();
    FontBase Clone();
    FontBase WithSize(float size);
    FontBase WithSizeAndStyle(float size, FontStyle style);
    FontBase WithStyle(FontStyle style);
    FontBase WithTransform(Matrix transform);
    float GetCharWidth(char value);
    GraphicsPath GetCharPath(char value, float x, float y);
}
internal interface IIndexChecker {
    bool IsValidIndex(int index);
}
internal sealed class NodeInfo {
    public string Name;
    public System.Collections.Generic.Dictionary<string, string> Attributes;
}
internal interface IUnitConverter {
    oub ToUnits(float value);
}
internal interface IChecksum {
    int GetLength();
    byte[] GetBytes();
}
/// <summary>
/// The in modifier makes this contravariant: a validator of a base IPairAccessor type can stand in
/// for one of a derived type.
/// </summary>
internal interface IValidator<in T> where T : IPairAccessor {
    void ValidateAll(T[] items);
}
internal interface IFilterer {
    IBinaryReader Apply(hif filter, IBinaryReader reader);
}
/// <summary>
/// Restricted to reference types; subclasses supply the current item and a membership test.
/// </summary>
internal abstract class ProviderBase<T> : ICursor<T> where T : class {
    public abstract T GetCurrent();
    public abstract bool Contains(T item);
}
/// <summary>
/// Save/Restore and BeginGroup/EndGroup are separate calls, so any nesting depth is tracked by the
/// implementer.
/// </summary>
internal interface IGraphicsContext {
    void Translate(float x, float y);
    void Save();
    void DrawString(pjd font, float size, FontStyle style, string text);
    void Restore();
    void BeginGroup(string name);
    void EndGroup();
    void DrawText(RectangleF bounds, ColorValue color, string text);
    void DrawImage(IRasterImage image, string name);
}
internal interface IBinding {
    void Attach(igz target);
    string GetName();
}
internal interface IStreamCapabilities {
    bool CanRead();
    bool CanWrite();
    bool CanSeek();
    bool IsOpen();
    object GetState();
    string GetId();
    Stream OpenStream();
}
internal interface ILayerStack {
    /// <summary>
    /// Push takes a visibility flag; Insert and Remove take only the layer.
    /// </summary>
    void Push(IFontInfo3 layer, bool visible);
    void Insert(IFontInfo3 layer);
    void Remove(IFontInfo3 layer);
    void Clear();
}
internal interface IIterable<T> : IMetadataProvider {
    /// <summary>
    /// Returns the project's IItemEnumerator&lt;T&gt; rather than
    /// System.Collections.Generic.IEnumerator&lt;T&gt;.
    /// </summary>
    IItemEnumerator<T> GetEnumerator();
}
internal interface IProcessor {
    void Process(uj item);
    StyleDeclaration Transform(HtmlElement element, StyleDeclaration declaration);
}
internal interface IPixelBuffer : IProxyLink, ISceneElement, System.IDisposable, IElementSource {
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    /// <summary>
    /// Replaces the buffer content from any sequence of IProxyTarget values.
    /// </summary>
    void SetData(System.Collections.Generic.IEnumerable<IProxyTarget> data);
}
internal interface IScaleFrame : IProxyLink, ISceneElement, System.IDisposable {
    float GetScale();
    void SetScale(float value);
    /// <summary>
    /// The offset is an immutable Tuple&lt;float, float&gt;, so changing it means setting a new
    /// tuple.
    /// </summary>
    System.Tuple<float, float> GetOffset();
    void SetOffset(System.Tuple<float, float> value);
}
/// <summary>
/// Int fields default to 0 and impose no 0-255 range.
/// </summary>
internal sealed class RgbValue {
    internal int Red;
    internal int Green;
    internal int Blue;
}
internal interface IShapeFactory {
    /// <summary>
    /// SetStyleSheet supplies the holder; Create builds an ITextStyle2, optionally for a given
    /// index.
    /// </summary>
    void SetStyleSheet(IStyleSheetHolder holder);
    ITextStyle2 Create(deh source);
    ITextStyle2 Create(deh source, int index);
}
internal abstract class NamedRenderOperation : RenderOperation {
    internal abstract string GetName();
}
internal interface IShapeVisitor {
    void Visit(cvm shape);
    void Visit(abby shape);
    void Visit(cmw shape);
    void Visit(zsi shape);
    void Visit(hwy shape);
    void Visit(plx shape);
    void Visit(spi shape);
    void Visit(azu shape);
    void Visit(qyh shape);
    void Visit(nao shape);
    void Visit(yno shape);
}
internal interface IStrokeStyle {
    void Apply(IShapeState state, IMeasureProvider provider);
    void SetWidth(double value);
    void SetMiterLimit(double value);
    double GetWidth();
    double GetMiterLimit();
    double GetDashOffset();
}
/// <summary>
/// Values run explicitly and consecutively from 0 to 28, so stored or switched integers stay stable
/// only while this numbering is kept.
/// </summary>
internal enum DataFormat : int {
    ATTR_UBYTE = 0,
    ATTR_UINT16 = 1,
    EMBEDDED_DATA = 2,
    EMBEDDED_DATA_BYTE = 3,
    REAL32 = 4,
    REAL32_ARRAY = 5,
    REAL32_BOX = 6,
    REAL32_XY = 7,
    SBYTE = 8,
    SINT16 = 9,
    SINT16_ARRAY = 10,
    SINT16_BOX = 11,
    SINT16_XY = 12,
    SINT32 = 13,
    SINT32_ARRAY = 14,
    SINT32_BOX = 15,
    SINT32_XY = 16,
    UBYTE = 17,
    UBYTE_ARRAY = 18,
    UBYTE_BOX = 19,
    UBYTE_XY = 20,
    UINT16 = 21,
    UINT16_ARRAY = 22,
    UINT16_BOX = 23,
    UINT16_XY = 24,
    UINT32 = 25,
    UINT32_ARRAY = 26,
    UINT32_BOX = 27,
    UINT32_XY = 28,
}
internal sealed class RecordHeader {
    public int Signature;
    /// <summary>
    /// Size is a long while Offset and Length are ints, so only Size can hold values above
    /// int.MaxValue.
    /// </summary>
    public long Size;
    public int Offset;
    public int Length;
    public int Reserved;
    public int Version;
    public int Checksum;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("XPathNSResolver")]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal interface IXPathNSResolver {
    /// <summary>
    /// Script name lookupNamespaceURI; maps a prefix to a namespace URI string.
    /// </summary>
    [ScriptName("lookupNamespaceURI")]
    string LookupNamespaceURI(string prefix);
}
internal interface IWeightedList {
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IDrawingContext this[long index] {
        get;
    }
    int[] GetWeights();
    IDrawingContext GetCurrent();
    void Add(IDrawingContext item);
    void RemoveAt(int index);
    void Clear();
}
internal interface IDocumentNode {
    IDocumentNode GetRoot();
    IContentBuilder GetParent();
    string GetName();
    /// <summary>
    /// Children come back as SearchOptions, as declared.
    /// </summary>
    SearchOptions GetChildren();
    IObjectDictionary GetMetadata();
    IPropertyBag2 GetSettings();
}
internal interface ICounter {
    int GetCurrent();
    /// <summary>
    /// Advance moves by step and returns an int.
    /// </summary>
    int Advance(int step);
}
[Scriptable]
[ScriptName("DOMRect")]
internal interface IDOMRect : IRectReadOnly {
    [ScriptName("x")]
    double X {
        get;
        set;
    }
    [ScriptName("y")]
    double Y {
        get;
        set;
    }
    [ScriptName("width")]
    double Width {
        get;
        set;
    }
    [ScriptName("height")]
    double Height {
        get;
        set;
    }

}
internal interface IItemCollection {
    object GetValue();
    object GetSource();
    IList<IValueHolder5> GetEntries();
    void SetEntries(IList<IValueHolder5> entries);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.InterfaceIsIInspectable)]
internal interface IConditionalProcessing {
    /// <summary>
    /// Three read-only qfx lists exposed to script as requiredFeatures, requiredExtensions and
    /// systemLanguage.
    /// </summary>
    [ScriptName("requiredFeatures")]
    qfx RequiredFeatures {
        get;
    }
    [ScriptName("requiredExtensions")]
    qfx RequiredExtensions {
        get;
    }
    [ScriptName("systemLanguage")]
    qfx SystemLanguage {
        get;
    }

}
