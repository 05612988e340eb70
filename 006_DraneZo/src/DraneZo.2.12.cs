/*
 * Declares the contracts, small data holders and enums shared across a document and rendering
 * program. The areas covered are logging, an OpenAI assistant/thread/vector-store service, XML
 * loading, text and graphics state, and CSS/DOM objects exposed to script. It also holds ICC
 * colour-space tags and font cmap formats. None of the declarations has a method body, so all
 * behaviour lives in implementing types. The types connect only through their signatures. For
 * example, IGraphicsContext2 hands out an ITextState and an IContentBuilder, and IMarkupNode
 * extends IDomNode. Numeric enum values here may be stored or compared as raw integers, so they
 * should not be renumbered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using DraneZo.AI;
using Microsoft.Extensions.Logging;

internal interface ILogSink4
{
  void Log(string message);

  void LogError(
    string message,
    Exception exception);

  void LogException(Exception exception);

  void LogInfo(string message);
}

/// <summary>
/// Pairs a LayoutState with a weight and a position. Because it is a struct, assigning it copies
/// all three fields, so changing a copy taken from a collection leaves the stored record as it was.
/// </summary>
internal struct SampleRecord
{
  internal LayoutState Source;
  internal float Weight;
  internal int Index;
}

/// <summary>
/// The members take the implicit values 0 through 4 in declared order. Inserting or reordering
/// members changes the integer behind each algorithm.
/// </summary>
internal enum HashAlgorithm
{
  Sha1,
  Sha256,
  Sha384,
  Sha512,
  Md5,
}

/// <summary>
/// The odl attributes give the script-visible member names. InsertRule returns the index the rule
/// ends up at as a long, and DeleteRule takes an index of the same width.
/// </summary>
[ComVisible(true)]
[lda]
[odl("CSSMediaRule")]
[pmt(kar.Read | kar.Write)]
internal interface ICssMediaRule : ICssRule2
{
  [odl("media")]
  IMediaList Media { get; }

  [odl("cssRules")]
  qbu CssRules { get; }

  [odl("insertRule")]
  long InsertRule(string rule, long index);

  [odl("deleteRule")]
  void DeleteRule(long index);
}

/// <summary>
/// Keeps the current assistant, vector store and thread as get/set pairs, separate from the async
/// Create calls. Each cancellation token is a nullable CancellationToken, so callers may pass null
/// instead of CancellationToken.None. The run-creating calls return a string, while the other
/// Create calls return a plain Task.
/// </summary>
internal interface IOpenAiService
{
  AssistantResponse GetAssistant();

  void SetAssistant(AssistantResponse assistant);

  VectorStoreResponse GetVectorStore();

  void SetVectorStore(VectorStoreResponse vectorStore);

  ThreadResponse GetThread();

  void SetThread(ThreadResponse thread);

  List<string> GetModelNames();

  void SetContext(OpenAIContext context);

  Task CreateAssistantAsync(
    AssistantCreateRequest request,
    CancellationToken? cancellationToken);

  Task CreateThreadAsync(
    ThreadCreateRequest request,
    CancellationToken? cancellationToken);

  Task CreateVectorStoreAsync(
    VectorStoreCreateRequest request,
    CancellationToken? cancellationToken);

  Task<string> CreateRunAsync(
    RunCreateRequest request,
    CancellationToken? cancellationToken);

  /// <summary>
  /// Takes both a thread request and a run request, so a single call covers what CreateThreadAsync
  /// followed by CreateRunAsync would otherwise do in two.
  /// </summary>
  Task<string> CreateThreadAndRunAsync(
    ThreadCreateRequest threadRequest,
    RunCreateRequest runRequest,
    CancellationToken? cancellationToken);

  Task FlushAsync(CancellationToken? cancellationToken);
}

/// <summary>
/// Reads from an XmlTextReader, either the current element or its children, or from a file path.
/// Begin and Finish bracket a load, but the order in which implementers expect them is not fixed
/// here.
/// </summary>
internal interface IXmlLoader
{
  void Begin();

  void Finish();

  void ReadFrom(XmlTextReader reader);

  void ReadChildren(XmlTextReader reader);

  void Load(string path);
}

/// <summary>
/// Text-drawing state as get/set pairs, including spacing, leading, scale, rise, kerning, location
/// and brush. Save and Restore suggest a stacked copy of these values. Spacing values are floats,
/// while rise, tracking and kerning are ints.
/// </summary>
internal interface ITextState
{
  void ApplyBrush(pqt brush);

  void Reset();

  void Begin();

  void End();

  void Save();

  void Restore();

  float GetCharSpacing();

  void SetCharSpacing(float value);

  float GetWordSpacing();

  void SetWordSpacing(float value);

  float GetLeading();

  void SetLeading(float value);

  int GetRenderMode();

  /// <summary>
  /// Sets a mode together with four float coefficients in one call, so the values are applied as a
  /// set rather than one at a time.
  /// </summary>
  void SetTransform(
    int mode,
    float a,
    float b,
    float c,
    float d);

  PointF GetLocation();

  void SetLocation(PointF value);

  RectangleF GetBounds();

  void SetBounds(RectangleF value);

  float GetScaleX();

  void SetScaleX(float value);

  float GetScaleY();

  void SetScaleY(float value);

  int GetAlignment();

  void SetAlignment(int value);

  int GetTextRise();

  void SetTextRise(int value);

  int GetTracking();

  void SetTracking(int value);

  int GetKerning();

  void SetKerning(int value);

  float GetFontSize();

  void SetFontSize(float value);

  void SetFontWeight(int value);

  PointF GetOffset();

  void SetOffset(PointF value);

  PointF GetPivot();

  void SetPivot(PointF value);

  PointF GetSkew();

  void SetSkew(PointF value);

  pqt GetBrush();

  void SetBrush(pqt brush);

  bool Matches(htt other, bool strict);

  ldv GetStyle();

  void SetStyle(ldv style);
}

internal interface IDataSource
{
  ygw GetItems();
}

/// <summary>
/// Data is a public field with no initializer, so it is null until a caller assigns an array.
/// </summary>
internal sealed class ByteBuffer
{
  public byte[] Data;
}

internal interface IDataReader
{
  byte[] ReadBytes(vmz source);

  object ReadValue(vmz source);

  olw ReadNode(
    vmz source,
    string name,
    double version);

  string ReadText(
    vmz source,
    string name,
    double version);
}

internal interface IStyleApplier
{
  void Apply(Node node, CssStyleDeclaration style);
}

internal interface IDomNode
{
  IDomNode Clone();

  IPdfContentOperations GetContentOperations();

  string GetName();

  ICryptoProvider GetStyleSheet();

  PdfDictionary GetScope();

  IPropertyContainer GetDocument();
}

/// <summary>
/// log takes every value in a single object array, so a script call with any number of arguments
/// maps to this one method. The lowercase name matches its odl name.
/// </summary>
[lda]
[odl("Console")]
internal interface IConsole
{
  [odl("log")]
  void log(object[] values);
}

internal enum MarkupFormat
{
  Xhtml,
  Html5,
}

internal interface IPageSize
{
  int GetWidth();

  int GetHeight();
}

internal interface IFrameFactory
{
  IFrameFactory Copy();

  opu CreateFrame(
    RectangleF bounds,
    bod options,
    bool clip);

  bool IsEmpty();
}

internal interface IGraphicsContext2
{
  sri GetRenderState();

  bool IsCompatible(IValueHolder3 value);

  /// <summary>
  /// The bool argument marks the value as relative rather than absolute. The same pattern is used
  /// by SetHeight.
  /// </summary>
  void SetWidth(
    float value,
    bool relative);

  void SetHeight(
    float value,
    bool relative);

  void Open();

  void Close();

  void Flush();

  void Reset();

  void Rewind();

  void Advance();

  void Skip();

  void Next();

  void Previous();

  void Finish();

  void Commit();

  void SetDepth(int value);

  void SetLevel(int value);

  void SetVisible(bool value);

  xtt GetTransform();

  /// <summary>
  /// Font and encoding accessors take a resolve flag, separate from GetFontRef and GetFallbackFont,
  /// which take none.
  /// </summary>
  IBrush GetFont(bool resolve);

  void SetFont(
    IBrush font,
    bool resolve);

  Encoding GetEncoding(bool resolve);

  void SetEncoding(
    Encoding encoding,
    bool resolve);

  IBrush GetFontRef();

  void SetFontRef(IBrush font);

  IBrush GetFallbackFont();

  void SetFallbackFont(IBrush font);

  bool IsEmbedded();

  yvb GetColor();

  void SetColor(
    yvb color);

  void SetLineWidth(int value);

  void SetLineCap(int value);

  void BeginText();

  void EndText();

  IDictionary<int, yvb> GetColorMap();

  Stack<yvb> GetColorStack();

  void SetIndex(int value);

  int GetIndex();

  void SetCursor(int value);

  bool IsDirty();

  void SetDirty(bool value);

  pqt GetPen();

  void SetPen(
    pqt pen);

  void Apply(htt state);

  int GetLength();

  void SetLength(int value);

  rfz GetMatrix();

  void SetMatrix(rfz matrix);

  ITextState GetTextState();

  void SetTextState(ITextState state);

  IRenderSettings GetPath();

  void SetPath(IRenderSettings path);

  void SetScale(int value);

  void WriteBytes(
    byte[] data,
    int count,
    bool flush);

  void SetAntialias(bool value);

  IGraphicsContext4 GetGraphics();

  void SetAlpha(int value);

  void SetStroke(bool value);

  void SetBlend(
    tsy blend);

  btf GetImage();

  void SetImage(btf image);

  kcw GetShading();

  IContentBuilder GetContentBuilder();

  byte[] GetBytes();

  void SetBytes(byte[] data);

  void SetWidthMode(int value);

  void SetFill(bool value);

  bool IsFilled();

  mir GetMetrics();

  void SetSmooth(bool value);

  void SetDash(bool value);

  void SetMiterLimit(int value);

  void ClearState();
}

internal interface IStyleResolver
{
  bve Resolve(ChildNode node);

  bve ResolveDefault(ChildNode node);
}

[ComVisible(true)]
[lda]
[ptc]
[pmt(kar.Read | kar.Write)]
internal interface IComputedStyleProvider : IDocumentHolder
{
  /// <summary>
  /// Both overloads carry the same script name. A call without the pseudo-element argument binds to
  /// the one-argument form.
  /// </summary>
  [odl("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(Node element);

  [odl("getComputedStyle")]
  ICssStyleDeclaration GetComputedStyle(
    Node element,
    string pseudoElement);
}

internal enum CompressionMode2
{
  Compress,
  Decompress,
}

internal interface IImageDescriber
{
  Task<List<ImageDescriptionResult>> DescribeImagesAsync(
    DocumentCollection documents,
    CancellationToken? cancellationToken);
}

/// <summary>
/// Inside the global namespace this declaration takes precedence over System.IO.BufferedStream,
/// even though System.IO is imported. References written in this namespace therefore resolve to
/// this abstract type. SetPosition takes an int, unlike Stream.Position, which is a long.
/// </summary>
internal abstract class BufferedStream : Stream
{
  public abstract void SetPosition(int position);
}

internal interface IResourceCollection
{
  cce[] GetFonts();

  bvc[] GetImages();
}

internal abstract class NodeFactory
{
  internal abstract IAsyncReader CreateStyle(Node node);
}

internal interface IVisitor4
{
  void Visit(oy item);
}

internal interface IValueConverter
{
  object Convert(
    IOptionalSource source,
    Type targetType,
    bfx context,
    IValueConverter fallback);
}

internal interface IDocumentSections
{
  skx GetStyles();

  jio GetContents();
}

internal interface IAnchorSetter
{
  void Set(nj anchor, float value);

  void Set(nj anchor, qgs value);
}

/// <summary>
/// Abstract base whose only member writes to a TextWriter. ISerializer has the same shape as an
/// interface.
/// </summary>
internal abstract class Serializable2
{
  public abstract void WriteTo(TextWriter writer);
}

[ComVisible(true)]
[pmt(kar.Read)]
internal interface IHostEnvironment
{
  zqp GetHistory();

  pna GetNavigator();

  aadf GetScreen();

  ohj GetLocationObject();

  void SetEventListener(BaseRenderer listener);

  void SetEventListener(qlo listener);
}

internal interface IElementVisitor
{
  void Visit(tml element);

  void Visit(dbx element);

  void Visit(too element);

  void Visit(vmv element);

  void Visit(mnx element);

  void Visit(yni element);

  void Visit(krr element);

  void Visit(
    aals element);

  void Visit(fwg element);
}

internal interface IPropertyStore
{
  object GetValue(object key);

  void SetValue(
    object key,
    object value);

  IResourceHolder GetCache();

  void SetCache(IResourceHolder cache);
}

internal interface IElementFactory
{
  cqe Create(rvi name);

  cqe Create(
    rvi name,
    cey options);

  cqe Create(
    tzq document,
    string namespaceUri,
    rvi name,
    cey options);
}

/// <summary>
/// Counterclockwise is 0 and Clockwise is 1, so a default-initialized value reads as
/// Counterclockwise.
/// </summary>
internal enum WindingDirection
{
  Counterclockwise,
  Clockwise,
}

internal interface IScriptRunner
{
  object Invoke(
    ioo function,
    object[] arguments);

  object Render(
    IScriptRunner runner,
    float x,
    int count,
    float y,
    string text,
    string font,
    string style,
    float size,
    bool fill);
}

/// <summary>
/// The class constraint lets T be compared against null in both GetBinding and SetBinding.
/// </summary>
internal interface IBindable<T> : IContainer2<T> where T : class
{
  bwt<T> GetBinding();

  void SetBinding(bwt<T> binding);
}

/// <summary>
/// Fifteen members with implicit values 0 through 14. default(CssKeyword) is Option0.
/// </summary>
internal enum CssKeyword
{
  Option0,
  Option1,
  Option2,
  Option3,
  Option4,
  Option5,
  Option6,
  Option7,
  Option8,
  Option9,
  Option10,
  Option11,
  Option12,
  Option13,
  Option14,
}

internal interface ITextPainter
{
  void MoveTo(float x, float y);

  void Stroke();

  void CurveTo(
    float x,
    float y,
    float radius);

  void ClosePath();

  void Fill();

  void SetLineWidth(float width);

  void DrawText(
    dya font,
    string text,
    float size,
    FontStyle style,
    xbh color,
    float width,
    string alignment);

  void DrawTextLine(
    dya font,
    string text,
    float size,
    FontStyle style,
    xbh color,
    string alignment,
    string decoration);

  void DrawImage(
    float x,
    float y,
    hxs image,
    string name);
}

internal interface IValueHolder4
{
  IReadyState GetValue();

  void SetValue(IReadyState value);
}

internal interface IContextRegistry : IScriptValueAccessor, fyg
{
  object CreateList<T>();

  object GetTable<TKey, TValue>();

  int IndexOf(string key);

  void SetCapacity(int capacity);

  bool HasKey(string key);

  object Peek();
}

internal interface IRecordFilter<T> where T : class
{
  T GetCurrent();

  bool Accept(T record);
}

/// <summary>
/// Count is a separate field, not derived from Items.Length, so code that fills Items must set it
/// itself.
/// </summary>
internal sealed class ResultBundle
{
  public pxu[] Items;
  public ewx Header;
  public int Count;
}

internal interface IStreamReader3
{
  Stream GetStream();

  int GetPosition();

  void Rewind();

  void Close();
}

internal interface IMarkupNode : IWorkbookView, IDataCursor, IDocumentObject, IDomNode
{
  string GetTagName();

  List<IDocumentObject> GetChildren3();

  IDocumentObject GetParent();

  bie GetAttributes3();

  void SetAttributes(bie attributes);

  int GetChildCount();

  int GetDepth();
}

internal interface INumeric : IDocumentObject
{
  int AsInt();

  uint AsUInt();

  double AsDouble();

  long AsLong();

  float AsFloat();

  double GetRatio();

  void SetRatio(double value);

  /// <summary>
  /// Redeclares ToString with new so that it is part of the interface contract. A public ToString
  /// override on the implementing class satisfies it.
  /// </summary>
  new string ToString();
}

internal interface IPackage
{
  vtt GetResources();

  aaqu GetCatalog();

  aamj GetPages();

  nqo GetTrailer();

  swn<hqw> GetObjects();

  ktg GetStream();
}

internal interface IRootSource
{
  SortedDictionary<string, bop.bot> GetEntries();

  jje GetRoot();
}

[ComVisible(true)]
[pmt(kar.Read | kar.Write)]
internal interface ILoggerScope
{
  ILoggerScope WithLogger(ILogger logger);

  ILoggerScope Enter();

  ILoggerScope Exit();
}

internal interface IPaintOptions
{
  ubm GetFill();

  void SetFill(ubm fill);

  ubm GetStroke();

  void SetStroke(ubm stroke);

  float GetOpacity();

  void SetOpacity(float value);

  bool GetVisible();

  void SetVisible(bool value);

  void AddRange(
    List<faz> items);

  void Add(faz item);

  gur GetShadow();

  void Remove(faz item);
}

/// <summary>
/// Each value is a 32-bit ICC colour-space signature, a four-byte code with the first byte in the
/// high-order position, as the hex comments show. The type is uint to match that unsigned field.
/// </summary>
internal enum ColorSpaceSignature : uint
{
  XyzData = 1482250784, // 0x58595A20
  LabData = 1281450528, // 0x4C616220
  LuvData = 1282766368, // 0x4C757620
  YCbCrData = 1497588338, // 0x59436272
  YxyData = 1501067552, // 0x59787920
  RgbData = 1380401696, // 0x52474220
  GrayData = 1196573017, // 0x47524159
  HsvData = 1213421088, // 0x48535620
  HlsData = 1212961568, // 0x484C5320
  CmykData = 1129142603, // 0x434D594B
  CmyData = 1129142560, // 0x434D5920
  /// <summary>
  /// The N-colour tags share their low three bytes and differ only in the top byte. That byte runs
  /// 0x32 to 0x39 for N2 to N9, then 0x41 to 0x46 for N10 to N15, skipping 0x3A to 0x40.
  /// </summary>
  N2ColorData = 843271250, // 0x32434C52
  N3ColorData = 860048466, // 0x33434C52
  N4ColorData = 876825682, // 0x34434C52
  N5ColorData = 893602898, // 0x35434C52
  N6ColorData = 910380114, // 0x36434C52
  N7ColorData = 927157330, // 0x37434C52
  N8ColorData = 943934546, // 0x38434C52
  N9ColorData = 960711762, // 0x39434C52
  N10CcolorData = 1094929490, // 0x41434C52
  N11ColorData = 1111706706, // 0x42434C52
  N12ColorData = 1128483922, // 0x43434C52
  N13ColorData = 1145261138, // 0x44434C52
  N14ColorData = 1162038354, // 0x45434C52
  N15ColorData = 1178815570, // 0x46434C52
  NamedData = 1852662636, // 0x6E6D636C
  UnknownData = 1061109567, // 0x3F3F3F3F
}

[ComVisible(true)]
[lda]
[ptc]
[pmt(kar.Read | kar.Write)]
internal interface IOwnerElementHolder
{
  [odl("ownerElement")]
  Node OwnerElement { get; }
}

internal interface IConstructorResolver
{
  ConstructorInfo Resolve(
    Type type,
    object[] arguments);
}

internal interface IVectorOps
{
  aaos Combine(aaos left, aaos right);

  void Accumulate(
    aaos left,
    aaos right,
    aaos result);
}

internal interface ILayoutEngine
{
  RectangleF GetBounds(Head head);

  kju GetStyle(Node node);

  qvc Layout(
    xuj box,
    kju style,
    string text);
}

internal interface IResultSlot
{
  void SetSlot(ScanState state);

  ScanState GetSlot();
}

internal interface ISourceProvider
{
  jqa GetSource();
}

/// <summary>
/// Overlays a char with its two bytes. LowByte shares offset 0 with Character and HighByte sits at
/// offset 1. Which byte holds the low-order bits depends on platform endianness. On a little-endian
/// machine, Character 0x0041 gives LowByte 0x41 and HighByte 0x00.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ByteCharUnion
{
  [FieldOffset(1)]
  public byte HighByte;
  [FieldOffset(0)]
  public byte LowByte;
  [FieldOffset(0)]
  public char Character;
}

internal interface IPenContext : IDataBuffer, mf, IFillSource, IDisposable
{
  IPathBuilder4 GetPen();

  void SetPen(IPathBuilder4 pen);

  PointF GetPosition();

  void SetPosition(PointF position);
}

internal interface IDocumentBuilder2 : IImageContext, IDisposable
{
  IStampShape Render(
    RectangleF bounds,
    float rotation,
    bool clip,
    IStrokeStyle[] strokes,
    WrapMode wrapMode);

  IImageCanvas Load(byte[] data);

  IImageCanvas Load(
    byte[] data,
    int offset,
    int count);

  IImageCanvas Load(Stream stream);

  IImageCanvas Load(IImageSource source);

  IImageCanvas Load(int width, int height);

  go Parse(byte[] data);

  PointF[] ToPoints(object value);
}

internal interface IAnimationTimeline
{
  sq GetTarget();

  double GetDuration();

  void SetDuration(double value);

  double GetStart();

  rok GetTiming();

  IBoundsProvider GetEasing();

  double GetEnd();

  void SetEnd(double value);

  new string ToString();
}

internal interface IRefreshable2
{
  void Refresh();
}

[ComVisible(true)]
[pmt(kar.Read | kar.Write)]
internal interface IPaintBindings
{
  dpi GetDashPattern();

  void SetDashPattern(dpi pattern);

  wee GetColorSpace();

  void SetColorSpace(wee colorSpace);
}

[ComVisible(true)]
[pmt(kar.Read | kar.Write)]
internal delegate void ItemsCallback(IList<qrl> items, itf context);

/// <summary>
/// Offset is a long while Width, Height and Flags are ints. Entries is null until assigned.
/// </summary>
internal sealed class TableHeader
{
  public int Width;
  public int Height;
  public long Offset;
  public int Flags;
  public int[] Entries;
}

/// <summary>
/// None is set to 0 explicitly, and Rle, Lzw and Flate follow as 1, 2 and 3. A zeroed value
/// therefore means None.
/// </summary>
internal enum CompressionKind
{
  None = 0,
  Rle,
  Lzw,
  Flate,
}

internal interface IContentBuilder
{
  void SetMode(int mode);

  bool IsReady();

  void SetReady(
    bool value);

  void SetClipped(
    bool value);

  int GetDepth();

  void SetDepth(
    int value);

  zhe GetFilter();

  void SetFilter(
    zhe filter);

  int GetOffset();

  void SetOffset(
    int value);

  tsy GetBlendMode();

  void SetBlendMode(
    tsy mode);

  void Write(
    byte[] data);

  void Translate(
    float x,
    float y);

  void Push();

  void Pop();

  void Clear();

  IDictionary<int, zhe> GetFilters();

  zhe GetFilterAt(int index);

  zhe GetFilterFor(tsy mode);

  lma Transform(lma value);
}

[ComVisible(true)]
[lda]
[odl("SVGFilterPrimitiveStandardAttributes")]
[pmt(kar.Read | kar.Write)]
internal interface ISvgPrimitiveAttributes
{
  [odl("x")]
  fjl X { get; }

  [odl("y")]
  fjl Y { get; }

  [odl("width")]
  fjl Width { get; }

  [odl("height")]
  fjl Height { get; }

  [odl("result")]
  dbs Result { get; }
}

internal interface ITextNode2 : per
{
  string GetValue();

  void SetValue(string value);

  apq GetOwner();

  void SetOwner(apq owner);
}

internal interface ISequence : IPathData2
{
  int GetIndex();

  void Next();

  void Reset();
}

/// <summary>
/// Values are the numeric cmap subtable format numbers from the TrueType/OpenType format, so a
/// format field read from a font can be cast directly. Odd numbers below 13 are not defined here,
/// so such a cast yields an unnamed value.
/// </summary>
internal enum CmapFormat
{
  Format0,
  Format2 = 2,
  Format4 = 4,
  Format6 = 6,
  Format8 = 8,
  Format10 = 10, // 0x0000000A
  Format12 = 12, // 0x0000000C
  Format13 = 13, // 0x0000000D
  Format14 = 14, // 0x0000000E
}

internal interface IRootProvider
{
  ukb GetRoot();

  qgs GetSpan();
}

internal interface IEventHandler
{
  void Handle(object sender, rbk args);
}

internal interface IWrapper2
{
  Scope2 Wrap(object value);
}

internal interface IPageGeometry
{
  iin GetPageBox();

  hmp GetTopMargin();

  hmp GetRightMargin();

  hmp GetLeftMargin();

  hmp GetBottomMargin();

  hmp GetPadding();

  mbf GetPageSize();
}

internal interface IRenderer2 : ras
{
  void Draw(object target, IPageMetrics metrics);

  void DrawAt(
    object target,
    int x,
    int y,
    IPageMetrics metrics);
}

internal interface IHasItems
{
  List<oin> GetItems();

  void SetItems(List<oin> items);
}

internal interface IBuilder
{
  ResultValue Create(bool strict, IPassThrough input);
}

/// <summary>
/// BuildWith takes four independent flags. IsOpen, IsEmpty and IsClosed are separate queries, not
/// one state value.
/// </summary>
internal interface IContextState
{
  njo BuildWith(
    bool first,
    bool second,
    bool third,
    bool fourth);

  void Close();

  bool IsOpen();

  bool IsEmpty();

  bool IsClosed();

  void Attach(
    fly target);

  bool Import(
    Dictionary<string, cic> values);

  bool CanWrite();

  bool CanRead();
}

[ComVisible(true)]
[pmt(kar.Read)]
internal interface ISerializer
{
  void Serialize(TextWriter writer);
}

internal abstract class NamedNode : xfm
{
  internal abstract string GetName();
}

internal interface IToggle3
{
  bool IsEnabled();

  void SetEnabled(bool value);
}

/// <summary>
/// Operator is qualified with the DraneZo namespace because only DraneZo.AI is imported at the top
/// of this file.
/// </summary>
internal interface IOperatorNode : aahm
{
  DraneZo.Operator GetOperator();

  bool IsVisible();

  bool IsSelected();

  bool IsEditable();

  bool IsDefault();

  string GetValue();

  string GetKind();
}

/// <summary>
/// Exposes a single read-only flag with no setter, so any change of marking happens in the
/// implementing type.
/// </summary>
internal interface IFlaggable
{
  bool IsMarked();
}
