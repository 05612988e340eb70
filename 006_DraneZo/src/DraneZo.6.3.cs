/*
 * Declares contracts and small data types for a document and rendering engine, with no logic of
 * its own. They cover a script-exposed 2D canvas context, builders that turn documents, file paths
 * or source strings into results, content-stream writers, raster surfaces, font and XML helpers,
 * and enums for image encodings, CSS units, font styles, rectangle parts and assignment operators.
 * Every interface and abstract member is a shape to be implemented, and the three sealed classes
 * hold only public fields. The canvas, stylesheet, document-styles, style-holder,
 * string-collection and event-target interfaces carry ComVisible(true) and a Config flag set, and
 * many members carry a DomName matching the HTML canvas and CSSOM names. Two builder-style
 * interfaces return themselves from each call so calls can be chained.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Script-facing 2D drawing context that also takes the members of ICanvasRenderingState and
/// ICanvasPath. Where one script name has several call shapes (fill, clip, isPointInPath,
/// drawImage, createPattern and others), each shape is a separate C# overload under the same
/// DomName, so argument count and types pick the member.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[Scriptable]
[Config(ElementFlags.Scriptable)]
internal interface ICanvasContext2D : ICanvasRenderingState, ICanvasPath
{
    [DomName("canvas")]
    HtmlCanvasElement Canvas { get; }

    /// <summary>
    /// Save and Restore take and return nothing, so whatever state they keep lives inside the
    /// implementing context rather than in a token handed back to the caller.
    /// </summary>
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
    /// Transform and SetTransform share the same six-number layout (m11, m12, m21, m22, dx, dy), so
    /// one set of matrix values can be passed to either; ResetTransform takes no values at all.
    /// </summary>
    [DomName("transform")]
    void Transform(double m11, double m12, double m21, double m22, double dx, double dy);

    [DomName("setTransform")]
    void SetTransform(double m11, double m12, double m21, double m22, double dx, double dy);

    [DomName("resetTransform")]
    void ResetTransform();

    [DomName("globalAlpha")]
    double GlobalAlpha { get; set; }

    [DomName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// StrokeStyle and FillStyle are typed object, so the property accepts any value, whether a
    /// string or an object returned by CreateLinearGradient, CreateRadialGradient or CreatePattern;
    /// callers reading it back must test the runtime type.
    /// </summary>
    [DomName("strokeStyle")]
    object StrokeStyle { get; set; }

    [DomName("fillStyle")]
    object FillStyle { get; set; }

    [DomName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    /// <summary>
    /// Both gradient factories return IGradientStop, while the two CreatePattern overloads return
    /// IContextTransform, so gradients and patterns come back as different types.
    /// </summary>
    [DomName("createLinearGradient")]
    IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);

    [DomName("createRadialGradient")]
    IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    [DomName("createPattern")]
    IContextTransform CreatePattern(HtmlImageElement image, string repetition);

    /// <summary>
    /// This overload differs from the one above only in taking a canvas instead of an image as the
    /// pattern source; the repetition string is passed through unchanged.
    /// </summary>
    [DomName("createPattern")]
    IContextTransform CreatePattern(HtmlCanvasElement canvas, string repetition);

    [DomName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [DomName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [DomName("shadowBlur")]
    double ShadowBlur { get; set; }

    /// <summary>
    /// The three shadow geometry values are doubles, but the shadow colour is a plain string rather
    /// than a Color.
    /// </summary>
    [DomName("shadowColor")]
    string ShadowColor { get; set; }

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
    /// The fill rule is optional by overload rather than by a default parameter, so Fill(),
    /// Fill(rule), Fill(path) and Fill(path, rule) are four distinct members.
    /// </summary>
    [DomName("fill")]
    void Fill(CanvasFillRule fillRule);

    [DomName("fill")]
    void Fill(Path2D path);

    [DomName("fill")]
    void Fill(Path2D path, CanvasFillRule fillRule);

    [DomName("stroke")]
    void Stroke();

    /// <summary>
    /// Stroke has no fill-rule form; only the current path or a Path2D can be stroked.
    /// </summary>
    [DomName("stroke")]
    void Stroke(Path2D path);

    [DomName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(AttributeContext element);

    [DomName("clip")]
    void Clip();

    /// <summary>
    /// Clip has no path-only overload, so clipping to a Path2D always requires a fill rule as well.
    /// </summary>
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

    /// <summary>
    /// Unlike the neighbouring overload, this Path2D form of IsPointInStroke carries no DomName
    /// attribute.
    /// </summary>
    bool IsPointInStroke(Path2D path, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y);

    /// <summary>
    /// Here maxWidth is a plain double, while the StrokeText overload below takes double?, so only
    /// the stroke form accepts null for it.
    /// </summary>
    [DomName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [DomName("measureText")]
    TextMetrics MeasureText(string text);

    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double x, double y);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement canvas, double x, double y);

    /// <summary>
    /// The five-argument forms scale the whole source into the given width and height at x, y.
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double x, double y, double width, double height);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement canvas, double x, double y, double width, double height);

    /// <summary>
    /// In the nine-argument forms the source rectangle comes first and the destination second. For
    /// example, (img, 0, 0, 10, 10, 5, 5, 20, 20) names a 10 by 10 area at the source origin and a
    /// 20 by 20 area at 5, 5.
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(HtmlImageElement image, double sourceX, double sourceY, double sourceWidth, double sourceHeight, double destinationX, double destinationY, double destinationWidth, double destinationHeight);

    [DomName("drawImage")]
    void DrawImage(HtmlCanvasElement canvas, double sourceX, double sourceY, double sourceWidth, double sourceHeight, double destinationX, double destinationY, double destinationWidth, double destinationHeight);

    /// <summary>
    /// SetContextAttributes takes its settings as a string-to-string dictionary and, unlike most
    /// members here, carries no DomName.
    /// </summary>
    void SetContextAttributes(Dictionary<string, string> attributes);

    [DomName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [DomName("clearHitRegions")]
    void ClearHitRegions();

    /// <summary>
    /// Image data can be created either from a width and height or from an existing IImageData, the
    /// second overload taking its size from that object's shape.
    /// </summary>
    [DomName("createImageData")]
    IImageData CreateImageData(double width, double height);

    [DomName("createImageData")]
    IImageData CreateImageData(IImageData imageData);

    [DomName("getImageData")]
    IImageData GetImageData(double left, double top, double width, double height);

    [DomName("putImageData")]
    void PutImageData(IImageData data, double dirtyX, double dirtyY);

    /// <summary>
    /// The seven-argument PutImageData follows the data and its two position values with an offset
    /// pair and then a width and height, using the parameter names as declared.
    /// </summary>
    [DomName("putImageData")]
    void PutImageData(IImageData data, double dirtyX, double dirtyY, double offsetX, double offsetY, double dirtyWidth, double dirtyHeight);
}

/// <summary>
/// ApplyFilter receives an index, a key, a canonicalizer and a context and returns a KeyBase, so a
/// filter may hand back a different key than it was given.
/// </summary>
internal interface IImageFilter
{
    KeyBase ApplyFilter(int index, KeyBase key, CanonicalizerBase canonicalizer, FilterContext context);
}

/// <summary>
/// Values are explicit and run 0 to 10 without gaps. The last three repeat the stems of UNENCODED,
/// RUN_LENGTH and DELTA_ROW under a PCL6_ prefix, so the two families differ by value, not by name
/// stem.
/// </summary>
internal enum ImageEncoding : int
{
    UNENCODED = 0,
    RUN_LENGTH = 1,
    TIFF = 2,
    DELTA_ROW = 3,
    EMPTY_ROW = 4,
    ADAPTIVE = 5,
    DUPLICATE_ROW = 6,
    JPEG = 7,
    PCL6_UNENCODED = 8,
    PCL6_RUN_LENGTH = 9,
    PCL6_DELTA_ROW = 10,
}

/// <summary>
/// Toggle nodes can be copied out (Duplicate) or copied into (Assign), and expose a parent link and
/// an enabled flag.
/// </summary>
internal interface IToggleNode : IBinaryPayload
{
    IToggleNode Duplicate();
    IToggleNode Parent();
    void Assign(IToggleNode source);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}

internal interface IRenderTarget2
{
    void Render(IRenderContext5 context);
    void Render(IRenderContext5 context, RenderPass pass);
}

internal interface IExpressionBuilder
{
    /// <summary>
    /// Build comes in fourteen overloads over seven input shapes: a DocumentContext2, a FilePath,
    /// or a source string, optionally with a baseUri and/or RenderOptions. Each shape appears
    /// twice, returning MatchResult when an outputPath is passed last and
    /// BuildResult&lt;DocumentContext2&gt; when it is not.
    /// </summary>
    MatchResult Build(DocumentContext2 document, BuildOptions options, BuildCallback callback, string outputPath);
    MatchResult Build(FilePath path, BuildOptions options, BuildCallback callback, string outputPath);
    MatchResult Build(FilePath path, RenderOptions renderOptions, BuildOptions options, BuildCallback callback, string outputPath);
    MatchResult Build(string source, BuildOptions options, BuildCallback callback, string outputPath);
    MatchResult Build(string source, RenderOptions renderOptions, BuildOptions options, BuildCallback callback, string outputPath);
    /// <summary>
    /// The baseUri forms differ from the plain string forms by one extra leading string, so two
    /// string arguments followed by BuildOptions select these overloads.
    /// </summary>
    MatchResult Build(string source, string baseUri, BuildOptions options, BuildCallback callback, string outputPath);
    MatchResult Build(string source, string baseUri, RenderOptions renderOptions, BuildOptions options, BuildCallback callback, string outputPath);
    BuildResult<DocumentContext2> Build(DocumentContext2 document, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(FilePath path, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(FilePath path, RenderOptions renderOptions, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(string source, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(string source, RenderOptions renderOptions, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(string source, string baseUri, BuildOptions options, BuildCallback callback);
    BuildResult<DocumentContext2> Build(string source, string baseUri, RenderOptions renderOptions, BuildOptions options, BuildCallback callback);
}

internal interface IValueProvider : IValueSource
{
    IPageImageSource GetSource();
    double[] GetValues();
}

/// <summary>
/// Every mutating call returns IClassListBuilder, so class edits can be chained, for example
/// AddClass("a").RemoveClass("b").
/// </summary>
internal interface IClassListBuilder : IWorkspace
{
    IClassListBuilder AddClass(string className);
    IClassListBuilder Reset();
    IClassListBuilder RemoveClass(string className);
    IClassListBuilder AddClassWithAttributes(string className, Dictionary<string, Operand> attributes);
}

/// <summary>
/// Abstract indexed list of strings. Note that Insert takes the text first and the index second,
/// the reverse of the usual List.Insert(index, item) order.
/// </summary>
internal abstract class TextBuffer : IChecksumSource
{
    public abstract int GetCount();
    public abstract byte[] GetChecksumBytes();
    public abstract string GetText(int index);
    public abstract void Add(string text);
    public abstract void Insert(string text, int index);
    public abstract void RemoveAt(int index);

    public abstract string this[int index]
    {
        get;
        set;
    }
}

internal interface IResourceProvider
{
    ResourceFormatter GetFormatter();
    ResourceReader GetReader();
    ResourceWriter GetWriter();
    ResourceCache GetCache();
}

internal interface IDocumentProvider2
{
    DocumentModel GetDocument();
}

internal interface IValueConverter
{
    object ConvertValue(object value, Type targetType, IFormatProvider formatProvider);
    bool TryConvertValue(object value, Type targetType, IFormatProvider formatProvider, out object result);
}

/// <summary>
/// Bounds travel as a Tuple&lt;float, float&gt;, whose items are read-only, so changing either
/// value means passing a whole new tuple to SetBounds.
/// </summary>
internal interface IScalableBounds : IElementCursor, ISeries, IDisposable
{
    float GetScale();
    void SetScale(float scale);
    Tuple<float, float> GetBounds();
    void SetBounds(Tuple<float, float> bounds);
}

internal interface IStateHolder : IStrokeOptions, ISeries, IDisposable
{
    bool GetState();
    void SetState(bool state);
}

internal interface ISwitch
{
    bool IsOn();
    void SetOn(bool on);
}

internal interface IEntryReader2
{
    /// <summary>
    /// ReadEntries takes the number of entries to read alongside the stream and returns them as a
    /// list of Canvas objects.
    /// </summary>
    List<Canvas> ReadEntries(Stream stream, int count);
}

internal interface IStrokeSink
{
    void AddStroke(int index, Color color, float width);
}

internal interface IStyleApplier
{
    void Apply(ElementNode4 node, IClipState clipState);
}

internal interface IScaleFactor
{
    float ComputeScale(float value);
}

/// <summary>
/// Members start at 1, so default(CssUnit2), which is 0, matches no named unit; code receiving an
/// uninitialised value sees an unnamed 0.
/// </summary>
internal enum CssUnit2 : int
{
    Em = 1,
    Ex = 2,
    Ch = 3,
    Rem = 4,
    Vw = 5,
    Vh = 6,
    Vmin = 7,
    Vmax = 8,
    Cm = 9,
    Mm = 10,
    Q = 11,
    In = 12,
    Pc = 13,
    Pt = 14,
    Px = 15,
    Deg = 16,
    Grad = 17,
    Rad = 18,
    Turn = 19,
    S = 20,
    Ms = 21,
    Hz = 22,
    KHz = 23,
    Dpi = 24,
    Dpcm = 25,
    Dppx = 26,
    Percentage = 27,
}

/// <summary>
/// Like IToggleNode, a flag cell offers both copy-out (Clone) and copy-in (CopyFrom) besides get
/// and set.
/// </summary>
internal interface IFlagCell
{
    void SetValue(bool value);
    bool GetValue();
    IFlagCell Clone();
    void CopyFrom(IFlagCell source);
}

/// <summary>
/// Eight public int fields with no behaviour; a new instance has all eight set to 0.
/// </summary>
internal sealed class PixelBounds
{
    public int Slot1;
    public int Slot2;
    public int Slot3;
    public int Slot4;
    public int Slot5;
    public int Slot6;
    public int Slot7;
    public int Slot8;
}

internal interface IDocumentMetadata : IPageTree, IPageLayout
{
    PageInfo GetPage();
    string GetTitle();
    IPropertyDictionary GetHeader();
    ITextValue2 GetFooter();
    int? GetPageNumber();
    string GetAuthor();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    IStyleDocument GetPermissions();
    string GetProducer();
}

internal interface IMargins
{
    int GetLeft();
    int GetTop();
    int GetRight();
    int GetBottom();
}

internal interface IStreamOptions
{
    bool IsSecure();
    bool IsCompressed();
    bool IsEncrypted();
    bool IsReadOnly();
    object GetRawValue();
    string GetName();
    Stream GetContent();
}

internal interface IDictionaryMerger
{
    void Merge(ContentWriter writer, IDictionary target, IDictionary source);
}

/// <summary>
/// The factory always receives the base Node3 even though T is constrained to Node3, so it must
/// work from the base type to build a Handle&lt;T&gt;.
/// </summary>
internal delegate Handle<T> HandleFactory<T>(Node3 node) where T : Node3;

internal interface IFontSource2
{
    string Normalize(string fontName);
    byte[] ReadBytes(string fontName);

    /// <summary>
    /// ReadCompressedBytes is the only member of this interface marked Exclude(true).
    /// </summary>
    [Exclude(true)]
    byte[] ReadCompressedBytes(string fontName);

    FontMeasurer CreateFont(string fontName, float size, FontStyle style);
}

[ComVisible(true)]
[Config(ElementFlags.Scriptable | ElementFlags.Exposed)]
internal interface IStyleHolder
{
    StyleDeclaration GetStyle();
    void SetStyle(StyleDeclaration style);
    StyleMap GetStyleMap();
}

internal interface IReaderSource : IReaderBase, IDisposable
{
    IRasterSource GetReader();
}

internal interface IPipelineBuilder
{
    IPathBuilder4 CreateStage(StageOptions options);
    IDocumentSource2 CreateContext(AcceptTarget target, OutputOptions options);
    ContextInfo ResolveContext(AcceptTarget target);
    IBufferedWriter ProcessInput(InputSource input, DocumentNode2 document);
}

/// <summary>
/// The second CreateNode takes groups as an IndexMap from int to a dictionary of int to item lists,
/// plus a separate int-to-Item dictionary and directed and weighted switches.
/// </summary>
internal interface IGraphBuilder
{
    GraphNode CreateNode(bool directed);
    bool HasEdges();
    GraphNode CreateNode(IndexMap<int, Dictionary<int, List<Item>>> groups, Dictionary<int, Item> items, bool directed, bool weighted);
    void Connect(Item from, Item to);
}

internal abstract class MergeHandlerBase
{
    public abstract void Merge(PathWriter writer);
}

/// <summary>
/// WriteRequest accepts any WebRequest, but ReadResponse needs an HttpWebResponse, so the
/// WebResponse from WebRequest.GetResponse must be cast before it is passed in.
/// </summary>
internal interface IHttpPayloadHandler
{
    string ResolveUrl(string url);
    void WriteRequest(WebRequest request, Stream content);
    void ReadResponse(HttpWebResponse response, Stream content);
}

internal interface IStreamHolder
{
    Stream GetStream();
    void SetStream(Stream stream);
}

internal delegate void VoidCallback();

internal interface IXmlNodeInfo
{
    string GetPrefix();
    string GetLocalName();
    IXmpFieldParser GetNodeType();
    string GetBaseUri();
    string GetInnerText();
    string GetOuterXml();
    string GetNamespaceUri();
    string GetName();
    string GetValueText();
    string GetLiteral();
    string GetDisplayName();
    void AddNamespace(string prefix, string uri);
    void AddNamespace(string prefix, string uri, string alias);
    string ResolvePrefix(string uri);
    /// <summary>
    /// ResolvePrefix maps a namespace URI to a prefix, and LookupNamespace maps a prefix back to a
    /// URI.
    /// </summary>
    string LookupNamespace(string prefix);
    XmlNamespaceManager GetNamespaceManager();
}

internal delegate bool SortPredicate(long left, long right, string key);

internal interface IFontProvider
{
    IScaleProvider GetFontFace();
    float GetFontSize();
    Stream OpenFontStream(string fontName);
}

/// <summary>
/// Values are powers of two with Regular as 0, so styles combine by bitwise OR; for example Bold |
/// Underline is 5 and Italic | Strikeout is 10. Combined values have no named member of their own.
/// </summary>
internal enum FontStyles2 : int
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}

[ComVisible(true)]
[Config(ElementFlags.Scriptable | ElementFlags.Exposed)]
internal interface IStringCollection : IEnumerable<string>, IEnumerable
{
    string GetJoined();
    long GetTotalLength();

    /// <summary>
    /// The indexer is read-only; the collection changes only through Append and Remove.
    /// GetTotalLength returns a long, so lengths are not capped at int range.
    /// </summary>
    string this[int index]
    {
        get;
    }

    void Append(string value);
    void Remove(string value);
}

internal interface IResettable2<T> where T : class
{
    void Reset();
}

/// <summary>
/// Each call returns IContentStreamWriter, so operators can be chained in the order they should
/// appear, for example Save().SetLineWidth(2).ShowText("x").Restore(). ConcatMatrix takes the same
/// six-number shape as the canvas Transform.
/// </summary>
internal interface IContentStreamWriter : IWorkspace
{
    IContentStreamWriter Save();
    IContentStreamWriter Restore();
    IContentStreamWriter ConcatMatrix(double a, double b, double c, double d, double e, double f);
    IContentStreamWriter SetLineWidth(double width);
    IContentStreamWriter SetLineStyle(LineStyle style);
    IContentStreamWriter SetStrokeColor(ColorValue color);
    IContentStreamWriter SetMiterLimit(double limit);
    IContentStreamWriter SetDashPattern(double[] dashArray, double phase);
    IContentStreamWriter SetGraphicsState(RenderingIntent3 state);
    IContentStreamWriter SetFlatness(double flatness);
    IContentStreamWriter ShowText(string text);
}

/// <summary>
/// Data is 0, so it is the value of default(PropertyAccessorKind).
/// </summary>
internal enum PropertyAccessorKind : int
{
    Data = 0,
    Get = 1,
    Set = 2,
}

internal interface IElementCollection : IDocumentHost, IXmlNodeHolder2, IIndexedCollection, IEnumerable<IDocumentHost>, IEnumerable
{
    NodeSelection GetSelectedNode();
    void SetSelectedNode(NodeSelection selection);
    NodeEntry[] GetNodeList();
    void SetName(string name);
}

internal interface IGridSource
{
    ValueEntry[] GetColumns();
    ChildEntry[] GetRows();
}

[ComVisible(true)]
[Scriptable]
[Config(ElementFlags.Scriptable | ElementFlags.Exposed)]
internal interface IEventTarget
{
    [DomName("dispatchEvent")]
    bool DispatchEvent(DomEvent domEvent);
}

internal interface IValueSerializer
{
    bool CanConvert(Type type);
    object Deserialize(IHasSource source, Type type);
    void Serialize(IPatchApplier target, object value, Type type);
}

internal interface IConfigHolder
{
    string GetName();
    void SetName(string name);
    List<string> GetTags();
    void SetTags(List<string> tags);
    ModelChild GetChild();
    void SetChild(ModelChild child);
}

/// <summary>
/// Key and Value are typed object, so value types stored here are boxed; Position starts at 0 when
/// not set.
/// </summary>
internal sealed class KeyValueEntry
{
    public object Key;
    public object Value;
    public int Position;
}

internal interface IBinarySource : IFontSource
{
    byte[] GetBytes();
}

internal interface ITransformApplier
{
    void ApplyTransform(TransformMatrix matrix);
}

internal interface INodeVisitor
{
    void Visit(IdentifierNode node, IPatchApplier target);
    void Visit(ParameterNode node, IPatchApplier target);
    void Visit(CallNode2 node, IPatchApplier target);
    void Visit(ConstantNode2 node, IPatchApplier target);
    void Visit(ScopeContext node, IPatchApplier target);
    void Visit(LambdaNode2 node, IPatchApplier target);
}

internal interface IPathCombiner
{
    ResultValue2 Combine(ScriptValue[] parts, ScriptValue separator);
}

internal interface IBufferedWriter
{
    void Flush();
    long GetPosition();
    AcceptTarget GetSource();
}

internal abstract class StreamFilterBase
{
    internal abstract Stream Wrap(Stream stream);
    internal abstract void Configure(ContentWriter writer);
}

/// <summary>
/// CopyRegion names the source rectangle on this surface, then the destination rectangle on the
/// destination surface, which is passed last.
/// </summary>
internal interface IRasterSurface : IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetDpiX();
    float GetDpiY();
    PixelFormatInfo GetFormat();
    Color[] GetPalette();
    ImageFormatRef GetMetadata();
    void Clear(Color color);
    void CopyRegion(Rectangle sourceRect, Rectangle destinationRect, IRasterSurface destination);
    void FillRegion(Rectangle region, IHasType fill);
    void ApplyEffect(ImageEffect effect);
    IBinaryBlock CreateCanvas(bool withAlpha, bool clear);
}

internal interface IResourceHandle : IPropertyNode, IDisposable
{
    NativeHandle GetHandle();
}

internal interface IItemContainer
{
    void Add(IPathBuilder6 item);
    void Add(IItemContainer items);
    bool Contains(IContentWriter3 item);
    bool Remove(IContentWriter3 item);
    IItemContainer Clone();
}

internal interface ITextCodec
{
    TextEncodingInfo GetEncoding();
    string DecodeBytes(byte[] data, DecodeMode mode, string encodingName);
    string DecodeBytesWithFallback(byte[] data, DecodeMode mode, string encodingName);
    bool TryLookup(string key, ref string value);
    void Register(string key, string value);
    string ReadText(Stream stream, string encodingName);
    void WriteText(Stream stream, string text);
    string BuildRange(int start, int end);
    string ReadTextWithEncoding(Stream stream, string encodingName);
    string GetSignature();
}

[ComVisible(true)]
[ElementMarker]
[DomName("CSSStyleSheet")]
[Config(ElementFlags.Scriptable | ElementFlags.Exposed)]
internal interface ICssStyleSheet : IStyleSheet
{
    [DomName("ownerRule")]
    [NullableMember]
    ICssRule2 OwnerRule { get; }

    [DomName("cssRules")]
    ICSSRuleList CssRules { get; }

    /// <summary>
    /// InsertRule takes the rule text and an int index but returns a long.
    /// </summary>
    [DomName("insertRule")]
    long InsertRule(string rule, int index);

    [DomName("deleteRule")]
    void DeleteRule(int index);
}

[ComVisible(true)]
[ElementMarker]
[Scriptable]
[Config(ElementFlags.Scriptable | ElementFlags.Exposed)]
internal interface IDocumentStyles
{
    [DomName("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}

internal interface IRangeSource : IRuleProvider
{
    IBrowserWindow3 GetRange(Descriptor descriptor);
}

internal interface IDocumentSaver : IDisposable
{
    void Save(DraneZo.SaveOptions options);
    void SaveAs(DraneZo.SaveOptions options);
}

internal interface IVisitTarget
{
    void Visit(OperatorVisitor visitor);
    void Accept(DocumentVisitor visitor);
}

internal interface IStreamSaver
{
    void Save(Stream stream);
    void Save(string fileName);
    void SaveWithOptions(Stream stream, OutputOptions options);
}

internal abstract class ResourceSourceBase
{
    internal abstract ResourceList<IValueStore> GetStores();
}

internal interface IConnectionManager
{
    void Connect(SourceItem source, SourceItem target);
    void Disconnect(SourceItem source);
    void Link(SourceItem source, SourceItem target, ElementInfo info, bool replace);
    void Reconnect(SourceItem source, ElementInfo info);
    void ClearConnections(SourceItem source);
    IDisposable Subscribe(IRangeFormatter formatter);
}

internal abstract class ISceneNodeBase : SceneElement, IResourceTree, IPageTree, IPageLayout
{
    public abstract DraneZo.Resources GetResources();
}

internal interface IAttributeWriter : IWriterBase
{
    void Write(object value, IRangeInfo range);
    void WriteRange(object value, int start, int length, IRangeInfo range);
}

/// <summary>
/// Byte-sized flags in which composite members are unions of single bits: Location is X | Y (1 + 2
/// = 3), Size is Width | Height (4 + 8 = 12), and All is 15. A test such as HasFlag(Location) is
/// true only when both X and Y are set.
/// </summary>
[Flags]
internal enum RectangleComponents : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15,
}

internal interface IVisibilityHolder : IVisualElement, IElementCursor, ISeries, IDisposable
{
    bool GetHidden();
    void SetHidden(bool hidden);
}

internal interface IItemSequence : ISequence<ElementAlignment>, IEnumerable<ElementAlignment>, IEnumerable
{
    ElementAlignment GetFirst2();
    ElementAlignment GetLast2();
    ElementAlignment GetPrevious2();
    ElementAlignment GetNext2();
    bool IsEmpty2();
}

/// <summary>
/// Glyph indices are ushort, so any one map can return at most 65,536 distinct glyph values.
/// </summary>
internal interface IGlyphMap
{
    ushort GetGlyphIndex(AttributeContext context);
    ushort GetGlyphIndex(SourceItem item);
    ulong GetChecksum();
}

internal interface IGradientFactory
{
    IGradientStop CreateGradient(double x0, double y0, double x1, double y1, Func<string, Color> colorResolver);
}

/// <summary>
/// Values run 0 to 15 without gaps. They cover plain assignment, the arithmetic, shift and bitwise
/// compound forms, and the newer script forms for exponentiation (**=), nullish (??=) and logical
/// and/or assignment (&amp;&amp;=, ||=).
/// </summary>
internal enum AssignmentOperator : int
{
    Assign = 0,
    PlusAssign = 1,
    MinusAssign = 2,
    TimesAssign = 3,
    DivideAssign = 4,
    ModuloAssign = 5,
    BitwiseAndAssign = 6,
    BitwiseOrAssign = 7,
    BitwiseXorAssign = 8,
    LeftShiftAssign = 9,
    RightShiftAssign = 10,
    UnsignedRightShiftAssign = 11,
    ExponentiationAssign = 12,
    NullishAssign = 13,
    AndAssign = 14,
    OrAssign = 15,
}

internal interface ISceneNode : ITextRun, IShapeNode, IDomNode, IPropertyNode
{
    IContainer GetCore();
    INumericValue2 GetInfo();
    INodeList GetRoot();
    INodeList GetParent();
    INodeList GetChildren();
    CursorInfo GetCursor();
    void SetCursor(CursorInfo cursor);
    INodeContainer GetStyle();
    void SetStyle(INodeContainer style);
    BodyElement GetBody();
}

/// <summary>
/// A single untyped slot; a new Payload has Content set to null.
/// </summary>
internal sealed class Payload
{
    public object Content;
}

/// <summary>
/// Start and Finish take no arguments, while ReadNode and ReadAttributes each receive the
/// XmlTextReader and ReadText receives only the text string.
/// </summary>
internal interface IXmlTextHandler
{
    void Start();
    void Finish();
    void ReadNode(XmlTextReader reader);
    void ReadAttributes(XmlTextReader reader);
    void ReadText(string text);
}
