/// <summary>
/// Declares the shared contracts of the program: interfaces, enums, delegates, four sealed
/// field-only classes and a few abstract bases, none with method bodies, so all behaviour lives in
/// implementers. Several pieces connect. IGraphicsState takes matrices as six floats, an IMatrix or
/// a TransformMatrix. NamedBase is the base of PropertyWriter&lt;T&gt;. IMappedMetadata builds on
/// IPenContainer. IEventFactory and IErrorFactory declare the same CreateEvent signature. The
/// sealed classes run no checks, so their fields keep language defaults until callers fill them.
/// StreamFilter, ImageFilter and ExtendedFilter share one numbering for their common members.
/// </summary>
internal interface IGraphicsState {
    void SetMode(int mode);
    
    /// <summary>
    /// A matrix can reach the state in three forms: six raw floats here, an IMatrix through
    /// Transform, or a TransformMatrix through SetMatrix. GetMatrix hands back only the
    /// TransformMatrix form.
    /// </summary>
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    
    void AppendRectangle(float x, float y, float width, float height);
    
    void SetClipRect(float x, float y, float width, float height);
    
    void Fill(float x, float y, float width, float height);
    
    void CopyFrom(IGraphicsState other);
    
    void MoveTo(float x, float y);
    
    void LineTo(float x, float y);
    
    void Transform(IMatrix matrix);
    
    /// <summary>
    /// Save takes nothing and returns nothing, so any saved copy stays inside the implementer.
    /// Clone instead returns an IGraphicsState to the caller, and CopyFrom overwrites this state
    /// from another one.
    /// </summary>
    void Save();
    
    IGraphicsState Clone();
    
    /// <summary>
    /// The current point comes back as two separate floats, one from each getter, rather than as a
    /// single point value.
    /// </summary>
    float GetCurrentX();
    
    float GetCurrentY();
    
    TransformMatrix GetMatrix();
    
    void SetMatrix(TransformMatrix matrix);
    
    IFloatMetrics GetPath();
    
    bool Contains(float x, float y);
    
    bool IsEmpty();
    
    bool IsClosed();}

internal interface IItemProvider {
    System.Collections.Generic.List<IUnitValue> GetItems(LayoutItem item);}

/// <summary>
/// Has the same count, indexer and FindByName members as INamedItemList2 below, and is also
/// enumerable as IFontDescriptor. IndexerName("Item") gives the indexer the metadata name the
/// compiler would use by default anyway.
/// </summary>
internal interface IItemCollection3 : System.Collections.Generic.IEnumerable<IFontDescriptor>, System.Collections.IEnumerable {
    int GetCount();
    
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IFontDescriptor this[int index] {
        get;
    }    
    IFontDescriptor FindByName(string name);}

internal interface IValueNode : IConfigReader, IReadyNotifier2 {
    /// <summary>
    /// Resolve&lt;T&gt; returns object and puts no constraint on T, so callers must cast the result
    /// themselves.
    /// </summary>
    object Resolve<T>();
    bool HasValue();
    int GetKind();}

internal interface IStrokeWidthSetter {
    void SetWidth(float width);}

internal interface IConverter {
    LayoutResult Convert(ILayoutSource source);}

/// <summary>
/// Counterclockwise is 0, so a field of this type that is never assigned reads as Counterclockwise.
/// </summary>
internal enum RotationDirection : int {
    
    Counterclockwise = 0,
    
    Clockwise = 1,}

/// <summary>
/// Sha1 is 0, so an unassigned field of this type defaults to Sha1.
/// </summary>
internal enum HashAlgorithm2 : int {
    
    Sha1 = 0,
    
    Sha256 = 1,
    
    Sha384 = 2,
    
    Sha512 = 3,
    
    Md5 = 4,}

/// <summary>
/// Only public fields with no constructor or validation. Width and Height start at 0 and Values
/// starts null until a caller assigns them.
/// </summary>
internal sealed class CodeTable : FileRange {
    
    public int Width;
    
    public int Height;
    
    public int[] Values;}

internal interface IResourceFactory {
    IPathBuilder2 CreateBrush(FillInfo fill);
    
