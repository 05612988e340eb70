/// <summary>
/// Declares the interfaces, abstract bases, enums, delegates and field-only data types that other
/// parts of the program code against; none of them holds method bodies, so all behaviour comes from
/// the implementing types. Interfaces tagged with BindingName pair C# members with DOM-style script
/// names such as window, localStorage or CSSRuleList, and those also marked ComVisible(true) are
/// exposed to COM. Many contracts use matched Get/Set method pairs instead of properties, so a
/// caller reads and writes a value with two separate calls. The data classes and structs are bare
/// public fields with no checks, so ranges and consistency depend on the code that fills them.
/// </summary>
internal interface IHtmlHost {
    string GetHostName();
    string GetHostVersion();
    string GetUserAgent();
    string GetLanguage();
    string GetPlatform();
    IIndexedCollection GetLocation();
    StyleInfo GetHistory();
    int GetScreenWidth();
    uwb GetScreen();
    uxw GetNavigator();
    int GetScrollX();
    int GetScrollY();
    int GetLength();
    int GetInnerWidth();
    int GetInnerHeight();
    int GetOuterWidth();
    int GetOuterHeight();
    int GetDevicePixelRatio();
    int GetColorDepth();
    int GetPixelDepth();
    int GetAvailWidth();
    int GetAvailHeight();
    int GetScreenLeft();
    int GetScreenTop();
    int GetMaxTouchPoints();
    int GetHardwareConcurrency();
    float GetZoomLevel();
    bool IsOnline();
    bool IsSecureContext();
    bool IsCookieEnabled();
    IStreamProvider2 GetStorageState();
    bool IsScriptEnabled();
    byte[] GetRawData();
    short GetShortValue();
    System.Nullable<short> GetNullableShortA();
    System.Nullable<short> GetNullableShortB();
    float MeasureText(string text, float fontSize);
    float MeasureTextBox(string text, int start, int length, float fontSize);
    float MeasureChar(char character, float fontSize);
    float ScaleValue(int value, float scale);
    float ComputeRatio(float numerator, float denominator);
    bool IsSupported(string feature);
    /// <summary>
    /// The two BeginLoad overloads differ only by the force flag; this contract does not say what
    /// the one-argument form uses for it.
    /// </summary>
    jxv BeginLoad(bool isAsync, bool force);
    jxv BeginLoad(bool isAsync);
    IScalable2 GetItemAt(int index);
}
/// <summary>
/// CreateNode and both CreateRect overloads return the factory type itself, so created nodes can
/// create further nodes. Overload choice follows C# rules: CreateRect("r", 1, 2, 3, 4) binds the
/// int overload exactly, while CreateRect("r", 1f, 2, 3, 4) binds the float one because the
/// remaining ints convert to float implicitly.
/// </summary>
internal interface IHtmlNodeFactory : IDocumentNode4 {
    IHtmlNodeFactory CreateNode(string name);
    IHtmlNodeFactory CreateRect(string name, int x, int y, int width, int height);
    IHtmlNodeFactory CreateRect(string name, float x, float y, float width, float height);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IWindow : IEventDispatcher, aqi, tym, ITimerHost, jey, IHostWindow, System.IDisposable {
    [BindingName("window")]
    IWindow Window2 {
        get;
    }
    [BindingName("self")]
    IWindow Self2 {
        get;
    }
    [BindingName("document")]
    NamespaceScope Document2 {
        get;
    }
    [BindingName("name")]
    string WindowName {
        get;
        set;
    }
    [BindingName("location")]
    mbj Location2 {
        get;
    }
    [BindingName("top")]
    IWindow Top3 {
        get;
    }
    [BindingName("opener")]
    IWindow Opener2 {
        get;
    }
    [BindingName("parent")]
    IWindow Parent2 {
        get;
    }
    [BindingName("frameElement")]
    DomElement FrameElement2 {
        get;
    }
    [BindingName("alert")]
    void Alert(string message);
    [BindingName("confirm")]
    bool Confirm(string message);
    [BindingName("prompt")]
    string Prompt(string message, string defaultValue);
    [BindingName("btoa")]
    string Btoa(string data);
    [BindingName("atob")]
    string Atob(string data);
    [BindingName("localStorage")]
    IStorage LocalStorage2 {
        get;
    }
    [BindingName("matchMedia")]
    rel MatchMedia(string query);
}
internal interface IScriptCallback {
    lbw Invoke(object target, bgp arguments);
}
internal interface IFormState : IDurationHolder {
    int GetSelectionStart();
    void SetSelectionStart(int value);
    bool GetIsDirty();
    void SetIsDirty(bool value);
}
internal interface IPageContext {
    mjk GetNavigation();
    dyz GetDocumentState();
    paf GetViewport();
    hai GetSelection();
    ydk GetEventQueue();
    ILogger GetRenderer();
    void Attach(zch target);
}
internal interface IStyleSheetHost : IContainer, ILayer, System.IDisposable {
    BoundsKind GetDefaultStyle();
    BoundsKind GetActiveStyle();
    LayoutLength GetBaseStyle();
    LayoutLength GetComputedStyles();
    LayoutLength GetAnimatedStyles();
    LayoutLength GetPendingStyles();
}
/// <summary>
/// Offset is 64-bit while Start and Length are 32-bit. Widths stays null until it is assigned, so
/// readers need to handle a run that has no widths.
/// </summary>
internal sealed class GlyphRunData {
    public int Start;
    public int Length;
    public long Offset;
    public int Flags;
    public int[] Widths;
}
internal interface IPageRenderer2 {
    void RenderGlyph(ContentContext context, char character, int index, DraneZo.Page page, cwc state);
    IPdfConversionContext GetConversionContext();
}
internal interface IRefreshable {
    void Refresh();
}
/// <summary>
/// Length and the indexer provide indexed access next to the IEnumerable&lt;ICssRule&gt;
/// enumeration, so a rule list can be read either way.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSRuleList")]
[ElementType(ElementKind.Interface)]
internal interface ICssRuleList : System.Collections.Generic.IEnumerable<ICssRule>, System.Collections.IEnumerable {
    [BindingName("length")]
    int Length {
        get;
    }
    /// <summary>
    /// IndexerName makes the compiled indexer property be called Item, which matches the item
    /// binding name given below.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [BindingName("item")]
    [ExecutionHint]
    ICssRule this[int index] {
        get;
    }

}
/// <summary>
/// Save, Restore, GetStateDepth/SetStateDepth and GetStateStack/SetStateStack are separate members.
/// Nothing in this contract links replacing the stack to updating the depth, so callers that swap
/// the stack should not assume the depth follows it.
/// </summary>
internal interface ICanvasContext : hxw, System.IDisposable {
    bool GetIsEnabled();
    void SetIsEnabled(bool value);
    string GetFillStyle();
    void SetFillStyle(string value);
    IImageSource3 GetCanvas();
    bool GetIsSmoothing();
    int GetLength();
    int GetStateDepth();
    void Save();
    void SetStateDepth(int value);
    /// <summary>
    /// Many drawing calls here, such as BeginPath, MoveTo, LineTo, Rotate and FillRect, take no
    /// arguments. Unlike BezierCurveTo or SetTransform, they receive no coordinates through these
    /// signatures.
    /// </summary>
    void BeginPath();
    System.Collections.Generic.Stack<IMatrix> GetStateStack();
    void SetStateStack(System.Collections.Generic.Stack<IMatrix> stack);
    int GetStackSize();
    gwv GetTransform();
    IDrawingState GetGradient();
    IPathBuilder6 GetPattern();
    EntryStore GetImageData();
    IKeyedStore GetPath();
    void ClosePath();
    void Restore();
    void Fill();
    void Stroke();
    void Clip();
    void ResetTransform();
    void Rotate();
    void Scale();
    void Translate();
    void Transform();
    void ClearRect();
    void SetSmoothing(bool value);
    void FillRect();
    void StrokeRect();
    void FillText();
    void StrokeText();
    void SetTransform(float a, float b, float c, float d, float e, float f);
    void MoveTo();
    void LineTo();
    void DrawImage(IOptionalFlags image);
    void PutImage(IOptionalFlags image);
    void DrawImageAt(IOptionalFlags image, IByteCell position);
    void CreateImagePattern(IOptionalFlags image);
    void ArcTo();
    void Arc();
    void QuadraticCurveTo(float x, float y);
    void BezierCurveTo(float x1, float y1, float x2, float y2, float x, float y);
    void Ellipse(float radiusX, float radiusY);
    void Rectangle(float x, float y, float width, float height);
    void DrawText(IRenderNode node, bht options);
    void Translate2(float x, float y);
    void SetFont(IImageSource3 font);
    void SetFontAt(IImageSource3 font, IByteCell position);
    void SetShadow(IResettable2 shadow);
    void SetCompositeOperation(string operation);
    void ResetPath();
}
/// <summary>
/// GetSymbols is a method while the other counter-style values are properties. None of these
/// members carries a BindingName attribute, unlike the members of ICssRuleList.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSCounterStyleRule")]
[ElementType(ElementKind.Interface)]
internal interface ICssCounterStyleRule : ICssRule {
    string Name {
        get;
    }
    string CounterType {
        get;
    }
    string GetSymbols();
    string Prefix {
        get;
    }
    string Suffix {
        get;
    }
    string Fallback {
        get;
    }

}
/// <summary>
/// GetIndentLevel and GetColumn only read the writer's position. Indent, WriteLine and the write
/// and append calls are the members that can change it.
/// </summary>
internal interface ITextWriter {
    int GetIndentLevel();
    int GetColumn();
    void WriteLine();
    void Indent();
    void WriteString(string value);
    void Append(string value);
    void AppendChar(char value);
    void Flush();
}
internal interface IStringTransformer {
    string Transform(string value);
}
/// <summary>
/// These nine Visit overloads are resolved at compile time from the argument's static type. A node
/// held only as object or as an unrelated base type therefore matches none of them, and the call
/// fails to compile instead of dispatching at run time.
/// </summary>
internal interface IVisitor2 {
    void Visit(vzv node);
    void Visit(eph node);
    void Visit(who node);
    void Visit(ngj node);
    void Visit(lom node);
    void Visit(aate node);
    void Visit(cui node);
    void Visit(ond node);
    void Visit(gip node);
}
internal interface IStreamHolder2 {
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
}
/// <summary>
/// Implementers return a new byte array built from the source and count. ComVisible(true) exposes
/// this base type to COM as well.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal abstract class ByteTransformBase {
    public abstract byte[] Transform(mvt source, int count);
}
internal interface IElementResolver {
    DomElement ResolveElement(zbg reference, NamespaceScope scope);
    igv ResolveNode(zbg reference, NamespaceScope scope);
    IEventListener ResolveName(vxn context, string name);
    IEventListener ResolveObject(vxn context, object value);
}
/// <summary>
/// The explicit values 0 to 4 make Solid the default(FillType), which is what an unassigned field
/// of this enum reads as.
/// </summary>
internal enum FillType : int {
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}
internal interface ICounter {
    int GetCount();
    void SetCount(int value);
}
internal interface IEventSink2 {
    void OnEvent(IOwnerContainer container);
    void OnNotify(IVisitorHandler handler);
}
internal interface IFactory {
    SanitizationResult Create(INameValueMap values);
}
/// <summary>
/// Start and end are 64-bit, so offsets beyond int range can be passed along with the text.
/// </summary>
internal delegate bool StringMatchHandler(long start, long end, string text);
internal interface IMatchChecker {
    bool Matches(thp candidate);
}
internal interface IMediaSource {
    cxd GetSource();
    string GetMimeType();
    bool IsLoaded();
}
internal interface IExceptionMapper {
    object Map(int code, System.Exception exception);
}
/// <summary>
/// PatternCell is a value type, so reading a cell from a List&lt;PatternCell&gt; indexer gives a
/// copy. Changing its X, Y or Value then leaves the stored cell unchanged unless the copy is
/// written back; array elements, by contrast, can be changed in place.
/// </summary>
internal struct PatternCell {
    public int X;
    public int Y;
    public byte Value;
}
internal interface IMethodInvoker {
    object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
/// <summary>
/// Both this interface and IDomRectReadOnly bind the script name x, but through different C#
/// members (X here, X2 in the base); the same holds for y, width and height. An implementing class
/// therefore provides two properties for each of these names.
/// </summary>
[ComVisible]
[BindingName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly {
    [BindingName("x")]
    double X {
        get;
        set;
    }
    [BindingName("y")]
    double Y {
        get;
        set;
    }
    [BindingName("width")]
    double Width {
        get;
        set;
    }
    [BindingName("height")]
    double Height {
        get;
        set;
    }

}
internal delegate bool StringEqualityHandler(string first, string second);
internal interface ITextStyleContext : fkv, IContainer, ILayer, System.IDisposable {
    int GetFontSize();
    void SetFontSize(int value);
    LayoutLength GetFillPaint();
    void SetFillPaint(LayoutLength value);
    bool GetIsBold();
    void SetIsBold(bool value);
    int GetLineSpacing();
    void SetLineSpacing(int value);
    int GetLetterSpacing();
    void SetLetterSpacing(int value);
    LayoutLength GetStrokePaint();
    void SetStrokePaint(LayoutLength value);
}
/// <summary>
/// The values jump from 7 to 17, so a stored integer such as 10 is not a named member. Code that
/// converts raw integers must not assume the range is contiguous. MsoblipError is 0 and is
/// therefore the default value.
/// </summary>
internal enum BlipType : int {
    MsoblipError = 0,
    MsoblipUnknown = 1,
    MsoblipEmf = 2,
    MsoblipWmf = 3,
    MsoblipPict = 4,
    MsoblipJpeg = 5,
    MsoblipPng = 6,
    MsoblipDib = 7,
    MsoblipTiff = 17,
    MsoblipCmykjpeg = 18,
}
internal sealed class BlipHeader {
    public int Version;
    public int Size;
    public long Offset;
}
/// <summary>
/// As a struct, default(TextMetadata) has all five strings set to null, not empty strings.
/// </summary>
internal struct TextMetadata {
    public string Title;
    public string Author;
    public string Subject;
    public string Keywords;
    public string Creator;
}
internal interface IPropertyBag2 {
    bool HasProperty(string name);
    void SetProperty(string name, object value);
}
/// <summary>
/// Only Visit and the two VisitPair overloads return bool; Enter, Exit, VisitLeaf, VisitType and
/// VisitTyped return nothing and cannot report a result back to the caller. The T state is passed
/// through every call.
/// </summary>
internal interface IPathVisitor<T> {
    bool Visit(ITypeResolver3 node, T state);
    bool VisitPair(ITypeResolver3 first, ITypeResolver3 second, T state);
    bool VisitPair(IBindingInfo binding, ITypeResolver3 node, T state);
    void Enter(ITypeResolver3 node, T state);
    void VisitTyped(ITypeResolver3 node, System.Type sourceType, System.Type targetType, T state);
    void VisitLeaf(ITypeResolver3 node, T state);
    void VisitType(ITypeResolver3 node, System.Type type, T state);
    void Exit(ITypeResolver3 node, T state);
}
internal interface IXmlContext {
    string GetPrefix();
    string GetNamespaceUri();
    IExpressionNode GetExpression();
    string GetLocalName();
    string GetValue();
    string GetText();
    string GetName();
    string GetQualifiedName();
    string GetBaseUri();
    string GetEncoding();
    string GetVersion();
    void AddNamespace(string prefix, string uri);
    void AddNamespace(string prefix, string uri, string location);
    string LookupNamespace(string prefix);
    string LookupPrefix(string uri);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}
internal interface IBinaryResource {
    string GetName();
    bool IsCompressed();
    dkh GetHeader();
    byte[] GetBytes();
}
internal delegate object TypeResolver(System.Type type);
internal interface IDimensions {
    int GetWidth();
    int GetHeight();
}
internal interface IFlagTest {
    bool HasFlag(int flag);
}
/// <summary>
/// Left, Top, Right and Bottom are stored alongside Width and Height. Nothing here keeps them
/// consistent: for example, Left 10 and Right 110 do not force Width to 100.
/// </summary>
internal sealed class PageLayoutData {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int Columns;
    public int Rows;
}
internal interface IPageLoader {
    IFileHeader Load(bre source);
}
/// <summary>
/// No is 0, so an unset UnderlineKind means no underline.
/// </summary>
internal enum UnderlineKind : int {
    No = 0,
    Single = 1,
    Double = 2,
}
internal delegate bool ValuesPredicate(float[] values);
internal interface IFontLookup {
    IDocumentValidator FindFont(string name);
}
internal interface IGlyphProvider {
    BrushPaint GetGlyph(RawValue value);
}
/// <summary>
/// The abstract Render takes the step, the target layer and the graphics context; derived classes
/// also inherit ElementSizeSource.
/// </summary>
internal abstract class RenderStepBase : ElementSizeSource {
    public abstract void Render(gnh step, ILayer layer, IGraphicsContext graphics);
}
/// <summary>
/// Codes are 16-bit unsigned for both elements and node references, while the key is a 64-bit
/// unsigned value.
/// </summary>
internal interface ICodeProvider {
    ushort GetCode(DomElement element);
    ushort GetNodeCode(NodeRef node);
    ulong GetKey();
}
internal interface INamed {
    string GetName();
}
/// <summary>
/// SetMin, SetMax and SetValue are independent members, and nothing in this contract enforces min ≤
/// value ≤ max. For example, SetMax(5) followed by SetValue(9) is allowed by these signatures.
/// </summary>
internal interface ICounterState {
    void Reset();
    int Increment(int step);
    int GetValue();
    int GetMax();
    void SetValue(int value);
    void SetDefault();
    void SetMin(int value);
    void SetMax(int value);
    int GetMin();
    string GetLabel();
}
/// <summary>
/// The four Build overloads share the resource argument and differ in what extra input they
/// receive. Resolve is the only member that returns a stream map.
/// </summary>
internal interface IDocumentBuilder2 {
    void Build(FontResourceRef resource);
    void Build(FontResourceRef resource, IElementNode2 node);
    void Build(FontResourceRef resource, IFontInfo2 fontInfo);
    void Build(FontResourceRef resource, IPdfStreamMap streamMap);
    IPdfStreamMap Resolve(FontProgramRef program, IElementNode2 node);
    int GetCount();
}
internal interface IInputSource {
    hsy GetSource();
    void Open(string path);
    void Open(System.IO.Stream stream);
}
/// <summary>
/// GetName and GetCode each come in a form with and without an index. GetLength(name) lets a caller
/// learn how many indexed entries a name may have before using the indexed forms.
/// </summary>
internal interface IEncodingTable {
    int GetIndex(uint code);
    string GetName(uint code, int index);
    string GetName(uint code);
    uint GetCode(string name, int index);
    int GetLength(string name);
    uint GetCode(string name);
}
internal interface IGeometry {
    System.Drawing.PointF GetPoint(abiu location);
    double GetDistance(pjf target, bool absolute);
    void SetOffset(double x, double y);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    ITextMeasurer GetBounds();
    [NoCopy(true)]
    amn GetPath();
    [NoCopy(true)]
    fvl CreatePath(IChainable chain, GlyphKey key);
    double GetScale();
    double GetRotation();
    bool IsClosed();
    void SetClosed(bool value);
}
/// <summary>
/// This collection is itself an INode2 and also enumerates INode2, so collections can be nested as
/// items. Passing an INode2[] selects the array Add overload, while a single node selects the other
/// one. The indexer has both get and set, and is compiled under the name Item.
/// </summary>
internal interface IItemCollection2 : INode2, System.Collections.Generic.IEnumerable<INode2>, System.Collections.IEnumerable, IDocumentContext {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    INode2 this[int index] {
        get;
        set;
    }
    int GetCount();
    void Add(INode2 item);
    void Add(INode2[] items);
    void Insert(INode2 item, int index);
    void Remove(INode2 item);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(INode2 item);
    System.Collections.Generic.List<INode2> ToList();
    System.Collections.Generic.List<INode2> GetItems();
    void SetItems(System.Collections.Generic.List<INode2> items);
}
internal interface ICollectionHolder {
    System.Collections.Generic.IList<ObservableBase> GetItems();
}
/// <summary>
/// None is 0 and is the default value.
/// </summary>
internal enum ValidationLevel : int {
    None = 0,
    Small = 1,
    All = 2,
}
/// <summary>
/// Draw can address a target either by index or by name, with the same selection context in both
/// cases.
/// </summary>
internal interface IDrawingSink {
    void Draw(int index, SelectionContext context);
    void Draw(string name, SelectionContext context);
}
/// <summary>
/// As a Mixin element type, these line, dash and text settings are meant to be combined into other
/// scripted interfaces. Line dashes are exchanged as double arrays through SetLineDash and
/// GetLineDash.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Mixin)]
internal interface ICanvasStyle {
    [BindingName("lineWidth")]
    double LineWidth {
        get;
        set;
    }
    [BindingName("lineCap")]
    string LineCap {
        get;
        set;
    }
    [BindingName("lineJoin")]
    string LineJoin {
        get;
        set;
    }
    [BindingName("miterLimit")]
    double MiterLimit {
        get;
        set;
    }
    [BindingName("setLineDash")]
    void SetLineDash(double[] segments);
    [BindingName("getLineDash")]
    double[] GetLineDash();
    [BindingName("lineDashOffset")]
    double LineDashOffset {
        get;
        set;
    }
    [BindingName("font")]
    string Font {
        get;
        set;
    }
    [BindingName("textAlign")]
    string TextAlign {
        get;
        set;
    }
    [BindingName("textBaseline")]
    string TextBaseline {
        get;
        set;
    }

}
internal interface IDiffSink {
    void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}
/// <summary>
/// Left, Top, Right and Bottom are separate read-only members. They are not derived here from X2,
/// Y2, Width3 and Height3.
/// </summary>
[ComVisible]
[BindingName("DOMRectReadOnly")]
internal interface IDomRectReadOnly {
    [BindingName("x")]
    double X2 {
        get;
    }
    [BindingName("y")]
    double Y2 {
        get;
    }
    [BindingName("width")]
    double Width3 {
        get;
    }
    [BindingName("height")]
    double Height3 {
        get;
    }
    [BindingName("left")]
    double Left {
        get;
    }
    [BindingName("top")]
    double Top {
        get;
    }
    [BindingName("right")]
    double Right {
        get;
    }
    [BindingName("bottom")]
    double Bottom {
        get;
    }

}
internal interface IRevisionHolder {
    bls GetRevision();
    int GetRevisionNumber();
    void SetRevisionNumber(int value);
}
internal interface IFlushable4 {
    void Flush();
}
internal interface IDocumentOptions {
    SessionConfig GetOptionsA();
    void SetOptionsA(SessionConfig value);
    xoz GetOptionsB();
    void SetOptionsB(xoz value);
    bool GetIsEnabledA();
    void SetIsEnabledA(bool value);
    IFormatWriter GetOptionsC();
    void SetOptionsC(IFormatWriter value);
    bool GetIsEnabledB();
    void SetIsEnabledB(bool value);
    DateInput GetOptionsD();
    void SetOptionsD(DateInput value);
    string GetTitle();
    void SetTitle(string value);
}
/// <summary>
/// Length and the Key index are long rather than int, so callers iterating keys should use a long
/// counter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("Storage")]
[ElementType(ElementKind.Interface)]
internal interface IStorage {
    [BindingName("length")]
    long Length {
        get;
    }
    [BindingName("key")]
    string Key(long index);
    [BindingName("getItem")]
    string GetItem(string key);
    [BindingName("setItem")]
    void SetItem(string key, string value);
    [BindingName("removeItem")]
    void RemoveItem(string key);
    [BindingName("clear")]
    void Clear();
}
/// <summary>
/// Error is 0, so an unassigned UrlKind reads as Error until it is classified.
/// </summary>
internal enum UrlKind : int {
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2,
}
internal interface IColorMeasure {
    IResolvedType Measure(System.Drawing.Color color, IDocumentSession2 session, float size);
    bool TryGetSize(out System.Drawing.SizeF size);
}
/// <summary>
/// Most setters take a trailing apply flag; SetFlag, SetFontState and CreateFont do not. Overload
/// choice is by argument count: SetStyle(true, false) binds the two-argument overload, where false
/// is apply, not italic.
/// </summary>
internal interface IGraphicsState2 {
    void SetFlag(bool value);
    void SetFontState(string fontName, bool bold, bool italic, float size, bool underline, bool strikeout);
    void SetName(string name, bool apply);
    void SetDashState(bool dashed, bool rounded, float width, bool apply);
    void SetStyle(bool bold, bool italic, bool apply);
    void SetStyle(bool value, bool apply);
    void SetVisibility(bool visible, bool apply);
    void SetOpacity(float opacity, bool apply);
    void SetBrush(BrushHandle2 brush, bool apply);
    void SetBlend(bool value, bool apply);
    void SetShadow(bool value, bool apply);
    void SetScale(float scale, bool apply);
    void SetIndex(int index, bool apply);
    void SetRotation(float angle, bool apply);
    BrushPaint CreateFont(string familyName, float size, System.Drawing.FontStyle style);
}
internal delegate bool PredicateHandler<T>(T item);
internal delegate void ActionHandler2();
/// <summary>
/// GetChildren returns a list of the same interface, so instances form a tree. Each node carries
/// its own offsets, style, weight and scale.
/// </summary>
internal interface IIndexedList {
    int GetFirstIndex();
    void SetFirstIndex(int value);
    int GetSecondIndex();
    void SetSecondIndex(int value);
    System.Collections.Generic.List<IIndexedList> GetChildren();
    void SetChildren(System.Collections.Generic.List<IIndexedList> children);
    int GetStartOffset();
    void SetStartOffset(int value);
    int GetEndOffset();
    void SetEndOffset(int value);
    ITextMetrics2 GetStyle();
    void SetStyle(ITextMetrics2 style);
    float GetWeight();
    void SetWeight(float value);
    float GetScale();
    void SetScale(float value);
}
internal interface IHolder {
    tih GetValue();
}
/// <summary>
/// SetSample, AddSample and RemoveSample return bool instead of throwing, so callers should check
/// the result. ToArray returns INode2[], not the double values that GetSample reads.
/// </summary>
internal interface ISampleSet {
    int GetCount();
    int GetCapacity();
    double GetSample(int index);
    bool SetSample(int index, double value);
    bool AddSample(int index, double value);
    bool RemoveSample(int index);
    INode2[] ToArray();
}
/// <summary>
/// Pages can be rendered to a System.Drawing.Bitmap in three ways: RenderPage for a numbered page
/// of a document, RenderStream for a numbered page taken from a stream, and RenderThumbnail.
/// Whoever receives a bitmap must dispose it.
/// </summary>
internal interface IPageNode : IDocumentNode3, INode2 {
    INumberValue GetWidth();
    INumberValue GetLength();
    IDataProcessor GetParent5();
    INumberValue GetDepth();
    INamedValue GetChildren();
    IFlag GetContent();
    INode2 GetFirstChild();
    IItemCollection2 GetAnnotations();
    IItemCollection2 GetResources();
    IFlag GetFont();
    IItemCollection2 GetImages();
    IPdfStreamMap GetStreamMap();
    INumberValue GetHeight();
    INamedValue GetNameValue();
    INumberValue GetRotation();
    IPdfAction GetOutline();
    INameValueMap GetFirstElement();
    INameValueMap GetLastElement();
    System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool highQuality);
    System.Drawing.Bitmap RenderStream(int pageNumber, System.IO.Stream stream);
    bool IsVisible();
    vkz GetMetadata();
    bool HasContent();
    INode2 GetParentNode2();
    System.Drawing.Bitmap RenderThumbnail();
    bool HasName(string name);
}
