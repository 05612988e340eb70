/// <summary>
/// Declares contracts only, with no method bodies, so every behaviour comes from implementing
/// classes elsewhere in the program. The members cover several areas: element and style access,
/// drawing and geometry, text and font measurement, requests and document hosting, and
/// script-facing bindings. Types marked ComVisible(true) carry BindingName values that match CSSOM,
/// SVG and HTML interface and member names, such as CSSImportRule, insertRule and
/// SVGFilterPrimitiveStandardAttributes. Because of this, the C# member names can differ from the
/// names that script code sees. Several interfaces extend System.IDisposable, so whoever holds one
/// of them must call Dispose when finished.
/// </summary>
internal interface IElementStyle {
    string GetFontName();
    void SetFontName(string fontName);
    string GetFontFamily();
    void SetFontFamily(string fontFamily);
    string GetColor();
    void SetColor(string color);
    void ApplyBrush(TextAlignment3 brush);
    oyb CreateBox(float x, float y, float width, float height, float radiusX, float radiusY, xzj format);
    oyb CreateLine(float length, xzj format, bool horizontal);
    oyb CreateSegment(float start, float end, xzj format, bool horizontal);
    oyb CreateText(float x, float y, string text, xzj format);
    void AddAttribute(string name, xzj format);
    /// <summary>
    /// The two CreateElement overloads differ only in whether a position is passed, so the overload
    /// without x and y leaves placement to the implementation.
    /// </summary>
    oyb CreateElement(string name, float x, float y, IPdfResolver resolver);
    oyb CreateElement(string name, IPdfResolver resolver);
    oyb CreateCircle(float x, float y, float radius);
    oyb CreateEllipse(float x, float y, float radiusX, float radiusY);
    void Attach(btj.btk state);
    void Detach(quj item);
    void AddChildren(System.Collections.Generic.List<oyb> children);
    oyb InsertNode(cwm position, oyb node);
    oyb GetFirstNode(System.Collections.Generic.IList<oyb> nodes);
    oyb GetLastNode(System.Collections.Generic.IList<oyb> nodes);
    oyb FindNodeByName(string name);
    void RemoveNode(oyb node);
    xzj GetStyle(string name);
    System.Collections.Generic.IDictionary<string, xzj> GetStyles();
    btj GetParent();
    btj.btk GetState();
    bbg GetBounds();
    int GetCount();
    void SetCount(int count);
    System.Collections.Generic.List<oyb> GetChildren();
    aaae GetLayout();
    int GetIndex();
    ety GetAlignment();
    float GetOpacity();
    System.Drawing.FontStyle GetFontStyle();
    void Reset();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsSelected();
    void SetSelected(bool selected);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    bool HasFocus();
    void SetFocus(bool focus);
    void Begin();
    void SetActive(bool active);
    void End();
    void Commit();
    void Move(float dx, float dy, bool relative);
    TextAlignment3 GetBrush();
    btj GetOwner();
    void Refresh();
    void Invalidate();
    TextAlignment3 GetPen();
    void SetPen(TextAlignment3 pen);
    void SetDirty(bool dirty);
    xzj GetFormat();
    void SetFormat(xzj format);
    /// <summary>
    /// Several setters take a notify flag alongside the value: SetIndex, SetText, SetSpacing and
    /// SetOffset. Listeners are added and removed as duj objects through Subscribe and Unsubscribe.
    /// </summary>
    void SetIndex(int index, bool notify);
    void Clear();
    void Flush();
    bool HasChanges();
    void Subscribe(duj listener);
    void Unsubscribe(duj listener);
    System.Collections.Generic.IList<oyb> GetNodes();
    void Initialize();
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    float GetX();
    void SetX(float x);
    float GetY();
    void SetY(float y);
    float GetNumber(string name);
    void SetNumber(string name, float value);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    bbg GetRect();
    void SetRect(bbg rect);
    bbg GetMargin();
    void SetMargin(bbg margin);
    System.Drawing.SizeF GetSize();
    void SetSize(System.Drawing.SizeF size);
    bbg GetPadding();
    bool IsMultiline();
    void SetMultiline(bool multiline);
    System.Drawing.FontStyle GetTextStyle();
    void SetTextStyle(System.Drawing.FontStyle style);
    void SetText(string text, bool notify);
    void SetSpacing(float spacing, bool notify);
    void SetLineSpacing(float spacing);
    void ApplyFontStyle(System.Drawing.FontStyle style, bool enable);
    void SetLabel(string label);
    void Select();
    void SetFlag(bool flag);
    void AddChild(oyb child);
    void Update();
    void Layout();
    void Measure();
    fdc GetPainter();
    bool IsPainted();
    void SetPainted(bool painted);
    void SetOffset(float offset, bool notify);
    void SetOffsetX(float offsetX);
    void Reflow();
    float GetLeft();
    float GetTop();
    float GetRight();
    void Accept(xj visitor);
    xzr GetContext();
    void SetContext(xzr context);
    bool CanUndo();
    bool Contains(bbg rect);
    bool IsEmpty();
    void SetEmpty(bool empty);
    zjk GetScript();
    zjk GetProgram();
    bool IsRunning();
    void SetRunning(bool running);
    bool IsSealed();
    void SetSealed(bool isSealed);
    void Pause();
    void Resume();
    /// <summary>
    /// Query takes both a selector string and a bbg area, and returns its matches as a
    /// List&lt;oyb&gt;.
    /// </summary>
    System.Collections.Generic.List<oyb> Query(string selector, bbg area);
    ihw GetHandle();
    void SetHandle(ihw handle);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface IRangeHolder {
    /// <summary>
    /// Start and end use the sxq type, while anchor and focus use foi, so the two pairs are read
    /// and written through separate accessors.
    /// </summary>
    sxq GetStart();
    void SetStart(sxq start);
    sxq GetEnd();
    void SetEnd(sxq end);
    foi GetAnchor();
    void SetAnchor(foi anchor);
    foi GetFocus();
    void SetFocus(foi focus);
}

internal interface IIntCalculator {
    /// <summary>
    /// One overload takes a single int and the other takes two, both returning int. The interface
    /// does not say how overflow is handled; that is up to each implementer.
    /// </summary>
    int Calculate(int value);
    int Calculate(int first, int second);
}

internal interface IScriptValues {
    /// <summary>
    /// Every getter locates a value by both a name and an index. The required, strict and allowNull
    /// flags, or a defaultValue, tell the implementation how to treat a value that is absent or
    /// does not convert.
    /// </summary>
    object GetObject(string name, int index, bool required, bool strict);
    double GetDouble(string name, int index, bool required);
    object GetValue(string name, int index, object defaultValue);
    double GetDoubleOrDefault(string name, int index, double defaultValue);
    double ConvertDouble(string name, int index, double defaultValue, bool strict);
    object ConvertObject(string name, int index, object defaultValue, bool strict);
    object GetObjectFlags(string name, int index, bool required, bool strict, bool allowNull);
    double GetDoubleFlags(string name, int index, bool required, bool strict);
    object GetObjectArray(string name, int index, object[] values);
    void Visit(yzl<string> visitor);
}

/// <summary>
/// Follows the .NET event-handler shape of a sender object plus an argument object, here of type
/// dcu.
/// </summary>
internal delegate void NotifyHandler(object sender, dcu args);

/// <summary>
/// Save and Restore take no arguments, so any saved state must be kept inside the implementing
/// object.
/// </summary>
internal interface IRenderState3 {
    void SetLevel(int level);
    bool IsActive();
    void SetActive(bool active);
    void SetClipped(bool clipped);
    int GetPosition();
    void SetPosition(int position);
    zr GetTransform();
    void SetTransform(zr transform);
    int GetDepth();
    void SetDepth(int depth);
    mej GetMatrix();
    void SetMatrix(mej matrix);
    void SetData(byte[] data);
    void Translate(float dx, float dy);
    void Save();
    void Restore();
    void Reset();
    /// <summary>
    /// Entries can be reached three ways: all at once as a dictionary keyed by int, one by int
    /// index through GetEntry, or by matching an mej matrix through FindEntry.
    /// </summary>
    System.Collections.Generic.IDictionary<int, zr> GetEntries();
    zr GetEntry(int index);
    zr FindEntry(mej matrix);
    ColorValue Transform(ColorValue color);
}

/// <summary>
/// Extends IDisposable, so callers own the context's lifetime and should dispose it, for example
/// with a using block.
/// </summary>
internal interface IDrawingContext : System.IDisposable {
    IShapeStyle2 GetBrushSource();
    /// <summary>
    /// This overload has no direction flag; the overload after it lets the caller choose
    /// counter-clockwise drawing explicitly.
    /// </summary>
    void DrawArc(double x, double y, double radius, double startAngle, double endAngle);
    void DrawArc(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);
    void DrawEllipse(double x, double y, double radiusX, double radiusY, double rotation);
    void BeginPath();
    void DrawCurve(double x1, double y1, double x2, double y2, double x3, double y3);
    void DrawRectangle(float x, float y, float width, float height);
    /// <summary>
    /// The overloads of DrawPath, FillPath, IsPointInPath, IsPointInClip and Clip that take no
    /// IPathBuilder receive no path at all, so they must act on path state held inside the context.
    /// The overloads that take an IPathBuilder act on the path passed in.
    /// </summary>
    void DrawPath(IScale scale);
    void DrawPath(IPathBuilder path, IScale scale);
    void ClosePath();
    void DrawImage(byte[] data, IRenderTarget2 target, System.Drawing.RectangleF bounds);
    void DrawBezier(double x1, double y1, double x2, double y2, double x3, double y3, double tension);
    void DrawBezier(double x1, double y1, double x2, double y2, double x3, double y3, double tension, bool closed);
    void FillPath(IScale scale);
    void FillPath(IPathBuilder path, IScale scale);
    void ClipRectangle(float x, float y, float width, float height);
    System.Drawing.RectangleF GetClipBounds();
    /// <summary>
    /// Returns exactly the Tuple&lt;int, int, cof&gt; that DrawTuple accepts, so a measured result
    /// can be passed straight back and drawn at integer x and y.
    /// </summary>
    System.Tuple<int, int, cof> MeasureText(float x, float y, float width, float height);
    bool IsPointInPath(float x, float y, IScale scale);
    bool IsPointInPath(IPathBuilder path, float x, float y, IScale scale);
    bool IsPointInClip(float x, float y);
    bool IsPointInClip(IPathBuilder path, float x, float y);
    float GetStringWidth(string text);
    void DrawTuple(System.Tuple<int, int, cof> data, int x, int y);
    void DrawLine(double x1, double y1, double x2, double y2);
    void Scale(float x, float y, float scaleX, float scaleY);
    void Rotate();
    void Stroke();
    void Clip();
    void Clip(IPathBuilder path);
    void FillRectangle(float x, float y, float width, float height);
}

internal delegate void ReadyHandler();

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSImportRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssImportRule : ICssRule {
    [BindingName("href")]
    string Href { get; }
    [BindingName("media")]
    IStringCollection Media { get; }
    [BindingName("styleSheet")]
    [JsNullable]
    ICssStyleSheet StyleSheet { get; }
}

internal interface IXmlNodeHandler {
    System.Xml.XmlNode GetNode();
    void SetNode(System.Xml.XmlNode node);
    bool IsNodeMatch(System.Xml.XmlNode node);
}

internal interface IFormatRegistry {
    void Register(IVisitable item);
    void Unregister(IVisitable item);
    bool IsLocked();
    void SetResolver(aajx resolver);
    IErrorSink Resolve(System.Type type);
}

/// <summary>
/// Adds to IXmlLoader the ability to write raw bytes starting at a given offset.
/// </summary>
internal interface IBinaryXmlLoader : IXmlLoader {
    void WriteBytes(int offset, byte[] data);
}

internal interface IDocumentView {
    void SetHost(gob host);
    gob GetHost();
    void SetLoader(BindOptions options);
    BindOptions GetLoader();
    void AttachLoader(BindOptions options);
    ILayerBinder GetNavigator();
    IStringLookup GetScreen();
    IVisitor5 GetHistory();
    bool IsOnline();
    string GetTitle();
    void Open();
    void Close();
    void SetCulture(System.Globalization.CultureInfo culture);
    void Print();
    void Stop();
    void Reload();
    void Back();
    void Navigate(string url);
    void Forward();
    void Alert(int kind, string title, string message, System.Drawing.SizeF size);
    void Focus();
    void Blur();
    void Scroll();
    cxg GetFrames();
    void Resize();
    void Move();
    void Refresh();
    void Post(object message);
}

/// <summary>
/// GetAscent returns a short, while the other integer metrics return int.
/// </summary>
internal interface IMetricsSource2 {
    short GetAscent();
    int GetDescent();
    int GetLineGap();
    string GetFamilyName();
    int GetCapHeight();
    int GetUnitsPerEm();
    IKeyed GetBounds();
}

/// <summary>
/// GetLeadingOffset and GetTrailingOffset return float?, so an absent offset is null and stays
/// distinct from an offset of zero. GetTextWidth comes in two forms: one for a whole string and one
/// for a substring given by start and length.
/// </summary>
internal interface ITextMetrics {
    IImageProperties GetFont();
    IDocumentInfo GetDocumentInfo();
    bool IsBold();
    bool IsItalic();
    iqn GetAlignment();
    float GetSize();
    string GetFontName();
    float GetSpacing();
    void SetSpacing(float spacing);
    float GetAscent();
    float GetDescent();
    float GetLineHeight();
    float GetMaxWidth();
    float GetMinWidth();
    float GetBaseline();
    float GetOffset();
    System.Nullable<float> GetLeadingOffset();
    System.Nullable<float> GetTrailingOffset();
    float GetKerning();
    float GetCharWidth(char character);
    float GetTextWidth(string text);
    float GetTextWidth(string text, int start, int length);
    System.Drawing.SizeF MeasureText(string text);
    float GetKerningPair(ushort left, ushort right);
    float GetAdvance(int glyph, int next);
    System.Collections.Generic.List<ILayoutNode> ShapeGlyphs(System.Collections.Generic.List<ILayoutNode> glyphs);
}

internal interface IProvider2 {
    kjw GetSource();
}

/// <summary>
/// The dictionary is itself an IStyleContext2, and it enumerates string keys mapped to
/// IStyleContext2 values, so one dictionary can hold another as a value and form a nested
/// structure.
/// </summary>
internal interface IStyleContextDictionary : PdfDictionary, IStyleContext2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable {
    IStringSource GetFirst();
    rnb GetNames();
    IStyleContext2 GetLast();
}

internal interface IRecordReader : dum {
    IWindowHost ReadRecord(IQueryContext context);
}

internal interface IColorTable {
    uint[] GetColors();
}

/// <summary>
/// The resolvers parameter is an IEnumerable. If a caller passes a deferred query, an
/// implementation that enumerates it twice will run that query twice.
/// </summary>
internal delegate IContextRunner LayoutCallback(bad layout, ITypeResolver typeResolver, System.Collections.Generic.IEnumerable<IValueResolver> resolvers, int depth);

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSStyleSheet")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssStyleSheet : IFormElement2 {
    [BindingName("ownerRule")]
    [JsNullable]
    ICssRule OwnerRule { get; }
    [BindingName("cssRules")]
    CSSRuleList CssRules { get; }
    [BindingName("insertRule")]
    long InsertRule(string rule, int index);
    [BindingName("deleteRule")]
    void DeleteRule(int index);
}

