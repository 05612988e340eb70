/*
 * Declares shared contracts for DOM and CSS script bindings, a browser window, PDF saving and page
 * graphics, path building, affine transforms, text cursors and stream loading. It also holds flag
 * and code enums, delegates, an abstract string table and two plain data structs. None of the
 * declarations here has a method body, so any data flow and call order belong to the types that
 * implement these contracts. The attributes on the DOM-facing interfaces are metadata only:
 * ComVisible(true) exposes them to COM, and the Binding, DomBinding, BrowserExposed and CssName
 * attributes attach strings or levels that other code reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Combines two existing contracts and adds a generic GetValue&lt;T&gt; whose return type is
/// object, not T, so callers still cast the result to the type they asked for.
/// </summary>
internal interface IValueProvider4 : ICollectionBase, IPropertyAccessor
{
    object GetValue<T>();
}

/// <summary>
/// Each member is its own bit of a uint, so both can be set at once: EmbeddedProfile |
/// UseWithEmbeddedDataOnly gives 3.
/// </summary>
[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u
}

/// <summary>
/// Untyped get and set pair on a document node; nothing in the signature stops a caller from
/// storing a value of another type than the one a later reader expects.
/// </summary>
internal interface IValueHolder4 : IDocumentNode3
{
    object GetValue();
    void SetValue(object value);
}

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IStyleSheetLink
{
    string Type
    {
        get;
    }

    bool Disabled
    {
        get;
        set;
    }

    DomNode OwnerNode
    {
        get;
    }

    IStyleSheetLink GetParentStyleSheet();
    string GetHref();

    string Title
    {
        get;
    }

    IStringList Media
    {
        get;
    }
}

/// <summary>
/// The three overloads differ only in where the data comes from: a store, a path string or an open
/// Stream. Each takes the same target and returns the same result pair, so callers can switch
/// sources without changing how they handle the result.
/// </summary>
internal interface IStreamLoader
{
    ResultPair<ene.enf, pie> Load(pie target, IStreamStore2 store);
    ResultPair<ene.enf, pie> Load(pie target, string path);
    ResultPair<ene.enf, pie> Load(pie target, Stream stream);
}

/// <summary>
/// Backed by byte and numbered in declared order from Arguments = 0 to String = 8; inserting or
/// reordering members changes every number stored or compared after that point.
/// </summary>
internal enum JsTypeCode : byte
{
    Arguments,
    Boolean,
    Date,
    Error,
    Function,
    Number,
    Object,
    RegExp,
    String
}

[ComVisible(true)]
[Binding(DomVersion.Level1)]
internal interface IVendorInfo
{
    string GetVendor();
    string GetVendorSub();
}

/// <summary>
/// Prepare and Save take the same options object, and the IDisposable base means an implementation
/// may hold resources that its owner must release with Dispose once saving is done.
/// </summary>
internal interface IPdfSaver : IDisposable
{
    void Save(DraneZo.SaveOptions options);
    void Prepare(DraneZo.SaveOptions options);
}

internal interface IPdfSaveHandler
{
    void Save(IBinaryWriter2 writer, IGraphicsState3 state, DraneZo.SaveOptions options);
}

internal interface IDocumentProcessor
{
    IGlyphLookup GetGlyphLookup();
    void SetGlyphLookup(IGlyphLookup lookup);
    bool IsEnabled();
    hew Resolve(FontMatch match);
    aant CreateContent(FontMatch match, DomNode node);
    hew GetDefault();
}

/// <summary>
/// Has BeginPage and EndPage to bracket a page, and PushTransform and PopTransform to bracket
/// transforms. Each push overload takes either one Matrix or an array of them, and BeginPage takes
/// the same choice. SVG can be passed as text or as a parsed XmlDocument, and DrawImage takes
/// pixels as a jagged int array with a format string.
/// </summary>
internal interface IGraphicsCanvas
{
    void BeginPage(Matrix transform, SizeF size, RectangleF bounds);
    void BeginPage(Matrix[] transforms, SizeF size, RectangleF bounds);
    void EndPage();
    void PushTransform(Matrix[] transforms);
    void PushTransform(Matrix transform);
    void PopTransform();
    void DrawText(string text, string fontName, int fontSize, string style, int flags, Color color);
    void DrawImage(int x, int y, int width, int height, int[][] pixels, string format);
    void SetClip(Rectangle bounds);
    void FillRectangle(Rectangle bounds, Brush brush);
    void DrawBorders(Rectangle bounds, okp left, okp top, okp right, okp bottom);
    void DrawLine(Point start, Point end, int width, Color color, nrz style);
    void DrawSvg(string svg, Rectangle bounds);
    void DrawSvg(System.Xml.XmlDocument svg, Rectangle bounds);
}

internal interface IResultProvider
{
    qc GetResult();
}

internal interface IValueSink2
{
    void Accept(object value);
}

internal interface ILookupCache : IDataGroup, INodeTree2
{
    zns<string, string> GetStrings();
    zns<int, IRunCollection> GetRuns();
    zns<string, IXmlNodeInfo> GetNodesByName();
    List<IXmlNodeInfo> GetNodes();
    List<IResourceProvider> GetResourceProviders();
    IXmlNodeInfo FindNode(ITreeNode2 node);
}

internal interface IParameterResolver
{
    ObjectBase Resolve(PatternMatch[] matches, PatternMatch match);
}

internal interface IDataSource2 : ResourceBase3, IDisposable
{
    IBitmapSource GetBitmap();
    double[] GetDecodeArray();
}

/// <summary>
/// Splits the filter into a test, Accepts, and a mapping, Apply, both over double, so a caller can
/// check a value before transforming it.
/// </summary>
internal interface INumericFilter : ddq
{
    bool Accepts(double value);
    double Apply(double value);
}

/// <summary>
/// Most path and fill operations come in pairs: one overload works on the implementation's current
/// path and one takes an explicit IDrawingContext2 path. The arc and elliptical AddPath forms each
/// have a variant with a counterClockwise flag. GetImageData returns the same Tuple&lt;int, int,
/// jfp&gt; type that PutImageData accepts, so a region read at one place can be written back at
/// another offset.
/// </summary>
internal interface IPdfGraphics : IDisposable
{
    IStyleSettings GetSettings();
    void AddPie(double x, double y, double radius, double startAngle, double sweepAngle);
    void AddPie(double x, double y, double radius, double startAngle, double sweepAngle, bool counterClockwise);
    void AddArc(double x, double y, double radius, double startAngle, double sweepAngle);
    void NewPath();
    void AddCurve(double x1, double y1, double x2, double y2, double x3, double y3);
    void ClearRectangle(float x, float y, float width, float height);
    void Fill(bvj fillRule);
    void Fill(IDrawingContext2 path, bvj fillRule);
    void ClosePath();
    void DrawImage(byte[] data, PageHandle page, RectangleF bounds);
    void AddPath(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    void AddPath(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
    void Clip(bvj fillRule);
    void Clip(IDrawingContext2 path, bvj fillRule);
    void StrokeRectangle(float x, float y, float width, float height);
    RectangleF GetBounds();
    Tuple<int, int, jfp> GetImageData(float x, float y, float width, float height);
    bool IsPointInPath(float x, float y, bvj fillRule);
    bool IsPointInPath(IDrawingContext2 path, float x, float y, bvj fillRule);
    bool IsPointInStroke(float x, float y);
    bool IsPointInStroke(IDrawingContext2 path, float x, float y);
    float MeasureText(string text);
    void PutImageData(Tuple<int, int, jfp> imageData, int x, int y);
    void AddRectangle(double x, double y, double width, double height);
    void FillRectangle(float x, float y, float width, float height);
    void SaveState();
    void RestoreState();
    void Stroke();
    void Stroke(IDrawingContext2 path);
    void SetClipRectangle(float x, float y, float width, float height);
}

/// <summary>
/// The factory gets the parse context, a source object and a name, and returns a PatternMatch.
/// </summary>
internal delegate PatternMatch ObjectFactory2(ParseContext context, object source, string name);

internal interface IStringInfo
{
    string[] GetParts();
    string GetText();
}

internal interface IUnaryFunction
{
    double Evaluate(double x);
}

/// <summary>
/// Takes two doubles and returns one.
/// </summary>
internal interface IBinaryFunction
{
    double ComputeScaledTangent(double x, double y);
}

/// <summary>
/// Gives full tree navigation: siblings through GetNext and GetPrevious, upward through GetParent,
/// and downward through GetFirstChild. GetIndex and GetWeight add position and weight data to each
/// node.
/// </summary>
internal interface IChainable2
{
    short GetKind();
    IChainable2 GetNext();
    IChainable2 GetPrevious();
    IChainable2 GetParent();
    int GetIndex();
    float GetWeight();
    string GetName();
    string GetValue();
    IChainable2 GetFirstChild();
    string GetText();
}

/// <summary>
/// The cursor can be saved and rolled back in two ways: per key through Mark and GetMark with a myb
/// key, or as a whole through a Dictionary&lt;myb, object&gt; passed to Mark and Restore. Peek,
/// PeekPrevious and PeekAt read a character without the stepping that Next and Previous imply, and
/// GetLine and GetColumn report position in text terms.
/// </summary>
internal interface ITextCursor
{
    int GetPosition();
    char Peek();
    char Current();
    char Next();
    int Mark(myb key);
    int Mark(Dictionary<myb, object> state);
    int Reset();
    int GetMark(myb key);
    int Restore(Dictionary<myb, object> state);
    char Previous();
    char PeekPrevious();
    int GetLine();
    int GetColumn();
    void Skip(string text);
    Dictionary<string, object> GetProperties();
    System.Collections.Generic.IDictionary<myb, object> GetMarks();
    char PeekAt(int offset);
    int GetLength();
}

internal delegate void Callback2();
/// <summary>
/// The type parameters list the result first and the input second, the reverse of Func&lt;TInput,
/// TResult&gt;, so take care when converting between the two.
/// </summary>
internal delegate TResult Transformer4<TResult, TInput>(TInput input);

/// <summary>
/// Each path step gets its own argument type: a segment for LineTo, a point for MoveTo and a curve
/// for CurveTo, while ClosePath takes nothing.
/// </summary>
internal interface IEventSink2 : ulg
{
    void LineTo(ems segment);
    void MoveTo(nhw point);
    void CurveTo(aakv curve);
    void ClosePath();
}

/// <summary>
/// Offers several ways to get a drawing surface: encoded bytes, raw pixels with an explicit width
/// and height, a Stream, an image data object, or a blank surface of a given size. CreateBounds
/// bundles opacity, isolation, borders and a tile mode for one rectangle.
/// </summary>
internal interface IImageBuilder : ICanvas, IDisposable
{
    IOpacityBounds CreateBounds(RectangleF bounds, float opacity, bool isolated, IBorderStyle[] borders, TileMode tileMode);
    IDrawingSurface FromBytes(byte[] data);
    IDrawingSurface FromPixels(byte[] pixels, int width, int height);
    IDrawingSurface FromStream(Stream stream);
    IDrawingSurface FromImageData(IImageData image);
    IDrawingSurface CreateSurface(int width, int height);
    IPageCursor CreateCursor(byte[] data);
    PointF[] GetPoints(object path);
}

[ComVisible(true)]
[DomBinding]
[CssName("CSSCounterStyleRule")]
[Binding(DomVersion.Level3)]
internal interface ICssCounterStyleRule : ICssRule
{
    string Name
    {
        get;
    }

    string CounterType
    {
        get;
    }

    string GetSymbol();

    string Prefix
    {
        get;
    }

    string Suffix
    {
        get;
    }

    string Fallback
    {
        get;
    }
}

/// <summary>
/// Abstract base that keeps strings by integer index and also exposes a checksum and a hash.
/// GetChecksum carries SpecialName, which flags it specially in metadata. Insert takes the value
/// first and the index second, the reverse of List&lt;T&gt;.Insert, so callers must not swap the
/// arguments. The IndexerName attribute keeps the default name Item for the indexer.
/// </summary>
internal abstract class StringTable : IChecksumSource
{
    [SpecialName]
    public abstract int GetChecksum();

    public abstract byte[] GetHash();
    public abstract string GetString(int index);
    public abstract void Add(string value);
    public abstract void Insert(string value, int index);
    public abstract void RemoveAt(int index);
    [IndexerName("Item")]
    public abstract string this[int index]
    {
        get;
        set;
    }
}

/// <summary>
/// Most bounds queries come in pairs, one using the stored transform and one taking an explicit
/// Matrix. Three transform getters cover the local, inverse and total forms, and visibility and a
/// clip are kept beside them.
/// </summary>
internal interface IRectangleMeasure
{
    RectangleF GetBounds();
    RectangleF GetBounds(Matrix transform);
    RectangleF GetStrokeBounds();
    RectangleF GetStrokeBounds(Matrix transform);
    void SetTransform(Matrix transform);
    Matrix GetTransform();
    Matrix GetInverseTransform();
    Matrix GetTotalTransform();
    RectangleF GetRenderBounds();
    RectangleF GetRenderBounds(Matrix transform);
    void SetVisible(bool visible);
    bool IsVisible();
    void SetClip(mgz clip);
    mgz GetClip();
    bool Contains(PointF point);
    bool IntersectsWith(RectangleF bounds);
}

[ComVisible(true)]
[Binding(DomVersion.Level1)]
internal interface IContentHolder3
{
    aant Content
    {
        get;
    }
}

/// <summary>
/// Backed by byte and numbered in declared order: Int8 = 0, Uint8C = 7, BigUint64 = 10; stored
/// values depend on this order.
/// </summary>
internal enum ArrayElementType : byte
{
    Int8,
    Int16,
    Int32,
    BigInt64,
    Float32,
    Float64,
    Uint8,
    Uint8C,
    Uint16,
    Uint32,
    BigUint64
}

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IBrowserWindow : IEventTarget, aazx, pre, ITimerHost, IDocumentWindow, IDocumentAccessor, IDisposable
{
    [CssName("window")]
    IBrowserWindow Window
    {
        get;
    }

    [CssName("self")]
    IBrowserWindow Self
    {
        get;
    }

    [CssName("document")]
    NodeFilter Document2
    {
        get;
    }

    [CssName("name")]
    string Name
    {
        get;
        set;
    }

    [CssName("location")]
    ObjectCreator Location
    {
        get;
    }

    [CssName("top")]
    IBrowserWindow Top
    {
        get;
    }

    [CssName("opener")]
    IBrowserWindow Opener
    {
        get;
    }

    [CssName("parent")]
    IBrowserWindow Parent
    {
        get;
    }

    [CssName("frameElement")]
    ElementRef FrameElement
    {
        get;
    }

    [CssName("alert")]
    void Alert(string message);

    [CssName("confirm")]
    bool Confirm(string message);

    [CssName("prompt")]
    string Prompt(string message, string defaultValue);

    [CssName("btoa")]
    string Btoa(string data);

    [CssName("atob")]
    string Atob(string data);

    [CssName("localStorage")]
    IKeyValueStorage LocalStorage
    {
        get;
    }

    [CssName("matchMedia")]
    sfr MatchMedia(string query);
}

/// <summary>
/// The comparer list can be read and replaced as a whole through GetComparers and SetComparers,
/// alongside the current value and the default value.
/// </summary>
internal interface IPropertyBag2
{
    object GetValue();
    object GetDefaultValue();
    System.Collections.Generic.IList<IValueComparer> GetComparers();
    void SetComparers(System.Collections.Generic.IList<IValueComparer> comparers);
}

internal interface INamed2
{
    string GetName();
}

internal interface IEventTransformer
{
    oht Transform(object source, yhq args);
}

internal interface IPageVisitor2
{
    void Visit(DraneZo.Page page);
}

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IDocumentEventFactory
{
    [CssName("createEvent")]
    czb CreateEvent(string eventInterface);
}

/// <summary>
/// Maps uint codes to integer indices in both directions. Set has an overload for each value type,
/// int, uint, char and long, so the compiler picks the one that matches the static type of the
/// argument.
/// </summary>
internal interface IBitStore : eda
{
    int IndexOf(uint code);
    uint GetCode(int index);
    List<uint> GetCodes(int index);
    void Set(uint code, int value);
    void Set(uint code, uint value);
    void Set(uint code, char value);
    void Set(uint code, long value);
}

internal interface IContext
{
    string GetName();
    ild GetLabel();
    ILabelFormatter GetFormatter();
}

internal interface IFactory
{
    rjm Create(wvs options);
}

internal interface IStreamSource2 : IChildCollection, IDisposable
{
    int GetLength();
    List<IPageGeometry> GetGeometries();
    IPdfDictionary GetOrigin();
    IDocumentNode3 ReadNode();
    int Read(byte[] buffer, int offset, int count, int position);
    IDocumentNode3 ReadNode(long offset, SeekOrigin origin);
    Stream GetStream();
    Stream GetRawStream();
}

/// <summary>
/// Sets the color at an index, with alpha passed as a separate float beside the Color.
/// </summary>
internal interface IColorSetter
{
    void SetColor(int index, Color color, float alpha);
}

internal interface IDisposableTask : IDisposable
{
    /// <summary>
    /// Run takes a CancellationToken with the action, so an implementation can stop the work, and
    /// IDisposable lets its owner release whatever it holds.
    /// </summary>
    void Run(CancellationToken token, Action action);
}

/// <summary>
/// Plain struct with default sequential layout: two ushort fields followed by a uint, eight bytes
/// with no padding, since the uint starts at offset 4.
/// </summary>
internal struct ColorHeader
{
    public ushort Major;

    public ushort Minor;

    public uint Offset;
}

internal interface IMutableStore : IDocumentNode3
{
    string GetKey();
    string GetValue();
    void SetValue(string value);
    string ToString();
}

internal interface IPageDecorator
{
    void Decorate(DraneZo.Page page, EntryItem entry);
    void Apply(DraneZo.Page page);
    void Reset();
}

internal interface IStateful
{
    IDrawingContext2 GetContext();
    /// <summary>
    /// One overload takes no argument and the other takes an existing IDrawingContext2; both return
    /// a context.
    /// </summary>
    IDrawingContext2 GetContext(IDrawingContext2 context);
}

/// <summary>
/// Int-backed with Automatic = 0, so default(VerticalAlign) and any zero-initialized field read as
/// Automatic.
/// </summary>
internal enum VerticalAlign
{
    Automatic,
    Top,
    Center,
    Baseline,
    Bottom
}

[ComVisible(true)]
[DomBinding]
[CssName("CSSStyleDeclaration")]
[Binding(DomVersion.Level3)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IEnumerable, ICssStyle2
{
    [CssName("cssText")]
    string CssText
    {
        get;
        set;
    }

    [CssName("getPropertyValue")]
    string GetPropertyValue(string propertyName);

    [CssName("getPropertyCSSValue")]
    CssValue GetPropertyCssValue(string propertyName);

    [CssName("removeProperty")]
    string RemoveProperty(string propertyName);

    [CssName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);

    [CssName("setProperty")]
    void SetProperty(string propertyName, string value);

    [CssName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    [CssName("length")]
    int Length2
    {
        get;
    }

    [IndexerName("Item")]
    [CssName("item")]
    string this[int index]
    {
        get;
    }

    [CssName("parentRule")]
    [xhu]
    ICssRule ParentRule2
    {
        get;
    }
}

[ComVisible(true)]
[DomBinding]
[CssName("NodeIterator")]
[Binding(DomVersion.Level3)]
internal interface INodeIterator : xae, IDisposable
{
    [CssName("referenceNode")]
    DomNode ReferenceNode
    {
        get;
    }

    [CssName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode
    {
        get;
    }

    [CssName("nextNode")]
    DomNode NextNode();

    [CssName("previousNode")]
    DomNode PreviousNode();

    [CssName("detach")]
    void Detach();
}

internal interface IDocumentCollection : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
{
    INamedText GetNamedText();
    tnp GetTitle();
    IDocumentNode3 GetParent();
}

/// <summary>
/// Unlike read-only tree contracts, both the parent and the first child link can be set, so whoever
/// changes one link is responsible for keeping the other in step. Accept hands the node to an
/// IElementSink.
/// </summary>
internal interface ITreeNode3
{
    ITreeNode3 GetFirstChild();
    void SetFirstChild(ITreeNode3 child);
    ITreeNode3 GetParent();
    void SetParent(ITreeNode3 parent);
    void Accept(IElementSink sink);
}

[ComVisible(true)]
[DomBinding]
[CssName("CSSPageRule")]
[Binding(DomVersion.Level3)]
internal interface ICssPageRule : ICssRule
{
    [CssName("selectorText")]
    string SelectorText
    {
        get;
        set;
    }

    [CssName("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}

internal interface IMatrixOps
{
    bool IsSupported();
    /// <summary>
    /// Map takes a jagged int array of ranges along with source and target strings; IsSupported is
    /// a separate check that a caller can run before using either method.
    /// </summary>
    ICharSequence Replace(ICharSequence text, string oldValue, string newValue);
    ICharSequence Map(ICharSequence text, int[][] ranges, string source, string target);
}

internal interface IFormContext
{
    string GetNamespaceUri();
    string GetPrefix();
    IXmpValueConverter GetInfo();
    string GetCreator();
    string GetProducer();
    string GetCreationDate();
    string GetModificationDate();
    string GetTitle();
    string GetAuthor();
    string GetSubject();
    string GetKeywords();
    void SetProperty(string name, string value);
    /// <summary>
    /// SetProperty has a form without a namespace and a form with an explicit namespace URI.
    /// LookupNamespace resolves a prefix, and GetNamespaceManager exposes the System.Xml manager
    /// that namespace lookups go through.
    /// </summary>
    void SetProperty(string namespaceUri, string name, string value);
    string GetProperty(string name);
    string LookupNamespace(string prefix);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}

internal interface IDataTable2 : ICounterState
{
    object GetScale(int index);
    object GetSource();
    IPatternSource GetPatternSource();
    IObjectOps GetOps();
    void SetReadOnly(bool readOnly);
    object GetOffset(int index);
    string GetPattern(object first, object second);
    /// <summary>
    /// Splice takes a target, a start position, a delete count and the items to insert.
    /// </summary>
    void Splice(object target, int start, int deleteCount, object items);
}

/// <summary>
/// Indexed list of item collections with GetCount, a read-only indexer, ToArray and removal either
/// by item or by index.
/// </summary>
internal interface IItemList3 : IEnumerable<IItemCollection>, IEnumerable
{
    int GetCount();
    [IndexerName("Item")]
    IItemCollection this[int index]
    {
        get;
    }

    IItemCollection[] ToArray();
    void Add(IItemCollection item);
    void Remove(IItemCollection item);
    void RemoveAt(int index);
}

internal interface IEntityList
{
    void Add(eza entity);
    List<IGeometryElement> GetElements();
}

internal interface IDrawingColorFactory
{
    wwc Create(string name, Color color);
}

internal interface IFontProvider
{
    np GetFonts();
}

internal interface IKeyedProvider
{
    MergeResult Merge();
}

/// <summary>
/// Backed by ulong with one bit per member, 1, 2, 4 and 8, so combinations such as Transparency |
/// Matte = 3 are valid values.
/// </summary>
[Flags]
internal enum ImageAttributes : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul
}

internal interface IEdgeTracker
{
    /// <summary>
    /// Begin takes a force flag that Enter and Leave do not, and Clear takes no argument.
    /// </summary>
    void Begin(IEntryInfo entry, bool force);
    void Enter(IEntryInfo entry);
    void Leave(IEntryInfo entry);
    void Clear();
}

internal interface IHandler2<in T> where T : IBoundsProvider2
{
    void Handle(T[] items);
}

internal interface IBytesSerializer
{
    byte[] Serialize(DocumentModel2 model);
}

/// <summary>
/// Composite members are unions of the single bits: Location = X | Y = 3, Size = Width | Height =
/// 12, All = 15. Testing (flags &amp; Size) == Size needs both bits, so Width alone (4) fails that
/// test.
/// </summary>
[Flags]
internal enum BoundsFlags : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15
}

internal interface IProcessable2 : IPathSegmenter
{
    int GetSegmentCount();
    void Process();
    void Reset();
}

internal interface IStylesheetHost : IDocumentSession2, IDisposable
{
    void AddStyle(CssStyleDeclaration style);
    ICssStyleDeclaration GetStyle();
    void Refresh();
    void Refresh(qkh options);
    void Clear();
}

internal interface IResourceReader
{
    aabn GetResource();
    Stream GetStream();
    int GetSize();
    bool IsAvailable();
}

internal interface IDataGroup : INodeTree2
{
    IPdfDictionary GetDictionary();
    List<INodeTree2> GetChildren();
}

internal interface IResourceLocator
{
    xik Locate(string uri);
}

/// <summary>
/// The six getters and SetTo use the element order scaleX, shearY, shearX, scaleY, offsetX,
/// offsetY. This matches the six-value constructor of System.Drawing.Drawing2D.Matrix, and
/// GetElements returns those six values. Multiply has an overload taking a MatrixOrder, so the
/// caller picks whether the other transform is prepended or appended.
/// </summary>
internal interface IAffineTransform
{
    float GetScaleX();
    float GetShearY();
    float GetShearX();
    float GetScaleY();
    float GetOffsetX();
    float GetOffsetY();
    float[] GetElements();
    IAffineTransform Clone();
    void Reset();
    void Invert();
    void Multiply(IAffineTransform other);
    void Multiply(IAffineTransform other, MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void SetTo(IAffineTransform other);
    void SetTo(float scaleX, float shearY, float shearX, float scaleY, float offsetX, float offsetY);
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
}

internal interface IChildCollection
{
    IChildCollection GetRoot();
    IContentBuilder GetContentBuilder();
    string GetOwnerPassword();
    IEncryptionSettings GetEncryptionSettings();
    IPdfDictionary GetTrailer();
    IDataContainer GetDataContainer();
}

internal interface ISettable
{
    string GetText();
    void SetText(string text);
    short GetLevel();
    void SetLevel(short level);
}

internal interface IProvider<T>
{
    IPeekable<T> CreateReader();
}

[ComVisible(true)]
[BrowserExposed]
[Binding(DomVersion.Level3)]
internal interface IFileEntry : IBlobInfo
{
    string Name
    {
        get;
    }

    long LastModified
    {
        get;
    }
}

/// <summary>
/// Text output is bracketed by BeginText and EndText, with SetPosition, SetFont, ShowText and
/// NewLine in between. Links and annotations are drawn through their own methods.
/// </summary>
internal interface ITextRenderer2
{
    void SetPosition(float x, float y);
    void BeginText();
    void SetFont(aamx font, float size, FontStyle style, string family);
    void EndText();
    void ShowText(string text);
    void NewLine();
    void DrawLink(RectangleF bounds, kjr target, string uri);
    void DrawAnnotation(xk annotation, string text);
}

internal interface IFlushable6
{
    void Flush();
}

internal interface ISizeProvider
{
    int GetWidth();
    int GetHeight();
}

internal interface IQueryDatabase : IResourceScope, IDisposable
{
    gqo Query(string query);
}

internal interface ITypeResolver3
{
    Type Resolve(Type type, object context);
}

internal interface IVisitorPredicate
{
    bool Matches(hcn node, wmi<object> state);
    IVisitorPredicate Next(hcn node, object value);
}

internal interface IWeightProvider
{
    float GetWeight();
}

internal interface IFieldDescriptor
{
    string[] GetNames();
    ITextEmitter GetEmitter();
}

/// <summary>
/// Int-backed with Bmp = 0, so default(ImageFormatKind) is Bmp.
/// </summary>
internal enum ImageFormatKind
{
    Bmp,
    Jpeg,
    Png,
    Gif,
    Tiff,
    Emf,
    Wmf
}

internal interface IReadyResource : ICssStyleSheet, IStyleSheetLink
{
    void Load(string href);

    bool IsReady
    {
        get;
        set;
    }
}

internal interface IProcessor
{
    ypn Process(IPageGroup group);
}

internal interface IDrawable : IAsyncReader
{
    bool IsVisible();
    azs GetKind();
    ushort GetFlags();
    ope GetOperator();
    RectangleF GetBounds(IPageSource page);
}

internal interface IPathBuilder4
{
    void ClosePath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadraticTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}

internal interface IPageCollection : IItemList2, IDocumentNode3, IEnumerable<IDocumentNode3>, IEnumerable, IChildCollection
{
    IImageNode GetImage();
    lfg GetLayout();
}

/// <summary>
/// Holds the same six coefficients, in the same order as IAffineTransform, but as double rather
/// than float.
/// </summary>
internal struct MatrixCoefficients
{
    public double ScaleX;

    public double ShearY;

    public double ShearX;

    public double ScaleY;

    public double OffsetX;

    public double OffsetY;
}