    IProfileSource CreatePen(StyleInfo style);
    
    IEncodingInfo CreateFont(StyleInfo style);
    
    ITimer CreateImage(ImageData image, SimpleFont font);}

internal interface ISampleProcessor {
    void ProcessSamples(float[] samples, SampleFilter filter, SampleTransform transform);}

internal interface IEndpointPair {
    TransformData GetSource();
    
    PathResult GetTarget();}

/// <summary>
/// Inherits object Clone() from ICloneable and adds T Clone(). A class cannot declare both publicly
/// because they differ only in return type, so an implementer must make at least one an explicit
/// interface implementation.
/// </summary>
internal interface ICloneableOf<T> : System.ICloneable {
    T Clone();}

/// <summary>
/// Length is a long while Offset, Count, Start, End and Step are ints. Every field defaults to 0,
/// and nothing here relates them to one another.
/// </summary>
internal sealed class MetricsRecord {
    
    public int Flags;
    
    public long Length;
    
    public int Offset;
    
    public int Count;
    
    public int Start;
    
    public int End;
    
    public int Step;}

internal interface IChildContainer {
    System.Collections.Generic.List<ILinkedNode> GetChildren();
    
    void AddChild(ILinkedNode child);
    
    void RemoveChild(IStyleApplier2 child);}

internal enum TextAlignment : int {
    
    Left = 0,
    
    Center = 1,
    
    Right = 2,
    
    Justified = 3,
    
    JustifiedLow = 4,
    
    Distributed = 5,
    
    ThaiDistributed = 6,}

internal interface IOperatorItem : IPageContext2 {
    DraneZo.Operator GetOperator();
    
    bool IsVisible();
    
    bool IsEnabled();
    
    bool IsReadOnly();
    
    bool IsSelected();
    
    string GetDescription();
    
    string GetName();}

internal interface IEntryList : IStyleSheetList, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable {
    bool IsValid();
    void Add(ICssStyleSheet sheet);
    void Remove(ICssStyleSheet sheet);}

/// <summary>
/// GlyphCount is stored apart from Glyphs. The class does not keep it equal to Glyphs.Length, so
/// whoever fills the bundle must set both.
/// </summary>
internal sealed class FontBundle {
    
    public IRenderOptions[] Glyphs;
    
    public FontMetrics Metrics;
    
    public int GlyphCount;}

internal interface IMergeable {
    /// <summary>
    /// The three overloads take the two glyph sets in the same shape each time: arrays of
    /// GlyphCode, arrays of uint, or dictionaries keyed by uint. Each also takes a name and returns
    /// a SimpleFont.
    /// </summary>
    SimpleFont Merge(GlyphCode[] first, GlyphCode[] second, string name);
    
    SimpleFont Merge(uint[] first, uint[] second, string name);
    
    SimpleFont Merge(System.Collections.Generic.IDictionary<uint, GlyphCode> first, System.Collections.Generic.IDictionary<uint, GlyphCode> second, string name);}

internal interface IValueLookup {
    /// <summary>
    /// Both parameters are ref, so the caller must assign the variable before the call, and the
    /// implementer may replace it.
    /// </summary>
    bool TryGet(Element2 element, ref IColorSpaceHolder holder);
    
    bool TryMatch(Element2 element, ref IMatchResult result);}

/// <summary>
/// Receives a System.Net.WebRequest together with a header collection to apply to it. Subclasses
/// decide how the headers are written.
/// </summary>
internal abstract class RequestHeaderWriter {
    
    public abstract void ApplyHeaders(System.Net.WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);}

internal interface IRecordReader {
    System.Collections.Generic.List<IProcessInput> ReadRecords(System.IO.Stream stream, int count);}

internal interface IRangeSource : IFontSettings {
    ValueRange GetRange();
    
    void SetRange(ValueRange range);}

internal interface IResultProvider {
    ResultValue GetResult();}

internal interface IMetricsReader {
    bool IsAutoScale();
    
    GlyphBounds GetBounds();
    
    PaintInfo GetPaint();
    
    uint GetFlags();
    
    /// <summary>
    /// Flags are a raw uint with a getter and setter, and no named bits are declared here.
    /// </summary>
    void SetFlags(uint flags);
    
