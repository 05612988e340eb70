/// <summary>
/// Declares contracts for a document rendering and scripting layer. They cover a graphics-state
/// writer with text, path, colour and image operations, small single-method providers and
/// receivers, loaders and factories overloaded by source and kind, and script-facing window,
/// navigator and XPath members tagged with Binding names. No member here has a body, so all
/// behaviour lives in implementing types; these declarations fix only signatures, parameter order
/// and return types. The enums pin numeric values that callers may store or compare, and the sealed
/// classes are plain field holders with no logic.
/// </summary>
internal interface IGraphicsStateWriter2
{
    ddb GetCurrentState();
    bool IsEnabled(IValueHolder2 holder);
    /// <summary>
    /// The scaled flag travels with each spacing value, so an implementer gets both in one call;
    /// SetWordSpacing repeats the same shape for word spacing.
    /// </summary>
    void SetCharSpacing(float spacing, bool scaled);
    void SetWordSpacing(float spacing, bool scaled);
    /// <summary>
    /// BeginText and EndText are declared as a pair, like SaveState and RestoreState and
    /// BeginMarkedContent and EndMarkedContent; nothing in the interface makes callers balance
    /// them, so any nesting rule belongs to the implementation.
    /// </summary>
    void BeginText();
    void EndText();
    void SaveState();
    void RestoreState();
    void BeginPath();
    void ClosePath();
    void StrokePath();
    void FillPath();
    void ClipPath();
    void BeginMarkedContent();
    void EndMarkedContent();
    /// <summary>
    /// SetRenderMode, SetLineCap, SetTextRenderMode, SetFlatness, SetMiterLimit and SetDashPhase
    /// all take a plain int, so the signature sets no range and accepted values are up to the
    /// implementer.
    /// </summary>
    void SetRenderMode(int mode);
    void SetLineCap(int cap);
    void SetStrokeAdjust(bool enabled);
    IStrokeStyle GetMatrix();
    /// <summary>
    /// The getters for font resource and encoding take a create flag, and the matching setters take
    /// an update flag, so these calls carry extra intent beyond a plain property get or set.
    /// </summary>
    DrawCommand GetFontResource(bool create);
    void SetFontResource(DrawCommand font, bool update);
    System.Text.Encoding GetEncoding(bool create);
    void SetEncoding(System.Text.Encoding encoding, bool update);
    DrawCommand GetDefaultFont();
    void SetDefaultFont(DrawCommand font);
    DrawCommand GetSecondaryFont();
    void SetSecondaryFont(DrawCommand font);
    bool IsEmbedded();
    IClipState GetColorSpace();
    void SetColorSpace(IClipState colorSpace);
    void SetFillColorIndex(int index);
    void SetStrokeColorIndex(int index);
    void ResetTextMatrix();
    void Flush();
    /// <summary>
    /// GetColorSpaceMap returns an IDictionary keyed by int and GetColorStack a Stack; both are
    /// mutable collection types, so a caller holding the returned reference can push, pop or
    /// replace entries unless the implementation hands out a copy.
    /// </summary>
    System.Collections.Generic.IDictionary<int, IClipState> GetColorSpaceMap();
    System.Collections.Generic.Stack<IClipState> GetColorStack();
    void SetFlatness(int flatness);
    int GetFlatness();
    void SetMiterLimit(int limit);
    bool IsPathOpen();
    void SetFillEvenOdd(bool evenOdd);
    IBoxModel GetPattern();
    void SetPattern(IBoxModel pattern);
    void DrawShading(zdw shading);
    int GetTextRenderMode();
    void SetTextRenderMode(int mode);
    wqq GetExtGState();
    void SetExtGState(wqq state);
    IGraphicsState2 GetXObject();
    void SetXObject(IGraphicsState2 xObject);
    IBitmapState GetAnnotation();
    void SetAnnotation(IBitmapState annotation);
    void SetTextLeading(int leading);
    /// <summary>
    /// The length argument is separate from data, so a caller can write a prefix of a larger
    /// buffer; the signature does not tie length to data.Length.
    /// </summary>
    void WriteBytes(byte[] data, int length, bool flush);
    void SetOverprint(bool enabled);
    IGraphicsContext GetBlendMode();
    void SetBlendMode(int mode);
    void SetKnockout(bool knockout);
    void SetSoftMask(FontHandle mask);
    qwv GetTransferFunction();
    void SetTransferFunction(qwv function);
    gfo GetHalftone();
    IGraphicsState GetRenderingContext();
    byte[] GetImageData();
    void SetImageData(byte[] data);
    void SetImageWidth(int width);
    void SetImageMask(bool mask);
    bool IsInterpolated();
    npg GetColorTransform();
    void SetAutoStroke(bool enabled);
    void SetClipEnabled(bool enabled);
    void SetDashPhase(int phase);
    void Reset();
}

