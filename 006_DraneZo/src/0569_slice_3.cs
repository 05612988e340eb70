/// <summary>
/// Declares contracts, enums and plain data holders, with no executable logic: the interfaces fix
/// signatures that other types implement, the enums give fixed integer codes, and the sealed
/// classes hold only public fields. No member here calls another, so this code has no shared state
/// and needs no call order; all behaviour lives in implementers. Every enum value is written out,
/// so renumbering a member changes the integer that stored or compared data holds. Where an
/// attribute string sits on a member, it differs from that member's name only in letter case.
/// </summary>
internal interface IXmlNodeHolder
{
    System.Xml.XmlNode GetNode();
    void SetNode(System.Xml.XmlNode node);
    bool Matches(System.Xml.XmlNode node);
}
internal interface IResultResolver : nec
{
    jrb Resolve(hgt value);
}
internal interface IContextVisitor
{
    void Visit(uxu context);
}
internal interface IFontSource
{
    ryv[] GetImages();
    DraneZo.Text.Font[] GetFonts();
}
internal interface IDocumentHandler
{
    /// <summary>
    /// The two Process overloads are picked at compile time from the argument's static type, so a
    /// value typed as object binds to neither until it is cast to ztu or say.
    /// </summary>
    void Process(ztu document);
    void Process(say item);
}
internal interface IResourceStore : btk, pbc
{
    bool Exists(string path);
    /// <summary>
    /// Move and Save take utz values, and only this mode-taking Open returns one; the path-only
    /// overload below returns a raw Stream instead.
    /// </summary>
    utz Open(string path, utz.uuf mode);
    System.IO.Stream Open(string path);
    void Move(utz source, utz target);
    void Save(utz target, System.IO.Stream stream);
}
internal interface IRenderer
{
    qdk Render(luj source, cqq options, System.IO.TextWriter writer, System.IServiceProvider services);
}
/// <summary>
/// Values rise from Low = 1 to Critical = 4, so numeric comparison orders them, e.g. High (3) &gt;
/// Medium (2). No member is 0, so default(Priority) is 0, which matches no named value.
/// </summary>
internal enum Priority
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
internal sealed class ByteBuffer
{
    /// <summary>
    /// Bytes has no initializer, so it is null on a new ByteBuffer until assigned, and since
    /// ByteBuffer is a class, copying a reference shares the same field.
    /// </summary>
    public byte[] Bytes;
}
internal enum VerticalAlignment
{
    /// <summary>
    /// Automatic = 0 is what an unassigned VerticalAlignment field holds.
    /// </summary>
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}
internal interface IValueProvider : vnr, aeo
{
    /// <summary>
    /// Returns object rather than T, so callers cast the result; T appears in no parameter, so it
    /// cannot be inferred and must be written explicitly, as in GetValue&lt;int&gt;().
    /// </summary>
    object GetValue<T>();
    bool HasValue();
    string GetText();
}
internal interface IFilter
{
    bool Accepts(aars item);
}
internal interface IScalable
{
    float GetScaleFactor();
}
internal interface IRasterTransform : snd
{
    /// <summary>
    /// stride is passed apart from width, so a row's byte length is not fixed by width alone. The
    /// result is another IRasterTransform, so calls can be chained.
    /// </summary>
    IRasterTransform Transform(int width, int height, ilz format, int stride, byte[] data);
}
internal interface IStartable
{
    void Start();
}
/// <summary>
/// Every member is abstract, so a concrete writer supplies all ten methods.
/// </summary>
internal abstract class JsonWriterBase
{
    public abstract void WriteStartObject();
    /// <summary>
    /// Overload resolution sends int and char arguments here, because long is a better conversion
    /// target than double; WriteValue('A') therefore passes 65 to this overload rather than text. A
    /// float goes to WriteValue(double), and a bare null literal goes to WriteValue(string), the
    /// only reference-type overload.
    /// </summary>
    public abstract void WriteValue(long value);
    public abstract void WriteValue(double value);
    public abstract void WriteValue(string value);
    public abstract void WriteValue(bool value);
    public abstract void WriteNull();
    public abstract void WriteStartArray();
    public abstract void WriteEndArray();
    public abstract void WritePropertyName(string name);
    public abstract void WriteEndObject();
}
internal interface IImageMetadata
{
    int GetWidth();
    int GetHeight();
    string GetProfileName();
    string GetDescription();
}
internal interface IToggleable : aacu
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
internal enum RenderingIntent
{
    /// <summary>
    /// Perceptual = 0 is what an unassigned field holds, not Undefined.
    /// </summary>
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    /// <summary>
    /// Undefined lies far outside 0–3, so it cannot collide with any of the other four values.
    /// </summary>
    Undefined = 1061109567,
}
internal interface INodeFactory
{
    sem CreateNode(ssv source, tah options);
    hpd FindNode(iuj element);
    hpd FindNode(ssv source);
    omj LookupNode(ssv source);
    jbt GetBuilder();
    cwp GetOptions();
    tuc GetContext();
}
internal interface ILineBreaker
{
    rpk[] Break(vlv text);
    rpk[] Break(vlv text, System.Drawing.SizeF size);
}
/// <summary>
/// in T makes this contravariant: an IBatchProcessor&lt;dvd&gt; can be assigned to
/// IBatchProcessor&lt;X&gt; for any reference type X deriving from dvd, because it accepts every
/// dvd.
/// </summary>
internal interface IBatchProcessor<in T> where T : dvd
{
    void Process(T[] items);
}
/// <summary>
/// Extends IDisposable, so a surface can be released with a using block.
/// </summary>
internal interface IDrawingSurface : System.IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetHorizontalResolution();
    float GetVerticalResolution();
    xsn GetFilter();
    System.Drawing.Color[] GetPalette();
    aoc GetPen();
    void SetBackground(System.Drawing.Color color);
    void Blit(System.Drawing.Rectangle target, System.Drawing.Rectangle source, IDrawingSurface surface);
    void Fill(System.Drawing.Rectangle area, ddn brush);
    void DrawPath(uio path);
    ard Lock(bool readable, bool writable);
}
/// <summary>
/// Clone from ICloneable returns object, so a copy needs a cast back to IRegionSet. Union,
/// Intersect, Subtract and Invert take no arguments and each returns an IRegionSet.
/// </summary>
internal interface IRegionSet : goi, System.ICloneable, System.IDisposable
{
    bool IsEmpty();
    bool HasOverlap();
    IRegionSet Union();
    IRegionSet Intersect();
    IRegionSet Subtract();
    IRegionSet Invert();
}
internal interface IStreamSession : unp, tna, System.IDisposable
{
    bool IsOpen();
    void SetFlushOnWrite(bool flush);
}
internal interface IRawValueHolder
{
    object GetValue();
}
/// <summary>
/// The class constraint limits T to reference types; IPartitionHolder&lt;int&gt; is rejected at
/// compile time.
/// </summary>
internal interface IPartitionHolder<T> : wha<T> where T : class
{
    fij<T> GetPartition();
    void SetPartition(fij<T> partition);
}
internal interface IEncodingProvider
{
    IStreamCodec GetEncoder();
    cxw GetDecoder();
}
internal interface IIndexedCollection
{
    jok GetItem(int index);
    jok FindItem(int index);
    bool Contains(int index);
    jok GetFirst();
    jdt GetAll();
}
internal interface IPrimitiveProvider
{
    int GetInt();
    double GetDouble();
    float GetFloat();
    string GetString();
}
internal interface IPair
{
    sje GetFirst();
    kaq GetSecond();
}
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("NodeIterator")]
[jcd((oad)3)]
internal interface INodeIterator : uxx, System.IDisposable
{
    [fxe("referenceNode")]
    laq ReferenceNode {get;}
    [fxe("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode {get;}
    [fxe("nextNode")]
    laq NextNode();
    [fxe("previousNode")]
    laq PreviousNode();
    [fxe("detach")]
    void Detach();
}
internal sealed class ItemBundle
{
    public mdq[] Items;
    public szm Header;
    /// <summary>
    /// Length is a separate field from Items, so nothing here keeps it equal to Items.Length.
    /// </summary>
    public int Length;
}
/// <summary>
/// Redeclares GetPartition and SetPartition from IPartitionHolder&lt;T&gt; without inheriting it,
/// so an implementer cannot be passed where IPartitionHolder&lt;T&gt; is expected unless it also
/// implements that interface.
/// </summary>
internal interface IBufferedPartitionHolder<T> : wha<T> where T : class
{
    kbp<T> GetPartitionRef();
    void SetPartitionRef(kbp<T> partitionRef);
    fij<T> GetPartition();
    void SetPartition(fij<T> partition);
}
internal interface IDataSourceHost
{
    /// <summary>
    /// Only a getter, but it returns the List itself, so callers can still Add or Remove through
    /// Outputs besides calling AddOutput.
    /// </summary>
    System.Collections.Generic.List<DraneZo.Plugins.IDataSource> Outputs {get;}
    void AddOutput(DraneZo.Plugins.IDataSource output);
}
internal interface IGlyphRenderer
{
    void RenderGlyph(mdq glyph, char character, int index, DraneZo.Page page, psv state);
    iej GetMetrics();
}
[System.Runtime.InteropServices.ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IElement : fis
{
    [fxe("children")]
    cjp Children {get;}
    iuj FirstElementChild { get; }
    iuj LastElementChild { get; }
    int ChildElementCount { get; }
    /// <summary>
    /// QuerySelector returns a single iuj, while QuerySelectorAll returns an ogd, so the two are
    /// not interchangeable at the call site.
    /// </summary>
    [fxe("querySelector")]
    [jwx]
    iuj QuerySelector(string selectors);
    [fxe("querySelectorAll")]
    ogd QuerySelectorAll(string selectors);
}
internal interface IStreamLoader
{
    void Load(System.IO.Stream stream);
    void Load(string path);
    void Load(System.IO.Stream stream, gwb options);
}
internal interface ITextBuffer
{
    int GetLength();
    int GetCapacity();
    void Reset();
    void Flush();
    void Append2(string text);
    void Append(string text);
    /// <summary>
    /// A char literal such as 'x' binds to this overload, and "x" binds to Append(string).
    /// </summary>
    void Append(char character);
    void Clear();
}
internal interface IVisibilityState : oca, isc
{
    bool IsVisible();
}
internal interface IStyleWriter
{
    void SetCompact(bool compact);
    void WriteProperty(string name, string value);
    void SetLength(int length);
    void Write(string text);
    void Reset();
    void SetEnabled(bool enabled);
    void Commit();
}
[System.Runtime.InteropServices.ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IEventTarget
{
    [fxe("dispatchEvent")]
    bool DispatchEvent(ksy evt);
}
/// <summary>
/// Values run without gaps from And = 0 to Unknown = 24, so a 25-entry table indexed by the cast
/// value covers every member. Same and NotSame are distinct members from Equal and NotEqual.
/// </summary>
internal enum BinaryOperator
{
    And = 0,
    Or = 1,
    NotEqual = 2,
    LesserOrEqual = 3,
    GreaterOrEqual = 4,
    Lesser = 5,
    Greater = 6,
    Equal = 7,
    Minus = 8,
    Plus = 9,
    Modulo = 10,
    Div = 11,
    Times = 12,
    Pow = 13,
    BitwiseAnd = 14,
    BitwiseOr = 15,
    BitwiseXOr = 16,
    Same = 17,
    NotSame = 18,
    LeftShift = 19,
    RightShift = 20,
    UnsignedRightShift = 21,
    InstanceOf = 22,
    In = 23,
    Unknown = 24,
}
/// <summary>
/// Clone from ICloneable returns object, so a caller must cast the copy back to IValueBox&lt;T&gt;.
/// </summary>
internal interface IValueBox<T> : System.ICloneable
{
    T GetValue();
}
/// <summary>
/// Each member is one distinct bit in a ulong, so members combine with |, e.g. Transparency |
/// MediaNegative = 1 | 4 = 5, and (flags &amp; Matte) != 0 tests a single bit. No member is 0, so
/// an empty set prints as "0" from ToString.
/// </summary>
[System.Flags]
internal enum ImageFlags : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}
internal interface IReadyState : fbd, zns
{
    void Configure(string value);
    bool IsReady {get;set;}
}
internal interface IResourceCache : ixi, System.IDisposable
{
    tvb GetResource(string key);
}
internal interface IDocumentState
{
    oqw GetCatalog();
    wia GetResources();
    bool IsLocked();
    bool IsModified();
}
internal interface IRequestSink
{
    void Submit(ycu request);
}
internal enum ParserEventKind : int {
    /// <summary>
    /// None = 0 is what an unassigned ParserEventKind holds.
    /// </summary>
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
internal interface IStreamSource
{
    System.IO.Stream GetStream();
    int GetLength();
    void Rewind();
    void Close();
}
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("CSSPageRule")]
[jcd((oad)3)]
internal interface ICssPageRule : znr
{
    [fxe("selectorText")]
    string SelectorText {get;set;}
    [fxe("style")]
    ICssStyleDeclaration Style {get;}
}
internal interface IDeserializer
{
    /// <summary>
    /// T cannot be inferred from a string argument, so callers write Deserialize&lt;Foo&gt;(text).
    /// The overloads taking a System.Type return object and need a cast.
    /// </summary>
    T Deserialize<T>(string text);
    T Deserialize<T>(System.IO.TextReader reader);
    object Deserialize(System.IO.TextReader reader);
    object Deserialize(string text, System.Type type);
    object Deserialize(System.IO.TextReader reader, System.Type type);
    T Deserialize<T>(ztu source);
    object Deserialize(ztu source);
    object Deserialize(ztu source, System.Type type);
}
/// <summary>
/// Several names share one value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, BestCompression and Level9 are 9. Such names compare equal, and Enum.ToString on a
/// shared value may return either name, so the name is no reliable round-trip key.
/// </summary>
internal enum CompressionLevel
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
internal interface IDocumentProvider
{
    ddn GetDocument();
}
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface IGraphicsContext : System.IDisposable
{
    IColorSource CreatePen(System.Drawing.Color color);
    iui DrawRectangle(System.Drawing.RectangleF rectangle, ppi[] pens);
    uex Multiply(uex matrix);
    /// <summary>
    /// The six floats are m11, m12, m21, m22, dx and dy of a 2D affine matrix, in the order
    /// System.Drawing.Drawing2D.Matrix uses. This overload returns a uex, like the one taking a
    /// uex.
    /// </summary>
    uex Multiply(float m11, float m12, float m21, float m22, float dx, float dy);
    uex GetMatrix();
    ppi CreateStrokePen(System.Drawing.Color color, float width);
}
internal interface IPageGeometry
{
    srf GetMediaBox();
    bvw GetCropBox();
    bool IsEmpty();
    bool IsRotated();
    void Reset();
}
internal enum PdfConformance
{
    /// <summary>
    /// Pdf15 = 0 is what an unassigned PdfConformance holds.
    /// </summary>
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
internal interface ICounter : mih
{
    int GetValue();
    void Increment();
    void Reset();
}
/// <summary>
/// Every property is a string get/set, so values such as widths or colours are stored and exchanged
/// here only as text, with no numeric typing or parsing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[obp]
[jcd((oad)3)]
internal interface ICssStyle
{
    [fxe("azimuth")]
    string Azimuth {get;set;}
    [fxe("background")]
    string Background {get;set;}
    [fxe("backgroundAttachment")]
    string BackgroundAttachment {get;set;}
    [fxe("backgroundColor")]
    string BackgroundColor {get;set;}
    [fxe("backgroundImage")]
    string BackgroundImage {get;set;}
    [fxe("backgroundPosition")]
    string BackgroundPosition {get;set;}
    [fxe("backgroundRepeat")]
    string BackgroundRepeat {get;set;}
    [fxe("border")]
    string Border {get;set;}
    [fxe("borderCollapse")]
    string BorderCollapse {get;set;}
    [fxe("borderColor")]
    string BorderColor {get;set;}
    [fxe("borderSpacing")]
    string BorderSpacing {get;set;}
    [fxe("borderStyle")]
    string BorderStyle {get;set;}
    [fxe("borderTop")]
    string BorderTop {get;set;}
    [fxe("borderRight")]
    string BorderRight {get;set;}
    [fxe("borderBottom")]
    string BorderBottom {get;set;}
    [fxe("borderLeft")]
    string BorderLeft {get;set;}
    [fxe("borderTopColor")]
    string BorderTopColor {get;set;}
    [fxe("borderRightColor")]
    string BorderRightColor {get;set;}
    [fxe("borderBottomColor")]
    string BorderBottomColor {get;set;}
    [fxe("borderLeftColor")]
    string BorderLeftColor {get;set;}
    [fxe("borderTopStyle")]
    string BorderTopStyle {get;set;}
    [fxe("borderRightStyle")]
    string BorderRightStyle {get;set;}
    [fxe("borderBottomStyle")]
    string BorderBottomStyle {get;set;}
    [fxe("borderLeftStyle")]
    string BorderLeftStyle {get;set;}
    [fxe("borderTopWidth")]
    string BorderTopWidth {get;set;}
    [fxe("borderRightWidth")]
    string BorderRightWidth {get;set;}
    [fxe("borderBottomWidth")]
    string BorderBottomWidth {get;set;}
    [fxe("borderLeftWidth")]
    string BorderLeftWidth {get;set;}
    [fxe("borderWidth")]
    string BorderWidth {get;set;}
    [fxe("bottom")]
    string Bottom {get;set;}
    [fxe("captionSide")]
    string CaptionSide {get;set;}
    [fxe("clear")]
    string Clear {get;set;}
    [fxe("clip")]
    string Clip {get;set;}
    [fxe("color")]
    string Color {get;set;}
    [fxe("content")]
    string Content {get;set;}
    [fxe("counterIncrement")]
    string CounterIncrement {get;set;}
    [fxe("counterReset")]
    string CounterReset {get;set;}
    [fxe("cue")]
    string Cue {get;set;}
    [fxe("cueAfter")]
    string CueAfter {get;set;}
    [fxe("cueBefore")]
    string CueBefore {get;set;}
    [fxe("cursor")]
    string Cursor {get;set;}
    [fxe("direction")]
    string Direction {get;set;}
    [fxe("display")]
    string Display {get;set;}
    [fxe("elevation")]
    string Elevation {get;set;}
    [fxe("emptyCells")]
    string EmptyCells {get;set;}
    [fxe("cssFloat")]
    string CssFloat {get;set;}
    [fxe("font")]
    string Font {get;set;}
    [fxe("fontFamily")]
    string FontFamily {get;set;}
    [fxe("fontSize")]
    string FontSize {get;set;}
    [fxe("fontSizeAdjust")]
    string FontSizeAdjust {get;set;}
    [fxe("fontStretch")]
    string FontStretch {get;set;}
    [fxe("fontStyle")]
    string FontStyle {get;set;}
    [fxe("fontVariant")]
    string FontVariant {get;set;}
    [fxe("fontWeight")]
    string FontWeight {get;set;}
    [fxe("height")]
    string Height {get;set;}
    [fxe("left")]
    string Left {get;set;}
    [fxe("letterSpacing")]
    string LetterSpacing {get;set;}
    [fxe("lineHeight")]
    string LineHeight {get;set;}
    [fxe("listStyle")]
    string ListStyle {get;set;}
    [fxe("listStyleImage")]
    string ListStyleImage {get;set;}
    [fxe("listStylePosition")]
    string ListStylePosition {get;set;}
    [fxe("listStyleType")]
    string ListStyleType {get;set;}
    [fxe("margin")]
    string Margin {get;set;}
    [fxe("marginTop")]
    string MarginTop {get;set;}
    [fxe("marginRight")]
    string MarginRight {get;set;}
    [fxe("marginBottom")]
    string MarginBottom {get;set;}
    [fxe("marginLeft")]
    string MarginLeft {get;set;}
    [fxe("markerOffset")]
    string MarkerOffset {get;set;}
    [fxe("marks")]
    string Marks {get;set;}
    [fxe("maxHeight")]
    string MaxHeight {get;set;}
    [fxe("maxWidth")]
    string MaxWidth {get;set;}
    [fxe("minHeight")]
    string MinHeight {get;set;}
    [fxe("minWidth")]
    string MinWidth {get;set;}
    [fxe("orphans")]
    string Orphans {get;set;}
    [fxe("outline")]
    string Outline {get;set;}
    [fxe("outlineColor")]
    string OutlineColor {get;set;}
    [fxe("outlineStyle")]
    string OutlineStyle {get;set;}
    [fxe("outlineWidth")]
    string OutlineWidth {get;set;}
    [fxe("overflow")]
    string Overflow {get;set;}
    [fxe("padding")]
    string Padding {get;set;}
    [fxe("paddingTop")]
    string PaddingTop {get;set;}
    [fxe("paddingRight")]
    string PaddingRight {get;set;}
    [fxe("paddingBottom")]
    string PaddingBottom {get;set;}
    [fxe("paddingLeft")]
    string PaddingLeft {get;set;}
    [fxe("page")]
    string Page {get;set;}
    [fxe("pageBreakAfter")]
    string PageBreakAfter {get;set;}
    [fxe("pageBreakBefore")]
    string PageBreakBefore {get;set;}
    [fxe("pageBreakInside")]
    string PageBreakInside {get;set;}
    [fxe("pause")]
    string Pause {get;set;}
    [fxe("pauseAfter")]
    string PauseAfter {get;set;}
    [fxe("pauseBefore")]
    string PauseBefore {get;set;}
    [fxe("pitch")]
    string Pitch {get;set;}
    [fxe("pitchRange")]
    string PitchRange {get;set;}
    [fxe("playDuring")]
    string PlayDuring {get;set;}
    [fxe("position")]
    string Position {get;set;}
    [fxe("quotes")]
    string Quotes {get;set;}
    [fxe("richness")]
    string Richness {get;set;}
    [fxe("right")]
    string Right {get;set;}
    [fxe("size")]
    string Size {get;set;}
    [fxe("speak")]
    string Speak {get;set;}
    [fxe("speakHeader")]
    string SpeakHeader {get;set;}
    [fxe("speakNumeral")]
    string SpeakNumeral {get;set;}
    [fxe("speakPunctuation")]
    string SpeakPunctuation {get;set;}
    [fxe("speechRate")]
    string SpeechRate {get;set;}
    [fxe("stress")]
    string Stress {get;set;}
    [fxe("tableLayout")]
    string TableLayout {get;set;}
    [fxe("textAlign")]
    string TextAlign {get;set;}
    [fxe("textDecoration")]
    string TextDecoration {get;set;}
    [fxe("textIndent")]
    string TextIndent {get;set;}
    [fxe("textShadow")]
    string TextShadow {get;set;}
    [fxe("textTransform")]
    string TextTransform {get;set;}
    [fxe("top")]
    string Top {get;set;}
    [fxe("unicodeBidi")]
    string UnicodeBidi {get;set;}
    [fxe("verticalAlign")]
    string VerticalAlign {get;set;}
    [fxe("visibility")]
    string Visibility {get;set;}
    [fxe("voiceFamily")]
    string VoiceFamily {get;set;}
    [fxe("volume")]
    string Volume {get;set;}
    [fxe("whiteSpace")]
    string WhiteSpace {get;set;}
    [fxe("widows")]
    string Widows {get;set;}
    [fxe("width")]
    string Width {get;set;}
    [fxe("wordSpacing")]
    string WordSpacing {get;set;}
    [fxe("zIndex")]
    string ZIndex {get;set;}
}
internal interface IEncryptionProvider
{
    IAttributeMap CreateEncryptor(string userPassword, string ownerPassword, rov permissions, DraneZo.CryptoAlgorithm algorithm);
}
internal interface IStreamDescriptor
{
    waa GetHeader();
    System.IO.Stream GetStream();
    int GetLength();
    bool IsEncoded();
}
internal interface INamedIndexed
{
    string GetName();
    void SetName(string name);
    short GetIndex();
    /// <summary>
    /// The index is a short, so it holds -32768 to 32767; passing an int needs an explicit cast,
    /// and in an unchecked context (short)40000 wraps to -25536 (40000 − 65536).
    /// </summary>
    void SetIndex(short index);
}
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal abstract class PatternMatcher
{
    /// <summary>
    /// Matches is the only member, and it is abstract, so every concrete matcher defines its own
    /// test on a tez.
    /// </summary>
    public abstract bool Matches(tez input);
}
/// <summary>
/// All ten fields start at zero. Since this is a class, assigning one variable to another shares
/// one instance rather than copying the values.
/// </summary>
internal sealed class IntBlock10
{
    public int Component1;
    public int Component2;
    public int Component3;
    public int Component4;
    public int Component5;
    public int Component6;
    public int Component7;
    public int Component8;
    public int Component9;
    public int Component10;
}
internal interface IObjectSink
{
    void Receive(object value);
}
internal enum TokenKind
{
    /// <summary>
    /// Unknown = 0 is what an unassigned TokenKind holds.
    /// </summary>
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}
/// <summary>
/// GetCount and GetKey use long positions, while GetValue, SetValue and Remove take string keys, so
/// walking the store goes by position and lookup goes by key.
/// </summary>
internal interface IKeyValueStore
{
    long GetCount();
    string GetKey(long index);
    string GetValue(string key);
    void SetValue(string key, string value);
    void Remove(string key);
    void Clear();
}
/// <summary>
/// All eight fields start at zero, and as with IntBlock10, copying a reference shares the instance.
/// </summary>
internal sealed class IntBlock8
{
    public int Component1;
    public int Component2;
    public int Component3;
    public int Component4;
    public int Component5;
    public int Component6;
    public int Component7;
    public int Component8;
}
internal interface IStreamCodec
{
    heh GetOptions();
    /// <summary>
    /// Both Transform and CreateStream take level as a plain int and extra options as an untyped
    /// object[], so nothing here checks what those hold at compile time.
    /// </summary>
    void Transform(System.IO.Stream input, System.IO.Stream output, int level, object[] parameters);
    System.IO.Stream CreateStream(System.IO.Stream input, int level, object[] parameters);
    bool IsSupported();
}
internal interface ITokenScanner
{
    int ReadLength();
    char PeekChar();
    char ReadChar();
    char CurrentChar();
    int CountOf(pdz token);
    int CountOf(System.Collections.Generic.Dictionary<pdz, object> tokens);
    int Mark();
    int IndexOf(pdz token);
    int IndexOf(System.Collections.Generic.Dictionary<pdz, object> tokens);
    char LookAhead();
    char LastChar();
    int Column();
    int Offset();
    void SetSource(string source);
    System.Collections.Generic.Dictionary<string, object> GetNamedTable();
    System.Collections.Generic.IDictionary<pdz, object> GetTable();
    char CharAt(int index);
    int Line();
}
/// <summary>
/// Declares the same GetValue&lt;T&gt; and HasValue as IValueProvider and inherits the same two
/// bases, but neither interface derives from the other, so they are distinct types and are not
/// interchangeable.
/// </summary>
internal interface IOptionalValue : vnr, aeo
{
    object GetValue<T>();
    bool HasValue();
}
internal interface IExpressionEvaluator : sem
{
    string GetName();
    int GetPriority();
    na GetScope();
    jig EvaluateWith(iuj element, ulo context);
    jig Combine(jig left, jig right);
    jig BindName(ssv source, string name);
    jig Evaluate(iuj element);
    spp GetSegment(idj key);
    System.Collections.Generic.List<ajr> FindAll(fuz query);
    System.Collections.Generic.Dictionary<vz, jig> GetMap(ssv source);
    bool HasEntry(vz key);
    ICssStyleDeclaration ParseStyle(string text, iuj element);
    ICssStyleDeclaration CreateNode(iuj element, string text);
    string Escape(string text);
}
internal interface ILongProvider : bkn
{
    long GetLongValue();
}
internal interface INumberStackHolder
{
    /// <summary>
    /// Stack&lt;double&gt; is last-in, first-out: after Push(2) and then Push(3), Pop returns 3.
    /// </summary>
    System.Collections.Generic.Stack<double> GetStack();
    void SetStack(System.Collections.Generic.Stack<double> stack);
}
internal enum TextJustification
{
    /// <summary>
    /// Left = 0 is what an unassigned TextJustification holds.
    /// </summary>
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6,
}
internal interface IItemCollection : nhh, System.Collections.Generic.IEnumerable<oca>, System.Collections.IEnumerable, tsk, oca, isc
{
    /// <summary>
    /// IndexerName changes the indexer's metadata name from Item to the given string; C# callers
    /// still write collection[name].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hhmd")]
    oca this[string name] {get;}
}
internal enum FrameStyle
{
    /// <summary>
    /// Center = 0, not Left, is what an unassigned FrameStyle holds.
    /// </summary>
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
[obp]
internal interface INavigatorInfo
{
    [fxe("plugins")]
    mig Plugins {get;}
    [fxe("mimeTypes")]
    vft MimeTypes {get;}
    /// <summary>
    /// JavaEnabled is get-only, so callers read it but cannot set it through this interface.
    /// </summary>
    [fxe("javaEnabled")]
    bool JavaEnabled {get;}
}
[vgw]
[fxe("Console")]
internal interface IConsoleLogger
{
    /// <summary>
    /// args is a plain object[] without params, so callers must build the array themselves, as in
    /// Log(new object[] { "x", 1 }).
    /// </summary>
    [fxe("log")]
    void Log(object[] args);
}
[obp]
[fxe("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
    [fxe("getSVGDocument")]
    wgg GetSvgDocument();
}
internal interface IAdjustableSetting : aacu
{
    double GetScale();
    void SetScale(double scale);
    string GetMode();
    void SetMode(string mode);
}
internal interface IDecryptionProvider
{
    jjx Decrypt(IAttributeMap parameters);
}
internal enum Rc4KeyStrength
{
    /// <summary>
    /// RC4_40 = 0 is what an unassigned Rc4KeyStrength holds.
    /// </summary>
    RC4_40 = 0,
    RC4_128 = 1,
}
/// <summary>
/// GetStream, GetLength and IsEncoded repeat members of IStreamDescriptor, but this class does not
/// implement that interface, so a subclass is not an IStreamDescriptor unless it declares it.
/// </summary>
internal abstract class StreamSourceBase
{
    [abb(true)]
    public abstract System.IO.Stream GetStream();
    public abstract int GetLength();
    public abstract bool IsEncoded();
}