    double GetLeft();
    
    void SetLeft(double value);
    
    double GetTop();
    
    void SetTop(double value);
    
    double GetRight();
    
    void SetRight(double value);
    
    double GetBottom();
    
    void SetBottom(double value);
    
    double GetAngle();
    
    double GetScale();
    
    double GetKerning(GlyphCode left, GlyphCode right);
    
    double GetLength(GlyphCode glyph);
    
    GlyphBounds GetOffset(GlyphCode glyph);
    
    /// <summary>
    /// Abs, Sqrt, Round, Ceiling and Clamp are instance members, so implementers can vary them.
    /// Clamp takes a single value, so any bounds must come from the implementer's own state.
    /// </summary>
    double Abs(double value);
    
    double Sqrt(double value);
    
    double Round(double value);
    
    double Ceiling(double value);
    
    double Clamp(double value);
    
    /// <summary>
    /// Unlike the other setters, which return void, this one takes a name and returns a double.
    /// </summary>
    double SetNamedValue(string name, double value);}

internal interface ICompositeStyle : IRichNode, IContentNode2, IActivatable, IDomElement, IObjectNode {
    IItemList3 GetStyle4();
    
    IStyleMap GetPen();
    
    IPropertySet GetSettings();}

/// <summary>
/// The members are not sequential. Because the underlying type is uint, any uint casts to this enum
/// without error, even one matching no member, so incoming values need an explicit check such as
/// Enum.IsDefined.
/// </summary>
internal enum ColorSpaceKind : uint {
    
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
    
    UnknownData = 1061109567u,}

/// <summary>
/// Each of the ten Write methods takes the target object first and an IDimensions2 last. Flush
/// takes only the target.
/// </summary>
internal interface IValueWriter : ITypeResolver {
    void WriteSpan(object target, int start, int end, int length, IDimensions2 dimensions);
    
    void WriteItem(object target, IDimensions2 dimensions);
    
    void WriteNamed(object target, string name, int start, int end, IDimensions2 dimensions);
    
    void WriteAttribute(object target, string name, int value, IDimensions2 dimensions);
    
    void WriteFlagged(object target, string name, int value, bool first, bool second, IDimensions2 dimensions);
    
    void WriteQualified(object target, string prefix, string name, int value, bool first, bool second, IDimensions2 dimensions);
    
    void WriteKeyValue(object target, string key, string value, IDimensions2 dimensions);
    
    void WriteBool(object target, string name, bool value, IDimensions2 dimensions);
    
    void WriteString(object target, string value, IDimensions2 dimensions);
    
    void WriteText(object target, string name, string text, IDimensions2 dimensions);
    
    void Flush(object target);}

internal interface IValueHolder {
    object GetValue();
    
    void SetValue(IEventSink2 sink);}

internal interface IBinder {
    /// <summary>
    /// Bind and Unbind take identical parameters: a name, a value and the ITextBuilder to act on.
    /// </summary>
    void Bind(string name, string value, ITextBuilder builder);
    
    void Unbind(string name, string value, ITextBuilder builder);}

internal interface INamedItem : IDomElement {
    string GetName();
    
    string GetDescription();
    
    void SetName(string name);
    
    /// <summary>
    /// Redeclaring ToString in the interface is satisfied by any implementing class's public
    /// ToString, including the one inherited from object.
    /// </summary>
    string ToString();}

/// <summary>
/// Automatic is 0 and so is the default for an unassigned field.
/// </summary>
internal enum VerticalAlignment2 : int {
    
    Automatic = 0,
    
    Top = 1,
    
    Center = 2,
    
    Baseline = 3,
    
    Bottom = 4,}

/// <summary>
/// The values run from 0 to 7 and are not distinct bits, and the enum lacks [Flags]. Combining them
/// with OR merges values: Flag1 | Flag2 gives 3, which equals Flag3.
/// </summary>
internal enum ItemFlags : int {
    
    Flag0 = 0,
    
    Flag1 = 1,
    
    Flag2 = 2,
    
    Flag3 = 3,
    
    Flag4 = 4,
    
    Flag5 = 5,
    
