/// <summary>
/// Declares the interfaces, enums, small data holders, abstract bases and one delegate that other
/// parts of the program implement and pass around. No member here has a body, so all behavior lives
/// in the implementers. Several declarations use each other: IStackFrame pushes and pops ParseEvent
/// objects, IErrorLogger takes an ILocationInfo to mark where a problem arose, IItemCollection3
/// accepts an IErrorVisitor, IStrokeSettings applies itself to an IPathBuilder2, and ICssMarginRule
/// extends ICssRule. ComVisible(true) exposes the marked interfaces to COM, and each DomName
/// attribute pairs a C# member with the DOM name in its string, which can differ from the C# name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomName("ChildNode")]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IChildNode {
    /// <summary>
    /// Remove takes no arguments and returns nothing, so callers can only see its effect through
    /// other members or state.
    /// </summary>
    [DomName("remove")]
    void Remove();
}

/// <summary>
/// Attach and Detach take the same SubscriptionTarget type. The contract does not say what happens
/// when a target is attached twice or detached without having been attached, so callers should not
/// rely on either case.
/// </summary>
internal interface ISubscriber {
    void Attach(SubscriptionTarget target);
    void Detach(SubscriptionTarget target);
}

/// <summary>
/// IsActive and IsComplete are separate queries, so the contract alone does not rule out a machine
/// reporting both or neither; GetCurrentState returns the MachineState itself.
/// </summary>
internal interface IStateMachine {
    void Reset();
    bool IsActive();
    bool IsComplete();
    MachineState GetCurrentState();
}

internal interface IStringMatcher {
    /// <summary>
    /// Matches takes start and length alongside the text, so a caller can test part of a string
    /// without cutting a substring first; whether start plus length must stay within text is left
    /// to the implementer.
    /// </summary>
    bool Matches(string text, string pattern, string flags, MatchOptions options, int start, int length);
}

/// <summary>
/// Each getter for the first, last and parent node has a matching Has query, so callers can check
/// whether the node is present before reading it.
/// </summary>
internal interface IDocumentHandler : IDocumentNode5, IDocumentNodeBase {
    int ProcessItem(int index, ItemProcessor processor);
    void SetOwner(DocumentOwner owner);
    DocumentTreeNode GetFirstNode();
    bool HasFirstNode();
    DocumentTreeNode GetLastNode();
    bool HasLastNode();
    DocumentTreeNode GetParentNode();
    bool HasParentNode();
    DocumentNodeSequence GetChildNodes();
    DocumentNodeSequence GetSiblings();
    DocumentNodeSequence GetAncestors();
}

/// <summary>
/// Extends IMerger, so every wrapper also carries IMerger's members; Wrap accepts any object.
/// </summary>
internal interface IValueWrapper : IMerger {
    WrappedValue Wrap(object value);
}

/// <summary>
/// Gives a position as a line, a column, the source name and its full text; every logging method on
/// IErrorLogger that takes a location receives one of these.
/// </summary>
internal interface ILocationInfo {
    int GetLine();
    int GetColumn();
    string GetSourceName();
    string GetSourceText();
}

/// <summary>
/// Default is 0, so an unset ImageKind field reads as Default.
/// </summary>
internal enum ImageKind : int {
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}

/// <summary>
/// Both this interface and IFlushable3 declare only a parameterless Flush, so a class implementing
/// both satisfies them with one public Flush unless it implements either one explicitly.
/// </summary>
internal interface IResettable2 {
    void Flush();
}

internal interface IFilterable {
    bool Accepts(FilterCandidate candidate);
}

/// <summary>
/// CreateLoader builds a ResourceLoader from a ContentItem, and CreateResource takes such a loader
/// together with a name and a node, so a loader from the first call can be passed to the second.
/// </summary>
internal interface IResourceFactory2 {
    IXPathEvaluator CreateResource(string name, DocumentNode2 node, ResourceLoader loader);
    ResourceLoader CreateLoader(ContentItem item);
}