internal interface IItemListProvider
{
    System.Collections.Generic.IList<ChangeSetBase> GetItems();
}

internal interface IStateObserver
{
    void Observe(IGroupNode2 node);
}

internal interface IValueSetter2
{
    void SetValue(zdb key, float value);
    void SetValue(zdb key, fbz value);
}

internal interface IResourceProvider2
{
    efz GetResource();
}

internal interface IStatusProbe
{
    bool IsReady();
}

internal interface IDimensionProvider
{
    int GetWidth();
    int GetHeight();
}

[Exposed]
internal interface IOnlineStatus
{
    [Binding("onLine")] bool OnLine { get; }
}

internal interface ICountProvider
{
    int GetCount();
}

internal interface IObjectReceiver
{
    void Receive(object value);
}

/// <summary>
/// The four overloads cover a message alone, a message with an exception, an exception alone, and a
/// Debug message, so callers pick by what they have rather than passing null for the missing part.
/// </summary>
internal interface ILogger
{
    void Log(string message);
    void Log(string message, System.Exception exception);
    void Log(System.Exception exception);
    void Debug(string message);
}

internal interface ICounterSource
{
    int GetCurrent();
    /// <summary>
    /// Advance takes a step and returns an int, while GetCurrent reads without a step.
    /// </summary>
    int Advance(int step);
}

internal interface ITextReceiver
{
    void ReceiveText(string text);
}

internal interface IItemCollection2
{
    System.Collections.Generic.List<IAnnotationSource> GetItems();
    void AddItem(IAnnotationSource item);
}

/// <summary>
/// Same shape as System.Action, yet a distinct delegate type, so an Action instance cannot be
/// assigned to a VoidCallback variable without wrapping.
/// </summary>
internal delegate void VoidCallback();

internal interface IDocumentWriter4
{
    void SetLevel(int level);
    void MoveTo(int position, double offset);
    void ShowText(string text);
    IPathBuilder2 GetTextState();
}

internal interface IPageRenderer3
{
    qlh Render(IElementProperties properties, DraneZo.Page page);
}

