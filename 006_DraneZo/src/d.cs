/*
 * Declares the shared contracts of this code: interfaces, enums, one delegate, three abstract base
 * classes and one field-only class, with no method bodies, so all behavior lives in implementers.
 * Several groups stand out: drawing and graphics state, bitmap and color data, text layout and
 * fonts, document metadata and PDF format levels, and DOM-style interfaces marked ComVisible whose
 * BindingName strings carry the script-facing names. The enums give every member an explicit
 * value, so reordering members never changes the stored integers. Call order, such as for
 * IBitmapReader's Begin, End and HasMore, is left to implementers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using DraneZo;
using lsx;

#nullable enable
#pragma warning disable 1591

/// <summary>
/// Extends IValueReader and axh, so an implementer must satisfy those contracts too. Feature
/// numbers are plain ints with no enum here, so IsSupported, IsEnabled and Activate agree only by
/// the values callers pass.
/// </summary>
internal interface IResourceProvider : IValueReader, axh
{
    /// <summary>
    /// Returns object rather than T, so the caller must cast the result itself; a wrong cast fails
    /// with InvalidCastException at the call site.
    /// </summary>
    object GetService<T>();

    /// <summary>
    /// Also returns object, so the K and V type arguments do not type the result; callers cast.
    /// </summary>
    object GetMap<K, V>();

    int ComputeOffset(int index);

    bool IsSupported(int feature);

    bool IsEnabled(int feature);

    void Activate(int feature);

    object GetInstance();
}

internal interface IErrorHandler
{
    /// <summary>
    /// Uses the Try pattern: the bool reports whether the exception was handled, and result is
    /// meaningful only when it returns true.
    /// </summary>
    bool TryHandle(mmy context, Exception exception, out gjb result);
}

internal interface IGraphicsCanvas
{
    void DrawImage(Matrix transform, SizeF size, RectangleF bounds);

    /// <summary>
    /// The array overloads of DrawImage and SetTransform take several matrices in one call; how
    /// they are combined is up to the implementer.
    /// </summary>
    void DrawImage(Matrix[] transforms, SizeF size, RectangleF bounds);

    void Flush();

    void SetTransform(Matrix[] transforms);

    void SetTransform(Matrix transform);

    void ResetTransform();

    void DrawText(
        string text,
        string fontName,
        int fontSize,
        string fontStyle,
        int flags,
        Color color);

    /// <summary>
    /// cells is a jagged array, so each row may have its own length, and none of the rows is
    /// guaranteed to match width or height.
    /// </summary>
    void DrawGrid(
        int x,
        int y,
        int width,
        int height,
        int[][] cells,
        string label);

    void DrawRectangle(Rectangle bounds);

    void FillRectangle(Rectangle bounds, Brush brush);

    /// <summary>
    /// All four sides share the type ypd, so swapping arguments compiles and draws the wrong sides;
    /// keep the left, top, right, bottom order.
    /// </summary>
    void DrawBorders(Rectangle bounds, ypd left, ypd top, ypd right, ypd bottom);

    void DrawLine(Point start, Point end, int width, Color color, tpv style);

    void DrawContent(string content, Rectangle bounds);

    void DrawContent(XmlDocument content, Rectangle bounds);
}

/// <summary>
/// The BindingName strings hold the DOM spellings (XPathNSResolver, lookupNamespaceURI), which
/// differ in case from the C# names, so renaming the C# members leaves those strings unchanged.
/// </summary>
[ComVisible(true)]
[Exposed]
[BindingName("XPathNSResolver")]
[Attribute2(IAttributeValue2.All)]
internal interface IXPathNsResolver
{
    [BindingName("lookupNamespaceURI")]
    string LookupNamespaceUri(string prefix);
}

internal interface IDocumentLoader
{
    /// <summary>
    /// The two overloads differ only in the source, a Stream or a path string; both take the same
    /// baseUri and options.
    /// </summary>
    wus Load(Stream stream, string baseUri, zyo options);

    wus Load(string path, string baseUri, zyo options);
}

internal interface IVisitor
{
    void Accept(pch item);
}

internal interface IStyleOptions
{
    void SetFlags(int flags);

    bool IsVisible();

    void SetVisible(bool visible);

    void SetEnabled(bool enabled);

    int GetPriority();

    void SetPriority(int priority);

    dun GetBorder();

    void SetBorder(dun border);

    int GetWeight();

    void SetWeight(int weight);

    fmc GetFill();

    void SetFill(fmc fill);

    void SetData(byte[] data);

    void SetOffset(float x, float y);

    void Reset();

    void Apply();

    void Commit();

    IDictionary<int, dun> GetEntries();

    dun GetBorderAt(int index);

    dun FindBorder(fmc fill);

    hpj Transform(hpj value);
}

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface IDocumentLocator
{
    /// <summary>
    /// The C# name and the getElementById binding string differ only in case; the id lookup itself
    /// belongs to implementers.
    /// </summary>
    [BindingName("getElementById")]
    [DomMethod]
    ElementNode GetElementById(string id);
}

internal interface ICounter
{
    int GetCount();

    int GetCountAt(int index);
}

internal interface IStreamHolder
{
    Stream GetStream();

    void SetStreamFlag(int flag, bool value);
}

internal interface INodeLinker
{
    void Connect(INodeOptions source, INodeOptions target);

    void Disconnect(INodeOptions node);

    void Link(INodeOptions source, INodeOptions target, ElementQuery query, bool replace);

    void Attach(INodeOptions node, ElementQuery query);

    void Detach(INodeOptions node);

    /// <summary>
    /// The returned IDisposable is the caller's to keep; Subscribe is the only member here that
    /// hands back such a handle.
    /// </summary>
    IDisposable Subscribe(gy listener);
}

/// <summary>
/// default(LicenseState) is NoVenture (0), so an uninitialized field or a fresh array element of
/// this type reads as that state.
/// </summary>
internal enum LicenseState : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}

internal interface IFormatHolder
{
    void SetFormat(IContentResult format);

    IContentResult GetFormat();

    aasz GetLayout();
}

/// <summary>
/// The composite members are bitwise unions: Location = X | Y = 1 | 2 = 3, Size = Width | Height =
/// 4 | 8 = 12, and All = 3 | 12 = 15. The byte backing leaves room for four more single-bit flags
/// (16 to 128).
/// </summary>
[Flags]
internal enum GeometryParts : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = X | Y,
    Width = 4,
    Height = 8,
    Size = Height | Width,
    All = Size | Location,
}

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface IDocumentTraversal
{
    /// <summary>
    /// The three overloads share one BindingName, so the one-, two- and three-argument forms all
    /// carry the createNodeIterator name; createTreeWalker follows the same scheme.
    /// </summary>
    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeOptions root);

    /// <summary>
    /// whatToShow is a long here; each wider overload adds one parameter to the shorter one.
    /// </summary>
    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeOptions root, long whatToShow);

    [BindingName("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeOptions root, long whatToShow, INodeFilter filter);

    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(INodeOptions root);

    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(INodeOptions root, long whatToShow);

    [BindingName("createTreeWalker")]
    ITreeWalker CreateTreeWalker(INodeOptions root, long whatToShow, INodeFilter filter);
}

internal interface IContextProvider
{
    kpg GetContext();
}

/// <summary>
/// Beyond its own members it inherits IResettableCopy, IDrawableTarget, ICloneable and IDisposable,
/// so implementers must also provide Clone and Dispose.
/// </summary>
internal interface IGraphicsState2 : IResettableCopy, IDrawableTarget, ICloneable, IDisposable
{
    IAffineTransform GetCanvas();

    rx GetState();

    void SetState(rx state);

    /// <summary>
    /// This getter and SetPath carry a BlendMode value.
    /// </summary>
    BlendMode GetPath();

    void SetPath(BlendMode mode);

    double GetOpacity();

    void SetOpacity(double opacity);

    /// <summary>
    /// GetTransform and SetTransform carry a LineCapValue.
    /// </summary>
    LineCapValue GetTransform();

    void SetTransform(LineCapValue value);

    /// <summary>
    /// GetClip and SetClip carry a LineJoinValue.
    /// </summary>
    LineJoinValue GetClip();

    void SetClip(LineJoinValue value);

    float[] GetDashPattern();

    void SetDashPattern(float[] pattern);

    float GetLineWidth();

    void SetLineWidth(float width);

    float GetMiterLimit();

    void SetMiterLimit(float limit);

    float GetDashOffset();

    void SetDashOffset(float offset);

    float GetFlatness();

    void SetFlatness(float flatness);

    jlo GetFont();

    void SetFont(jlo font);

    IPdfGraphics GetPaint();

    void SetPaint(IPdfGraphics paint);

    IFlagHolder GetStrokeColor();

    void SetStrokeColor(IFlagHolder color);

    IFlagHolder GetFillColor();

    void SetFillColor(IFlagHolder color);

    IBitmapBuffer GetBounds();

    void SetBounds(IBitmapBuffer bounds);

    IBitmapBuffer GetOrigin();

    void SetOrigin(IBitmapBuffer origin);

    aarc GetPadding();

    void SetPadding(aarc padding);

    bool IsSmooth();

    void SetSmooth(bool smooth);

    void Restore();
}

[ComVisible(true)]
[BindingName("ChildNode")]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface IChildNode
{
    [BindingName("remove")]
    void Remove();
}

/// <summary>
/// PdfFormatLevel declares the same names with the same values, so a cast through int keeps the
/// meaning: PdfStandard.PdfA1b (2) becomes PdfFormatLevel.PdfA1b.
/// </summary>
internal enum PdfStandard : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

internal interface IBitmapBuffer
{
    iek GetPageInfo();

    ColorSpaceKind GetCursor();

    int GetComponentCount();

    ILabeledText GetSettings();

    IChildCollection GetRenderer();

    IPage GetPage();

    /// <summary>
    /// Transform, InverseTransform and Encode each come as a double[] overload and a
    /// ushort[]-to-byte[] overload; the caller supplies both arrays.
    /// </summary>
    void Transform(double[] source, double[] target);

    void Transform(ushort[] source, byte[] target);

    void InverseTransform(double[] source, double[] target);

    void InverseTransform(ushort[] source, byte[] target);

    void Encode(double[] source, byte[] target);

    void Encode(ushort[] source, byte[] target);
}

internal interface IPaintAlpha
{
    IFlagHolder GetColor();

    float GetAlpha();

    void SetAlpha(float alpha);

    void ApplyPaint(IPdfGraphics graphics, float x, float y);
}

internal interface IItemList
{
    List<INodeLink> GetItems();

    void AddItem(INodeLink item);

    void RemoveItem(INodeLink item);

    void Accept(IElementVisitor visitor);
}

/// <summary>
/// The constraint limits T to IProductInfo types, so a matcher cannot be declared for unrelated
/// item types.
/// </summary>
internal interface IMatcher<T> where T : IProductInfo
{
    bool Matches(T item);
}

internal interface INamedValue
{
    void SetName(string name);

    void SetValue(string value);
}

internal interface IScriptFunction
{
    object Invoke(aawj context, object[] arguments);

    /// <summary>
    /// Evaluate takes another IScriptFunction as its first argument, along with start, count, step
    /// and format values.
    /// </summary>
    object Evaluate(
        IScriptFunction function,
        float start,
        int count,
        float step,
        string name,
        string format,
        string culture,
        float scale,
        bool strict);
}

internal interface ISubscribable<T>
{
    IDisposable Subscribe(IHandler2<T> handler);
}

[ComVisibleWrapper]
internal interface INavigatorStatus
{
    [BindingName("onLine")]
    bool OnLine { get; }
}

internal interface IConnectionCheck
{
    bool IsAvailable();
}

/// <summary>
/// T is constrained to jek, and items arrive wrapped as pey&lt;T&gt;.
/// </summary>
internal interface IHandler<T> where T : jek
{
    void Handle(pey<T> item);
}

/// <summary>
/// default(BrushStyle) is Solid (0).
/// </summary>
internal enum BrushStyle : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}

[Attribute2(IAttributeValue2.Interop)]
internal interface IElementFactory
{
    IContentFactory CreateElement(string name, ElementQuery query);
}

internal interface IResolver
{
    EventHandle ResolveName(string name);

    /// <summary>
    /// rethrow is passed through as a plain flag; what the implementer does with it is not fixed
    /// here.
    /// </summary>
    EventHandle WrapError(Exception exception, bool rethrow);

    /// <summary>
    /// The overloads are chosen at compile time: a value statically typed as string picks this one,
    /// while the same string held in an object variable picks the object overload.
    /// </summary>
    IEventListener ResolveAttribute(FormatSpec format, ReferenceSource source, string value);

    IEventListener ResolveAttribute(FormatSpec format, ReferenceSource source, object value);
}

internal interface ITaggingProcessor
{
    void ApplyTagging(Document document, AutoTaggingSettings settings);
}

[ComVisible(true)]
[Attribute2(IAttributeValue2.Scripting)]
internal interface IViewContext
{
    IProductInfo GetDocument();

    IDomElementInfo GetView();

    bool IsReady();
}

internal interface IObserverRegistry
{
    void Attach(olr observer);

    void Detach(olr observer);

    void Notify(olr observer);
}

internal interface IBoxSizing
{
    sdf GetBorderStyle();

    void SetBorderStyle(sdf style);

    /// <summary>
    /// The widths are nullable, so "no limit set" (null) stays separate from a limit of zero.
    /// </summary>
    float? GetMinWidth();

    void SetMinWidth(float? width);

    float? GetMaxWidth();

    void SetMaxWidth(float? width);
}

/// <summary>
/// Backed by byte, so a value stores in one byte; default(OverflowMode) is Visible.
/// </summary>
internal enum OverflowMode : byte
{
    Visible = 0,
    Hidden = 1,
    Scroll = 2,
    Auto = 3,
    PagedX = 4,
    PagedY = 5,
}

[ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IDocumentInfo
{
    string GetTitle();

    string GetAuthor();

    string GetSubject();

    Stream GetContent();

    float GetScale();

    /// <summary>
    /// ScaleBy and OffsetBy return a float instead of void; what that value holds is up to the
    /// implementer.
    /// </summary>
    float ScaleBy(float factor);

    float OffsetBy(float offset);
}

internal interface IValueResolver
{
    /// <summary>
    /// As with ResolveAttribute, a key statically typed qzg binds here, while a qzg held in an
    /// object variable binds to the object overload. TryUpdate takes value by ref, so the caller's
    /// variable can be both read and replaced.
    /// </summary>
    bool TryGet(mmy context, qzg key, out uxf value);

    bool TryUpdate(mmy context, qzg key, ref uxf value);

    bool TryGet(mmy context, object key, out uxf value);

    bool IsValid(uxf value);
}

internal interface IDescribable
{
    string GetDescription();
}

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface IStyleSheetHost
{
    [BindingName("styleSheets")]
    IStyleSheetList StyleSheets { get; }
}

/// <summary>
/// Extends IDisposable, so a reader should be disposed after use, for example in a using block.
/// </summary>
internal interface IBitmapReader : IDisposable
{
    int GetWidth();

    int GetHeight();

    IBitmapBuffer GetBitmap();

    /// <summary>
    /// The caller supplies the row buffer, so its length must fit the row the implementer writes.
    /// </summary>
    void ReadRow(ushort[] row);

    /// <summary>
    /// Returns a byte and reports the run through start and length as out parameters.
    /// </summary>
    byte NextRun(out int start, out int length);

    void Begin();

    void End();

    void Reset();

    bool HasMore();
}

/// <summary>
/// Members are in alphabetical order with explicit values 0 to 12; inserting a new kind in order
/// and renumbering would change the meaning of any value already stored.
/// </summary>
internal enum JsxNodeKind : int
{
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

internal interface IAttributeSource
{
    /// <summary>
    /// Because a SortedDictionary is returned, enumeration yields attributes in key order under
    /// that dictionary's own comparer.
    /// </summary>
    SortedDictionary<string, lta> GetAttributes();

    gpm GetMetadata();
}

internal abstract class StreamTransformer
{
    /// <summary>
    /// The members are internal abstract, so only subclasses in this assembly (or one granted
    /// internals access) can override them.
    /// </summary>
    internal abstract Stream Transform(Stream input);

    internal abstract void Visit(IResourceSet2 resources);
}

/// <summary>
/// Backed by uint with a fixed constant for each member. A uint cast to this type is valid even
/// when it matches no member, so code that switches on it needs a default branch.
/// </summary>
internal enum ColorDataTag : uint
{
    XyzData = 0x58595A20,
    LabData = 0x4C616220,
    LuvData = 0x4C757620,
    YCbCrData = 0x59436272,
    YxyData = 0x59787920,
    RgbData = 0x52474220,
    GrayData = 0x47524159,
    HsvData = 0x48535620,
    HlsData = 0x484C5320,
    CmykData = 0x434D594B,
    CmyData = 0x434D5920,
    N2ColorData = 0x32434c52,
    N3ColorData = 0x33434c52,
    N4ColorData = 0x34434c52,
    N5ColorData = 0x35434c52,
    N6ColorData = 0x36434c52,
    N7ColorData = 0x37434c52,
    N8ColorData = 0x38434c52,
    N9ColorData = 0x39434c52,
    N10CcolorData = 0x41434c52,
    N11ColorData = 0x42434c52,
    N12ColorData = 0x43434c52,
    N13ColorData = 0x44434c52,
    N14ColorData = 0x45434c52,
    N15ColorData = 0x46434c52,
    NamedData = 0x6E6D636C,
    UnknownData = 0x3F3F3F3F,
}

[ComVisible(true)]
[Exposed]
[BindingName("CSSRuleList")]
[Attribute2(IAttributeValue2.All)]
internal interface ICssRuleList : IEnumerable<ICssRule>, IEnumerable
{
    [BindingName("length")]
    int Length { get; }

    /// <summary>
    /// IndexerName sets the metadata name of the indexer property to Item; BindingName separately
    /// holds the lower-case item.
    /// </summary>
    [IndexerName("Item")]
    [BindingName("item")]
    [DomMethod]
    ICssRule this[int index] { get; }
}

internal interface IListBuffer : IScopeBuilder, INode, IDisposable, ITokenSource
{
    int GetPosition();

    void SetPosition(int position);

    int GetLength();

    void SetLength(int length);

    void AddRange(IEnumerable<IAnimatedNode> items);
}

/// <summary>
/// The result type comes first, the reverse of Func: ValueConverter&lt;int, string&gt; takes a
/// string and returns an int.
/// </summary>
internal delegate TResult ValueConverter<TResult, TSource>(TSource source);

internal interface INodeMatcher
{
    bool Match(fwx node, tco<object?> context);

    /// <summary>
    /// The return is nullable, so callers must handle a null matcher.
    /// </summary>
    INodeMatcher? Append(fwx node, object value);
}

internal interface IRectangleLayout : INodeLink2, IPage, IContentNode2
{
    INumericValue GetHead();

    INumericValue GetTail();

    void SetHead(INumericValue value);

    IPageList GetOptions();

    void SetOptions(IPageList options);

    INumericValue GetLeft();

    void SetLeft(INumericValue value);

    INumericValue GetRight();

    void SetRight(INumericValue value);

    INumericValue GetTopEdge();

    void SetTopEdge(INumericValue value);

    INumericValue GetBottomEdge();

    void SetBottomEdge(INumericValue value);

    INumericValue GetMargin();

    void SetMargin(INumericValue value);
}

[ComVisible(true)]
[Exposed]
[BindingName("CSSKeyframesRule")]
[Attribute2(IAttributeValue2.All)]
internal interface ICssKeyframesRule : ICssRule
{
    /// <summary>
    /// Name has only a getter; changes go through SetName.
    /// </summary>
    string Name { get; }

    ICssRuleList CSSRules { get; }

    void SetName(string name);

    void AppendRule(string rule);

    ICssKeyframeRule FindRule(string selector);
}

/// <summary>
/// Plain mutable fields hold one scan position: Position indexes into Source, Current holds the
/// character there, and line and column track the same point for reporting. Token is nullable, so
/// it can be unset.
/// </summary>
internal sealed class ScanState
{
    public string Source;
    public int Position;
    public char Current;
    public int LineNumber;
    public int ColumnNumber;
    public string? Token;
}

[ComVisible(true)]
[Exposed]
[BindingName("UrlSearchParams")]
[Attribute2(IAttributeValue2.All)]
internal interface IUrlSearchParams : IEnumerable<string[]>, IEnumerable
{
    [BindingName("append")]
    void Append(string name, string value);

    [BindingName("delete")]
    void Delete(string name);

    /// <summary>
    /// Declared nullable, so callers must handle a null result.
    /// </summary>
    [BindingName("get")]
    string? Get(string name);

    [BindingName("getAll")]
    IList<string> GetAll(string name);

    [BindingName("has")]
    bool Has(string name);

    [BindingName("set")]
    void Set(string name, string value);

    [BindingName("sort")]
    void Sort();
}

internal interface IStringNormalizer
{
    string Normalize(string value, bool strict);
}

internal enum PdfFormatLevel : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

internal interface IPatchApplier
{
    void Apply(rjp target, icf patch);

    void Revert(rjp target, icf patch);

    void Validate(rjp target, icf patch);
}

internal interface IFontInfo
{
    Dictionary<string, IGlyphMetrics> GetGlyphs();

    string[] GetFontNames();

    string GetFontFamily();

    int GetFontWeight();

    string GetFontName();

    int GetLeading();

    /// <summary>
    /// Font and the GraphicsPath from GetCharPath implement IDisposable, so whoever ends up owning
    /// a returned object should dispose it.
    /// </summary>
    Font GetFont();

    float GetSize();

    FontStyle GetStyle();

    Matrix GetTransform();

    TextStyleBase Clone();

    /// <summary>
    /// Each With method takes only the changed values and returns a TextStyleBase, not an
    /// IFontInfo.
    /// </summary>
    TextStyleBase WithSize(float size);

    TextStyleBase WithSizeAndStyle(float size, FontStyle style);

    TextStyleBase WithStyle(FontStyle style);

    TextStyleBase WithTransform(Matrix transform);

    float GetCharWidth(char character);

    GraphicsPath GetCharPath(char character, float x, float y);
}

internal interface IToggleable2 : IScopeBuilder, INode, IDisposable
{
    bool IsEnabled2();

    void SetEnabled(bool enabled);

    bool IsVisible2();

    void SetVisible2(bool visible);
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface ITimerControl
{
    void Start();

    void Stop();
}

internal interface IBindable
{
    void Bind(IMetadataWriter writer);

    void Unbind(IMetadataWriter writer);
}

internal interface IReaderSource
{
    TextReader GetReader();
}

internal interface IGlyphMetrics
{
    float GetAdvance();

    char GetCharacter();

    float GetOffset();
}

internal interface IStrokeState : IPairedProperties
{
    feo GetLineCap();

    void SetLineCap(feo lineCap);

    fev GetFillRule();

    whd GetLineJoin();

    void SetLineJoin(whd lineJoin);

    bool IsAntiAliased();

    void SetAntiAliased(bool antiAliased);

    nx GetClipPath();

    void SetClipPath(nx clipPath);

    /// <summary>
    /// Clone may return null by its signature, so callers must check the copy.
    /// </summary>
    IStrokeState? Clone();
}

[ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal abstract class MatchFilter
{
    /// <summary>
    /// The class is internal, so the public abstract Matches is reachable only where the class
    /// itself is visible.
    /// </summary>
    public abstract bool Matches(IStyleHolder item);
}

internal interface ILocationInfo
{
    string GetName();

    float GetX();

    float GetY();

    int GetColumn();

    int GetRow();

    int GetIndex();

    bool IsWithin(double distance);
}

internal interface IChildFactory
{
    IFilterSource CreateChild(krd parent, int index);
}

internal interface ITextRunProperties
{
    string GetTitle();

    string GetAuthor();

    string GetSubject();

    string GetKeywords();

    string GetCreator();

    IColorIndexer GetPageSize();

    FontFlags GetAlignment();

    int GetColumns();

    uuj GetBorder();

    sjn GetShading();

    int GetIndentLevel();

    int GetSpacingBefore();

    int GetSpacingAfter();

    int GetLineSpacing();

    int GetTabStop();

    int GetTopMargin();

    int GetBottomMargin();

    int GetLeftMargin();

    int GetRightMargin();

    int GetHeaderMargin();

    int GetFooterMargin();

    int GetGutter();

    int GetRowCount();

    int GetColumnCount();

    int GetLevel();

    int GetOrder();

    float GetScale();

    bool IsBold();

    bool IsItalic();

    bool IsUnderline();

    IStreamSource2 GetColor();

    bool IsHidden();

    byte[] GetData();

    /// <summary>
    /// The start, end and step values are shorts, so they are limited to the range -32768 to 32767.
    /// </summary>
    short GetStartIndex();

    short GetEndIndex();

    short GetStep();

    float MeasureText(string text, float size);

    float MeasureTextRange(string text, int start, int length, float size);

    float MeasureChar(char character, float size);

    float MeasureIndex(int index, float size);

    float MeasureRatio(float width, float height);

    bool HasText(string text);

    IDataDictionary GetStyleFlags(bool bold, bool italic);

    IDataDictionary GetStyleFlags(bool bold);

    IPathRenderer GetItemAt(int index);
}

internal abstract class ElementFactoryBase
{
    internal abstract IContentFactory Create(ElementNode element);
}

/// <summary>
/// Values run from 0 to 24 in groups: arithmetic 0 to 4, equality and comparison 5 to 12, bitwise
/// and shifts 13 to 18, InstanceOf and In 19 to 20, logical 21 to 22, then Exponentiation and
/// NullishCoalescing.
/// </summary>
internal enum BinaryOperator : int
{
    Plus = 0,
    Minus = 1,
    Times = 2,
    Divide = 3,
    Modulo = 4,
    Equal = 5,
    NotEqual = 6,
    Greater = 7,
    GreaterOrEqual = 8,
    Less = 9,
    LessOrEqual = 10,
    StrictlyEqual = 11,
    StrictlyNotEqual = 12,
    BitwiseAnd = 13,
    BitwiseOr = 14,
    BitwiseXor = 15,
    LeftShift = 16,
    RightShift = 17,
    UnsignedRightShift = 18,
    InstanceOf = 19,
    In = 20,
    LogicalAnd = 21,
    LogicalOr = 22,
    Exponentiation = 23,
    NullishCoalescing = 24,
}

internal interface IElementCreator
{
    IMeasurer CreateElement(string name);
}

internal interface IResultResolver
{
    cru Resolve(ryl request);
}

/// <summary>
/// default(TextAlignment) is NormalHorizontal (0).
/// </summary>
internal enum TextAlignment : int
{
    NormalHorizontal = 0,
    Left = 1,
    Centre = 2,
    Right = 3,
    ContinuousHorizontal = 4,
}

internal enum ListKind : int
{
    BulletList = 0,
    NumberedList = 1,
}

internal interface ITextLayout
{
    ITextRunProperties GetProperties();

    FontFlags GetAlignment();

    bool IsLayoutFixed();

    bool IsWrapped();

    iz GetContainer();

    float GetWidth();

    string GetTitle();

    float GetHeight();

    void SetHeight(float height);

    float GetLeft();

    float GetRight();

    float GetTop();

    float GetBottom();

    float GetSpacing();

    float GetPadding();

    float GetMargin();

    float GetIndent();

    float MeasureChar(char character);

    float MeasureText(string text);

    float MeasureTextRange(string text, int start, int length);

    SizeF MeasureSize(string text);

    /// <summary>
    /// The two characters or glyphs are passed as ushort values, so each is limited to 0 to 65535.
    /// </summary>
    float GetKerning(ushort first, ushort second);

    float MeasureAt(int index, char character);

    /// <summary>
    /// Takes a list of lines and returns a list; whether the returned list is the same instance is
    /// up to the implementer.
    /// </summary>
    List<ILayoutNode2> ArrangeLines(List<ILayoutNode2> lines);
}

internal interface IDocumentMetadata
{
    IPdfDictionary GetCustomInfo();

    string GetAuthor();

    void SetAuthor(string author);

    string GetSubject();

    void SetSubject(string subject);

    string GetKeywords();

    void SetKeywords(string keywords);

    string GetCreator();

    void SetCreator(string creator);

    string GetProducer();

    void SetProducer(string producer);

    string GetTitle();

    /// <summary>
    /// Creation and modification dates are DateTime values, while duration and offset are TimeSpan
    /// values, each with its own setter.
    /// </summary>
    DateTime GetCreationDate();

    void SetCreationDate(DateTime date);

    TimeSpan GetDuration();

    void SetDuration(TimeSpan duration);

    DateTime GetModificationDate();

    void SetModificationDate(DateTime date);

    TimeSpan GetOffset();

    void SetOffset(TimeSpan offset);

    bool IsTrapped();

    void SetTrapped(bool trapped);

    string GetVersion();

    void SetVersion(string version);
}
