/*
 * Declares internal delegates, interfaces, enums, small field-only classes, a struct and abstract
 * base classes that other parts of the program implement or pass around. Nothing here has a method
 * body, so there is no control flow or shared state in this file; each declaration is only a
 * contract or a data shape. Several interfaces carry ComVisible(true), which exposes them to COM
 * clients. Others carry DomName attributes that pair a C# member with a lowercase script-facing
 * name. Compiler warning CS1591 (missing XML documentation) is switched off here and switched back
 * on after the last declaration.
 */
#pragma warning disable 1591
/// <summary>
/// The state argument is typed object, so each target must cast it back to whatever the caller
/// supplied; any method or lambda with this exact signature can be bound.
/// </summary>
internal delegate ResultValue2 StateCallback(EvaluationContext2 context, object state);
internal interface IJobHandler {
    void Handle(jvx job);
}
internal interface IFrameSource {
    void Start();
    void Stop();
}
internal interface IRefreshable2 {
    void Refresh();
}
/// <summary>
/// Public mutable fields with no constructor or checks. Position is a long while Offset and Length
/// are ints, and the class keeps no relation between Offset, Length and Data.Length. Code that
/// slices Data must check those bounds itself, and Data may be null.
/// </summary>
internal sealed class ChunkBuffer {
    public long Position;
    public int Offset;
    public byte[] Data;
    public int Length;
}
/// <summary>
/// ComVisible(true) exposes this interface to COM. Because it also extends IDisposable, whoever
/// obtains an implementation is responsible for calling Dispose.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal interface IRenderSession : IHasType, System.IDisposable {
    ITransformState GetContext();
    void SetContext(ITransformState context);
    TileMode GetState();
    void SetState(TileMode state);
}
/// <summary>
/// Has one Visit overload for each of nine parameter types. C# picks the overload from the
/// argument's compile-time type, so the most specific overload is only reached when the caller
/// holds a reference typed as that exact class.
/// </summary>
internal interface IVisitor3 {
    void Visit(xuw node);
    void Visit(hfg node);
    void Visit(ibo node);
    void Visit(laj node);
    void Visit(bgx node);
    void Visit(ete node);
    void Visit(awf node);
    void Visit(tvb node);
    void Visit(wp node);
}
/// <summary>
/// State is exposed as explicit Get/Set method pairs rather than properties. The pairs are not
/// symmetric: GetAlignment has no setter and SetPriority has no getter.
/// </summary>
internal interface IDrawingSurface2 {
    void SetTransform(IFloatAdjustable transform);
    void BeginPath();
    void EndPath();
    void SaveState();
    void RestoreState();
    void ResetState();
    float GetScale();
    void SetScale(float scale);
    float GetThickness();
    void SetThickness(float thickness);
    float GetTension();
    void SetTension(float tension);
    int GetAlignment();
    /// <summary>
    /// The index selects which bounds entry the following four floats are written to.
    /// </summary>
    void SetBounds(int index, float x, float y, float width, float height);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    System.Drawing.RectangleF GetFrame();
    void SetFrame(System.Drawing.RectangleF frame);
    float GetOffset();
    void SetOffset(float offset);
    float GetRadius();
    void SetRadius(float radius);
    int GetIndex();
    void SetIndex(int index);
    int GetDepth();
    void SetDepth(int depth);
    int GetRows();
    void SetRows(int rows);
    int GetColumns();
    void SetColumns(int columns);
    float GetSpacing();
    void SetSpacing(float spacing);
    void SetPriority(int priority);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    System.Drawing.PointF GetPivot();
    void SetPivot(System.Drawing.PointF pivot);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    IFloatAdjustable GetBrush();
    void SetBrush(IFloatAdjustable brush);
    /// <summary>
    /// The boolean result reports the outcome to the caller, and force is passed through for the
    /// implementation to interpret.
    /// </summary>
    bool Apply(uv settings, bool force);
    zih GetPen();
    void SetPen(zih pen);
}
/// <summary>
/// SetAngle takes a double, unlike the float values used by IDrawingSurface2.
/// </summary>
internal interface IPathBuilder3 {
    void SetAngle(double angle);
    void Attach(IGraphicsState state);
    Annotation2 CreateHandle();
    void Flush();
    aaq GetResult();
}
internal interface IItemCollection {
    System.Collections.Generic.List<ILinkedNode> GetItems();
    void Add(ILinkedNode item);
    void Remove(ILinkedNode item);
    void Bind(IApplicable target);
}
/// <summary>
/// The constraint TResult : TSource means any returned value can be used wherever a TSource is
/// expected. Note that the parameters come in the order source then context, while the type
/// parameters are declared as context, source, result.
/// </summary>
internal delegate TResult Projector2<TContext, TSource, TResult>(TSource source, TContext context) where TResult : TSource;
/// <summary>
/// Five of the getters share the return type tmf, while the header and footer each have their own
/// types, so the five middle slots are interchangeable by type.
/// </summary>
internal interface IPageLayout2 {
    haz GetHeader();
    tmf GetPrimary();
    tmf GetSecondary();
    tmf GetTertiary();
    tmf GetQuaternary();
    tmf GetQuinary();
    ljo GetFooter();
}
internal interface IToggleable : lub {
    void SetEnabled(bool enabled);
    bool IsEnabled();
    void Toggle();
}
/// <summary>
/// The string indexer is get-only. Because the interface also extends
/// IEnumerable&lt;IXmpProperty&gt;, foreach over it yields IXmpProperty items rather than name and
/// value pairs.
/// </summary>
internal interface INamedFieldSet : IItemList, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable, IXmlNodeInfo, IXmpProperty, IXmlNodeHolder {
    IXmpProperty this[string name] {
        get;
    }
}
/// <summary>
/// Most queries come in two overloads, one without a Matrix and one with a Matrix.
/// System.Drawing.Drawing2D.Matrix is IDisposable, and this interface does not say who disposes the
/// matrices that GetMatrix, GetInverseMatrix and GetTransform return, so callers and implementers
/// must agree on it.
/// </summary>
internal interface IGeometryHost {
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetBounds(System.Drawing.Drawing2D.Matrix matrix);
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetClipBounds(System.Drawing.Drawing2D.Matrix matrix);
    void ApplyMatrix(System.Drawing.Drawing2D.Matrix matrix);
    System.Drawing.Drawing2D.Matrix GetMatrix();
    System.Drawing.Drawing2D.Matrix GetInverseMatrix();
    System.Drawing.Drawing2D.Matrix GetTransform();
    System.Drawing.RectangleF GetExtent();
    System.Drawing.RectangleF GetExtent(System.Drawing.Drawing2D.Matrix matrix);
    void SetVisible(bool visible);
    bool IsVisible();
    void SetClip(xus clip);
    xus GetClip();
    bool Contains(System.Drawing.PointF point);
    bool Contains(System.Drawing.RectangleF rectangle);
}
/// <summary>
/// Clone3 and Merge both return IStyleMap, so their results can be chained into further calls on
/// the same contract.
/// </summary>
internal interface IStyleMap : IFontResources, IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable {
    IElementNode GetElement();
    IFontResources GetParent();
    IStyleMap Clone3();
    IStyleMap Merge();
    IDomNode GetValue();
    IPropertyDictionary GetNamespace3();
    IPropertyDictionary GetTarget();
    INodeList GetFlags();
    INumericValue2 GetItem();
}
internal interface IStateGate {
    bool IsOpen();
    void Configure(ITextRun run, bool enabled);
    void Reset();
    /// <summary>
    /// Returns the concrete mutable Dictionary type rather than a read-only view, so callers are
    /// given a type on which they could add or remove entries.
    /// </summary>
    System.Collections.Generic.Dictionary<int, bdj> GetEntries();
    bool IsLocked();
    void SetLocked(bool locked);
}
/// <summary>
/// Resolve&lt;T&gt; returns object, not T, so the caller must still cast the result.
/// </summary>
internal interface IValueProvider2 : IAccessor, IValueAccessor {
    object Resolve<T>();
}
/// <summary>
/// Two indexers differ only by key type. An int argument binds to the int indexer; the long indexer
/// is chosen only when the argument's static type is long. For example, source[5] uses the int
/// indexer, and source[5L] uses the long one.
/// </summary>
internal interface IIndexedSource : IMeasured {
    int this[int index] {
        get;
        set;
    }
    int this[long index] {
        get;
        set;
    }
}
internal interface IPredicate {
    bool Test(int value);
}
/// <summary>
/// HasItems, Fetch and Release are separate calls, so a caller that checks HasItems before Fetch
/// has a window in which the answer can change if other code uses the same instance.
/// </summary>
internal interface IRepository2<T> {
    bool HasItems();
    T Fetch();
    void Release();
}
internal interface IDocumentHost : IXmlNodeHolder2 {
    IFontInfo GetPages();
    gsm GetResources();
    tfi GetRoot();
    tfi[] GetChildren();
    bool IsDirty();
    void SetRoot(tfi root);
    void Rename(string name);
}
internal interface IInitializable {
    void Initialize();
    void Shutdown();
}
/// <summary>
/// Every member has an explicit value from 0 to 23, so the numbers stay fixed if members are
/// reordered. default(CssUnit3) is None. Casting an int outside 0..23 produces an unnamed value
/// without an exception. Members are grouped as relative lengths, absolute lengths, angles, times
/// and frequencies.
/// </summary>
internal enum CssUnit3 : int {
    None = 0,
    Percent = 1,
    Em = 2,
    Ex = 3,
    Px = 4,
    Grid = 5,
    REM = 6,
    Vw = 7,
    Vh = 8,
    Vm = 9,
    Ch = 10,
    Mm = 11,
    Cm = 12,
    Inch = 13,
    Point = 14,
    Pica = 15,
    Degree = 16,
    GRAD = 17,
    Radian = 18,
    TURN = 19,
    Millisecond = 20,
    Second = 21,
    Hertz = 22,
    KiloHertz = 23,
}
internal interface IBinder2 {
    void Bind(hrv target);
}
/// <summary>
/// Exposed to COM like IRenderSession. GetId returns a ushort, so ids are limited to 0..65535.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Exposed)]
internal interface ILocaleInfo {
    string GetName();
    ElementEntry GetFormat();
    string GetCode();
    ushort GetId();
    bool IsDefault();
}
internal interface IStore {
    /// <summary>
    /// The overwrite flag is passed to the implementation, which decides how to treat an index that
    /// already holds a key.
    /// </summary>
    void Store(int index, KeyBase key, bool overwrite);
    KeyBase Load(int index);
}
/// <summary>
/// Count is stored apart from Items.Length, so the array may be longer than the number of entries
/// in use. Readers should loop to Count, not to the array length.
/// </summary>
internal sealed class ItemBlock {
    public TextSegmentOperator[] Items;
    public qfn Header;
    public int Count;
}
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal interface IConnector : System.IDisposable {
    rpj Open(slj source);
}
/// <summary>
/// Offers three Save overloads: to a path, to a caller-supplied Stream, or with options only. The
/// interface does not say whether saving to a stream closes that stream.
/// </summary>
internal interface IPdfDocument : System.IDisposable {
    IStreamWrapper GetPageTree();
    IDrawingNode GetSettings();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
}
/// <summary>
/// Subclasses must implement Execute, which receives the builder, series and drawing context in a
/// single call.
/// </summary>
internal abstract class CommandBase2 : uip {
    public abstract void Execute(IGradientBuilder builder, ISeries series, IDrawingContext context);
}
/// <summary>
/// AcceptNode returns a short rather than a bool, so an implementation can report more than two
/// outcomes. DomName fixes the script-facing names as NodeFilter and acceptNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("NodeFilter")]
[Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal interface INodeFilter {
    [DomName("acceptNode")]
    short AcceptNode(SourceItem node);
}
internal interface IRunnable {
    void Start();
    void Stop();
}
internal interface IHasLabel {
    int GetLength();
    string GetLabel();
}
internal interface ILayoutResolver {
    System.Drawing.RectangleF GetRect(HintNode node);
    jmd Resolve(AttributeContext context);
    coj Format(aapl source, jmd layout, string format);
}
/// <summary>
/// Every property is get-only. DomName maps the C# names X3, Y3, Width4 and Height4 to the script
/// names x, y, width and height. Script code therefore sees the lowercase names, while C# callers
/// must use the suffixed ones.
/// </summary>
[ElementMarker]
[DomName("DOMRectReadOnly")]
internal interface IDomRectReadOnly {
    [DomName("x")]
    double X3 {
        get;
    }
    [DomName("y")]
    double Y3 {
        get;
    }
    [DomName("width")]
    double Width4 {
        get;
    }
    [DomName("height")]
    double Height4 {
        get;
    }
    [DomName("left")]
    double Left {
        get;
    }
    [DomName("top")]
    double Top {
        get;
    }
    [DomName("right")]
    double Right {
        get;
    }
    [DomName("bottom")]
    double Bottom {
        get;
    }
}
/// <summary>
/// CurrentNode is the only settable member. Each navigation method returns a SourceItem from the
/// walker's position, and the walker is disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("TreeWalker")]
[Config(ElementFlags.Exposed | ElementFlags.Scriptable)]
internal interface ITreeWalker : abdt, System.IDisposable {
    [DomName("currentNode")]
    SourceItem CurrentNode {
        get;
        set;
    }
    [DomName("parentNode")]
    SourceItem ParentNode();
    [DomName("firstChild")]
    SourceItem FirstChild();
    [DomName("lastChild")]
    SourceItem LastChild();
    [DomName("previousSibling")]
    SourceItem PreviousSibling();
    [DomName("nextSibling")]
    SourceItem NextSibling();
    [DomName("previousNode")]
    SourceItem PreviousNode();
    [DomName("nextNode")]
    SourceItem NextNode();
}
/// <summary>
/// Extends IConnector, so every factory also offers Open; repeating IDisposable here changes
/// nothing, since IConnector already carries it.
/// </summary>
internal interface IConnectorFactory : IConnector, System.IDisposable {
    nzr Connect(FilePath path);
}
internal interface IScopeHost {
    ufe GetScope();
    bza GetOwner();
    bool IsEmpty();
    bool IsActive();
    void Flush();
}
/// <summary>
/// WriteNumber has long and double overloads. An int argument converts implicitly to both, but C#
/// prefers long, so WriteNumber(3) calls the long overload. A float argument such as 1.5f goes to
/// the double one.
/// </summary>
internal abstract class JsonWriterBase {
    public abstract void Clear();
    public abstract void WriteNumber(long value);
    public abstract void WriteNumber(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBool(bool value);
    public abstract void WriteNull();
    public abstract void WriteStartArray();
    public abstract void WriteEndArray();
    public abstract void WritePropertyName(string name);
    public abstract void WriteEndObject();
}
internal interface IRegistrar {
    void Register(uzy item);
    void Unregister(uzy item);
}
internal interface IResolver3 {
    lrs Resolve(PatternKey key);
}
internal interface IVersionInfo {
    int GetMajor();
    int GetMinor();
    int GetPatch();
}
internal interface IMeasurable {
    double Measure(INumberParser parser);
}
/// <summary>
/// Each ITransformState obtained from Create can be handed back through Release. The isolated flag
/// is passed through to the implementation at creation time.
/// </summary>
internal interface IContextFactory {
    ITransformState Create(IRenderContext context, IStateStack stack, egy options, bool isolated);
    void Open();
    void Reset();
    void Commit();
    void Release(ITransformState state);
}
/// <summary>
/// Many drawing calls come in pairs with and without a trailing LayoutContext2, so the caller
/// decides whether context travels with each call.
/// </summary>
internal interface IContentWriter2 {
    void SetCharSpacing(int spacing);
    int GetCharSpacing();
    void SetWordSpacing(int spacing);
    void SaveGraphicsState();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, LayoutContext2 context);
    void ClosePath();
    void DrawLine(float x1, float y1, float x2, float y2);
    void DrawLine(LayoutContext2 context);
    void Stroke();
    void AppendRectangle(System.Drawing.RectangleF rectangle);
    void Fill();
    void ShowText(aazh font, string text);
    void EndText();
    void SetColor(LayoutContext2 context);
    void BeginText();
    void SetLineWidth(float width, LayoutContext2 context);
    void Clip();
    void SetFont(Bounds font);
    void RestoreGraphicsState();
    void DrawImage(FormFieldInfo field);
    void EndPage();
    void SetDash(float phase, LayoutContext2 context, bool enabled);
    void BeginPage();
    void SetLeading(int leading, LayoutContext2 context);
    void WriteRaw(string content, LayoutContext2 context);
    /// <summary>
    /// The three booleans isMask, interpolate and inline sit next to each other by position, so
    /// swapping two of them still compiles; pass them carefully.
    /// </summary>
    void DrawImageData(System.Drawing.PointF position, System.Drawing.SizeF size, byte[] data, bool isMask, bool interpolate, bool inline, LayoutContext2 context);
    /// <summary>
    /// The annotation dictionary maps each AnnotationBuilder to an int and is handed over together
    /// with the resources.
    /// </summary>
    void WriteResources(fve resources, System.Collections.Generic.Dictionary<AnnotationBuilder, int> annotations);
    void SetStrokeColor(LayoutContext2 context);
    void Flush();
    /// <summary>
    /// Regions are keyed by int, with a list of rectangles per key. WriteFontRegions nests a
    /// further dictionary keyed by Bounds.
    /// </summary>
    void WriteRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> regions);
    void WriteFontRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<Bounds, System.Drawing.RectangleF>> regions);
}
internal interface ILayoutSet : IPropertyDictionary, IDomNode, IPropertyNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomNode>>, System.Collections.IEnumerable {
    ITextValue2 GetStyles();
    gno GetLayout();
    INumericValue2 GetNode();
    siw GetLink();
    yat GetGroup();
    cgk GetField();
    INumericValue2 GetSize();
    IBoolProperty GetLeaf();
}
/// <summary>
/// A struct, so assigning or passing a FontSpec copies all three fields. Changing Size or Index on
/// a copy does not affect the original.
/// </summary>
internal struct FontSpec {
    internal MatrixState Transform;
    internal float Size;
    internal int Index;
}
internal interface ITreeNode2 : IPathSource, IShapeNode, IDomNode, IPropertyNode, IItemCollection2 {
    bool IsLeaf();
    ITreeNode2 GetParent();
    ITreeNode2 GetFirstChild();
    ITreeNode2[] GetChildren();
    System.Collections.Generic.IList<ITreeNode2> GetChildList();
}
internal interface IIndexable : IPairSource {
    int[] GetIndices();
}
internal interface IElementBuilder : IWorkspace {
    IElementBuilder Named(string name);
    IElementBuilder WithBounds(string name, int x, int y, int width, int height);
    IElementBuilder WithBounds(string name, float x, float y, float width, float height);
}
/// <summary>
/// A class, unlike System.Drawing.RectangleF, so two references can share and change the same box.
/// The fields store width and height, not right and bottom edges.
/// </summary>
internal sealed class RectangleBox {
    internal float Left;
    internal float Top;
    internal float Width;
    internal float Height;
}
/// <summary>
/// The named values match the categories of a PDF resource dictionary. None is 0 and is also the
/// default.
/// </summary>
internal enum ResourceKind : int {
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4,
}
internal interface IResourceResolver {
    System.Tuple<string, IStringCollection> Lookup(string name, Descriptor descriptor);
    bool Matches(IStringCollection names, IDrawingOptions options);
}
/// <summary>
/// The type parameters come in result-then-source order, the reverse of Convert's direction. For
/// example, ConverterBase2&lt;int, string&gt; turns a string into an int.
/// </summary>
internal abstract class ConverterBase2<TResult, TSource> : gio<TResult> {
    protected abstract TResult Convert(TSource value);
}
internal interface IDiffSink {
    void Consume(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
internal interface IPropertyLookup {
    IMeasurable Find(string name);
}
internal delegate void Callback();
internal interface IReadyCheck {
    bool IsReady();
}
internal interface IServiceLocator2 {
    System.Collections.Generic.IEnumerable<IAttributeInfo> ResolveAll(System.Type type, object key);
    IAttributeInfo Resolve(System.Type type, object key, string name, bool required);
}
internal interface IRegistrationOverride<TService> {
    /// <summary>
    /// The constraint means only a type assignable to TService can be named as the replacement, so
    /// the compiler rejects an unrelated type.
    /// </summary>
    void InsteadOf<TRegistrationType>() where TRegistrationType : TService;
}
internal interface ILifecycle {
    void Initialize();
    void Attach(IAnimationTiming timing);
    void Detach();
}
internal interface IPerformable {
    void Perform();
}
internal abstract class NamedBase : lme {
    internal abstract string GetName();
}
internal interface INumeric : mmi {
    bool IsValid(double value);
    double Normalize(double value);
}
internal interface IDocumentBody : IShapeNode, IDomNode, IPropertyNode {
    ITextValue2 GetStyles();
    ITextValue2 GetDefaultStyle();
    void SetDefaultStyle(ITextValue2 style);
    string GetTitle();
    IElementNode GetSections();
    ITextValue2 GetTheme();
    INumericValue2 GetRows();
    rtf GetBorder();
    IDoubleSet GetMargins();
    INumericValue2 GetColumns();
    INumericValue2 GetHeaders();
    INumericValue2 GetFooters();
    INumericValue2 GetCaptions();
    INumericValue2 GetRanges();
    INumericValue2 GetLabels();
    INumericValue2 GetValues();
    INumericValue2 GetKeys();
    INumericValue2 GetItems();
    INumericValue2 GetGroups();
    INumericValue2 GetEntries();
    IAttributeMap2 GetMinSize();
    IAttributeMap2 GetMaxSize();
    IAttributeMap2 GetPreferredSize();
    cng GetAlignment();
    void SetAlignment(cng alignment);
    IPropertyDictionary GetParent();
    ITextValue2 GetContent();
    IPropertyDictionary GetOwner6();
    sou GetState();
    void SetState(sou state);
    bool IsValid();
}
internal interface IElementFactory {
    IXPathExpression Create(string expression, ElementInfo info, INamespaceResolver resolver);
    INamespaceResolver Find(SourceItem node);
}
internal interface IEmptyCheck {
    bool IsEmpty();
}
internal interface ILookup {
    /// <summary>
    /// value is ref, not out, so the caller must initialise it before the call. An implementation
    /// may leave it unchanged when the method returns false.
    /// </summary>
    bool TryGet(KeyValueRef key, ref int value);
}
/// <summary>
/// Text is reachable both through the indexer and through GetText/SetText. SetText takes the text
/// first and the index second, the reverse of the indexer's order.
/// </summary>
internal interface ITextBuffer {
    string GetText(int index);
    void SetText(string text, int index);
    void Append(string text);
    void RemoveAt(int index);
    string this[int index] {
        get;
        set;
    }
    byte[] ToBytes();
}
internal interface IErrorReporter {
    ceh Fail(string message);
    /// <summary>
    /// The rethrow flag tells the implementation whether to throw the exception again; the ceh
    /// return value is only useful when the call returns normally.
    /// </summary>
    ceh Fail(System.Exception exception, bool rethrow);
    IEventListener3 Report(Descriptor descriptor, nst severity, string message);
    IEventListener3 Report(Descriptor descriptor, nst severity, object data);
}
internal interface ICompletable : IXmpProperty, IXmlNodeHolder {
    bool IsComplete();
}
internal interface IFontMetrics {
    IMetricsProvider3 GetCanvas();
    wcw GetContainer();
    bool IsBold();
    bool IsItalic();
    pxw GetFontFamily();
    float GetFontSize();
    string GetFontName();
    float GetLineHeight();
    void SetLineHeight(float lineHeight);
    float GetAscent();
    float GetDescent();
    float GetLeading();
    float GetCapHeight();
    float GetXHeight();
    float GetUnderlinePosition();
    float GetUnderlineThickness();
    /// <summary>
    /// The min and max widths are nullable, so "no limit" is kept apart from a width of zero.
    /// </summary>
    System.Nullable<float> GetMinWidth();
    System.Nullable<float> GetMaxWidth();
    float GetAdvance();
    float GetCharWidth(char character);
    float MeasureText(string text);
    /// <summary>
    /// start and length choose a substring; for example, ("hello", 1, 3) covers "ell".
    /// </summary>
    float MeasureText(string text, int start, int length);
    System.Drawing.SizeF MeasureSize(string text);
    float GetGlyphKerning(ushort left, ushort right);
    float GetKerning(int left, int right);
    System.Collections.Generic.List<IStyleSettings> ShapeGlyphs(System.Collections.Generic.List<IStyleSettings> glyphs);
}
internal interface IContainer2 {
    void AddItem(IStyleVisitor item);
    void RemoveItem(IStyleVisitor item);
    bool IsEmpty();
    void SetHandler(Visitor2 handler);
    xzj GetItem(System.Type type);
}
/// <summary>
/// Nodes are handled through ICursor handles, and most operations take a cursor and return another.
/// There are four Insert overloads, by span, index plus span, index plus span plus name, or index
/// plus name.
/// </summary>
internal interface INodeTree {
    ICursor Insert(IIndexedSpan span);
    ICursor GetLeft(ICursor node);
    ICursor GetRight(ICursor node);
    ICursor GetRoot();
    ICursor Link(ITextRangeProvider provider, IIndexedSpan start, IIndexedSpan end, ErrorBase error);
    bool Contains(ICursor node);
    void Swap(ICursor first, ICursor second);
    ICursor Merge(ICursor first, ICursor second);
    ICursor Detach(ICursor node);
    int GetDepth(ICursor node);
    ICursor Attach(IIndexedSpan span, ICursor parent);
    ICursor Insert(int index, IIndexedSpan span);
    ICursor Insert(int index, IIndexedSpan span, string name);
    ICursor Insert(int index, string name);
    int GetIndex(ICursor node);
    void SetIndex(ICursor node, int index);
    string GetName(ICursor node);
    void SetName(ICursor node, string name);
    IIndexedSpan GetValue(ICursor node);
    void Replace(ICursor node, IIndexedSpan oldSpan, IIndexedSpan newSpan);
    int GetHeight(ICursor node);
    int GetChildCount(ICursor node);
    ICursor GetAt(ICursor node, int index);
    void InsertAt(ICursor node, int index, ICursor child);
    ICursor Extract(ICursor node, int index);
    int GetWeight(ICursor node);
    ICursor Clone(ICursor node);
    void Connect(ICursor first, ICursor second);
    int GetPriority(ICursor node);
    void SetPriority(ICursor node, int priority);
    void Splice(ICursor node, int start, int count, ICursor replacement);
}
internal interface ILayerDocument : IElementCursor, ISeries, System.IDisposable {
    /// <summary>
    /// The same nested tuple type appears in both GetTables and SetTables, so any change to its
    /// shape must be made in both signatures at once.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ColorStop, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ColorStop, float, System.Drawing.Color>>[][]> GetTables();
    void SetTables(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<ColorStop, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<ColorStop, float, System.Drawing.Color>>[][]> tables);
    System.Collections.Generic.List<ISeries> GetLayers();
    void SetLayers(System.Collections.Generic.List<ISeries> layers);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    float[] GetScales();
    void SetScales(float[] scales);
    float[] GetWidths();
    void SetWidths(float[] widths);
    int GetPageCount();
    void SetPageCount(int pageCount);
    int GetRotation();
    void SetRotation(int rotation);
    /// <summary>
    /// The range pairs an int with an ILabel, and SetRange takes the same tuple type back.
    /// </summary>
    System.Tuple<int, ILabel> GetRange();
    void SetRange(System.Tuple<int, ILabel> range);
}
#pragma warning restore 1591
