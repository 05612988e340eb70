/*
 * Contracts and small data holders shared by the library's drawing, text styling, document
 * metadata, parsing, archive, binding and scripting code, with no method bodies of their own.
 * Several drawing members come in pairs, one using the implementer's own target and one taking an
 * IRenderTarget explicitly. Many interfaces expose Get and Set method pairs instead of C#
 * properties, while a few, such as IXPathResult and ParserBase, use real properties. The enums fix
 * integer or unsigned values that callers store and compare, so renumbering a member changes what
 * existing values mean. The sealed data classes keep their state in public or internal fields with
 * no validation, so any holder of an instance can change them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Canvas contract that mixes path building (BeginPath, MoveTo, LineTo, CurveTo, ClosePath,
/// EndPath), painting (Fill, Stroke, DrawImage) and hit testing. It is IDisposable, so whoever owns
/// an instance is responsible for calling Dispose.
/// </summary>
internal interface ICanvas : IDisposable
{
    IStyleProperties GetState();
    void DrawEllipse(double x, double y, double width, double height, double angle);
    void DrawEllipse(double x, double y, double width, double height, double angle, bool closed);
    void FillEllipse(double x, double y, double width, double height, double angle);
    void BeginPath();
    /// <summary>
    /// Six matrix coefficients named a through f, the same shape as the first six parameters of
    /// SetTextMatrix and of ITextContentBuilder.Transform.
    /// </summary>
    void ConcatMatrix(double a, double b, double c, double d, double e, double f);
    /// <summary>
    /// Channels arrive as four floats, not as the System.Drawing.Color that IGraphicsFactory takes.
    /// </summary>
    void SetStrokeColor(float red, float green, float blue, float alpha);
    void DrawPath(ShapeData shape);
    /// <summary>
    /// The IRenderTarget overloads of DrawPath, DrawShape, ContainsPoint, HitsPoint and Stroke let
    /// a caller name the target rather than rely on the one the implementer holds.
    /// </summary>
    void DrawPath(IRenderTarget target, ShapeData shape);
    void EndPath();
    void DrawImage(byte[] data, ImageInfo info, RectangleF bounds);
    void SetTextMatrix(double a, double b, double c, double d, double e, double f, double size);
    /// <summary>
    /// Same as the seven-argument overload plus a trailing apply flag, the same pattern ITextStyler
    /// uses on its setters.
    /// </summary>
    void SetTextMatrix(double a, double b, double c, double d, double e, double f, double size, bool apply);
    void DrawShape(ShapeData shape);
    void DrawShape(IRenderTarget target, ShapeData shape);
    void SetDashPattern(float dash, float gap, float phase, float width);
    RectangleF GetBounds();
    /// <summary>
    /// The result is a tuple of two ints and a HitInfo. MoveTo accepts exactly that tuple type, so
    /// a HitTest result can be passed straight to MoveTo.
    /// </summary>
    Tuple<int, int, HitInfo> HitTest(float x, float y, float width, float height);
    bool ContainsPoint(float x, float y, ShapeData shape);
    bool ContainsPoint(IRenderTarget target, float x, float y, ShapeData shape);
    bool HitsPoint(float x, float y);
    bool HitsPoint(IRenderTarget target, float x, float y);
    float MeasureString(string text);
    void MoveTo(Tuple<int, int, HitInfo> hit, int x, int y);
    /// <summary>
    /// LineTo takes both endpoints as doubles while CurveTo takes floats, so callers mixing the two
    /// cross a precision boundary.
    /// </summary>
    void LineTo(double x1, double y1, double x2, double y2);
    void CurveTo(float x1, float y1, float x2, float y2);
    void ClosePath();
    void Fill();
    void Stroke();
    void Stroke(IRenderTarget target);
    void DrawRectangle(float x, float y, float width, float height);
}

/// <summary>
/// Profile settings exposed as getter and setter pairs. GetDisplayName and GetProfile have no
/// matching setter, so both are read-only through this contract.
/// </summary>
internal interface IProfileStore
{
    IDomCollection GetProfile();
    string GetUserName();
    void SetUserName(string value);
    string GetTheme();
    void SetTheme(string value);
    string GetLanguage();
    void SetLanguage(string value);
    string GetRegion();
    void SetRegion(string value);
    string GetEmail();
    void SetEmail(string value);
    string GetDisplayName();
    DateTime GetLastOpened();
    void SetLastOpened(DateTime value);
    /// <summary>
    /// Timeout and interval are TimeSpan values and the two dates are DateTime values, so callers
    /// need no unit conversion.
    /// </summary>
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan value);
    DateTime GetCreatedOn();
    void SetCreatedOn(DateTime value);
    TimeSpan GetInterval();
    void SetInterval(TimeSpan value);
    bool IsAutoSave();
    void SetAutoSave(bool value);
    string GetBackupPath();
    void SetBackupPath(string value);
}

/// <summary>
/// Mutable header record in which TableOffset, Timestamp, Size, Address and Limit are 64-bit and
/// the rest are 32-bit ints. Nothing initializes the fields, so every one reads zero until it is
/// assigned.
/// </summary>
internal sealed class FileHeader2
{
    public int Version;
    public long TableOffset;
    public int Checksum;
    public int Length;
    public long Timestamp;
    public long Size;
    public int Format;
    public int Count;
    public int Kind;
    public long Address;
    public int Flags;
    public long Limit;
}

/// <summary>
/// Configure returns IConfigurable2, so calls can be chained, as in x.Configure(a).Configure(b).
/// </summary>
[ComVisible(true)]
internal interface IConfigurable2
{
    IConfigurable2 Configure(Action<ILoggerScope> configure);
}

/// <summary>
/// Save writes either to an open Stream or to a path. SaveWithOptions is the only member that takes
/// SaveOptions2, and it only accepts a Stream.
/// </summary>
internal interface IStreamWriter3
{
    void Save(Stream stream);
    void Save(string path);
    void SaveWithOptions(Stream stream, SaveOptions2 options);
}

/// <summary>
/// Writer with single-value setters, a string key and value pair setter, and separate Reset and
/// Flush members.
/// </summary>
internal interface ISettingsWriter
{
    void SetFlag(bool value);
    void SetPair(string key, string value);
    void SetCount(int count);
    void SetName(string name);
    void Reset();
    void SetEnabled(bool enabled);
    void Flush();
}

/// <summary>
/// Both overloads take a FontHandle; the type of the second argument decides whether a size or a
/// color is applied.
/// </summary>
internal interface IStyleApplier2
{
    void ApplyStyle(FontHandle font, float size);
    void ApplyStyle(FontHandle font, ColorValue color);
}

internal delegate void MessageHandler(string message);

/// <summary>
/// Document metadata plus two ways to reach the content: GetReader returns text, and GetStream and
/// SetStream work with bytes. It is IDisposable, so its owner must call Dispose.
/// </summary>
internal interface IDocumentInfo2 : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetTitle();
    void SetTitle(string value);
    string GetAuthor();
    void SetAuthor(string value);
    string GetSubject();
    void SetSubject(string value);
    string GetKeywords();
    void SetKeywords(string value);
    string GetCreator();
    void SetCreator(string value);
    bool IsLocked();
    void SetLocked(bool value);
}

/// <summary>
/// Pairs HasValue with GetValue and Reset. The contract does not state what GetValue returns when
/// HasValue is false, so callers check HasValue first.
/// </summary>
internal interface IValueBox<T>
{
    bool HasValue();
    T GetValue();
    void Reset();
}

/// <summary>
/// Run-level text properties numbered consecutively from 0 to 25, so each value can index a
/// 26-entry array without gaps.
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
/// No is the zero value, so a default-initialized LineSpacingKind field reads as No.
/// </summary>
internal enum LineSpacingKind : int
{
    No = 0,
    Single = 1,
    Double = 2,
}

/// <summary>
/// Encode maps one string to another. The two Write members each take a System.Net request or
/// response together with a caller-supplied Stream.
/// </summary>
internal interface IWebPayloadHandler
{
    string Encode(string value);
    void WriteRequest(WebRequest request, Stream stream);
    void WriteResponse(HttpWebResponse response, Stream stream);
}

/// <summary>
/// CreatePen returns IBrushStyle, the element type of the array CreatePath takes, so pens made here
/// can be passed back into CreatePath with a bounds rectangle. Transform builds a path context from
/// an existing context, from six affine coefficients, or from no arguments.
/// </summary>
[ComVisible(true)]
internal interface IGraphicsFactory : IDisposable
{
    IDrawingContext CreateBrush(Color color);
    IBoundedBuffer CreatePath(RectangleF bounds, IBrushStyle[] styles);
    IPathContext Transform(IPathContext context);
    IPathContext Transform(float m11, float m12, float m21, float m22, float dx, float dy);
    IPathContext Transform();
    IBrushStyle CreatePen(Color color, float width);
}

/// <summary>
/// ReadPixel returns one byte and hands back its x and y through out parameters, so a single call
/// gives both position and value. The palette is passed in as 16-bit entries.
/// </summary>
internal interface IBitmapReader : IDisposable
{
    int GetWidth();
    int GetHeight();
    IImageProcessor GetProcessor();
    void SetPalette(ushort[] palette);
    byte ReadPixel(out int x, out int y);
    void BeginRead();
    void EndRead();
    void Reset();
    bool HasMore();
}

/// <summary>
/// Offers in-place setters (SetLabel, SetItems) next to WithLabel and WithItems, which return an
/// IShapeStyle. WithItems takes a List, while SetItems accepts any IList.
/// </summary>
internal interface IShapeStyle : IBlockSource2, IDisposable
{
    float GetOpacity();
    void SetOpacity(float value);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode value);
    bool IsVisible();
    void SetVisible(bool value);
    string GetLabel();
    void SetLabel(string value);
    IList<ItemEntry> GetItems();
    void SetItems(IList<ItemEntry> items);
    BorderInfo2 GetBorder();
    void SetBorder(BorderInfo2 border);
    ITextMetrics2 GetFill();
    void SetFill(ITextMetrics2 fill);
    IShapeStyle WithLabel(string label);
    IShapeStyle WithItems(List<ItemEntry> items);
}

internal interface IContentProvider
{
    object GetContent();
}

/// <summary>
/// Visitor with one Visit overload for each of thirteen node types. The overload is chosen at
/// compile time from the argument's static type, and every overload returns object, so callers cast
/// the result.
/// </summary>
internal interface IElementVisitor4
{
    object Visit(TextRun2 node);
    object Visit(ImageNode node);
    object Visit(TableNode node);
    object Visit(ListNode node);
    object Visit(LinkNode node);
    object Visit(FormNode node);
    object Visit(HeaderNode node);
    object Visit(FooterNode node);
    object Visit(FieldNode node);
    object Visit(SectionNode node);
    object Visit(AnnotationNode node);
    object Visit(StyleNode node);
    object Visit(PageNode node);
}

/// <summary>
/// Input, Position and TotalSize are get-only and abstract, so each subclass decides how they are
/// computed.
/// </summary>
internal abstract class ParserBase : ContentBase
{
    public abstract IDocumentInfo2 Input { get; }
    public abstract int Position { get; }
    public abstract int TotalSize { get; }
}

internal interface IStreamParser
{
    ParsedDocument Parse(Stream stream);
}

[ComVisible(true)]
internal interface IPackageWriter
{
    PackageInfo GetPackage();
    void SetPackage(PackageInfo package);
    ManifestData GetManifest();
}

/// <summary>
/// Because PixelRun is a struct, assignment copies Start, Length and Value, and changing a copy
/// leaves the original unchanged. A default PixelRun has all three at zero.
/// </summary>
internal struct PixelRun
{
    public int Start;
    public int Length;
    public byte Value;
}

internal interface IFunctionHolder
{
    object Function { get; }
}

internal interface IExpressionEvaluator2
{
    bool Evaluate(ITextSpan span, ElementRef[] elements, PageRenderInfo page, EvalOptions options);
}

/// <summary>
/// NoVenture is the zero value, so a default-initialized LicenseState reads as NoVenture.
/// </summary>
internal enum LicenseState : int
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}

internal interface BorderStyle
{
    BorderStyle Scale(float factor);
    int GetLevel();
    string GetName();
    float GetLeft();
    void SetLeft(float value);
    float GetTop();
    void SetTop(float value);
    float GetRight();
    void SetRight(float value);
    float GetBottom();
    void SetBottom(float value);
    float GetSpacingX();
    void SetSpacingX(float value);
    float GetSpacingY();
    void SetSpacingY(float value);
    float GetPadding();
    void SetPadding(float value);
    float GetRadius();
    void SetRadius(float value);
    bool IsDashed();
    void SetDashed(bool value);
}

internal interface IGlyphWriter
{
    /// <summary>
    /// A single call carries the glyph, its character and index, the target DraneZo.Page and the
    /// current TextState2.
    /// </summary>
    void WriteGlyph(GlyphInfo2 glyph, char character, int index, DraneZo.Page page, TextState2 state);
    GlyphEncoder GetWriter();
}

/// <summary>
/// Combines four inherited contracts, including IDisposable, with a ready flag that callers can
/// read and set.
/// </summary>
internal interface IStatefulSource : IDrawable2, IVisualSequence, IBlockSource2, IDisposable
{
    bool IsReady();
    void SetReady(bool value);
}

internal interface ICommittable
{
    void Commit();
}

/// <summary>
/// The constraint TOutput : TInput makes every output a valid input, so a transformer can be
/// applied again to its own result.
/// </summary>
internal delegate TOutput Transformer2<TInput, TOutput>(TInput input) where TOutput : TInput;

/// <summary>
/// Codes and Entries are independent arrays; both are null until assigned, and nothing in the class
/// keeps their lengths in step.
/// </summary>
internal sealed class IndexedRecord : IndexedBase
{
    public ushort[] Codes;
    public RecordItem[] Entries;
}

internal interface IContextHolder : IContextBase
{
    IAnnotationSet GetContext();
}

internal interface IStartable
{
    void Start();
    void Stop();
}

internal interface ITextEmitter
{
    void EmitTag(string prefix, string localName, string namespaceUri);
    void EmitNewLine();
    void EmitAttribute(string value);
    void EmitEnd();
    void EmitFlush();
    void EmitChars(char[] buffer, int index, int count);
}

/// <summary>
/// Each member is a distinct power of two, so members can be combined with | and tested with &amp;.
/// For example, LockAspect | LockSize is 4 + 16 = 20, and 20 &amp; LockSize is nonzero. No member
/// has the value 0.
/// </summary>
internal enum ShapeFlags : int
{
    LockAspect = 4,
    LockPosition = 8,
    LockSize = 16,
    LockRotation = 32,
    Hidden = 256,
    Selected = 512,
    Grouped = 1024,
    Locked = 2048,
}

internal interface IRenderContext3 : ColorTransformRef
{
    LayoutInfo GetLayout();
    void SetLayout(LayoutInfo layout);
    ColorSpaceInput GetPalette();
}

/// <summary>
/// Nine levels numbered 0 to 8, each value equal to the digit in its name.
/// </summary>
internal enum ZOrderLevel : int
{
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
}

/// <summary>
/// Assign takes a replace flag, so each call states what should happen when the index is already
/// occupied.
/// </summary>
internal interface IIndexedStore
{
    void Assign(int index, IndexEntry entry, bool replace);
    IndexEntry Get(int index);
}

/// <summary>
/// Offset and Size are uint, so neither can be negative and both top out at 4,294,967,295. Owner
/// points back to the StreamSource the entry belongs to.
/// </summary>
internal sealed class StreamEntry : StreamEntryBase
{
    internal StreamSource Owner;
    internal uint Offset;
    internal uint Size;
}

/// <summary>
/// Entries are addressed by name. Exists tests for a name, OpenEntry and OpenStream open one, Link
/// joins two entries, and WriteEntry writes an entry from a Stream.
/// </summary>
internal interface IArchive2 : IReadable, IImageEncoder
{
    bool Exists(string name);
    ArchiveEntry OpenEntry(string name, EntryOptions options);
    Stream OpenStream(string name);
    void Link(ArchiveEntry source, ArchiveEntry target);
    void WriteEntry(ArchiveEntry entry, Stream stream);
}

[ComVisible(true)]
internal interface IFontDescriptor2
{
    string GetFamilyName();
    FontFace GetFace();
    string GetStyleName();
    ushort GetWeight();
    bool IsItalic();
}

/// <summary>
/// Both fields default to zero, so a new GridSize describes an empty grid until they are set; a 3
/// by 4 grid holds 12 cells.
/// </summary>
internal sealed class GridSize
{
    public int Rows;
    public int Columns;
}

internal interface IBusyState
{
    bool IsBusy();
    void SetBusy(bool value);
}

/// <summary>
/// Indices is a growable List while Table is a fixed array. Both are null until assigned, and
/// Offset, Size and Checksum are 64-bit while Length is 32-bit.
/// </summary>
internal sealed class CompressedBlock
{
    public int Tag;
    public long Offset;
    public int Length;
    public List<int> Indices;
    public int[] Table;
    public long Size;
    public long Checksum;
}

internal delegate void Completion();

internal interface IScheduleSettings
{
    IList<ElementScheduler> GetEntries();
    TimeZoneInfo GetTimeZone();
    void SetTimeZone(TimeZoneInfo timeZone);
    void SetSchedule(ReadContext context);
}

/// <summary>
/// Create builds an IHandleTable from a ReadContext, a 16-bit code and a name. The other members
/// return the source, document info and output context.
/// </summary>
internal interface IEntityFactory
{
    IHandleTable Create(ReadContext context, ushort code, string name);
    EntityStore GetSource();
    IDocumentInfo2 GetDocumentInfo();
    IOutputContext GetOutput();
}

internal interface IImageProvider
{
    IImageProcessor GetImage();
}

/// <summary>
/// Left and Right are typed object, so value types stored in them are boxed and must be cast back
/// by the reader.
/// </summary>
internal sealed class Pair
{
    public object Left;
    public object Right;
    public int Index;
}

/// <summary>
/// GetText and the indexer both address text by an int index. Insert takes the text first and the
/// index second, and Truncate takes the length to keep.
/// </summary>
internal abstract class TextBufferBase : BufferBase
{
    public abstract int GetSize();
    public abstract byte[] ToBytes();
    public abstract string GetText(int index);
    public abstract void Append(string text);
    public abstract void Insert(string text, int index);
    public abstract void Truncate(int length);
    public abstract string this[int index] { get; set; }
}

internal interface IInputFactory
{
    IDocumentInfo2 Create(string title, string author, string subject, string keywords, string creator);
}

/// <summary>
/// The ScriptName attribute carries the HTML fieldset element's interface name.
/// </summary>
[ComVisible(true)]
[AccessHint]
[ScriptName("HTMLFieldSetElement")]
internal sealed class FieldSetControl : ControlBase
{
    private FieldSource _source;
}

internal interface IMetricCalculator
{
    int Compute(int value, ProcessingContext context);
}

/// <summary>
/// Collection of ICssStyleSheet values that can be enumerated both generically and non-generically,
/// with Add, Remove and an emptiness check.
/// </summary>
internal interface IItemCollection3 : IEnumerableBase, IEnumerable<ICssStyleSheet>, IEnumerable
{
    bool IsEmpty();
    void Add(ICssStyleSheet sheet);
    void Remove(ICssStyleSheet sheet);
}

internal delegate void ValueHandler<T>(T value);

/// <summary>
/// Insert, Delete, Update and Clear each act on a single IFormatter3 row, while GetText addresses
/// one cell by row and column number.
/// </summary>
internal interface IRowSet
{
    void Insert(IFormatter3 row);
    void Delete(IFormatter3 row);
    void Update(IFormatter3 row);
    void Clear(IFormatter3 row);
    string GetText(int row, int column);
}

/// <summary>
/// Replace takes a source value, a span given by start and length, and the value to put in that
/// span.
/// </summary>
internal interface IGenericList<T> : IPageWorker
{
    T GetAt(int index);
    T GetFirst();
    IRangeDescriptor GetRanges();
    ITreeBuilder GetIterator();
    void SetFlag(bool value);
    T GetItem(int index);
    string Combine(T first, T second);
    void Replace(T source, int start, int length, T replacement);
}

/// <summary>
/// The class constraint limits T to reference types; the store and the cache each have their own
/// get and set pair.
/// </summary>
internal interface IKeyedStore<T> : IResettable<T> where T : class
{
    KeyStore<T> GetStore();
    void SetStore(KeyStore<T> store);
    Cache<T> GetCache();
    void SetCache(Cache<T> cache);
}

/// <summary>
/// Clone returns the base type, so callers that need a subclass must cast the copy.
/// </summary>
internal abstract class VisitorBase
{
    public abstract void Accept(NodeWalker walker);
    public abstract VisitorBase Clone();
}

internal interface IPrioritized
{
    int GetPriority();
    void SetPriority(int priority);
}

internal interface IMetrics
{
    int GetCode();
    double GetScale();
    float GetTolerance();
    string GetLabel();
}

/// <summary>
/// Five Apply overloads, one per layout kind, chosen at compile time from the argument's static
/// type.
/// </summary>
internal interface ILayoutApplier
{
    void Apply(TextLayout layout);
    void Apply(ImageLayout layout);
    void Apply(TableLayout layout);
    void Apply(ListLayout layout);
    void Apply(FrameLayout layout);
}

/// <summary>
/// Forward cursor in which HasNext guards Next. Reset is the only way back to the start.
/// </summary>
internal interface ICursor<T>
{
    bool HasNext();
    T Next();
    void Reset();
}

internal interface IAttachable
{
    void Attach(IDrawingSurface surface);
    void Attach(IDrawingSurface surface, ProcessingContext context);
}

internal interface IHandlerHolder2
{
    Handler GetHandler();
    void SetHandler(Handler handler);
}

/// <summary>
/// Four boolean state queries, plus accessors for a tag, a path and a stream.
/// </summary>
internal interface IFileHandle
{
    bool IsOpen();
    bool IsReadOnly();
    bool IsValid();
    bool IsSeekable();
    object GetTag();
    string GetPath();
    Stream GetStream();
}

internal interface INodeContainer
{
    NodeRoot GetRoot();
    void SetRoot(IShapeWriter writer);
    string GetName();
    NodeMatch Find(IResourceProvider provider);
    void Register(IResourceProvider provider);
    int GetCount();
    ILoadable GetItem(int index);
}

/// <summary>
/// Every setter except SetBold takes a trailing apply flag. SetFontDetails sets family, weight,
/// slant, size and underline in one call.
/// </summary>
internal interface ITextStyler
{
    void SetBold(bool value);
    void SetFontDetails(string family, bool bold, bool italic, float size, bool underline, bool apply);
    void SetFontFamily(string family, bool apply);
    void SetBaselineShift(bool superscript, bool subscript, float offset, bool apply);
    void SetEmphasis(bool value, bool strong, bool apply);
    void SetEmphasis(bool value, bool apply);
    void SetItalic(bool value, bool apply);
    void SetFontSize(float size, bool apply);
    void SetForeground(ColorRef color, bool apply);
    void SetUnderline(bool value, bool apply);
    void SetStrikethrough(bool value, bool apply);
    void SetCharSpacing(float spacing, bool apply);
    void SetIndent(int indent, bool apply);
    void SetLineSpacing(float spacing, bool apply);
    FontFile CreateFont(string family, float size, FontStyle style);
}

internal interface ICompletable
{
    bool IsComplete();
}

/// <summary>
/// Eight Bind overloads, one for each pairing of four source kinds (IFieldSpec, IRowSource,
/// IColumnSource, FieldTarget) with either a path string or an IStreamFactory2. Every overload
/// takes the Binder first and returns a BindResult.
/// </summary>
internal interface IBinder5
{
    BindResult Bind(Binder binder, IFieldSpec field, string path);
    BindResult Bind(Binder binder, IFieldSpec field, IStreamFactory2 factory);
    BindResult Bind(Binder binder, IRowSource rows, string path);
    BindResult Bind(Binder binder, IRowSource rows, IStreamFactory2 factory);
    BindResult Bind(Binder binder, IColumnSource columns, string path);
    BindResult Bind(Binder binder, IColumnSource columns, IStreamFactory2 factory);
    BindResult Bind(Binder binder, FieldTarget target, string path);
    BindResult Bind(Binder binder, FieldTarget target, IStreamFactory2 factory);
}

internal interface IResourceSource
{
    Stream OpenStream();
    void SetMode(int mode, bool value);
}

internal interface IPageProcessor2
{
    /// <summary>
    /// Process receives a page together with its operator collection and its resources in one call.
    /// </summary>
    void Process(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
}

internal interface IMeasurer2<T>
{
    IDistanceMetric<T> GetCollection();
    double Measure(MeasureInput<T> input);
}

/// <summary>
/// Unlike the other enums in this file, the underlying type is uint, so raw unsigned tag values can
/// be cast to this enum and back with the same bits.
/// </summary>
internal enum ColorSpaceTag : uint
{
    XyzData = 1482250784u,
    LabData = 1281450528u,
    LuvData = 1282766368u,
    YCbCrData = 1497588338u,
    YxyData = 1501067552u,
    RgbData = 1380401696u,
    GrayData = 1196573017u,
    HsvData = 1213421088u,
    HlsData = 1212961568u,
    CmykData = 1129142603u,
    CmyData = 1129142560u,
    N2ColorData = 843271250u,
    N3ColorData = 860048466u,
    N4ColorData = 876825682u,
    N5ColorData = 893602898u,
    N6ColorData = 910380114u,
    N7ColorData = 927157330u,
    N8ColorData = 943934546u,
    N9ColorData = 960711762u,
    N10CcolorData = 1094929490u,
    N11ColorData = 1111706706u,
    N12ColorData = 1128483922u,
    N13ColorData = 1145261138u,
    N14ColorData = 1162038354u,
    N15ColorData = 1178815570u,
    NamedData = 1852662636u,
    UnknownData = 1061109567u,
}

internal interface IConverter4 : IArrayConverter
{
    StreamEntryBase Convert(object value);
}

internal interface ISubscriber
{
    void Subscribe(string name, Action<ProgressArgs> handler);
}

/// <summary>
/// None is zero. Streams, documents, sequences and mappings each have a start and end pair in which
/// the end is one above the start, for example SequenceStart 7 and SequenceEnd 8.
/// </summary>
internal enum YamlEventType : int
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

internal interface IListProvider2
{
    IList<ChangeListener> GetItems();
}

[ComVisible(true)]
internal interface IFontResolver
{
    IMimeInfo GetCatalog();
    IFontDescriptor2 GetFont();
    bool IsAvailable();
}

/// <summary>
/// Every member returns ITextContentBuilder, so calls chain, as in SaveState().Translate(10,
/// 20).ShowTextAt("A", 0, 0).RestoreState(). SaveState and RestoreState are separate calls, so the
/// caller is the one who pairs them.
/// </summary>
internal interface ITextContentBuilder : IMatrixBase2
{
    ITextContentBuilder SaveState();
    ITextContentBuilder RestoreState();
    ITextContentBuilder Translate(double x, double y);
    ITextContentBuilder Scale(double x, double y);
    ITextContentBuilder Reset();
    ITextContentBuilder Transform(double a, double b, double c, double d, double e, double f);
    ITextContentBuilder ShowText(string text, double x, double y, TextOptions2 options);
    ITextContentBuilder ShowTextAt(string text, double x, double y);
    ITextContentBuilder ShowTextStyled(string text, double x, double y, TextOptions2 options, double size);
    ITextContentBuilder ShowTextWith(string text, double x, double y, string font, double size);
    ITextContentBuilder ShowTextWithFont(string text, double x, double y, string font, double size);
    ITextContentBuilder ShowTextRun(string text, double x, double y, DrawFlag flag, double size);
    ITextContentBuilder SetCharSpacing(double spacing);
    ITextContentBuilder SetWordSpacing(double spacing);
    ITextContentBuilder SetHorizontalScale(double scale);
    ITextContentBuilder SetLeading(double leading);
    ITextContentBuilder SetFont(string font, double size);
    ITextContentBuilder SetRenderMode(DraneZo.Text.TextRenderingMode mode);
    ITextContentBuilder SetFontSize(double size);
}

internal interface IEventSink2
{
    void Notify(object value);
}

/// <summary>
/// Every Task-returning member takes a nullable CancellationToken, so callers may pass null.
/// ValidateKeyAsync yields a bool, and GetContext returns the context synchronously.
/// </summary>
internal interface IAiAssistant
{
    Task SendAsync(string message, DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);
    Task StartChat(DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);
    Task StartChat(string message, CancellationToken? cancellationToken);
    Task<bool> ValidateKeyAsync(string key, CancellationToken? cancellationToken);
    DraneZo.AI.OpenAIContext GetContext();
}

internal interface IEventRegistry2
{
    void Register(EventSubscriber subscriber);
    void Unregister(EventInfo2 info);
}

/// <summary>
/// Convert takes an array of inputs plus one extra input; IConverter4 adds an overload that
/// converts from a single object.
/// </summary>
internal interface IArrayConverter
{
    StreamEntryBase Convert(ConvertInput[] inputs, ConvertInput input);
}

internal interface IItemProvider
{
    List<ItemData> GetItems();
    void Add(ItemData item);
}

internal delegate object TypeResolver(Type type);

/// <summary>
/// Each member carries a camel-case ScriptName matching the DOM XPathResult member names.
/// SingleNodeValue and SnapshotItem are marked NullableResult.
/// </summary>
[ComVisible(true)]
[Stable]
internal interface IXPathResult
{
    [ScriptName("resultType")]
    ResultKind ResultKind { get; }

    [ScriptName("numberValue")]
    double NumberValue { get; }

    [ScriptName("stringValue")]
    string StringValue { get; }

    [ScriptName("booleanValue")]
    bool BooleanValue { get; }

    [ScriptName("singleNodeValue")]
    [NullableResult]
    XPathNode SingleNodeValue { get; }

    [ScriptName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [ScriptName("snapshotLength")]
    int SnapshotLength { get; }

    [ScriptName("iterateNext")]
    XPathNode IterateNext();

    [ScriptName("snapshotItem")]
    [NullableResult]
    XPathNode SnapshotItem(int index);
}

/// <summary>
/// Values run 0 to 6 without gaps, and Solid is zero, so a default FillKind3 reads as Solid.
/// </summary>
internal enum FillKind3 : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6,
}

/// <summary>
/// GetItems returns every element as an array, GetItemsByName returns those matching a name, and
/// GetOwner maps an element back to its ElementInfo.
/// </summary>
internal interface IElementLookup2
{
    ScopeHandle GetScope();
    ElementRef[] GetItems();
    ElementRef[] GetItemsByName(string name);
    ElementInfo GetOwner(ElementRef element);
}
