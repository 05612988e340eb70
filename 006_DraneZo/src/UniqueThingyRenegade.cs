/*
 * Declares the shared types for document and PDF code: enums for alignment, slide navigation,
 * tiling, length and CSS units, platforms and PDF standards; contracts for styling, drawing,
 * measuring, storage, signing and conversion; and a few abstract bases and plain data holders.
 * Nothing here runs on its own. Several factory interfaces derive from IStyleFactory2 while
 * IStyleFactory2 also returns them, so a caller holding any one of them can reach the others. The
 * fluent builders return their own interface, which lets calls chain. The DOM-facing interfaces
 * carry DomName attributes that give members their script-visible names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Zero is NormalVertical, so an uninitialized field of this type reads as NormalVertical rather
/// than as any explicit position. ContinuousVertical is the highest value, at 6.
/// </summary>
internal enum VerticalAlignment3 : int {
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6,
}

/// <summary>
/// NoJump is 0 and is therefore the default. PageNum (7) names a page-number jump, but the enum
/// carries no number itself, so a target page has to be held alongside it.
/// </summary>
internal enum SlideNavigation : int {
    NoJump = 0,
    NextPage = 1,
    PreviousPage = 2,
    FirstPage = 3,
    LastPage = 4,
    LastSlideViewed = 5,
    EndShow = 6,
    PageNum = 7,
}

/// <summary>
/// None is the default at 0. FlipX, FlipY and FlipXY are plain sequential values, not bit flags, so
/// FlipXY cannot be built by combining the other two: FlipX | FlipY is 2 | 3, which is 3, and that
/// is FlipY.
/// </summary>
internal enum TileFlip : int {
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}

/// <summary>
/// There are eighteen members, Kind00 through Kind17, and each has the value of its numeric suffix,
/// so (ElementKind)12 yields Kind12. Casting 18 or more gives an unnamed value rather than an
/// error.
/// </summary>
internal enum ElementKind : int {
    Kind00 = 0,
    Kind01 = 1,
    Kind02 = 2,
    Kind03 = 3,
    Kind04 = 4,
    Kind05 = 5,
    Kind06 = 6,
    Kind07 = 7,
    Kind08 = 8,
    Kind09 = 9,
    Kind10 = 10,
    Kind11 = 11,
    Kind12 = 12,
    Kind13 = 13,
    Kind14 = 14,
    Kind15 = 15,
    Kind16 = 16,
    Kind17 = 17,
}

/// <summary>
/// Pt is 0, so a default LengthUnit means points, not None. None sits at 9, after the nine real
/// units, so unit &lt; LengthUnit.None is true for each of Pt through Pc.
/// </summary>
internal enum LengthUnit : int {
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9,
}

/// <summary>
/// Unknown is 0 and is therefore the kind that an unset value reads as.
/// </summary>
internal enum TokenKind3 : int {
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}

/// <summary>
/// Members start at 1, so default(FillRule2), which is 0, matches neither Alternate nor Winding.
/// </summary>
internal enum FillRule2 : int {
    Alternate = 1,
    Winding = 2,
}

/// <summary>
/// Values run from 1 to 8 with no member at 0, so a default-initialized CssUnitKind matches none of
/// the named kinds.
/// </summary>
internal enum CssUnitKind : int {
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}

/// <summary>
/// The enum is backed by uint. Unknown is 0, so it is what an unset PlatformId reads as.
/// </summary>
internal enum PlatformId : uint {
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

/// <summary>
/// Pdf15 is 0, so an unset PdfStandard selects it rather than either of the two PdfA values.
/// </summary>
internal enum PdfStandard : int {
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

/// <summary>
/// GetContextState and SetContextState exchange the same ICodeProvider type, so a caller can
/// capture state and put it back later. ResolveElement has a second form that also takes a Config
/// and returns a different type.
/// </summary>
internal interface IDocumentContext2 {
    ICodeProvider GetContextState();
    void SetContextState(ICodeProvider state);
    bool IsActive();
    foc ResolveElement(IContentStore store);
    gxn ResolveElementWithStyle(IContentStore store, Config config);
    foc GetRootElement();
}

/// <summary>
/// Messages and warnings each come in a plain form and a form with an extra detail string, and
/// every form takes the source object first. Elapsed time is reported as a long tick count.
/// </summary>
internal interface IDiagnosticSink2 {
    long GetElapsedTicks();
    object GetPayload();
    void Reset();
    void ResetToLevel(int level);
    void Flush();
    void Close();
    void WriteEntry(object source, string message);
    void WriteEntryWithDetail(object source, string message, string detail);
    void WriteWarning(object source, string message);
    void WriteWarningWithDetail(object source, string message, string detail);
}

/// <summary>
/// Widths are doubles keyed by an int glyph. Both width-changing methods return bool, so a caller
/// learns whether the change was accepted instead of relying on an exception. HasGlyph lets a
/// caller test for a glyph before asking for its width.
/// </summary>
internal interface IFontMetrics {
    int GetAscent();
    int GetDescent();
    double GetGlyphWidth(int glyph);
    bool TrySetGlyphWidth(int glyph, double width);
    bool TryAdjustGlyphWidth(int glyph, double width);
    bool HasGlyph(int glyph);
    IDomElement[] GetStyleSheets();
}

/// <summary>
/// Each With method returns ILayoutBuilder, so calls chain. For WithBounds, int arguments convert
/// implicitly to float, so a call such as WithBounds("a", 1, 2, 3.5f, 4) binds to the float
/// overload. Because the interface extends IStyleFactory2, a layout builder can also create fills,
/// paths and further layouts.
/// </summary>
internal interface ILayoutBuilder : IStyleFactory2 {
    ILayoutBuilder WithName(string name);
    ILayoutBuilder WithBounds(string name, int left, int top, int width, int height);
    ILayoutBuilder WithBounds(string name, float left, float top, float width, float height);
}

internal interface IResourceLocator {
    IMeasurer2 Locate(string name);
}

/// <summary>
/// Members are exposed to script under the CSSOM names given in their DomName attributes, not under
/// their CLR names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSStyleSheet")]
[ComVisible(CompatibilityLevel.Level3)]
internal interface ICssStyleSheet : IPanelItem {
    [DomName("ownerRule")]
    [NullableHint]
    ICssRule OwnerRule {
        get;
    }
    [DomName("cssRules")]
    ICssRuleList CssRules {
        get;
    }
    /// <summary>
    /// The index parameter is an int but the result is a long, so storing the result in an int
    /// needs an explicit cast.
    /// </summary>
    [DomName("insertRule")]
    long InsertRule(string rule, int index);
    [DomName("deleteRule")]
    void DeleteRule(int index);
}

/// <summary>
/// Output depends on the CultureInfo passed in, so the same value can render with a comma or with a
/// dot as the decimal separator. CanFormat answers separately for a format string.
/// </summary>
internal interface ICultureFormatter {
    string FormatForCulture(System.Globalization.CultureInfo culture);
    bool CanFormat(string format);
}

/// <summary>
/// The writer is both enumerable and IDisposable, so it works with foreach and with using. Both Add
/// methods take a name and a path alongside the content, and both return an IStringHolder, which is
/// the same element type the enumeration yields. WriteTo sends the result to a stream the caller
/// supplies.
/// </summary>
internal interface IArchiveWriter : System.Collections.Generic.IEnumerable<IStringHolder>, System.Collections.IEnumerable, System.IDisposable {
    CompressionLevel GetEntries();
    void SetOptions(CompressionLevel level);
    IStringHolder AddEntryFromStream(string name, string path, System.IO.Stream content);
    IStringHolder AddEntryFromBytes(string name, string path, byte[] content);
    void WriteTo(System.IO.Stream output);
}

internal interface IStringTransform {
    string Transform(string value);
}

/// <summary>
/// Reads, writes and deletes are keyed by string, and Commit is a separate call. ReadBlock is
/// instead addressed by a long offset, which matches the long returned by GetSize.
/// </summary>
internal interface IStorageAccess {
    long GetSize();
    string ReadBlock(long offset);
    string ReadText(string key);
    void WriteText(string key, string value);
    void Delete(string key);
    void Commit();
}

internal interface IStringBuffer {
    int GetLength();
    int GetCapacity();
    void Clear();
    void Trim();
    void AppendText(string text);
    void AppendString(string value);
    void AppendChar(char value);
    void ToStringValue();
}

/// <summary>
/// This is a string-keyed enumeration of IDomElement pairs. Lookups come as FindBy methods that
/// return an INamedItem and as TryFindBy methods that report success through a bool and an out
/// result. Try forms exist for a node and for a key, but not for an item.
/// </summary>
internal interface IPropertySet : IStyleMap, IDomElement, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable {
    IStyleMap GetFirstProperty();
    IStyleMap GetSecondProperty();
    IStyleMap GetThirdProperty();
    IStyleMap GetFourthProperty();
    IStyleMap GetFifthProperty();
    IStyleMap GetSixthProperty();
    IItemList3 GetLookup();
    ImageMap<string, drs> GetNamedValues();
    INamedItem FindByNode(IContentNode2 node);
    INamedItem FindByKey(IDocumentNode2 key);
    INamedItem FindByItem(aan item);
    bool TryFindByNode(IContentNode2 node, out INamedItem result);
    bool TryFindByKey(IDocumentNode2 key, out INamedItem result);
}

internal interface ILogSink2 {
    void Log(string message);
}

/// <summary>
/// Entries live in a Dictionary&lt;object, object&gt;, so key matching follows that dictionary's
/// comparer. For a dictionary built with the default comparer, that comparer is the key's own
/// Equals and GetHashCode: two separately boxed 5s match as keys, but two distinct arrays with
/// equal contents do not.
/// </summary>
internal interface IObjectMap {
    string GetName();
    ISnapshot GetOwner();
    void SetEntries(System.Collections.Generic.Dictionary<object, object> entries);
    void SetEntry(object key, object value);
    System.Collections.Generic.Dictionary<object, object> GetEntries();
    object GetEntry(object key);
}

/// <summary>
/// Handlers are registered by one of two parameter types, aahu or IEventHandler. These are the same
/// two types that IConverterRegistry works with.
/// </summary>
internal interface IHandlerRegistry2 {
    void RegisterHandler(aahu handler);
    void RegisterHandlerType(IEventHandler handler);
}

/// <summary>
/// A generic callback that receives one value of type T and returns nothing.
/// </summary>
internal delegate void ValueHandler<T>(T value);

/// <summary>
/// LastModified is a raw long rather than a DateTime.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level3)]
internal interface IFileEntry : ttt {
    string Name {
        get;
    }
    long LastModified {
        get;
    }
}

/// <summary>
/// The three read-only properties all share the gvl type, and each is mapped to a script name
/// through DomName.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level3)]
internal interface ISvgConditional {
    [DomName("requiredFeatures")]
    gvl RequiredFeatures {
        get;
    }
    [DomName("requiredExtensions")]
    gvl RequiredExtensions {
        get;
    }
    [DomName("systemLanguage")]
    gvl SystemLanguage {
        get;
    }
}

/// <summary>
/// Value and scale each have a getter and a setter. Because ToString is redeclared here as an
/// interface member, any class satisfies it through object.ToString, even without overriding it.
/// </summary>
internal interface IUnitValue {
    koy GetUnit();
    double GetValue();
    void SetValue(double value);
    double GetPercent();
    gzi GetPaint();
    ICoordinateBox GetFlags();
    double GetScale();
    void SetScale(double scale);
    string ToString();
}

/// <summary>
/// The root and the selected bookmark each have a get and a set pair. History is a LinkedList, so
/// entries can be added or removed at either end in constant time.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level1)]
internal interface IBookmarkTree : mbr {
    oxe GetRootBookmark();
    void SetRootBookmark(oxe bookmark);
    oxe GetSelectedBookmark();
    void SelectBookmark(oxe bookmark);
    System.Collections.Generic.List<BaseStreamHandler> GetActions();
    System.Collections.Generic.LinkedList<oxe> GetHistory();
    bool ContainsTitle(string title);
}

/// <summary>
/// Three methods return interfaces that themselves derive from this one (ILayoutBuilder,
/// IPathBuilder4 and ICanvasFactory), so each of those builders also offers every method here.
/// Fills come from three methods, all returning lri: one without arguments, one with a flag and one
/// from a list of PdfObject.
/// </summary>
internal interface IStyleFactory2 {
    lri CreateFill();
    IPathBuilder CreatePathBuilder();
    dsv CreateShadow();
    IGraphicsChain CreateGraphicsChain();
    IPathBuilder4 CreateExtendedPathBuilder();
    ILayoutBuilder CreateLayout();
    ICanvasFactory CreateFilter();
    lpk CreateClip();
    lri CreateFillWithFlag(bool flag);
    lri CreateFillFromList(System.Collections.Generic.List<PdfObject> items);
}

internal interface IElementVisitor3 {
    void Visit(to element);
}

/// <summary>
/// OnRenderGlyph receives a single char with its int index, together with the render options, the
/// page and a state object.
/// </summary>
internal interface IRenderCallback {
    void OnRenderGlyph(IRenderOptions options, char glyph, int index, DraneZo.Page page, aale state);
    IPdfConversionHost GetRenderState();
}

/// <summary>
/// Indices are unsigned, so negative values cannot be expressed.
/// </summary>
internal interface IIndexSource2 {
    uint[] GetIndices();
}

/// <summary>
/// Subclasses supply both a bool IsValid and a Validate that returns a dfc result, and both work on
/// the same mbr target.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level1)]
internal abstract class ValidatorBase {
    public abstract bool IsValid(mbr target);
    public abstract dfc Validate(mbr target);
}

internal delegate void MessageHandler(string message);

/// <summary>
/// BeginScope and EndScope are declared as a pair, but nothing in the interface enforces matching
/// calls. DrawTable takes an int[][], which is the same shape ITableBuilder returns.
/// DrawBorderedRectangle takes a separate nbd for each side, in the order left, top, right, bottom.
/// </summary>
internal interface IGraphicsContext2 {
    void DrawTransformed(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void DrawTransformedSet(System.Drawing.Drawing2D.Matrix[] matrices, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void BeginScope();
    void MultiplyTransforms(System.Drawing.Drawing2D.Matrix[] matrices);
    void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix);
    void EndScope();
    void DrawLabel(string text, string fontName, int fontSize, string style, int alignment, System.Drawing.Color color);
    void DrawTable(int x, int y, int width, int height, int[][] cells, string caption);
    void FillRectangle(System.Drawing.Rectangle rectangle);
    void FillRectangleWithBrush(System.Drawing.Rectangle rectangle, System.Drawing.Brush brush);
    void DrawBorderedRectangle(System.Drawing.Rectangle rectangle, nbd left, nbd top, nbd right, nbd bottom);
    void DrawLine(System.Drawing.Point start, System.Drawing.Point end, int width, System.Drawing.Color color, ghd style);
    void DrawText(string text, System.Drawing.Rectangle bounds);
    void DrawXmlContent(System.Xml.XmlDocument document, System.Drawing.Rectangle bounds);
}

/// <summary>
/// Name and Style are read-only and are mapped to the script names "name" and "style".
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSMarginRule")]
[ComVisible(CompatibilityLevel.Level3)]
internal interface ICssMarginRule : ICssRule {
    [DomName("name")]
    string Name {
        get;
    }
    [DomName("style")]
    ICssStyleDeclaration Style {
        get;
    }
}

/// <summary>
/// The segment list can be replaced whole with SetSegments or edited with AddSegment and
/// RemoveSegment. The dash array and the line cap share the hzz type. The join can only be read
/// here; there is no setter for it.
/// </summary>
internal interface IStrokeStyle {
    hzz GetDashArray();
    void SetDashArray(hzz dashArray);
    hzz GetLineCap();
    void SetLineCap(hzz lineCap);
    float GetWidth();
    void SetWidth(float width);
    bool IsVisible();
    void SetVisible(bool visible);
    void SetSegments(System.Collections.Generic.List<aafx> segments);
    void AddSegment(aafx segment);
    eob GetJoin();
    void RemoveSegment(aafx segment);
}

/// <summary>
/// Image bytes, opacity, points and bounds are each exposed as a get and a set pair.
/// </summary>
internal interface IPictureSource : IPatternBrush, IControllerProvider {
    byte[] GetImageBytes();
    void SetImageBytes(byte[] bytes);
    float GetOpacity();
    void SetOpacity(float opacity);
    ISizeInfo[] GetPoints();
    void SetPoints(ISizeInfo[] points);
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
}

/// <summary>
/// Every method returns IPathBuilder4, so calls chain, as in builder.MoveTo(0).LineTo(10).Close().
/// CurveTo takes three x,y pairs, while MoveTo, LineTo and ArcTo each take a single double, and
/// PolyLineTo takes an array plus a phase.
/// </summary>
internal interface IPathBuilder4 : IStyleFactory2 {
    IPathBuilder4 Close();
    IPathBuilder4 Reverse();
    IPathBuilder4 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder4 ArcTo(double value);
    IPathBuilder4 AddPath(LineCapCode lineCap);
    IPathBuilder4 AddShape(LineJoinCode lineJoin);
    IPathBuilder4 LineTo(double value);
    IPathBuilder4 PolyLineTo(double[] values, double phase);
    IPathBuilder4 AddRectangle(sil rectangle);
    IPathBuilder4 MoveTo(double value);
    IPathBuilder4 AddText(string text);
}

internal interface IFormStore {
    void SetForm(dox form);
    dox GetForm();
    xsp GetFormField();
}

internal interface ITextSource3 {
    string GetText();
}

/// <summary>
/// The two methods differ only in the columnCount argument. Their int[][] result is the type that
/// IGraphicsContext2.DrawTable accepts.
/// </summary>
internal interface ITableBuilder {
    bool IsComplete();
    int[][] BuildTable(ITextSource source, string rowSeparator, string columnSeparator, int columnCount);
    int[][] BuildTableDefault(ITextSource source, string rowSeparator, string columnSeparator);
}

internal interface ITextWriterProvider {
    System.IO.TextWriter GetWriter();
}

/// <summary>
/// C# requires the out parameter to be assigned on every return, so it holds some value even when
/// false comes back. Callers should use it only after the method returns true.
/// </summary>
internal interface IObjectLookup {
    bool TryLookup(EmitContext context, object key, out ValueDefinition definition);
}

internal interface IStyleProvider {
    gyn GetStyle();
}

/// <summary>
/// Unlike ICssMarginRule, these two members carry no DomName attribute of their own.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSKeyframeRule")]
[ComVisible(CompatibilityLevel.Level3)]
internal interface ICssKeyframeRule : ICssRule {
    string KeyText {
        get;
    }
    ICssStyleDeclaration Style {
        get;
    }
}

/// <summary>
/// TransformPoint returns one Expression built from x and y. TransformPointInPlace takes a target
/// instead and returns nothing.
/// </summary>
internal interface IPointTransform {
    Expression TransformPoint(Expression x, Expression y);
    void TransformPointInPlace(Expression x, Expression y, Expression target);
}

/// <summary>
/// The open state is a plain flag with a getter and a setter. Because the session is IDisposable,
/// its owner should release it with using or Dispose.
/// </summary>
internal interface IStreamSession : ofs, ITreeBuilder, IToggleSink, System.IDisposable {
    string GetSessionId();
    bool IsOpen();
    void SetOpen(bool open);
}

/// <summary>
/// Colors are created three ways: an aafo from int RGBA, an aafo from float RGB with no alpha, or a
/// System.Drawing.Color from int RGB.
/// </summary>
internal interface IPdfDrawingFactory {
    /// <summary>
    /// The file and byte-array image methods take the same x, y, width and height, and differ only
    /// in where the image data comes from.
    /// </summary>
    nwt CreateImageFromFile(float x, float y, float width, float height, System.IO.FileInfo file);
    nwt CreateImageFromBytes(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// A quad takes four corners as eight floats, and a triangle takes three corners as six floats;
    /// both end with a color.
    /// </summary>
    oqh CreateQuad(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, aafo color);
    oqh CreateTriangle(float x1, float y1, float x2, float y2, float x3, float y3, aafo color);
    aamf CreateBrushFromFloats(aafo color, float[] values);
    aamf CreateBrushFromPaths(aafo color, hzz[] points);
    krz CreateTextMeasure(string text, float x, float y);
    djo CreateTextLayout(string text, aafo color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, le options);
    vtf CreateTextRun(string text, aafo color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    vtf CreateTextRunFromList(System.Collections.Generic.IList<aafx> items, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    xzo CreateTextBlock(string text, aafo color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    up CreateTextPathLayout(string text, aafo color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, le options);
    /// <summary>
    /// Every group method takes an aafx array. The variants differ in what they add to it: an
    /// origin and size, clipping, an x,y offset, a region, a fill color or a mask.
    /// </summary>
    yyo CreateGroup(aafx[] items);
    yyo CreateGroupWithSize(hzz origin, System.Drawing.SizeF size, aafx[] items);
    xwi CreateClipGroup(aafx[] items);
    lau CreateOffsetGroup(float x, float y, aafx[] items);
    lau CreateRegionGroup(float x, float y, float width, float height, aafx[] items);
    urm CreateFilledGroup(aafo color, aafx[] items);
    mit CreateMaskGroup(aafx[] items);
    /// <summary>
    /// Elements are created and tested by System.Type, so CreateElement and IsOfType pair up for
    /// runtime type checks.
    /// </summary>
    aafx CreateElement(System.Type type);
    bool IsOfType(aafx element, System.Type type);
    djo CreateFontMetrics(string fontName, System.Drawing.FontStyle fontStyle, float fontSize, float width, float height);
    aafo CreateColorFromRgba(int red, int green, int blue, int alpha);
    aadf CreateFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle);
    hzz CreatePoint(float x, float y);
    aafo CreateColorFromFloats(float red, float green, float blue);
    oqh CreatePolygon(hzz[] points, aafo color);
    System.Drawing.Color CreateColor(int red, int green, int blue);
    StrokeStyle2 CreateShading(Pen3 pen, float width);
    Pen3 CreatePattern(FillKind2 kind, aafo color);
}

internal interface IMatrixProvider {
    System.Drawing.Drawing2D.Matrix GetMatrix(IEditSession session);
}

internal interface IPageRenderer5 {
    void RenderPage(DraneZo.Page page, IPageOperatorWriter writer);
}

internal interface IGenericSource<T> {
    IRetainedValue<T> GetRetainedValue();
}

/// <summary>
/// Text and style each have a get and a set pair.
/// </summary>
internal interface IStyledText : ILinkedNode {
    string GetText();
    void SetText(string text);
    vra GetStyle();
    void SetStyle(vra style);
}

internal interface IEncryptor {
    byte[] Encrypt(zes data);
}

internal interface IPathProvider {
    RendererBase GetPath();
}

internal interface IScalarSource2 {
    double GetScalar();
}

/// <summary>
/// The nine overloads are chosen at compile time from the argument's static type, not its runtime
/// type.
/// </summary>
internal interface IItemAppender {
    void AppendItem(HeadingBase item);
    void AppendItem(uhn item);
    void AppendItem(wym item);
    void AppendItem(xss item);
    void AppendItem(cgj item);
    void AppendItem(tne item);
    void AppendItem(bse item);
    void AppendItem(SectionHeading item);
    void AppendItem(suc item);
}

/// <summary>
/// Bytes are written at an int offset, which limits positions to the int range.
/// </summary>
internal interface IByteSink : IXmlReaderHandler {
    void WriteBytesAt(int offset, byte[] data);
}

/// <summary>
/// Width, height, depth, left and top are int get and set pairs, and the label is a string.
/// </summary>
internal interface IMetricSet {
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetDepth();
    void SetDepth(int depth);
    int GetLeft();
    void SetLeft(int left);
    int GetTop();
    void SetTop(int top);
    string GetLabel();
    void SetLabel(string label);
}

internal interface IFontCollection {
    IContentNode2[] GetFonts();
    DraneZo.Text.Font[] GetPdfFonts();
}

/// <summary>
/// Info and Debug take a detail string, while Error, Fatal and Warning take an Exception instead.
/// </summary>
internal interface IErrorLogger : ITypeResolver {
    void LogInfo(object source, string message, string detail);
    void LogDebug(object source, string message, string detail);
    void LogError(object source, string message, System.Exception exception);
    void LogFatal(object source, string message, System.Exception exception);
    void LogWarning(object source, string message, System.Exception exception);
}

/// <summary>
/// Measuring methods come in families. Each base form has a twin that also returns qxr spans
/// through an out parameter, and the Range forms add a start and a length within the run.
/// </summary>
internal interface IContentNode2 : IActivatable, IDomElement, IObjectNode {
    INamedItem GetWidth();
    INamedItem GetHeight();
    INamedItem GetDepth();
    dzx GetContent();
    mgj GetLeftMargin();
    ResponseMessage GetLeftSpacing();
    mgj GetRightMargin();
    ResponseMessage GetRightSpacing();
    bool IsVisible();
    bool IsEnabled();
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsHidden2();
    bool IsSelected();
    string GetTitle();
    string GetDescription();
    string GetAlternateText();
    double MeasureText(string text, double fontSize);
    double MeasureTextWithSpans(string text, double fontSize, out qxr[] spans);
    double MeasureRun(IDocumentNode run, double fontSize);
    double MeasureRunWithSpans(IDocumentNode run, double fontSize, out qxr[] spans);
    /// <summary>
    /// This method returns every result through out parameters (width, height, spans and a
    /// truncated flag) and takes an exact flag last.
    /// </summary>
    void MeasureRunBounds(IDocumentNode run, double fontSize, out double width, out double height, out qxr[] spans, out bool truncated, bool exact);
    double MeasureRange(IDocumentNode run, int start, int length, double fontSize);
    double MeasureRangeWithSpans(IDocumentNode run, int start, int length, double fontSize, out qxr[] spans);
    double MeasureRangeFlagged(IDocumentNode run, int start, int length, double fontSize, out qxr[] spans, bool exact);
    double MeasureChar(char character, double fontSize);
    double GetLineHeight();
    string GetRunText(IDocumentNode run, bool raw);
    string GetRunTextDefault(IDocumentNode run);
    /// <summary>
    /// Four conversions map a double to points, pixels, ems or percent.
    /// </summary>
    double ToPoints(double value);
    double ToPixels(double value);
    double ToEms(double value);
    double ToPercent(double value);
    /// <summary>
    /// The two TryCreateRun overloads differ only in their source, an nqa or a string. Both return
    /// bool and hand back the run through an out parameter.
    /// </summary>
    bool TryCreateRun(nqa source, out IDocumentNode run, IEnabledState state);
    bool TryCreateRun(string text, out IDocumentNode run, IEnabledState state);
    IWriter GetCursor();
    /// <summary>
    /// BeginUpdate and EndUpdate are declared as a pair; nothing in the interface enforces matching
    /// calls.
    /// </summary>
    void BeginUpdate();
    void EndUpdate();
    void Refresh();
    bool IsDirty();
    bool IsReadOnly2();
    bool IsCollapsed();
    bool IsEmbedded();
}

internal interface IFlushable3 {
    void Flush();
}

/// <summary>
/// SetItem carries a replace flag alongside the index and the node.
/// </summary>
internal interface IIndexedStore {
    void SetItem(int index, Node node, bool replace);
    Node GetItem(int index);
}

/// <summary>
/// X and y are set as two separate arrays but read back as a single array. Nothing in the signature
/// requires xs and ys to have the same length.
/// </summary>
internal interface IVertexBuffer {
    void SetCoordinates(float[] xs, float[] ys);
    float[] GetCoordinates();
}

internal interface IRenderContext3 {
    nmx GetCanvas();
    jwo GetViewport();
    int GetDepthLevel();
    FontKind GetClipState();
}

/// <summary>
/// Read, write and part access each open their own Stream. The part count is a long, and the store
/// is IDisposable.
/// </summary>
internal interface IPackageStore : System.IDisposable {
    void AddPart(CompletionHandler part);
    void RemovePart(CompletionHandler part);
    System.IO.Stream OpenReadStream();
    System.IO.Stream OpenWriteStream();
    IStyleMap GetProperties();
    long GetPartCount();
    System.IO.Stream OpenPartStream();
    void WritePart(IStreamProcessor processor, IStyleMap properties, System.IO.Stream output);
}

internal interface IRangeTest {
    bool IsInRange(int start, int end);
}

internal interface IEmptyCheck {
    bool IsEmpty();
}

/// <summary>
/// GetCurrent is declared with new, so calls through IValueProvider3&lt;T&gt; bind to this T-typed
/// version wherever a base interface also declares GetCurrent.
/// </summary>
internal interface IValueProvider3<T> : IResettableState, IFlushable2 {
    new T GetCurrent();
}

internal interface IRefreshable3 {
    void Refresh();
}

/// <summary>
/// Certificate chains come back as an IList whose items are List&lt;byte[]&gt;, built from an input
/// stream, a password and OCSP settings. The SignHash has a get and a set pair.
/// </summary>
internal interface ISignatureHandler {
    string GetSignerName();
    string GetReason();
    bool IsSigned();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> GetCertificateChains(System.IO.Stream input, string password, DraneZo.OcspSettings ocspSettings);
    bool VerifySignature(byte[] signature);
}

/// <summary>
/// Length and the item index are both uint, so negative indices cannot be expressed.
/// </summary>
[Export]
[DomName("DOMRectList")]
internal interface IDomRectList {
    [DomName("length")]
    uint Length {
        get;
    }
    [DomName("item")]
    IDomRect Item(uint index);
}

/// <summary>
/// Convert writes to an XmlTextWriter, takes a validateOnly flag and an error action, and returns
/// bool. ConvertWithOptions takes the same kind of request bundled into one options object.
/// </summary>
internal interface IPdfConverter {
    bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool validateOnly, DraneZo.ConvertErrorAction errorAction);
    bool ConvertWithOptions(DraneZo.PdfFormatConversionOptions options);
}

/// <summary>
/// There are eight methods: four source types, each in a string-key form and an
/// IStreamProvider2-key form. All of them take a vtz target and return an IResolvedItem.
/// </summary>
internal interface IAnnotationMerger {
    IResolvedItem Merge(vtz target, uzm source, string key);
    IResolvedItem MergeWithKey(vtz target, uzm source, IStreamProvider2 key);
    IResolvedItem MergeWps(vtz target, wps source, string key);
    IResolvedItem MergeWpsWithKey(vtz target, wps source, IStreamProvider2 key);
    IResolvedItem MergeXpr(vtz target, xpr source, string key);
    IResolvedItem MergeXprWithKey(vtz target, xpr source, IStreamProvider2 key);
    IResolvedItem MergeMko(vtz target, mko source, string key);
    IResolvedItem MergeMkoWithKey(vtz target, mko source, IStreamProvider2 key);
}

/// <summary>
/// CreateCanvas returns ICanvasFactory, so calls chain. It takes the width, height, stride and raw
/// byte data along with an IPixelBuffer.
/// </summary>
internal interface ICanvasFactory : IStyleFactory2 {
    ICanvasFactory CreateCanvas(int width, int height, IPixelBuffer buffer, int stride, byte[] data);
}

/// <summary>
/// IsRegistered checks a System.Type. ConvertFrom takes an aahu source and a target type, and
/// RegisterConverter binds a converter object to a type under an IEventHandler.
/// </summary>
internal interface IConverterRegistry {
    bool IsRegistered(System.Type type);
    object ConvertFrom(aahu source, System.Type type);
    void RegisterConverter(IEventHandler handler, object converter, System.Type type);
}

internal interface IProfileSource {
    SimpleFont GetProfile();
}

/// <summary>
/// All three properties are abstract and read-only, and Position and TotalSize are ints.
/// </summary>
internal abstract class StreamCursor : qpy {
    public abstract IContentStore Input {
        get;
    }
    public abstract int Position {
        get;
    }
    public abstract int TotalSize {
        get;
    }
}

/// <summary>
/// IsInside tests a single Currency point. EvaluateDistance takes a tolerance and two Currency
/// endpoints.
/// </summary>
internal abstract class ShapeEvaluator {
    public abstract bool IsInside(Currency point);
    public abstract double EvaluateDistance(double tolerance, Currency start, Currency end);
}

/// <summary>
/// The override abstract modifiers re-abstract these members, so every concrete subclass must
/// supply its own bodies, ToString included, even where ResolverBase2 already had them.
/// </summary>
internal abstract class NamedValueBase : ResolverBase2 {
    public override abstract string GetLabel();
    public override abstract void __necba5520e3c5651fba9df453(IRenderContext context);
    public override abstract int IndexOfName(string name);
    public override abstract string ToString();
}

/// <summary>
/// All fields are public and mutable. StartIndex and Length are not checked against Text here, and
/// FontSize is an int.
/// </summary>
internal sealed class TextRun2 {
    public string Text;
    public int StartIndex;
    public char Separator;
    public int Length;
    public int FontSize;
    public string FontName;
}

/// <summary>
/// Key and Value are typed as object, so value types stored here are boxed. Index defaults to 0.
/// </summary>
internal sealed class KeyValueSlot2 {
    public object Key;
    public object Value;
    public int Index;
}

/// <summary>
/// All fields default to zero. Width, height, depth, channels, version and format are ints, while
/// the offsets, sizes and timestamp are longs.
/// </summary>
internal sealed class FileSizeInfo {
    public int Version;
    public long Offset;
    public int Format;
    public long Length;
    public long Checksum;
    public long Timestamp;
    public long Capacity;
    public long Position;
    public long Limit;
    public int Width;
    public int Height;
    public int Depth;
    public int Channels;
}