    Flag6 = 6,
    
    Flag7 = 7,}

internal enum ImageFormat3 : int {
    
    Bmp = 0,
    
    Jpeg = 1,
    
    Png = 2,
    
    Gif = 3,
    
    Tiff = 4,
    
    Emf = 5,
    
    Wmf = 6,}

/// <summary>
/// Multiply, Concatenate and Translate change this instance in place (they return void). Clone
/// returns a separate IMatrix for callers that need the old value.
/// </summary>
internal interface IMatrix {
    float GetM11();
    
    float GetM12();
    
    float GetM21();
    
    float GetM22();
    
    float GetOffsetX();
    
    float GetOffsetY();
    
    float[] GetElements();
    
    IMatrix Clone();
    
    void Invert();
    
    void Reset();
    
    void Multiply(IMatrix matrix);
    
    /// <summary>
    /// The order comes from System.Drawing.Drawing2D.MatrixOrder, whose Prepend and Append members
    /// choose which side of this matrix the other one is multiplied on.
    /// </summary>
    void Multiply(IMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);
    
    void Translate(float dx, float dy);
    
    void Concatenate(IMatrix matrix);
    
    /// <summary>
    /// The parameter order m11, m12, m21, m22, dx, dy matches the order of the six getters above,
    /// GetM11 through GetOffsetY.
    /// </summary>
    void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);
    
    /// <summary>
    /// The three Transform methods return their results through out parameters, so the input
    /// coordinates and the results are always separate variables.
    /// </summary>
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    
    void TransformVector(float x, float y, out float resultX, out float resultY);
    
    void TransformOffset(float x, float y, out float resultX, out float resultY);}

/// <summary>
/// Unknown is 0, so an unassigned field of this type reads as Unknown.
/// </summary>
internal enum TextRangeKind : int {
    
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
    
    FileSelectorButton = 11,}

internal interface IParserContext {
    ParserState GetState();
    
    ParserCursor GetCursor();
    
    ParserScope GetContext();
    
    /// <summary>
    /// C# requires the implementer to assign the out style before returning, even when the method
    /// returns false.
    /// </summary>
    bool TryMatch(ResourceSet resources, IFontFactory2 fonts, char character, IRenderContext3 context, out ITextStyle style);}

internal interface IEntryCatalog {
    string[] GetNames();
    
    System.Collections.Generic.IEnumerable<ICharacterMap> GetEntries();
    
    ICharacterMap FindEntry(string name);
    
    IParserContext GetDefault();
    
    System.Collections.Generic.List<IParserContext> FindAll(string name);}

internal interface IStartable {
    void Start();}

internal interface IStoppable {
    void Stop();}

internal interface ILookup<T> {
    /// <summary>
    /// Returns a LookupResult&lt;T&gt; instead of throwing or returning null, so a missing key is
    /// reported inside the result.
    /// </summary>
    LookupResult<T> Lookup(string key);}

internal interface IServiceHost {
    HostInfo GetInfo();
    
    HostOptions GetOptions();
    
    ServiceRegistry GetServices();
    
    HostMapping GetMapping();
    
    HostCache GetCache();
    
    ILogger GetLogger();
    
    HostHandler GetHandler();
    
    void Attach(HostClient client);}

internal interface INamedItemList2 {
    string GetName();
    
    string GetTitle();
    
    string GetDescription();
    
    int GetCount();
    
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IFontDescriptor this[int index] {
        get;
    }    
    IFontDescriptor FindByName(string name);}

internal interface IRunnable {
    void Run();}

/// <summary>
/// The constraint TOutput : TInput means the converted value is always usable where the input type
/// is expected.
/// </summary>
internal delegate TOutput Converter2<TInput, TOutput>(TInput input) where TOutput : TInput;

/// <summary>
/// Receives the sample array and returns a bool. It is the filter type that
/// ISampleProcessor.ProcessSamples takes.
/// </summary>
internal delegate bool SampleFilter(float[] samples);

/// <summary>
/// The value comes first and the argument second, the reverse of the generic parameter order. The
/// constraint makes TResult assignable to TValue.
/// </summary>
internal delegate TResult Combiner<TArg, TValue, TResult>(TValue value, TArg argument) where TResult : TValue;

