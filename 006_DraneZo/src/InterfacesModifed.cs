/// <summary>
/// Declares shared contracts and plain data shapes: interfaces with no bodies, enums, delegates, a
/// few field-only classes and two structs. None of the members here has logic, so each interface
/// fixes only the signatures callers rely on, and behaviour comes entirely from implementers. The
/// ComVisible interfaces tag each member with an attribute holding a string beside its name. Three
/// stream-like interfaces share one base list that ends in IDisposable. Enums without explicit
/// values are numbered from zero in declaration order, so the first member of each is its default.
/// </summary>
internal interface IGlyphProvider
{
    aaoc GetGlyph(ydm key);
}

/// <summary>
/// The shape is the usual .NET sender-plus-arguments event handler. Because sender is typed object,
/// any raiser can pass itself, and the cir argument carries the change data.
/// </summary>
internal delegate void ChangeHandler(object sender, cir args);

/// <summary>
/// With no explicit values, NoVenture is 0, Evaluation is 1 and Licensed is 2. An uninitialized
/// field of this type therefore reads as NoVenture, and reordering the members changes these
/// numbers.
/// </summary>
internal enum LicenseState
{
    NoVenture,
    Evaluation,
    Licensed
}

internal interface IResourceWriter3
{
    void WriteResource(ListBase list);
    void WriteValue(vak value);
}

internal interface IEventBinder
{
    void Bind(string name, System.Action<skx.sky> handler);
}

internal interface IConfigStore
{
    /// <summary>
    /// Each map key leads to a list of string pairs rather than a single value, so one key can hold
    /// several entries in list order.
    /// </summary>
    ElementNameMap<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetAllSettings();
    void SetSetting(string key, IWorkbookView value);
    bool TryGetSetting(string key, xek options);
    bool TryGetSetting(string key);
    IWorkbookView GetSetting(string key, xek options);
    IWorkbookView GetSetting(string key);
    IWorkbookView FindSetting(string key);
    IWorkbookView RemoveSetting(string key);
    IWorkbookView CreateSetting(IFontSource source);
    ICssRule LoadSettingGroup(string name);
}

/// <summary>
/// Three base interfaces are combined here with one typed conversion. Convert wraps its result in
/// haf&lt;TOutput&gt; instead of returning TOutput directly.
/// </summary>
internal interface IConverter5<TInput, TOutput> : IScriptValueAccessor, IKeyedAccessor, fyg
{
    haf<TOutput> Convert(TInput input);
}

internal interface IResultFactory
{
    IAttributeSink CreateResult(tfz source);
}

internal interface IMeasurable4<T>
{
    IDistanceMetric<T> GetValues();
    double Measure(pfb<T> item);
}

/// <summary>
/// Nothing in this interface enforces a call order, so it does not stop Configure from being called
/// after Start or Stop from being called twice.
/// </summary>
internal interface ILifecycle
{
    void Start();
    void Configure(qbn options);
    void Stop();
}

/// <summary>
/// ComVisible(true) exposes this interface to COM. Style is get-only, so through this interface
/// callers can read the declaration object but never replace it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface IStyleAttributes
{
    [odl("style")]
    ICssStyleDeclaration Style
    {
        get;
    }
}

/// <summary>
/// There are two indexers, one for int and one for long, and both can get and set. The long
/// overload allows positions beyond int.MaxValue, but the interface requires no range check from
/// either one.
/// </summary>
internal interface IIndexedInts : qwm
{
    int this[int index]
    {
        get; set;
    }

    int this[long index]
    {
        get; set;
    }
}

internal interface IShortSink
{
    void Write(short value);
}

internal interface IMatrix
{
    float GetScaleX();
    float GetScaleY();
    float GetShearX();
    float GetShearY();
    float GetTranslateX();
    float GetTranslateY();
    float[] ToArray();
    IMatrix Clone();
    void Reset();
    void Invert();
    void Multiply(IMatrix matrix);
    /// <summary>
    /// MatrixOrder comes from System.Drawing.Drawing2D and has the members Prepend and Append. This
    /// overload lets the caller choose which side the other matrix is applied on.
    /// </summary>
    void Multiply(IMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order);
    void Translate(float offsetX, float offsetY);
    void SetElements(IMatrix matrix);
    /// <summary>
    /// The six values are the 2x2 linear part (m11, m12, m21, m22) followed by the translation dx
    /// and dy. This is the same element layout used by System.Drawing.Drawing2D.Matrix.
    /// </summary>
    void SetElements(float m11, float m12, float m21, float m22, float dx, float dy);
    /// <summary>
    /// These methods return their results through out parameters. Every implementation must assign
    /// resultX and resultY on each return path, and callers need not initialize them.
    /// </summary>
    void TransformPoint(float x, float y, out float resultX, out float resultY);
    void TransformVector(float x, float y, out float resultX, out float resultY);
    void InverseTransformPoint(float x, float y, out float resultX, out float resultY);
}

