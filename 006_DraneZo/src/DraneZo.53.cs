/*
 * Declares shared contracts for a document-processing program: enums for ICC tag signatures,
 * script token kinds, CSS units, compression settings and value-kind flags; interfaces covering
 * page context, rendering, path building, fonts, bundles and DOM-style navigation; and plain
 * field-only data holders. None of the interfaces or abstract classes carries a body, so behaviour
 * comes from implementing types, and the holder classes and structs hold only fields with no
 * checks. Where enums encode rules, they do it through values: several names alias one number, and
 * some flag members are masks built from other members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Backed by int, so each signature fits a 32-bit field. Three pairs share a value: BlueColorantTag
/// and BlueMatrixColumnTag, GreenColorantTag and GreenMatrixColumnTag, RedColorantTag and
/// RedMatrixColumnTag. Equal enum values cannot be told apart at run time, so ToString on one may
/// yield either name; compare by value, not by name.
/// </summary>
internal enum IccTagSignature : int
{
    /// <summary>
    /// The numbered groups are consecutive integers: AtoB0Tag is 1093812784 and AtoB2Tag is
    /// 1093812786, so AtoB0Tag + 2 equals AtoB2Tag. The BtoA, DtoB, BtoD, Preview and Ps2Crd groups
    /// follow the same pattern.
    /// </summary>
    AtoB0Tag = 1093812784,
    AtoB1Tag = 1093812785,
    AtoB2Tag = 1093812786,
    /// <summary>
    /// Same value as BlueMatrixColumnTag on the next line, so a switch over this enum may hold a
    /// case label for only one of the two names; that label covers both.
    /// </summary>
    BlueColorantTag = 1649957210,
    BlueMatrixColumnTag = 1649957210,
    BlueTrcTag = 1649693251,
    BtoA0Tag = 1110589744,
    BtoA1Tag = 1110589745,
    BtoA2Tag = 1110589746,
    CalibrationDateTimeTag = 1667329140,
    CharTargetTag = 1952543335,
    ChromaticAdaptationTag = 1667785060,
    ChromaticityTag = 1667789421,
    ColorantOrderTag = 1668051567,
    ColorantTableTag = 1668051572,
    ColorantTableOutTag = 1668050804,
    ColorimetricIntentImageStateTag = 1667852659,
    CopyrightTag = 1668313716,
    CrdInfoTag = 1668441193,
    DataTag = 1684108385,
    DateTimeTag = 1685350765,
    DeviceMfgDescTag = 1684893284,
    DeviceModelDescTag = 1684890724,
    DeviceSettingsTag = 1684371059,
    DtoB0Tag = 1144144432,
    DtoB1Tag = 1144144433,
    DtoB2Tag = 1144144434,
    DtoB3Tag = 1144144435,
    BtoD0Tag = 1110590512,
    BtoD1Tag = 1110590513,
    BtoD2Tag = 1110590514,
    BtoD3Tag = 1110590515,
    GamutTag = 1734438260,
    GrayTrcTag = 1800688195,
    /// <summary>
    /// Shares its value with GreenMatrixColumnTag, so the switch-label rule noted for the blue pair
    /// applies here too.
    /// </summary>
    GreenColorantTag = 1733843290,
    GreenMatrixColumnTag = 1733843290,
    GreenTrcTag = 1733579331,
    LuminanceTag = 1819635049,
    MeasurementTag = 1835360627,
    MediaBlackPointTag = 1651208308,
    MediaWhitePointTag = 2004119668,
    NamedColor2Tag = 1852009522,
    OutputResponseTag = 1919251312,
    PerceptualRenderingIntentGamutTag = 1919510320,
    Preview0Tag = 1886545200,
    Preview1Tag = 1886545201,
    Preview2Tag = 1886545202,
    PrintConditionTag = 1886675822,
    ProfileDescriptionTag = 1684370275,
    ProfileSequenceDescTag = 1886610801,
    ProfileSequceIdTag = 1886611812,
    Ps2Crd0Tag = 1886610480,
    Ps2Crd1Tag = 1886610481,
    Ps2Crd2Tag = 1886610482,
    Ps2Crd3Tag = 1886610483,
    Ps2CsaTag = 1886597747,
    Ps2RenderingIntentTag = 1886597737,
    /// <summary>
    /// Shares its value with RedMatrixColumnTag; the same aliasing and switch-label rule holds.
    /// </summary>
    RedColorantTag = 1918392666,
    RedMatrixColumnTag = 1918392666,
    RedTrcTag = 1918128707,
    SaturationRenderingIntentGamutTag = 1919510322,
    ScreeningDescTag = 1935897188,
    ScreeningTag = 1935897198,
    TechnologyTag = 1952801640,
    UcrBgTag = 1650877472,
    ViewingCondDescTag = 1987405156,
    ViewingConditionsTag = 1986618743,
}

/// <summary>
/// NoTag is 0, the value of default(TagKind), so an unassigned field or a new array element of this
/// type reads as NoTag.
/// </summary>
internal enum TagKind : int
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}

/// <summary>
/// GetScale and GetOffset each come in two forms, one without arguments and one taking an nvn
/// source, so implementers must supply both variants. SetOffset is the only setter shown.
/// </summary>
internal interface INumericState
{
    double GetScale();
    double GetScale(nvn source);
    int GetCount();
    bool IsEnabled();
    int GetOffset();
    int GetOffset(nvn source);
    void SetOffset(int offset);
    int GetLevel();
}

/// <summary>
/// Compress is 0, so an unset field of this type means Compress, not Decompress.
/// </summary>
internal enum CompressionDirection : int
{
    Compress = 0,
    Decompress = 1,
}

/// <summary>
/// Extends both generic and non-generic IEnumerable, so instances work in foreach and can be passed
/// where IEnumerable&lt;IXmpField&gt; is expected. Items are reachable by index, through the count
/// and as an array copy. Removal works either by item or by position.
/// </summary>
internal interface IItemCollection3 : IEnumerable<IXmpField>, IEnumerable
{
    int GetCount();
    IXmpField this[int index] { get; }
    IXmpField[] ToArray();
    void AddItem(IXmpField item);
    void RemoveItem(IXmpField item);
    void RemoveAt(int index);
}

/// <summary>
/// The on/off state is a getter/setter pair rather than a property, and the interface also derives
/// from IPdfObject.
/// </summary>
internal interface IToggleable3 : IPdfObject
{
    bool GetIsOn();
    void SetIsOn(bool value);
}

/// <summary>
/// Receives two resolvers, a converter sequence and an int count, and returns an aacg; any method
/// with that exact signature can be assigned to it.
/// </summary>
internal delegate aacg ProcessCallback(ITypeResolver4 resolver, ITypeResolver2 typeResolver, IEnumerable<ITypeConverter> converters, int count);

internal interface IPageContext2
{
    szw GetSection();
    zkg GetResources();
    tuy GetRenderState();
    DraneZo.Page GetPage();
    IDocumentCollections GetImages();
    IItemGroup GetState();
    sjq GetChild(zje key);
    List<IOperatorInfo> GetItems();
}

/// <summary>
/// None is 0 and is the default. Percent through CH are relative, font and viewport units; MM
/// through PC are absolute lengths; DEG through TURN are angles; MS and S are times; Hz and kHz are
/// frequencies. Values run from 0 to 23 with no gaps, so a unit can index a 24-element array
/// directly.
/// </summary>
internal enum CssUnit2 : int
{
    None = 0,
    Percent = 1,
    EM = 2,
    EX = 3,
    PX = 4,
    GD = 5,
    REM = 6,
    VW = 7,
    VH = 8,
    VM = 9,
    CH = 10,
    MM = 11,
    CM = 12,
    IN = 13,
    PT = 14,
    PC = 15,
    DEG = 16,
    GRAD = 17,
    RAD = 18,
    TURN = 19,
    MS = 20,
    S = 21,
    Hz = 22,
    kHz = 23,
}

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal interface IStyleSheetHost2
{
    IMediaRule Sheet { get; }
}

internal interface IBindingTarget2
{
    void Bind(IDrawingContext context, amf target);
}

[ComVisible(true)]
[Provider(ProviderKind.Standard)]
internal interface IContentHolder2
{
    knu Content { get; }
}

internal interface IErrorHandler2
{
    object HandleError(int code, Exception exception);
}

/// <summary>
/// Pairs a descriptor with a raw byte buffer. Both are public mutable fields with no checks, so
/// either may be null and they can be set independently.
/// </summary>
internal sealed class PayloadHolder
{
    public bsl Descriptor;
    public byte[] Payload;
}

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal interface IBorderStyle
{
    Color GetColor();
    void SetColor(Color color);
    float GetWidth();
    void SetWidth(float width);
}

internal interface IPainter
{
    void DrawLine(DomNodeBase from, DomNodeBase to);
    void DrawPoint(DomNodeBase point);
    void DrawShape(DomNodeBase shape, DomNodeBase outline, ParentNode parent, bool closed);
    void FillShape(DomNodeBase shape, ParentNode parent);
    void ClipTo(DomNodeBase shape);
    IDisposable BeginScope(IPathBuilder3 builder);
}

/// <summary>
/// The single factory member is internal abstract, so only classes in the same assembly can
/// override it and derive concrete steps.
/// </summary>
internal abstract class RenderStepBase
{
    internal abstract rzl CreateRenderer(ICompressionFactory factory, IBoxBuilder builder, www options);
}

internal interface IPlaybackState
{
    bool IsPlaying();
    bool IsPaused();
    tur GetSource();
    bool IsBuffering();
    TimeSpan GetPosition();
}

/// <summary>
/// Backed by byte, so each kind takes one byte. Values 0 to 11 are consecutive, and Extension uses
/// 255, the largest byte value, leaving 12 through 254 free. Unknown is 0, the default.
/// </summary>
internal enum TokenKind4 : byte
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

internal interface IHasResult
{
    IImageData GetResult();
}

/// <summary>
/// Maps uint keys to shn items. GetKeysFor returns a list, so the contract lets one item sit under
/// several keys, while GetKey yields a single uint for an item.
/// </summary>
internal interface IUintSet
{
    shn GetItem(uint key);
    uint GetKey(shn item);
    List<uint> GetKeysFor(shn item);
    List<uint> GetAllKeys();
    void Assign(uint key, shn item);
    void Reset();
    void Compact();
    void Normalize();
    bool Contains(uint key);
    int IndexOf(uint key);
    bool Remove(uint key);
    int GetCount();
    void Clear();
}

/// <summary>
/// Both Load overloads take a base URI and options; one reads from a Stream and the other from a
/// path string.
/// </summary>
internal interface IDocumentLoader
{
    kev Load(Stream stream, string baseUri, xwi options);
    kev Load(string path, string baseUri, xwi options);
}

/// <summary>
/// Extends DOMRectReadOnly and adds settable X, Y, Width and Height. Each carries a SerialName
/// equal to its lowercase script name.
/// </summary>
[Exclude]
[SerialName("DOMRect")]
internal interface IDomRect : DOMRectReadOnly
{
    [SerialName("x")]
    double X { get; set; }

    [SerialName("y")]
    double Y { get; set; }

    [SerialName("width")]
    double Width { get; set; }

    [SerialName("height")]
    double Height { get; set; }
}

internal interface IResultProvider2
{
    IOptionalValue2 GetResult();
}

/// <summary>
/// Field-only record: ints start at 0 and the two strings start as null until assigned, with
/// nothing enforcing consistency between the position and size fields.
/// </summary>
internal sealed class RecordData
{
    public int Id;
    public string Name;
    public string Caption;
    public int Kind;
    public int Flags;
    public int Left;
    public int Top;
    public int Width;
    public int Height;
    public int Order;
    public int Span;
    public int Group;
    public int Style;
    public int Weight;
    public int Spacing;
    public int Margin;
    public int Padding;
    public int Index;
}

/// <summary>
/// Render takes the object CreateContext returned, so CreateContext must be called first and its
/// result passed to each Render call. One overload takes only nodes; the other takes element stores
/// as well.
/// </summary>
internal interface IRenderer3
{
    IDisposable CreateContext();
    void Render(IDisposable context, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, ParentNode[] nodes);
    void Render(IDisposable context, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, ElementStore[] elements, ParentNode[] nodes);
}

internal delegate bool MatchPredicate2(string left, string right);

/// <summary>
/// Every method returns IPathBuilder7, so calls chain, for example
/// builder.Reset().SetWidth(1.5).CurveTo(0, 0, 1, 1, 2, 0).Close(). CurveTo takes three points as
/// six doubles: two control points and an end point.
/// </summary>
internal interface IPathBuilder7 : IGraphicsFactory
{
    IPathBuilder7 Close();
    IPathBuilder7 Reset();
    IPathBuilder7 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder7 LineTo(double value);
    IPathBuilder7 SetFill(IDashPattern pattern);
    IPathBuilder7 SetMode(IRenderMode mode);
    IPathBuilder7 SetWidth(double width);
    IPathBuilder7 SetDash(double[] pattern, double phase);
    IPathBuilder7 AddTransform(IGraphicsState5 state);
    IPathBuilder7 RotateBy(double angle);
    IPathBuilder7 AppendText(string text);
}

[ComVisible(true)]
[Provider(ProviderKind.Standard)]
internal interface IFileInfo
{
    string GetName();
    wkq GetKind();
    string GetPath();
    ushort GetVersion();
    bool IsReadOnly();
}

internal interface IFontPair
{
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool IsEmbedded();
    IAnnotationManager GetFallback();
}

/// <summary>
/// A struct, so assignment and argument passing copy all three fields; changing the copy leaves the
/// original untouched.
/// </summary>
internal struct ColorSample2
{
    public int Red;
    public int Green;
    public byte Blue;
}

/// <summary>
/// Entries can be added from a Stream or a byte array, and each Add returns the entry it created as
/// an IKeyValue. The bundle enumerates its entries, writes itself out through Save, and is
/// IDisposable.
/// </summary>
internal interface IBundleStream : IEnumerable<IKeyValue>, IEnumerable, IDisposable
{
    CompressionLevel2 GetOptions();
    void SetOptions(CompressionLevel2 options);
    IKeyValue Add(string name, string comment, Stream content);
    IKeyValue Add(string name, string comment, byte[] content);
    void Save(Stream output);
}

/// <summary>
/// Accept takes a visitor, so operations are dispatched by the concrete element type. Clone returns
/// the base type, and callers cast if they need the concrete one.
/// </summary>
internal abstract class ElementBase
{
    public abstract void Accept(wbc visitor);
    public abstract ElementBase Clone();
}

internal interface IGroupList
{
    IList<ChildHandlerBase> GetGroups();
}

/// <summary>
/// Besides sequential reads, it offers random access through CharAt, searches forward and backward
/// for one dcm value or any key of a dictionary, and reports line and column. SetSource replaces
/// the text being read.
/// </summary>
internal interface ICharReader2
{
    int GetPosition();
    char PeekChar();
    char ReadChar();
    char GetCurrentChar();
    int IndexOf(dcm value);
    int IndexOf(Dictionary<dcm, object> values);
    int GetLength();
    int LastIndexOf(dcm value);
    int LastIndexOf(Dictionary<dcm, object> values);
    char ReadEscape();
    char ReadCodePoint();
    int GetLine();
    int GetColumn();
    void SetSource(string source);
    Dictionary<string, object> GetAttributes();
    IDictionary<dcm, object> GetProperties();
    char CharAt(int index);
    int GetOffset();
}

internal interface IHasSource
{
    lwb GetSource();
}

internal interface IJobVisitor
{
    void Visit(IFormatTarget target);
}

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal abstract class MatchableBase
{
    public abstract bool Matches(IPageLayout layout);
}

internal static class LookupTables2
{
    public static readonly short[] ShortValues;
}

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.All)]
internal interface IElementNavigation
{
    [SerialName("firstElementChild")]
    [pcp]
    ElementStore FirstElementChild2 { get; }

    [SerialName("lastElementChild")]
    [pcp]
    ElementStore LastElementChild2 { get; }

    [SerialName("previousElementSibling")]
    ElementStore PreviousElementSibling { get; }

    [SerialName("nextElementSibling")]
    ElementStore NextElementSibling { get; }

    [SerialName("childElementCount")]
    int ChildElementCount2 { get; }
}

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.All)]
internal interface IViewBoxable
{
    [SerialName("viewBox")]
    ayh ViewBox { get; }

    [SerialName("preserveAspectRatio")]
    bbk PreserveAspectRatio { get; }
}

internal interface IFactory2
{
    IPropertyValue Create(byte kind, string name, string text, object value, object context, vfo options);
}

internal interface ITextTransform
{
    string Transform(string text, bool flag);
}

internal interface IResolver5
{
    IIndexedSetter Resolve(lag key);
}

internal interface IStateMachine
{
    void Start();
    void Stop();
    void Pause();
    void Resume();
    void Reset();
}

/// <summary>
/// Values is an array reference, so copying this struct copies only the reference: both copies
/// share one array, while Total is copied independently.
/// </summary>
internal struct IntArrayHolder
{
    public int[] Values;
    public long Total;
}

internal delegate void VoidAction();

internal sealed class LabelInfo
{
    public PointF Position;
    public string Text;
}

internal interface IValueLookup2
{
    IMatcher2 Lookup(lag key, int index);
}

internal interface IStreamWriter
{
    void Write(Stream output);
    void WriteEntry(string name, string comment, Stream content);
}

internal abstract class ContentNodeBase : ewc
{
    public abstract bool IsRoot();
    public abstract hie GetParent();
}

internal interface INamed3
{
    string GetName();
}

internal interface IViewerBinder
{
    void Bind(DraneZo.Facades.PdfViewer viewer);
}

internal abstract class TextBufferBase : IBufferSource
{
    public abstract int GetLength();
    public abstract byte[] GetBuffer();
    public abstract string GetSegment(int index);
    public abstract void Append(string text);
    public abstract void Insert(string text, int index);
    public abstract void RemoveAt(int index);
    public abstract string this[int index] { get; set; }
}

internal interface IRecordWithText : IPdfObject
{
    string GetKey();
    string GetIsOn();
    void SetIsOn(string value);
    string ToString();
}

internal interface IValueSlot
{
    object GetValue();
    void Attach(IStateSink sink);
}

/// <summary>
/// Several names alias one number: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, BestCompression and Level9 are 9. Valid values span 0 to 9, and ToString on an
/// aliased value may return either name.
/// </summary>
internal enum CompressionLevel : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

/// <summary>
/// T is contravariant (in), so an IComparer2&lt;object&gt; can be used where an
/// IComparer2&lt;string&gt; is required. Compare returns a double rather than the int used by the
/// standard IComparer&lt;T&gt;.
/// </summary>
internal interface IComparer2<in T>
{
    double Compare(T left, T right);
}

/// <summary>
/// Exposes the bitmap together with the System.Drawing BitmapData type, which describes pixel
/// memory obtained through Bitmap.LockBits. The stride is a long here. ReadPalette fills
/// caller-supplied index, colour and alpha arrays, while SplitChannels allocates its two output
/// arrays.
/// </summary>
internal interface IImageSource2
{
    int GetWidth();
    int GetHeight();
    Bitmap GetBitmap();
    void SetBitmap(Bitmap bitmap);
    PixelFormat GetPixelFormat();
    BitmapData GetBitmapData();
    long GetStride();
    void SetStride(long stride);
    void Lock();
    void ReadPalette(int count, ushort[] indices, byte[] colors, byte[] alpha);
    void SplitChannels(int count, out byte[] colors, out byte[] alpha);
    void WriteData(byte[] data);
    void Unlock();
}

internal interface IPageSource
{
    IAsyncRenderer LoadPage(string url, ParentNode parent);
}

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.All)]
internal interface ILinkable
{
    [SerialName("href")]
    ler Href { get; }
}

/// <summary>
/// Three Render overloads: element stores with or without an extra bool, or parent nodes. All take
/// the context object returned by CreateContext.
/// </summary>
internal interface IRenderer22
{
    IDisposable CreateContext();
    void Render(IDisposable context, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, ElementStore[] elements);
    void Render(IDisposable context, IGraphicsCanvas2 canvas, bool flag, CancellationToken cancellationToken, ElementStore[] elements);
    void Render(IDisposable context, IGraphicsCanvas2 canvas, CancellationToken cancellationToken, ParentNode[] nodes);
}

internal interface IScaler
{
    double Scale(double value);
}

/// <summary>
/// Set returns an aakg value, and TryGet follows the out-parameter pattern, so callers can test for
/// a key without relying on how Get treats a missing one.
/// </summary>
internal interface IKeyedStore : IEnumerable<KeyValuePair<string, aakg>>, IEnumerable
{
    aakg Set(string key, aakg value);
    void Remove(string key);
    aakg Get(string key);
    bool TryGet(string key, out aakg value);
    int GetCount();
    IEnumerable<aakg> GetValues();
}

/// <summary>
/// Both the properties and the methods carry SerialName values matching their lowercase script
/// names. The interface also inherits IDomTreeWalker and IDisposable.
/// </summary>
[ComVisible(true)]
[Exclude]
[SerialName("NodeIterator")]
[Provider(ProviderKind.All)]
internal interface INodeIterator : IDomTreeWalker, IDisposable
{
    [SerialName("referenceNode")]
    DomNodeBase ReferenceNode { get; }

    [SerialName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode { get; }

    [SerialName("nextNode")]
    DomNodeBase NextNode();

    [SerialName("previousNode")]
    DomNodeBase PreviousNode();

    [SerialName("detach")]
    void Detach();
}

internal interface IAttributed : tvr
{
    IDictionaryNode GetAttribute();
    List<tvr> GetChildren();
}

internal interface IReadyCheck
{
    bool IsReady();
}

/// <summary>
/// Returns LinkedListNode&lt;IMetricsSource&gt;, a node type that belongs to a
/// System.Collections.Generic.LinkedList. Given the node that FindNode returns,
/// LinkedList.Remove(node) or AddAfter run in constant time without searching again.
/// </summary>
internal interface INodeCollection2 : ILabelled, ILinker, IEnumerable<IMetricsSource>, IEnumerable
{
    IMetricsSource GetFirst();
    IMetricsSource GetLast();
    LinkedListNode<IMetricsSource> FirstNode();
    IMetricsSource Pop();
    LinkedListNode<IMetricsSource> LastNode();
    IMetricsSource Peek();
    void Clear();
    IMetricsSource Take();
    INodeCollection2 Copy();
    void Sort();
    LinkedListNode<IMetricsSource> FindNode(IMetricsSource item);
}

/// <summary>
/// SetValue has an argument-free overload beside SetValue(int), and Advance takes an amount and
/// returns an int.
/// </summary>
internal interface ICounter2
{
    void Initialize();
    int Advance(int amount);
    int GetValue();
    int GetLimit();
    void SetValue(int value);
    void SetValue();
    void SetLimit(int limit);
    void SetStep(int step);
    int GetStep();
    string GetName();
}

internal interface IRequestScope : IDisposable
{
    tuh GetRequest();
}

internal interface INameHolder
{
    string GetName();
}

internal interface IListBuilder
{
    List<sdy> Build(List<IDimensionValue> values, IRatioProvider ratios);
}

internal interface IMetadataSource2 : zwf
{
    IPageDocument GetMetadata();
}

/// <summary>
/// Twelve overloads: for each options type (mam, zlm, laq, cyu) there is a dcj source with a string
/// output, a qbp source with a string output, and a qbp source with an IStreamOpener2 output. A dcj
/// source has no stream-opener overload.
/// </summary>
internal interface IJobFactory
{
    jzn CreateJob(dcj source, mam options, string output);
    jzn CreateJob(qbp source, mam options, string output);
    jzn CreateJob(qbp source, mam options, IStreamOpener2 output);
    jzn CreateJob(dcj source, zlm options, string output);
    jzn CreateJob(qbp source, zlm options, string output);
    jzn CreateJob(qbp source, zlm options, IStreamOpener2 output);
    jzn CreateJob(dcj source, laq options, string output);
    jzn CreateJob(qbp source, laq options, string output);
    jzn CreateJob(qbp source, laq options, IStreamOpener2 output);
    jzn CreateJob(dcj source, cyu options, string output);
    jzn CreateJob(qbp source, cyu options, string output);
    jzn CreateJob(qbp source, cyu options, IStreamOpener2 output);
}

internal interface IVersionInfo
{
    int GetMajor();
    int GetMinor();
    string GetProductName();
    string GetCompany();
}

internal interface IArgumentSet
{
    string[] GetArguments();
    IWriter GetOptions();
}

internal interface IFlagSet
{
    bool GetFlagA();
    void SetFlagA(bool value);
    bool GetFlagB();
    void SetFlagB(bool value);
    bool GetFlagC();
    void SetFlagC(bool value);
}

/// <summary>
/// Field-only counters: Offset, Start, End, Total and Length are long while the rest are int, so
/// the position and size fields can exceed the int range.
/// </summary>
internal sealed class StreamStats
{
    public int Count;
    public long Offset;
    public int Depth;
    public int Flags;
    public long Start;
    public long End;
    public int Level;
    public int Mode;
    public int Kind;
    public long Total;
    public int Index;
    public long Length;
}

internal interface IDescribed
{
    IBoxMetrics GetDescriptor();
    string GetName();
}

/// <summary>
/// Each Scale overload returns a FontBase rather than changing this one in place, covering size,
/// style, both, or a Matrix transform. GetCache and SetCache are internal abstract, so only
/// same-assembly subclasses can implement them.
/// </summary>
internal abstract class FontBase : IFontDescriptor
{
    public abstract int GetFontId();
    public abstract int GetSize();
    public abstract string GetPostScriptName();
    public abstract string GetFamilyName();
    public abstract string[] GetFamilyNames();
    public abstract Dictionary<string, IFloatChar> GetGlyphMap();
    internal abstract eij GetCache();
    internal abstract void SetCache(eij cache);
    public abstract Font GetFont();
    public abstract Matrix GetTransform();
    public abstract float GetAscent();
    public abstract FontStyle GetStyle();
    public abstract FontBase Scale(float size);
    public abstract FontBase Scale(FontStyle style);
    public abstract FontBase Scale(float size, FontStyle style);
    public abstract FontBase Scale(Matrix transform);
    public abstract float GetCharWidth(char character);
    public abstract GraphicsPath GetGlyphPath(char character, float x, float y);
    public abstract FontBase Clone();
}

internal interface IEncryptor
{
    byte[] Encrypt(byte[] data);
}

internal delegate OperandSource ResolveCallback(hwe context, object value, string name);

internal interface IFlushable3
{
    void Flush();
}

/// <summary>
/// One WriteStart but separate WriteEndObject and WriteEndArray. WriteValue is overloaded for long
/// and double: WriteValue(3) binds to the long overload because int converts better to long, while
/// WriteValue(3.0) binds to double.
/// </summary>
internal abstract class WriterBase
{
    public abstract void WriteStart();
    public abstract void WriteValue(long value);
    public abstract void WriteValue(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBool(bool value);
    public abstract void WriteNull();
    public abstract void WriteEndObject();
    public abstract void WriteEndArray();
    public abstract void WriteName(string name);
    public abstract void Close();
}

[ComVisible(true)]
[Provider(ProviderKind.Standard)]
internal interface IUrlPair
{
    string GetUrl();
    string GetTitle();
}

internal interface IResourceScope : INodeInfo, IDisposable
{
    wqv GetResource();
}

/// <summary>
/// The three coordinates are internal fields, not properties, so code in the assembly can pass them
/// by ref.
/// </summary>
internal sealed class PointTriple
{
    internal int X;
    internal int Y;
    internal int Z;
}

internal interface IServiceHost
{
    NodeType GetLogger();
    lue GetConfig();
    Expression GetCache();
    gvv GetClock();
    joy<mlc> GetQueue();
    lxg GetScheduler();
}

internal interface IPendingItem
{
    tpl GetOwner();
    string GetKey();
    bool IsComplete();
}

/// <summary>
/// The indexer carries SerialName item, matching the script-side method name.
/// </summary>
[ComVisible(true)]
[Exclude]
[SerialName("FileList")]
[Provider(ProviderKind.All)]
internal interface IFileList : IEnumerable<IFileEntry>, IEnumerable
{
    [SerialName("item")]
    IFileEntry this[int index] { get; }
}

internal interface INamedValue : IPdfObject
{
    string GetName();
    string GetIsOn();
    void SetIsOn(string value);
    string ToString();
}

internal interface IConverter4
{
    koq Convert(bjq source);
}

internal sealed class ValueHolder2
{
    public object Value;
}

internal interface IDocumentNode3 : IPageSource2, IPdfObject
{
    INumericValue GetIndex();
    ICurveSet GetParentNode();
    IObjectList GetSibling();
    IResourceDictionary GetResources();
    IDictionaryNode GetStart();
    IDictionaryNode GetEnd();
    ICompositeList GetRange();
    IDictionaryNode GetInfo();
    IDateHolder GetDate();
    INumericValue GetNext();
    INumericValue GetPrevious();
    IDictionaryNode GetBoundsStart();
    IDictionaryNode GetBoundsEnd();
    INamedValue GetName();
}

internal interface IMatcher2 : IRangeReader
{
    bool Matches(PageContext context);
    bool TryMatch(PageContext context, ref int position, int limit);
}

internal interface IFormatter3
{
    string Format(object value, aaed options);
}

/// <summary>
/// Marked [Flags], so members combine with bitwise OR and ToString lists set names, e.g. String |
/// Number gives 24 and prints String, Number.
/// </summary>
[Flags]
internal enum FeatureFlags : int
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    ObjectEnvironmentRecord = 512,
    RequiresCloning = 1024,
    Module = 2048,
    /// <summary>
    /// 252 is Boolean|String|Number|Integer|Symbol|BigInt (4+8+16+32+64+128). It leaves out
    /// Undefined and Null, so (flags &amp; Primitive) != 0 is false for a value flagged only Null
    /// (2).
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// 1536 is ObjectEnvironmentRecord (512) plus RequiresCloning (1024); flags &amp;
    /// ~InternalFlags clears both bits while keeping the rest.
    /// </summary>
    InternalFlags = 1536,
}