/// <summary>
/// The second ComVisible takes a CompatibilityLevel, so it is a different attribute from the fully
/// qualified one above, which takes only a bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface ITimeSpanHolder {
    System.TimeSpan GetInterval();
    
    void SetInterval(System.TimeSpan interval);}

/// <summary>
/// NON_JOINING is 0 and so is the default for an unassigned field.
/// </summary>
internal enum JoiningType : int {
    
    NON_JOINING = 0,
    
    JOIN_CAUSING = 1,
    
    DUAL_JOINING = 2,
    
    LEFT_JOINING = 3,
    
    RIGHT_JOINING = 4,
    
    TRANSPARENT = 5,}

/// <summary>
/// T must be a value type. A concrete subclass has to implement these three Write overloads plus
/// the four abstract members of NamedBase, seven in all.
/// </summary>
internal abstract class PropertyWriter<T> : NamedBase where T : struct {
    public abstract void Write(T state);
    public abstract void Write(T state, System.Collections.Generic.KeyValuePair<string, object> property);
    public abstract void Write(T state, System.Collections.Generic.KeyValuePair<string, object>[] properties);}

internal interface INumericOps {
    int Normalize(int value);
    
    int Combine(int first, int second);}

internal interface ITypeFactory {
    object Create(System.Type type);}

internal interface IShapeFactory {
    IControllerProvider CreateController(string name, IEditSession session, float size);
    
    FontShape CreateFont(string name, Document3 document);}

internal interface IFileStore : IFileSource, IEncryptor {
    bool Exists(string path);
    
    /// <summary>
    /// The access mode is a type nested inside StoredFile.
    /// </summary>
    StoredFile Get(string path, StoredFile.AccessMode mode);
    
    System.IO.Stream Open(string path);
    
    void Copy(StoredFile source, StoredFile target);
    
    void Save(StoredFile file, System.IO.Stream stream);}

internal interface INamedStyleSet : IStyleMap, IDomElement, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDomElement>>, System.Collections.IEnumerable {
    IDocumentRef GetForeground();
    
    IDocumentRef GetBackground();
    
    IDocumentRef GetBorder();
    
    IDocumentRef GetHighlight();
    
    IItemList3 GetBrush();
    
    INamedItem GetFontInfo();
    
    IHideable GetPattern();
    
    IDocumentRef GetShadow();
    
    IItemList3 GetGradient();
    
    IMatrixNode GetPosition();
    
    IDomElement GetNamedItem();
    
    IMatrixNode GetOffset();
    
    IDomElement GetParent();
    
    IDomElement GetLink();
    
    IDomElement GetTarget();
    
    IDomElement GetChild();
    
    IDocumentRef GetOutline();
    
    IDocumentRef GetFill();
    
    IHideable GetLayer();
    
    IDomElement GetRoot();
    
    IDomElement GetOwner();
    
    IDocumentRef GetStroke();
    
    IDocumentRef GetTint();
    
    IHideable GetMask();
    
    IHideable GetClip();
    
    void Reset();}

/// <summary>
/// Var is 0, so an unassigned field defaults to Var.
/// </summary>
internal enum VariableKind : int {
    
    Var = 0,
    
    Let = 1,
    
    Const = 2,}

internal interface IApplicable {
    void Apply(ApplyContext context);}

/// <summary>
/// RC4_40 is 0 and is the default for an unassigned field.
/// </summary>
internal enum EncryptionMethod : int {
    
    RC4_40 = 0,
    
    RC4_128 = 1,}

/// <summary>
/// ImageFilter below has identical names and values, and ExtendedFilter repeats them and adds
/// Ccitt3 = 7 and Ccitt4 = 8. A cast between these enums therefore keeps the name for 0 to 6. For
/// example, (ImageFilter)StreamFilter.Flate is ImageFilter.Flate, since both are 3.
/// </summary>
internal enum StreamFilter : int {
    
    Auto = 0,
    
    None = 1,
    
    Rle = 2,
    
    Flate = 3,
    
    LzwBaselinePredictor = 4,
    
    LzwOptimizedPredictor = 5,
    
