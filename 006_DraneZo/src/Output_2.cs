/// <summary>
/// Declares the contracts, enums and plain data holders that other parts of the program implement
/// and pass around, covering node, style, resource and content-stream interfaces, a drawing canvas,
/// option readers, stream providers and pixel codecs. Nearly every type is an interface, enum or
/// delegate with no behaviour, so data and control move only through whatever classes implement
/// them. Several interfaces return one another; for example, a graphics state hands out its content
/// stream and processing state, which lets callers walk from one object to related ones. The few
/// concrete types, TransformState, ColorValue, IntegerBlock and ForwardingNode, are bare field
/// containers with no constructors or checks, so every field starts at its type's default.
/// </summary>
internal interface IGraphicsState4 : IObjectNode {
    IContentStream GetContentStream();
    IActivatable GetParent();
    void SetParent(IActivatable parent);
    IItemList3 GetResources();
    IStyleMap GetOwner();
    double GetScale();
    INodeCollection2 GetAttributes();
    IProcessingState GetProcessingState();
    dvc GetTransform();
    IActivatable GetRoot();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsLocked();
    bool IsHidden();
    bool IsSelected();
    void SetSelected(bool selected);
}
/// <summary>
/// The class constraint on T limits the type argument passed through to IResettable3 to reference
/// types. Each of the three flags is exposed as a separate get/set pair, so implementers decide how
/// the flags interact.
/// </summary>
internal interface IFlaggedNode<T> : IResettable3<T> where T : class {
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsDirty();
    void SetDirty(bool dirty);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
}
/// <summary>
/// Child, Children and ChildrenNamed all return IOptionReader, so callers can chain lookups down a
/// tree of named nodes. The Lookup overloads read a named child, while the Value overloads read the
/// current node. Each typed read comes in two forms, one with a default argument and one without.
/// </summary>
internal interface IOptionReader {
    string GetName();
    string GetPath();
    string GetText();
    IOptionReader Child(string name);
    /// <summary>
    /// The create flag is passed to the implementation, letting one call either only find a child
    /// or also add it when absent.
    /// </summary>
    IOptionReader Child(string name, bool create);
    IOptionReader[] Children();
    IOptionReader[] ChildrenNamed(string name);
    string[] GetKeys();
    string LookupString(string name);
    int LookupInt(string name);
    long LookupLong(string name);
    float LookupFloat(string name);
    bool LookupBool(string name);
    string StringValue();
    int IntValue();
    float FloatValue();
    bool BoolValue();
    long LongValue();
    string StringValue(string defaultValue);
    int IntValue(int defaultValue);
    long LongValue(long defaultValue);
    float FloatValue(float defaultValue);
    bool BoolValue(bool defaultValue);
    string LookupString(string name, string defaultValue);
    int LookupInt(string name, int defaultValue);
    long LookupLong(string name, long defaultValue);
    float LookupFloat(string name, float defaultValue);
    bool LookupBool(string name, bool defaultValue);
}
/// <summary>
/// As a struct, TransformState is copied on assignment and when passed by value. Changing a copy's
/// ScaleX, Flags or other fields leaves the original unchanged. A default instance has every
/// numeric field at zero.
/// </summary>
internal struct TransformState {
    internal float ScaleX;
    internal float ScaleY;
    internal float OffsetX;
    internal float OffsetY;
    internal int Flags;
    internal float Angle;
    internal DraneZo.Matrix Matrix;
    internal int Mode;
    internal float Factor;
    internal DraneZo.Matrix BaseMatrix;
    internal float Width;
}
/// <summary>
/// Undefined sits far outside the contiguous 0 to 3 run of the other members, so a range test over
/// 0 to 3 never accepts it.
/// </summary>
internal enum RenderingIntent2 {
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    Undefined = 1061109567,
}
internal interface IToggleable {
    bool IsActive();
    void SetActive(bool active);
}
internal delegate void CompletionHandler();
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IStreamProvider2 : System.IDisposable {
    System.IO.Stream OpenStream(string name, string options);
    /// <summary>
    /// Takes the same name and options as the two-argument overload, plus an extra int size
    /// argument.
    /// </summary>
    System.IO.Stream OpenStream(string name, string options, int size);
    void CloseStream(System.IO.Stream stream);
}
internal interface IElementSource {
    INodeTree2 GetCurrent();
    System.Collections.Generic.List<INodeTree2> GetItems();
    bool HasItems();
}
internal interface IElementFactory {
    aala CreateElement(byte kind, string namespaceUri, string name, object owner, object context, aarh options);
}
/// <summary>
/// Each DomName attribute pairs a member with the name it carries in the DOM. The numeric values 0,
/// 1 and 2 are fixed, so reordering the members would not change stored or compared values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGUnitTypes")]
[ComVisible(CompatibilityLevel.Full)]
internal enum SvgUnitType {
    [DomName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,
    [DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,
    [DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}
internal interface IPropertySource {
    IContentNode2 GetPrimary();
    IContentNode2 GetSecondary();
}
/// <summary>
/// The struct constraint means T is a value type. Each Write overload receives its own copy of the
/// target, so field changes made inside Write do not reach the caller's variable unless T itself
/// holds references. The three overloads take no attribute, one key/value pair, or an array of
/// pairs.
/// </summary>
internal abstract class AttributeWriterBase<T> : NamedBase where T : struct {
    public abstract void Write(T target);
    public abstract void Write(T target, System.Collections.Generic.KeyValuePair<string, object> attribute);
    public abstract void Write(T target, System.Collections.Generic.KeyValuePair<string, object>[] attributes);
}
internal interface ICharMetrics {
    float GetWidth();
    char GetCharacter();
    float GetHeight();
}
internal interface ITokenConverter {
    tb Convert(ILayoutSource source);
}
internal interface IFontDescriptor {
    string GetName();
    string GetDescription();
    string GetFamily();
    INamedItemList2 GetFontFile();
}
/// <summary>
/// No constructor is declared here, so Inner is null until some code assigns it. Because the field
/// is internal and writable, it can be replaced at any time by code in the same assembly.
/// </summary>
internal sealed class ForwardingNode : bhv {
    internal bhv Inner;
}
internal interface IVisitor {
    void Visit(nnq node);
    void Visit(nsg node);
    void Visit(djf node);
    void Visit(uqe node);
    void Visit(trv node);
    void Visit(kpi node);
    void Visit(cqh node);
    void Visit(ntc node);
    void Visit(bwk node);
}
/// <summary>
/// The three channels are plain ints with no range check, so negative values or values above 255
/// are stored as given. A new instance has every channel at zero. Being a class, one instance can
/// be shared and changed through any reference.
/// </summary>
internal sealed class ColorValue {
    internal int Red;
    internal int Green;
    internal int Blue;
}
internal interface IDrawingSink {
    void Apply(yfm item);
}
/// <summary>
/// The ten counters are separate named fields rather than an array, so they cannot be indexed in a
/// loop. Each starts at zero.
/// </summary>
internal sealed class IntegerBlock {
    public int Value0;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
    public int Value8;
    public int Value9;
}
internal interface ISwitchable {
    dyb GetBinding(bool create);
    bool IsBound();
}
internal interface IObjectMapper : IPathResolver {
    tpj Map(object value);
}
internal interface INamedProvider {
    IBorderStyle GetHandle();
    string GetLabel();
}
/// <summary>
/// Besides its own getters, it enumerates key/element pairs through both generic and non-generic
/// IEnumerable, so a foreach yields KeyValuePair of string and IDomElement.
/// </summary>
internal interface IResourceDictionary : IStyleMap, IDomElement, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable {
    rks GetDictionary();
    IPixelBuffer GetArray();
    IItemSource GetStream2();
    IRangeValues GetReference();
    IHideable GetNameObject();
}
internal interface ITextStyle {
    GraphicsContext GetContext();
    System.Drawing.FontStyle GetStyle();
    bool IsBold();
    bool IsItalic();
    FontKind GetAlignment();
    float GetFontSize();
    string GetFontName();
    float GetLineSpacing();
    void SetLineSpacing(float spacing);
    float GetAscent();
    float GetDescent();
    float GetLeading();
    float GetCapHeight();
    float GetXHeight();
    float GetBaseline();
    float GetUnderlinePosition();
    float GetUnderlineThickness();
    float MeasureChar(char c);
    float MeasureText(string text);
    float MeasureText(string text, int start, int length);
    System.Drawing.SizeF MeasureSize(string text);
    float MeasureKerning(ushort first, ushort second);
    float MeasureCharAt(int index, char c);
    System.Collections.Generic.List<ILayoutNode> LayoutRuns(System.Collections.Generic.List<ILayoutNode> runs);
}
/// <summary>
/// Getter/setter pairs cover matrix, clip, parent style, fill and stroke. The two Draw overloads
/// accept either a qhs item or raw bytes, each with an append flag passed through to the
/// implementation.
/// </summary>
internal interface IContentStream : IActivatable, IDomElement, IObjectNode {
    IStyleMap GetDocument2();
    INamedItem GetMatrix();
    void SetMatrix(INamedItem matrix);
    INodeCollection2 GetAttributes2();
    api GetClip();
    void SetClip(api clip);
    IStyleMap GetPage();
    IItemList3 GetResources();
    IDomElement GetParentStyle();
    void SetParentStyle(IDomElement style);
    IStyleMap GetRootDocument();
    INodeDictionary GetLayer();
    IItemCollection2 GetColorSpace();
    IStyleMap GetSource();
    IActivatable GetOwner();
    INamedItemCollection GetFill();
    void SetFill(INamedItemCollection fill);
    qhs GetStroke();
    void SetStroke(qhs stroke);
    roc GetTextState();
    IStyleMap GetTarget();
    void Draw(qhs item, bool append);
    void Draw(byte[] data, bool append);
    object GetTag();
    void Reset();
    void SetProperty(string name, IDomElement value);
    INodeDictionary FindLayer(bool create);
}
/// <summary>
/// Enumerates the same key/element pairs as IResourceDictionary but declares a different set of
/// getters.
/// </summary>
internal interface IResourceCatalog : IStyleMap, IDomElement, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable {
    INamedItem GetCurrentMatrix();
    kgw GetFontSet();
    IDocumentRef GetColor();
    zqb GetBrush();
    gwk GetPen();
    lrh GetImage();
    IDocumentRef GetBackground();
    IHideable GetTagValue();
}
/// <summary>
/// The int and long indexers let callers address the same short values with either index width.
/// </summary>
internal interface IShortSequence : IByteStream {
    short this[int index] {
        get;
        set;
    }
    short this[long index] {
        get;
        set;
    }

}
internal interface IDimensions {
    int GetWidth();
    int GetHeight();
}
internal interface ITextSource {
    int GetLength();
    char GetCharAt(int index);
    ITextSource GetRange(int start, int length);
}
internal interface ILayoutProvider {
    LayoutInfo GetLayout(ILayoutSource source);
}
/// <summary>
/// Most state is exposed as paired getters and setters, such as clip bounds, dash, join, fill
/// character and points, alongside path-building, text and image calls. Translate takes float
/// offsets, while Scale takes int factors.
/// </summary>
internal interface IGraphicsCanvas {
    IRenderContext GetRenderContext();
    bool IsPaintable();
    IFontOptions2 GetFont();
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF bounds);
    float GetLineWidth();
    xje GetDash();
    void SetDash(xje dash);
    apc GetCap();
    wly GetJoin();
    void SetJoin(wly join);
    lwy GetTextMode();
    void SetTextMode(lwy mode);
    char GetFillCharacter();
    void SetFillCharacter(char c);
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF point);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    void ClosePath();
    /// <summary>
    /// The two-argument overload adds an enabled flag, while the single-argument overload takes
    /// only the pattern array.
    /// </summary>
    void SetDashPattern(bool enabled, float[] pattern);
    void SetDashPattern(float[] pattern);
    void ShowText(string text);
    void MoveTo(float x, float y);
    txt GetTextBlock(bool create);
    void SetTextBlock(txt block, bool replace);
    void Stroke();
    void Fill();
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void ShowCharacter(char c);
    void Flush();
    void DrawImage(bool inline, nga image);
    void DrawArc(float x, float y, bool large, bool sweep);
    void DrawCircle(float x, float y, float radius, bool clockwise);
    void LineTo(float x, float y);
    void DrawCurve(float x1, float y1, float x2, float y2, bool relative);
    /// <summary>
    /// Identical to the overload above except for the extra tension argument.
    /// </summary>
    void DrawCurve(float x1, float y1, float x2, float y2, float tension, bool relative);
    void DrawPolyline(float[] points, bool relative);
    void DrawPolygon(float[] points, bool relative);
    void SetLineStyle(float width, int style, bool scaled);
    void SetColorComponents(int index, float first, float second);
    void SetImageData(int width, int height, int bitsPerComponent, byte[] data);
    void Translate(float x, float y);
    void Scale(int x, int y);
    ypx GetPathData();
    txw GetClipPath();
    void SetClipPath(txw path);
    void SetPath(wqo path);
    void AppendPath(wqo path);
    int GetRenderCount();
    void SetRenderCount(int count);
    void SetMatrixValues(float[] values);
    bool IsFilled();
    void SetFilled(bool filled);
    bool IsStroked();
    void SetStroked(bool stroked);
    bool IsClosed();
    void SetClosed(bool closed);
    bool IsClipping();
    void SetClipping(bool clipping);
    bool IsAntialiasing();
    void SetAntialiasing(bool antialiasing);
    bool IsTransparent();
    void SetTransparent(bool transparent);
    int GetLineCount();
    void SetLineCount(int count);
    bool IsEmpty();
    void SetEmpty(bool empty);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetRotation();
    void SetRotation(float rotation);
    float GetScaleX();
    void SetScaleX(float scale);
    float GetScaleY();
    void SetScaleY(float scale);
}
/// <summary>
/// Decode, Encode and Pack each come in a double-to-double form and a ushort-to-byte form. All of
/// them return void, so results reach the caller only through the target array it passes in, which
/// the implementation writes into by reference.
/// </summary>
internal interface IPixelBuffer {
    wnt GetColorModel();
    ColorSpaceKind2 GetColorSpaceKind();
    int GetBitsPerPixel();
    INamedItem GetTransformMatrix();
    IItemSource GetBuffer();
    IDomElement GetDecodeParms();
    void Decode(double[] source, double[] target);
    void Decode(ushort[] source, byte[] target);
    void Encode(double[] source, double[] target);
    void Encode(ushort[] source, byte[] target);
    void Pack(double[] source, byte[] target);
    void Pack(ushort[] source, byte[] target);
}
internal interface IFileSource {
    bool IsSigned();
    bool IsEncrypted();
    bool IsValid();
    bool IsOpen();
    object GetContext();
    string GetFileName();
    System.IO.Stream GetStream();
}
/// <summary>
/// Last equals 4, the highest value declared, one above Graph.
/// </summary>
internal enum ImagePurpose {
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}
internal interface IStructureNode {
    IStructureNode Clone();
    string GetName();
    int GetIndex();
    bool IsCompressed();
    mgj GetMetadata();
    double GetX();
    bool IsRequired();
    System.Collections.Generic.Dictionary<int, qxr> GetEntries();
    double GetMinimum();
    double GetMaximum();
    IMatrix GetFirstChild();
    IMatrix GetLastChild();
    ngl GetDefaultValue();
    double GetLeftMargin();
    double GetTopMargin();
    udl GetChildren();
    ICharSource2 GetItem(int index);
}
internal interface IStatefulOperation {
    void Prepare();
    void Finish();
}
internal interface IFontReplacer {
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool IsEnabled();
    IDocumentPages GetMapper();
}
/// <summary>
/// Adds a string-keyed, read-only indexer on top of enumerating IXmpField items.
/// </summary>
internal interface INamedItemList : tis, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable, IStringTable, IXmpField, INodeHolder {
    IXmpField this[string name] {
        get;
    }

}
internal interface IProcessingState : IActivatable, IDomElement, IObjectNode {
    IDocumentRef GetFillColor();
    IDocumentRef GetStrokeColor();
    void SetFillColor(IDocumentRef color);
    IItemList3 GetResources();
    void SetResources(IItemList3 resources);
    IDocumentRef GetBackColor();
    void SetBackColor(IDocumentRef color);
    IDocumentRef GetTextColor();
    void SetTextColor(IDocumentRef color);
    IDocumentRef GetLineColor();
    void SetLineColor(IDocumentRef color);
    IDocumentRef GetShadowColor();
    void SetShadowColor(IDocumentRef color);
    IDocumentRef GetHighlightColor();
    void SetHighlightColor(IDocumentRef color);
}
internal interface IKeywordIndex {
    bool HasKeywords();
    string[] GetKeywords();
    /// <summary>
    /// The caller passes in its own List of handlers, so the implementation can read or change that
    /// list directly.
    /// </summary>
    void AddHandlers(string keyword, System.Collections.Generic.List<Handler> handlers);
}
/// <summary>
/// Maps a System.Type to an object, so callers must cast the result to the type they asked for.
/// </summary>
internal delegate object TypeFactory(System.Type type);
internal interface IIndexRange : luk {
    int GetStartIndex();
    int GetEndIndex();
}
internal interface IByteTransform {
    byte[] Transform(byte[] data);
}
internal enum EncryptionStrength {
    RC4_40 = 0,
    RC4_128 = 1,
}
/// <summary>
/// The 29 members run contiguously from 0 to 28, so any value in that range maps to exactly one
/// member.
/// </summary>
internal enum ArrayDataType {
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
internal interface IKeyResolver {
    lmu GetKeyProvider();
    System.Func<object, System.Collections.Generic.IEnumerable<string>> GetKeySelector();
}
internal interface IPayloadFactory {
    IAnnotationSink CreateBuilder(xir source);
}
/// <summary>
/// Several names share one value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, and BestCompression and Level9 are 9. Because .NET may pick any one of the shared
/// names, Enum.ToString on these values can return either alias.
/// </summary>
internal enum DeflateLevel {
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
/// <summary>
/// Dispose is abstract, so every concrete subclass must supply its own cleanup.
/// </summary>
internal abstract class ResourceHolderBase : IIndexProvider, System.IDisposable {
    public abstract void Dispose();
}
/// <summary>
/// The constraint restricts the type argument to lxr or types derived from it.
/// </summary>
internal interface IValidator<T> where T : lxr {
    bool IsValid(T item);
}
internal enum LineCapStyle {
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}
internal interface IItemCollection {
    System.Collections.Generic.List<IOperatorSource> GetItems();
    void AddItem(IOperatorSource item);
}
internal interface IContentStyle : IActivatable, IDomElement, IObjectNode {
    IDocumentNode GetCurrent();
    IDocumentNode GetDefaults();
    IDocumentRef GetReference();
}
internal interface ITimestampedResource : System.IDisposable {
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime date);
    System.TimeSpan GetDuration();
    void SetDuration(System.TimeSpan duration);
    IDocumentNode GetSnapshot();
    void SetSnapshot(IDocumentNode snapshot);
}
internal interface IPageResources {
    bool IsCached();
    void SetEntry(IContentNode2 node, bool replace);
    void Clear();
    System.Collections.Generic.Dictionary<int, po> GetLookupTable();
    bool IsReady();
    void SetReady(bool ready);
}
internal interface IChainMerger {
    IRecordList Merge(IRecordReader2 first, IRecordReader2 second);
    /// <summary>
    /// This overload takes LinkedListNode values, so an implementation can reach neighbouring
    /// readers through Next and Previous as well as the readers themselves.
    /// </summary>
    IRecordList Merge(System.Collections.Generic.LinkedListNode<IRecordReader2> first, System.Collections.Generic.LinkedListNode<IRecordReader2> second);
}
internal abstract class BaseSelector {
    public abstract pqu Primary();
    public abstract pqu Secondary();
}
internal interface IExpressionCombiner {
    /// <summary>
    /// The first definition is passed separately from the array of the rest.
    /// </summary>
    ValueDefinition Combine(ValueDefinition first, ValueDefinition[] rest);
}
internal interface IGlyphLayout : IIndexedCounter {
    IMetricSet GetSpanStart(int index);
    IMetricSet GetSpanEnd(int index);
    tub GetLayoutOptions();
    string GetSubstring(int start, int end);
    /// <summary>
    /// Same as the int overload, but the span is marked by two IMetricSet positions instead of
    /// indices.
    /// </summary>
    string GetSubstring(IMetricSet start, IMetricSet end);
}
/// <summary>
/// The four edges are independent getters, and the interface itself does not require left to be at
/// most right or bottom to be at most top.
/// </summary>
internal interface ICoordinateBox {
    double GetLeft();
    double GetBottom();
    double GetRight();
    double GetTop();
}
/// <summary>
/// None is 0, so default(ResourceKind) and uninitialised fields of this type read as None.
/// </summary>
internal enum ResourceKind {
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4,
}
internal interface IDataBlock {
    bool IsEmpty();
    bool IsFinal();
    string GetMimeType();
    byte[] GetPayload();
    void SetPayload(byte[] payload);
    int GetFieldOffset(string name);
    void Render(IRenderContext context);
    /// <summary>
    /// object already has a public ToString, so any class satisfies this member without declaring
    /// it again.
    /// </summary>
    string ToString();
}