internal interface IResourceCollection2
{
    object GetTag();
    object GetData();
    System.Collections.Generic.IList<IValueHolder5> GetChildren();
    void SetChildren(System.Collections.Generic.IList<IValueHolder5> children);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IContentStore : IDocumentHost
{
    iaz GetRoot2();
    void SetRoot(iaz root);
    iaz GetParent();
    void SetParent(iaz parent);
    System.Collections.Generic.List<CommandHandler> GetItems();
    System.Collections.Generic.LinkedList<iaz> GetQueue();
    bool Contains(string name);
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IDocumentLoader2
{
    /// <summary>
    /// The three overloads differ only in how the source is given (stream factory, path string or
    /// Stream) and share one return type, so callers can switch sources without changing how they
    /// handle the result.
    /// </summary>
    egx<mgr.mgs, ukc> Load(ukc context, IStreamFactory source);
    egx<mgr.mgs, ukc> Load(ukc context, string path);
    egx<mgr.mgs, ukc> Load(ukc context, System.IO.Stream stream);
}

internal interface IValueResolver
{
    double ResolveNumber(string text);
}

internal interface IDataContainer
{
    /// <summary>
    /// IndexerName changes this indexer's metadata name from the default Item to Value, which is
    /// the name reflection and other .NET languages see.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Value")]
    object this[string key] { get; set; }
    xzq GetSettings();
    void SetSettings(xzq settings);
    kbj GetLayout();
    xgl GetResources();
    rjm GetFontCache();
    void SetFontCache(rjm cache);
    PageStore GetRenderer();
}

internal interface IInfoProvider
{
    AnimationFrame GetProvider();
}

/// <summary>
/// Each member is a distinct single bit, so values can be OR-ed and tested with AND; for example
/// DeviceRGB | ICCBased is 0x82. The bit 0x8 has no name, and 0 has no member, so a
/// default-initialised field holds an unnamed value. Without a Flags attribute, ToString on a
/// combination such as 0x82 prints the number 130, not the member names.
/// </summary>
internal enum ColorSpaceKind : int
{
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 0x10,
    CalRGB = 0x20,
    Lab = 0x40,
    ICCBased = 0x80,
    Indexed = 0x100,
    Pattern = 0x200,
    Separation = 0x400,
    DeviceN = 0x800,
    Unknown = 0x1000
}

internal abstract class ActionBinder
{
    /// <summary>
    /// Bind is the only public member; the Register overloads are protected, so only subclasses can
    /// call them.
    /// </summary>
    public abstract void Bind(HostBase host);
    protected abstract void Register(HostBase host, string name, System.Action action);
    protected abstract void Register<T1>(HostBase host, string name, System.Action<T1> action);
    protected abstract void Register<T1, T2>(HostBase host, string name, System.Action<T1, T2> action);
    /// <summary>
    /// The overloads accept actions of zero to three arguments; an action with more parameters has
    /// no matching overload.
    /// </summary>
    protected abstract void Register<T1, T2, T3>(HostBase host, string name, System.Action<T1, T2, T3> action);
}

internal interface IObjectAccessor : IEquatable2, IIndexedValues
{
    /// <summary>
    /// Cast and CastPair take only type parameters and return object, so the caller must cast the
    /// result to a concrete type.
    /// </summary>
    object Cast<T>();
    object CastPair<TKey, TValue>();
    int Find(int key);
    bool Contains(int key);
    bool Remove(int key);
    void Insert(int key);
    object Snapshot();
}

internal interface IBindingResolver
{
    zkh ResolveBinding(dfu[] candidates, dfu target);
}

internal interface IRecordCollections
{
    System.Collections.Generic.List<wsq> GetRecords();
    void SetRecords(System.Collections.Generic.List<wsq> records);
    System.Collections.Generic.List<smj> GetEntries();
    void SetEntries(System.Collections.Generic.List<smj> entries);
}

internal interface ILabelProvider
{
    string GetLabel();
}

internal interface IMetricsReader
{
    bool IsEmpty();
    ElementRef2 GetOrigin();
    GlyphInfo GetTransform();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetLeft();
    void SetLeft(double value);
    double GetTop();
    void SetTop(double value);
    double GetRight();
    void SetRight(double value);
    double GetBottom();
    void SetBottom(double value);
    double GetWidth();
    double GetHeight();
    double Distance(CharacterCode from, CharacterCode to);
    double Measure(CharacterCode code);
    ElementRef2 Project(CharacterCode code);
    double Scale(double value);
    double Round(double value);
    double Floor(double value);
    double Ceil(double value);
    double Abs(double value);
    /// <summary>
    /// Parse takes a fallback value alongside the text, so the signature itself lets a caller
    /// supply the result for input that does not yield a number.
    /// </summary>
    double Parse(string text, double defaultValue);
}

internal interface IUnsignedMapper : gcx
{
    int IndexOf2(uint value);
    uint ValueAt(int index);
    System.Collections.Generic.List<uint> GetRange(int index);
    /// <summary>
    /// The four Store overloads share a uint key and differ by value type, so overload resolution
    /// chooses by the argument: Store(k, 5) binds to the int overload, Store(k, 'a') to char,
    /// Store(k, 5u) to uint and Store(k, 5L) to long.
    /// </summary>
    void Store(uint key, int value);
    void Store(uint key, uint value);
    void Store(uint key, char value);
    void Store(uint key, long value);
}

internal interface IChildNodeCollection : IAnnotationGroup, gqs, IEntryList, System.Collections.Generic.IEnumerable<IAnnotationGroup>, System.Collections.IEnumerable
{
    tm GetTemplate();
    void SetTemplate(tm template);
    /// <summary>
    /// GetChildren returns an array, so its length is fixed once returned; changing the child set
    /// through this member means replacing the array, not growing it.
    /// </summary>
    azs[] GetChildren();
    void SetName(string name);
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IDrawingSurface : System.IDisposable
{
    IStyleSettings GetCurrentPath();
    void CurveTo(double x1, double y1, double x2, double y2, double x3);
    void CurveTo(double x1, double y1, double x2, double y2, double x3, bool relative);
    void CubicTo(double x1, double y1, double x2, double y2, double x3);
    void ClosePath();
    void Transform(double m11, double m12, double m21, double m22, double dx, double dy);
    void SetClipRect(float x, float y, float width, float height);
    void DrawImage(FontState state);
    void DrawImage(IPathCanvas canvas, FontState state);
    void BeginGroup();
    void DrawBitmap(byte[] data, IRenderResult result, System.Drawing.RectangleF bounds);
    void DrawEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle);
    void DrawEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle, bool closed);
    void FillImage(FontState state);
    void FillImage(IPathCanvas canvas, FontState state);
    void FillRect(float x, float y, float width, float height);
    System.Drawing.RectangleF GetBounds();
    /// <summary>
    /// HitTest returns the same Tuple&lt;int, int, xvm&gt; type that StoreEntry accepts, so a
    /// hit-test result can be passed straight into StoreEntry together with two int coordinates.
    /// </summary>
    System.Tuple<int, int, xvm> HitTest(float x, float y, float width, float height);
    bool ContainsPoint(float x, float y, FontState state);
    bool ContainsPoint(IPathCanvas canvas, float x, float y, FontState state);
    bool IsPointInside(float x, float y);
    bool IsPointInside(IPathCanvas canvas, float x, float y);
    float MeasureText(string text);
    void StoreEntry(System.Tuple<int, int, xvm> entry, int x, int y);
    void DrawLine(double x1, double y1, double x2, double y2);
    void DrawRectangle(float x, float y, float width, float height);
    void BeginDrawing();
    void EndDrawing();
    void Clip();
    void Clip(IPathCanvas canvas);
    void DrawPolygon(float x, float y, float width, float height);
}

internal interface IRequestFactory
{
    /// <summary>
    /// Each of the four kind types gets two overloads, one taking a path string and one taking a
    /// stream factory, giving eight combinations that all return the same type.
    /// </summary>
    edt CreateRequest(khd owner, kow kind, string path);
    edt CreateRequest(khd owner, kow kind, IStreamFactory source);
    edt CreateRequest(khd owner, ukm kind, string path);
    edt CreateRequest(khd owner, ukm kind, IStreamFactory source);
    edt CreateRequest(khd owner, gtv kind, string path);
    edt CreateRequest(khd owner, gtv kind, IStreamFactory source);
    edt CreateRequest(khd owner, cqn kind, string path);
    edt CreateRequest(khd owner, cqn kind, IStreamFactory source);
}

internal interface ISessionInfo
{
    DomNode GetContext();
    string GetSessionId();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IDocumentProvider4
{
    [Binding("document")] IWindowView Document { get; }
}

internal interface IPageDocument
{
    tje GetDocumentRoot();
    ecx GetCatalog();
    amp<pel> GetAnnotations();
    nxz GetPages();
    bool IsEncrypted();
    bool IsLinearized();
    bool IsTagged();
    bool HasForms();
    kfi GetOutline();
}

internal interface IQueryHandler
{
    unr Execute(Keyframe keyframe);
}

/// <summary>
/// Through IDocumentProvider4 this interface also carries the Document property, and through
/// IDisposable a Dispose method, so every window host must provide both.
/// </summary>
internal interface IWindowHost2 : bra, IEventTarget, xhs, nzp, ITimerHost, IWindowView, IDocumentProvider4, System.IDisposable
{
    gkt History { get; }
    [Binding("navigator")] imw Navigator { get; }
    [Binding("console")] IConsoleWriter Console { get; }
    [Binding("postMessage")] void PostMessage(object message);
}

internal interface IEntryList2
{
    System.Collections.Generic.List<urg> GetEntries();
    void SetEntries(System.Collections.Generic.List<urg> entries);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IXPathEvaluator
{
    [Binding("createExpression")] IXPathExpression CreateExpression(string expression, IXPathNamespaceResolver resolver);
    [Binding("createNSResolver")] IXPathNamespaceResolver CreateNSResolver(IDocumentNode4 node);
    [Binding("evaluate")] IXPathResult Evaluate(string expression, IDocumentNode4 contextNode, IXPathNamespaceResolver resolver, XPathResultType type, object result);
}

internal interface IStreamSink
{
    void WriteStream(System.IO.Stream stream);
    void WriteNamedStream(string name, string contentType, System.IO.Stream stream);
}

internal interface IMarker
{
    void Initialize();
    void Release();
}

internal delegate object ValueFactory(pel source);

internal delegate dfu ResolverCallback(olq context, object target, string name);

internal sealed class LabelInfo
{
    /// <summary>
    /// Both fields are public and mutable with no constructor, so a new instance has Position at
    /// (0, 0) and Label null until a caller sets them.
    /// </summary>
    public System.Drawing.PointF Position;
    public string Label;
}

internal interface IMethodInvoker
{
    object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}

/// <summary>
/// All fifteen coefficients are independent float fields that start at zero, so a new instance
/// holds an all-zero set until a caller assigns each one.
/// </summary>
internal sealed class GlyphTransform
{
    internal float Coefficient01;
    internal float Coefficient02;
    internal float Coefficient03;
    internal float Coefficient04;
    internal float Coefficient05;
    internal float Coefficient06;
    internal float Coefficient07;
    internal float Coefficient08;
    internal float Coefficient09;
    internal float Coefficient10;
    internal float Coefficient11;
    internal float Coefficient12;
    internal float Coefficient13;
    internal float Coefficient14;
    internal float Coefficient15;
}

internal interface IAnnotationReader
{
    /// <summary>
    /// The recursive flag is passed per call, so one reader can return either a shallow or a deep
    /// list for the same element.
    /// </summary>
    System.Collections.Generic.IList<IFontDescriptor> ReadEntries(HtmlElementBase element, bool recursive);
}

internal interface IFactory3
{
    bhe Create(ResolveInput input);
}

internal interface IBoundsChecker
{
    void Clear();
    bool Contains(string name);
    /// <summary>
    /// Contains is overloaded by a name and by a point, and Count is a method rather than a
    /// property, so callers write Count().
    /// </summary>
    bool Contains(float x, float y);
    void Reset();
    /// <summary>
    /// Merge takes another IBoundsChecker, so two implementations of the interface can be combined
    /// without knowing each other's concrete type.
    /// </summary>
    void Merge(IBoundsChecker other);
    int Count();
}

internal interface ILookupProvider
{
    gqa Lookup(string key);
}

internal abstract class VectorProviderBase : aaqn
{
    /// <summary>
    /// The two arrays are returned separately and the signatures do not require equal lengths; code
    /// that pairs offsets with weights by index depends on the subclass keeping them aligned.
    /// </summary>
    public abstract float[] GetOffsets();
    public abstract float[] GetWeights();
}

internal interface IBindingFactory
{
    edt CreateBinding(rpa owner, gtv kind, string path);
    edt CreateBinding(wip owner, gtv kind, string path);
    edt CreateBinding(wip owner, gtv kind, IStreamFactory source);
    edt CreateBinding(rpa owner, wnn kind, string path);
    edt CreateBinding(wip owner, wnn kind, string path);
    edt CreateBinding(rpa owner, nbh kind, string path);
    edt CreateBinding(wip owner, nbh kind, string path);
    edt CreateBinding(rpa owner, kow kind, string path);
    edt CreateBinding(wip owner, kow kind, string path);
    edt CreateBinding(wip owner, kow kind, IStreamFactory source);
    edt CreateBinding(rpa owner, cqn kind, string path);
    edt CreateBinding(wip owner, cqn kind, string path);
    edt CreateBinding(wip owner, cqn kind, IStreamFactory source);
    edt CreateBinding(rpa owner, ilv kind, string path);
    edt CreateBinding(wip owner, ilv kind, string path);
    edt CreateBinding(rpa owner, zue kind, string path);
    edt CreateBinding(wip owner, zue kind, string path);
    edt CreateBinding(wip owner, zue kind, IStreamFactory source);
}

internal interface IContextSource : rlo
{
    IPageNode GetContext();
}

internal interface INameProvider3
{
    string GetName();
}

internal sealed class SearchState
{
    /// <summary>
    /// Key and Value are typed as object, so value types are boxed when stored; Index defaults to
    /// 0, which cannot be told apart from a real first position.
    /// </summary>
    public object Key;
    public object Value;
    public int Index;
}

internal interface IDirtyCheck
{
    bool IsDirty();
}

internal interface IImageSource3
{
    ddu GetImageInfo();
    ColorSpaceKind GetColorSpaceKind();
    int GetBitsPerComponent();
    ITextLabel GetDecodeArray();
    IMappingSource GetMask();
    IPdfObject GetMetadata();
    /// <summary>
    /// Scale, Normalize and Pack each come as a double-to-double overload and a ushort-to-byte
    /// overload; the caller supplies the target array, so its size must suit the source.
    /// </summary>
    void Scale(double[] source, double[] target);
    void Scale(ushort[] source, byte[] target);
    void Normalize(double[] source, double[] target);
    void Normalize(ushort[] source, byte[] target);
    void Pack(double[] source, byte[] target);
    void Pack(ushort[] source, byte[] target);
}

/// <summary>
/// UBYTE is 0, so an uninitialised PixelDataType field reads as UBYTE.
/// </summary>
internal enum PixelDataType : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3
}

/// <summary>
/// NormalVertical is 0 and therefore the default value of a BaselineMode field.
/// </summary>
internal enum BaselineMode : int
{
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6
}

internal interface INodeLayout : IParagraphState, IPdfObject, IDocumentNode
{
    INumericValue2 GetPrimaryNode();
    INumericValue2 GetSecondaryNode();
    void SetPrimaryNode(INumericValue2 node);
    INodeList3 GetBorder();
    void SetBorder(INodeList3 border);
    INumericValue2 GetCaption();
    void SetCaption(INumericValue2 caption);
    INumericValue2 GetFooter();
    void SetFooter(INumericValue2 footer);
    INumericValue2 GetHeader();
    void SetHeader(INumericValue2 header);
    INumericValue2 GetLeftNode();
    void SetLeftNode(INumericValue2 node);
    INumericValue2 GetRightNode();
    void SetRightNode(INumericValue2 node);
}

/// <summary>
/// Enumeration yields string keys paired with IPdfObject values, and both the generic and
/// non-generic IEnumerable are listed, so foreach and non-generic consumers both work.
/// </summary>
internal interface IAttributeMap : BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INodeContainer2 GetNameValue2();
    INodeContainer2 GetStringValue2();
    INodeContainer2 GetIntegerValue2();
    INodeContainer2 GetBooleanValue();
    INodeContainer2 GetDateValue();
    INodeContainer2 GetArrayValue2();
    INodeContainer2 GetDictionaryValue2();
    INodeContainer2 GetStreamValue2();
    INodeContainer2 GetRealValue();
    INodeContainer2 GetNullValue();
    void RemoveEntry(string key);
}

internal interface IPageAttributes : BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    ITextLabel GetRootNode();
    IPropertyBag3 GetLowerBound();
    IPropertyBag3 GetUpperBound();
    INumericValue2 GetParentNode();
}