/// <summary>
/// Tree-shaped node contract covering parent, children, index and depth queries, visibility flags,
/// and a measure step and an arrange step over xlz values. Measure returns an xlz, while Arrange
/// returns nothing.
/// </summary>
internal interface ILayoutNode : eyo
{
    void AddChild(ILayoutNode child);
    ILayoutNode GetParent();
    void Detach();
    ic GetStyle();
    bool IsVisible();
    void SetVisible(bool visible);
    xlz Measure(xlz available);
    void Arrange(xlz bounds);
    int GetDepth();
    int GetIndex();
    bool IsRoot();
    bool IsLeaf();
    void Layout(IMaybe<ResolvedObject> target, dgh context);
    bool HasChildAt(int index);
    System.Collections.Generic.List<ILayoutNode> GetChildren();
    bool HasChildren();
    void RemoveChild(ILayoutNode child);
    /// <summary>
    /// Lists are passed and returned as List instances. Whether an implementation stores them
    /// directly or copies them is not fixed here, so changing a list returned by GetChildren may or
    /// may not change the node.
    /// </summary>
    void SetChildren(System.Collections.Generic.List<ILayoutNode> children);
    System.Collections.Generic.List<ydj> CollectItems(dgh context, int level);
    System.Collections.Generic.List<ydj> FilterItems(System.Collections.Generic.List<ydj> items, int level);
    int GetChildCount();
    int GetLevel();
    bool IsDirty();
    bool IsHidden();
    bool IsSelected();
    cic GetBounds();
    ResolvedObject Transform(ResolvedObject source);
    void Invalidate();
    bool CanExpand();
    bool IsCollapsed();
    bool IsFocusable();
    System.Collections.Generic.List<ydj> CollectItems(dgh context, int level, System.Collections.Generic.Stack<ILayoutNode> path, ResolvedObject target, ILayoutNode origin);
}

internal interface IIntOperations
{
    int Compute(int value);
    int Combine(int first, int second);
}

/// <summary>
/// C# lets an interface inherit only from interfaces, so LayoutNode in this base list is an
/// interface despite its name. Because of IDisposable, holders should dispose instances when they
/// are done with them.
/// </summary>
internal interface IFlagStream : IElementTree, LayoutNode, System.IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
}

/// <summary>
/// The signature does not restrict fraction to the range 0 to 1, so implementations decide what
/// values outside that range produce.
/// </summary>
internal interface IInterpolator
{
    double Interpolate(double start, double end, double fraction);
}

internal interface IRegionCollector
{
    void AddRegion(trs region);
    System.Collections.Generic.List<IShapeSegment> GetRegions();
}

internal interface ITokenResolver
{
    spf Resolve(dfm[] tokens, dfm current);
}

/// <summary>
/// The members are numbered 0, 1 and 2 in declaration order, so an unset PdfFormat2 reads as Pdf15.
/// </summary>
internal enum PdfFormat2
{
    Pdf15,
    PdfA1a,
    PdfA1b
}

internal interface IMetadataHolder
{
    string GetTitle();
    void SetTitle(string title);
    System.Collections.Generic.List<string> GetKeywords();
    void SetKeywords(System.Collections.Generic.List<string> keywords);
    xra GetInfo();
    void SetInfo(xra info);
}

/// <summary>
/// The int indexer adds positional access that gets or sets a whole key/value pair. The key indexer
/// inherited from IDictionary returns only the value, and Insert and RemoveAt also work by
/// position.
/// </summary>
internal interface IOrderedDictionary<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    System.Collections.Generic.KeyValuePair<TKey, TValue> this[int index]
    {
        get; set;
    }

    void Insert(int index, TKey key, TValue value);
    void RemoveAt(int index);
}