/// <summary>
/// Extends IDisposable, so callers own each engine and should dispose it; both recognition methods
/// take an OcrLanguage and return the text as a string.
/// </summary>
internal interface IOcrEngine : System.IDisposable {
    string RecognizeStream(System.IO.MemoryStream stream, DraneZo.Ocr.OcrLanguage language);
    string RecognizeImage(System.Drawing.Image image, DraneZo.Ocr.OcrLanguage language);
}

internal interface IPathSetter {
    void SetPath(string path);
    void SetName(string name);
}

/// <summary>
/// PopFrame returns the ParseEvent type that PushFrame accepts; what it returns when nothing has
/// been pushed is up to the implementer.
/// </summary>
internal interface IStackFrame {
    void PushFrame(ParseEvent parseEvent);
    ParseEvent PopFrame();
}

/// <summary>
/// Execute receives the job, the layers to draw, a graphics context and a CancellationToken that an
/// implementation can check to stop a long run early.
/// </summary>
internal interface IRenderPipeline {
    void Execute(RenderJob job, RenderLayer[] layers, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken);
}

/// <summary>
/// ApplyToPath takes the IPathBuilder2 declared further down, plus an x and y offset; GetWidth and
/// SetWidth read and write the same setting.
/// </summary>
internal interface IStrokeSettings {
    IByteBuffer3 GetBrush();
    float GetWidth();
    void SetWidth(float width);
    void ApplyToPath(IPathBuilder2 path, float x, float y);
}

/// <summary>
/// Compress is 0, so an unset CompressMode2 reads as Compress.
/// </summary>
internal enum CompressMode2 : int {
    Compress = 0,
    Decompress = 1,
}

/// <summary>
/// Error is 0, so default(UriKind) and any field of this type that was never assigned hold Error.
/// </summary>
internal enum UriKind : int {
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}

/// <summary>
/// The Clone declared here returns IGeometry and hides ICloneable.Clone, which returns object, so
/// an implementer must supply both, usually by implementing ICloneable.Clone explicitly.
/// </summary>
internal interface IGeometry : System.ICloneable {
    IGeometry Clone();
    void Translate(double dx, double dy);
    void Transform(AffineTransform transform);
}

/// <summary>
/// The IDisposable returned by BeginRender has the same type as the session parameter of each
/// Render overload, and CreateContext returns the RenderScope that the longest overload takes.
/// </summary>
internal interface IRenderer {
    System.IDisposable BeginRender();
    RenderScope CreateContext(ContainerElement element, RenderSettings settings);
    /// <summary>
    /// bounds is a nullable RectangleF, so callers may pass null; the shorter overloads take no
    /// bounds or scope at all.
    /// </summary>
    void Render(System.IDisposable session, IGraphicsContext2 context, bool clip, RenderScope scope, System.Drawing.RectangleF? bounds, System.Threading.CancellationToken cancellationToken, ContainerElement[] elements);
    void Render(System.IDisposable session, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, ContainerElement[] elements);
    void Render(System.IDisposable session, IGraphicsContext2 context, bool clip, System.Threading.CancellationToken cancellationToken, ContainerElement[] elements);
    /// <summary>
    /// This overload takes DocumentNode2 items instead of ContainerElement items; overload
    /// resolution picks it from the array's static type.
    /// </summary>
    void Render(System.IDisposable session, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, DocumentNode2[] nodes);
}

internal interface IVisibilityToggle {
    bool IsVisible();
    void SetVisible(bool visible);
}

/// <summary>
/// InRange takes a start and an end, not a length; whether end is inclusive is not stated by the
/// contract.
/// </summary>
internal interface IRangeChecker {
    bool InRange(int start, int end);
}

internal interface INamed {
    string GetName();
}

/// <summary>
/// Font can only be read here, while layout, color, bold and border each have a setter; Clone
/// returns IDocumentNode3 rather than object.
/// </summary>
internal interface IDocumentNode3 : IBoxModel {
    NodeLayout GetLayout();
    void SetLayout(NodeLayout layout);
    FontDescriptor GetFont();
    ColorValue GetColor();
    void SetColor(ColorValue color);
    bool IsBold();
    void SetBold(bool bold);
    BorderInfo GetBorder();
    void SetBorder(BorderInfo border);
    IDocumentNode3 Clone();
}

