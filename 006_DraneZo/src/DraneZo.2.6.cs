/*
 * Declares internal contracts for a document and rendering engine: a graphics state with page,
 * path, clip and text operations, PDF-style page dictionaries, path builders, text measuring and
 * formatting, error reporting, stream and resource access, plus value enums, a delegate and two
 * plain data classes. Everything here is a signature, a constant or a field, so behavior lives in
 * implementing types. The rules visible here come from the types themselves: enum numbering,
 * generic constraints, ref and out parameters, return types and attributes. Several interfaces
 * pair getters with setters for one value, and several overload a method by adding a flag or
 * bounds argument; no optional parameters are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;

/// <summary>
/// Joins observer registration and disposal with a full drawing surface: page begin and end, a
/// matrix stack, save and restore, path construction, plain and even-odd fill, stroke and clip
/// variants, text blocks and marked content. Since it extends IDisposable, instances fit a using
/// statement.
/// </summary>
internal interface IGraphicsState5 : IObserverRegistry, IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    IContentStream GetContentStream();
    void SetContentStream(IContentStream stream);
    INativeImage GetImage();
    bool IsEmpty();
    int GetWidth();
    int GetHeight();
    void BeginPage();
    void SetPageIndex(int index);
    void EndPage();
    Stack<IMatrix> GetMatrixStack();
    void SetMatrixStack(Stack<IMatrix> stack);
    int GetDepth();
    IGraphicsObject GetGraphicsObject();
    IPathState GetPathState();
    IPathBuilder2 GetPathBuilder();
    IClipStack GetClipStack();
    ITextState GetTextState();
    void SaveState();
    void RestoreState();
    void Fill();
    void FillEvenOdd();
    void Stroke();
    void FillAndStroke();
    void FillAndStrokeEvenOdd();
    void CloseAndStroke();
    void CloseFillAndStroke();
    void CloseFillAndStrokeEvenOdd();
    void EndPath();
    void SetAntiAlias(bool enabled);
    void Clip();
    void ClipEvenOdd();
    void BeginText();
    void EndText();
    /// <summary>
    /// The six coefficients are passed as a to f in declaration order; IMatrixTransform2 declares
    /// the same order with doubles.
    /// </summary>
    void Transform(float a, float b, float c, float d, float e, float f);
    void BeginCompatibility();
    void EndCompatibility();
    void SetFillState(IStateProbe state);
    void SetStrokeState(IStateProbe state);
    /// <summary>
    /// The color argument is an IByteAccessor, which carries one byte through GetValue and
    /// SetValue.
    /// </summary>
    void SetColor(IStateProbe state, IByteAccessor color);
    void SetShading(IStateProbe state);
    void ClosePath();
    void Flush();
    void MoveTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void LineTo(float x, float y);
    void AddRect(float x, float y, float width, float height);
    void RenderNode(INodeView node, IRenderOptions options);
    void MoveText(float x, float y);
    void DrawImage(INativeImage image);
    void DrawImageMask(INativeImage image, IByteAccessor color);
    void ApplyState(IStateMachine state);
    void BeginMarkedContent(string tag);
    void EndMarkedContent();
}

/// <summary>
/// The values arrive as a List&lt;FormValue&gt;, a mutable collection, alongside the context and
/// the field they belong to.
/// </summary>
internal interface IFormDataWriter
{
    void Write(IFormContext context, IFormField field, List<FormValue> values);
}

/// <summary>
/// Three CreateTextStyle overloads build from either a path context or an explicit size and
/// FontStyle2, and the last also takes a ParagraphStyle.
/// </summary>
internal interface IShapeFactory2
{
    ITextStyle CreateTextStyle(IPathContext context, ITextStyle2 baseStyle);
    ITextStyle CreateTextStyle(float size, FontStyle2 style, ITextStyle2 baseStyle);
    ITextStyle CreateTextStyle(float size, FontStyle2 style, ITextStyle2 baseStyle, ParagraphStyle paragraphStyle);
    IContentVerifier GetContentVerifier();
    IItemLookup CreateLookup(string[] names, bool ignoreCase);
    ITextStyle2 DeriveStyle(ITextStyle2 style, IFontSource font, IFontSettings settings, IEncodingInfo encoding);
}

internal interface ITextMeasurer
{
    /// <summary>
    /// Both overloads return an array of TextLine; the second also takes a SizeF bounds.
    /// </summary>
    TextLine[] Measure(TextRun run);
    TextLine[] Measure(TextRun run, SizeF bounds);
}

/// <summary>
/// Is itself a mutable dictionary and node, enumerates as string-keyed IPdfNode pairs, and adds
/// typed getters for page entries. Because it lists both generic and non-generic IEnumerable,
/// implementers must supply both GetEnumerator forms.
/// </summary>
internal interface IResourceDictionary : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, IEnumerable
{
    /// <summary>
    /// The media, crop, bleed, trim and art box getters return IVectorMetrics, as do rotation, user
    /// unit, duration and tabs.
    /// </summary>
    IVectorMetrics GetMediaBox();
    IVectorMetrics GetCropBox();
    IVectorMetrics GetBleedBox();
    IVectorMetrics GetTrimBox();
    INodeList GetAnnotations();
    IStringValue GetTitle();
    IActivatable GetActions();
    IVectorMetrics GetArtBox();
    INodeList GetParent();
    IVectorSource GetContents();
    IPdfNode GetResourcesNode();
    IVectorSource GetThumbnail();
    IPdfNode GetGroup();
    IPdfNode GetMetadata();
    IPdfNode GetStructParents();
    IPdfNode GetPieceInfo();
    IVectorMetrics GetRotation();
    IVectorMetrics GetUserUnit();
    IActivatable GetAdditionalActions();
    IPdfNode GetTransition();
    IPdfNode GetContext();
    IVectorMetrics GetDuration();
    IVectorMetrics GetTabs();
    IActivatable GetBoxColorInfo();
    IActivatable GetSeparationInfo();
    void Invalidate();
}

/// <summary>
/// Values run 0 to 3, so default(DataType2) is UBYTE.
/// </summary>
internal enum DataType2 : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}

/// <summary>
/// Every reporting call takes the sender first, and the page-related ones take an IPageInfo last.
/// FileNotFoundException derives from IOException, so such an exception fits both
/// ReportFileNotFound and ReportIOError; which runs depends only on the method the caller picks.
/// </summary>
internal interface IErrorReporter2 : IErrorHandler
{
    void ReportFileNotFound(object sender, string path, FileNotFoundException exception, IPageInfo page);
    void ReportError(object sender, string message, Exception exception, IPageInfo page);
    void ReportIOError(object sender, string path, IOException exception, IPageInfo page);
    void ReportException(object sender, Exception exception);
    void ReportWarning(object sender, string message, Exception exception, IPageInfo page);
    void ReportPage(object sender, IPageInfo page);
    void ReportXmlError(object sender, XmlDocument document, string message, Exception exception);
    void ReportXmlWarning(object sender, XmlDocument document, string message);
    void ReportMessage(object sender, string message);
    void ReportCompleted(object sender);
    void ReportInfo(object sender, string message);
}

/// <summary>
/// GetOwner returns the same interface type, so a renderer can refer to an owner of its own kind.
/// </summary>
internal interface IPageRenderer3 : IResourceHandle, IDisposable, IRenderable
{
    IPageRenderer3 GetOwner();
    Document3 GetDocument();
    IStyleResolver3 GetStyleResolver();
    Element3 GetRootElement();
    ICssStyleDeclaration GetStyleDeclaration();
    bool IsDirty();
    void SetDirty(bool dirty);
    IDataReader GetReader();
    IViewport GetViewport();
    IViewport GetVisualViewport();
    IBitmapFactory GetBitmapFactory();
    /// <summary>
    /// Three RectangleF getters: GetBounds with a margin flag, GetContentBounds and GetPageBounds.
    /// </summary>
    RectangleF GetBounds(bool includeMargins);
    RectangleF GetContentBounds();
    RectangleF GetPageBounds();
    /// <summary>
    /// As out parameters, data and info must be assigned by implementations on every return path,
    /// including when false is returned.
    /// </summary>
    bool TryRender(ColorOptions options, IRasterOptions rasterOptions, out byte[] data, out RasterInfo info, CancellationToken cancellationToken);
    bool IsPrinting();
    void SetPrinting(bool printing);
}

internal interface IStreamProvider3
{
    Stream GetStream();
    /// <summary>
    /// Release names its target by an int id and takes a separate dispose flag.
    /// </summary>
    void Release(int id, bool dispose);
}

internal interface IOptionsHolder
{
    string GetName();
    void SetName(string name);
    /// <summary>
    /// Values are exchanged as a List&lt;string&gt;, a mutable reference type.
    /// </summary>
    List<string> GetValues();
    void SetValues(List<string> values);
    OptionsKind GetKind();
    void SetKind(OptionsKind kind);
}

internal interface IPointSource
{
    /// <summary>
    /// X and Y are floats, with GetCharacter declared between them.
    /// </summary>
    float GetX();
    char GetCharacter();
    float GetY();
}

internal interface IGeometryShape
{
    IByteAccessor GetColor();
    float GetHeight();
    void SetHeight(float height);
    /// <summary>
    /// AppendTo writes the shape into a caller-supplied IPathBuilder2 at the given x and y.
    /// </summary>
    void AppendTo(IPathBuilder2 path, float x, float y);
}

internal interface ICommittable2
{
    void Commit();
}

internal interface IInitializable
{
    void Initialize();
}

/// <summary>
/// Values run 0 to 2, so default(LicenseState) is NoVenture.
/// </summary>
internal enum LicenseState : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}

internal interface IAlgorithmSink
{
    void Accept(IAlgorithm algorithm);
}

internal interface IGenericProvider : IProviderBase, IValueReader
{
    /// <summary>
    /// Get&lt;T&gt; returns object, not T, so callers must cast the result; T carries no
    /// constraint.
    /// </summary>
    object Get<T>();
}

internal interface INamed3
{
    string GetDisplayName();
}

/// <summary>
/// Builds paths with begin and close, quadratic and Bezier curves, arcs, ellipses and rectangles,
/// and AddPath merges another builder under a matrix.
/// </summary>
internal interface IPathBuilder4
{
    ICapStyle GetMatrix();
    void SetMatrix(ICapStyle matrix);
    bool IsEmpty();
    object GetPath();
    void AddPath(IPathBuilder4 path, ITransformMatrix matrix);
    void BeginPath();
    void ClosePath();
    void Transform(ITransformMatrix matrix);
    void QuadraticCurveTo(float controlX, float controlY, float x, float y);
    void BezierCurveTo(float control1X, float control1Y, float control2X, float control2Y, float x, float y);
    void ArcTo(float x1, float y1, float x2, float y2, float radius);
    void Rect(float x, float y, float width, float height);
    /// <summary>
    /// Arc and Ellipse each come in two overloads, the longer adding an anticlockwise flag; angles
    /// are plain floats.
    /// </summary>
    void Arc(float x, float y, float radius, float startAngle, float endAngle);
    void Arc(float x, float y, float radius, float startAngle, float endAngle, bool anticlockwise);
    void Ellipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);
    void Ellipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool anticlockwise);
}

/// <summary>
/// Values run 0 to 6, so default(FillPattern) is HOLLOW.
/// </summary>
internal enum FillPattern : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}

/// <summary>
/// Any method with this exact four-argument signature returning IRenderVisitor converts to this
/// delegate.
/// </summary>
internal delegate IRenderVisitor ElementBuilder(ITypeResolver2 resolver, ITypeResolver3 context, IEnumerable<ITypeSerializer> serializers, int depth);

internal interface IAnnotationFactory : IFactoryBase
{
    IDomImplementation Create(BrowserWindow window);
}

/// <summary>
/// The class constraint limits T to reference types, matching what IResettable&lt;T&gt; receives;
/// three boolean get and set pairs follow.
/// </summary>
internal interface IFlagHolder3<T> : IResettable<T> where T : class
{
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
}

internal interface IBatchExecutor
{
    /// <summary>
    /// Items come as a BatchItem array, with a CancellationToken as the last argument.
    /// </summary>
    void Execute(IBatchContext context, BatchItem[] items, IRenderTarget2 target, CancellationToken cancellationToken);
}

/// <summary>
/// Every method returns IMatrixTransform2, so calls chain, for example x.SaveState().Transform(1,
/// 0, 0, 1, 10, 20).RestoreState().
/// </summary>
internal interface IMatrixTransform2 : IDocumentBuilder
{
    IMatrixTransform2 SaveState();
    IMatrixTransform2 RestoreState();
    IMatrixTransform2 Transform(double a, double b, double c, double d, double e, double f);
    IMatrixTransform2 SetLineWidth(double width);
    IMatrixTransform2 SetLineCap(LineCapStyle cap);
    IMatrixTransform2 SetLineJoin(LineJoinStyle join);
    IMatrixTransform2 SetMiterLimit(double limit);
    /// <summary>
    /// The dash pattern is a double array paired with a separate phase value.
    /// </summary>
    IMatrixTransform2 SetDash(double[] pattern, double phase);
    IMatrixTransform2 SetRenderingIntent(ColorRenderingIntent intent);
    IMatrixTransform2 SetFlatness(double flatness);
    IMatrixTransform2 SetGraphicsState(string name);
}

internal interface ITextFormatter3
{
    string ToUpper(string text);
    string Normalize(string text, bool trim, bool collapse);
    char ToUpper(char value);
    char Normalize(char value);
    /// <summary>
    /// Because buffer is passed by ref, the implementation can replace the caller's variable, or
    /// for a value type change it in place.
    /// </summary>
    void Append(char value, ref CharBuffer buffer);
}

/// <summary>
/// Write has three overloads taking a message, a message with an exception, or an exception alone;
/// Trace takes only a message.
/// </summary>
internal interface ILogWriter2
{
    void Write(string message);
    void Write(string message, Exception exception);
    void Write(Exception exception);
    void Trace(string message);
}

/// <summary>
/// CanDraw and Draw take the same surface and image; Draw adds integer Rectangle bounds.
/// </summary>
internal interface IImageDrawer : ITypeDescriptor
{
    bool CanDraw(IDrawingSurface surface, Image image);
    void Draw(IDrawingSurface surface, Image image, Rectangle bounds);
}

internal interface IConverter6
{
    IConvertedItem Convert(ISourceItem source);
}

internal interface IResourceLocator
{
    /// <summary>
    /// GetEntries and FindEntries both return arrays of ResourceEntry, the second filtered by a
    /// name; Open turns one entry into a PathSink.
    /// </summary>
    IResourceRoot GetRoot();
    ResourceEntry[] GetEntries();
    ResourceEntry[] FindEntries(string name);
    PathSink Open(ResourceEntry entry);
}

/// <summary>
/// Equals(object) has the signature of Object.Equals, so any implementing class already satisfies
/// it through the inherited public method unless it overrides; Clone returns untyped object.
/// </summary>
internal interface IObjectComparer
{
    object Clone();
    bool Equals(object obj);
}

internal interface IChangeNotifier
{
    void Subscribe(IChangeListener listener);
    void Unsubscribe(IChangeListener listener);
}

/// <summary>
/// Count, capacity and two segment arrays, one of them for free segments, make up its own members.
/// </summary>
internal interface IBufferedSource : IDocumentScope, IGraphicsState4, IDisposable
{
    int GetCount();
    int GetCapacity();
    BufferSegment[] GetSegments();
    BufferSegment[] GetFreeSegments();
}

internal interface IMarkupWriter
{
    void WriteStart(IStringFormatter formatter);
    void WriteEnd(IStringFormatter formatter);
    void WriteAttributes(IStringFormatter formatter);
    void WriteContent(IStringFormatter formatter);
    /// <summary>
    /// FormatRange takes a start and end int and returns a string; the other four members each take
    /// the formatter.
    /// </summary>
    string FormatRange(int start, int end);
}

internal interface ISchemaProvider : IRangedContainer, INodeTree
{
    AttributeMap<string, string> GetNamespaces();
    /// <summary>
    /// Pages are keyed by int, while namespaces and schemas are keyed by string.
    /// </summary>
    AttributeMap<int, IPageCollection> GetPages();
    AttributeMap<string, IMetadataSource> GetSchemas();
    List<IMetadataSource> GetSchemaList();
    List<IDocumentHost> GetHosts();
    IMetadataSource FindSchema(IMutableNode node);
}

/// <summary>
/// C# picks among these Visit overloads by the argument's compile-time type, not its runtime type.
/// </summary>
internal interface IElementVisitor2
{
    void Visit(RenderNode node);
    void Visit(TextRenderNode node);
    void Visit(ImageRenderNode node);
    void Visit(ScopeBuilder node);
    void Visit(GroupRenderNode node);
}

internal interface IStreamReader3
{
    bool IsAvailable();
    bool IsHidden();
    bool IsEncrypted();
    bool IsLoaded();
    object GetOwner();
    string GetPath();
    Stream GetStream();
}

/// <summary>
/// Peek reads at an offset without moving, and Advance moves by a count.
/// </summary>
internal interface ICharSource
{
    bool IsAtEnd();
    char Peek(int offset);
    void Advance(int count);
}

/// <summary>
/// Values start at 1, so default(MarkerStyle), which is 0, matches no named member.
/// </summary>
internal enum MarkerStyle : int
{
    DOT = 1,
    PLUS = 2,
    ASTERISK = 3,
    CIRCLE = 4,
    CROSS = 5,
}

internal interface IConverterFactory
{
    IConvertedDocument Convert(ISourceItem source);
}

internal interface IGraphicsContext22
{
    void SetSize(float width, float height);
    void Flush();
    /// <summary>
    /// Color components arrive as three floats here, while DrawText and DrawTextSpan take color as
    /// a string.
    /// </summary>
    void SetColor(float red, float green, float blue);
    void Save();
    void Restore();
    void SetOpacity(float opacity);
    void DrawText(IFontHandle font, string text, float size, FontStyle style, Block block, float width, string color);
    /// <summary>
    /// DrawTextSpan adds a link string, and DrawText adds a width.
    /// </summary>
    void DrawTextSpan(IFontHandle font, string text, float size, FontStyle style, Block block, string color, string link);
    void DrawGlyphs(float x, float y, GlyphRun run, string text);
}

internal interface IGlyphInfo
{
    char GetCharacter();
    ResourceEntry GetFont();
    GlyphAttributes GetAttributes();
    double GetAdvance();
    int GetCode();
    int GetIndex();
}

/// <summary>
/// Extends ICloneable, whose Clone returns object, so copies need a cast; the remaining members are
/// get and set pairs for stroke, fill, dash, clip and blending values, plus Reset.
/// </summary>
internal interface IPathState : IGeometryShape2, IObserverRegistry, ICloneable, IDisposable
{
    IMatrix GetTransform();
    ColorRenderingIntent GetRenderingIntent();
    void SetRenderingIntent(ColorRenderingIntent intent);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode mode);
    double GetFlatness();
    void SetFlatness(double flatness);
    LineCapStyle GetLineCap();
    void SetLineCap(LineCapStyle cap);
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle join);
    /// <summary>
    /// The dash array is a float array, which is mutable once returned.
    /// </summary>
    float[] GetDashArray();
    void SetDashArray(float[] dashArray);
    float GetDashPhase();
    void SetDashPhase(float phase);
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetSmoothness();
    void SetSmoothness(float smoothness);
    IEntryCollection GetEntries();
    void SetEntries(IEntryCollection entries);
    IPathBuilder2 GetClipPath();
    void SetClipPath(IPathBuilder2 path);
    IByteAccessor GetStrokeColor();
    void SetStrokeColor(IByteAccessor color);
    IByteAccessor GetFillColor();
    void SetFillColor(IByteAccessor color);
    IVectorMath2 GetStrokeColorSpace();
    void SetStrokeColorSpace(IVectorMath2 colorSpace);
    IVectorMath2 GetFillColorSpace();
    void SetFillColorSpace(IVectorMath2 colorSpace);
    IStateProbe GetContext();
    void SetContext(IStateProbe context);
    bool IsKnockout();
    void SetKnockout(bool knockout);
    void Reset();
}

internal interface IResourceHolder
{
    IResourceSet GetResourceSet();
}

/// <summary>
/// Log takes object[] without params, so callers must build the array explicitly; Log(a, b) does
/// not compile.
/// </summary>
[Exposed]
[DomName("Console")]
internal interface IConsoleLogger
{
    [DomName("log")]
    void Log(object[] args);
}

internal interface IDocumentSettings2
{
    string GetBaseUri();
    void Load(Stream stream);
    void Unload();
    IDocumentInfo GetInfo();
    void SetFontProvider(IFontProvider provider);
    bool IsLoaded();
    void SetCulture(CultureInfo culture);
    void SetIndex(INamedIndexed index);
    void AddEntry(CachedEntry entry);
    void SetCallback(IWarningCallback callback);
    /// <summary>
    /// Two SetCallback overloads differ only by callback interface type.
    /// </summary>
    void SetCallback(IProgressCallback callback);
    void RemoveEntry(CachedEntry entry);
}

/// <summary>
/// The value is one byte, so it ranges from 0 to 255; Clone returns the interface type, so no cast
/// is needed.
/// </summary>
internal interface IByteAccessor
{
    byte GetValue();
    void SetValue(byte value);
    IByteAccessor Clone();
}

internal interface IPathGeometry
{
    PointF GetStartPoint();
    float[] GetPoints();
    PathSegment GetSegment(int index);
    /// <summary>
    /// GraphicsPath is written with its full System.Drawing.Drawing2D name because only
    /// System.Drawing is imported here.
    /// </summary>
    System.Drawing.Drawing2D.GraphicsPath GetSegmentPath(int index);
    RectangleF GetBounds();
    RectangleF GetTightBounds();
    System.Drawing.Drawing2D.GraphicsPath GetPath();
    PointF GetCurrentPoint();
    PointF GetEndPoint();
    void SetCurrentPoint(PointF point);
    void Translate(float dx, float dy, bool relative);
    /// <summary>
    /// IsClosed, GetLength and GetFigureStart index by figure, and GetFigureCount gives how many
    /// figures there are.
    /// </summary>
    bool IsClosed(int figure);
    PathBounds GetPathBounds();
    float GetLength(int figure);
    System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
    int GetFigureStart(int figure);
    int GetFigureCount();
    int GetPointCount(int start, int end);
}

/// <summary>
/// Negate, Abs, Floor, Ceiling and Round return INumericValue, so they chain; the other members
/// convert to short, int, float or a string form.
/// </summary>
internal interface INumericValue
{
    short ToInt16();
    INumericValue Negate();
    INumericValue Abs();
    INumericValue Floor();
    int ToInt32();
    float ToSingle();
    string ToHex();
    string ToRoman();
    INumericValue Ceiling();
    string ToLetter();
    INumericValue Round();
}

internal interface IIndexedText
{
    string GetText(int index);
    string GetText(int index, bool upperCase);
}

internal interface IFlagCheck
{
    bool IsSet(int flag);
}

internal interface ISegmentMeasure
{
    bool IsEmpty();
    IContentHost GetSegment(int index);
    /// <summary>
    /// The result is a Tuple whose Item1 is an int and Item2 the IContentHost.
    /// </summary>
    Tuple<int, IContentHost> FindSegment(float position);
    float GetOffset(int index);
    float Measure(float position);
}

/// <summary>
/// Byte-backed with 25 members from 0 to 24, so default(CssDisplay) is Inline and None is 24, not
/// 0.
/// </summary>
internal enum CssDisplay : byte
{
    Inline = 0,
    Block = 1,
    ListItem = 2,
    Compact = 3,
    InlineBlock = 4,
    Table = 5,
    InlineTable = 6,
    TableRowGroup = 7,
    TableHeaderGroup = 8,
    TableFooterGroup = 9,
    TableRow = 10,
    TableColumnGroup = 11,
    TableColumn = 12,
    TableCell = 13,
    TableCaption = 14,
    Box = 15,
    InlineBox = 16,
    Flex = 17,
    WebKitFlex = 18,
    InlineFlex = 19,
    WebKitInlineFlex = 20,
    Contents = 21,
    Grid = 22,
    InlineGrid = 23,
    None = 24,
}

internal interface IDataOutputs
{
    /// <summary>
    /// Outputs has no setter, yet the returned List is mutable, so items can be added through it as
    /// well as through AddOutput.
    /// </summary>
    List<DraneZo.LowCode.IDataSource> Outputs { get; }

    void AddOutput(DraneZo.LowCode.IDataSource output);
}

internal interface IFlagged
{
    bool IsFlagged();
}

internal interface IColorFactory
{
    /// <summary>
    /// Color here is System.Drawing.Color, paired with a name.
    /// </summary>
    IReadableSource Create(string name, Color color);
}

internal interface IItemCollectionHolder
{
    List<ILinkedNode2> GetItems();
    void Add(ILinkedNode2 item);
    void Remove(ILinkedNode2 item);
    void Attach(IDrawingTarget target);
}

/// <summary>
/// ComVisible(true) from System.Runtime.InteropServices exposes this interface to COM; Size is an
/// unsigned 64-bit count.
/// </summary>
[ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ISliceable
{
    [DomName("size")]
    ulong Size { get; }

    [DomName("type")]
    string Type { get; }

    [DomName("slice")]
    ISliceable Slice(ulong start, ulong end, string contentType);
}

internal interface IPayloadHolder2
{
    byte[] Key();
    byte[] Iv();
    bool UsePadding();
    /// <summary>
    /// CipherMode is the System.Security.Cryptography enum; key and IV come back as byte arrays.
    /// </summary>
    CipherMode Mode();
    int Rounds();
}

internal interface IMeasurable2
{
    bool IsFixed();
    bool IsAuto();
    float GetValue();
}

internal interface IStringSource
{
    int GetLength();
    char GetChar(int index);
    /// <summary>
    /// Substring returns IStringSource, so results can be read with the same GetLength and GetChar
    /// calls.
    /// </summary>
    IStringSource Substring(int start, int length);
}

/// <summary>
/// Values run 0 to 25 with no gaps.
/// </summary>
internal enum RunProperty : int
{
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
/// Extends five interfaces and adds one getter, typed with the fully qualified DraneZo.XForm.
/// </summary>
internal interface IXFormHost : IDocumentNode4, IOperatorInfo, IPageContext, IResourcesHolder, IFormResources
{
    DraneZo.XForm GetXForm();
}

internal interface ITryResolver
{
    /// <summary>
    /// Handles are passed by ref, not out, so callers must assign them first, and an implementation
    /// may leave them unchanged.
    /// </summary>
    bool TryResolve(Element3 element, ref IHandleHolder handle);
    bool TryResolveForm(Element3 element, ref IFormElement formElement);
}

internal interface IPdfVisitor
{
    /// <summary>
    /// Path, line and shape sources map to RenderNode through Visit overloads; labels, images,
    /// expressions and roots use separately named methods.
    /// </summary>
    RenderNode Visit(IPathSource source);
    RenderNode Visit(ILineSource source);
    RenderNode Visit(IShapeSource source);
    ILabeledElement VisitLabel(ILabelSource source);
    ImageRenderNode VisitImage(IImageSource source);
    OutputNode VisitExpression(ExpressionBase2 expression);
    ScopeBuilder VisitRoot(DocumentRoot root);
    GroupRenderNode CreateGroup();
}

internal interface IMarkerFlag
{
    bool IsMarked();
}

/// <summary>
/// Values run 0 to 5, so default(ScalarStyle) is Any.
/// </summary>
internal enum ScalarStyle : int
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

internal interface IStreamContainer : IDocumentNode, IDisposable
{
    int GetLength();
    List<IPositioned> GetItems();
    IMutableDictionary GetDictionary();
    IPdfNode ReadObject();
    /// <summary>
    /// Unlike Stream.Read, Read takes an extra position argument; ReadObject's second overload
    /// seeks by offset and a SeekOrigin.
    /// </summary>
    int Read(byte[] buffer, int offset, int count, int position);
    IPdfNode ReadObject(long offset, SeekOrigin origin);
    /// <summary>
    /// Separate getters return a decoded stream and a raw stream.
    /// </summary>
    Stream GetDecodedStream();
    Stream GetRawStream();
}

internal interface IStreamWrapper : IDocumentNode, IDisposable
{
    IStreamReader GetDictionary();
}

/// <summary>
/// Sealed, with public fields and no constructor, so new ShapeMetrics() starts with all thirteen
/// fields at zero; counts are int and offsets long.
/// </summary>
internal sealed class ShapeMetrics
{
    public int Version;
    public long Offset;
    public int Count;
    public long Length;
    public long Start;
    public long End;
    public long Position;
    public long Capacity;
    public long Limit;
    public int Depth;
    public int Rows;
    public int Columns;
    public int Mode;
}

[ComVisible(true)]
[Exposed]
[DomName("XPathNSResolver")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IXPathNamespaceResolver
{
    [DomName("lookupNamespaceURI")]
    string LookupNamespaceURI(string prefix);
}

internal interface IPageStream : IEnabledBase, IDocumentScope, IGraphicsState4, IDisposable
{
    int GetPageIndex();
    void SetPageIndex(int index);
    IItemNode GetCurrentItem();
    void SetCurrentItem(IItemNode item);
    bool IsOpen();
    void SetOpen(bool open);
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    IItemNode GetLastItem();
    void SetLastItem(IItemNode item);
}

internal interface IResourceCatalog2
{
    IRuleResolver GetRuleResolver();
    IPageCollector GetPageCollector();
    ITextService GetTextService();
    IDocumentFactory GetDocumentFactory();
    IItemHolder2 GetItemHolder();
    IResourceResolver GetResourceResolver();
}

/// <summary>
/// Entries starts null until assigned, and as a non-generic Hashtable it stores keys and values as
/// object, so reads need casts.
/// </summary>
internal sealed class ResourceTable
{
    public Hashtable Entries;
}

internal interface INamedValue : IStreamSource2
{
    /// <summary>
    /// Adds one string key getter to IStreamSource2.
    /// </summary>
    string GetKey();
}
