/// <summary>
/// Declares contracts for a layout, styling, rendering, scripting and document-loading engine:
/// interfaces, enums, delegates, one abstract class and three plain field holders, none with method
/// bodies. ILayoutNode and ILayoutContainer describe a tree of boxes linked by parent, child,
/// sibling and owner references. Each box carries style declarations, box-model measurements and
/// layout flags, and is laid out through a family of Layout overloads. The other types cover style
/// resolution, affine transforms, colour blending, markup writing, resource access and
/// script-facing objects. All behaviour, call order and null handling belong to the implementing
/// types.
/// </summary>
internal interface ILayoutNode : System.IDisposable {
    zkq.zks GetStyle();
    void SetStyle(zkq.zks value);
    /// <summary>
    /// Parent, owner and containing block are separate getters, so a node can report a different
    /// node for each; the interface does not tie them together.
    /// </summary>
    ILayoutNode GetParent();
    void SetParent(ILayoutNode value);
    System.Collections.Generic.IEnumerable<ILayoutNode> GetAncestors();
    /// <summary>
    /// The opacity is nullable, so an implementation can report "not set" separately from any real
    /// value such as 1.
    /// </summary>
    System.Nullable<float> GetOpacity();
    void SetOpacity(System.Nullable<float> value);
    zmg GetWidth();
    void SetWidth(zmg value);
    zmg GetMinWidth();
    zmg GetMaxWidth();
    zmg GetHeight();
    void SetHeight(zmg value);
    zmg GetMinHeight();
    void SetMinHeight(zmg value);
    zmg GetMaxHeight();
    void SetMaxHeight(zmg value);
    zmg GetContentWidth();
    zmg GetContentHeight();
    zmg GetLineHeight();
    void SetLineHeight(zmg value);
    zkq.zkt GetDisplay();
    void SetDisplay(zkq.zkt value);
    System.Collections.Generic.IList<ILayoutNode> GetChildNodes();
    void SetChildNodes(System.Collections.Generic.IList<ILayoutNode> value);
    zmg GetFontSize();
    void SetFontSize(zmg value);
    zmg GetComputedFontSize();
    zmg GetBaseline();
    CssStyleDeclaration GetStyleDeclaration();
    void SetStyleDeclaration(CssStyleDeclaration value);
    CssStyleDeclaration GetComputedStyle();
    void SetComputedStyle(CssStyleDeclaration value);
    zmg GetBorder();
    void SetBorder(zmg value);
    int GetColumnSpan();
    void SetColumnSpan(int value);
    int GetRowSpan();
    void SetRowSpan(int value);
    bool GetIsVisible();
    void SetIsVisible(bool value);
    bool IsBlock();
    bool IsInline();
    bool GetIsFloating();
    void SetIsFloating(bool value);
    bool IsPositioned();
    bool IsAbsolute();
    bool IsFixed();
    bool GetIsLaidOut();
    void SetIsLaidOut(bool value);
    bool GetIsDirty();
    void SetIsDirty(bool value);
    bool IsTable();
    bool IsTableCell();
    bool GetKeepTogether();
    void SetKeepTogether(bool value);
    bool IsListItem();
    bool IsReplaced();
    bool GetPageBreakBefore();
    void SetPageBreakBefore(bool value);
    bool IsEmpty();
    bool GetPageBreakAfter();
    void SetPageBreakAfter(bool value);
    zmg GetTextIndent();
    void SetTextIndent(zmg value);
    zmg GetLetterSpacing();
    void SetLetterSpacing(zmg value);
    tty GetTextAlign();
    void SetTextAlign(tty value);
    che GetVerticalAlign();
    void SetVerticalAlign(che value);
    zig GetPosition();
    void SetPosition(zig value);
    ntw GetFloat();
    void SetFloat(ntw value);
    zmg GetWordSpacing();
    zmg GetLeft();
    void SetLeft(zmg value);
    zmg GetTop();
    void SetTop(zmg value);
    zmg GetRight();
    void SetRight(zmg value);
    zmg GetOffsetLeft();
    zmg GetBottom();
    void SetBottom(zmg value);
    zmg GetMarginTop();
    void SetMarginTop(zmg value);
    zmg GetMarginRight();
    void SetMarginRight(zmg value);
    zmg GetMarginBottom();
    void SetMarginBottom(zmg value);
    zmg GetMarginLeft();
    void SetMarginLeft(zmg value);
    zmg GetOuterWidth();
    zmg GetOuterHeight();
    zmg GetInnerWidth();
    zmg GetPaddingTop();
    void SetPaddingTop(zmg value);
    zmg GetPaddingRight();
    void SetPaddingRight(zmg value);
    zmg GetPaddingBottom();
    void SetPaddingBottom(zmg value);
    zmg GetInnerHeight();
    /// <summary>
    /// The result is an immutable two-string Tuple, so a caller cannot change the font families
    /// through the returned object.
    /// </summary>
    System.Tuple<string, string> GetFontFamilies();
    zmg GetPaddingLeft();
    void SetPaddingLeft(zmg value);
    zmg GetBorderWidth();
    void SetBorderWidth(zmg value);
    ovu GetBackground();
    void SetBackground(ovu value);
    zmg GetBorderRadius();
    void SetBorderRadius(zmg value);
    mce GetAnchor();
    void SetAnchor(mce value);
    string GetName();
    void SetName(string value);
    zmg GetOutlineWidth();
    void SetOutlineWidth(zmg value);
    bool GetWrapText();
    void SetWrapText(bool value);
    OverflowMode GetOverflowX();
    void SetOverflowX(OverflowMode value);
    OverflowMode GetOverflowY();
    void SetOverflowY(OverflowMode value);
    zmg GetZIndex();
    void SetZIndex(zmg value);
    tyh GetRoot();
    bool GetIsRendered();
    void SetIsRendered(bool value);
    ILayoutNode GetContainingBlock();
    System.Type[] GetSupportedTypes();
    /// <summary>
    /// The five Layout overloads add one parameter at a time: width, then height, force and
    /// recursive. What the shorter forms pass for the omitted values is left to the implementation.
    /// </summary>
    void Layout();
    void Layout(float width);
    void Layout(float width, float height);
    void Layout(float width, float height, bool force);
    void Layout(float width, float height, bool force, bool recursive);
    sjt GetBorderTopStyle();
    void SetBorderTopStyle(sjt value);
    sjt GetBorderRightStyle();
    void SetBorderRightStyle(sjt value);
    sjt GetBorderBottomStyle();
    void SetBorderBottomStyle(sjt value);
    sjt GetBorderLeftStyle();
    void SetBorderLeftStyle(sjt value);
    xex GetTransform();
    void SetTransform(xex value);
    /// <summary>
    /// The edges are given as left, top, right and bottom, not as origin plus size like
    /// System.Drawing.RectangleF.
    /// </summary>
    hrz CreateRectangle(zmg left, zmg top, zmg right, zmg bottom);
    hrz CreateOffsetBox(float offset);
    hrz GetBorderBox();
    hrz GetPaddingBox();
    hrz GetContentBox();
    IGraphicsPath2 GetClipPath();
    void SetClipPath(IGraphicsPath2 value);
    zmg GetBorderTopWidth();
    void SetBorderTopWidth(zmg value);
    zmg GetBorderRightWidth();
    void SetBorderRightWidth(zmg value);
    zmg GetBorderBottomWidth();
    void SetBorderBottomWidth(zmg value);
    zmg GetBorderLeftWidth();
    void SetBorderLeftWidth(zmg value);
    zmg GetColumnGap();
    void SetColumnGap(zmg value);
    bool GetIsRotated();
    void SetIsRotated(bool value);
    float GetRotation();
    void SetRotation(float value);
    zmg GetRowGap();
    void SetRowGap(zmg value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    /// <summary>
    /// Each counter name maps to a List&lt;int&gt;, so one name can hold several integers. The
    /// getter hands back the mutable Dictionary type itself, not a read-only view.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetCounters();
    void SetCounters(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);
    /// <summary>
    /// The previous-sibling and next-sibling setters are independent members. Nothing in this
    /// contract makes setting one link update the matching link on the other node.
    /// </summary>
    ILayoutNode GetPreviousSibling();
    void SetPreviousSibling(ILayoutNode value);
    ILayoutNode GetNextSibling();
    void SetNextSibling(ILayoutNode value);
    /// <summary>
    /// The bounds are a nullable RectangleF, so "no bounds" can be told apart from an empty
    /// rectangle at the origin.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetBounds();
    void SetBounds(System.Nullable<System.Drawing.RectangleF> value);
    /// <summary>
    /// System.Tuple is immutable. To move a node, a caller passes a new tuple to SetOffset instead
    /// of editing the returned one.
    /// </summary>
    System.Tuple<float, float> GetOffset();
    void SetOffset(System.Tuple<float, float> value);
    ILayoutNode GetOwner();
    void SetOwner(ILayoutNode value);
}

/// <summary>
/// Holds fifteen public float fields, numbered 0 to 14, each 0f until assigned. Because this is a
/// class, every holder of a reference sees writes made through any other holder.
/// </summary>
internal sealed class CoefficientSet {
    internal float Coefficient0;
    internal float Coefficient1;
    internal float Coefficient2;
    internal float Coefficient3;
    internal float Coefficient4;
    internal float Coefficient5;
    internal float Coefficient6;
    internal float Coefficient7;
    internal float Coefficient8;
    internal float Coefficient9;
    internal float Coefficient10;
    internal float Coefficient11;
    internal float Coefficient12;
    internal float Coefficient13;
    internal float Coefficient14;
}

internal interface IFormattedItem {
    string GetName();
    bit GetSource();
    IFormatter GetFormatter();
}

internal interface ILinkedSheetOwner {
    ILinkedSheet GetLinkedSheet();
    void SetLinkedSheet(ILinkedSheet value);
}

/// <summary>
/// Because this is a struct, copying it copies the Characters array reference, so both copies share
/// one array. In a default instance Characters is null and Character is '\0'.
/// </summary>
internal struct CharacterMapping {
    public char Character;
    public char[] Characters;
}

/// <summary>
/// Follows the usual .NET event shape of a sender object plus an argument object.
/// </summary>
internal delegate void ItemEventHandler(object sender, ojs e);

internal interface IContextProvider {
    khz GetContext();
}

internal interface ICloneableItem {
    dyt Clone();
}

/// <summary>
/// Exposes the six numbers of a two-dimensional affine matrix, using the same m11, m12, m21, m22,
/// offsetX, offsetY names as System.Drawing.Drawing2D.Matrix.
/// </summary>
internal interface ITransformMatrix {
    float GetM11();
    float GetM12();
    float GetM21();
    float GetM22();
    float GetOffsetX();
    float GetOffsetY();
    float[] ToArray();
    ITransformMatrix Clone();
    void Reset();
    void Invert();
    void Multiply(ITransformMatrix matrix);
    /// <summary>
    /// MatrixOrder is the System.Drawing enum: Prepend and Append decide on which side of this
    /// matrix the argument is multiplied.
    /// </summary>
    void Multiply(ITransformMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void SetMatrix(ITransformMatrix matrix);
    void SetMatrix(float m11, float m12, float m21, float m22, float offsetX, float offsetY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}

internal interface IDocumentListener {
    void OnDocumentLoaded(IDocumentSource source, bool completed);
    void OnDocumentOpened(IDocumentSource source);
    void OnDocumentClosed(IDocumentSource source);
    void Close();
}

/// <summary>
/// Takes a target handle plus an array of further handles and returns a single HandleBase.
/// </summary>
internal interface IHandleCombiner {
    HandleBase Combine(HandleBase target, HandleBase[] handles);
}

/// <summary>
/// Offers the content in three forms: an untyped object, text and a stream. Callers can check
/// IsText, IsBinary and IsAvailable before choosing one.
/// </summary>
internal interface IResourceContent {
    bool IsText();
    bool IsBinary();
    bool IsCached();
    bool IsAvailable();
    object GetData();
    string GetText();
    System.IO.Stream OpenStream();
}

/// <summary>
/// Combines many inherited contracts, including IDisposable, so a holder of a window object is also
/// responsible for disposing it.
/// </summary>
internal interface IScriptWindow : aaqk, lf, fkq, mbj, ITimers, IDocumentView, IDocumentHolder, System.IDisposable {
    ICounterSource History {
        get;
    }

    [ElementName("navigator")]
    aatl Navigator {
        get;
    }

    [ElementName("console")]
    IScriptConsole Console {
        get;
    }

    [ElementName("postMessage")]
    void PostMessage(object message);
}

/// <summary>
/// Start and end are each split into a DateTime date and a separate TimeSpan time, set through
/// separate members. Combining them is left to the caller.
/// </summary>
internal interface IEventItem {
    IDataDictionary GetProperties();
    string GetTitle();
    void SetTitle(string value);
    string GetDescription();
    void SetDescription(string value);
    string GetLocation();
    void SetLocation(string value);
    string GetOrganizer();
    void SetOrganizer(string value);
    string GetCategory();
    void SetCategory(string value);
    string GetId();
    System.DateTime GetStartDate();
    void SetStartDate(System.DateTime value);
    System.TimeSpan GetStartTime();
    void SetStartTime(System.TimeSpan value);
    System.DateTime GetEndDate();
    void SetEndDate(System.DateTime value);
    System.TimeSpan GetEndTime();
    void SetEndTime(System.TimeSpan value);
    bool GetIsActive();
    void SetIsActive(bool value);
    string GetLabel();
    void SetLabel(string value);
}

/// <summary>
/// Adds stylesheet lookup, style merging, inline-style parsing, font-face and page-style collection
/// and URL resolution to IQueryResolver.
/// </summary>
internal interface IStyleResolver : IQueryResolver {
    string GetName();
    int GetIndex();
    sbf GetStyleSheets();
    CssStyleDeclaration GetLabelStyle(IElement element, LabelKind kind);
    CssStyleDeclaration MergeStyles(CssStyleDeclaration first, CssStyleDeclaration second);
    CssStyleDeclaration GetInlineStyle(NodeSource source, string text);
    CssStyleDeclaration GetComputedStyle(IElement element);
    ciu GetMedia(bux media);
    System.Collections.Generic.List<ICssFontFaceRule> GetFontFaces(pbl source);
    System.Collections.Generic.Dictionary<ory, CssStyleDeclaration> GetPageStyles(NodeSource source);
    bool HasStyle(ory key);
    ICssStyleDeclaration ParseDeclaration(string text, IElement element);
    ICssStyleDeclaration GetStyleDeclaration(IElement element, string name);
    string ResolveUrl(string url);
}

/// <summary>
/// Version, Commit and Rollback sit on top of IBoundsHolder2.
/// </summary>
internal interface ITransaction : IBoundsHolder2 {
    int GetVersion();
    void Commit();
    void Rollback();
}

internal interface ITickCounter {
    int GetCount();
    long GetTicks();
}

/// <summary>
/// Every value is assigned explicitly and runs without gaps from 0 to 25. Reordering the lines
/// keeps the numbers, but changing a number changes what any stored integer refers to.
/// </summary>
internal enum TextRunProperty : int {
    AlternativeLanguage = 0,
    Bold = 1,
    Baseline = 2,
    BookmarkLinkTarget = 3,
    Capitalization = 4,
    IsDirty = 5,
    HasSpellingError = 6,
    Italics = 7,
    Kerning = 8,
    Kumimoji = 9,
    Language = 10,
    NoProofing = 11,
    NormalizeHeights = 12,
    SmartTagsClean = 13,
    SmartTagID = 14,
    Spacing = 15,
    Strikethrough = 16,
    FontSize = 17,
    Underline = 18,
    Fill = 19,
    Outline = 20,
    HighlightColor = 21,
    LatinFont = 22,
    EastAsianFont = 23,
    SymbolFont = 24,
    ComplexScriptFont = 25,
}

/// <summary>
/// ExtensionKind marks this interface with ElementKind.Service.
/// </summary>
[ExtensionKind(ElementKind.Service)]
internal interface IColorMapper {
    /// <summary>
    /// Maps four doubles to a gradient stop. The callback turns a string into a
    /// System.Drawing.Color.
    /// </summary>
    IGradientStop MapColor(double first, double second, double third, double fourth, System.Func<string, System.Drawing.Color> colorLookup);
}

/// <summary>
/// Explicit values run from 0 to 23. None is 0, so default(CssUnit) and a new field of this type
/// both read as None.
/// </summary>
internal enum CssUnit : int {
    None = 0,
    Percent = 1,
    EM = 2,
    EX = 3,
    PX = 4,
    GD = 5,
    REM = 6,
    VW = 7,
    VH = 8,
    VM = 9,
    CH = 10,
    MM = 11,
    CM = 12,
    IN = 13,
    PT = 14,
    PC = 15,
    DEG = 16,
    GRAD = 17,
    RAD = 18,
    TURN = 19,
    MS = 20,
    S = 21,
    Hz = 22,
    kHz = 23,
}

/// <summary>
/// WriteChars and WriteRaw share the buffer, index, count shape: they use count characters of
/// buffer starting at position index.
/// </summary>
internal interface IMarkupWriter {
    void SetRange(IRangeInfo range);
    void Flush();
    void Clear();
    void WriteAttribute(string name, string value);
    void WriteProcessingInstruction(string name, string text);
    void WriteComment(string text);
    void WriteStartElement(string prefix, string localName, string namespaceUri, ILocalizedNames names);
    void WriteEndElement(string prefix, string localName, string namespaceUri);
    void WriteChars(char[] buffer, int index, int count);
    void WriteRaw(char[] buffer, int index, int count);
    void WriteLine(string text);
}

/// <summary>
/// Both overloads take a name and an smm options value. One reads from an open Stream, the other
/// from a string path.
/// </summary>
internal interface IDocumentLoader {
    dky Load(System.IO.Stream stream, string name, smm options);
    dky Load(string path, string name, smm options);
}

/// <summary>
/// The type parameters run result-first, the reverse of Func&lt;TInput, TResult&gt;. A lambda
/// converts to either type, but the two delegate types cannot be assigned to each other.
/// </summary>
internal delegate TResult ValueFactory<TResult, TInput>(TInput input);

[ExtensionKind(ElementKind.Service)]
internal interface IRenderContext : System.IDisposable {
    qtp GetForeground();
    qtp GetBackground();
    IUsageHandle Acquire(pns resource);
    IUsageHandle AcquireShared(pns resource);
    IGraphicsPath2 GetPath();
    yhe GetFill();
    yhe GetStroke();
    aet GetTransform();
    float GetOpacity();
    box GetBox();
    yhe GetClip();
    float[] GetValues();
    yhe GetBorder();
    yhe GetBorderTop();
    yhe GetBorderRight();
    yhe GetBorderBottom();
    yhe GetBorderLeft();
    yhe GetMarginTop();
    yhe GetMarginRight();
    yhe GetMarginBottom();
    yhe GetMarginLeft();
    yhe GetPadding();
    yhe GetOutline();
    ciu GetFont();
    yhe GetShadow();
    float GetLineWidth();
    float GetMiterLimit();
    float GetFlatness();
    ciu GetOptions();
    kmu GetLineCap();
    kmu GetLineJoin();
    kmu GetDashPattern();
    ciu GetBlendMode();
    mzm GetRenderingIntent();
    ciu GetSoftMask();
    ciu GetLanguage();
    ciu GetColorSpace();
}

/// <summary>
/// As a [Flags] enum the bits combine: EmbeddedProfile | UseWithEmbeddedDataOnly is 3u, and 0 means
/// neither flag is set.
/// </summary>
[System.Flags]
internal enum ColorProfileFlags : uint {
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}

internal interface IWriterResolver {
    IItemWriter Resolve(nbh key);
}

/// <summary>
/// A subclass has to override both Blend forms, so callers can use either the per-channel version
/// with out parameters or the Vector4 version.
/// </summary>
internal abstract class BlendOperation {
    public abstract void Blend(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha);

    public abstract System.Numerics.Vector4 Blend(System.Numerics.Vector4 source, System.Numerics.Vector4 backdrop);
}

internal interface ICounterProvider {
    ICounterSet GetCounterSet();
    string GetName();
}

/// <summary>
/// Reads items from a stream, with an int count parameter.
/// </summary>
internal interface IDrawableReader {
    System.Collections.Generic.List<Drawable> ReadItems(System.IO.Stream stream, int count);
}

/// <summary>
/// ElementMarker and ElementName sit on this console interface; its single Log member is named
/// "log".
/// </summary>
[ElementMarker]
[ElementName("Console")]
internal interface IScriptConsole {
    [ElementName("log")]
    void Log(object[] values);
}

internal interface IFeatureToggle {
    bool IsEnabled();
}

/// <summary>
/// Describes one channel by a single-character name and float minimum and maximum bounds.
/// </summary>
internal interface IChannelInfo {
    float GetMinimum();
    char GetChannelName();
    float GetMaximum();
}

internal interface IEditSession {
    mqx GetReader();
    jrx GetContext();
    bool IsOpen();
    bool IsModified();
    void Close();
}

/// <summary>
/// The three overloads take the sources and targets as cze arrays, as uint arrays, or as
/// dictionaries keyed by uint.
/// </summary>
internal interface IMappingFactory {
    miz CreateMapping(cze[] sources, cze[] targets, string name);
    miz CreateMapping(uint[] sources, uint[] targets, string name);
    miz CreateMapping(System.Collections.Generic.IDictionary<uint, cze> sources, System.Collections.Generic.IDictionary<uint, cze> targets, string name);
}

/// <summary>
/// Any is 0, so it is what a default or unassigned FlowKind holds.
/// </summary>
internal enum FlowKind : int {
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal interface ILayoutContainer : ILayoutNode, System.IDisposable {
    /// <summary>
    /// The Copy overloads add one flag at a time after the display value: deep, then keepStyle.
    /// </summary>
    ILayoutContainer Copy(zkq.zkt display);
    ILayoutContainer Copy(zkq.zkt display, bool deep);
    ILayoutContainer Copy(zkq.zkt display, bool deep, bool keepStyle);
    System.Collections.Generic.IEnumerable<ILayoutNode> GetChildren();
    IBezierData GetBezierData();
    void SetFlags(bool first, bool second);
    void Visit(wuc visitor);
    /// <summary>
    /// Pairs an ovu value with a layout node for each result, looked up by an ovu key.
    /// </summary>
    System.Collections.Generic.IEnumerable<System.Tuple<ovu, ILayoutNode>> GetPairs(ovu key);
}

internal interface IResourceScope : IScopedResource, System.IDisposable {
    kuw Open(nhc request);
}

internal interface IAnimatedElement : INodeContainer, IPdfElement, IDrawableNode {
    ITextNode GetRoot();
    ITextNode GetFirstNode();
    ITextNode GetLastNode();
    IDocumentModel2 GetSize();
    ITextStyle GetStyle();
    ebq GetFormat();
    ITextStyle GetDefaultStyle();
    ebq GetDefaultFormat();
    bool GetActive();
    bool GetHidden();
    bool GetLocked();
    void SetEnabled(bool value);
    bool GetEnabled();
    bool GetVisible();
    string GetSource();
    string GetTarget();
    string GetPath();
    double Evaluate(string expression, double defaultValue);
    double Evaluate(string expression, double defaultValue, out pjs[] errors);
    double Evaluate(ITextSource expression, double defaultValue);
    double Evaluate(ITextSource expression, double defaultValue, out pjs[] errors);
    /// <summary>
    /// This overload returns everything through out parameters: result, remainder, errors and a
    /// succeeded flag. strict is the only input flag.
    /// </summary>
    void Evaluate(ITextSource expression, double defaultValue, out double result, out double remainder, out pjs[] errors, out bool succeeded, bool strict);
    /// <summary>
    /// These overloads evaluate only the part of the expression given by start and length.
    /// </summary>
    double Evaluate(ITextSource expression, int start, int length, double defaultValue);
    double Evaluate(ITextSource expression, int start, int length, double defaultValue, out pjs[] errors);
    double Evaluate(ITextSource expression, int start, int length, double defaultValue, out pjs[] errors, bool strict);
    double Power(char operation, double value);
    double GetRandom();
    string Format(ITextSource source, bool trim);
    string Format(ITextSource source);
    double Sine(double value);
    double Cosine(double value);
    double Tangent(double value);
    double Logarithm(double value);
    bool TryParse(xky input, out ITextSource result, oqm options);
    bool TryParse(string input, out ITextSource result, oqm options);
    ITextNormalizer GetMode();
    void Start();
    void Stop();
    void Pause();
    bool IsRunning();
    bool IsPaused();
    bool IsValid();
    bool IsReady();
}

/// <summary>
/// Evaluate accepts either a single double or an array of doubles.
/// </summary>
internal interface ISplineNode : INodeContainer, IPdfElement, IDrawableNode {
    uoy GetCurve();
    double[] GetKnots();
    double[] GetSamples();
    int GetDegree();
    int GetCount();
    double[] Evaluate(double[] values);
    double Evaluate(double value);
}

/// <summary>
/// ComVisible(true) exposes this interface to COM, and ExtensionKind marks it as Scripted.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind(ElementKind.Scripted)]
internal interface IElementsHost {
    aacf Elements {
        get;
    }

}

/// <summary>
/// Holds four float edges, each 0f until set. Because it is a class, a shared instance changed in
/// one place is seen everywhere it is referenced.
/// </summary>
internal sealed class BoxEdges {
    internal float Left;
    internal float Top;
    internal float Right;
    internal float Bottom;
}

internal interface IPoint4 {
    double GetX();
    double GetY();
    double GetZ();
    double GetW();
}

/// <summary>
/// Values run from 0 to 12 in alphabetical order of the names, each assigned explicitly.
/// </summary>
internal enum JsxNodeType : int {
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12,
}

internal interface IScaler {
    double Scale(double value);
}

/// <summary>
/// GetHistory and GetMetadata return mutable collection types, LinkedList and List, not read-only
/// views.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind(ElementKind.Scripted)]
internal interface IResourceNavigator : IResourceSource {
    jlt GetFirst();
    void SetFirst(jlt value);
    jlt GetCurrent();
    void SetCurrent(jlt value);
    System.Collections.Generic.List<MetadataNodeBase> GetMetadata();
    System.Collections.Generic.LinkedList<jlt> GetHistory();
    bool Contains(string name);
}

[ExtensionKind(ElementKind.Service)]
internal interface IBinaryLoader {
    /// <summary>
    /// Takes a graphics context, a raw byte array and a name, and returns an ITransformTarget.
    /// </summary>
    ITransformTarget LoadBinary(IGraphicsContext4 context, byte[] data, string name);
}
