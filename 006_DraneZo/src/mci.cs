/*
 * Declares contracts and fixed value sets used across the program: interfaces, enums, abstract
 * base classes and a few field-only data holders, none of which has a method body. Their
 * signatures cover CSS and DOM objects, color spaces with profile signatures and tags, fonts, text
 * state and shaping, parse-tree building, drawing callbacks, storage and encryption. Because
 * nothing here has an implementation, this code shares no state and imposes no call order;
 * implementers decide both. The enums matter most at run time, since their numeric values are
 * fixed here and code that casts raw numbers to them relies on these exact values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Factory for change and error event arguments and for listeners. The two listener creators take
/// the same request and node kind and differ only in whether the attached value is a string or any
/// object.
/// </summary>
internal interface IEventSource {
    ChangeEventArgs CreateChangeEvent(string message);
    /// <summary>
    /// isFatal lets one method cover both recoverable and fatal errors, and the exception is handed
    /// in by the caller.
    /// </summary>
    ChangeEventArgs CreateErrorEvent(Exception exception, bool isFatal);
    IEventListener CreateTextListener(QueryRequest request, NodeKind kind, string value);
    IEventListener CreateObjectListener(QueryRequest request, NodeKind kind, object value);
}

/// <summary>
/// Backed by uint, so a 32-bit unsigned signature can be cast straight to this enum with no sign
/// change; every listed value is also below int.MaxValue. A cast value that matches no member still
/// yields an enum value, so a switch over it needs a default branch.
/// </summary>
internal enum ColorSpaceSignature : uint {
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
    /// <summary>
    /// The N2 through N9 members below rise by 16777216 each (843271250 + 16777216 = 860048466), as
    /// do N10 through N15, but N9 to N10 jumps by 134217728, so mapping a channel count to a member
    /// by arithmetic needs two separate ranges.
    /// </summary>
    CmyData = 1129142560u,
    /// <summary>
    /// 2 color space
    /// </summary>
    N2ColorData = 843271250u,
    /// <summary>
    /// 3 color space
    /// </summary>
    N3ColorData = 860048466u,
    /// <summary>
    /// 4 color space
    /// </summary>
    N4ColorData = 876825682u,
    /// <summary>
    /// 5 color space
    /// </summary>
    N5ColorData = 893602898u,
    /// <summary>
    /// 6 color space
    /// </summary>
    N6ColorData = 910380114u,
    /// <summary>
    /// 7 color space
    /// </summary>
    N7ColorData = 927157330u,
    /// <summary>
    /// 8 color space
    /// </summary>
    N8ColorData = 943934546u,
    /// <summary>
    /// 9 color space
    /// </summary>
    N9ColorData = 960711762u,
    /// <summary>
    /// 10 color space
    /// </summary>
    N10CcolorData = 1094929490u,
    /// <summary>
    /// 11 color space
    /// </summary>
    N11ColorData = 1111706706u,
    /// <summary>
    /// 12 color space
    /// </summary>
    N12ColorData = 1128483922u,
    /// <summary>
    /// 13 color space
    /// </summary>
    N13ColorData = 1145261138u,
    /// <summary>
    /// 14 color space
    /// </summary>
    N14ColorData = 1162038354u,
    /// <summary>
    /// 15 color space
    /// </summary>
    N15ColorData = 1178815570u,
    NamedData = 1852662636u,
    /// <summary>
    /// default(ColorSpaceSignature) is 0, which matches no member, so an unset field is neither
    /// this value nor any other named signature.
    /// </summary>
    UnknownData = 1061109567u,
}

/// <summary>
/// Joins the lookups of IInjectable with IConfigurable2. GetService&lt;T&gt; returns object rather
/// than T, so every caller must cast the result, and a wrong cast fails at run time rather than at
/// compile time.
/// </summary>
internal interface IConfigurableInjectable : IInjectable, IConfigurable2 {
    object GetService<T>();
    bool IsConfigured();
    int GetVersion();
}

/// <summary>
/// Attach takes the drawing surface; CreateLayout and Render both take a TextBlock, and GetRunCount
/// with GetRun(index) expose glyph runs by position.
/// </summary>
internal interface ITextRenderer {
    void Attach(IDrawingSurface surface);
    string GetName();
    TextLayout2 CreateLayout(TextBlock block);
    void Render(TextBlock block);
    int GetRunCount();
    GlyphRun GetRun(int index);
}

/// <summary>
/// Setter-style shape contract: a segment count, indexed double values and a name, with GetCanvas
/// returning a Canvas.
/// </summary>
internal interface ShapeData {
    void SetSegmentCount(int count);
    void SetValue(int index, double value);
    void SetName(string name);
    Canvas GetCanvas();
}

/// <summary>
/// Holds content in several forms (reader, stream, text) along with base URI, content type,
/// encoding, charset and a cached flag, each as a get/set pair. It is IDisposable, so whoever owns
/// an instance must dispose it.
/// </summary>
internal interface Pool : IDisposable {
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
    string GetText();
    void SetText(string text);
    string GetBaseUri();
    void SetBaseUri(string baseUri);
    string GetContentType();
    void SetContentType(string contentType);
    string GetEncoding();
    void SetEncoding(string encoding);
    string GetCharset();
    void SetCharset(string charset);
    bool IsCached();
    void SetCached(bool cached);
}

/// <summary>
/// Backed by int with None = 0, so default(UnitType) and an unset field read as None rather than a
/// real unit. Values run without gaps from 0 to 23, so a value v is a defined member exactly when 0
/// &lt;= v &lt;= 23.
/// </summary>
internal enum UnitType : int {
    None = 0,
    /// <summary>
    /// The number is a value in percent.
    /// </summary>
    Percent = 1,
    /// <summary>
    /// The number is a value in ems.
    /// </summary>
    EM = 2,
    /// <summary>
    /// The number is a value in ex.
    /// </summary>
    EX = 3,
    /// <summary>
    /// The number is a value in pixels.
    /// </summary>
    PX = 4,
    /// <summary>
    /// The number is a value in 1/4 millimeters.
    /// </summary>
    GD = 5,
    /// <summary>
    /// The number is a value in rems.
    /// </summary>
    REM = 6,
    /// <summary>
    /// The number is a value relative to the viewport width (1/100th of the viewport width).
    /// </summary>
    VW = 7,
    /// <summary>
    /// The number is a value relative to the viewport height (1/100th of the viewport height).
    /// </summary>
    VH = 8,
    /// <summary>
    /// The number is a value relative to the viewport's smaller dimension (1/100th of the viewport's smaller dimension).
    /// </summary>
    VM = 9,
    /// <summary>
    /// The number is a value in character width.
    /// </summary>
    CH = 10,
    /// <summary>
    /// The number is a value in millimeters.
    /// </summary>
    MM = 11,
    /// <summary>
    /// The number is a value in centimeters.
    /// </summary>
    CM = 12,
    /// <summary>
    /// The number is a value in inches.
    /// </summary>
    IN = 13,
    /// <summary>
    /// The number is a value in points.
    /// </summary>
    PT = 14,
    /// <summary>
    /// The number is a value in picas.
    /// </summary>
    PC = 15,
    /// <summary>
    /// The number is a value in degrees.
    /// </summary>
    DEG = 16,
    /// <summary>
    /// The number is a value in grads.
    /// </summary>
    GRAD = 17,
    /// <summary>
    /// The number is a value in radians.
    /// </summary>
    RAD = 18,
    /// <summary>
    /// The number is a value in turns.
    /// </summary>
    TURN = 19,
    /// <summary>
    /// The number is a value in milliseconds.
    /// </summary>
    MS = 20,
    /// <summary>
    /// The number is a value in seconds.
    /// </summary>
    S = 21,
    /// <summary>
    /// The number is a value in Hertz.
    /// </summary>
    Hz = 22,
    /// <summary>
    /// The number is a value in Kilohertz.
    /// </summary>
    kHz = 23,
}

/// <summary>
/// A single abstract predicate over an IPairHolder; each concrete rule decides by overriding
/// Matches, and the class itself holds no state.
/// </summary>
[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal abstract class MatchRule {
    public abstract bool Matches(IPairHolder pair);
}

/// <summary>
/// Creates a service from a Factory; the return type is object, so the caller casts to the service
/// type it expects.
/// </summary>
internal delegate object ServiceCreator(Factory factory);

/// <summary>
/// Callback contract extending IHandler: Initialize receives the handler context, begin/end pairs
/// bracket shapes and groups, and fill, stroke and clip callbacks each take a ShapeItem.
/// </summary>
internal interface IShapeHandler : IHandler {
    void Initialize(HandlerContext context);
    void OnBeginShape(ShapeItem shape);
    void OnEndShape(ShapeItem shape);
    void OnFill(ShapeItem shape);
    void OnStroke(ShapeItem shape);
    void OnClip(ShapeItem shape);
    void OnBeginGroup(GroupItem group);
    void OnEndGroup(GroupItem group);
}

/// <summary>
/// Extends IServiceProvider, so besides its named properties it answers GetService(Type) lookups,
/// and IDisposable, so its owner must dispose it. GetParent returns another IBrowsingContext,
/// letting contexts form a chain.
/// </summary>
[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal interface IBrowsingContext : IServiceProvider, IDisposable {
    /// <summary>
    /// provides methods that relate to the security and safety of the document
    /// </summary>
    ISecurityInfo Security { get; }
    IBrowsingContext GetParent();
    ElementSpec ActiveDocument { get; }
    IBrowserWindow Window { get; }
    INodeFactory Network { get; }
    QueryResult DOMImplementation { get; }
}

/// <summary>
/// Read-only properties, each tagged with a lower-camel name through SvgElement, e.g. Plugins with
/// "plugins" and JavaEnabled with "javaEnabled".
/// </summary>
[Dom]
internal interface INavigator {
    [SvgElement("plugins")]
    IIndexedCollection Plugins { get; }
    [SvgElement("mimeTypes")]
    INamedCollection2 MimeTypes { get; }
    [SvgElement("javaEnabled")]
    bool JavaEnabled { get; }
}

/// <summary>
/// Evaluate returns void, so its output reaches the caller only through the result array the caller
/// passes in. EvaluateGrid and EvaluateRow also take a buffer and return an array of the same
/// shape, which lets a caller reuse storage across calls when an implementation fills the buffer.
/// </summary>
internal interface IShadingEvaluator {
    bool IsSimple();
    void Evaluate(float x, float y, float t, float[] result);
    float[][][] EvaluateGrid(float x, float y, float width, float height, int columns, int rows, float[][][] buffer);
    float[][] EvaluateRow(float x, float y, float width, int count, float[][] source, float[][] buffer);
    float[] GetBackground(bool extend);
    void SetBackground(Color color);
}

/// <summary>
/// Flat is 0, so a default value is Flat; 0 through 3 are the only defined values.
/// </summary>
internal enum LineCapStyle : int {
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}

/// <summary>
/// Size and weight each have a plain form and a FaceOptions form, so callers choose whether options
/// take part. IsBold is separate from GetWeight, so this contract ties no weight number to
/// boldness.
/// </summary>
internal interface FontInfo {
    double GetSize();
    double GetSize(FaceOptions options);
    int GetCount();
    bool IsBold();
    int GetWeight();
    int GetWeight(FaceOptions options);
    void SetWeight(int weight);
    int GetStyle();
}

/// <summary>
/// Resolve picks from an array of AddressBase candidates with a ResolveContext; GetPriority and
/// IsAvailable let a caller rank resolvers and skip unavailable ones before calling Resolve.
/// </summary>
internal interface IAddressResolver {
    int GetPriority();
    IWeighted GetWeighted();
    AddressBase Resolve(AddressBase[] candidates, ResolveContext context);
    bool IsAvailable();
}

/// <summary>
/// Lookups by name and index in several variants: required and inherit flags on the strict forms, a
/// fallback value on the OrDefault forms. Object and double forms run in parallel, e.g.
/// GetValueOrDefault and GetNumberOrDefault, so numeric results come back as double without a cast
/// from object. Invoke calls a named member with an argument array.
/// </summary>
internal interface IInjectable {
    object GetValue(string name, int index, bool required, bool inherit);
    double GetNumber(string name, int index, bool required);
    object GetValueOrDefault(string name, int index, object defaultValue);
    double GetNumberOrDefault(string name, int index, double defaultValue);
    double GetInheritedNumber(string name, int index, double defaultValue, bool inherit);
    object GetInheritedValue(string name, int index, object defaultValue, bool inherit);
    object GetValueEx(string name, int index, bool required, bool inherit, bool resolve);
    double GetNumberEx(string name, int index, bool required, bool inherit);
    object Invoke(string name, int index, object[] arguments);
    void SetNames(ItemList<string> names);
}

/// <summary>
/// Receives the next converter as an IObjectConverter, so an implementation can hand off a
/// conversion it does not handle and converters can be chained.
/// </summary>
internal interface IObjectConverter {
    object Convert(IReadyState state, Type targetType, ConversionOptions options, IObjectConverter next);
}

/// <summary>
/// IndexerName("Item") gives the indexer the metadata name Item, which is the name reflection and
/// other .NET languages see; the SvgElement attributes carry the lowercase names length and item.
/// </summary>
[ComVisible(true)]
[Scriptable]
[SvgElement("CSSValueList")]
[ElementKind(ApiLevel.Level3)]
internal interface ICssValueList {
    /// <summary>
    /// Retrieves the number of CSSValue objects that are in the list.
    /// </summary>
    [SvgElement("length")]
    int Length { get; }
    /// <summary>
    /// Used to retrieve a CSSValue by ordinal index. The order in this collection represents the order of the values in the
    /// list.
    /// </summary>
    [IndexerName("Item")]
    [SvgElement("item")]
    CssValue this[int index] { get; }
}

/// <summary>
/// Mutable tree node that stores both its parent and its index within that parent, so code that
/// adds, inserts or deletes children must keep both in step with the children's positions.
/// DeleteChild returns object rather than ISyntaxTree, so callers cast the removed child. The
/// redeclared ToString is satisfied by the inherited object.ToString unless an implementation
/// overrides it.
/// </summary>
internal interface ISyntaxTree {
    int GetValue();
    ISyntaxTree GetParent();
    void SetParent(ISyntaxTree parent);
    int GetIndex();
    void SetIndex(int index);
    void Clear();
    bool IsEmpty();
    int GetCount();
    string GetLabel();
    int GetPosition();
    int GetCapacity();
    ISyntaxTree GetChild(int index);
    void AddChild(ISyntaxTree child);
    void InsertChild(int index, ISyntaxTree child);
    object DeleteChild(int index);
    void SetRange(int startIndex, int endIndex, object value);
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    ISyntaxTree DupNode();
    string ToStringTree();
    string ToString();
}

/// <summary>
/// Keyed store of Variable values; TryGet's bool reports whether the key was present, instead of
/// the caller relying on what Get returns. Enumeration yields KeyValuePair&lt;string, Variable&gt;
/// through both the generic and non-generic IEnumerable, while GetValues yields the values alone.
/// </summary>
internal interface IVariableTable : IEnumerable<KeyValuePair<string, Variable>>, IEnumerable {
    Variable Set(string key, Variable value);
    void Remove(string key);
    Variable Get(string key);
    bool TryGet(string key, out Variable value);
    int GetCount();
    IEnumerable<Variable> GetValues();
}

/// <summary>
/// GetItems returns a List&lt;DocumentItem&gt; rather than a read-only view, so callers can modify
/// the returned list; whether that changes the holder depends on the implementation.
/// </summary>
internal interface IDocumentList {
    List<DocumentItem> GetItems();
    void Add(DocumentItem item);
}

/// <summary>
/// Get/set pairs for the red, green, blue and alpha channels; IColorDefinition builds on this
/// contract.
/// </summary>
[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal interface IRgbColor {
    ColorComponent GetRed();
    void SetRed(ColorComponent red);
    ColorComponent GetGreen();
    void SetGreen(ColorComponent green);
    ColorChannel GetBlue();
    void SetBlue(ColorChannel blue);
    ColorChannel GetAlpha();
    void SetAlpha(ColorChannel alpha);
}

/// <summary>
/// Register, Contains and Get share ImageKey, so a caller can test Contains before Get; the result
/// of Get for an unregistered key and of Register for a repeated key are left to the
/// implementation.
/// </summary>
internal interface IImageFormatRegistry {
    RenderMode GetRenderMode();
    void Register(ImageKey key, ImageFormatBase format);
    bool Contains(ImageKey key);
    ImageFormatBase Get(ImageKey key);
}

/// <summary>
/// Encrypt and Decrypt each come in byte[], string and Stream overloads, all taking the
/// IDocumentNode being processed, so one handler serves whichever form a caller holds. CanEncrypt
/// and CanDecrypt take a filter name so support can be tested first, and IsEnabled/SetEnabled are a
/// switch separate from those checks.
/// </summary>
internal interface ISecurityHandler {
    string GetName();
    void SetName(string name);
    bool CanEncrypt(string filter);
    bool CanDecrypt(string filter);
    IAcceptor GetAcceptor();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEnabled();
    void SetEnabled(bool enabled);
    byte[] Encrypt(byte[] data, IDocumentNode node);
    string Encrypt(string text, IDocumentNode node);
    Stream Encrypt(Stream stream, IDocumentNode node);
    byte[] Decrypt(byte[] data, IDocumentNode node);
    string Decrypt(string text, IDocumentNode node);
    Stream Decrypt(Stream stream, IDocumentNode node);
}

/// <summary>
/// A concrete inflater must implement SetWindowBits and every abstract member Stream already
/// declares, such as Read, Write, Seek, Flush, Length, Position and the CanRead, CanSeek and
/// CanWrite properties.
/// </summary>
internal abstract class Inflater : Stream {
    public abstract void SetWindowBits(int windowBits);
}

/// <summary>
/// Try-pattern parsers over raw profile bytes: the bool result says whether parsing succeeded and
/// colorSpace carries the result; one overload also takes a name.
/// </summary>
internal interface IColorProfileParser {
    bool TryParse(byte[] data, out IColorSpace colorSpace);
    bool TryParse(byte[] data, string name, out IColorSpace colorSpace);
    bool TryParseEmbedded(byte[] data, out IColorSpace colorSpace);
}

/// <summary>
/// Extends ICssRule with a read-only Name and Style, each tagged with its lowercase name.
/// </summary>
[ComVisible(true)]
[Scriptable]
[SvgElement("CSSMarginRule")]
[ElementKind(ApiLevel.Level3)]
internal interface ICssMarginRule : ICssRule {
    [SvgElement("name")]
    string Name { get; }
    [SvgElement("style")]
    ComputedStyle Style { get; }
}

/// <summary>
/// GetFrames returns a List&lt;Frame&gt; and GetFrameCount a separate int, so a caller can read the
/// count without fetching the list.
/// </summary>
internal interface IAnimationData {
    AnimationHeader GetHeader();
    Palette GetPalette();
    List<Frame> GetFrames();
    LoopInfo GetLoopInfo();
    FrameTimeline GetTimeline();
    int GetFrameCount();
}

/// <summary>
/// Tree-building contract in which every operation, from creating nodes out of tokens, types and
/// text to adding children, re-rooting and setting token boundaries, goes through the adaptor using
/// ITreeNode values. Nil produces a node that IsNil recognizes. BecomeRoot and RulePostProcessing
/// return an ITreeNode, so callers must use the returned node rather than assume an argument is
/// still the root.
/// </summary>
internal interface ITreeAdaptor {
    ITreeNode Create(IDimensions token);
    ITreeNode DupNode(ITreeNode node);
    ITreeNode DupTree(ITreeNode tree);
    ITreeNode Nil();
    /// <summary>
    /// Builds a node standing for a failed recognition from the token input, the start and stop
    /// tokens, and the error.
    /// </summary>
    ITreeNode ErrorNode(TokenInput input, IDimensions start, IDimensions stop, RecognitionError error);
    bool IsNil(ITreeNode tree);
    void AddChild(ITreeNode tree, ITreeNode child);
    ITreeNode BecomeRoot(ITreeNode newRoot, ITreeNode oldRoot);
    ITreeNode RulePostProcessing(ITreeNode root);
    int GetUniqueId(ITreeNode node);
    ITreeNode BecomeRootFromToken(IDimensions newRoot, ITreeNode oldRoot);
    ITreeNode Create(int tokenType, IDimensions fromToken);
    ITreeNode Create(int tokenType, IDimensions fromToken, string text);
    ITreeNode Create(int tokenType, string text);
    int GetNodeType(ITreeNode node);
    void SetNodeType(ITreeNode node, int type);
    string GetText(ITreeNode node);
    void SetText(ITreeNode node, string text);
    IDimensions GetToken(ITreeNode node);
    void SetTokenBoundaries(ITreeNode node, IDimensions startToken, IDimensions stopToken);
    int GetTokenStartIndex(ITreeNode node);
    int GetTokenStopIndex(ITreeNode node);
    ITreeNode GetChild(ITreeNode node, int index);
    void SetChild(ITreeNode node, int index, ITreeNode child);
    ITreeNode DeleteChild(ITreeNode node, int index);
    int GetChildCount(ITreeNode node);
    ITreeNode GetParent(ITreeNode node);
    void SetParent(ITreeNode node, ITreeNode parent);
    int GetChildIndex(ITreeNode node);
    void SetChildIndex(ITreeNode node, int index);
    void ReplaceChildren(ITreeNode parent, int startChildIndex, int stopChildIndex, ITreeNode tree);
}

/// <summary>
/// Plain mutable span record. Next links spans into a singly linked list, so a walk follows Next
/// until it is null; a new instance has Next and Text null and every int field 0.
/// </summary>
internal sealed class TextSpan {
    public int Start;
    public int End;
    public int Line;
    public int Column;
    public int Kind;
    public string Text;
    public TextSpan Next;
}

/// <summary>
/// The single member is internal abstract, so only types in the same assembly (or a friend
/// assembly) can override it and so derive a concrete provider.
/// </summary>
internal abstract class FilterProvider {
    internal abstract FilterCollection<ContentFilter> GetFilters();
}

/// <summary>
/// Value type, so assignment copies each field. default(TextStateData) has every float at 0,
/// including HorizontalScaling, FontSize and Opacity, so code starting from default must set these
/// itself rather than rely on non-zero starting values.
/// </summary>
internal struct TextStateData {
    internal float CharSpacing;
    internal float WordSpacing;
    internal float HorizontalScaling;
    internal float Leading;
    internal int RenderMode;
    internal float Rise;
    internal DraneZo.Matrix TextMatrix;
    internal int FontId;
    internal float FontSize;
    internal DraneZo.Matrix LineMatrix;
    internal float Opacity;
}

/// <summary>
/// Three pairs share a value: the Blue, Green and Red ColorantTag members each equal the matching
/// MatrixColumnTag, so a value read from data can't tell the two names apart and ToString may
/// return either. Numbered groups step by one, e.g. AtoB0Tag 1093812784 and AtoB2Tag 1093812786, so
/// member n of a group is that group's 0 value plus n.
/// </summary>
internal enum IccTagSignature : int {
    AtoB0Tag = 1093812784,
    AtoB1Tag = 1093812785,
    AtoB2Tag = 1093812786,
    BlueColorantTag = 1649957210,
    /// <summary>
    /// Same value as BlueColorantTag, so a switch cannot list both as separate case labels.
    /// </summary>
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
    GreenColorantTag = 1733843290,
    /// <summary>
    /// Same value as GreenColorantTag; a switch can list only one of the two names.
    /// </summary>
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
    RedColorantTag = 1918392666,
    /// <summary>
    /// Same value as RedColorantTag; a switch can list only one of the two names.
    /// </summary>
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
/// Count is an int and length a long, so GetLength can report sizes beyond int.MaxValue.
/// </summary>
internal interface ISizeInfo {
    int GetCount();
    long GetLength();
}

/// <summary>
/// GetBaseState returns another IFontState, so states can chain to a base; GetMetrics takes a
/// character code, and GetGlyphs keys glyphs by int.
/// </summary>
internal interface IFontState {
    IFontState GetBaseState();
    string GetFontName();
    int GetFontId();
    bool IsEmbedded();
    IDocumentContext3 GetContext();
    double GetFontSize();
    bool IsVertical();
    Dictionary<int, Glyph> GetGlyphs();
    double GetCharSpacing();
    double GetWordSpacing();
    IMatrix GetTextMatrix();
    IMatrix GetFontMatrix();
    FontEncoding GetEncoding();
    double GetHorizontalScaling();
    double GetRise();
    FontDescriptor GetDescriptor();
    IMetricsSource GetMetrics(int code);
}

/// <summary>
/// Colors come back as one uint per entry; this contract does not fix how the channels are packed
/// inside each uint.
/// </summary>
internal interface IColorTable {
    uint[] GetColors();
}

/// <summary>
/// Flags over ulong with single-bit members 1, 2, 4 and 8, so they combine with |: Transparency |
/// MediaNegative is 5, and (value &amp; Matte) != 0 tests one bit. 0 means that no attribute is
/// set.
/// </summary>
[Flags]
internal enum MediaAttributes : ulong {
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}

/// <summary>
/// abstract override re-abstracts members inherited from TokenBase, so every concrete subclass must
/// supply GetLength and Apply, even where TokenBase gives them a body.
/// </summary>
internal abstract class StateToken : TokenBase {
    public abstract override int GetLength(string text);
    public abstract override void Apply(IPdfGraphicsState state);
}

/// <summary>
/// Each value is 2 to the power of the number in the member's name, e.g. Bit5 = 32 and Bit11 =
/// 2048. Without a Flags attribute, combined values still work with bitwise operators, but ToString
/// prints the number rather than member names.
/// </summary>
internal enum BitFlags : int {
    Bit2 = 4,
    Bit3 = 8,
    Bit4 = 16,
    Bit5 = 32,
    Bit8 = 256,
    Bit9 = 512,
    Bit10 = 1024,
    Bit11 = 2048,
}

internal interface IFontProgramLoader {
    FontProgram Load(IPageArray pages);
}

/// <summary>
/// Both ICloneable.Clone and Duplicate produce copies; Duplicate returns IPathGeometry, so callers
/// need no cast from object.
/// </summary>
internal interface IPathGeometry : ICloneable {
    IPathGeometry Duplicate();
    void Translate(double dx, double dy);
    void Transform(Transformation transformation);
}

/// <summary>
/// The class constraint limits T to reference types; GetSize, SetSize and Reset manage the size.
/// </summary>
internal interface IResizableBuffer<T> where T : class {
    int GetSize();
    void SetSize(int size);
    void Reset();
}

/// <summary>
/// Xhtml is 0 and therefore the default value.
/// </summary>
internal enum DocumentType : int {
    Xhtml = 0,
    Html5 = 1,
}

internal interface IPathStyleTarget {
    void Apply(PathStyle style);
}

/// <summary>
/// GetDeclaration returns one StyleDeclaration while GetDeclarations returns an array, and
/// HasDeclarations lets a caller check before reading either.
/// </summary>
internal interface StyleRule : IXmlNodeHolder {
    IXmlNamespaceResolver GetNamespaceResolver();
    SelectorList GetSelectors();
    StyleDeclaration GetDeclaration();
    StyleDeclaration[] GetDeclarations();
    bool HasDeclarations();
    void AddDeclaration(StyleDeclaration declaration);
    void SetText(string text);
}

/// <summary>
/// Paired conversions on double values: Encode with Decode and ToLinear with FromLinear. GetMinimum
/// and GetMaximum report the value range, and ReadValue parses text with a fallback value passed in
/// by the caller.
/// </summary>
internal interface ColorSpace {
    bool IsValid();
    ColorValue GetDefaultColor();
    Transformation GetTransformation();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetGamma();
    void SetGamma(double gamma);
    double GetWhiteX();
    void SetWhiteX(double value);
    double GetWhiteY();
    void SetWhiteY(double value);
    double GetWhiteZ();
    void SetWhiteZ(double value);
    double GetMinimum();
    double GetMaximum();
    double GetDistance(Operand first, Operand second);
    double GetLightness(Operand operand);
    ColorValue ToColor(Operand operand);
    double Encode(double value);
    double Decode(double value);
    double ToLinear(double value);
    double FromLinear(double value);
    double Clamp(double value);
    double ReadValue(string text, double defaultValue);
}

/// <summary>
/// Adds model, profile, rendering intent, overprint and tint to the IRgbColor channels; Clone
/// returns IColorDefinition, so copies need no cast.
/// </summary>
internal interface IColorDefinition : IRgbColor {
    ColorModel GetModel();
    void SetModel(ColorModel model);
    ColorProfile GetProfile();
    RenderingIntent GetIntent();
    void SetIntent(RenderingIntent intent);
    bool IsOverprint();
    void SetOverprint(bool overprint);
    TintInfo GetTint();
    void SetTint(TintInfo tint);
    IColorDefinition Clone();
}

internal interface IIterable {
    IIterator GetIterator();
}

internal sealed class ImageChunk {
    public ChunkHeader Header;
    public byte[] Data;
}

internal interface ITypeActivator {
    object Create(Type type);
}

/// <summary>
/// Text can be taken either by int start and end or between two markers obtained from GetMarker or
/// GetMarkerAt.
/// </summary>
internal interface Position2 : IStreamReader {
    IMarkerSettings GetMarker(int index);
    IMarkerSettings GetMarkerAt(int offset);
    IMetadataSource2 GetMetadata();
    string GetText(int start, int end);
    string GetText(IMarkerSettings start, IMarkerSettings end);
}

internal interface ITextShaper {
    ShapedText Shape(ITextRun run, bool vertical);
    ShapedText Shape(ITextRun run, bool vertical, Outline outline);
}

/// <summary>
/// Each member is a distinct power of two from 1 to 4096, skipping 8, so values can be OR-ed into a
/// mask, e.g. DeviceGray | DeviceRGB = 3, even though the enum has no Flags attribute.
/// </summary>
internal enum ColorSpaceKind : int {
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 16,
    CalRGB = 32,
    Lab = 64,
    ICCBased = 128,
    Indexed = 256,
    Pattern = 512,
    Separation = 1024,
    DeviceN = 2048,
    Unknown = 4096,
}

internal sealed class GlyphClassTable : LookupTable {
    public ushort[] Glyphs;
    public ClassRecord[] Records;
}

/// <summary>
/// One Visit overload for each of 36 node types. C# chooses an overload by the argument's
/// compile-time type, so a node held in a base-typed variable does not reach its specific overload
/// this way, and adding a node type means every implementer must add its overload.
/// </summary>
internal interface NodeVisitor {
    void Visit(DocumentNode node);
    void Visit(PageNode node);
    void Visit(ParagraphNode node);
    void Visit(TextNode node);
    void Visit(ImageNode node);
    void Visit(TableNode node);
    void Visit(RowNode node);
    void Visit(CellNode node);
    void Visit(ListNode node);
    void Visit(ListItemNode node);
    void Visit(HeadingNode node);
    void Visit(SectionNode node);
    void Visit(HeaderNode node);
    void Visit(FooterNode node);
    void Visit(FigureNode node);
    void Visit(CaptionNode node);
    void Visit(NoteNode node);
    void Visit(FormNode node);
    void Visit(NodeBinding node);
    void Visit(FieldNode node);
    void Visit(AnnotationNode node);
    void Visit(ShapeNode node);
    void Visit(LineNode node);
    void Visit(CompositeNode node);
    void Visit(GroupNode node);
    void Visit(SpanNode node);
    void Visit(BreakNode node);
    void Visit(QuoteNode node);
    void Visit(CodeNode node);
    void Visit(MathNode node);
    void Visit(ArtifactNode node);
    void Visit(BookmarkNode node);
    void Visit(TocNode node);
    void Visit(IndexNode node);
    void Visit(FormulaNode node);
    void Visit(Link node);
}

internal interface IAssignerFactory {
    IAssigner Create(AssignmentTarget target);
}

/// <summary>
/// The struct constraint makes event ids value types such as enums; the three Write overloads take
/// no property, one property or an array of them.
/// </summary>
internal abstract class EventLogger<T> : MetadataBase where T : struct {
    public abstract void Write(T eventId);
    public abstract void Write(T eventId, KeyValuePair<string, object> property);
    public abstract void Write(T eventId, KeyValuePair<string, object>[] properties);
}

internal interface ICodecPair {
    StreamCodec GetCodec();
    IByteTransform2 GetTransform();
}

internal sealed class LineMetrics {
    private float height;
    private List<SpanItem> items;
}

/// <summary>
/// A larger number means more severe, from Low = 1 to Critical = 4, so severities compare with &lt;
/// and &gt;; 0, the default value, matches no member.
/// </summary>
internal enum Severity : int {
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}

/// <summary>
/// TryMap reports success through its bool result and passes the mapped glyph out through glyph.
/// </summary>
internal interface Node2 {
    CharLookup GetLookup();
    BaseMapping GetBaseSpace();
    CodeRange GetRange();
    bool TryMap(ICompressionFactory factory, MappingContext context, char character, IShapeSource source, out MappedGlyph glyph);
}

/// <summary>
/// Exposes the Stack&lt;double&gt; object itself rather than push and pop members, so callers work
/// on the stack directly.
/// </summary>
internal interface IValueStack {
    Stack<double> GetStack();
    void SetStack(Stack<double> stack);
}

internal interface IContentResolver {
    Content Resolve(KeyInfo key);
}

/// <summary>
/// Non-generic iteration with MoveNext and Reset and GetValue in place of a Current property;
/// GetValue returns object, so callers cast each element.
/// </summary>
internal interface IIterator {
    bool MoveNext();
    object GetValue();
    void Reset();
}

/// <summary>
/// Lookups by char, char?, int and int?; the nullable forms let a caller pass an absent code
/// directly, and the result for null is left to the implementation.
/// </summary>
internal interface IGlyphNameMap {
    string GetGlyphName(char character);
    string GetGlyphName(char? character);
    string GetGlyphName(int code);
    string GetGlyphName(int? code);
    int GetCode(string glyphName);
    int GetCode(char character);
    char GetCharacter(string glyphName);
    string GetName();
    string GetFamily();
}

internal interface IStorage : IContentWriter, IEncoder {
    bool Exists(string path);
    Destination Open(string path, Destination.MatcherBuilder builder);
    Stream OpenStream(string path);
    void Copy(Destination source, Destination target);
    void Write(Destination target, Stream content);
}

/// <summary>
/// Twelve stages whose values equal the number in their names, 0 through 11, so a stage compares
/// and steps as an int.
/// </summary>
internal enum ProcessingStage : int {
    Stage0 = 0,
    Stage1 = 1,
    Stage2 = 2,
    Stage3 = 3,
    Stage4 = 4,
    Stage5 = 5,
    Stage6 = 6,
    Stage7 = 7,
    Stage8 = 8,
    Stage9 = 9,
    Stage10 = 10,
    Stage11 = 11,
}

internal interface IPageProvider {
    IPdfPage GetFirstPage();
    IPdfPage GetLastPage();
}