internal interface IStreamCursor
{
    gog GetPosition();
    void Advance();
    void Rewind();
    void SetAtEnd(bool atEnd);
}

internal interface IByteReader
{
    bool ReadByte(byte value);
    bool ReadByte(byte[] buffer, int count);
    bool ReadChar(char value);
    bool ReadChar(char[] buffer, int count);
    bool Skip(byte[] buffer, int count);
    int GetLength();
    void Copy(byte[] source, byte[] destination);
}

internal interface IBufferedStream : IElementTree, LayoutNode, System.IDisposable, IRecordSource
{
    int GetBufferSize();
    void SetBufferSize(int size);
    int GetOffset();
    void SetOffset(int offset);
    void SetContexts(System.Collections.Generic.IEnumerable<IStreamContext> contexts);
}

internal static class ShortTables
{
    /// <summary>
    /// readonly fixes only the array reference once the type is initialized. The elements stay
    /// writable, so a change to any entry is seen by every reader of this shared table.
    /// </summary>
    public static readonly short[] Values;
}

internal interface IPageContent2
{
    ILookupService CreateContent(yud page, huh options);
    IResourceScope GetContent(Node node);
    IResourceScope GetContent(yud page);
    IStyleSheetList GetResources(yud page);
    RenderState GetMediaBox();
    IDocumentWriter GetCropBox();
    IWriterFactory GetAnnotations();
}

/// <summary>
/// This follows the same COM pattern as IStyleAttributes. StyleSheets is get-only, so the list
/// object cannot be swapped through this interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface IStyleSheets
{
    [odl("styleSheets")]
    IStyleSheetList StyleSheets
    {
        get;
    }
}

internal interface IJobFactory
{
    jzv CreateJob();
}

internal interface IValueProvider
{
    int GetInt();
    double GetDouble();
    float GetFloat();
    string GetString();
}

internal interface IRangeComparer
{
    bool IsInRange(int start, int end);
}

internal interface IProvider
{
    IInteractionState GetProvider();
}

internal interface IFontService
{
    string GetFontName(string name);
    byte[] GetFontBytes(string name);
    /// <summary>
    /// Only LoadFontData carries the xbw(true) attribute, even though GetFontBytes has the same
    /// parameter and return types.
    /// </summary>
    [xbw(true)]
    byte[] LoadFontData(string name);
    yhi GetFont(string name, float size, System.Drawing.FontStyle style);
}

/// <summary>
/// There are two untyped slots and an int, all public fields with no validation. Value types stored
/// in Left or Right are boxed, and a new instance starts with both slots null and State at 0.
/// </summary>
internal sealed class PairState
{
    public object Left;
    public object Right;
    public int State;
}

/// <summary>
/// The values run in declaration order from And = 0 to Unknown = 24. As a result
/// default(BinaryOperator) is And, not Unknown, and inserting a member shifts every value after it.
/// </summary>
internal enum BinaryOperator
{
    And,
    Or,
    NotEqual,
    LesserOrEqual,
    GreaterOrEqual,
    Lesser,
    Greater,
    Equal,
    Minus,
    Plus,
    Modulo,
    Div,
    Times,
    Pow,
    BitwiseAnd,
    BitwiseOr,
    BitwiseXOr,
    Same,
    NotSame,
    LeftShift,
    RightShift,
    UnsignedRightShift,
    InstanceOf,
    In,
    Unknown
}

internal interface IExpressionContext
{
    yhl GetScope();
    zar GetValue();
    int GetDepth();
    mlb GetResolver();
}

internal interface ITransformable
{
    IByteValue GetTransform();
    float GetRotation();
    void SetRotation(float rotation);
    void Scale(ygc origin, float scaleX, float scaleY);
}

internal interface IFlagProbe
{
    bool IsSet();
    bool IsActive();
    PdfDictionary GetState();
}

internal interface IGeometryOptions
{
    void Apply(IRenderSettings3 settings, IMeasurable target);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetWidth();
    double GetHeight();
    double GetDepth();
}

/// <summary>
/// The fifteen members are numbered 0 to 14 in declaration order, from ColorSpaces = 0 to
/// NotResolvedNewTtfFonts = 14, so the default is ColorSpaces.
/// </summary>
internal enum ResourceKind
{
    ColorSpaces,
    Caches,
    PredefinedCMaps,
    NewTtfFonts,
    SavedNewTtfFonts,
    PreSavedNewTtfFonts,
    Encoding,
    XObject,
    FontEncodedStreams,
    Ifonts,
    StandardIFont,
    Ipdffonts,
    ParsedContents,
    CommandParameter,
    NotResolvedNewTtfFonts
}