    Jpeg = 6,}

/// <summary>
/// Width and Height are stored beside Left, Top, Right and Bottom, not computed from them. Nothing
/// here keeps them consistent, so a caller that changes an edge must update the size too.
/// </summary>
internal sealed class LayoutRecord {
    
    public int Index;
    
    public string Name;
    
    public string Text;
    
    public int Left;
    
    public int Top;
    
    public int Right;
    
    public int Bottom;
    
    public int Width;
    
    public int Height;
    
    public int Ascent;
    
    public int Descent;
    
    public int Offset;
    
    public int Length;
    
    public int Flags;
    
    public int Style;
    
    public int Weight;
    
    public int Size;
    
    public int Spacing;}

/// <summary>
/// The four Render overloads always take the FontResource first and differ only in what they render
/// to.
/// </summary>
internal interface IRenderer2 {
    void Render(FontResource font);
    
    void Render(FontResource font, RenderTarget target);
    
    void Render(FontResource font, IActivatable item);
    
    void Render(FontResource font, INamedItemCollection items);
    
    INamedItemCollection CreateContext(IContentNode2 node, RenderTarget target);
    
    int GetPriority();}

internal interface ILookupValidator {
    System.Tuple<string, IStringList> Lookup(string key, IDocumentContext context);
    
    bool Validate(IStringList values, IContentNode node);}

internal interface IVisitor3 {
    void Visit(StatementNode node);
    
    void Visit(BlockNode node);
    
    void Visit(DeclarationNode node);
    
    void Visit(ExpressionNode node);
    
    void Visit(IdentifierNode node);
    
    void Visit(LiteralNode node);
    
    void Visit(CallNode node);
    
    void Visit(MemberNode node);
    
    void Visit(UnaryNode node);
    
    void Visit(BinaryNode node);
    
    void Visit(ConditionalNode node);}

internal interface IBuilder {
    void Populate(BuildScope scope, System.Collections.Generic.List<BuildEntry> entries);
    
    BuildEntry CreateEntry(BuildScope scope);
    
    BuildSymbol Declare(BuildUnit unit, DeclarationInfo declaration);
    
    ResolvedSymbol Resolve(BuildUnit unit, ReferenceInfo reference);
    
    BoundSymbol Bind(BuildSymbol symbol, BindingInfo binding);
    
    LinkedSymbol Link(BuildSymbol symbol, LinkInfo link);
    
    EmittedCode Emit(BuildSymbol symbol, EmitContext context, EmitMethod method);
    
    EmittedCode Emit(BuildSymbol symbol, EmitContext context, EmitField field);}

internal interface IAcceptor {
    void Accept(IPathSource source);}

internal enum ImageFilter : int {
    
    Auto = 0,
    
    None = 1,
    
    Rle = 2,
    
    Flate = 3,
    
    LzwBaselinePredictor = 4,
    
    LzwOptimizedPredictor = 5,
    
    Jpeg = 6,}

internal interface IMeasurer {
    double Measure(LayoutItem item);
    
    ICoordinateBox Adjust(ICoordinateBox box);}

internal enum ColorInterpolation : int {
    
    SRgbLinearInterpolation = 0,
    
    ScRgbLinearInterpolation = 1,}

internal interface ITextSource2 {
    string GetText();
    
    bool IsBinary();
    
    TextSourceInfo GetSource();
    
    byte[] GetBytes();}

internal interface IReader {
    bool TryRead(ReadBuffer buffer, ref int position);}

internal interface IRenderSurface {
    bool IsActive();
    
    [System.Runtime.CompilerServices.IndexerName("Item")]
    PdfObject this[string name] {
        get;
    }    
    string GetName();
    
    bool IsVisible();
    
    void SetEnabled(bool enabled);
    
    bool IsLocked();
    
    void SetLocked(bool locked);
    
    DraneZo.RenderingOptions GetRenderingOptions();
    
    void SetRenderingOptions(DraneZo.RenderingOptions options);
    
    bool IsHidden();
    
    void SetHidden(bool hidden);
    
    bool IsPrinting();
    
    void SetPrinting(bool printing);
    