internal interface ITextCodec2
{
    cbc GetEncoder();
    string Encode(byte[] data, yrs options, string key);
    string Decode(byte[] data, yrs options, string key);
    /// <summary>
    /// The value parameter is ref, not out, so the caller must assign it before the call and it may
    /// come back unchanged.
    /// </summary>
    bool TryLookup(string key, ref string value);
    void Register(string key, string value);
    string ReadText(System.IO.Stream stream, string encoding);
    void WriteText(System.IO.Stream stream, string text);
    string FormatRange(int start, int end);
    string ReadChecksum(System.IO.Stream stream, string algorithm);
    string GenerateKey();
}

internal interface IRecoveryLog
{
    /// <summary>
    /// Log has only a getter, but it returns a List&lt;string&gt;, so callers can still add or
    /// remove entries in the list itself.
    /// </summary>
    System.Collections.Generic.List<string> Log { get; }
    void Recover();
    void TrimTop();
    void TrimBottom();
}

internal interface IInitializer
{
    void Initialize();
}

internal interface IDecoratedElement : INode2, System.IDisposable
{
    float GetOpacity2();
    void SetOpacity(float opacity);
    swj.swl GetAlignment();
    void SetAlignment(swj.swl alignment);
    bool IsVisible2();
    void SetVisible(bool visible);
    string GetLabelText();
    void SetLabelText(string text);
    System.Collections.Generic.IList<hma> GetItems2();
    void SetItems2(System.Collections.Generic.IList<hma> items);
    haw GetBorderStyle();
    void SetBorderStyle(haw style);
    ITextMetrics3 GetFill();
    void SetFill(ITextMetrics3 fill);
    /// <summary>
    /// WithLabel and WithItems return IDecoratedElement, so calls can be chained; WithItems takes a
    /// List while SetItems2 takes the broader IList.
    /// </summary>
    IDecoratedElement WithLabel(string label);
    IDecoratedElement WithItems(System.Collections.Generic.List<hma> items);
}

internal sealed class GridMetrics
{
    /// <summary>
    /// All ten gaps are public ints that start at zero, so a fresh instance describes no spacing
    /// until each is assigned.
    /// </summary>
    public int Gap1;
    public int Gap2;
    public int Gap3;
    public int Gap4;
    public int Gap5;
    public int Gap6;
    public int Gap7;
    public int Gap8;
    public int Gap9;
    public int Gap10;
}
