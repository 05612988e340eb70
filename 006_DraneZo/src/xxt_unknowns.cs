/*
 * Declares contracts for the library's imaging, drawing, text, font, signature and script-facing
 * object layers: interfaces, abstract base classes and delegates with no bodies, so all behaviour
 * lives in the types that implement or derive from them. It also declares enums with fixed numeric
 * values, and a few field-only classes that carry data between those layers. The only static state
 * is the set of arrays in CodecTables; every other field belongs to an instance. Nothing in these
 * declarations enforces call order, so paired members such as BeginText and EndText, or Open and
 * Close, are kept in step only by callers and implementers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

/// <summary>
/// Inherits both IGraphicsContext4 and IDisposable, so any renderer obtained through this interface
/// can be disposed directly or placed in a using block. Create has five overloads: a whole byte
/// array, a slice given by offset and count, a Stream, an IColorSource, or a width and height. All
/// of them return hpq, while Decode returns vgr.
/// </summary>
internal interface IImageRenderer : IGraphicsContext4, IDisposable
{
    /// <summary>
    /// The gradient's colour stops come in as an IStrokeStyle array, and the angle is a float next
    /// to a RectangleF of float bounds.
    /// </summary>
    GradientBrush Render(RectangleF bounds, float angle, bool scale, IStrokeStyle[] stops, ehg mode);
    hpq Create(byte[] data);
    hpq Create(byte[] data, int offset, int count);
    hpq Create(Stream stream);
    hpq Create(IColorSource source);
    hpq Create(int width, int height);
    vgr Decode(byte[] data);
    PointF[] ToPoints(object value);
}

/// <summary>
/// The type parameters are ordered result first and input second, the reverse of Func&lt;T,
/// TResult&gt;. A Transform2&lt;string, int&gt; therefore takes an int and returns a string.
/// </summary>
internal delegate TResult Transform2<TResult, TInput>(TInput input);

internal interface ILengthProvider : INodeFilter
{
    long GetLength();
}

internal interface IStreamHolder
{
    Stream GetStream();
    void SetStream(Stream stream);
}

internal interface IImageDrawer : abff
{
    bool TryDraw(sqi target, Image image);
    void Draw(sqi target, Image image, Rectangle bounds);
}

internal interface IResourceRegistry3 : IStructNode, hna
{
    CharInfoCache<string, string> GetStringMap();
    CharInfoCache<int, rcf> GetIntMap();
    CharInfoCache<string, IMetadataProvider> GetNamedItems();
    List<IMetadataProvider> GetItemList();
    List<rof> GetRecordList();
    IMetadataProvider GetItem(IOutlineNode node);
}

/// <summary>
/// The factory takes the base EffectSet rather than T, so one factory can receive any EffectSet,
/// while the provider it returns is still typed by T. The constraint rejects any T that does not
/// derive from EffectSet.
/// </summary>
internal delegate ResourceProvider<T> ResourceProviderFactory<T>(EffectSet effects) where T : EffectSet;

/// <summary>
/// Values rise from Low to High, so ordinal tests work as expected: Medium &gt;= Low is true and
/// (int)High is 2. The default value of the enum is Low.
/// </summary>
internal enum ItemKind2 : int
{
    Low = 0,
    Medium = 1,
    High = 2,
}

/// <summary>
/// Stroke colour and the stroked and visible flags each have a getter and a setter. Fill brush,
/// fill colour, clip path, line width, font, transform and dash pattern can only be read through
/// this interface.
/// </summary>
internal interface IDrawingState : IElementContext
{
    IDocumentNode2 GetFillBrush();
    IOutlineNode GetStrokeColor();
    void SetStrokeColor(IOutlineNode color);
    IChildList GetChildList();
    INodeCollection GetClipPath();
    double GetLineWidth();
    ido GetFont();
    sr GetTransform();
    INumericValue2 GetDashPattern();
    IOutlineNode GetFillColor();
    bool IsStroked();
    void SetStroked(bool stroked);
    bool IsFilled();
    bool IsClipped();
    bool IsVisible();
    void SetVisible(bool visible);
}

/// <summary>
/// Unknown is 0, so a TextPosition field that was never assigned reads as Unknown. The other values
/// run from 1 to 11 with no gaps.
/// </summary>
internal enum TextPosition : int
{
    Unknown = 0,
    FirstLine = 1,
    FirstLetter = 2,
    Selection = 3,
    Before = 4,
    After = 5,
    TargetText = 6,
    SpellingError = 7,
    GrammarError = 8,
    Placeholder = 9,
    Marker = 10,
    FileSelectorButton = 11,
}

/// <summary>
/// IStyled exposes a single read-only Style property. Its JsName string gives the name the property
/// is bound to wherever that attribute is read.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IStyled
{
    [JsName("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}

/// <summary>
/// Apply is internal abstract, so only classes in the same assembly can derive from Applier and
/// supply it.
/// </summary>
internal abstract class Applier
{
    internal abstract void Apply(qlk target, bool force);
}

internal interface IIndexHolder
{
    int GetIndex();
    void SetIndex(int index);
}

/// <summary>
/// Has the same two members and values as Rc4KeySize. A cast between the two therefore keeps the
/// meaning: (Rc4KeySize)CipherKeySize.RC4_128 is Rc4KeySize.RC4_128.
/// </summary>
internal enum CipherKeySize : int
{
    RC4_40 = 0,
    RC4_128 = 1,
}

internal interface IInnerProvider
{
    fcf GetInner();
}

internal interface IRegistrar
{
    void RegisterType(IContentSource2 source, Type type, ObjectFactory factory);
    void Register(InjectionTarget target, TypeChangedHandler handler);
}

/// <summary>
/// Pad is 0, so it is the default for any unassigned SpreadMode.
/// </summary>
internal enum SpreadMode : int
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2,
}

/// <summary>
/// A plain mutable holder with no constructor. A new instance has Offset 0.0 and Color at the
/// default of wfs until both fields are assigned.
/// </summary>
internal sealed class GradientStop
{
    public double Offset;
    public wfs Color;
}

internal interface IPageProcessor
{
    void Process(DraneZo.Page page, GlyphSource source);
    void Complete(DraneZo.Page page);
    void Flush();
}

internal interface ITimedRecord : IDisposable
{
    DateTime GetTimestamp();
    void SetTimestamp(DateTime timestamp);
    TimeSpan GetDuration();
    void SetDuration(TimeSpan duration);
    FontHandle3 GetOwner();
    void SetOwner(FontHandle3 owner);
}

/// <summary>
/// Every member is read-only except the two methods. IterateNext returns the next FontOptions on
/// each call, and SnapshotItem takes an int index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IXPathResult
{
    [JsName("resultType")]
    aaoa ResultType
    {
        get;
    }
    [JsName("numberValue")]
    double NumberValue
    {
        get;
    }
    [JsName("stringValue")]
    string StringValue
    {
        get;
    }
    [JsName("booleanValue")]
    bool BooleanValue
    {
        get;
    }
    [JsName("singleNodeValue")]
    [jxj]
    FontOptions SingleNodeValue
    {
        get;
    }
    [JsName("invalidIteratorState")]
    bool InvalidIteratorState
    {
        get;
    }
    [JsName("snapshotLength")]
    int SnapshotLength
    {
        get;
    }
    [JsName("iterateNext")]
    FontOptions IterateNext();
    [JsName("snapshotItem")]
    [jxj]
    FontOptions SnapshotItem(int index);
}

/// <summary>
/// Any is 0, so it is the default, and the other styles take 1 through 5 in declaration order.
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

internal interface IWrapOptions : ITimeoutSettings
{
    int GetWidth();
    void SetWidth(int width);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}

internal interface ISequenceHolder : IChainEnumerator, IStateful, IDisposable, IEntrySource
{
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetLength();
    void SetLength(int length);
    void SetItems(IEnumerable<IBufferConfig> items);
}

/// <summary>
/// Clone returns the base type Operation, so callers must cast to reach members of a derived class.
/// Execute takes the lce command to run against.
/// </summary>
internal abstract class Operation
{
    public abstract void Execute(lce command);
    public abstract Operation Clone();
}

internal interface ILogSink2 : IErrorSink
{
    void LogInfo(object sender, string message, string details);
    void LogDebug(object sender, string message, string details);
    void LogError(object sender, string message, Exception exception);
    void LogWarning(object sender, string message, Exception exception);
    void LogFatal(object sender, string message, Exception exception);
}

internal interface IResolver7
{
    IPropertyWriter Resolve(ecl key);
}

internal interface IHandlerRegistry
{
    void AddHandler(gon handler);
    void RemoveHandler(gon handler);
}

/// <summary>
/// WriteChars and WriteCharSegment share the same buffer, index and count signature. WriteText
/// differs from WriteTextRun only by its extra ijb argument.
/// </summary>
internal interface IContentWriter
{
    void WriteObject(IElementInfo element);
    void BeginText();
    void EndText();
    void WriteAttribute(string name, string value);
    void WriteNamedValue(string name, string value);
    void WriteString(string text);
    void WriteText(string prefix, string localName, string ns, ijb info);
    void WriteTextRun(string prefix, string localName, string ns);
    void WriteChars(char[] buffer, int index, int count);
    void WriteCharSegment(char[] buffer, int index, int count);
    void WriteRaw(string data);
}

/// <summary>
/// Pdf15 is 0, so it is the value of any PdfStandard2 that was never set.
/// </summary>
internal enum PdfStandard2 : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

/// <summary>
/// Center is 0, so an alignment left unassigned reads as Center, not LeftJustified.
/// </summary>
internal enum TextAlignment4 : int
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}

internal interface IFormatter2
{
    vbe Format(rvy source, nyl options, TextWriter writer, IServiceProvider services);
}

/// <summary>
/// Open and Close take no arguments and return nothing, so whether they may nest or repeat rests
/// entirely on the implementation.
/// </summary>
internal interface IScope
{
    void Open();
    void Close();
}

internal interface IServiceHost2 : IServiceProvider, IDisposable
{
    Notification GetContext();
}

/// <summary>
/// Values are consecutive from Data at 0 to CharacterReferenceEndState at 74, giving 75 states.
/// Data is the default for an unassigned field. Inserting a member anywhere but the end would shift
/// no values, because every value is written explicitly, but it would break the consecutive run.
/// </summary>
internal enum TokenizerState : int
{
    Data = 0,
    TagOpen = 1,
    TagName = 2,
    SelfClosingStartTag = 3,
    EndTagOpen = 4,
    BeforeAttributeName = 5,
    AttributeName = 6,
    AfterAttributeName = 7,
    BeforeAttributeValue = 8,
    AttributeValueUnquoted = 9,
    AttributeValueSingleQuoted = 10,
    AttributeValueDoubleQuoted = 11,
    AfterAttributeValueQuoted = 12,
    BogusComment = 13,
    MarkupDeclarationOpen = 14,
    CommentStart = 15,
    Comment = 16,
    CommentStartDash = 17,
    CommentEndDash = 18,
    CommentEnd = 19,
    CommentEndBang = 20,
    Doctype = 21,
    BeforeDoctypeName = 22,
    DoctypeName = 23,
    AfterDoctypeName = 24,
    BogusDoctype = 25,
    AfterDoctypePublicKeyword = 26,
    BeforeDoctypePublicIdentifier = 27,
    DoctypePublicIdentifierDoubleQuoted = 28,
    DoctypePublicIdentifierSingleQuoted = 29,
    AfterDoctypePublicIdentifier = 30,
    BetweenDoctypePublicAndSystemIdentifiers = 31,
    AfterDoctypeSystemKeyword = 32,
    BeforeDoctypeSystemIdentifier = 33,
    DoctypeSystemIdentifierDoubleQuoted = 34,
    DoctypeSystemIdentifierSingleQuoted = 35,
    AfterDoctypeSystemIdentifier = 36,
    CdataSection = 37,
    CdataSectionBracket = 38,
    CdataSectionEnd = 39,
    Rcdata = 40,
    RcdataLessthanSign = 41,
    RCDATAEndTagOpen = 42,
    RCDATAEndTagName = 43,
    ScriptData = 44,
    ScriptDataLessthanSign = 45,
    ScriptDataEndTagOpen = 46,
    ScriptDataEndTagName = 47,
    ScriptDataEscapeStart = 48,
    ScriptDataEscapeStartDash = 49,
    ScriptDataEscapedDashDash = 50,
    ScriptDataEscaped = 51,
    ScriptDataEscapedDash = 52,
    ScriptDataEscapedLessthanSign = 53,
    ScriptDataEscapedEndTagOpen = 54,
    ScriptDataEscapedEndTagName = 55,
    ScriptDataDoubleEscapeStart = 56,
    ScriptDataDoubleEscaped = 57,
    ScriptDataDoubleEscapedDash = 58,
    ScriptDataDoubleEscapedDashDash = 59,
    ScriptDataDoubleEscapedLessthanSign = 60,
    ScriptDataDoubleEscapeEnd = 61,
    Rawtext = 62,
    PlainText = 63,
    RawtextLessthanSign = 64,
    RawtextEndTagOpen = 65,
    RawtextEndTagName = 66,
    CharacterReferenceState = 67,
    NumericCharacterReferenceState = 68,
    HexadecimalCharacterReferenceStartState = 69,
    DecimalCharacterReferenceStartState = 70,
    HexadecimalCharacterReferenceState = 71,
    DecimalCharacterReferenceState = 72,
    NumericCharacterReferenceEndState = 73,
    CharacterReferenceEndState = 74,
}

/// <summary>
/// Position is read and written as a float PointF, while SetOffset takes doubles, and rotation and
/// opacity are returned as doubles.
/// </summary>
internal interface IGeometryPipeline
{
    PointF ProjectPoint(ood point);
    double MeasureSpan(vat span, bool horizontal);
    void SetOffset(double x, double y);
    PointF GetPosition();
    void SetPosition(PointF position);
    IMeasureProvider GetMeasureProvider();
    [Cascade(true)]
    lce CreateCommand();
    [Cascade(true)]
    gt CreateBrush(upc paint, Effect effect);
    double GetRotation();
    double GetOpacity();
    bool IsClipped();
    void SetClipped(bool clipped);
}

/// <summary>
/// AddText has two overloads, a string or an int code. The int page argument taken by AddTextAt and
/// AddBounds is the same type as the key of the dictionary returned by GetBoundsByPage, where each
/// page maps to a list of rectangles.
/// </summary>
internal interface ITextLayout2
{
    void AddText(string text);
    void AddText(int code);
    void AddTextAt(int page, string text);
    void AddTextAt(PointF position, int page, string text);
    void AddBounds(int page, RectangleF bounds);
    IDictionary<int, List<RectangleF>> GetBoundsByPage();
}

/// <summary>
/// Uses uint as the underlying type, and every member has an explicit value. No member is 0, so
/// default(ColorSpaceTag) matches none of the named members. Changing any value changes what
/// comparisons against that member match.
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

/// <summary>
/// WriteValue has two overloads, a string or a single char. Flush, Reset and Clear are all declared
/// without arguments or results.
/// </summary>
internal interface ITextBuffer
{
    int GetPosition();
    int GetLength();
    void Flush();
    void Reset();
    void WriteString(string text);
    void WriteValue(string text);
    void WriteValue(char character);
    void Clear();
}

internal interface IMeasurable3
{
    bool IsEmpty();
    bool IsClosed();
    float GetThickness();
}

internal interface IBoundable
{
    bool IsVisible();
    RectangleF GetBounds();
}

/// <summary>
/// The class derives from doz and requires subclasses to return two float arrays, one of dashes and
/// one of dash phases.
/// </summary>
internal abstract class DashPattern2 : doz
{
    public abstract float[] GetDashes();
    public abstract float[] GetDashPhases();
}

internal interface IFontMapper
{
    void Transfer(IFontProgram source, IFontProgram target, IElementContext context);
    void Transfer(ConvertedValue source, ConvertedValue target);
    Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}

/// <summary>
/// Subclasses supply OpenStream, a size as int and a seekable flag. A size given as int limits the
/// reported length to int.MaxValue.
/// </summary>
internal abstract class StreamSource2
{
    [Cascade(true)]
    public abstract Stream OpenStream();
    public abstract int GetSize();
    public abstract bool IsSeekable();
}

internal sealed class LineLayout
{
    private float width;
    private List<abnp> items;
}

/// <summary>
/// Next refers to another LookupNode, so instances can form a singly linked chain that ends where
/// Next is null. A new node has every int at 0 and both Name and Next null.
/// </summary>
internal sealed class LookupNode
{
    public int Index;
    public int Start;
    public int End;
    public int Level;
    public int Count;
    public string Name;
    public LookupNode Next;
}

/// <summary>
/// Uses byte storage for six values, 0 through 5. NON_JOINING is 0, so it is the default.
/// </summary>
internal enum JoiningType : byte
{
    NON_JOINING = 0,
    RIGHT_JOINING = 1,
    LEFT_JOINING = 2,
    DUAL_JOINING = 3,
    TRANSPARENT = 4,
    JOIN_CAUSING = 5,
}

internal interface IValueConverter4
{
    object GetValue();
    Type GetSourceType();
    Type GetTargetType();
    ScalarStyle GetStyle();
}

internal interface IEncoder
{
    byte[] Encode(vob value);
}

internal interface IValidator2
{
    bool Validate(FontHandle3 font, GlyphInfo[] glyphs, RenderResult result, rcl context);
}

internal interface ITextProvider
{
    string GetText();
}

internal interface IProcessor2
{
    DashPattern GetDashPattern();
    cle GetOutput();
    ClipShape GetCache();
    /// <summary>
    /// Because metrics is an out parameter, every implementation must assign it before returning
    /// normally, so the caller receives a value even when the result is false.
    /// </summary>
    bool TryProcess(ICompressionFactory compression, IElementFactory2 factory, int index, IOptionsHolder options, out IFontMetrics metrics);
}

internal interface IFontFile
{
    int GetGlyphIndex(char character);
    void Load(Stream stream, bool closeStream);
    void Load(Stream stream, bool closeStream, bool readAll);
    IDictionary<int, Cell2> GetEntries();
    IEnumerable<KeyValuePair<int, string>> GetNames();
    bool IsLoaded();
    IEnumerable<KeyValuePair<int, object>> GetValues();
    int IndexOf(int start, string name);
}

/// <summary>
/// Numbered differently from CompressionMode2, where None is 1. Casting between the two is
/// therefore not safe: (CompressionMode2)FilterKind.Rle gives CompressionMode2.None, while
/// FilterKind.Flate and CompressionMode2.Flate both happen to be 3.
/// </summary>
internal enum FilterKind : int
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}

internal interface IErrorHandler2
{
    object HandleError(int code, Exception exception);
}

internal enum Rc4KeySize : int
{
    RC4_40 = 0,
    RC4_128 = 1,
}

/// <summary>
/// Holds ten public int fields and nothing else. Each one starts at 0.
/// </summary>
internal sealed class IntRecord
{
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
    public int Value8;
    public int Value9;
    public int Value10;
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface IHandlerHost2
{
    ns GetSettings();
    ndc GetSource();
    sis GetFormat();
    ZesInner GetTarget();
    void SetHandler(NodeVisitor2 handler);
    void SetHandler(ocq handler);
}

/// <summary>
/// A single abstract int-to-int step that every subclass must define.
/// </summary>
internal abstract class Computation
{
    public abstract int Compute(int value);
}

/// <summary>
/// SetIndex returns an int, unlike IIndexHolder.SetIndex, which returns void. ReadString takes an
/// offset and a length.
/// </summary>
internal interface IIndexedReader : IDisposable, IDescriptionProvider
{
    int GetWidth();
    int GetHeight();
    int GetX();
    int GetY();
    void Reset();
    int GetIndex();
    int SetIndex(int index);
    string ReadString(int offset, int length);
}

/// <summary>
/// The delegate takes the collection and an int index and returns nothing, so any result must be
/// delivered through side effects.
/// </summary>
internal delegate void ItemVisitor(INodeCollection nodes, int index);

internal interface ICommandFactory
{
    [Cascade(true)]
    lce CreateCommand(LayoutContext context);
    ICommandFactory Clone();
}

/// <summary>
/// Matrix from System.Drawing.Drawing2D is mutable and holds an unmanaged handle that is released
/// by Dispose. The interface does not say whether the matrices returned by GetTransform,
/// GetBaseTransform or GetMatrix are copies, so changing one may change the path.
/// </summary>
internal interface IGraphicsPath
{
    RectangleF GetBounds();
    RectangleF GetBounds(Matrix matrix);
    RectangleF GetControlBounds();
    RectangleF GetControlBounds(Matrix matrix);
    void Transform(Matrix matrix);
    Matrix GetTransform();
    Matrix GetBaseTransform();
    Matrix GetMatrix();
    RectangleF GetExtent();
    RectangleF GetExtent(Matrix matrix);
    void SetClosed(bool closed);
    bool IsClosed();
    void SetBrush(iev brush);
    iev GetBrush();
    bool Contains(PointF point);
    bool IntersectsWith(RectangleF rectangle);
}

internal interface IResettable5
{
    void Reset();
}

internal interface IResourceResolver
{
    TextElement Resolve(ray resource);
    TextElement Resolve(wwa resource);
    TextElement Resolve(rq resource);
    IFormattedText ResolvePattern(jpx pattern);
    PathElement ResolveColorSpace(fxk colorSpace);
    qkh ResolveImage(ObjectBase image);
    GroupElement ResolveXObject(wv xObject);
    FormElement GetFormElement();
}

/// <summary>
/// Values jump from 7 (MsoblipDib) to 17 (MsoblipTiff), so code that loops over consecutive ints,
/// or sizes arrays by the largest value, must allow for the gap. MsoblipError is 0 and is the
/// default.
/// </summary>
internal enum BlipKind : int
{
    MsoblipError = 0,
    MsoblipUnknown = 1,
    MsoblipEmf = 2,
    MsoblipWmf = 3,
    MsoblipPict = 4,
    MsoblipJpeg = 5,
    MsoblipPng = 6,
    MsoblipDib = 7,
    MsoblipTiff = 17,
    MsoblipCmykjpeg = 18,
}

internal interface INamedSource2
{
    string GetName();
    void SetSource(Stream stream);
    void SetSource(string path);
}

internal interface IDrawingSink : IErrorSink
{
    void DrawBlock(object sender, int x, int y, int size, IElementInfo info);
    void DrawObject(object sender, IElementInfo info);
    void DrawText(object sender, string text, int start, int length, IElementInfo info);
    void DrawIndexedText(object sender, string text, int index, IElementInfo info);
    void DrawFlaggedText(object sender, string text, int index, bool first, bool second, IElementInfo info);
    void DrawLinkedText(object sender, string text, string link, int index, bool first, bool second, IElementInfo info);
    void DrawField(object sender, string name, string value, IElementInfo info);
    void DrawCheckbox(object sender, string name, bool isChecked, IElementInfo info);
    void DrawLabel(object sender, string text, IElementInfo info);
    void DrawNamedValue(object sender, string name, string value, IElementInfo info);
    void Finish(object sender);
}

/// <summary>
/// Declares an int indexer and a long indexer. Overload resolution picks the int one for x[5] and
/// the long one for x[5L] or for a long variable.
/// </summary>
internal interface IIndexable : IMetricSource
{
    int this[int index]
    {
        get;
        set;
    }
    int this[long index]
    {
        get;
        set;
    }
}

/// <summary>
/// The abstract override makes Visit abstract again, so every concrete subclass must supply its own
/// Visit, even if ZesInner provides one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
internal abstract class NodeVisitor2 : ZesInner
{
    public abstract override void Visit(eem node);
}

internal interface ILabelled
{
    void SetLabel(string label);
}

/// <summary>
/// GetKey is internal abstract, so only types in the same assembly can derive from KeyProvider and
/// implement it.
/// </summary>
internal abstract class KeyProvider : fnt
{
    internal abstract string GetKey();
}

internal interface IXmpProperty : IVisitable
{
    IXmlContext GetNode2();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool HasChildren();
    void AddField(DraneZo.XmpField field);
    void SetValue(string value);
}

internal interface IEntryTable2
{
    GlyphInfo GetEntry(SelectedItem item);
    void SetEntry(GlyphInfo glyph, uint code);
    void SetEntry(GlyphInfo glyph, uint code, string name);
}

internal interface IStringNormalizer
{
    string Normalize(string text, bool strict);
}

internal interface IOptionsHolder
{
    cle GetOutput();
    ClipShape GetState();
    int GetPriority();
    kjb GetOptions();
}

/// <summary>
/// readonly only stops the array references from being replaced after type initialization; the
/// elements can still be written. Any code that stores into these arrays changes them for every
/// user in the process. ByteRows and SignedRows are jagged, so their rows can differ in length,
/// while ShortGrid is rectangular and indexed as [row, column].
/// </summary>
internal static class CodecTables
{
    public static readonly double[] Coefficients;
    public static readonly double[] Coefficients2;
    public static readonly byte[] ByteTable;
    public static readonly byte[][] ByteRows;
    public static readonly byte[] ByteTable2;
    public static readonly sbyte[][] SignedRows;
    public static readonly sbyte[] SignedTable;
    public static readonly byte[] ByteTable3;
    public static readonly byte[] Masks;
    public static readonly short[] ShortTable;
    public static readonly short[,] ShortGrid;
}

/// <summary>
/// Auto is 0, so an unset CompressionMode2 means Auto, and None is 1. The numbering does not line
/// up with FilterKind.
/// </summary>
internal enum CompressionMode2 : int
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}

/// <summary>
/// Both Validate overloads return the result through an out parameter, which must be assigned on
/// every normal return, so the caller's ValidationResult is set even when false comes back.
/// X509Certificate2 is the certificate type from System.Security.Cryptography.X509Certificates.
/// </summary>
internal interface ISignatureOptions
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
    string GetReason();
    string GetLocation();
    bool IsLongTerm();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    IList<List<byte[]>> FetchOcspResponses(Stream stream, string name, DraneZo.OcspSettings settings);
    bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    bool Validate(byte[] data, X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}

internal interface IConstructorLocator
{
    ConstructorInfo FindConstructor(Type type, object[] arguments);
}

internal interface IDistanceMetric<T>
{
    IDistanceMeasure<T> GetComparer();
    double Distance(mxi<T> first, mxi<T> second);
}

internal interface ITextScanner : ITextEncoder
{
    ContentItem GetCursor();
    void Advance();
    string ReadToken(string delimiters, bool skipWhitespace, bool consume);
    void Insert(FontHandle3 font, bool replace);
    char PeekChar(int offset, bool skipWhitespace);
    void Skip(int count, bool skipWhitespace, ref DelimiterSet delimiters);
    GlyphInfo[] GetChildren(FontHandle3 font);
    GlyphInfo[] GetChildren(FontHandle3 font, bool recursive);
    GlyphInfo GetItem(int index);
    GlyphInfo GetItem(int index, bool create);
}

internal interface IBox2
{
    double GetLeft();
    double GetBottom();
    double GetRight();
    double GetTop();
}

/// <summary>
/// The four intents take 0 to 3, with AbsoluteColorimetric as the default.
/// </summary>
internal enum RenderingIntent2 : int
{
    AbsoluteColorimetric = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    Perceptual = 3,
}

/// <summary>
/// The class implements ibq&lt;fot&gt; and leaves Receive, which takes a kxj&lt;fot&gt; message, to
/// subclasses.
/// </summary>
internal abstract class DataBinder : ibq<fot>
{
    public abstract void Receive(kxj<fot> message);
}

/// <summary>
/// Update has two overloads, one aimed at a single wod item and one taking only the change.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface IDocumentContainer
{
    ns GetSettings();
    ndc GetSource();
    hdf GetMetadata();
    sis GetFormat();
    wod Add(VisibleHandler handler);
    IEnumerable<wod> GetItems();
    wod GetCurrent();
    void Remove(wod item);
    void Update(wod item, hde change);
    void Update(hde change);
    IEnumerable<aaut> GetEntries();
    IEnumerable<qyh> GetRecords();
}

/// <summary>
/// Cancellation through a CancellationToken is cooperative: requesting it has an effect only where
/// the implementation checks the token. Execute returns void, so completion and failure cannot be
/// observed from this signature.
/// </summary>
internal interface IAsyncRunner
{
    void Execute(ttx task, hpd[] items, RenderOptions options, CancellationToken cancellationToken);
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IPointSet
{
    [JsName("points")]
    rfu Points
    {
        get;
    }
    [JsName("animatedPoints")]
    rfu AnimatedPoints
    {
        get;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("CSSFontFaceRule")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssFontFaceRule : ICssRule
{
    ICssStyleDeclaration Style
    {
        get;
    }
}

/// <summary>
/// The brush is typed as IReadinessFlag on both the getter and the setter, so any value stored here
/// must implement that interface.
/// </summary>
internal interface IBrushHolder
{
    IReadinessFlag GetBrush();
    void SetBrush(IReadinessFlag brush);
}
