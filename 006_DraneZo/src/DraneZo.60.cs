/*
 * Declares contracts only: interfaces, two abstract base classes, three enums, a delegate and one
 * class made only of fields. None of them contains a method body. The types connect only through
 * their signatures. For example, the style sheet session returns the style declaration interface,
 * and the option set clones itself and copies from another instance of its own type. Several
 * interfaces carry ComVisible, WebIdl and JsName attributes, which fix the names script sees
 * separately from the C# names. Because every member is declared rather than implemented, all
 * behaviour, call order and null handling belong to the implementing classes.
 */
using cnf;
using ifp;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// SetCursor, SetRegion and SetPalette are the only setters here, so cursor, region and palette are
/// the only state a caller can replace through this contract. The remaining members are getters
/// plus the draw, move, flush and clear operations.
/// </summary>
internal interface IRenderContext3
{
    IDateTimeSource GetRoot();
    IVariantCollection GetCanvas();
    IBoxSpacing GetBrush();
    IBoxSpacing GetPen();
    IBoxSpacing GetFont();
    IBoxSpacing GetStroke();
    IBoxSpacing GetFill();
    IAttributeTable GetStyleAttributes();
    IDictionaryItem GetLayout();
    INumericValue GetTransform();
    IAttributeTable GetHeight();
    IKeyedSequence GetBounds();
    IBatchCollection GetClip();
    INumericValue GetMatrix();
    INode GetCursor();
    void SetCursor(INode cursor);
    IBatchCollection GetRegion();
    void SetRegion(IBatchCollection region);
    IAttributeTable GetX();
    IKeyedSequence GetOffset();
    IAttributeTable GetY();
    INumericValue GetScale();
    IDocumentNode GetDocumentNode();
    INumericValue GetSkew();
    IAttributeTable GetOpacity();
    IDescriptor GetPalette();
    void SetPalette(IDescriptor palette);
    IDescriptor GetTheme();
    IAttributeTable GetDepth();
    INumericValue GetRotation();
    IBatchCollection GetMask();
    void Draw(IDictionaryNode node);
    /// <summary>
    /// Unlike the single-argument overload, this one takes an explicit index, so the caller chooses
    /// the position of the node instead of leaving placement to the implementation.
    /// </summary>
    void Draw(int index, IDictionaryNode node);
    void Move(double x, double y);
    /// <summary>
    /// Alternative to the coordinate overload: the destination comes from a target object instead
    /// of raw x and y values.
    /// </summary>
    void Move(ote target);
    void Flush();
    void Clear();
}
internal interface IRenderable
{
    void Render();
}
internal interface ICharLookup
{
    char Lookup(string key);
}
internal interface IResettable4
{
    void Reset();
}
/// <summary>
/// IsEnabled is exposed separately from Transform, so a caller can check it before handing over
/// text. What Transform does when the filter is disabled is up to the implementation.
/// </summary>
internal interface ITextFilter
{
    bool IsEnabled();
    string Transform(string text);
}
internal interface IMetricsSource2
{
    string GetLabel();
    float GetWidth();
    float GetHeight();
    int GetRowCount();
    int GetColumnCount();
    int GetIndex();
    /// <summary>
    /// Takes a double even though the size getters return float, so callers can test double values
    /// without narrowing them first.
    /// </summary>
    bool IsInRange(double value);
}
/// <summary>
/// Read-only style view: no member assigns a value, so changes must happen in whatever produces the
/// implementation. The measuring and scaling methods take the size as a parameter instead of
/// reading it from the object.
/// </summary>
internal interface IStyleData
{
    string GetFontFamily();
    string GetFontName();
    string GetColor();
    string GetBackground();
    string GetBorder();
    ISpanCollection GetMargin();
    ncr GetPadding();
    int GetTop();
    qjb GetTextAlign();
    yfy GetDecoration();
    int GetRight();
    int GetBottom();
    int GetSpacing();
    int GetOrder();
    int GetLeft();
    int GetFlags();
    int GetWidth();
    int GetLevel();
    int GetHeight();
    int GetIndent();
    int GetCount();
    int GetCapacity();
    int GetLineHeight();
    int GetOffsetX();
    int GetOffsetY();
    int GetDuration();
    float GetScaleFactor();
    bool IsVisible();
    bool IsLocked();
    bool IsInherited();
    IStreamSource GetDisplay();
    bool IsReadOnly();
    byte[] GetData();
    short GetMinimum();
    short GetMaximum();
    short GetStep();
    float MeasureText(string text, float size);
    /// <summary>
    /// Measures a slice of the text given by start and length, so the caller does not have to build
    /// the substring first.
    /// </summary>
    float MeasureTextBlock(string text, int start, int length, float size);
    float MeasureGlyph(char glyph, float size);
    float ScaleByIndex(int index, float size);
    float ScaleValue(float value, float factor);
    bool IsKnown(string name);
    IFontReader Combine(bool first, bool second);
    IFontReader Wrap(bool flag);
    IPlaceable GetItemAt(int index);
}
/// <summary>
/// The JsName attributes decide the names script sees. Both SetProperty overloads appear as one
/// overloaded setProperty, and Length2 and ParentRule2 appear as length and parentRule. Renaming
/// the C# members therefore leaves the script API unchanged. Enumerating a declaration yields
/// strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Level3)]
[JsName("CSSStyleDeclaration")]
[WebIdl]
internal interface ICSSStyleDeclaration : System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle
{
    [JsName("cssText")]
    string CssText { set; get; }

