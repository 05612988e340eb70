/*
 * Declares contracts for the program's rendering, document tree, styling, logging, encryption and
 * image handling, along with enums and a few plain data holders. Almost every type is an
 * interface, so no behaviour is defined here; the only concrete code is public fields and one
 * abstract class. Callers work against these interfaces, and other types supply the
 * implementations. Many declarations carry attributes such as ComVisible, RemoteAccess and
 * DomName, and signatures often refer to each other, for example Element3 and ICapStyle. No state
 * is shared between the declarations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml;

/// <summary>
/// Extends IDisposable, so whoever creates a target also owns its Dispose call. The members fall
/// into document and page bracketing, path building and painting, text and image drawing, and
/// Flush.
/// </summary>
[ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IRenderTarget2 : IDisposable
{
    RenderState GetState();

    RenderFormat GetFormat();

    /// <summary>
    /// BeginPage/EndPage and BeginDocument/EndDocument are declared as pairs. The interface itself
    /// does not enforce matching calls or nesting, so any required order rests on implementations.
    /// </summary>
    void BeginPage();
    void EndPage();
    void BeginDocument(Document3 document);
    void Reset();
    void SetSize(SizeF size);
    void EndDocument();

    /// <summary>
    /// Of the drawing calls, only TryDrawRegion returns a value. Its bool tells the caller the
    /// outcome, while DrawElement and the path calls return nothing.
    /// </summary>
    bool TryDrawRegion(Element3 element, RectangleF region);

    void DrawElement(Element3 element);
    void BeginLayer();
    /// <summary>
    /// MoveTo, LineTo, AddRectangle, CurveTo and ClosePath carry only geometry. Each of the three
    /// painting calls after them takes an ICapStyle, so shape and style arrive in separate calls.
    /// </summary>
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void AddRectangle(RectangleF rectangle);
    /// <summary>
    /// No start point is passed; the call carries only two control points followed by the end
    /// point.
    /// </summary>
    void CurveTo(PointF control1, PointF control2, PointF end);
    void ClosePath();
    void FillPath(ICapStyle style);
    void ClipPath(ICapStyle style);
    void StrokePath(ICapStyle style);
    void FillText(string text, PointF location);
    void StrokeText(string text, PointF location);
    /// <summary>
    /// The image comes as raw bytes tagged with an ImageFormatType, so decoding is left to the
    /// implementation. The RectangleF gives its placement.
    /// </summary>
    void DrawImage(byte[] data, ImageFormatType format, RectangleF bounds);
    void Flush();
}

/// <summary>
/// GetParent returns IDocumentNode3 rather than INodeView, so walking upward leaves this interface.
/// GetChildren returns a NodeViewCollection, and Clone returns another INodeView.
/// </summary>
internal interface INodeView
{
    INodeView Clone();
    string GetName();
    int GetIndex();
    bool IsVisible();
    IDocumentNode3 GetParent();
    double GetValue();
    bool IsEnabled();
    /// <summary>
    /// The attribute map is keyed by int, so by Dictionary rules each key appears at most once.
    /// </summary>
    Dictionary<int, NodeAttribute> GetAttributes();
    double GetX();
    double GetY();
    IMatrix GetStart();
    IMatrix GetEnd();
    BoundingBox GetBounds();
    double GetMinimum();
    double GetMaximum();
    NodeViewCollection GetChildren();
    IGlyphInfo GetGlyph(int index);
}

/// <summary>
/// WithCompression and WithFilters return IContentModel, the same type GetOptions returns, not the
/// builder itself. A call chain therefore continues on the content model.
/// </summary>
internal interface IDocumentBuilder
{
    IContentModel GetOptions();
    IPathBuilder3 GetPathBuilder();
    FooterInfo GetFooter();
    IMatrix2 GetStyle();
    IMatrixTransform2 GetTransform();
    IStyleBuilder GetResources();
    IPixelWriter GetAnnotations();
    IQueryBuilder GetContents();
    IContentModel WithCompression(bool compress);
    IContentModel WithFilters(List<IContentStream> filters);
}

internal interface IOperatorWriter
{
    /// <summary>
    /// The parameter types are namespace-qualified, so they bind to the DraneZo types even if other
    /// types named Page, OperatorCollection or Resources are in scope.
    /// </summary>
    void WriteOperators(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}

internal interface IDocumentHost : INodeTree
{
    HostDocument GetDocument();
}

/// <summary>
/// Unknown is 0, so default(PseudoElement) and unassigned fields read as Unknown. The other members
/// run from 1 to 11 with no gaps.
/// </summary>
internal enum PseudoElement
{
    Unknown = 0,
    FirstLine = 1,
    FirstLetter = 2,
    Selection = 3,
    Before = 4,
    After = 5,
    TargetText = 6,
    SpellingError = 7,
    GrammarError = 8,
    Placeholder = 9,
    Marker = 10,
    FileSelectorButton = 11,
}

/// <summary>
/// Has the same three member shapes as System.IObserver&lt;T&gt;, but it is a separate type. A
/// class implementing only IObserver&lt;T&gt; does not satisfy it until it also lists this
/// interface.
/// </summary>
internal interface IEventObserver<T0>
{
    void OnNext(T0 value);
    void OnError(System.Exception error);
    void OnCompleted();
}

/// <summary>
/// Joins ICanvasContext and ICanvasPath into one contract. Each member's DomName gives its
/// lowercase script-side name, and overloads share a name; for example, four Fill overloads all map
/// to "fill".
/// </summary>
[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read)]
internal interface ICanvasContext2D : ICanvasContext, ICanvasPath
{
    [DomName("canvas")]
    HtmlCanvasElement Canvas
    {
        get;
    }

    [DomName("save")]
    void Save();

    [DomName("restore")]
    void Restore();

    [DomName("scale")]
    void Scale(double x, double y);

    [DomName("rotate")]
    void Rotate(double angle);

    [DomName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// Transform and SetTransform take the same six parameters a to f in the same order. Six
    /// numbers written for one can be passed unchanged to the other.
    /// </summary>
    [DomName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [DomName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [DomName("resetTransform")]
    void ResetTransform();

    [DomName("globalAlpha")]
    double GlobalAlpha
    {
        get;
        set;
    }

    [DomName("globalCompositeOperation")]
    string GlobalCompositeOperation
    {
        get;
        set;
    }

    /// <summary>
    /// StrokeStyle and FillStyle are typed object, so the compiler accepts any value. The
    /// ICanvasGradient and IScriptTransform results of the factories below both fit.
    /// </summary>
    [DomName("strokeStyle")]
    object StrokeStyle
    {
        get;
        set;
    }

    [DomName("fillStyle")]
    object FillStyle
    {
        get;
        set;
    }

    [DomName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled
    {
        get;
        set;
    }

    [DomName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    [DomName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// The two CreatePattern overloads differ only in their image source type, and both map to
    /// "createPattern".
    /// </summary>
    [DomName("createPattern")]
    IScriptTransform CreatePattern(HtmlImageElement image, string repetition);

    [DomName("createPattern")]
    IScriptTransform CreatePattern(HtmlCanvasElement image, string repetition);

    [DomName("shadowOffsetX")]
    double ShadowOffsetX
    {
        get;
        set;
    }

    [DomName("shadowOffsetY")]
    double ShadowOffsetY
    {
        get;
        set;
    }

    [DomName("shadowBlur")]
    double ShadowBlur
    {
        get;
        set;
    }

    [DomName("shadowColor")]
    string ShadowColor
    {
        get;
        set;
    }

    [DomName("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [DomName("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [DomName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    [DomName("beginPath")]
    void BeginPath();

    [DomName("fill")]
    void Fill();

    /// <summary>
    /// Fill and Clip have overloads taking a CanvasFillRule, with or without a Path2D. Stroke has
    /// no fill-rule form.
    /// </summary>
    [DomName("fill")]
    void Fill(CanvasFillRule fillRule);

    [DomName("fill")]
    void Fill(Path2D path);

    [DomName("fill")]
    void Fill(Path2D path, CanvasFillRule fillRule);

    [DomName("stroke")]
    void Stroke();

    [DomName("stroke")]
    void Stroke(Path2D path);

    [DomName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(Element3 element);

    [DomName("clip")]
    void Clip();

    [DomName("clip")]
    void Clip(CanvasFillRule fillRule);

    [DomName("clip")]
    void Clip(Path2D path, CanvasFillRule fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y, CanvasFillRule fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(Path2D path, double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(Path2D path, double x, double y, CanvasFillRule fillRule);

    [DomName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(Path2D path, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [DomName("measureText")]
    TextMetrics MeasureText(string text);

    /// <summary>
    /// For each source type, DrawImage comes in three forms: two numbers (dx, dy), four numbers
    /// adding dw and dh, and nine numbers. In the nine-number form, sx, sy, sw and sh come first,
    /// then the destination. For example, (img, 0, 0, 10, 10, 5, 5, 20, 20) names a 10 by 10 source
    /// at the origin and a 20 by 20 destination at (5, 5).
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement image, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement image, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    void ApplyAttributes(Dictionary<string, string> attributes);

    [DomName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [DomName("clearHitRegions")]
    void ClearHitRegions();

    /// <summary>
    /// One overload takes a width and height, the other an existing ImageData. Both return a new
    /// ImageData value.
    /// </summary>
    [DomName("createImageData")]
    ImageData CreateImageData(double width, double height);

    [DomName("createImageData")]
    ImageData CreateImageData(ImageData imageData);

    [DomName("getImageData")]
    ImageData GetImageData(double x, double y, double width, double height);

    [DomName("putImageData")]
    void PutImageData(ImageData imageData, double dx, double dy);

    /// <summary>
    /// The dirty rectangle's four numbers follow dx and dy. This makes seven arguments, against
    /// three for the shorter overload.
    /// </summary>
    [DomName("putImageData")]
    void PutImageData(ImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}

/// <summary>
/// Format takes a CultureInfo, so output may differ by culture. TryParse has no out parameter, so
/// the call reports only success or failure.
/// </summary>
internal interface IValueFormatter
{
    string Format(CultureInfo culture);
    bool TryParse(string text);
}

internal interface IActivatable : IPdfNode
{
    bool IsActive();
    void SetActive(bool active);
}

/// <summary>
/// Listing both generic and non-generic IEnumerable means implementers must supply both
/// GetEnumerator methods; the non-generic one is commonly implemented explicitly.
/// </summary>
internal interface IItemCollection3<T0> : IEnumerable<T0>, System.Collections.IEnumerable
{
    void AddItem(T0 item);
    void RemoveItem(T0 item);
}

/// <summary>
/// The WriteEntry overloads are told apart only by parameter types and order. Every overload except
/// the one taking just a source ends with an IPageInfo.
/// </summary>
internal interface IElementLogger : ILogTarget
{
    void WriteEntry(object source, int code, int line, int column, IPageInfo page);
    void WriteEntry(object source, IPageInfo page);
    void WriteEntry(object source, string message, int line, int column, IPageInfo page);
    void WriteEntry(object source, string message, int code, IPageInfo page);
    void WriteEntry(object source, string message, int code, bool isError, bool isFatal, IPageInfo page);
    void WriteEntry(object source, string message, string detail, int code, bool isError, bool isFatal, IPageInfo page);
    /// <summary>
    /// This has the same parameter list as the WriteEntry(object, string, string, IPageInfo)
    /// overload below. C# forbids two members with one name and signature, so this one needs its
    /// own name.
    /// </summary>
    void WriteEntry2(object source, string message, string detail, IPageInfo page);
    void WriteEntry(object source, string message, bool isError, IPageInfo page);
    void WriteEntry(object source, string message, IPageInfo page);
    void WriteEntry(object source, string message, string detail, IPageInfo page);
    void WriteEntry(object source);
}

/// <summary>
/// WriteTransition takes both a from and a to LogState, and WriteMarker takes a single char beside
/// its message.
/// </summary>
internal interface IErrorLogger : ILogTarget
{
    void WriteTransition(object source, LogState from, LogState to);
    void WriteException(object source, string message, System.Exception exception);
    void WriteMarker(object source, char marker, string message);
    void WriteNote(object source, string message);
    void WriteWarning(object source, string message);
}

internal interface INodeList2 : IItemList2, IEnumerable<IXmpProperty>, System.Collections.IEnumerable, IXmlNamespaceSource, IXmpProperty, IXmlNodeHolder
{
    /// <summary>
    /// IndexerName("Item") fixes the indexer's metadata name as Item. Languages that expose
    /// indexers as named properties see it under that name.
    /// </summary>
    [IndexerName("Item")]
    IXmpProperty this[string name]
    {
        get;
    }
}

[ComVisible(true)]
[DomName("ChildNode")]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IChildNode
{
    [DomName("remove")]
    void Remove();
}

/// <summary>
/// Redeclaring ToString in an interface is satisfied by any public ToString with that signature.
/// Every class, through object.ToString, meets it even without its own override.
/// </summary>
internal interface IStringValue : IPdfNode
{
    string GetText();
    string GetUnit();
    void SetText(string text);
    string ToString();
}

/// <summary>
/// Numbering starts at 1, so default(CssUnitType) is 0, which matches no named member. Unassigned
/// fields and switches must allow for that value.
/// </summary>
internal enum CssUnitType
{
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal abstract class IVisitorNodeBase : VisitorNode
{
    public abstract override void Visit(VisitorContext context);
}

[ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IEventTarget
{
    [DomName("dispatchEvent")]
    bool DispatchEvent(ErrorMessages evt);
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IStyleSheet
{
    /// <summary>
    /// Type, Title, Media and OwnerNode are read-only, and Disabled alone is settable. GetHref and
    /// Clone are methods rather than properties.
    /// </summary>
    string Type { get; }

    bool Disabled { get; set; }

    ChildNode OwnerNode { get; }

    IStyleSheet Clone();
    string GetHref();

    string Title { get; }

    IStringList Media { get; }
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IElementSource
{
    HtmlCollection Elements { get; }
}

internal interface IRuleResolver
{
    /// <summary>
    /// Takes a list of measurable items plus an IDoubleProvider and returns a new list of rules.
    /// The two lists need not match in length.
    /// </summary>
    List<StyleRule> ResolveRules(List<IMeasurable> items, IDoubleProvider provider);
}

internal interface IResolver5
{
    /// <summary>
    /// Both overloads return IPathBuilder4. Whether the one taking a builder returns that same
    /// instance is left to implementations.
    /// </summary>
    IPathBuilder4 Resolve();
    IPathBuilder4 Resolve(IPathBuilder4 builder);
}

/// <summary>
/// Numbered 0 to 3, so AbsoluteColorimetric is the default value.
/// </summary>
internal enum ColorRenderingIntent
{
    AbsoluteColorimetric = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    Perceptual = 3,
}

/// <summary>
/// Each synchronous Write overload has a WriteAsync twin with the same parameters that returns a
/// Task. In the slice overloads, offset 2 with count 3 names bytes 2, 3 and 4 of the buffer.
/// </summary>
internal interface IByteWriter : IDisposable, IFileStream
{
    byte ReadByte();
    void Write(string value);
    void Write(byte value);
    void Write(byte[] buffer);
    void Write(char value);
    void Write(char[] buffer);
    void Write(byte[] buffer, int offset, int count);
    Task WriteAsync(string value);
    Task WriteAsync(byte value);
    Task WriteAsync(byte[] buffer);
    Task WriteAsync(char value);
    Task WriteAsync(char[] buffer);
    Task WriteAsync(byte[] buffer, int offset, int count);
}

/// <summary>
/// Sealed, with public mutable fields and no constructor, so a fresh instance holds Size 0, Offset
/// 0 and Timestamp 0. Timestamp is long, while the other two are int.
/// </summary>
internal sealed class EventRecord
{
    public int Size;
    public int Offset;
    public long Timestamp;
}

internal interface INamedLookup
{
    LookupEntry Lookup(string name);
}

internal interface ITreeNode2
{
    ITreeNode2 Clone();
    void AppendChild(ITreeNode2 child);
    ITreeNode2 GetParent();
    void SetParent(ITreeNode2 parent);
    void Accept(IElementSink2 sink);
}

internal interface IExpressionEvaluator
{
    EvaluationResult Evaluate(object target, EvaluationContext context);
}

[ComVisible(true)]
[Exposed]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ISvgFilterPrimitiveAttributes
{
    [DomName("x")]
    SvgAnimatedLength X
    {
        get;
    }

    [DomName("y")]
    SvgAnimatedLength Y
    {
        get;
    }

    [DomName("width")]
    SvgAnimatedLength Width
    {
        get;
    }

    [DomName("height")]
    SvgAnimatedLength Height
    {
        get;
    }

    [DomName("result")]
    SvgAnimatedString Result
    {
        get;
    }
}

/// <summary>
/// Any method or lambda taking a SelectorContext and returning object fits this delegate.
/// Value-type results are boxed on return.
/// </summary>
internal delegate object ValueSelector(SelectorContext context);

/// <summary>
/// Meta, Start, End, Head, Tail and Current each have a getter and a setter. Primary has a setter
/// too, while Secondary is get-only.
/// </summary>
internal interface IPairedNodeCursor : IMutableNode, IPdfNode, IDocumentNode
{
    IVectorMetrics GetPrimary();
    IVectorMetrics GetSecondary();
    void SetPrimary(IVectorMetrics value);
    INodeList GetMeta();
    void SetMeta(INodeList value);
    IVectorMetrics GetStart();
    void SetStart(IVectorMetrics value);
    IVectorMetrics GetEnd();
    void SetEnd(IVectorMetrics value);
    IVectorMetrics GetHead();
    void SetHead(IVectorMetrics value);
    IVectorMetrics GetTail();
    void SetTail(IVectorMetrics value);
    IVectorMetrics GetCurrent();
    void SetCurrent(IVectorMetrics value);
}

internal interface IValueReader
{
    /// <summary>
    /// The overloads vary the lookup by required flag, default value, inherit flag, resolve flag or
    /// allowed-value array. GetDouble mirrors them with double defaults.
    /// </summary>
    object GetValue(string name, int index, bool required, bool inherit);
    double GetDouble(string name, int index, bool required);
    object GetValue(string name, int index, object defaultValue);
    double GetDouble(string name, int index, double defaultValue);
    double GetDouble(string name, int index, double defaultValue, bool inherit);
    object GetValue(string name, int index, object defaultValue, bool inherit);
    object GetValue(string name, int index, bool required, bool inherit, bool resolve);
    double GetDouble(string name, int index, bool required, bool inherit);
    object GetValue(string name, int index, object[] allowedValues);

    /// <summary>
    /// Populate takes a whole ValueSet&lt;string&gt; in one call, unlike the per-name getters
    /// above.
    /// </summary>
    void Populate(ValueSet<string> values);
}

internal interface IDictionaryTransformer
{
    TransformResult Transform(Dictionary<string, string> values);
}

internal interface IResourceLoader3
{
    /// <summary>
    /// The three Load overloads differ only in where the data comes from: an IStreamOpener, a path
    /// string or an open Stream. All return the same LoadResult type.
    /// </summary>
    LoadResult<ResourceLoadResult.Status, ResourceRequest> Load(ResourceRequest request, IStreamOpener opener);
    LoadResult<ResourceLoadResult.Status, ResourceRequest> Load(ResourceRequest request, string path);
    LoadResult<ResourceLoadResult.Status, ResourceRequest> Load(ResourceRequest request, Stream stream);
}

/// <summary>
/// Data starts as null. Assigning an array stores its reference, so the payload and whoever
/// assigned it share one array.
/// </summary>
internal sealed class BinaryPayload2
{
    public byte[] Data;
}

internal interface IRangeChecker
{
    bool IsInRange(int start, int end);
}

internal interface IContextProvider2
{
    RenderContext GetContext();
}

internal interface IStyleApplier2
{
    void Apply(StyleTarget target);
    void Apply(StyleTarget target, float scale);
}

/// <summary>
/// Width and height are int, while the DPI values are float. Blit takes a source rectangle, a
/// destination rectangle and the target buffer in that order.
/// </summary>
internal interface IImageBuffer : IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetDpiX();
    float GetDpiY();
    CipherMode GetPalette();
    Color[] GetPixels();
    ImageFormatType GetFormat();
    void Fill(Color color);
    void Blit(Rectangle source, Rectangle destination, IImageBuffer target);
    void FillRectangle(Rectangle area, ITypedResource resource);
    void Apply(ImageFilter filter);
    /// <summary>
    /// CreateView takes two independent flags, readOnly and copy, giving four combinations for
    /// implementations to handle.
    /// </summary>
    IPayloadHolder2 CreateView(bool readOnly, bool copy);
}

internal interface IUintSource
{
    uint[] GetUintValues();
}

internal interface INodeFlag : IXmpProperty, IXmlNodeHolder
{
    bool HasContent();
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ITypedResource : IDisposable
{
    /// <summary>
    /// Type is get-only, and IColorResource below adds GetColor on top of it.
    /// </summary>
    FillType Type { get; }
}

internal interface IXmlNodeInfo
{
    string GetNamespaceUri();
    string GetPrefix();
    IXmlConverter GetConverter();
    string GetLocalName();
    string GetBaseUri();
    string GetText();
    string GetInnerXml();
    string GetOuterXml();
    string GetValue();
    string GetName();
    string GetVersion();
    /// <summary>
    /// SetAttribute has a two-argument form and a three-argument form that inserts a namespace URI
    /// between name and value.
    /// </summary>
    void SetAttribute(string name, string value);
    void SetAttribute(string name, string namespaceUri, string value);
    /// <summary>
    /// LookupNamespace maps a prefix to a URI, and LookupPrefix maps the other way.
    /// </summary>
    string LookupNamespace(string prefix);
    string LookupPrefix(string namespaceUri);
    XmlNamespaceManager GetNamespaceManager();
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IStyleResolver2
{
    ResolvedStyle Resolve(IDocumentTree tree);
}

/// <summary>
/// Extends IDisposable while also declaring Detach, so implementers provide both.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("NodeIterator")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface INodeIterator : IDomTreeWalker, IDisposable
{
    [DomName("referenceNode")]
    ChildNode ReferenceNode
    {
        get;
    }

    [DomName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode
    {
        get;
    }

    [DomName("nextNode")]
    ChildNode NextNode();

    [DomName("previousNode")]
    ChildNode PreviousNode();

    [DomName("detach")]
    void Detach();
}

/// <summary>
/// First and Second are typed object, so value types stored there are boxed. A new instance holds
/// null, null and Index 0.
/// </summary>
internal sealed class IndexedPair
{
    public object First;

    public object Second;

    public int Index;
}

[Css]
internal interface INavigatorInfo2
{
    [DomName("plugins")]
    IItemList4 Plugins
    {
        get;
    }

    [DomName("mimeTypes")]
    IParagraphList MimeTypes
    {
        get;
    }

    [DomName("javaEnabled")]
    bool JavaEnabled
    {
        get;
    }
}

[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IElementTraversal
{
    /// <summary>
    /// Only FirstElementChild2 and LastElementChild2 carry NullableMarker. All five properties are
    /// read-only.
    /// </summary>
    [DomName("firstElementChild")]
    [NullableMarker]
    Element3 FirstElementChild2
    {
        get;
    }

    [DomName("lastElementChild")]
    [NullableMarker]
    Element3 LastElementChild2
    {
        get;
    }

    [DomName("previousElementSibling")]
    Element3 PreviousElementSibling2
    {
        get;
    }

    [DomName("nextElementSibling")]
    Element3 NextElementSibling2
    {
        get;
    }

    [DomName("childElementCount")]
    int ChildElementCount2
    {
        get;
    }
}

internal interface IVisitor6
{
    void Visit(IVisitor4 visitor);
}

/// <summary>
/// IDomNamedMap and IStyleMap below share the same base list, including enumeration as string-keyed
/// IPdfNode pairs.
/// </summary>
internal interface IDomNamedMap : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    IStringValue GetLabel();
    IDocumentNode2 GetFirstEntry();
    IDocumentNode2 GetLastEntry();
    IVectorMetrics GetParentNode();
}

internal interface IStyleMap : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    IMutableDictionary GetRoot2();
    IMutableDictionary GetParent6();
    IMutableDictionary GetNextSibling();
    IMutableDictionary GetPreviousSibling();
    IMutableDictionary GetFirstChild();
    IMutableDictionary GetLastChild();
    INodeList GetLayout4();
    AttributeMap<string, StyleValue> GetEntries();
    IStringValue GetStringValue(IPageElement element);
    IStringValue GetStringValue(IPageView view);
    IStringValue GetStringValue(IPageRegion region);
    /// <summary>
    /// C# requires the out value to be assigned on every return path, so the caller receives a
    /// value even when the call returns false.
    /// </summary>
    bool TryGetStringValue(IPageElement element, out IStringValue value);
    bool TryGetStringValue(IPageView view, out IStringValue value);
}

internal interface IEncryptionSettings
{
    /// <summary>
    /// The byte[] and string Encrypt overloads take a nullable object number and generation, while
    /// the Stream Encrypt and all three Decrypt overloads take an IPdfNode instead. The owner
    /// password can be read and set, but the user password is only checked.
    /// </summary>
    DraneZo.Security.ICustomSecurityHandler GetSecurityHandler();
    void SetSecurityHandler(DraneZo.Security.ICustomSecurityHandler handler);
    DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();
    void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);
    string GetOwnerPassword();
    void SetOwnerPassword(string password);
    bool CheckUserPassword(string password);
    bool CheckOwnerPassword(string password);
    IPermissionSource GetPermissions();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
    byte[] Encrypt(byte[] data, int? objectNumber, int? generation);
    /// <summary>
    /// isHex selects between two encodings of the string argument; the choice is passed in, not
    /// inferred from the text.
    /// </summary>
    string Encrypt(string text, bool isHex, int? objectNumber, int? generation);
    Stream Encrypt(Stream stream, IPdfNode node);
    byte[] Decrypt(byte[] data, IPdfNode node);
    string Decrypt(string text, IPdfNode node);
    Stream Decrypt(Stream stream, IPdfNode node);
}

internal interface IGraphicsSettings
{
    IGraphicsState2 GetBrush();
    int GetStrokeWidth();
    void SetStrokeWidth(int value);
    int GetMiterLimit();
    void SetMiterLimit(int value);
    int GetDashOffset();
    int GetDashPhase();
    void SetDashOffset(int value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetScale();
    void SetScale(float value);
    int GetFlags();
    void SetFlags(int value);
    int GetLevel();
    void SetLevel(int value);
    int GetCount();
    int GetIndex();
    void SetIndex(int value);
    int GetOffset();
    byte[] GetData();
    void SetData(byte[] value);
    PointF GetPosition();
    void SetPosition(PointF value);
    ClipRegion GetClipPath();
    float GetThickness();
    void SetThickness(float value);
    void SetPattern(FillPattern value);
    TransformMatrix GetTransform();
    int ReadAt(int position);
    void WriteBytes(byte[] buffer, int offset, bool flush);
    /// <summary>
    /// ReadBytes takes a buffer, an offset, a count, a BitmapCompression and a reverse flag, and
    /// returns an int.
    /// </summary>
    int ReadBytes(byte[] buffer, int offset, int count, BitmapCompression compression, bool reverse);
    int GetRunLength();
    int GetRunCount();
    int GetRunIndex();
    void SetRunLength(int value);
    void SetRunCount(int value);
    byte[] GetHeader();
    /// <summary>
    /// GetBytes has a one-flag form and a form that adds includeHeader; GetHeader returns the
    /// header bytes separately.
    /// </summary>
    byte[] GetBytes(bool compress);
    byte[] GetBytes(bool compress, bool includeHeader);
    int GetChecksum();
    void SetTag(object tag);
    int ResolveIndex(int index);
}

internal interface ILayoutNode
{
    int GetId();
    void SetId(int value);
    int GetLevel();
    void SetLevel(int value);
    /// <summary>
    /// Both GetChildren and SetChildren use a List&lt;ILayoutNode&gt;, so callers handle a mutable
    /// list type rather than a read-only view.
    /// </summary>
    List<ILayoutNode> GetChildren();
    void SetChildren(List<ILayoutNode> value);
    int GetOrder();
    void SetOrder(int value);
    int GetRank();
    void SetRank(int value);
    ITextStyle GetStyle();
    void SetStyle(ITextStyle value);
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
}

[ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IColorResource : ITypedResource, IDisposable
{
    /// <summary>
    /// Adds a single GetColor to the Type property inherited from ITypedResource.
    /// </summary>
    Color GetColor();
}

internal interface IValueConverter5
{
    /// <summary>
    /// Convert maps a Block to a Block, and Clone returns the same interface, so a copy can be used
    /// wherever the original was.
    /// </summary>
    Block Convert(Block block);
    IValueConverter5 Clone();
}