    /// <summary>
    /// Each BeginRender overload has a Render overload with the same parameters. BeginRender
    /// returns the standard IAsyncResult handle, while Render returns the IPageRenderer6 directly.
    /// </summary>
    IPageRenderer6 Render(IPdfDocument document, IDocumentNode3 node, IMappingProvider mapping);
    
    /// <summary>
    /// Adds an out GraphicsSink to the overload above, so the implementer must assign the sink
    /// before returning.
    /// </summary>
    IPageRenderer6 Render(IPdfDocument document, IDocumentNode3 node, IMappingProvider mapping, out GraphicsSink sink);
    
    System.IAsyncResult BeginRender(IPdfDocument document, IDomElement element, IPropertySet properties, IMappingProvider mapping, IMatrix matrix);
    
    IPageRenderer6 Render(IPdfDocument document, IDomElement element, IPropertySet properties, IMappingProvider mapping, IMatrix matrix);
    
    IPageRenderer6 Render(System.Collections.Generic.List<PdfObject> objects, GraphicsSink sink);
    
    System.Collections.Generic.List<PdfObject> CollectObjects(IDomElement element, IObjectNode node);
    
    System.IAsyncResult BeginRender(IPdfDocument document, IDomElement element, IPropertySet properties, GraphicsSink sink);
    
    IPageRenderer6 Render(IPdfDocument document, IDomElement element, IPropertySet properties, GraphicsSink sink);
    
    System.IAsyncResult BeginRender(IPdfDocument document, IDocumentNode3 node, GraphicsSink sink);
    
    IPageRenderer6 Render(IPdfDocument document, IDocumentNode3 node, GraphicsSink sink);}

internal interface IPenContainer : INodeTree2 {
    IStyleMap GetPen();
    
    System.Collections.Generic.List<INodeTree2> GetChildren();}

/// <summary>
/// The values rise in the order listed, so a numeric test such as state &gt;= Linked is true for
/// Linked, Evaluating, EvaluatingAsync and Evaluated.
/// </summary>
internal enum LinkState : int {
    
    Unlinked = 0,
    
    Linking = 1,
    
    Linked = 2,
    
    Evaluating = 3,
    
    EvaluatingAsync = 4,
    
    Evaluated = 5,}

/// <summary>
/// T must be a reference type, so GetValue can return null and SetValue can accept null.
/// </summary>
internal abstract class ValueHolder<T> where T : class {
    public abstract T GetValue();
    public abstract void SetValue(T value);}

internal interface ICommitter {
    void Commit();}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Legacy)]
internal interface IComInfo {
    string GetName();
    
    ComSite GetSite();
    
    string GetDescription();
    
    ushort GetLcid();
    
    bool IsVisible();}

internal interface IExecutable {
    void Execute();
}

/// <summary>
/// Exposes a single read-only Type property of type FillKind.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface BrushPaint {
    FillKind Type {
        get;
    }}