internal interface IGlyphRenderer
{
    /// <summary>
    /// Fill and stroke are passed separately, and the position and extent use the float-based
    /// PointF and SizeF.
    /// </summary>
    void Render(sq fill, sq stroke, axk glyph, System.Drawing.PointF location, System.Drawing.SizeF size);
}

internal interface IDocumentPackage : IStreamFactory2, System.IDisposable
{
    mni OpenEntry(string name);
}

internal interface IInputSource
{
    llp GetReader();
    System.IO.Stream GetStream();
    int GetLength();
    bool IsSeekable();
}

/// <summary>
/// The explicit zero initializers match what the runtime already gives int fields, so a new
/// instance has all three channels at 0. Nothing limits the values that can later be stored.
/// </summary>
internal sealed class ColorTriple
{
    internal int Red = 0;
    internal int Green = 0;
    internal int Blue = 0;
}

/// <summary>
/// Besides two doubles, the delegate takes an untyped argument array and an untyped state object,
/// so the delegate and its caller must agree on what those contain.
/// </summary>
internal delegate IByteValue FunctionEvaluator(double x, double y, object[] args, object state);

internal interface IWriterSession : System.IDisposable
{
    System.IO.TextWriter GetTextWriter();
    void SetTextWriter(System.IO.TextWriter writer);
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetFileName();
    void SetFileName(string fileName);
    string GetFolder();
    void SetFolder(string folder);
}

/// <summary>
/// Arrays are reference types, so passing a Payload shares the same byte array rather than copying
/// it. Data stays null until it is assigned.
/// </summary>
internal sealed class Payload
{
    public byte[] Data;
}

internal interface IScaleProvider : IElementTree, LayoutNode, System.IDisposable
{
    float GetScale();
    void SetScale(float scale);
    /// <summary>
    /// Tuple&lt;float, float&gt; is an immutable reference type, so the origin can only be changed
    /// by passing a new tuple to SetOrigin. Null can also be passed as a value.
    /// </summary>
    System.Tuple<float, float> GetOrigin();
    void SetOrigin(System.Tuple<float, float> origin);
}

internal interface IStreamReader : oep, System.IDisposable
{
    IBitmapSource GetHeader();
    double[] ReadValues();
}

internal interface IEncodingTable
{
    string GetName();
    string GetBaseName();
    System.Collections.Generic.List<string> GetNames();
    string GetPath();
    nvo GetEncoding();
    /// <summary>
    /// The width, height, ascent and descent getters each take a character code. GetCode and
    /// GetGlyph convert between glyph and code in opposite directions.
    /// </summary>
    int GetWidth(int code);
    int GetHeight(int code);
    int GetAscent(int code);
    int GetDescent(int code);
    int GetCode(int glyph);
    int GetGlyph(int code);
    int GetUnicode(int code);
    int GetKerning(int first, int second);
    int[] GetCodes();
    bool IsSymbolic();
    /// <summary>
    /// The table has two levels, each keyed by an int, which matches the two int arguments that
    /// GetKerning takes.
    /// </summary>
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetKerningTable();
}

/// <summary>
/// The values are explicit and run from 0 to 3, so UBYTE is also the default for this type.
/// </summary>
internal enum ImageDataType
{
    UBYTE = 0x0000,
    SBYTE = 0x0001,
    UINT16 = 0x0002,
    SINT16 = 0x0003
}

internal interface IGlyphCollection : IAsyncReader
{
    bool IsEmpty();
    ojd GetGlyphs();
    /// <summary>
    /// The count is a ushort, so no implementation can report more than 65535 entries.
    /// </summary>
    ushort GetCount();
    aadw GetMetrics();
    System.Drawing.RectangleF GetBounds(IPageContent content);
}

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface ISvgViewport
{
    [odl("viewBox")]
    rru ViewBox
    {
        get;
    }

    [odl("preserveAspectRatio")]
    chv PreserveAspectRatio
    {
        get;
    }
}

internal interface IPredicate
{
    bool Test(nco item);
}

