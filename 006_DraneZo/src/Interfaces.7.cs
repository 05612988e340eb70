/*
 * Declares internal contracts for a document and rendering model: context and canvas drawing,
 * string filtering, serialization, node lists and maps, pages, bitmap buffers, text metrics,
 * readers, fonts and option records. Several build on each other here: IIndexedStore extends
 * IFontSource, IPageNode hands out INodeList3 and IDocumentNode5 values, IDocumentContext2 exposes
 * an ICanvas2, and ILayoutBuilder takes an IScaleProvider. No member carries an implementation, so
 * signatures fix only argument and result types, ref and out parameters and inherited interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

/// <summary>
/// Style has both a setter and a getter, but theme, culture, name and tag have setters only, so
/// callers cannot read those back through this interface.
/// </summary>
internal interface IDocumentContext2
{
    void SetRenderer(RenderEngine renderer);
    RenderEngine GetRenderer();
    void SetStyle(IIndexSource style);
    IIndexSource GetStyle();
    void SetTheme(IIndexSource theme);
    LayoutInfo GetLayout();
    ICultureFormatter GetMetrics();
    ContextOptions GetOptions();
    bool IsReady();
    string GetDisplayName();
    void Reset();
    void Refresh();
    void SetCulture(CultureInfo culture);
    void Initialize();
    void BeginRender();
    void EndRender();
    void Flush();
    void SetName(string name);
    void Validate();
    void DrawLabel(int index, string text, string font, SizeF size);
    void Measure();
    void ArrangeLayout();
    void Paint();
    ICanvas2 GetCanvas();
    void Commit();
    void Rollback();
    void Close();
    void SetTag(object tag);
}

/// <summary>
/// String operations pair with char ones, Normalize with NormalizeChar and Format with FormatChar.
/// Format's two flags are named only first and second, so their effect must be read from each
/// implementation.
/// </summary>
internal interface IStringFilter
{
    string Normalize(string value);
    string Format(string value, bool first, bool second);
    char NormalizeChar(char value);
    char FormatChar(char value);
    /// <summary>
    /// Because the entry is passed by ref, an implementation can assign a new LookupEntry that the
    /// caller holds after the call.
    /// </summary>
    void WriteChar(char value, ref LookupEntry entry);
}

/// <summary>
/// Implementers must also supply the regular and bold font getters inherited from IFontSource
/// alongside the index array.
/// </summary>
internal interface IIndexedStore : IFontSource
{
    int[] GetIndices();
}

internal interface IUpdateSink
{
    void Accept(IVisitor3 visitor);
}

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IElementContainer2
{
    ElementCollection Elements
    {
        get;
    }
}

internal interface IStreamWriter2
{
    void WriteTo(Stream stream);
    void WriteToFile(string path);
    void WriteWithOptions(Stream stream, WriteOptions options);
}

/// <summary>
/// ToString is redeclared here, which any class already satisfies through its public
/// object.ToString.
/// </summary>
internal interface IDocumentNode5 : IPdfObject
{
    bool IsVisible();
    void SetVisible(bool visible);
    string GetRawText();
    string GetText();
    string GetKey();
    char GetCharAt(int index);
    bool HasIndex(int index);
    IStringFilter GetFilter();
    void SetFilter(IStringFilter filter);
    int GetDepth();
    IUintTable GetChildren();
    void Detach();
    string GetLabel();
    void SetLabel(string label);
    string ToString();
}

/// <summary>
/// Left, depth, quality and flags have getters without setters, while position and length can be
/// both read and set.
/// </summary>
internal interface IBitmapState
{
    IGraphicsState2 GetBrush();
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetLeft();
    int GetTop();
    void SetTop(int top);
    float GetScale();
    void SetScale(float scale);
    float GetOpacity();
    void SetOpacity(float opacity);
    int GetRotation();
    void SetRotation(int rotation);
    int GetStride();
    void SetStride(int stride);
    int GetDepth();
    int GetChannels();
    void SetChannels(int channels);
    int GetQuality();
    byte[] GetPixelData();
    void SetPixelData(byte[] data);
    PointF GetOffset();
    void SetOffset(PointF offset);
    PixelProvider GetProvider();
    float GetGamma();
    void SetGamma(float gamma);
    void SetCompression(CompressionSettings compression);
    ImageStream GetStream();
    int ReadInt(int offset);
    /// <summary>
    /// This overload returns nothing; the one below adds a count and a CompressionType and returns
    /// an int.
    /// </summary>
    void Write(byte[] data, int offset, bool flush);
    int Write(byte[] data, int offset, int count, CompressionType compression, bool flush);
    int GetPosition();
    int GetLength();
    int GetCapacity();
    void SetPosition(int position);
    void SetLength(int length);
    byte[] GetBuffer();
    byte[] ReadBytes(bool copy);
    byte[] ReadBytesChecked(bool copy, bool check);
    int GetFlags();
    void SetContext(object context);
    int ComputeChecksum(int seed);
}

internal interface IStateHolder5
{
    object GetState();
}

/// <summary>
/// Each option set comes in two forms: a Serialize method returning text and a Write overload
/// sending it to a TextWriter. The context is an IPositionable and the optional flag a bool;
/// SerializeTo and the last Write take SerializerSettings instead.
/// </summary>
internal interface ISerializer
{
    string Serialize(IDocumentNode4 node);
    string SerializeWithContext(IDocumentNode4 node, IPositionable context);
    string SerializeOptional(IDocumentNode4 node, bool optional);
    string SerializeFull(IDocumentNode4 node, IPositionable context, bool optional);
    string SerializeTo(IDocumentNode4 node, SerializerSettings settings);
    void Write(IDocumentNode4 node, TextWriter writer);
    void Write(IDocumentNode4 node, TextWriter writer, IPositionable context);
    void Write(IDocumentNode4 node, TextWriter writer, bool optional);
    void Write(IDocumentNode4 node, TextWriter writer, IPositionable context, bool optional);
    void Write(IDocumentNode4 node, TextWriter writer, SerializerSettings settings);
}

/// <summary>
/// The list is itself an IPdfObject and IDocumentNode, and Add takes any IPdfObject, so one list
/// can be added to another.
/// </summary>
internal interface INodeList3 : IPdfObject, IEnumerable<IPdfObject>, IEnumerable, IDocumentNode
{
    IPdfObject this[int index]
    {
        get;
        set;
    }
    int GetCount();
    void Add(IPdfObject item);
    void AddRange(IPdfObject[] items);
    /// <summary>
    /// The item comes before the index, the reverse of the argument order of List&lt;T&gt;.Insert.
    /// </summary>
    void Insert(IPdfObject item, int index);
    void Remove(IPdfObject item);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IPdfObject item);
    List<IPdfObject> ToList();
    List<IPdfObject> GetLabel();
    void SetLabel(List<IPdfObject> label);
}

internal interface IFilterFactory
{
    StreamFilter CreateFilter(Stream stream);
}

internal interface IScaleProvider
{
    double GetScaleFactor();
}

/// <summary>
/// Nodes reach upward through GetParent and hold IChainable members that SetMembers sets; Resolve
/// turns a factory and a chain into a ResolvedGroup.
/// </summary>
internal interface IGroupNode2 : IStateObserver
{
    ResolvedGroup Resolve(IObjectFactory2 factory, IChainable chain);
    IGroupNode2 GetParent();
    List<IChainable> GetMembers();
    void SetMembers(List<IChainable> members);
}

/// <summary>
/// Style and nonce are read-only here; times use DateTime and durations use TimeSpan.
/// </summary>
internal interface IOptionsRecord
{
    BorderStyle2 GetStyle();
    string GetOwner();
    void SetOwner(string owner);
    string GetHost();
    void SetHost(string host);
    string GetUser();
    void SetUser(string user);
    string GetPassword();
    void SetPassword(string password);
    string GetRealm();
    void SetRealm(string realm);
    string GetNonce();
    DateTime GetCreated();
    void SetCreated(DateTime created);
    TimeSpan GetAge();
    void SetAge(TimeSpan age);
    DateTime GetExpires();
    void SetExpires(DateTime expires);
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan timeout);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    string GetComment();
    void SetComment(string comment);
}

internal interface IPropertyMerger
{
    void Merge(ResourceContext context, IDictionary source, IDictionary target);
}

/// <summary>
/// Extending IDisposable lets a resource sit in a using statement; IsOpen and SetOpen expose the
/// open flag apart from disposal.
/// </summary>
internal interface IManagedResource : IStreamBase, INodeContainer, INode2, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}

internal interface IPermissionCheck
{
    bool IsAllowed(Permission permission);
}

internal interface IVisitor4
{
    void Visit(VisitTarget target);
}

internal interface IHeaderWriter
{
    void SetHeader(string header);
    void SetTrailer(string trailer);
}

/// <summary>
/// Segment count and capacity count are separate values; segments are reached by int index or all
/// at once as an IPdfObject array.
/// </summary>
internal interface ISegmentTable2
{
    int GetSegmentCount();
    int GetCapacityCount();
    Segment GetSegment(int index);
    bool TryGetSegment(int index, Segment segment);
    bool TrySetSegment(int index, Segment segment);
    bool RemoveSegment(int index);
    IPdfObject[] GetSegments();
}

internal interface IPageNode : IDualDataSource, IPdfObject
{
    INumericValue2 GetWidth();
    INumericValue2 GetHeight();
    IImageSource3 GetBox();
    INumericValue2 GetBleed();
    ITextLabel GetResources();
    IReferenceObject GetAnnotations();
    IPdfObject GetParent();
    INodeList3 GetFields();
    INodeList3 GetLinks();
    IReferenceObject GetForms();
    INodeList3 GetArticles();
    INamedNodeMap GetNames();
    INumericValue2 GetMediaBox();
    ITextLabel GetCropBox();
    INumericValue2 GetTrimBox();
    IDocumentNode5 GetContents();
    BorderStyle2 GetOutline();
    BorderStyle2 GetOutlineRoot();
    /// <summary>
    /// RenderPage takes a DraneZo.Document, a page number and a quality flag; RenderPageToStream
    /// takes a page number and a Stream yet still returns a Bitmap.
    /// </summary>
    Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool highQuality);
    Bitmap RenderPageToStream(int pageNumber, Stream stream);
    bool IsRotated();
    RotationInfo GetRotationInfo();
    bool HasContent();
    IPdfObject GetMetadata();
    Bitmap RenderThumbnail();
    bool HasResource(string name);
}

/// <summary>
/// Shares its whole base list with IStyledNode below, so both enumerate as pairs of string keys and
/// IPdfObject values.
/// </summary>
internal interface IResourceMap2 : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
    ITextLabel GetEntries();
    IPdfObject GetRoot();
    IReferenceObject GetNamedItems();
    IReferenceObject GetKeys();
    bool IsReadOnly();
    bool IsEmpty();
    IImageSource3 GetImageSource();
}

/// <summary>
/// Measurements come back as float except MeasureSize, which returns a SizeF.
/// </summary>
internal interface ITextMetrics3
{
    IStyleInfo GetFont();
    BrushInfo GetBrushInfo();
    bool IsBold();
    bool IsItalic();
    TextAlignment GetAlignment();
    float GetAscent();
    string GetFamilyName();
    float GetSize();
    void SetSize(float size);
    float GetLineSpacing();
    float GetDescent();
    float GetLeading();
    float GetKerning();
    float GetTracking();
    float GetBaseline();
    float GetUnderlinePosition();
    float GetStrikeoutPosition();
    float GetCharWidth(char value);
    float MeasureText(string text);
    float MeasureTextRange(string text, int start, int length);
    SizeF MeasureSize(string text);
    /// <summary>
    /// Kerning pairs are looked up by two ushort codes rather than chars, while GetGlyphAdvance
    /// takes both an int index and a char.
    /// </summary>
    float GetKernPair(ushort first, ushort second);
    float GetGlyphAdvance(int index, char value);
    List<GlyphRun> ApplyRuns(List<GlyphRun> runs);
}

internal interface IStringSetting
{
    void SetValue(string value);
    string GetValue();
}

internal interface IFlagCheck
{
    bool IsSet(int flag);
}

internal interface IAssetCollection
{
    ImageAsset[] GetImages();
    FontAsset[] GetFonts();
}

/// <summary>
/// Next and previous links are set one at a time, and no member here updates both sides of a link
/// together.
/// </summary>
internal interface ITreeNode2
{
    ITreeNode2 GetNext();
    void SetNext(ITreeNode2 next);
    ITreeNode2 GetPrevious();
    void SetPrevious(ITreeNode2 previous);
    void Accept(IVisitor visitor);
}

/// <summary>
/// BeginAsync, BeginExecute and BeginRun return IAsyncResult, while BeginOperation, ExecuteAsync,
/// Execute, Run and ExecuteList return IGraphicsState4.
/// </summary>
internal interface IDocumentOptions
{
    bool IsEnabled();
    IChannel this[string name]
    {
        get;
    }
    string GetName();
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsCached();
    void SetCached(bool cached);
    DraneZo.RenderingOptions GetRenderingOptions();
    void SetRenderingOptions(DraneZo.RenderingOptions options);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    bool IsCompressed();
    void SetCompressed(bool compressed);
    IGraphicsState4 BeginOperation(Criteria criteria, ICompositeNode node, IRegistry registry);
    /// <summary>
    /// Unlike BeginOperation, it also yields an OperationContext through an out parameter, the type
    /// that ExecuteList, BeginExecute, Execute, BeginRun and Run take.
    /// </summary>
    IGraphicsState4 BeginOperationOut(Criteria criteria, ICompositeNode node, IRegistry registry, out OperationContext context);
    IAsyncResult BeginAsync(Criteria criteria, IPdfObject target, IDocumentNodeMap map, IRegistry registry, IMatrix matrix);
    IGraphicsState4 ExecuteAsync(Criteria criteria, IPdfObject target, IDocumentNodeMap map, IRegistry registry, IMatrix matrix);
    IGraphicsState4 ExecuteList(List<IChannel> items, OperationContext context);
    /// <summary>
    /// Yields a List&lt;IChannel&gt;, the same type ExecuteList accepts.
    /// </summary>
    List<IChannel> CollectItems(IPdfObject target, IDocumentNode node);
    IAsyncResult BeginExecute(Criteria criteria, IPdfObject target, IDocumentNodeMap map, OperationContext context);
    IGraphicsState4 Execute(Criteria criteria, IPdfObject target, IDocumentNodeMap map, OperationContext context);
    IAsyncResult BeginRun(Criteria criteria, ICompositeNode node, OperationContext context);
    IGraphicsState4 Run(Criteria criteria, ICompositeNode node, OperationContext context);
}

internal interface IConverter4
{
    ConversionResult Convert(IDocumentNode5 node, bool deep);
    ConversionResult ConvertWithOptions(IDocumentNode5 node, bool deep, ConversionOptions options);
}

internal interface IProvider2
{
    ServiceEntry GetService();
}

/// <summary>
/// Both results come back in one Tuple, read through Item1 and Item2.
/// </summary>
internal interface IResolver4
{
    Tuple<string, IStringList> Resolve(string name, IScriptOptions options);
    bool CanResolve(IStringList names, IDocumentNode3 node);
}

internal interface ICounter3
{
    int GetCount();
    void SetCount(int count);
    double GetRatio();
}

/// <summary>
/// Pages, forms, annotations, outlines, links, images, fonts and shadings have their own set types,
/// while seven other getters share ObjectSet. GetHandler picks a VisitHandler by Type.
/// </summary>
internal interface IDocumentVisitor
{
    bool CanVisit(VisitContext context);
    PageSet GetPages();
    FormSet GetForms();
    AnnotationSet GetAnnotations();
    ObjectSet GetBoxes();
    ObjectSet GetBoxesAlt();
    OutlineSet GetOutlines();
    LinkSet GetLinks();
    ImageSet GetImages();
    FontSet GetFonts();
    ObjectSet GetColors();
    ObjectSet GetPatterns();
    ShadingSet GetShadings();
    ExecutionScope GetFunctions();
    ObjectSet GetMarkers();
    ObjectSet GetNotes();
    ObjectSet GetSignatures();
    Value GetStructure();
    IElementHost GetMetadata();
    void Accept(DocumentWalker walker);
    VisitHandler GetHandler(Type type);
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IImageDecoder2
{
    IPattern Decode(IDrawingSurface surface, byte[] data, string format);
}

/// <summary>
/// Handle&lt;T&gt; has no type constraint and returns object, so callers cast the result.
/// </summary>
internal interface IPayloadHandler : IEquatable2, IIndexedValues
{
    object Handle<T>();
    bool IsReady();
}

/// <summary>
/// The indexer takes a long while GetCount returns an int, and Add takes an IParagraphState while
/// Remove takes an int value.
/// </summary>
internal interface IIntegerSet
{
    int GetCount();
    IParagraphState this[long index]
    {
        get;
    }
    int[] ToArray();
    IParagraphState GetFirst();
    void Add(IParagraphState item);
    void Remove(int value);
    void Clear();
}

/// <summary>
/// Push and pop calls for Matrix values sit beside calls that draw text, grids, filled and bordered
/// rectangles, lines, image files and XML documents.
/// </summary>
internal interface ICanvas2
{
    void DrawTransformed(Matrix matrix, SizeF size, RectangleF bounds);
    void DrawTransformedArray(Matrix[] matrices, SizeF size, RectangleF bounds);
    void BeginCanvas();
    void PushMatrices(Matrix[] matrices);
    void PushMatrix(Matrix matrix);
    void PopMatrix();
    void DrawText(string text, string fontName, int fontSize, string style, int alignment, Color color);
    /// <summary>
    /// Cells arrive as a jagged int array, so rows may differ in length.
    /// </summary>
    void DrawGrid(int x, int y, int width, int height, int[][] cells, string title);
    void FillRect(Rectangle rectangle);
    void FillRectWithBrush(Rectangle rectangle, Brush brush);
    void DrawBorder(Rectangle rectangle, BorderSide left, BorderSide top, BorderSide right, BorderSide bottom);
    void DrawLine(Point start, Point end, int width, Color color, LineDash dash);
    void DrawImageFile(string path, Rectangle rectangle);
    void DrawXmlDocument(XmlDocument document, Rectangle rectangle);
}

internal interface ILayoutBuilder
{
    List<LayoutBox> BuildLayout(List<IRenderStyle> styles, IScaleProvider scale);
}

internal interface IFontSource
{
    IFormulaEvaluator GetRegularFont();
    IFormulaEvaluator GetBoldFont();
}

internal interface IStyledNode : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
    ITextLabel GetStyles();
    IResourceNode GetSettings();
    IOptionsRecord GetOptions();
}

internal interface IStreamSource4
{
    Stream OpenStream(string name);
    bool IsAvailable();
}

/// <summary>
/// Extends ISeekableStream and IDisposable. Peek has two overloads: no argument returns a char, an
/// int count returns a string.
/// </summary>
internal interface ITextReader : IDisposable, ISeekableStream
{
    char ReadChar();
    int ReadChars(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    string ReplaceText(string oldValue, string newValue, bool ignoreCase);
    string ReplaceTexts(string[] oldValues, string[] newValues, bool ignoreCase);
    string ReplaceChars(char oldValue, char newValue, bool ignoreCase);
    string ReadAll();
    StringBuilder ReadBuilder();
    string Peek(int count);
    byte[] ReadByteArray(int count);
    char Peek();
    byte PeekByte();
    bool StartsWith(string value);
    void SkipWhitespace();
    void SkipLine();
    void MarkPosition();
    void ResetPosition();
    Stream GetStream();
    IPdfObject GetNode();
    /// <summary>
    /// Returns the token and reports through isQuoted, as a second result, whether it was quoted.
    /// </summary>
    string ReadToken(out bool isQuoted);
    long GetOffset();
    void SetOffset(long offset);
}

internal interface IRenderSink2
{
    void Render(RenderTarget target, Clip clip, List<RenderItem> items);
}

/// <summary>
/// Entries come back in a SortedDictionary, so enumeration follows key order.
/// </summary>
internal interface IFontRegistry
{
    SortedDictionary<string, FontCatalog.Entry> GetEntries();
    FontProvider GetProvider();
}

internal interface IFilterCheck
{
    bool Matches(FilterTarget target);
}

internal interface IBuilderHost : IBuilderSource, IHostBase
{
    NodeBuilder CreateBuilder(BuilderOptions options);
    NodeReader CreateReader(NodeFormat format);
    NodeWriter CreateWriter(NodeFormat format);
    IConsoleWriter GetServiceObject(IServiceProvider provider);
}

internal interface IDisposableHost
{
    void Release();
}
