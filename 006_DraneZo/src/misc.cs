/*
 * Declares contracts and plain data shapes for a document-processing program: interfaces for
 * outline trees, page rendering, graphics state, streams, compression, text storage and XML
 * namespaces, plus enums, delegates and three field-only classes. No method here has a body, so
 * nothing in the file runs on its own, and behaviour, shared state and call order come from the
 * types that implement these interfaces. Every enum member carries an explicit number, so its
 * underlying integer value stays fixed however the members are ordered. Several interfaces inherit
 * IDisposable, so their implementations can be released with a using statement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Text.RegularExpressions;

/// <summary>
/// Root and selection each have a get/set pair. GetPending returns a LinkedList&lt;OutlineItem&gt;,
/// which inserts and removes at either end in constant time. GetChildren returns ActionBase items
/// rather than OutlineItem.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind(ApiLevel.Level1)]
internal interface IOutlineTree : IOutlineBase
{
    OutlineItem GetRoot();
    void SetRoot(OutlineItem item);
    OutlineItem GetSelected();
    void SetSelected(OutlineItem item);
    System.Collections.Generic.List<ActionBase> GetChildren();
    System.Collections.Generic.LinkedList<OutlineItem> GetPending();
    bool HasTitle(string title);
}
/// <summary>
/// FontProgramType is both what GetMetadata returns and what GetResourceLookup takes, so the first
/// result can be passed straight to the second. Title, author and subject are read-write. Page
/// size, media box and page count have no setters here. GetPageSize and GetMediaBox both return
/// PageSize.
/// </summary>
internal interface IDocumentContext3
{
    FontProgramType GetMetadata();
    string GetAuthor();
    void SetAuthor(string author);
    ViewSettings GetViewSettings();
    string GetTitle();
    void SetTitle(string title);
    string GetSubject();
    void SetSubject(string subject);
    PageSize GetPageSize();
    PageSize GetMediaBox();
    int GetPageCount();
    ColorSpace GetColorSpace();
    IHandleTable GetFontSet();
    ImageSource GetImageSource();
    FontProgram GetPageItem();
    IStreamWriter3 GetStreamSource();
    FontNameParser GetResourceLookup(FontProgramType type);
}
/// <summary>
/// Any method taking two strings and returning bool fits this delegate, for example the lambda (a,
/// b) =&gt; a == b.
/// </summary>
internal delegate bool NamePredicate(string first, string second);
/// <summary>
/// GetPageScales returns a plain double array, and the type does not bind the array's length to any
/// page count.
/// </summary>
internal interface IPageProvider : IPageCollection
{
    IPdfPageRenderer GetRenderer();
    double[] GetPageScales();
}
/// <summary>
/// An interface's base list may hold only interfaces, so IRenderable and IDocumentNode are
/// interfaces, and an implementer must supply their members as well. RenderPage and RenderPageImage
/// both take a Document and a page index and return a System.Drawing.Bitmap, which implements
/// IDisposable. RenderPage also takes a bool flag. IsReady and IsCancelled report status as plain
/// bools with no change notification.
/// </summary>
internal interface IPdfPageRenderer : IRenderable, IDocumentNode
{
    AnnotationList GetLeftMargin();
    AnnotationList GetRightMargin();
    ISampleSource GetDrawingContext();
    AnnotationList GetOrigin();
    ITextNode GetScale();
    IFlagged GetDimension();
    IDocumentNode GetParent();
    IElementList GetPageBounds();
    IElementList GetCropBounds();
    IFlagged GetViewport();
    IElementList GetRotatedBox();
    IFieldCollection GetMarker();
    AnnotationList GetBaseline();
    ITextNode GetScaleFactor();
    AnnotationList GetBottomMargin();
    ITextRun GetRenderOptions();
    IPdfDictionary2 GetStartMarker();
    IPdfDictionary2 GetEndMarker();
    System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageIndex, bool flag);
    System.Drawing.Bitmap RenderPageImage(DraneZo.Document document, int pageIndex);
    bool IsReady();
    IPageCollection GetPageProvider();
    bool IsCancelled();
    IDocumentNode GetSourceNode();
    System.Drawing.Bitmap GetPreview();
    bool CanRender(string name);
}
/// <summary>
/// Resolve&lt;T&gt; returns object rather than T, so callers must cast, as in
/// (Foo)resolver.Resolve&lt;Foo&gt;(). A non-null result of the wrong type makes that cast throw
/// InvalidCastException at run time.
/// </summary>
internal interface IServiceResolver : IInjectable, IConfigurable2
{
    object Resolve<T>();
}
internal interface IQueryHandler : IQueryBase
{
    QueryResult Handle(QueryRequest request);
}
internal interface IStyleProvider2
{
    StyleSheet2 GetStyle();
}
/// <summary>
/// GetColumn and GetRow each take one int index. HasCell also takes a single index rather than a
/// row and column pair.
/// </summary>
internal interface ITableLayout
{
    IPageContent2 GetColumn(int index);
    IPageContent2 GetRow(int index);
    bool HasCell(int index);
    IPageContent2 GetBounds();
    AnnotationList GetOrigin();
}
internal interface ITextFormatter
{
    string Format(System.Text.StringBuilder builder);
}
/// <summary>
/// Any is 0, so a field of this type that is never assigned reads as Any.
/// </summary>
internal enum TextFlowMode
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
/// <summary>
/// ActionHandler and ProgressCallback have the same shape: no arguments, void return. As separate
/// delegate types, an instance of one cannot be assigned to a variable of the other without
/// wrapping it.
/// </summary>
internal delegate void ActionHandler();
/// <summary>
/// FindEntry returns a single ICodeTable for a name, while FindNodes returns a list of Node2 for a
/// name.
/// </summary>
internal interface IResourceCatalog
{
    string[] GetNames();
    System.Collections.Generic.IEnumerable<ICodeTable> GetEntries();
    ICodeTable FindEntry(string name);
    Node2 GetRootNode();
    System.Collections.Generic.List<Node2> FindNodes(string name);
}
/// <summary>
/// Length, offset, position and end offset are long, so they can exceed int.MaxValue
/// (2,147,483,647). GetRange, however, takes its start and count as int.
/// </summary>
internal interface IPositionTracker : IDocumentNode, IDataSource
{
    long GetLength();
    void SetLength(long length);
    long GetOffset();
    void SetOffset(long offset);
    long GetPosition();
    Buffer GetBuffer();
    bool IsEmpty();
    IPdfDictionary2 GetStartMarker();
    long GetEndOffset();
    IElementNode2 GetRange(int start, int count);
    IPdfDictionary2 GetCurrentMarker();
    void SetCurrentMarker(IPdfDictionary2 marker);
    void Reset();
}
internal interface IChunkWriter
{
    void WriteChunk(IContainerNode node);
}
/// <summary>
/// None of the five lifecycle methods returns a value, and nothing here reports the current state.
/// Callers cannot learn from this interface alone whether a call took effect.
/// </summary>
internal interface IStateController
{
    void Start();
    void Stop();
    void Pause();
    void Resume();
    void Reset();
}
internal interface IPatternMatcher
{
    bool Match(ITextRun run, Operand[] operands, Context context, Options5 options);
}
internal interface IHasCompleted
{
    bool IsCompleted();
}
internal interface IDocumentServices
{
    DocumentConfig GetSettings();
    Logger GetLogger();
    Cache GetCache();
    bool IsEnabled();
    Factory GetFactory();
    Resolver GetResolver();
}
/// <summary>
/// Scale returns an IMatrix2, so calls chain, as in m.Scale(2f).GetValue(). GetCell and GetSample
/// both take the row first, then the column.
/// </summary>
internal interface IMatrix2
{
    string GetName();
    IMatrix2 Scale(float factor);
    float GetValue();
    float GetCell(int row, int column);
    float GetSample(int row, int column);
}
internal interface IDistanceMetric<T>
{
    Sequence2<T> GetSequence();
    double Distance(Sample<T> first, Sample<T> second);
}
/// <summary>
/// The constraint where TRegistrationType : T makes the compiler reject any type argument that does
/// not derive from or implement T. For example, InsteadOf&lt;string&gt;() on an
/// IInsteadOfBinding&lt;System.IO.Stream&gt; does not compile.
/// </summary>
internal interface IInsteadOfBinding<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}
internal delegate void ProgressCallback();
/// <summary>
/// ByteStream appears in an interface base list, so it is an interface, and implementers must also
/// provide Dispose. GetPadding returns an immutable Tuple&lt;float, float&gt; read through Item1
/// and Item2. Changing the padding therefore means building a new tuple and passing it to
/// SetPadding.
/// </summary>
internal interface ILineSpacing : IQuerySession, ByteStream, System.IDisposable
{
    float GetSpacing();
    void SetSpacing(float spacing);
    System.Tuple<float, float> GetPadding();
    void SetPadding(System.Tuple<float, float> padding);
}
internal delegate void ResultHandler(object sender, ChangeArgs args);
internal enum TextBlockKind
{
    Block = 0,
    Line = 1,
}
/// <summary>
/// The size parameter is out, so the language requires every implementation to assign it on each
/// return path. Callers get a defined SizeF even when TryGetSize returns false.
/// </summary>
internal interface IShapeFactory2
{
    Glyph CreateShape(System.Drawing.Color color, IPageRenderer2 renderer, float size);
    bool TryGetSize(out System.Drawing.SizeF size);
}
internal interface IMargins
{
    float GetTop();
    float GetBottom();
    float GetLeft();
    float GetRight();
}
/// <summary>
/// GetValueType and GetDeclaredType both return System.Type, which lets a value's run-time type be
/// compared with its declared one. GetStyle uses the ScalarStyle enum declared later in this file.
/// </summary>
internal interface IScalarInfo
{
    object GetValue();
    System.Type GetValueType();
    System.Type GetDeclaredType();
    ScalarStyle GetStyle();
}
/// <summary>
/// The two Write overloads differ only in taking an open Stream or a path string as the target.
/// </summary>
internal interface IContentWriter
{
    void Write(Destination destination, System.IO.Stream stream);
    void Write(Destination destination, string path);
}
internal interface IDrawingSurface
{
    Canvas GetCanvas();
    void DrawText(TextLayout2 layout, double x, double y, string text, double width, double height);
    void DrawShape(ShapeData shape);
    void DrawPath(IShadowSettings settings);
    DrawState GetState();
}
/// <summary>
/// Default is 0, the value an unassigned field of this type holds.
/// </summary>
internal enum ImageKind
{
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}
/// <summary>
/// Bind, SetWidth and SetHeight have the same signatures as in IBoxMetrics. A class implementing
/// both interfaces can therefore satisfy each pair with one public method, unless it uses explicit
/// implementation. GetOffset has no matching setter.
/// </summary>
internal interface IBoxLayout
{
    void Bind(IRenderSettings settings, IUnitConverter converter);
    void SetWidth(double width);
    void SetHeight(double height);
    void SetSource(IRenderSettings settings);
    double GetOffset();
    void SetLeft(double left);
    double GetLeft();
    void SetTop(double top);
    double GetTop();
    void SetRight(double right);
    double GetRight();
    void SetBottom(double bottom);
    double GetBottom();
}
/// <summary>
/// TryGetValue takes its value by ref, not out, so the caller must assign the variable first, as in
/// string v = null; store.TryGetValue(name, ref v). The implementation is not required to assign
/// it.
/// </summary>
internal interface ITextStore
{
    KeyProvider GetKeyProvider();
    string EncodeBytes(byte[] data, TextEncoding encoding, string key);
    string DecodeBytes(byte[] data, TextEncoding encoding, string key);
    bool TryGetValue(string name, ref string value);
    void SetValue(string name, string value);
    string ReadText(System.IO.Stream stream, string name);
    void WriteText(System.IO.Stream stream, string text);
    string FormatRange(int start, int length);
    string ReadContent(System.IO.Stream stream, string name);
    string GenerateId();
}
/// <summary>
/// Public fields and no constructor: Items and Values stay null, and the numeric fields stay zero,
/// until a caller sets them. Offset, Start and End are long, while Index and Length are int.
/// </summary>
internal sealed class SegmentInfo
{
    public int Index;
    public long Offset;
    public int Length;
    public System.Collections.Generic.List<int> Items;
    public int[] Values;
    public long Start;
    public long End;
}
/// <summary>
/// Each Description string equals its member's name. Code that reads the attribute through
/// reflection or TypeDescriptor therefore gets the same text that ToString() returns.
/// </summary>
[DebugInfo]
internal enum TokenKind
{
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,
    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,
    [System.ComponentModel.Description("Character")]
    Character = 2,
    [System.ComponentModel.Description("Comment")]
    Comment = 3,
    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,
    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,
    [System.ComponentModel.Description("EOF")]
    EOF = 6,
}
/// <summary>
/// Values run without gaps from 0 to 25, so (RunProperty)n is a named member for any n in that
/// range.
/// </summary>
internal enum RunProperty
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
internal interface IFlushable
{
    void Flush();
}
internal interface ICommittable
{
    void Commit();
}
/// <summary>
/// This shares its base interfaces with ILineSpacing and IContentStream. Enabled and Visible are
/// separate bools, and neither setter takes or returns the other.
/// </summary>
internal interface IFlagHolder : IQuerySession, ByteStream, System.IDisposable
{
    bool GetEnabled();
    void SetEnabled(bool enabled);
    bool GetVisible();
    void SetVisible(bool visible);
}
/// <summary>
/// Any is 0, so an unassigned ScalarStyle reads as Any rather than Plain.
/// </summary>
internal enum ScalarStyle
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}
/// <summary>
/// BeginRender returns an IDisposable, and both Render overloads take an IDisposable context as
/// their first parameter, the same type. The second overload adds a DomElement array ahead of the
/// specs. Cancelling the source of the CancellationToken signals a request to stop rendering.
/// </summary>
internal interface IRenderer2
{
    System.IDisposable BeginRender();
    void Render(System.IDisposable context, IGraphicsContext2 graphics, System.Threading.CancellationToken cancellationToken, ElementSpec[] specs);
    void Render(System.IDisposable context, IGraphicsContext2 graphics, System.Threading.CancellationToken cancellationToken, DomElement[] elements, ElementSpec[] specs);
}
/// <summary>
/// codePoint is an int, so it can hold Unicode values above U+FFFF, such as 0x1F600, which a single
/// char cannot.
/// </summary>
internal interface IPageLookup
{
    JoiningType GetJoiningType(int codePoint);
}
internal interface IHandlerRegistry
{
    void SetHandler(IDocumentInfo info, bool enabled);
    void RemoveHandler(IDocumentInfo info);
    void AddHandler(IDocumentInfo info);
    void Clear();
}
/// <summary>
/// Payload is null until assigned. Because it is an array field, any holder of this object can
/// change its bytes in place.
/// </summary>
internal sealed class RawPayload
{
    public byte[] Payload;
}
internal interface IKeyFactory
{
    Key CreateKey(KeyInfo info);
    Cipher CreateCipher(KeyInfo info);
}
/// <summary>
/// EncryptionStrength and CipherStrength have the same members and values but are distinct types,
/// so converting needs a cast. (CipherStrength)EncryptionStrength.RC4_128 yields
/// CipherStrength.RC4_128, because both equal 1.
/// </summary>
internal enum EncryptionStrength
{
    RC4_40 = 0,
    RC4_128 = 1,
}
/// <summary>
/// Most style settings come in get/set pairs. GetLineWidth and GetLeading have no setter in this
/// interface.
/// </summary>
internal interface IPdfGraphicsState2
{
    string GetFontName();
    void SetFontName(string name);
    string GetFontFamily();
    void SetFontFamily(string family);
    string GetLanguage();
    void SetLanguage(string language);
    void SetFillColor(TextAlignment color);
    Element3 AddRectangle(float x, float y, float width, float height, float radiusX, float radiusY, Rect bounds);
    Element3 AddLine(float length, Rect bounds, bool closed);
    Element3 AddCurve(float x, float y, Rect bounds, bool closed);
    Element3 AddText(float x, float y, string text, Rect bounds);
    void SetNamedColor(string name, Rect value);
    Element3 AddImage(string path, float x, float y, IObjectFactory factory);
    Element3 AddImage(string path, IObjectFactory factory);
    /// <summary>
    /// The AddArc overloads differ by taking either one radius or a separate width and height.
    /// </summary>
    Element3 AddArc(float x, float y, float radius);
    Element3 AddArc(float x, float y, float width, float height);
    void ApplyTransform(Matrix2.MatrixData matrix);
    void Append(Operator2 op);
    void AppendAll(System.Collections.Generic.List<Element3> elements);
    Element3 Insert(Position position, Element3 element);
    Element3 Group(System.Collections.Generic.IList<Element3> elements);
    Element3 Merge(System.Collections.Generic.IList<Element3> elements);
    Element3 Find(string name);
    void Remove(Element3 element);
    Rect GetColor(string name);
    System.Collections.Generic.IDictionary<string, Rect> GetColors();
    Matrix2 GetMatrix();
    Matrix2.MatrixData GetTransform();
    Paint GetBrush();
    int GetCount();
    void SetIndex(int index);
    System.Collections.Generic.List<Element3> GetElements();
    Font3 GetFont();
    int GetIndex();
    TextMetrics GetTextMetrics();
    float GetLeading();
    /// <summary>
    /// System.Drawing.FontStyle is a flags enum, so GetFontStyle and GetStyle can return
    /// combinations such as Bold | Italic, value 3.
    /// </summary>
    System.Drawing.FontStyle GetFontStyle();
    void ClearFlags();
    bool IsBold();
    void SetBold(bool value);
    bool IsItalic();
    void SetItalic(bool value);
    bool IsStrikeout();
    void SetStrikeout(bool value);
    bool IsUnderline();
    void SetUnderline(bool value);
    bool IsOutlined();
    void SetOutlined(bool value);
    bool IsFilled();
    void SetFilled(bool value);
    bool IsEvenOdd();
    bool IsClipped();
    void SetClipped(bool value);
    /// <summary>
    /// Save takes no argument and returns nothing, so any saved state is held by the implementation
    /// rather than handed to the caller. Restore takes a discard flag.
    /// </summary>
    void Save();
    void Restore(bool discard);
    void Reset();
    void BeginText();
    void MoveTo(float x, float y, bool relative);
    TextAlignment GetStrokeColor();
    Matrix2 GetCurrentMatrix();
    void EndText();
    void ClosePath();
    TextAlignment GetFillColor();
    void SetStrokeColor(TextAlignment color);
    void SetEvenOdd(bool value);
    Rect GetStrokeStyle();
    void SetStrokeStyle(Rect style);
    void SetDash(int pattern, bool enabled);
    void Stroke();
    void Fill();
    bool HasClipPath();
    void AddClipPath(ClipPath2 clip);
    void SetClipPath(ClipPath2 clip);
    System.Collections.Generic.IList<Element3> GetChildren();
    void Flush();
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetLineWidth();
    float GetCharacterSpacing();
    void SetCharacterSpacing(float spacing);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
    float GetWidth(string text);
    void SetWidth(string text, float width);
    bool IsRotated();
    void SetRotated(bool value);
    Paint GetStrokePaint();
    void SetStrokePaint(Paint paint);
    Paint GetFillPaint();
    void SetFillPaint(Paint paint);
    System.Drawing.SizeF GetSize();
    void SetSize(System.Drawing.SizeF size);
    Paint GetShading();
    bool IsScaled();
    void SetScaled(bool value);
    System.Drawing.FontStyle GetStyle();
    void SetStyle(System.Drawing.FontStyle style);
    void SetFontFlag(string name, bool value);
    void SetOpacity(float opacity, bool stroke);
    void SetScale(float scale);
    void ApplyStyle(System.Drawing.FontStyle style, bool enabled);
    void SetLabel(string label);
    void BeginGroup();
    void SetIsolated(bool value);
    void Add(Element3 element);
    void EndGroup();
    void Transform();
    void Invalidate();
    Pattern GetPattern();
    bool IsPatterned();
    void SetPatterned(bool value);
    void SetRotation(float angle, bool relative);
    void SetSkew(float skew);
    void Apply();
    float GetRotation();
    float GetSkew();
    float GetOpacity();
    void SetBlendMode(BlendMode2 mode);
    Shadow GetShadow();
    void SetShadow(Shadow shadow);
    bool HasShadow();
    bool HasPaint(Paint paint);
    bool IsSolid();
    void SetSolid(bool value);
    LineStyle GetLineCap();
    LineStyle GetLineJoin();
    bool IsSmooth();
    void SetSmooth(bool value);
    bool IsAntialiased();
    void SetAntialiased(bool value);
    void Begin();
    void End();
    System.Collections.Generic.List<Element3> FindElements(string name, Paint paint);
    GraphicsContext GetContext();
    void SetContext(GraphicsContext context);
}
/// <summary>
/// Implementing IEnumerable&lt;KeyValuePair&lt;string, IDocumentNode&gt;&gt; makes foreach yield
/// pair.Key as a string and pair.Value as an IDocumentNode. The non-generic IEnumerable is listed
/// as well, which the generic interface already requires.
/// </summary>
internal interface IPdfDictionary : IPdfDictionary2, IDocumentNode, IDataSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    ITextNode GetNameObject();
    IAttributeMap2 GetSource();
    IPdfDictionary GetParent4();
    IPdfDictionary GetRoot();
    IPageContent2 GetLinks();
    IShearParams GetLabel();
}
internal delegate void EventCallback(object sender, EventData data);
/// <summary>
/// Each start/end pair has consecutive values: StreamStart 1 and StreamEnd 2, DocumentStart 3 and
/// DocumentEnd 4, SequenceStart 7 and SequenceEnd 8, MappingStart 9 and MappingEnd 10. None is 0,
/// the default.
/// </summary>
internal enum YamlEventType
{
    None = 0,
    StreamStart = 1,
    StreamEnd = 2,
    DocumentStart = 3,
    DocumentEnd = 4,
    Alias = 5,
    Scalar = 6,
    SequenceStart = 7,
    SequenceEnd = 8,
    MappingStart = 9,
    MappingEnd = 10,
    Comment = 11,
}
/// <summary>
/// Data is 0, so an unassigned AccessorKind reads as Data.
/// </summary>
internal enum AccessorKind
{
    Data = 0,
    Get = 1,
    Set = 2,
}
internal interface IOwnerProvider
{
    Owner GetOwner();
}
internal interface IEnumerableSource<T> : IIterable
{
    IValueProvider2<T> GetEnumerator();
}
/// <summary>
/// Area, perimeter and diagonal are exposed as doubles. There are no getters for width or height
/// themselves.
/// </summary>
internal interface IBoxMetrics
{
    void Bind(IRenderSettings settings, IUnitConverter converter);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetArea();
    double GetPerimeter();
    double GetDiagonal();
}
/// <summary>
/// None is 0, so an unassigned CompressionFilter reads as None.
/// </summary>
internal enum CompressionFilter
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
internal enum CipherStrength
{
    RC4_40 = 0,
    RC4_128 = 1,
}
/// <summary>
/// The three Process overloads take the same source and differ only in the second input: an options
/// object, a path string or a Stream.
/// </summary>
[ElementKind(ApiLevel.Level2)]
internal interface IPipelineProcessor
{
    Pipeline<Schema.fah, PdfObject> Process(PdfObject source, ProcessOptions options);
    Pipeline<Schema.fah, PdfObject> Process(PdfObject source, string path);
    Pipeline<Schema.fah, PdfObject> Process(PdfObject source, System.IO.Stream stream);
}
/// <summary>
/// ToString() is redeclared here, but any class already inherits a public ToString from object,
/// which satisfies it. Only the display text has a setter; GetText is read-only.
/// </summary>
internal interface ITextNode : IDocumentNode
{
    string GetText();
    string GetDisplayText();
    void SetDisplayText(string text);
    string ToString();
}
/// <summary>
/// None (0) and Null (1) are different members, so an unassigned PdfObjectKind reads as None, not
/// Null.
/// </summary>
internal enum PdfObjectKind
{
    None = 0,
    Null = 1,
    String = 2,
    Name = 3,
    Comment = 4,
    Boolean = 5,
    Array = 6,
    Dictionary = 7,
    Object = 8,
    Stream = 9,
    Number = 10,
    Trailer = 11,
    FdfTrailer = 12,
    Header = 13,
}
internal delegate void ObjectHandler(object sender, ObjectArgs args);
internal delegate ObjectValue ArrayTransform(ObjectValue[] values);
/// <summary>
/// Every property is read-only and carries an SvgElement attribute with a camel-case DOM name. Only
/// the first-child and last-child properties also carry ClientOnly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Level3)]
internal interface IElementNavigation
{
    [SvgElement("firstElementChild")]
    [ClientOnly]
    DomElement FirstElementChild2 { get; }
    [SvgElement("lastElementChild")]
    [ClientOnly]
    DomElement LastElementChild2 { get; }
    [SvgElement("previousElementSibling")]
    DomElement PreviousElementSibling { get; }
    [SvgElement("nextElementSibling")]
    DomElement NextElementSibling { get; }
    [SvgElement("childElementCount")]
    int ChildElementCount2 { get; }
}
internal interface IGraphicsInfo
{
    short GetCode();
    int GetWidth();
    int GetHeight();
    string GetLabel();
    int GetIndex();
    int GetOffset();
    INameProvider2 GetStyle();
}
internal interface ITransformer
{
    Output Transform(Input input);
}
/// <summary>
/// Undefined is -1, so an unassigned MarkerKind reads as Empty (0). A field meant to start as
/// Undefined must be set explicitly.
/// </summary>
internal enum MarkerKind
{
    Undefined = -1,
    Empty = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Fifth = 5,
    Sixth = 6,
}
internal interface ITokenSource
{
    string GetToken();
    bool HasMore();
    TokenState GetState();
    byte[] GetData();
}
internal interface IContentStream : IQuerySession, ByteStream, System.IDisposable
{
    System.Collections.Generic.List<FloatRegion> GetElements();
    void SetElements(System.Collections.Generic.List<FloatRegion> elements);
    Resources2 GetResources();
    Metadata GetMetadata();
    void SetMetadata(Metadata metadata);
}
/// <summary>
/// Both a TextWriter and a Stream can be set on the same object. Through IDisposable, the whole
/// object can be released with a using statement.
/// </summary>
internal interface IDocumentStreams : System.IDisposable
{
    System.IO.TextWriter GetWriter();
    void SetWriter(System.IO.TextWriter writer);
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetPath();
    void SetPath(string path);
    string GetSubject();
    void SetSubject(string subject);
}
internal interface IStreamProvider2
{
    System.IO.Stream GetStream();
    void Reserve(int size, bool clear);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal delegate void ChangeHandler(object sender, ChangeEventArgs args);
/// <summary>
/// The second Compare overload takes LinkedListNode&lt;IGraphicsInfo&gt; values. Each node exposes
/// Value along with its Next, Previous and List, so neighbouring entries are reachable.
/// </summary>
internal interface IComparerService
{
    flt Compare(IGraphicsInfo first, IGraphicsInfo second);
    flt Compare(System.Collections.Generic.LinkedListNode<IGraphicsInfo> first, System.Collections.Generic.LinkedListNode<IGraphicsInfo> second);
}
internal interface IBoundsProvider : IElementNode2, IDocumentNode, IDataSource
{
    ITextRun GetBounds();
    ITextRun GetOuterBounds();
    AnnotationList GetOrigin();
}
/// <summary>
/// GetWeight returns a ushort, limiting weights to 0 through 65535. GetBoundingBox needs a renderer
/// to produce its RectangleF.
/// </summary>
internal interface IFontMetrics : IImageSource2
{
    bool IsBold();
    FontFamily GetFamily();
    ushort GetWeight();
    FontGlyphMetrics GetGlyphMetrics();
    System.Drawing.RectangleF GetBoundingBox(IPageRenderer2 renderer);
}
internal interface IResourceHandle : System.IDisposable
{
    IByteCursor GetCursor();
}
/// <summary>
/// Like SegmentInfo, this has only public fields: they are zero until set. Offset, Size and Limit
/// are long, while the others are int.
/// </summary>
internal sealed class RecordHeader2
{
    public int Index;
    public long Offset;
    public int Count;
    public int Level;
    public int Weight;
    public long Size;
    public long Limit;
}
/// <summary>
/// AddNamespace has an overload that also takes a schema. ResolvePrefix takes a URI and ResolveUri
/// takes a prefix. GetNamespaceManager exposes a System.Xml.XmlNamespaceManager, which maps
/// prefixes to namespace URIs and back.
/// </summary>
internal interface IXmlNamespaceResolver
{
    string GetPrefix();
    string GetLocalName();
    IXmlNodeMapper GetNamespaceNode();
    string GetNamespaceUri();
    string GetBaseUri();
    string GetSchemaName();
    string GetText();
    string GetAttribute();
    string GetQualifiedName();
    string GetValue();
    string GetFullName();
    void AddNamespace(string prefix, string uri);
    void AddNamespace(string prefix, string uri, string schema);
    string ResolvePrefix(string uri);
    string ResolveUri(string prefix);
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}
/// <summary>
/// Values run without gaps from 0 to 13, so every integer in that range casts to a named member.
/// </summary>
internal enum ParagraphAttribute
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
/// <summary>
/// The (Stream, CompressionMode, bool leaveOpen) parameters match the constructor of
/// System.IO.Compression.DeflateStream. CompressionMode is either Compress or Decompress.
/// CreateFilter also has an overload without leaveOpen.
/// </summary>
internal interface ICompressionFactory
{
    BufferStream CreateBuffer();
    BufferStream CreateBuffer(System.IO.Stream stream);
    Deflater CreateDeflater(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    Filter CreateFilter(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    Filter CreateFilter(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    Inflater CreateInflater(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
internal interface IPageArray
{
    FontProgram[] GetPages();
}
internal interface IOutlineSource2
{
    Outline GetOutline();
}