/// <summary>
/// EOF is -1, and the other kinds run from 1 (Whitespace) to 0x20 (IncludeMatch, which is 32). No
/// member has the value 0, so default(TokenKind) is an unnamed value that is neither EOF nor
/// Whitespace.
/// </summary>
internal enum TokenKind
{
    EOF = -1,
    Whitespace = 0x0001,
    String = 0x0002,
    BadString = 0x0003,
    Hash = 0x0004,
    Delimiter = 0x0005,
    SuffixMatch = 0x0006,
    LeftParenthesis = 0x0007,
    RightParenthesis = 0x0008,
    SubstringMatch = 0x0009,
    Number = 0x000A,
    Dimension = 0x000B,
    Percentage = 0x000C,
    Comma = 0x000D,
    Ident = 0x000E,
    Function = 0x000F,
    AtKeyword = 0x0010,
    Url = 0x0011,
    BadUrl = 0x0012,
    CDC = 0x0013,
    CDO = 0x0014,
    Comment = 0x0015,
    Column = 0x0016,
    Semicolon = 0x0017,
    Colon = 0x0018,
    LeftSquareBracket = 0x0019,
    RightSquareBracket = 0x001A,
    PrefixMatch = 0x001B,
    LeftCurlyBracket = 0x001C,
    RightCurlyBracket = 0x001D,
    UnicodeRange = 0x001E,
    DashMatch = 0x001F,
    IncludeMatch = 0x0020
}

internal interface ITokenValue
{
    short GetShort();
    ITokenValue GetFirst();
    ITokenValue GetSecond();
    ITokenValue GetThird();
    int GetInt();
    float GetFloat();
    string GetText();
    string GetUnit();
    ITokenValue GetNext();
    string GetRaw();
}

[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)3)]
internal interface IImageSource : mf, IFillSource, System.IDisposable
{
    byte[] GetData();
    float GetResolution();
    void SetResolution(float resolution);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.Color[] GetPalette();
}

internal interface IPathProvider
{
    vdy GetPath();
}

internal interface IFormatConverter
{
    object Convert(object value, System.Type targetType, System.IFormatProvider provider);
    bool TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}

/// <summary>
/// EvenOdd is 0, so an unset FillRule reads as EvenOdd rather than NonZero.
/// </summary>
internal enum FillRule
{
    EvenOdd,
    NonZero
}

internal interface ILookupService
{
    FieldList Lookup(string name, ChildNode scope);
    Node Find(string name, ChildNode scope);
    IReadyState GetOwner(Node node);
    void Register(ICssStyleSheet sheet, string name);
}

/// <summary>
/// The resolver returns object, so callers must cast the result to the Type they asked for.
/// </summary>
internal delegate object TypeResolver(System.Type type);

internal interface ICurve : pgl
{
    bool Contains(double value);
    double Evaluate(double value);
}

internal interface IItemSource
{
    System.Collections.Generic.IList<IColorInfo> GetItems(Link3 link, bool recursive);
}

/// <summary>
/// Auto is 0 and therefore the default, and None is a separate value, 1.
/// </summary>
internal enum StreamFilter
{
    Auto,
    None,
    RunLength,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg,
    Ccitt3,
    Ccitt4
}

internal interface IShapeSegment : IBoundsProvider
{
    gup GetShape();
    double GetRotation();
    double GetLength();
    void SetLength(double length);
    mwy GetStyle();
    string ToString();
}

/// <summary>
/// The six states are numbered 0 to 5 in the order Unlinked through Evaluated. Any comparison of
/// statuses by magnitude relies on keeping that order.
/// </summary>
internal enum ModuleStatus
{
    Unlinked,
    Linking,
    Linked,
    Evaluating,
    EvaluatingAsync,
    Evaluated
}

/// <summary>
/// Both Length and the index are uint, so a negative index cannot even be passed. The interface
/// does not enforce that the index stays below Length.
/// </summary>
[lda]
[odl("DOMRectList")]
internal interface IRectList
{
    [odl("length")]
    uint Length
    {
        get;
    }

    [odl("item")]
    IDomRect ItemAt(uint index);
}

internal interface ITimer
{
    bool IsRunning();
    bool IsPaused();
    aahx GetClock();
    bool IsExpired();
    System.TimeSpan GetElapsed();
}