    [JsName("getPropertyValue")]
    string GetPropertyValue(string propertyName);
    [JsName("getPropertyCSSValue")]
    CssValue GetPropertyCssValue(string propertyName);
    [JsName("removeProperty")]
    string RemoveProperty(string propertyName);
    [JsName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);
    [JsName("setProperty")]
    void SetProperty(string propertyName, string value);
    [JsName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    [JsName("length")]
    int Length2 { get; }

    /// <summary>
    /// IndexerName sets the CLR name of the indexer to Item, while JsName exposes it to script as
    /// item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [JsName("item")]
    string this[int index] { get; }

    [JsName("parentRule")]
    [NamespaceUri]
    ICssRule ParentRule2 { get; }
}
/// <summary>
/// Handles are unsigned 32-bit values. AddEntry takes both a source object and a handle and returns
/// the resulting entry.
/// </summary>
internal interface IHandleMap
{
    uint GetHandle(mei entry);
    void SetHandle(uint handle, uint value);
    mei GetEntry(uint handle);
    mei FindEntry(uint handle);
    mei AddEntry(ecy source, uint handle);
}
internal interface IEventSink
{
    void OnEvent(gzl source, IHandlerRegistry2 registry);
}
internal abstract class StyleSourceBase
{
    public abstract string GetSourceName();
    public abstract string GetSourceUrl();
    public abstract string GetSourceType();
    public abstract bool IsSourceValid();
}
internal interface IRequestFactory
{
    gky CreateRequest(string first, string second, string third, string fourth, string fifth);
}
internal interface IVisitor6
{
    void Visit(IElementVisitor3 visitor);
}
/// <summary>
/// Builds on ICounterState. Page index and page count both have setters, while offsets and range
/// text are queried per call through their index arguments.
/// </summary>
internal interface IPageCursor : ICounterState
{
    int GetPageIndex();
    void SetPageIndex(int index);
    int GetPageCount();
    void SetPageCount(int count);
    int GetPageOffset(int index);
    string GetPageRange(int start, int end);
}
internal interface IValueHolder5
{
    void SetValue(PropertyBag value);
    PropertyBag GetValue();
}
internal interface IContentProvider2
{
    TextureHandle GetContent();
}
internal interface ICounter4
{
    int GetCount();
}
internal interface IStreamSource3
{
    System.IO.Stream GetStream();
    int GetLength();
    void OpenStream();
    void CloseStream();
}
internal interface IBufferPair
{
    icq GetFrontBuffer();
    void SetFrontBuffer(icq buffer);
    icq GetBackBuffer();
    void SetBackBuffer(icq buffer);
}
internal interface IMeasurable
{
    bool IsValid();
    sxt GetStart();
    ShapeSegment GetSegment();
    uint GetFlagsValue();
    void SetFlagsValue(uint flags);
    double GetLeftEdge();
    void SetLeftEdge(double value);
    double GetRightEdge();
    void SetRightEdge(double value);
    double GetTopEdge();
    void SetTopEdge(double value);
    double GetBottomEdge();
    void SetBottomEdge(double value);
    double GetWidthValue();
    double GetHeightValue();
    double GetDistance(mei from, mei to);
    double GetLength(mei entry);
    sxt GetNearest(mei entry);
    double Floor(double value);
    double Ceiling(double value);
    double Round(double value);
    double Scale(double value);
    double Offset(double value);
    double ParseMeasure(string text, double defaultValue);
}
internal interface IConverter5
{
    sqx Convert(object value);
}
internal interface IStartable
{
    void Start();
}
internal interface IQueryMatcher
{
    bool Match(string first, string second, string third, sev mode, int start, int length);
}
internal interface IOptionSet
{
    int GetSelectedIndex();
    bool IsMultiple();
    void SetMultiple(bool multiple);
    bool IsDisabled();
    void SetDisabled(bool disabled);
    void AddOption(IAnnotationInfo option);
    IAnnotationInfo GetFirstOption();
    IAnnotationInfo GetOptionAt(int index);
    void ClearOptions();
    IOptionSet Clone();
    void CopyFrom(IOptionSet source);
}
/// <summary>
/// Offers presence checks, retrieval and clearing but no setter, so values can only enter through
/// the implementing type.
/// </summary>
internal interface IValueSlot<T>
{
    bool HasValue();
    T GetValue();
    void ClearValue();
}
internal interface IFontResolver
{
    IShapeBuilder ResolveFont(ChangeSource source);
    IOutlineSource ResolveGlyph(tzk glyph);
    IEncodingSource ResolveEncoding(tzk glyph);
    ISequenceSource ResolveRun(gxi run, ilm options);
}
internal interface IItemSource
{
    System.Collections.Generic.IList<gei> GetItems(gzl source, bool recursive);
}
/// <summary>
/// Numbering starts at 1, so default(InputKind), which is 0, matches no named member; check for it
/// wherever a value may be unassigned. The explicit values fix the numbers COM callers see, so
/// renumbering changes that interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Level1)]
internal enum InputKind
{
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22,
}
internal interface IXmlTransformer
{
    IXmlTransformer Normalize();
    IXmlTransformer Merge(IXmlTransformer other);
    xyo Transform(System.Xml.XmlNode node);
}
internal interface IListHolder
{
    System.Collections.Generic.List<IContentNode> GetList();
    void AddToList(IContentNode node);
}
/// <summary>
/// Render is internal abstract, so only types in this assembly or its friend assemblies can derive
/// from the class and supply the override.
/// </summary>
internal abstract class ElementRenderer
{
    internal abstract void Render(xej element, bool force);
}
internal interface IDocumentContext
{
    lym GetDocument();
    teu GetScope();
}
internal interface ISizeInfo
{
    int GetSize();
    long GetLongSize();
}
internal interface IScaler
{
    float Scale(float value);
}
/// <summary>
/// Pairs explicit Open and Close with IDisposable, so implementations receive Dispose as well as
/// Close. GetStyleSheet has one overload without arguments and one that selects a sheet by name.
/// </summary>
internal interface IStyleSheetSession : System.IDisposable
{
    void Open();
    ICSSStyleDeclaration GetStyleSheet();
    ICSSStyleDeclaration GetStyleSheet(string name);
    void Close();
}
/// <summary>
/// Slice takes a start and a count rather than an end index, and both Append and Contains have a
/// second overload that adds an index.
/// </summary>
internal interface ICollectionOps : wee, IGraphicsNode
{
    System.Collections.Generic.List<IAnnotationSource> Append(System.Collections.Generic.List<IAnnotationSource> items);
    System.Collections.Generic.List<IAnnotationSource> Append(System.Collections.Generic.List<IAnnotationSource> items, int index);
    string GetKey(gvt item);
    void SetKey(gvt item, dnz key);
    bool Contains(System.Collections.Generic.List<IAnnotationSource> items);
    bool Contains(System.Collections.Generic.List<IAnnotationSource> items, int index);
    System.Collections.Generic.List<IAnnotationSource> Slice(System.Collections.Generic.List<IAnnotationSource> items, int start, int count);
}
/// <summary>
/// NormalVertical is 0, so it is the value of any unassigned field of this type.
/// </summary>
internal enum VerticalAlignment
{
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6,
}
internal interface IRendererFactory
{
    fox Create(rmp options);
}
/// <summary>
/// Center is 0, so an uninitialised AlignmentMode reads as Center.
/// </summary>
internal enum AlignmentMode
{
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
/// <summary>
/// Pixel data can be written two ways: the void Write takes data and an offset, while the other
/// also takes a count and an encoding and returns an int.
/// </summary>
internal interface IImageBuffer
{
    IGraphicsState2 GetPixels();
    int GetStride();
    void SetStride(int stride);
    int GetBitDepth();
    void SetBitDepth(int bitDepth);
    int GetChannelCount();
    int GetSpacing();
    void SetSpacing(int spacing);
    float GetScaleX();
    void SetScaleX(float scale);
    float GetScaleY();
    void SetScaleY(float scale);
    int GetQuality();
    void SetQuality(int quality);
    int GetAlpha();
    void SetAlpha(int alpha);
    int GetRed();
    int GetGreen();
    void SetGreen(int green);
    int GetBlue();
    byte[] GetPalette();
    void SetPalette(byte[] palette);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    twe GetCropBox();
    float GetRotationAngle();
    void SetRotationAngle(float angle);
    void Apply(lbv operation);
    yur GetFilter();
    int GetPixelAt(int index);
    void Write(byte[] data, int offset, bool flush);
    int Write(byte[] data, int offset, int count, ImageEncoding encoding, bool flush);
    int GetWidthPixels();
    int GetHeightPixels();
    int GetBufferSize();
    void SetBufferSize(int size);
    void SetFlags(int flags);
    byte[] GetRawData();
    byte[] GetBytes(bool compressed);
    /// <summary>
    /// Adds a second flag to the single-flag overload that controls whether alpha is included.
    /// </summary>
    byte[] GetBytes(bool compressed, bool includeAlpha);
    int GetIndex();
    void SetTag(object tag);
    int GetPixelIndex(int index);
}
/// <summary>
/// Callers supply a kind, a payload object and a name, and receive the handler's result as the
/// return value.
/// </summary>
internal delegate zvu DataReceivedHandler(NodeKind3 kind, object data, string name);
internal interface IDispatcher
{
    /// <summary>
    /// TContext links the filter and the context at compile time, so the context passed must be of
    /// the type the filter was declared for.
    /// </summary>
    void Dispatch<TContext>(IScalarInfo info, IElementFilter<TContext> filter, TContext context);
}
/// <summary>
/// Three public mutable int fields and no constructor, so a new instance holds 0, 0, 0 until each
/// field is assigned.
/// </summary>
internal sealed class TripleIndex
{
    internal int Major;
    internal int Minor;
    internal int Patch;
}
internal interface IContentWriter
{
    void Write(nfg target, vue content, System.Collections.Generic.List<mkl> items);
}
internal interface IFontFactory
{
    /// <summary>
    /// The same four bounding values are accepted whether the font comes from a file or from an
    /// in-memory byte array.
    /// </summary>
    gap LoadFont(float left, float top, float width, float height, System.IO.FileInfo file);
    gap LoadFont(float left, float top, float width, float height, byte[] data);
    xwf CreateFace(float a, float b, float c, float d, float e, float f, float g, float h, tts box);
    xwf CreateFace(float a, float b, float c, float d, float e, float f, tts box);
    dhl CreateGlyphs(tts box, float[] positions);
    dhl CreateGlyphs(tts box, xws[] sizes);
    ofa CreateTextStyle(string fontName, float size, float spacing);
    uip CreateTextLayout(string text, tts box, float x, float y, string fontName, System.Drawing.FontStyle style, float size, wgh options);
    til CreateText(string text, tts box, float x, float y, string fontName, System.Drawing.FontStyle style, float size);
    til CreateText(System.Collections.Generic.IList<ListItem> items, float x, float y, string fontName, System.Drawing.FontStyle style, float size);
    mtj CreateMetrics(string text, tts box, float x, float y, string fontName, System.Drawing.FontStyle style, float size);
    akc CreateTextBlock(string text, tts box, float x, float y, string fontName, System.Drawing.FontStyle style, float size, wgh options);
    zoj CreateGlyphRun(ListItem[] items);
    zoj CreateGlyphRun(xws origin, System.Drawing.SizeF size, ListItem[] items);
    vuo CreateCharMap(ListItem[] items);
    wht CreateSpacing(float horizontal, float vertical, ListItem[] items);
    wht CreateSpacing(float left, float top, float right, float bottom, ListItem[] items);
    teu CreateKerning(tts box, ListItem[] items);
    cat CreateLigatures(ListItem[] items);
    ListItem GetTypeFace(System.Type type);
    bool IsTypeFace(ListItem item, System.Type type);
    uip CreateStyledLayout(string fontName, System.Drawing.FontStyle style, float size, float x, float y);
    /// <summary>
    /// Takes integer coordinates, unlike CreateBox and the other float-based factory methods.
    /// </summary>
    tts CreateRect(int x, int y, int width, int height);
    rnu CreateFontSpec(string fontName, float size, System.Drawing.FontStyle style);
    xws CreateSize(float width, float height);
    tts CreateBox(float x, float y, float size);
    xwf CreateFaceFromSizes(xws[] sizes, tts box);
    System.Drawing.Color CreateColor(int red, int green, int blue);
    aabc CreateOutline(cpq source, float width);
    cpq CreateSource(FillStyle fill, tts box);
}
internal interface IMappingRegistry
{
    void Register(int key, xxa mapping);
    void Register(string key, xxa mapping);
}
/// <summary>
/// The generic constraints require each referenced registration type to be assignable to T, so
/// InsteadOf, Before and After can only position relative to types of the same family. OnTop and
/// OnBottom place without any reference type.
/// </summary>
internal interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>()
        where TRegistrationType : T;

    void Before<TRegistrationType>()
        where TRegistrationType : T;

    void After<TRegistrationType>()
        where TRegistrationType : T;

    void OnTop();
    void OnBottom();
}
internal interface IInitializable
{
    void Initialize();
}
internal interface ILogger
{
    void LogMessage(string message);
    /// <summary>
    /// Errors can be logged with a message and an exception together, or with the exception alone
    /// through LogError.
    /// </summary>
    void LogMessage(string message, System.Exception exception);
    void LogError(System.Exception exception);
    void LogWarning(string message);
}
/// <summary>
/// zoomAndPan is exposed to script as an unsigned 16-bit value that can be both read and set.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Level3)]
[WebIdl]
[xch]
internal interface IViewport
{
    [JsName("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}