[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IEventFactory {
    [DomName("createEvent")]
    EventObject CreateEvent(string eventType);}

internal enum ExtendedFilter : int {
    
    Auto = 0,
    
    None = 1,
    
    Rle = 2,
    
    Flate = 3,
    
    LzwBaselinePredictor = 4,
    
    LzwOptimizedPredictor = 5,
    
    Jpeg = 6,
    
    Ccitt3 = 7,
    
    Ccitt4 = 8,}

internal interface ITitled {
    string GetTitle();
    
    string GetCaption();
    
    TitleKind GetKind();}

internal interface IReportContext {
    bool Accepts(ReportElement element);
    
    ReportSettings GetSettings();
    
    ReportContextData GetContext();
    
    ReportState GetState();
    
    PropertyBinding GetLeftMargin();
    
    PropertyBinding GetRightMargin();
    
    ReportFormat GetFormat();
    
    ReportTable GetTable();
    
    ReportRowSet GetRowSet();
    
    CellInfo GetCellInfo();
    
    PropertyBinding GetTopMargin();
    
    PropertyBinding GetBottomMargin();
    
    BorderStyleInfo GetBorderStyle();
    
    SymbolTable GetSpacing();
    
    PropertyBinding GetWidth();
    
    PropertyBinding GetHeight();
    
    PropertyBinding GetIndent();
    
    Expression GetPadding();
    
    IFieldLayout GetFontSet();
    
    void Apply(ReportRule rule);
    
    ReportHandler CreateFor(System.Type type);}

internal interface IMappedMetadata : IPenContainer, INodeTree2 {
    ImageMap<string, string> GetStringMap();
    
    ImageMap<int, IElementSource> GetIntMap();
    
    ImageMap<string, AttributeId> GetAidMap();
    
    System.Collections.Generic.List<AttributeId> GetAidList();
    
    System.Collections.Generic.List<AttributeField> GetFieldList();
    
    AttributeId GetAidFor(IActivatable item);}

internal interface IItemHolder {
    System.Collections.Generic.List<IResultProvider> GetItems();
    
    void AddItem(IResultProvider item);}

/// <summary>
/// The member is internal abstract, so only derived classes that can see internals of this assembly
/// can override it.
/// </summary>
internal abstract class Evaluator {
    
    internal abstract GraphicsContext Evaluate(ResourceSet resources, IFontFactory2 fonts, IDocumentContext context);}

internal interface IClosable {
    void Close();}

/// <summary>
/// The interface imposes no relation among minimum, maximum, step and default. Each has its own
/// setter, so any ordering rule must be enforced by implementers.
/// </summary>
internal interface IRangeValues : IItemList3, IDomElement, System.Collections.Generic.IEnumerable<IDomElement>, System.Collections.IEnumerable, IObjectNode {
    double GetMinimum();
    
    void SetMinimum(double value);
    
    double GetMaximum();
    
    void SetMaximum(double value);
    
    double GetStep();
    
    void SetStep(double value);
    
    double GetDefault();
    
    void SetDefault(double value);}

/// <summary>
/// Clone returns object, but the interface does not extend ICloneable, so an implementer cannot be
/// passed as ICloneable unless it also declares that interface.
/// </summary>
internal interface IReadyState {
    bool IsReady();
    
    void SetReady(bool ready);
    
    ReadyMode GetMode();
    
    void SetMode(ReadyMode mode);
    
    object Clone();}

/// <summary>
/// Each member is a separate bit, so they combine. For example, Transparency | Matte is 3, and
/// (flags &amp; ImageFlags.Matte) != 0 tests for one bit.
/// </summary>
[System.Flags]
internal enum ImageFlags : ulong {
    
    Transparency = 1ul,
    
    Matte = 2ul,
    
    MediaNegative = 4ul,
    
    MediaBlackAndWhite = 8ul,}

internal interface IMetadataHolder {
    MetadataInfo GetMetadata();}

/// <summary>
/// Four abstract members that every subclass must implement, PropertyWriter&lt;T&gt; included.
/// </summary>
internal abstract class NamedBase {
    public abstract string GetName();
    public abstract string GetTitle();
    public abstract string GetDescription();
    public abstract bool IsRequired();}

/// <summary>
/// Bit 0 of the value is set for the top corners and bit 1 for the right corners. TopLeft is 1,
/// BottomRight is 2 and TopRight is 3.
/// </summary>
internal enum Corner : int {
    
    BottomLeft = 0,
    
    TopLeft = 1,
    
    BottomRight = 2,
    
    TopRight = 3,}

internal interface IErrorFactory {
    /// <summary>
    /// Same signature as IEventFactory.CreateEvent, so a class that implements both interfaces can
    /// satisfy both with one public method.
    /// </summary>
    EventObject CreateEvent(string eventType);
    
    EventObject CreateError(System.Exception exception, bool handled);
    
    /// <summary>
    /// The two Resolve overloads differ only in the value's type. An argument typed as string picks
    /// this overload at compile time, and anything else goes to the object overload.
    /// </summary>
    IEventListener Resolve(IDocumentContext context, IAttributeName name, string value);
    
    IEventListener Resolve(IDocumentContext context, IAttributeName name, object value);}

/// <summary>
/// Combines IElementContainer and IPageContext2, and adds only access to a Resources object.
/// </summary>
internal interface IResourceOwner : IElementContainer, IPageContext2 {
    DraneZo.Resources GetResources();}