internal interface IActionRegistry {
    void Register(string name, System.Action<ScriptGlobal.dbt> action);
}

/// <summary>
/// The levels run from 0 to 9, and some values have two names: None and Level0 are 0, BestSpeed and
/// Level1 are 1, Default and Level6 are 6, and BestCompression and Level9 are 9. Because those
/// names share values, Enum.ToString may return either name of a pair. A switch statement also
/// cannot have separate cases for two names in the same pair.
/// </summary>
internal enum CompressionLevel2 {
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSPageRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssPageRule : ICssRule {
    [BindingName("selectorText")]
    string SelectorText { get; set; }
    [BindingName("style")]
    ICssStyleDeclaration2 Style { get; }
}

/// <summary>
/// As with the render state, Save and Restore here take no arguments, so the saved graphics state
/// lives inside the implementation.
/// </summary>
internal interface IGraphicsContext3 {
    void DrawString(string text, xza font, System.Drawing.PointF location, float size);
    void DrawLine(string name, ITypedResource start, ITypedResource end);
    void DrawImage(byte[] data, IRenderTarget2 target, System.Drawing.RectangleF bounds, mul options);
    void SetClip(bga clip);
    void Save();
    void SetTransform(ElementProperties transform);
    void Restore();
    void SetFont(xza font);
}

/// <summary>
/// The overloads cover three cases: a message alone, a message with an exception, and an exception
/// alone. Warnings have their own method.
/// </summary>
internal interface ILogger {
    void Log(string message);
    void Log(string message, System.Exception exception);
    void Log(System.Exception exception);
    void LogWarning(string message);
}

internal interface IToggle2 {
    bool GetValue();
    void SetValue(bool value);
}

internal interface ITextTransform {
    string Transform(string text);
}

/// <summary>
/// Combines the GetService(Type) method of System.IServiceProvider with Dispose, and adds
/// GetServices, which returns an Observer.
/// </summary>
internal interface IObservableServiceProvider : System.IServiceProvider, System.IDisposable {
    Observer GetServices();
}

internal interface IDictionaryReporter {
    void Report(ElementWriter writer, System.Collections.IDictionary current, System.Collections.IDictionary previous);
}

internal interface IPlaybackControl {
    void Play();
    void Stop();
    void Rewind();
    void Pause();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IDocumentViewHolder : IDocumentHolder {
    [BindingName("defaultView")]
    IDocumentHolder DefaultView { get; }
}

/// <summary>
/// The hashes are 16-bit ushort values, so there are at most 65,536 of them and different elements
/// or contexts can share a hash. The seed is a 64-bit ulong, which is wider than any hash returned.
/// </summary>
internal interface IHashSource {
    ushort GetHash(DomElement element);
    ushort GetHash(EvaluationContext2 context);
    ulong GetSeed();
}

/// <summary>
/// Subclasses must supply both members: a yes/no test of one yj value, and a double computed from a
/// fraction and two yj values.
/// </summary>
internal abstract class ValueEvaluator {
    public abstract bool Evaluate(yj value);
    public abstract double Interpolate(double fraction, yj from, yj to);
}

/// <summary>
/// All members are abstract, so concrete subclasses must implement the full IByteSource2-based
/// collection, including the indexer and the add, set and remove operations.
/// </summary>
internal abstract class StringCollectionBase : IByteSource2 {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetLength();
    public abstract byte[] GetBytes();
    public abstract string GetName(int index);
    public abstract void Add(string value);
    public abstract void Set(string value, int index);
    public abstract void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int index] { get; set; }
}

/// <summary>
/// The binding names match the HTML navigator methods registerProtocolHandler and
/// unregisterProtocolHandler, each of which takes a scheme and a URL.
/// </summary>
[Element]
[Dispatch]
internal interface IProtocolRegistry {
    [BindingName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);
    [BindingName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}

internal interface IRuleProvider2 {
    ziv[] GetRules(ryw source);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IHrefSource {
    [BindingName("href")]
    SvgFilterInput Href { get; }
}

internal interface IResolver2 {
    ITextPair Resolve(vho source);
}

/// <summary>
/// These are the Unicode joining types U, R, L, D, T and C. They are stored as a byte because all
/// six values, 0 through 5, fit in one. Transparent characters are skipped when deciding how their
/// neighbours join.
/// </summary>
internal enum ArabicJoiningType : byte {
    NON_JOINING = 0,
    RIGHT_JOINING = 1,
    LEFT_JOINING = 2,
    DUAL_JOINING = 3,
    TRANSPARENT = 4,
    JOIN_CAUSING = 5,
}

internal interface IStyleHolder2 {
    ElementNode GetStyle();
}

internal interface IConverter4 {
    dcz Convert(zsm source);
}

/// <summary>
/// A request exposes its content both as a TextReader and as a Stream. It is IDisposable, so the
/// holder should dispose it once the content has been read.
/// </summary>
internal interface IRequest : System.IDisposable {
    System.IO.TextReader GetReader();
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetPath();
    void SetPath(string path);
    string GetMediaType();
    void SetMediaType(string mediaType);
    string GetEncoding();
    void SetEncoding(string encoding);
    string GetBaseName();
    void SetBaseName(string baseName);
    string GetVersion();
    void SetVersion(string version);
    bool IsCached();
    void SetCached(bool cached);
}

internal interface IRecordSource {
    System.Collections.Generic.IReadOnlyList<vnq> GetRecords();
}

internal delegate void Callback2<T0>(T0 value);

/// <summary>
/// Only GetPath and CreateSegment carry ThreadSafe(true); none of the other members have that
/// attribute.
/// </summary>
internal interface IGeometry {
    System.Drawing.PointF GetPoint(tow position);
    double GetDistance(cms point, bool signed);
    void Offset(double dx, double dy);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    cfg GetBounds();
    [ThreadSafe(true)]
    lzq GetPath();
    [ThreadSafe(true)]
    thd CreateSegment(dbr start, skb end);
    double GetLength();
    double GetArea();
    bool IsClosed();
    void SetClosed(bool closed);
}

/// <summary>
/// Render reports success through its bool return. C# requires the out parameters data and target
/// to be assigned even when it returns false, so callers should test the return value before using
/// them. The CancellationToken lets a caller ask that rendering stop early.
/// </summary>
internal interface NodeContext : IStreamProvider2, System.IDisposable, lgr {
    NodeContext Clone();
    ElementProperties GetGraphics();
    IComputedStyleSource GetDocument();
    DomElement GetPosition();
    ICssStyleDeclaration2 GetStyle();
    bool IsDirty();
    void SetDirty(bool dirty);
    IGraphicsState GetGraphicsState();
    foi GetStart();
    foi GetEnd();
    IImageFactory GetSelection();
    System.Drawing.RectangleF GetBounds(bool includeMargins);
    System.Drawing.RectangleF GetVisibleBounds();
    System.Drawing.RectangleF GetContentBounds();
    bool Render(ohv options, sxq range, out byte[] data, out IRenderTarget2 target, System.Threading.CancellationToken cancellationToken);
    bool IsReady();
    void SetReady(bool ready);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("SVGFilterPrimitiveStandardAttributes")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ISvgFilterPrimitive {
    /// <summary>
    /// The C# property names X3, Y3, Width4, Height4 and Result2 differ from the script names x, y,
    /// width, height and result that their BindingName attributes supply.
    /// </summary>
    [BindingName("x")]
    SvgLength X3 { get; }
    [BindingName("y")]
    SvgLength Y3 { get; }
    [BindingName("width")]
    SvgLength Width4 { get; }
    [BindingName("height")]
    SvgLength Height4 { get; }
    [BindingName("result")]
    SvgFilterInput Result2 { get; }
}

internal interface IStreamDecoder {
    cac Decode(System.IO.Stream stream);
}

internal interface ITextInfo {
    string GetText();
    float GetWidth();
    float GetHeight();
    int GetStart();
    int GetEnd();
    int GetLength();
    bool Fits(double width);
}

/// <summary>
/// A structure is both an IXmpProperty and an IEnumerable&lt;IXmpProperty&gt;, so it can contain
/// other structures and form a tree of properties.
/// </summary>
internal interface IXmpStructure : IXmpProperty, avk, IItemCollection2, System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable {
    khk GetSchema();
    void SetSchema(khk schema);
    DraneZo.XmpValue[] GetValues();
    void SetName2(string name);
}

internal interface ITokenSource2 {
    /// <summary>
    /// Reset, HasNext, HasPrevious and GetCurrent allow walking the tokens in both directions, with
    /// Reset starting the walk again.
    /// </summary>
    void Reset();
    bool HasNext();
    bool HasPrevious();
    hky GetCurrent();
}

internal interface IPropertySetter2 {
    void SetProperty(fpr property, float value);
    void SetProperty(fpr property, skb value);
}

/// <summary>
/// GetParent returns the same interface type and IsRoot marks the top, so a caller can climb from
/// any node up to the root.
/// </summary>
internal interface IDocumentNode3 {
    IDocumentNode3 GetParent();
    string GetName();
    int GetIndex();
    bool IsRoot();
    IElementContext GetAttributes();
    double GetWeight();
    bool IsVisible();
    System.Collections.Generic.Dictionary<int, eoh> GetEntries();
    double GetX();
    double GetY();
    IMatrix GetStart();
    IMatrix GetEnd();
    ogv GetStyle();
    double GetWidth();
    double GetHeight();
    vfb GetBounds();
    IParsedValue GetChild(int index);
}

/// <summary>
/// The second overload takes an explicit System.Text.Encoding; the first leaves the choice of
/// encoding to the implementation.
/// </summary>
internal interface ITupleEncoder {
    string Encode(System.Collections.Generic.List<System.Tuple<string, yza, string>> items);
    string Encode(System.Collections.Generic.List<System.Tuple<string, yza, string>> items, System.Text.Encoding encoding);
}
