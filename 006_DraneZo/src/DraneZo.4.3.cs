/*
 * Declares contracts, without implementations, for drawing state and graphics contexts, canvas
 * paths, text reading and measurement, document node trees, element lookup, and logging and error
 * reporting, along with small enums and delegates. Interfaces marked with BindingName, Scriptable,
 * ComVisible and ElementType attributes pair each member with the lower camel case name used on
 * the script side, such as moveTo or getOverrideStyle. Most other interfaces expose state through
 * explicit Get and Set method pairs rather than properties. Every enum gives each member an
 * explicit value, so reordering declarations never changes a stored or compared number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;

/// <summary>
/// Holds drawing attributes as Get and Set pairs. Because it extends ICloneable and IDisposable,
/// every implementation must provide both Clone and Dispose, and code that creates or clones a
/// state holds a disposable object.
/// </summary>
internal interface IDrawingState : ICloneableStream, hxw, ICloneable, IDisposable
{
    IMatrix GetClipPath();
    RenderingIntentKind GetTransform();
    void SetTransform(RenderingIntentKind value);
    BlendMode2 GetFont();
    void SetFont(BlendMode2 value);
    double GetLineWidth();
    void SetLineWidth(double value);
    fkl GetBrush();
    void SetBrush(fkl value);
    glz GetPen();
    void SetPen(glz value);
    float[] GetDashPattern();
    void SetDashPattern(float[] value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    float GetSkew();
    void SetSkew(float value);
    wnp GetColorSpace();
    void SetColorSpace(wnp value);
    IPathBuilder6 GetShadow();
    void SetShadow(IPathBuilder6 value);
    IByteCell GetStartCap();
    void SetStartCap(IByteCell value);
    IByteCell GetEndCap();
    void SetEndCap(IByteCell value);
    IDataProcessor GetBlendMode();
    void SetBlendMode(IDataProcessor value);
    IDataProcessor GetCompositeMode();
    void SetCompositeMode(IDataProcessor value);
    IOptionalFlags GetHintMode();
    void SetHintMode(IOptionalFlags value);
    bool GetAntialias();
    void SetAntialias(bool value);
    void Reset();
}

/// <summary>
/// Exposes its list through a getter and a setter, so a caller may swap in a whole new List
/// instance rather than edit the current one.
/// </summary>
internal interface IListHolder
{
    List<euj> GetItems();
    void SetItems(List<euj> items);
}

/// <summary>
/// Receives separate callbacks for a path being added and for a path being removed.
/// </summary>
internal interface IPathHandler
{
    void OnPathAdded(ljf path);
    void OnPathRemoved(ljf path);
}

/// <summary>
/// Combines layout metrics with a single Draw call that takes a style, a location and a size in
/// System.Drawing float units.
/// </summary>
internal interface IDrawable : ILayoutMetrics, hmn
{
    void Draw(RenderStyle style, PointF location, SizeF size);
}

/// <summary>
/// Window object that merges event dispatch, timers and host window roles, and is disposable
/// through IDisposable.
/// </summary>
internal interface IWindowContext : IWindow, IEventDispatcher, aqi, tym, ITimerHost, jey, IHostWindow, IDisposable
{
    /// <summary>
    /// Unlike the members below it, History carries no BindingName attribute.
    /// </summary>
    ILogSink3 History { get; }

    /// <summary>
    /// Bound to the script name "navigator", so script code reads it under that name rather than as
    /// Navigator2.
    /// </summary>
    [BindingName("navigator")]
    tvh Navigator2 { get; }

    [BindingName("console")]
    IConsole Console2 { get; }

    /// <summary>
    /// Bound to "postMessage" and takes any object as its message, so no payload type is fixed at
    /// this level.
    /// </summary>
    [BindingName("postMessage")]
    void PostMessage(object message);
}

/// <summary>
/// Read-only pixel block whose width, height and data binding names match the HTML canvas ImageData
/// object. Its dimensions are ulong, so they can never be negative.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Object)]
internal interface IImageData
{
    [BindingName("width")]
    ulong Width { get; }

    [BindingName("height")]
    ulong Height { get; }

    [BindingName("data")]
    aor Data { get; }
}

/// <summary>
/// Each position edge and the z-index are ints read and written separately, while Position is a
/// free string.
/// </summary>
internal interface IStyleValues
{
    int GetLeft();
    void SetLeft(int value);
    int GetTop();
    void SetTop(int value);
    int GetRight();
    void SetRight(int value);
    int GetBottom();
    void SetBottom(int value);
    int GetZIndex();
    void SetZIndex(int value);
    string GetPosition();
    void SetPosition(string value);
}

/// <summary>
/// Member names are in alphabetical order and numbered 0 through 12 in that order. An uninitialized
/// NodeKind2 field reads as Attribute, because Attribute is 0. Adding a member in its alphabetical
/// place would renumber every member after it.
/// </summary>
internal enum NodeKind2 : int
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

/// <summary>
/// Eight overloads built from four ways of choosing the element (attributes, selector, rule,
/// filter), each paired with a source given either as a string or as an IStreamProvider3.
/// </summary>
internal interface ITagBuilder
{
    CreatedElement CreateTag(ElementContext2 context, ElementAttributes attributes, string source);
    CreatedElement CreateTag(ElementContext2 context, ElementAttributes attributes, IStreamProvider3 source);
    CreatedElement CreateTag(ElementContext2 context, NodeSelector selector, string source);
    CreatedElement CreateTag(ElementContext2 context, NodeSelector selector, IStreamProvider3 source);
    CreatedElement CreateTag(ElementContext2 context, ElementRule rule, string source);
    CreatedElement CreateTag(ElementContext2 context, ElementRule rule, IStreamProvider3 source);
    CreatedElement CreateTag(ElementContext2 context, NodeFilter filter, string source);
    CreatedElement CreateTag(ElementContext2 context, NodeFilter filter, IStreamProvider3 source);
}

/// <summary>
/// Single-method sink for text.
/// </summary>
internal interface ITextSink2
{
    void WriteText(string text);
}

/// <summary>
/// Merges from a source using two dictionaries that share the same string keys and cam values.
/// </summary>
internal interface IResourceMerger
{
    [NoCopy(true)]
    void Merge(pa source, IDictionary<string, cam> first, IDictionary<string, cam> second);
}

/// <summary>
/// Exposes only setTransform to script, taking its matrix as one zzk argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Object)]
internal interface ICanvasTransform
{
    [BindingName("setTransform")]
    void SetTransform(zzk matrix);
}

/// <summary>
/// Parent and children are typed as INodeTree, but the first and last child getters return
/// IFontInfo2, so walking the tree through GetChildren and through the child getters yields
/// different types.
/// </summary>
internal interface INodeTree
{
    INode2 GetRoot();
    INodeTree GetParent();
    IFontInfo2 GetFirstChild();
    ISheetContainer GetSheets();
    List<INodeTree> GetChildren();
    IFontInfo2 GetLastChild();
}

/// <summary>
/// Seven FindElement overloads mirror seven FindElements overloads. Both sets locate their target
/// by a StreamHandle, a SessionConfig, or a path, with an optional query and an optional wip scope.
/// FindElement adds a trailing name and returns one CreatedElement, while FindElements returns a
/// qsq of StreamHandle.
/// </summary>
internal interface IElementFinder
{
    CreatedElement FindElement(StreamHandle handle, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(SessionConfig config, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(SessionConfig config, wip scope, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(string path, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(string path, wip scope, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(string path, string query, abme mode, OpenOptions options, string name);
    CreatedElement FindElement(string path, string query, wip scope, abme mode, OpenOptions options, string name);
    qsq<StreamHandle> FindElements(StreamHandle handle, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(SessionConfig config, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(SessionConfig config, wip scope, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(string path, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(string path, wip scope, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(string path, string query, abme mode, OpenOptions options);
    qsq<StreamHandle> FindElements(string path, string query, wip scope, abme mode, OpenOptions options);
}

internal interface IRenderTarget
{
    void Render(rgi target);
}

/// <summary>
/// Process is internal and abstract, so every concrete subclass must override it, and only types in
/// the same assembly can do so.
/// </summary>
internal abstract class ResourceBase3
{
    internal abstract void Process(ppc item, bool flag);
}

/// <summary>
/// Offers both int and long indexers so buffers past the int range stay addressable. CopyTo takes a
/// long count but returns an int.
/// </summary>
internal interface IByteBuffer : INumericSource2
{
    byte this[int index] { get; set; }

    byte this[long index] { get; set; }

    void Load(Stream stream);
    void Load(Stream stream, long offset, long count);
    int CopyTo(Stream stream, long offset, long count);
}

/// <summary>
/// GetRange takes a start and an end index, while the range fields are a start and a length. A
/// caller converting between the two must use end = start + length.
/// </summary>
internal interface IIndexedReader : ITextCursor
{
    int GetStart();
    void SetStart(int value);
    int GetLength2();
    void SetLength2(int value);
    int GetValueAt(int index);
    string GetRange(int start, int end);
}

internal interface IEmptyCheck
{
    bool IsEmpty();
}

internal interface ICountable
{
    int GetCount();
}

/// <summary>
/// NoTag is 0, so a default or unassigned TagKind means no tag.
/// </summary>
internal enum TagKind : int
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}

/// <summary>
/// Position and capacity are plain ints. WriteAll accepts any sequence of ITextStyleContext items.
/// </summary>
internal interface IStreamWriter2 : IContainer, ILayer, IDisposable, jfn
{
    int GetPosition2();
    void SetPosition(int value);
    int GetCapacity();
    void SetCapacity(int value);
    void WriteAll(IEnumerable<ITextStyleContext> items);
}

internal interface IKeyLookup
{
    IAsyncRenderer Lookup(string key);
}

internal delegate void MessageHandler(string message);

/// <summary>
/// Takes the input type first and the result type second. With no in or out modifiers, it cannot be
/// assigned to or from Func or Mapper even when the type arguments agree.
/// </summary>
internal delegate TResult Transformer<TInput, TResult>(TInput input);

/// <summary>
/// Large drawing context that combines path building, state saving, layers and font flags. Save and
/// Restore come as a pair, and PushLayer and PopLayer both take the layer argument.
/// </summary>
internal interface IGraphicsContext2
{
    IGraphicsState4 GetState();
    bool HasClip();
    IGraphicsState2 GetSavedState();
    RectangleF GetClipBounds();
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetMiterLimit();
    fsx GetStrokeStyle();
    void SetStrokeStyle(fsx style);
    bce GetFillStyle();
    wqt GetTextStyle();
    void SetTextStyle(wqt style);
    tqz GetAlignmentStyle();
    void SetAlignmentStyle(tqz style);
    char GetKey();
    void SetKey(char key);
    PointF GetCurrentPoint();
    void SetCurrentPoint(PointF point);
    PointF GetLastPoint();
    void SetLastPoint(PointF point);
    void BeginPath();
    void DrawPath(bool close, float[] points);
    void DrawPath(float[] points);
    void DrawText(string text);
    void Translate(float x, float y);
    /// <summary>
    /// GetImageData returns a BrushHandle2, the same type DrawImage takes, so captured image data
    /// can be drawn back. The copy flag is passed in by the caller.
    /// </summary>
    BrushHandle2 GetImageData(bool copy);
    void DrawImage(BrushHandle2 image, bool scale);
    void Save();
    void Restore();
    void ClosePath();
    void Fill();
    void Stroke();
    void Clip();
    void SetChar(char value);
    void Flush();
    void DrawGlyphs(bool fill, BorderStyle style);
    void DrawArc(float x, float y, bool largeArc, bool sweep);
    void DrawCircle(float x, float y, float radius, bool fill);
    void MoveTo(float x, float y);
    void DrawRect(float x, float y, float width, float height, bool fill);
    void DrawRoundRect(float x, float y, float width, float height, float radius, bool fill);
    void DrawPolyline(float[] points, bool fill);
    void DrawPolygon(float[] points, bool fill);
    void DrawWedge(float angle, int count, bool fill);
    void SetPixel(int color, float x, float y);
    void PutPixels(int x, int y, int width, byte[] pixels);
    void LineTo(float x, float y);
    /// <summary>
    /// Scale takes int factors while Translate takes floats, so a fractional scale such as 0.5
    /// cannot be passed through this member.
    /// </summary>
    void Scale(int x, int y);
    ypr GetFontInfo();
    TransformMatrix GetPaint();
    void SetPaint(TransformMatrix paint);
    void PushLayer(olr layer);
    void PopLayer(olr layer);
    int GetWidth();
    void SetWidth(int value);
    void SetDashes(float[] dashes);
    bool IsDashed();
    void SetDashed(bool value);
    bool IsFilled();
    void SetFilled(bool value);
    bool IsStroked();
    void SetStroked(bool value);
    bool IsBold();
    void SetBold(bool value);
    bool IsItalic();
    void SetItalic(bool value);
    bool IsUnderlined();
    void SetUnderlined(bool value);
    int GetWeight();
    void SetWeight(int value);
    bool IsVisible();
    void SetVisible(bool value);
    float GetSize();
    void SetSize(float value);
    float GetSpacing();
    void SetSpacing(float value);
    float GetLeading();
    void SetLeading(float value);
    float GetOffset();
    void SetOffset(float value);
}

/// <summary>
/// Reads text and bytes from one channel. The offset is a long, and the encoding is a settable
/// INamedEntry.
/// </summary>
internal interface ITextReader2 : IDisposable, IStreamChannel
{
    char ReadChar();
    int ReadChars(char[] buffer, int index, int count);
    int ReadBytes(byte[] buffer, int index, int count);
    byte ReadByte();
    /// <summary>
    /// Four Replace overloads: string pairs, parallel string arrays, single characters, each with
    /// an ignoreCase flag, and a parameterless form.
    /// </summary>
    string Replace(string oldValue, string newValue, bool ignoreCase);
    string Replace(string[] oldValues, string[] newValues, bool ignoreCase);
    string Replace(char oldChar, char newChar, bool ignoreCase);
    string Replace();
    string Peek(int count);
    byte[] ReadBlock(int count);
    char Peek();
    byte ReadNextByte();
    bool TryMatch(string text, bool ignoreCase);
    void SkipWhitespace();
    void Rewind();
    void Reset();
    void Close();
    Stream GetStream();
    INode2 GetSource();
    /// <summary>
    /// Returns the line, and reports through the out flag whether the end of the stream was
    /// reached.
    /// </summary>
    string ReadLine(out bool endOfStream);
    long GetOffset();
    void SetOffset(long offset);
    INamedEntry GetEncoding();
    void SetEncoding(INamedEntry encoding);
}

/// <summary>
/// Builds an ICanvasTransform from a surface, a raw byte array and a name.
/// </summary>
internal interface IViewFactory
{
    ICanvasTransform Create(IGraphicsSurface surface, byte[] data, string name);
}

/// <summary>
/// Adds positional access to a dictionary. The int indexer gets or sets a whole KeyValuePair, and
/// InsertAt and RemoveAt work by position rather than by key.
/// </summary>
internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void InsertAt(int index, TKey key, TValue value);
    void RemoveAt(int index);
}

internal interface IPageVisitor
{
    void VisitPage(DraneZo.Page page);
}

/// <summary>
/// Read-only view of a document's parts, plus an IsValid check.
/// </summary>
internal interface IDocumentModel
{
    HeaderBlock GetInfo();
    MemberKind GetKind();
    ProviderBase GetResources();
    bool IsValid();
    ListItem GetMetadata();
    LayoutInfo GetSettings();
}

/// <summary>
/// Binary operation on two doubles returning a double.
/// </summary>
internal interface IMathOperation
{
    double Compute(double left, double right);
}

/// <summary>
/// Binding names match the HTML canvas path methods. Arc and Ellipse each have two overloads bound
/// to the same script name, the longer one adding the anticlockwise flag.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Object)]
internal interface ICanvasPath
{
    [BindingName("closePath")]
    void ClosePath();

    [BindingName("moveTo")]
    void MoveTo(double x, double y);

    [BindingName("lineTo")]
    void LineTo(double x, double y);

    [BindingName("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);

    [BindingName("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

    [BindingName("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [BindingName("rect")]
    void Rect(double x, double y, double width, double height);

    [BindingName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [BindingName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    [BindingName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [BindingName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}

/// <summary>
/// Receives a start and end index together with the channel they belong to.
/// </summary>
internal interface IRangeHandler
{
    void HandleRange(int start, int end, ChannelBase channel);
}

/// <summary>
/// Any is 0, so an unassigned BlockKind reads as Any.
/// </summary>
internal enum BlockKind : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

/// <summary>
/// Extends a text cursor with indexed value access, a combine step on two objects, and an Assign
/// that writes a value over a start to end range of a target.
/// </summary>
internal interface IScalarSource : ITextCursor
{
    object GetValue(int index);
    object GetCurrent();
    ITextRange GetContext();
    IObjectAccessor GetScope();
    void SetEnabled(bool value);
    object GetItem(int index);
    string Combine(object left, object right);
    void Assign(object target, int start, int end, object value);
}

/// <summary>
/// Frame can be read and replaced, but the document is read-only here.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IFrameHost
{
    ujc GetFrame();
    void SetFrame(ujc frame);
    rfv GetDocument();
}

/// <summary>
/// Font metrics and text measurement. Min and max width are nullable floats, so a null means no
/// value was given, distinct from a width of 0.
/// </summary>
internal interface ITextMetrics2
{
    IHtmlHost GetHost();
    StyleInfo GetFontStyle();
    bool IsBold();
    bool IsItalic();
    ncx GetAlignment();
    float GetAscent();
    string GetFamily();
    float GetDescent();
    void SetDescent(float value);
    float GetUnderlinePosition();
    float GetCapHeight();
    float GetXHeight();
    float GetUnderlineThickness();
    float GetBaseline();
    float GetLineHeight();
    float GetLeading();
    float? GetMinWidth();
    float? GetMaxWidth();
    float GetAverageWidth();
    float GetCharWidth(char value);
    float GetTextWidth(string text);
    float GetTextWidth(string text, int start, int length);
    SizeF GetTextSize(string text);
    /// <summary>
    /// Kerning looks up a pair of ushort values, while GetSpacing takes a pair of ints.
    /// </summary>
    float GetKerning(ushort first, ushort second);
    float GetSpacing(int first, int second);
    List<IIndexedList> MeasureAll(List<IIndexedList> items);
}

internal interface ILocationInfo
{
    int GetLine();
    int GetColumn();
    string GetFileName();
    string GetSource();
}

/// <summary>
/// Backed by byte. Unknown is 0, and Extension is 255, the largest value a byte holds, which leaves
/// 12 through 254 unused.
/// </summary>
internal enum TokenKind2 : byte
{
    Unknown = 0,
    BooleanLiteral = 1,
    EOF = 2,
    Identifier = 3,
    Keyword = 4,
    NullLiteral = 5,
    NumericLiteral = 6,
    Punctuator = 7,
    StringLiteral = 8,
    RegularExpression = 9,
    Template = 10,
    BigIntLiteral = 11,
    Extension = 255,
}

internal interface IValueHolder3
{
    object GetValue();
    void SetValue(IValueSink value);
}

/// <summary>
/// Block is 0, so a default CommentKind reads as Block.
/// </summary>
internal enum CommentKind : int
{
    Block = 0,
    Line = 1,
}

/// <summary>
/// Declares the result type first and the input type second, the reverse of Transformer, so
/// Mapper&lt;int, string&gt; takes a string and returns an int.
/// </summary>
internal delegate TResult Mapper<TResult, TInput>(TInput input);

/// <summary>
/// Returns an instance together with its type, its base type and a QuoteStyle value.
/// </summary>
internal interface ITypeResolver3
{
    object GetInstance();
    Type GetType();
    Type GetBaseType();
    QuoteStyle GetMember();
}

/// <summary>
/// Fourteen properties numbered 0 through 13. Alignment is 0 and is what a default
/// ParagraphProperty holds.
/// </summary>
internal enum ParagraphProperty : int
{
    Alignment = 0,
    DefaultTabSize = 1,
    IsEastAsianLineBreakAllowed = 2,
    FontAlignment = 3,
    IsHangingPunctuationAllowed = 4,
    TextIdentation = 5,
    IsLatinLineBreakAllowed = 6,
    LeftMargin = 7,
    RightMargin = 8,
    RightToLeftFlowDirection = 9,
    DefaultRunProperties = 10,
    LineSpacing = 11,
    SpaceAfter = 12,
    SpaceBefore = 13,
}

internal interface IParagraphSource
{
    IList<gbn> GetParagraphs(teltavan source, bool deep);
}

/// <summary>
/// Binding names match the DOM StyleSheetList: length and item for indexed access, and IEnumerable
/// for foreach over the same sheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("StyleSheetList")]
[ElementType(ElementKind.Interface)]
internal interface IStyleSheetList : IEnumerable<IStyleSheet>, System.Collections.IEnumerable
{
    [BindingName("length")]
    int Length { get; }

    [BindingName("item")]
    IStyleSheet this[int index] { get; }
}

/// <summary>
/// Saves a document node through a writer, with DraneZo.SaveOptions passed in.
/// </summary>
internal interface IDocumentSaver2
{
    void Save(IStreamWriter3 writer, IDocumentNode2 document, DraneZo.SaveOptions options);
}

/// <summary>
/// Error and progress callbacks. Most take a sender, a message, an exception and an ILocationInfo.
/// The file-not-found and IO variants take the narrower exception types, and the XML callbacks pass
/// the XmlDocument with its path.
/// </summary>
internal interface IErrorSink : IEventSink
{
    void OnFileNotFound(object sender, string message, FileNotFoundException exception, ILocationInfo location);
    void OnError(object sender, string message, Exception exception, ILocationInfo location);
    void OnIOError(object sender, string message, IOException exception, ILocationInfo location);
    void OnException(object sender, Exception exception);
    void OnWarning(object sender, string message, Exception exception, ILocationInfo location);
    void OnInfo(object sender, ILocationInfo location);
    void OnXmlError(object sender, System.Xml.XmlDocument document, string path, Exception exception);
    void OnXmlLoaded(object sender, System.Xml.XmlDocument document, string path);
    void OnStart(object sender, string message);
    void OnEnd(object sender);
    void OnProgress(object sender, string message);
}

/// <summary>
/// Any is 0 and is what a default QuoteStyle holds. ITypeResolver3.GetMember returns this enum.
/// </summary>
internal enum QuoteStyle : int
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

/// <summary>
/// Uses WebRequest and HttpWebResponse from System.Net, which is why that namespace is imported,
/// and writes each of them to a Stream.
/// </summary>
internal interface IEscaper2
{
    string Escape(string value);
    void WriteRequest(WebRequest request, Stream stream);
    void WriteResponse(HttpWebResponse response, Stream stream);
}

/// <summary>
/// Binding names match the SVG conditional processing attributes, each exposed read-only as an ewm.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IConditionalAttributes
{
    [BindingName("requiredFeatures")]
    ewm RequiredFeatures { get; }

    [BindingName("requiredExtensions")]
    ewm RequiredExtensions { get; }

    [BindingName("systemLanguage")]
    ewm SystemLanguage { get; }
}

/// <summary>
/// The TransformMatrix property is typed as Spacing, not as the TransformMatrix type that
/// IGraphicsContext2 uses. GetBrush returns a System.Drawing.Brush.
/// </summary>
internal interface IRenderable2 : IShaderSupport, IResolvedType, IDisposable
{
    Spacing TransformMatrix { get; set; }

    Brush GetBrush();
}

internal interface ITextWriter2
{
    void WriteLine(string text);
    void Write(string text);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal delegate void NodeListHandler(IList<nqx> nodes, pvb observer);

/// <summary>
/// Enumerates as string keyed INode2 pairs. It also exposes the scope's functions, variables,
/// locals, labels, module, parent and strict flag.
/// </summary>
internal interface IScope : INameValueMap, INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    INamedValue GetTable();
    gbd GetFunctions();
    INumberValue GetVariables();
    nxc GetModule();
    zeo GetParent8();
    rzq GetLabels();
    INumberValue GetLocals();
    IFlag GetStrict();
}

/// <summary>
/// Bit flags that can be combined: Closer | Opener is 6. Undefined is 0, and
/// Enum.HasFlag(Undefined) is true for every value, so test for it with == instead.
/// </summary>
[Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Object)]
internal enum ElementFlags : int
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}

internal delegate void ValueChangedHandler2(object sender, rpk args);

internal interface IFilter
{
    bool Matches(qgy item);
}

/// <summary>
/// Node filter that also reports a 64-bit count.
/// </summary>
internal interface ICounter64 : INodeFilter
{
    long GetValue();
}

/// <summary>
/// BeginGroup and EndGroup come as a pair around grouped drawing. Font is passed both per
/// DrawString call and through SetFont.
/// </summary>
internal interface IPainter
{
    void DrawString(string text, cgb font, PointF location, float size);
    void DrawLink(string uri, IResolvedType source, IResolvedType target);
    void DrawImage(byte[] data, TileBuffer buffer, RectangleF bounds, sht options);
    void DrawShape(iqj shape);
    void BeginGroup();
    void ApplyFilter(NamespaceScope scope);
    void EndGroup();
    void Flush();
    void SetFont(cgb font);
}

/// <summary>
/// Start, Record and Stop, with Record taking one IMeasurement at a time.
/// </summary>
internal interface IRecorder
{
    void Start();
    void Record(IMeasurement measurement);
    void Stop();
}

/// <summary>
/// Declares a type test alongside read and write conversions keyed by the same Type.
/// </summary>
internal interface ITypeConverter
{
    bool CanConvert(Type type);
    object ConvertFrom(IOwnerContainer container, Type type);
    void ConvertTo(IVisitorHandler handler, object value, Type type);
}

/// <summary>
/// Leveled log calls that all take a sender and an ILocationInfo. LogErrorCode and LogEmergency
/// also carry an int code, and LogFormatted takes a format with one value.
/// </summary>
internal interface ILogSink4 : IEventSink
{
    void LogDebug(object sender, ILocationInfo location);
    void LogTrace(object sender, ILocationInfo location);
    void LogInfo(object sender, string message, ILocationInfo location);
    void LogNotice(object sender, string message, ILocationInfo location);
    void LogWarning(object sender, ILocationInfo location);
    void LogError(object sender, ILocationInfo location);
    void LogErrorCode(object sender, string message, int code, ILocationInfo location);
    void LogCritical(object sender, ILocationInfo location);
    void LogAlert(object sender, string message, ILocationInfo location);
    void LogEmergency(object sender, string message, int code, ILocationInfo location);
    void LogFormatted(object sender, string format, object value, int code, ILocationInfo location);
    void LogFlag(object sender, string message, bool flag, ILocationInfo location);
}

/// <summary>
/// T is covariant (out), so an IProducer&lt;string&gt; can be used where an IProducer&lt;object&gt;
/// is expected.
/// </summary>
internal interface IProducer<out T>
{
    T Produce();
}

/// <summary>
/// Position is an IRenderContext, separate from the PointF offset, and each has its own setter.
/// </summary>
internal interface IMovable : IGradientDefinition, IImageCore, IResolvedType, IDisposable
{
    IRenderContext GetPosition();
    void SetPosition(IRenderContext position);
    PointF GetOffset();
    void SetOffset(PointF offset);
}

/// <summary>
/// Binding name matches the DOM getOverrideStyle method, taking an element and a pseudo-element
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface IOverrideStyleProvider : IDocumentStyles
{
    [BindingName("getOverrideStyle")]
    ICSSStyleDeclaration GetOverrideStyle(DomElement element, string pseudoElement);
}

/// <summary>
/// Two overloads: one maps a single int, and the other maps a pair of ints to one int.
/// </summary>
internal interface IIntMapper
{
    int Map(int value);
    int Map(int first, int second);
}

/// <summary>
/// ReadInto takes the node by ref, so the callee can replace the caller's node reference and not
/// only change it. ReadChunk returns a long.
/// </summary>
internal interface IChunkReader
{
    long ReadChunk(IStreamWriter3 writer, INode2 node);
    void ReadInto(ITextReader2 reader, ref INode2 node);
}