/// <summary>
/// This is a struct, so assigning or passing it copies all eleven field values, and changes made to
/// a copy never reach the original.
/// </summary>
internal struct LayoutState
{
    internal float Ascent;
    internal float Descent;
    internal float LineGap;
    internal float Leading;
    internal int Direction;
    internal float Width;
    internal DraneZo.Matrix Transform;
    internal int Mode;
    internal float Offset;
    internal DraneZo.Matrix InverseTransform;
    internal float Scale;
}

internal interface IRequestHandler
{
    aand Handle(alf request);
}

internal sealed class Buffer
{
    public byte[] Data;
}

/// <summary>
/// Because the verifier is IDisposable, callers should dispose it once they have checked their
/// signatures. Verify takes both the data and the signature as raw byte arrays.
/// </summary>
internal interface ISignatureVerifier : System.IDisposable
{
    bool Verify(byte[] data, byte[] signature);
    DraneZo.Security.SignatureAlgorithmType GetAlgorithm();
    int GetKeyLength();
}

/// <summary>
/// The sixteen members are numbered 0 to 15 in declaration order, from Assign = 0 to OrAssign = 15,
/// so the default is plain Assign.
/// </summary>
internal enum AssignmentOperator
{
    Assign,
    PlusAssign,
    MinusAssign,
    TimesAssign,
    DivideAssign,
    ModuloAssign,
    BitwiseAndAssign,
    BitwiseOrAssign,
    BitwiseXorAssign,
    LeftShiftAssign,
    RightShiftAssign,
    UnsignedRightShiftAssign,
    ExponentiationAssign,
    NullishAssign,
    AndAssign,
    OrAssign
}

internal interface IStringFormatter
{
    /// <summary>
    /// Each method is generic on its own, so the call site picks T per call rather than per
    /// formatter instance.
    /// </summary>
    IPropertyResolver<T> CreateBuffer<T>();
    string Format<T>(T value);
    string Format<T>(T value, jys options);
}

internal interface IXmpNode : IXmpField, IXmlNodeHolder, IElementCollection, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable
{
    gcl GetValues();
    void SetValues(gcl values);
    DraneZo.XmpValue[] GetQualifiers();
    void SetName(string name);
}

internal interface IVisitor
{
    void Visit(tjp node);
}

internal interface IObjectResolver
{
    /// <summary>
    /// With out, implementations must assign result on every path, including failure. TryUpdate
    /// uses ref, so the caller must assign result first, and the method can read it and replace it.
    /// </summary>
    bool TryResolve(pfy context, kzv reference, out dfm result);
    bool TryUpdate(pfy context, kzv reference, ref dfm result);
    bool TryResolve(pfy context, object source, out dfm result);
    bool IsResolved(dfm value);
}

internal interface IContextProvider
{
    qxt GetContext();
}

internal enum ChannelKind
{
    First,
    Second,
    Third
}

internal interface IValueArrays
{
    long[] GetLongs();
    long[] GetLongValues();
    int[] GetInts();
    object GetObject();
    object GetValue();
    void SetDecimal(decimal value);
    void SetLong(long value);
    /// <summary>
    /// SetLong and SetDecimal each come in two overloads, one without and one with a notify flag.
    /// </summary>
    void SetLong(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetLong();
}

/// <summary>
/// Each member is a single bit in a ulong, so members combine with |. For example, Transparency |
/// MediaNegative is 0x5, and testing it with (value &amp; Matte) != 0 gives false. Zero has no
/// name.
/// </summary>
[System.Flags]
internal enum ImageFlags : ulong
{
    Transparency = 0x0000000000000001,
    Matte = 0x0000000000000002,
    MediaNegative = 0x0000000000000004,
    MediaBlackAndWhite = 0x0000000000000008
}

/// <summary>
/// All fields start at 0. Offset, Length, Position, Checksum and Capacity are long, so they can
/// hold values beyond the int range that the other fields are limited to.
/// </summary>
internal sealed class RecordHeader
{
    public int Id;
    public long Offset;
    public int Flags;
    public int Type;
    public long Length;
    public long Position;
    public int Version;
    public int Width;
    public int Height;
    public long Checksum;
    public int Count;
    public long Capacity;
}

internal interface IDataBlock
{
    void Reset();
    long GetSize();
    aaen GetData();
}

internal interface ILogRecovery
{
    /// <summary>
    /// Log is get-only but returns a mutable List. Callers cannot replace the list, but they can
    /// still add, remove or clear its entries.
    /// </summary>
    System.Collections.Generic.List<string> Log
    {
        get;
    }