/// <summary>
/// Filter writes into an output stream the caller supplies, while FilterToStream returns a stream.
/// Both take an int mode and an object array of parameters whose meaning is left to implementers.
/// </summary>
internal interface IStreamFilter {
    EncryptionMode GetParameters();
    void Filter(System.IO.Stream input, System.IO.Stream output, int mode, object[] parameters);
    System.IO.Stream FilterToStream(System.IO.Stream input, int mode, object[] parameters);
    bool CanFilter();
}

/// <summary>
/// Data is a public mutable field that stays null until something assigns it.
/// </summary>
internal sealed class ByteBuffer2 {
    public byte[] Data;
}

/// <summary>
/// Redeclares inherited members as abstract override, so every concrete subclass must implement
/// them again, ToString included, instead of inheriting an existing version.
/// </summary>
internal abstract class TextNode3 : SettingBase2 {
    public abstract override string GetNodeName();
    public abstract override void Accept(IWriterContext context);
    public abstract override int Lookup(string name);
    public abstract override string ToString();
}

/// <summary>
/// IsInRange tests a value and Clamp returns one; the range bounds are not given here.
/// </summary>
internal interface INumericValue2 : INumericValue {
    bool IsInRange(double value);
    double Clamp(double value);
}

/// <summary>
/// Any is 0, so an unset ScalarStyle reads as Any.
/// </summary>
internal enum ScalarStyle : int {
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

/// <summary>
/// Cells are reached by a single int index, not a row and column pair; IsValidIndex lets callers
/// check an index first, and both SetValue and TrySetValue report success as a bool.
/// </summary>
internal interface IMatrix {
    int GetRowCount();
    int GetColumnCount();
    double GetValue(int index);
    bool SetValue(int index, double value);
    bool TrySetValue(int index, double value);
    bool IsValidIndex(int index);
    IDocumentObject[] GetCells();
}

/// <summary>
/// Holds drawing state as get/set pairs; fill and stroke colors pass as ILayoutOptions, and cap,
/// join, fill rule and blend mode pass as plain ints.
/// </summary>
internal interface IGraphicsState3 {
    void SetFillColor(ILayoutOptions color);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void Fill();
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetDashOffset();
    void SetDashOffset(float offset);
    int GetLineCap();
    /// <summary>
    /// Takes an int mode and four floats, and the interface has no matching getter for the
    /// transform.
    /// </summary>
    void SetTransform(int mode, float a, float b, float c, float d);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetScale();
    void SetScale(float scale);
    int GetJoinStyle();
    void SetJoinStyle(int style);
    int GetCapStyle();
    void SetCapStyle(int style);
    int GetFillRule();
    void SetFillRule(int rule);
    int GetBlendMode();
    void SetBlendMode(int mode);
    float GetFlatness();
    void SetFlatness(float flatness);
    void SetRenderMode(int mode);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    System.Drawing.PointF GetControlPoint1();
    void SetControlPoint1(System.Drawing.PointF point);
    System.Drawing.PointF GetControlPoint2();
    void SetControlPoint2(System.Drawing.PointF point);
    ILayoutOptions GetStrokeColor();
    void SetStrokeColor(ILayoutOptions color);
    /// <summary>
    /// ApplyClip reports a bool result, and its intersect flag is passed in by the caller.
    /// </summary>
    bool ApplyClip(ClipRegion region, bool intersect);
    ClipPathState GetClipPath();
    void SetClipPath(ClipPathState clipPath);
}

internal interface IVisitor2 {
    void Visit(VisitedNode node);
}

/// <summary>
/// Is both IEnumerable&lt;Page&gt; and IEnumerator&lt;Page&gt;, so one object carries the cursor
/// that GetCurrentIndex reports, and the IDisposable it inherits is what foreach disposes when the
/// loop ends.
/// </summary>
internal interface IPageEnumerator : System.Collections.Generic.IEnumerable<DraneZo.Page>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<DraneZo.Page>, System.IDisposable, System.Collections.IEnumerator {
    int GetPageCount();
    int GetCurrentIndex();
    /// <summary>
    /// Takes a PrintRange value together with explicit first and last page numbers.
    /// </summary>
    void PrintRange(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}

/// <summary>
/// GetFontCount and GetFontAt give index-based access, while GetFonts returns a list whose contents
/// depend on includeSystem.
/// </summary>
internal interface IFontCatalog2 : IParameterReader {
    int GetFontCount();
    void RegisterFont(string name, string family, string path, NodeMatch match);
    FontEntry GetFontAt(int index);
    ItemList<object> GetFonts(bool includeSystem);
}

internal interface IDocumentServices {
    IMetrics GetReader();
    IBox GetWriter();
    IBorder GetValidator();
}

internal interface IMeasurable2 {
    double Measure(ParentNode node);
    IMatrixValues Offset(IMatrixValues values);
}

/// <summary>
/// Both error methods return ChangeEventArgs. The listener factories differ only in taking handler
/// code as a string or a handler object.
/// </summary>
internal interface IErrorFactory {
    ChangeEventArgs CreateError(string message);
    ChangeEventArgs CreateErrorFromException(System.Exception exception, bool rethrow);
    IEventListener CreateListener(DataSource source, ScriptEventTarget target, string code);
    IEventListener CreateListenerFromObject(DataSource source, ScriptEventTarget target, object handler);
}

/// <summary>
/// Follows the sender-plus-data shape of .NET event handlers.
/// </summary>
internal interface IEventSink {
    void HandleEvent(object sender, EventData data);
}

/// <summary>
/// UBYTE is 0, so an unset PixelFormat3 reads as UBYTE.
/// </summary>
internal enum PixelFormat3 : int {
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}

[Scriptable]
internal interface IOnlineStatus {
    /// <summary>
    /// A read-only property paired with the DOM name onLine.
    /// </summary>
    [DomName("onLine")]
    bool IsOnLine {
        get;
    }
}

/// <summary>
/// The value can be set as a number or as text through separate setters.
/// </summary>
internal interface INumericProperty : IDocumentObject {
    double GetNumber();
    void SetNumber(double value);
    string GetText();
    void SetText(string text);
}

/// <summary>
/// Visit passes an IErrorVisitor to the collection; GetItems returns a List, which callers can
/// change unless the implementer hands out a copy.
/// </summary>
internal interface IItemCollection3 {
    System.Collections.Generic.List<ITreeNode> GetItems();
    void AddItem(ITreeNode item);
    void RemoveItem(ITreeNode item);
    void Visit(IErrorVisitor visitor);
}

internal interface IValueProvider {
    object GetValue();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IFormattable2 {
    string GetFormat();
    void SetFormat(string format);
    string GetLocale();
    void SetLocale(string locale);
    string GetTag();
    void SetTag(string tag);
    FormatKind GetKind();
    void SetKind(FormatKind kind);
    /// <summary>
    /// FormatState has a getter but no setter in this contract.
    /// </summary>
    FormatState GetState();
    bool IsEnabled();
    void SetEnabled(bool enabled);
}

internal interface IPrintable : IFieldTypeHolder, IXmlNodeHandler {
    bool CanPrint();
}

/// <summary>
/// Every concrete subclass must supply all four getters; none has a default.
/// </summary>
internal abstract class ElementBase3 : LabeledElementBase {
    public abstract ElementKind GetKind();
    public abstract int GetIndex();
    public abstract double GetWeight();
    public abstract string GetLabel();
}

/// <summary>
/// The three Convert overloads are chosen at compile time from the static type of the source
/// argument.
/// </summary>
internal interface IConverter2 {
    ConversionResult Convert(VectorSource source);
    ConversionResult Convert(LayoutSource source);
    ConversionResult Convert(MarkupSource source);
    IDocumentElement ConvertToBrush(BrushSource source);
    PathResult ConvertToPath(OptionSet options);
    ImageResult ConvertToImage(OptionProviderBase provider);
    TextResult ConvertToText(TextSource source);
    ConverterInfo GetConverterInfo();
}

internal interface IFlushable3 {
    void Flush();
}

internal interface IDrawable : IPageGeometry, ISizedElement {
    void Draw(DrawingSurface surface, System.Drawing.PointF location, System.Drawing.SizeF size);
}

/// <summary>
/// GetValue&lt;T&gt; returns object, not T, so callers must cast the result; the indexer allows
/// both reading and writing by position.
/// </summary>
internal interface IDataContainer : ICollectionOps, IParameterReader {
    object GetValue<T>();
    string GetEntry(string key);
    void Clear();
    void Resize(int rows, int columns);
    string GetKey();
    string GetName();
    void RemoveAt(int index);
    object this[int index] {
        get;
        set;
    }
}

/// <summary>
/// GetLinked and SetLinked let one toggle refer to another IToggle2; the contract does not say
/// whether the link is kept in both directions.
/// </summary>
internal interface IToggle2 {
    void SetState(bool state);
    bool GetState();
    IToggle2 GetLinked();
    void SetLinked(IToggle2 linked);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IParentElement : IElementNavigation {
    [DomName("children")]
    NodeList Children {
        get;
    }
    ContainerElement FirstElementChild {
        get;
    }
    ContainerElement LastElementChild {
        get;
    }
    int ChildElementCount {
        get;
    }
    /// <summary>
    /// QuerySelector returns a single ContainerElement and carries the Optional attribute, while
    /// QuerySelectorAll returns an ElementCollection2.
    /// </summary>
    [DomName("querySelector")]
    [Optional]
    ContainerElement QuerySelector(string selectors);
    [DomName("querySelectorAll")]
    ElementCollection2 QuerySelectorAll(string selectors);
}

internal interface IScalable {
    double Scale(double factor);
}

internal interface IBeginEnd {
    void Begin();
    void End();
}

/// <summary>
/// GetStyle returns an AffineMatrix and GetFormat returns a ClipPath; rely on the return types
/// rather than the method names.
/// </summary>
internal interface IStyleState {
    AffineMatrix GetStyle();
    ClipPath GetFormat();
    bool IsEnabled();
    void SetEnabled(bool enabled);
}

/// <summary>
/// A plain field bag: strings start as null, ints as 0 and Indicator as the null character until
/// assigned.
/// </summary>
internal sealed class TokenInfo {
    public string Text;
    public int Line;
    public char Indicator;
    public int Column;
    public int Length;
    public string Anchor;
}

/// <summary>
/// Deserialize takes value by ref, so the implementation can read the caller's variable and replace
/// it; Serialize returns a long count.
/// </summary>
internal interface ISerializer {
    long Serialize(IStreamWriter2 writer, IDocumentObject value);
    void Deserialize(ITextStreamReader reader, ref IDocumentObject value);
}

/// <summary>
/// The objects that IStackFrame pushes and pops; Depth is 0 and both object fields are null until
/// set.
/// </summary>
internal sealed class ParseEvent {
    public object Source;
    public object Value;
    public int Depth;
}

internal interface IBoundsProvider2 {
    BoundsInfo GetBounds();
}

internal interface IPathBuilder2 {
    void SetFillRule(int rule);
    /// <summary>
    /// CurveTo takes two control points and an end point; QuadTo takes one control point and an end
    /// point.
    /// </summary>
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void QuadTo(float x1, float y1, float x2, float y2);
    void SmoothCurveTo(float x2, float y2, float x3, float y3);
    void SmoothQuadTo(float x1, float y1, float x2, float y2);
    void AppendPath(IPathBuilder2 path);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void Transform(IAffineMatrix matrix);
    void ClosePath();
    IPathBuilder2 Clone();
    float GetX();
    float GetY();
    PathFillMode GetFillMode();
    void SetFillMode(PathFillMode mode);
    IFloatMetrics GetBounds();
    /// <summary>
    /// ContainsPoint, IsEmpty and IsClosed are queries that take no fill mode, so any fill-rule
    /// effect comes from the state set earlier through SetFillRule or SetFillMode.
    /// </summary>
    bool ContainsPoint(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}

internal interface IFontProvider3 {
    IStringMapper GetMapper(DocumentNode2 node, MapperOptions options);
    /// <summary>
    /// The two GetFontFor overloads differ only in taking a ContainerElement or a DocumentNode2.
    /// </summary>
    IResourceScope GetFontFor(ContainerElement element);
    IResourceScope GetFontFor(DocumentNode2 node);
    IStyleSheetList GetGlyphs(DocumentNode2 node);
    ISectionSettings GetMetrics();
    IWriterDispatch GetSettings();
    IWriterHandler GetCache();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSRule")]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ICssRule {
    [DomName("type")]
    short Type {
        get;
    }
    [DomName("cssText")]
    string CssText {
        get;
        set;
    }
    [DomName("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet {
        get;
    }
    [DomName("parentRule")]
    ICssRule ParentRule {
        get;
    }
}

/// <summary>
/// Adds a typed getter on top of the members inherited from IToggleState and IFlushable6.
/// </summary>
internal interface IReadOnlyHolder<T> : IToggleState, IFlushable6 {
    T GetValue();
}

internal interface IScopedResource : System.IDisposable {
    void Visit(IElementVisitor2 visitor);
}

internal interface IHttpHandler {
    string ResolveUrl(string url);
    /// <summary>
    /// WriteRequest receives the request with a content stream, and ReadResponse receives the
    /// response with a target stream for its data.
    /// </summary>
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream target);
}

/// <summary>
/// The three Visit overloads are picked by the static type of the record passed in.
/// </summary>
internal interface IErrorVisitor {
    void Visit(ErrorRecord record);
    void Visit(WarningRecord record);
    void Visit(TextResult.Entry entry);
}

internal enum DisplayKind : int {
    Any = 0,
    Block = 1,
    Flow = 2,
}

/// <summary>
/// Extends IDisposable, so whoever creates a prefix map should dispose it.
/// </summary>
internal interface IPrefixMap : IArchive, System.IDisposable {
    FileLookupResult GetNamespace(string prefix);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSMarginRule")]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ICssMarginRule : ICssRule {
    [DomName("name")]
    string Name {
        get;
    }
    [DomName("style")]
    ICssStyleDeclaration2 Style {
        get;
    }
}

/// <summary>
/// Gives both indexed access through Length and the indexer, and enumeration through
/// IEnumerable&lt;ICssStyleSheet&gt;.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("StyleSheetList")]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IStyleSheetList : System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable {
    [DomName("length")]
    int Length {
        get;
    }
    [DomName("item")]
    ICssStyleSheet this[int index] {
        get;
    }
}

/// <summary>
/// Most methods take the sender first; several also take an exception of a specific type and an
/// ILocationInfo for where the problem arose.
/// </summary>
internal interface IErrorLogger : IRenderTarget3 {
    void LogFileNotFound(object sender, string message, System.IO.FileNotFoundException exception, ILocationInfo location);
    void LogError(object sender, string message, System.Exception exception, ILocationInfo location);
    void LogIOError(object sender, string message, System.IO.IOException exception, ILocationInfo location);
    void LogException(object sender, System.Exception exception);
    void LogWarning(object sender, string message, System.Exception exception, ILocationInfo location);
    void LogLocation(object sender, ILocationInfo location);
    void LogDocumentError(object sender, System.Xml.XmlDocument document, string message, System.Exception exception);
    void LogDocument(object sender, System.Xml.XmlDocument document, string message);
    void LogMessage(object sender, string message);
    void LogObject(object sender);
    void LogNamed(object sender, string name);
}

internal interface IParserContext : System.IDisposable {
    IGraphicsContext2 GetMark();
    ParserState GetState();
    void SetState(ParserState state);
    bool IsAtEnd();
    /// <summary>
    /// GetStateStack returns a mutable Stack, so callers can push and pop IFlowState entries
    /// through it.
    /// </summary>
    System.Collections.Generic.Stack<IFlowState> GetStateStack();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ISvgPrimitive {
    /// <summary>
    /// Each C# property name differs from the DOM name in its attribute, here x for X2.
    /// </summary>
    [DomName("x")]
    AnimatedLength X2 {
        get;
    }
    [DomName("y")]
    AnimatedLength Y2 {
        get;
    }
    [DomName("width")]
    AnimatedLength Width3 {
        get;
    }
    [DomName("height")]
    AnimatedLength Height3 {
        get;
    }
    [DomName("result")]
    AnimatedString Result2 {
        get;
    }
}

/// <summary>
/// Remove works by entry while RemoveAt works by position; ToArray returns an array of the entries.
/// </summary>
internal interface IAttributeList : System.Collections.Generic.IEnumerable<AttributeEntry>, System.Collections.IEnumerable {
    int GetCount();
    AttributeEntry this[int index] {
        get;
    }
    AttributeEntry[] ToArray();
    void Add(AttributeEntry attribute);
    void Remove(AttributeEntry attribute);
    void RemoveAt(int index);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Version1)]
internal interface IStyleDeclaration2 : IResourceProvider {
    StyleValue GetFont();
    void SetFont(StyleValue font);
    StyleValue GetColor();
    void SetColor(StyleValue color);
    System.Collections.Generic.List<ActionHandlerBase> GetItems();
    System.Collections.Generic.LinkedList<StyleValue> GetLinkedItems();
    bool Contains(string name);
}

internal interface IResultSet {
    bool IsEmpty();
    IContentStream this[string name] {
        get;
    }
    string GetName();
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsCached();
    void SetCached(bool cached);
    DraneZo.RenderingOptions GetRenderingOptions();
    void SetRenderingOptions(DraneZo.RenderingOptions options);
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsLocked();
    void SetLocked(bool locked);
    IRenderContext Execute(IPdfDocument document, ISerialNode node, IValueStore store);
    /// <summary>
    /// info is an out parameter, so the implementation must assign it before returning normally.
    /// </summary>
    IRenderContext ExecuteWithOutput(IPdfDocument document, ISerialNode node, IValueStore store, out PageRenderInfo info);
    IRenderContext ExecuteFull(IPdfDocument document, IDocumentObject value, INodeCollection nodes, IValueStore store, IAffineMatrix matrix);
    IRenderContext ExecuteList(System.Collections.Generic.List<IContentStream> streams, PageRenderInfo info);
    System.Collections.Generic.List<IContentStream> Find(IDocumentObject value, INodeBase node);
    IRenderContext ExecuteWith(IPdfDocument document, IDocumentObject value, INodeCollection nodes, PageRenderInfo info);
    IRenderContext ExecuteSimple(IPdfDocument document, ISerialNode node, PageRenderInfo info);
}

internal interface IHandler {
    void Handle(IPathGeometry geometry, StrokeStateArgs args);
}

internal interface IDocumentInfo2 {
    INamedObjectCollection GetCreator();
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetProducer();
    void SetProducer(string producer);
    string GetApplication();
    /// <summary>
    /// Creation and modification each pair a DateTime with a separate TimeSpan offset, and each
    /// part is set on its own.
    /// </summary>
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime date);
    System.TimeSpan GetCreationOffset();
    void SetCreationOffset(System.TimeSpan offset);
    System.DateTime GetModificationDate();
    void SetModificationDate(System.DateTime date);
    System.TimeSpan GetModificationOffset();
    void SetModificationOffset(System.TimeSpan offset);
    bool IsTrapped();
    void SetTrapped(bool trapped);
    string GetVersion();
    void SetVersion(string version);
}

internal interface IResolver3 {
    IMeasureProvider Resolve(string name);
}

/// <summary>
/// Declares Dispose without extending System.IDisposable, so this interface alone does not allow a
/// using statement.
/// </summary>
internal interface IDisposableFlag {
    bool IsDisposed();
    void Dispose();
}

internal interface ILocalizer {
    void SetCulture(System.Globalization.CultureInfo culture);
    LocalizedText GetString(string key, IStringTable table);
    void SetResourceName(string name);
    LocalizedText GetStringOrDefault(string key, IStringTable table);
    LocalizedText FormatString(string key, IStringTable table);
    void Reload();
}

internal interface IGraphicsFactory {
    ImageElement CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);
    ImageElement CreateImage(float x, float y, float width, float height, byte[] data);
    ShapeElement CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, BrushColor brush);
    ShapeElement CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, BrushColor brush);
    PatternElement CreateDashPattern(BrushColor brush, float[] pattern);
    PatternElement CreateGradient(BrushColor brush, SizeValue[] stops);
    TextMetrics CreateTextMetrics(string text, float fontSize, float width);
    GlyphBox CreateGlyph(string text, BrushColor brush, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, GlyphKind kind);
    TextElement CreateText(string text, BrushColor brush, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    TextElement CreateTextFromList(System.Collections.Generic.IList<LayoutElement> elements, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    LabelElement CreateLabel(string text, BrushColor brush, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    CaptionElement CreateCaption(string text, BrushColor brush, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, GlyphKind kind);
    GroupElement CreateGroup(LayoutElement[] elements);
    GroupElement CreateGroupWithSize(SizeValue origin, System.Drawing.SizeF size, LayoutElement[] elements);
    LayoutGroup CreateLayout(LayoutElement[] elements);
    CanvasElement CreateCanvas(float width, float height, LayoutElement[] elements);
    CanvasElement CreateCanvas(float x, float y, float width, float height, LayoutElement[] elements);
    PolygonElement CreatePolygon(BrushColor brush, LayoutElement[] elements);
    CurveElement CreateCurve(LayoutElement[] elements);
    LayoutElement CreateShape(System.Type type);
    bool IsShapeOfType(LayoutElement element, System.Type type);
    GlyphBox CreateFont(string fontName, System.Drawing.FontStyle style, float fontSize, float x, float y);
    /// <summary>
    /// The RGBA brush takes int channels while CreateBrushRgb at 731 takes float channels, so the
    /// value range differs by overload.
    /// </summary>
    BrushColor CreateBrushRgba(int red, int green, int blue, int alpha);
    FontStyleInfo CreateFontStyle(string fontName, float fontSize, System.Drawing.FontStyle style);
    SizeValue CreateSize(float width, float height);
    BrushColor CreateBrushRgb(float red, float green, float blue);
    ShapeElement CreatePath(SizeValue[] points, BrushColor brush);
    System.Drawing.Color CreateColor(int red, int green, int blue);
    PenElement CreatePen(FillInfo fill, float width);
    FillInfo CreateFill(FillStyle2 style, BrushColor brush);
}

internal abstract class ResourceBase {
    internal abstract void Apply(ResourceTarget target, bool force);
}

/// <summary>
/// A value type, so assigning or passing it copies all three channels; Blue is a uint while Red and
/// Green are ushort.
/// </summary>
internal struct PixelInfo {
    public ushort Red;
    public ushort Green;
    public uint Blue;
}

/// <summary>
/// Maps a Type to an object.
/// </summary>
internal delegate object TypeResolver(System.Type type);

internal interface IStringBuffer {
    int GetLength();
    char GetCharAt(int index);
    IStringBuffer Substring(int start, int length);
}

internal interface IObservable {
    void Subscribe(System.Action<object> handler);
    void Unsubscribe(System.Action<object> handler);
}

internal interface IDocumentElement : ITreeNode {
    string GetName();
    void SetName(string name);
    ElementStyle GetStyle();
    void SetStyle(ElementStyle style);
}

internal interface IElementFactory3 {
    /// <summary>
    /// kind is passed as a byte, and the source position travels as a SourceSpan.
    /// </summary>
    IPropertyHolder CreateElement(byte kind, string name, string namespaceUri, object value, object owner, SourceSpan span);
}