    void Recover();
    void TrimTop();
    void TrimBottom();
}

internal enum EncryptionMethod
{
    Rc4Bits40,
    Rc4Bits128
}

internal interface IPathCollection
{
    System.Collections.Generic.List<per> GetPaths();
    void AddPath(per path);
    void RemovePath(Handler handler);
}

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt((kar)1)]
internal interface ICanvasPath
{
    [odl("closePath")]
    void ClosePath();

    [odl("moveTo")]
    void MoveTo(double x, double y);

    [odl("lineTo")]
    void LineTo(double x, double y);

    [odl("quadraticCurveTo")]
    void QuadraticCurveTo(double controlX, double controlY, double x, double y);

    [odl("bezierCurveTo")]
    void BezierCurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

    [odl("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [odl("rect")]
    void Rect(double x, double y, double width, double height);

    /// <summary>
    /// Both Arc and Ellipse have a second overload that adds counterClockwise. The shorter
    /// overloads leave the direction to the implementation.
    /// </summary>
    [odl("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [odl("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);

    [odl("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [odl("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
}

/// <summary>
/// This mirrors IIndexedInts, with short elements in place of int and the same qwm base.
/// </summary>
internal interface IShortIndexer : qwm
{
    short this[int index]
    {
        get; set;
    }

    short this[long index]
    {
        get; set;
    }
}

internal interface IOutlineContext
{
    /// <summary>
    /// text is passed by ref, so Split can replace the caller's string as well as return the list.
    /// The variable passed in must already be assigned.
    /// </summary>
    System.Collections.Generic.List<string> Split(ref string text, rnq.rnr options);
    void SetOutline(System.Collections.Generic.List<string> outline);
    string Combine(string first, string second);
    void Reset();
    void Bind(string name, oyr target);
    string Replace(string oldValue, string newValue);
    string Merge(string first, string second);
    string GetName();
    void SetName(string name);
    aadm GetMode();
    void SetMode(aadm mode);
    bool IsOpen();
    void SetOpen(bool open);
    void SetVisible(bool visible);
    bool IsVisible();
    void SetBold(bool bold);
    void SetItalic(bool italic);
    void SetUnderline(bool underline);
    void SetColor(ow color);
    void Clear();
    System.Collections.Generic.IList<faz> GetItems();
    void AddItem(faz item);
    string GetText();
    IPatternCompiler GetAction();
    void SetValues(string name, System.Collections.Generic.List<string> values);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsLocked();
    void SetLocked(bool locked);
    System.DateTime GetCreated();
    void SetCreated(System.DateTime created);
    shg GetStyle();
}

internal interface IFileMetadata
{
    PdfDictionary GetOwner();
    string GetAuthor();
    void SetAuthor(string author);
    string GetCreator();
    void SetCreator(string creator);
    string GetProducer();
    void SetProducer(string producer);
    string GetSubject();
    void SetSubject(string subject);
    string GetTitle();
    void SetTitle(string title);
    string GetKeywords();
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime date);
    System.TimeSpan GetDuration();
    void SetDuration(System.TimeSpan duration);
    System.DateTime GetModifiedDate();
    void SetModifiedDate(System.DateTime date);
    System.TimeSpan GetOffset();
    void SetOffset(System.TimeSpan offset);
    bool IsTrusted();
    void SetTrusted(bool trusted);
    string GetLocation();
    void SetLocation(string location);
}

/// <summary>
/// There is no Flags attribute and the values are sequential. FitHeight | FitWidth gives 3, which
/// is FitRect, so OR-ing members produces another member rather than a combination.
/// </summary>
internal enum FitMode
{
    /// <summary>
    /// Default.
    /// </summary>
    Default = 0x00,
    /// <summary>
    /// Fit height.
    /// </summary>
    FitHeight = 0x01,
    /// <summary>
    /// Fit width.
    /// </summary>
    FitWidth = 0x02,
    /// <summary>
    /// Fit rect.
    /// </summary>
    FitRect = 0x03
}

/// <summary>
/// Copies are made by value and the default is all zeros. Width and Height are signed ints, so
/// negative sizes can be stored.
/// </summary>
internal struct Rectangle2
{
    public int X;
    public int Y;
    public int Width;
    public int Height;
}
