/// <summary>
/// 内部接口 IRenderer
/// </summary>
internal interface IRenderer
{
    /// <summary>
    /// CreateScope returns a plain IDisposable, the same type as the first parameter of both Render
    /// overloads. A scope made here can therefore be handed to either overload, and the caller
    /// decides when to dispose it.
    /// </summary>
    global::System.IDisposable CreateScope();

    /// <summary>
    /// The CancellationToken is passed by value. An implementation can only stop early by observing
    /// it. The InsertRule array is always the last parameter in both overloads.
    /// </summary>
    void Render(global::System.IDisposable p0, global::RenderOptions p1, global::System.Threading.CancellationToken p2, global::InsertRule[] p3);

    /// <summary>
    /// This overload differs from the one above only by the extra Element4 array placed before the
    /// InsertRule array. Overload resolution picks it whenever five arguments are supplied.
    /// </summary>
    void Render(global::System.IDisposable p0, global::RenderOptions p1, global::System.Threading.CancellationToken p2, global::Element4[] p3, global::InsertRule[] p4);}

/// <summary>
/// 内部类 LayoutBlock
/// </summary>
internal sealed class LayoutBlock
{
    /// <summary>
    /// Items, Owner and Count are public mutable fields. Any holder of the same LayoutBlock
    /// reference sees changes made through another.
    /// </summary>
    public global::GlyphSource[] Items;
    public global::tyd Owner;
    /// <summary>
    /// Count is stored apart from Items.Length and this class does not keep the two in step. A
    /// caller walking Items should respect both, for example Count = 3 with a length-8 array means
    /// reading indices 0 to 2.
    /// </summary>
    public int Count;}

/// <summary>
/// 内部接口 INumericMatrix
/// </summary>
internal interface INumericMatrix:
    global::IOutlineNode,
    global::INode3,
    global::IElementContext
{
    global::mef GetDecomposition();

    double[] GetValues();

    double[] GetWeights();

    int GetRowCount();

    int GetColumnCount();

    /// <summary>
    /// There are two Scale overloads. Passing a double[] selects the array form, which returns an
    /// array. Passing a single number, including an int that widens to double, selects the scalar
    /// form.
    /// </summary>
    double[] Scale(double[] p0);

    double Scale(double p0);}

/// <summary>
/// 内部接口 INamedValue
/// </summary>
internal interface INamedValue:
    global::INode3
{
    string GetText();

    string GetTag();

    void SetTag(string p0);

    /// <summary>
    /// Redeclaring ToString on an interface adds no real obligation. Every class already satisfies
    /// it through the public ToString it inherits from object, and a call through an INamedValue
    /// reference dispatches to the class's own override.
    /// </summary>
    string ToString();}

/// <summary>
/// 内部类 ProfileHeader
/// </summary>
internal sealed class ProfileHeader
{
    /// <summary>
    /// Every header value is a public field with no validation. A new ProfileHeader starts with all
    /// thirteen fields at zero until a reader assigns them.
    /// </summary>
    public int Size;
    public long Offset;
    public int Version;
    public long DeviceClass;
    public long ColorSpace;
    public long ConnectionSpace;
    public long Platform;
    public long Flags;
    public long Signature;
    public int RenderingIntent;
    public int Model;
    public int Attributes;
    public int Creator;}

/// <summary>
/// 内部静态类 ConstantTables
/// </summary>
internal static class ConstantTables
{
    /// <summary>
    /// Being static readonly, Sizes can only be assigned by a static initializer or static
    /// constructor of ConstantTables. Its array elements can still be overwritten by any code that
    /// can reach it.
    /// </summary>
    public static readonly global::dsz[] Sizes;
    /// <summary>
    /// The readonly modifier protects only the Values reference, not the integers inside the array.
    /// </summary>
    internal static readonly int[] Values;}

/// <summary>
/// 内部接口 ICommandSink2
/// </summary>
internal interface ICommandSink2
{
    void Handle(global::IGeometryPipeline p0, global::mza p1);}

/// <summary>
/// 内部接口 ISubscriber
/// </summary>
internal interface ISubscriber
{
    /// <summary>
    /// The callback is a System.Action taking a ResourceHandle.cuo. The string is passed alongside
    /// it as the first argument.
    /// </summary>
    void Subscribe(string p0, global::System.Action<global::ResourceHandle.cuo> p1);}

/// <summary>
/// 内部接口 IBinarySource
/// </summary>
internal interface IBinarySource
{
    byte[] GetBytes();}

/// <summary>
/// 内部枚举 TagSignature
/// </summary>
internal enum TagSignature
{
    /// <summary>
    /// AtoB0, AtoB1 and AtoB2 hold consecutive values one apart. The same pattern holds for BtoA0
    /// to BtoA2, DtoB0 to DtoB3, BtoD0 to BtoD3, Preview0 to Preview2 and Ps2Crd0 to Ps2Crd3.
    /// </summary>
    AtoB0Tag = 1093812784,
    AtoB1Tag = 1093812785,
    AtoB2Tag = 1093812786,
    BlueColorantTag = 1649957210,
    /// <summary>
    /// BlueMatrixColumnTag has the same value as BlueColorantTag, and the Green and Red pairs below
    /// repeat this. Enum.ToString on such a value may return either name. A switch statement cannot
    /// list both names of a pair as separate cases.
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
    RedMatrixColumnTag = 1918392666,
    RedTrcTag = 1918128707,
    SaturationRenderingIntentGamutTag = 1919510322,
    ScreeningDescTag = 1935897188,
    ScreeningTag = 1935897198,
    TechnologyTag = 1952801640,
    UcrBgTag = 1650877472,
    ViewingCondDescTag = 1987405156,
    /// <summary>
    /// Every value here is below Int32.MaxValue, so the default int underlying type holds them all.
    /// Casting an unlisted int to TagSignature still succeeds but yields an unnamed value;
    /// Enum.IsDefined tells the two apart.
    /// </summary>
    ViewingConditionsTag = 1986618743,}

/// <summary>
/// 内部接口 IEntrySource
/// </summary>
internal interface IEntrySource
{
    global::System.Collections.Generic.IEnumerable<global::IBufferConfig> GetEntries();}

/// <summary>
/// 内部枚举 MarkerState
/// </summary>
[global::System.Flags]
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComInterfaceKind(global::VersionLevel.Json)]
internal enum MarkerState
{
    /// <summary>
    /// Because of the Flags attribute, members combine with bitwise OR. Active | Opener is 5 and
    /// Closer | Opener is 6. HasFlag(Undefined) is true for every value, since a zero mask always
    /// matches.
    /// </summary>
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,}

/// <summary>
/// 内部接口 IStreamFilter
/// </summary>
internal interface IStreamFilter
{
    global::EncodingFilter GetOptions();

    /// <summary>
    /// Filter takes two Stream arguments plus an int and an object array. Wrap takes one Stream
    /// with the same int and object array, and returns a Stream.
    /// </summary>
    void Filter(global::System.IO.Stream p0, global::System.IO.Stream p1, int p2, object[] p3);

    global::System.IO.Stream Wrap(global::System.IO.Stream p0, int p1, object[] p2);

    bool CanFilter();}

/// <summary>
/// 内部接口 ITransform2
/// </summary>
internal interface ITransform2
{
    byte[] Transform(byte[] p0);}

/// <summary>
/// 内部接口 IKeyFactory
/// </summary>
internal interface IKeyFactory
{
    global::ITransformTarget Create(global::IPathPainter p0, byte[] p1, string p2);}

/// <summary>
/// 内部接口 IResolver4
/// </summary>
internal interface IResolver4
{
    global::Event Resolve(string p0);

    /// <summary>
    /// The bool travels with the exception into ResolveError. Like Resolve, it yields an Event
    /// rather than an IEventListener.
    /// </summary>
    global::Event ResolveError(global::System.Exception p0, bool p1);

    /// <summary>
    /// ResolveWithName and ResolveWithObject share their first two parameters and differ only in
    /// whether the third is a string or an object. A string argument binds to ResolveWithName
    /// because string is the more specific type.
    /// </summary>
    global::IEventListener ResolveWithName(global::ProviderFactory2 p0, global::pyy p1, string p2);

    global::IEventListener ResolveWithObject(global::ProviderFactory2 p0, global::pyy p1, object p2);}

/// <summary>
/// 内部接口 IMetricSource
/// </summary>
internal interface IMetricSource
{
    int GetCount();

    long GetTotal();}

/// <summary>
/// 内部接口 ITextJoiner
/// </summary>
internal interface ITextJoiner
{
    /// <summary>
    /// Each list entry is a Tuple of string, wgt and string. This overload takes no Encoding,
    /// unlike the one below.
    /// </summary>
    string Join(global::System.Collections.Generic.List<global::System.Tuple<string, global::wgt, string>> p0);

    string Join(global::System.Collections.Generic.List<global::System.Tuple<string, global::wgt, string>> p0, global::System.Text.Encoding p1);}

/// <summary>
/// 内部接口 ILanguageTagged
/// </summary>
[global::Bindable]
internal interface ILanguageTagged
{
    /// <summary>
    /// The property has only a getter, so through this interface callers can read Language but
    /// never set it.
    /// </summary>
    [global::JsName("language")]
    string Language {get;}
}

/// <summary>
/// 内部接口 IResourceProvider2
/// </summary>
internal interface IResourceProvider2
{
    global::aaiq GetPatterns();

    global::vip GetFonts();

    global::rig GetImages();

    global::uni GetColors();}

/// <summary>
/// 内部接口 ISizeProvider
/// </summary>
internal interface ISizeProvider
{
    int GetWidth();

    int GetHeight();

    int GetDepth();

    int GetLength();}

/// <summary>
/// 内部接口 IElementFactory
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComInterfaceKind(global::VersionLevel.Json)]
internal interface IElementFactory
{
    global::olg CreateElement(global::ITreeContainer p0);}

/// <summary>
/// 内部委托 ObjectConverter
/// </summary>
internal delegate object ObjectConverter(global::EffectSet p0);

/// <summary>
/// 内部接口 IItemProvider
/// </summary>
internal interface IItemProvider
{
    global::System.Collections.Generic.IReadOnlyList<global::xlu> GetItems();}

/// <summary>
/// 内部接口 IGraphicsCanvas
/// </summary>
internal interface IGraphicsCanvas
{
    global::hqn GetState();

    void DrawText(global::ParseFlags p0, double p1, double p2, string p3, double p4, double p5);

    void ApplyClip(global::qxz p0);

    void ApplyStyle(global::IStyleSink p0);

    global::bho GetFont();}

/// <summary>
/// 内部接口 IClock
/// </summary>
internal interface IClock
{
    global::System.DateTimeOffset GetNow();

    global::System.TimeZoneInfo GetTimeZone();

    /// <summary>
    /// As with any out parameter, an implementation must assign p1 on every return path, including
    /// when it returns false. Callers should read p1 only after a true result.
    /// </summary>
    bool TryParseTicks(string p0, out long p1);

    global::System.TimeSpan FromTicks(long p0);}

/// <summary>
/// 内部接口 IQueryExecutor
/// </summary>
internal interface IQueryExecutor
{
    /// <summary>
    /// Each synchronous Execute method returns a long, except ExecuteStream, ExecuteReset,
    /// ExecuteCommit and ExecuteRollback, which return void. Their async twins mirror this with
    /// Task&lt;long&gt; and plain Task.
    /// </summary>
    long ExecuteBool(global::IByteWriter p0, bool p1);

    long ExecuteText(global::IByteWriter p0, string p1);

    long ExecuteName(global::IByteWriter p0, string p1);

    long ExecuteCount(global::IByteWriter p0);

    /// <summary>
    /// ExecuteNumber has double and long overloads. An int argument such as 7 binds to the long
    /// one, because int to long is the better conversion; a float such as 1.5f binds to the double
    /// one.
    /// </summary>
    long ExecuteNumber(global::IByteWriter p0, double p1);

    long ExecuteNumber(global::IByteWriter p0, long p1);

    /// <summary>
    /// The two trailing int? parameters accept null, so callers can leave them unset without
    /// inventing a number. The shorter ExecuteQuery overload takes only the writer and the string.
    /// </summary>
    long ExecuteQuery(global::IByteWriter p0, string p1, bool p2, bool p3, global::IEncryptionSettings p4, int? p5, int? p6);

    long ExecuteQuery(global::IByteWriter p0, string p1);

    long ExecuteRaw(global::IByteWriter p0, string p1);

    long ExecuteRange(global::IByteWriter p0, int p1, int p2);

    void ExecuteStream(global::IByteWriter p0, global::System.IO.Stream p1);

    long ExecuteTotal(global::IByteWriter p0);

    void ExecuteReset(global::IByteWriter p0);

    long ExecuteSize(global::IByteWriter p0);

    void ExecuteCommit(global::IByteWriter p0);

    long ExecuteSkip(global::IByteWriter p0, int p1, int p2);

    void ExecuteRollback(global::IByteWriter p0);

    /// <summary>
    /// Every async method here matches a synchronous Execute method with the same parameters. The
    /// Read methods below have no async twins.
    /// </summary>
    global::System.Threading.Tasks.Task<long> ExecuteBoolAsync(global::IByteWriter p0, bool p1);

    global::System.Threading.Tasks.Task<long> ExecuteTextAsync(global::IByteWriter p0, string p1);

    global::System.Threading.Tasks.Task<long> ExecuteNameAsync(global::IByteWriter p0, string p1);

    global::System.Threading.Tasks.Task<long> ExecuteCountAsync(global::IByteWriter p0);

    global::System.Threading.Tasks.Task<long> ExecuteNumberAsync(global::IByteWriter p0, double p1);

    global::System.Threading.Tasks.Task<long> ExecuteNumberAsync(global::IByteWriter p0, long p1);

    global::System.Threading.Tasks.Task<long> ExecuteQueryAsync(global::IByteWriter p0, string p1, bool p2, bool p3, global::IEncryptionSettings p4, int? p5, int? p6);

    global::System.Threading.Tasks.Task<long> ExecuteQueryAsync(global::IByteWriter p0, string p1);

    global::System.Threading.Tasks.Task<long> ExecuteRawAsync(global::IByteWriter p0, string p1);

    global::System.Threading.Tasks.Task<long> ExecuteRangeAsync(global::IByteWriter p0, int p1, int p2);

    global::System.Threading.Tasks.Task ExecuteStreamAsync(global::IByteWriter p0, global::System.IO.Stream p1);

    global::System.Threading.Tasks.Task<long> ExecuteTotalAsync(global::IByteWriter p0);

    global::System.Threading.Tasks.Task ExecuteResetAsync(global::IByteWriter p0);

    global::System.Threading.Tasks.Task<long> ExecuteSizeAsync(global::IByteWriter p0);

    global::System.Threading.Tasks.Task ExecuteCommitAsync(global::IByteWriter p0);

    global::System.Threading.Tasks.Task<long> ExecuteSkipAsync(global::IByteWriter p0, int p1, int p2);

    global::System.Threading.Tasks.Task ExecuteRollbackAsync(global::IByteWriter p0);

    /// <summary>
    /// The Read methods all take an IStreamReader, while the Execute methods above take an
    /// IByteWriter. ReadEntry alone adds a long argument.
    /// </summary>
    bool ReadBool(global::IStreamReader p0);

    string ReadText(global::IStreamReader p0);

    string ReadName(global::IStreamReader p0);

    void ReadReset(global::IStreamReader p0);

    double? ReadNumber(global::IStreamReader p0);

    string ReadKey(global::IStreamReader p0);

    string ReadValue(global::IStreamReader p0);

    /// <summary>
    /// TryReadRange reports success through its bool result. ReadRange below has the same two out
    /// ints but returns void, so it has no such signal.
    /// </summary>
    bool TryReadRange(global::IStreamReader p0, out int p1, out int p2);

    global::dmi ReadEntry(global::IStreamReader p0, long p1);

    void ReadStart(global::IStreamReader p0);

    void ReadEnd(global::IStreamReader p0);

    void ReadSkip(global::IStreamReader p0);

    void ReadFlush(global::IStreamReader p0);

    void ReadRange(global::IStreamReader p0, out int p1, out int p2);

    void ReadClose(global::IStreamReader p0);

    /// <summary>
    /// p1 and p3 are ref parameters, so callers must initialise them before the call and an
    /// implementation may read and replace them. p2 is out and must be assigned before the method
    /// returns.
    /// </summary>
    void ResolveParameters(string p0, ref string p1, out string p2, ref bool p3);

    /// <summary>
    /// CompareValues takes two PdfToken values and an int and returns a bool.
    /// </summary>
    bool CompareValues(global::PdfToken p0, global::PdfToken p1, int p2);}

/// <summary>
/// 内部接口 IByteWriter
/// </summary>
internal interface IByteWriter:
    global::System.IDisposable,
    global::IStreamSource2
{
    /// <summary>
    /// IByteWriter inherits IDisposable, so holders should release it, for example with a using
    /// statement. It declares ReadByte alongside its many Write overloads.
    /// </summary>
    byte ReadByte();

    void Write(string p0);

    /// <summary>
    /// A constant int such as 65 converts implicitly to byte but not to char, so Write(65) binds to
    /// this overload. Write(300) does not compile, because 300 is outside the byte range.
    /// </summary>
    void Write(byte p0);

    void Write(byte[] p0);

    /// <summary>
    /// A char argument such as 'A' binds here, not to the byte overload, because char has no
    /// implicit conversion to byte.
    /// </summary>
    void Write(char p0);

    void Write(char[] p0);

    /// <summary>
    /// This three-argument form takes a byte array and two ints. Its async twin, WriteAsync, has
    /// the same shape.
    /// </summary>
    void Write(byte[] p0, int p1, int p2);

    global::System.Threading.Tasks.Task WriteAsync(string p0);

    global::System.Threading.Tasks.Task WriteAsync(byte p0);

    global::System.Threading.Tasks.Task WriteAsync(byte[] p0);

    global::System.Threading.Tasks.Task WriteAsync(char p0);

    global::System.Threading.Tasks.Task WriteAsync(char[] p0);

    global::System.Threading.Tasks.Task WriteAsync(byte[] p0, int p1, int p2);}

/// <summary>
/// 内部委托 Mapper
/// </summary>
internal delegate T1 Mapper<T0, T1>(T0 p0);

/// <summary>
/// 内部枚举 TokenKind3
/// </summary>
internal enum TokenKind3
{
    /// <summary>
    /// None is 0 and therefore the default(TokenKind3) value. The other members count up by one,
    /// ending with Comment at 11.
    /// </summary>
    None = 0,
    StreamStart,
    StreamEnd,
    DocumentStart,
    DocumentEnd,
    Alias,
    Scalar,
    SequenceStart,
    SequenceEnd,
    MappingStart,
    MappingEnd,
    Comment
}

/// <summary>
/// 内部接口 IFlag
/// </summary>
internal interface IFlag
{
    bool IsSet();}

/// <summary>
/// 内部接口 IRecordReader
/// </summary>
internal interface IRecordReader
{
    global::System.Collections.Generic.List<global::iqg> ReadRecords(global::System.IO.Stream p0, int p1);}

/// <summary>
/// 内部接口 IResourceCollections
/// </summary>
internal interface IResourceCollections
{
    global::RequiredItem[] GetBrushes();

    global::MetadataEntry[] GetPens();}

/// <summary>
/// 内部接口 IDocumentContext3
/// </summary>
internal interface IDocumentContext3
{
    global::bkx GetDocument();

    global::khe GetResources();

    global::System.Collections.Generic.List<global::Element2> GetAnnotations();

    global::aup GetMetadata();

    global::gym GetOutline();

    int GetPageCount();}

/// <summary>
/// 内部抽象类 NamedObject
/// </summary>
internal abstract class NamedObject:
    global::SpacingBase
{
    /// <summary>
    /// The abstract override modifier re-abstracts GetName inherited from SpacingBase. Every
    /// concrete subclass of NamedObject must supply its own body, even if SpacingBase had one.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract override string GetName();

    /// <summary>
    /// Apply and IndexOf are re-abstracted the same way, so NamedObject itself provides no
    /// implementation for them.
    /// </summary>
    public abstract override void Apply(global::IStreamWriter p0);

    public abstract override int IndexOf(string p0);

    /// <summary>
    /// Re-abstracting ToString forces each concrete subclass to override it, instead of falling
    /// back to an inherited version.
    /// </summary>
    public abstract override string ToString();
}

/// <summary>
/// 内部接口 IMarkupParser
/// </summary>
internal interface IMarkupParser
{
    /// <summary>
    /// The paragraph is passed in, and the parsed results come back through three out parameters:
    /// an int, a double and a FontStyles value. The bool result says whether they are meaningful.
    /// </summary>
    bool TryParseParagraph(global::DraneZo.Text.MarkupParagraph p0, out int p1, out double p2, out global::DraneZo.Text.FontStyles p3);

    void ApplyRecords(global::System.Collections.Generic.IReadOnlyCollection<global::rty> p0);}

/// <summary>
/// 内部接口 IStateHolder2
/// </summary>
internal interface IStateHolder2
{
    global::jp GetContext();

    global::Effect GetOwner();

    bool IsEnabled();

    void SetEnabled(bool p0);}

/// <summary>
/// 内部接口 IHandler4
/// </summary>
internal interface IHandler4
{
    void Handle(global::han p0);}

/// <summary>
/// 内部接口 IFrameBuilder
/// </summary>
internal interface IFrameBuilder:
    global::IGraphicsContext2
{
    /// <summary>
    /// WithData returns IFrameBuilder, the interface's own type, so calls can be chained. Whether
    /// it returns the same instance or a new one is up to the implementation.
    /// </summary>
    global::IFrameBuilder WithData(int p0, int p1, global::ILayoutSettingsProvider p2, int p3, byte[] p4);}

/// <summary>
/// 内部接口 IFlushable2
/// </summary>
internal interface IFlushable2
{
    void Flush();}

/// <summary>
/// 内部接口 ICursorSource
/// </summary>
internal interface ICursorSource
{
    global::fvf GetCursor();}

/// <summary>
/// 内部接口 IIntSource
/// </summary>
internal interface IIntSource:
    global::IRangeSource
{
    int[] GetIntValues();}

/// <summary>
/// 内部接口 IValueMapper
/// </summary>
internal interface IValueMapper
{
    global::vok MapValue(global::npm p0);}

/// <summary>
/// 内部接口 IStreamBuffer
/// </summary>
internal interface IStreamBuffer:
    global::ILockScope,
    global::System.IDisposable
{
    void Write(global::StyleDeclaration p0);

    global::ICssStyleDeclaration GetCursor();

    void Flush();

    /// <summary>
    /// Flush has two overloads: one with no arguments and one taking a TextPosition.
    /// </summary>
    void Flush(global::TextPosition p0);

    void Close();}

/// <summary>
/// 内部接口 ITreeWalker
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Wasm)]
internal interface ITreeWalker:
    global::System.IDisposable
{
    /// <summary>
    /// All three properties are get-only. The interface also inherits IDisposable, so a walker
    /// should be disposed when its use ends.
    /// </summary>
    [global::JsName("root")]
    global::FontOptions Root {get;}

    [global::JsName("whatToShow")]
    long WhatToShow {get;}

    [global::JsName("filter")]
    global::INodeFilter Filter {get;}
}

/// <summary>
/// 内部接口 IIndexTable
/// </summary>
internal interface IIndexTable
{
    uint[] GetIndices();}

/// <summary>
/// 内部接口 IMetadataProvider
/// </summary>
internal interface IMetadataProvider:
    global::IStructNode,
    global::hna
{
    global::wje GetPermissions();

    string GetTitle();

    string GetAuthor();

    /// <summary>
    /// GetFields returns a two-level map keyed by string. Its inner value type, CharInfoCache of
    /// string to INode3, is exactly what GetField returns for a single string key.
    /// </summary>
    global::CharInfoCache<string, global::CharInfoCache<string, global::INode3>> GetFields();

    string GetSubject();

    string GetKeywords();

    string GetCreator();

    string GetProducer();

    string GetCreationDate();

    string GetModDate();

    string GetTrapped();

    string GetVersion();

    global::CharInfoCache<string, global::INode3> GetField(string p0);}

/// <summary>
/// 内部接口 IHandleCopy
/// </summary>
internal interface IHandleCopy:
    global::IResettable,
    global::System.ICloneable,
    global::System.IDisposable
{
    /// <summary>
    /// IHandleCopy combines IResettable, ICloneable and IDisposable. ICloneable.Clone returns
    /// object, while the four copy methods below return IHandleCopy, so they need no cast.
    /// </summary>
    bool IsOpen();

    bool IsClosed();

    global::IHandleCopy Share();

    global::IHandleCopy Duplicate();

    global::IHandleCopy Copy();

    global::IHandleCopy Snapshot();}

/// <summary>
/// 内部接口 IListMerger
/// </summary>
internal interface IListMerger
{
    global::IOrderedList Merge(global::IImageDescriptor p0, global::IImageDescriptor p1);

    /// <summary>
    /// This overload takes LinkedListNode values rather than bare IImageDescriptor items. An
    /// implementation can therefore reach each node's Next, Previous and owning List.
    /// </summary>
    global::IOrderedList Merge(global::System.Collections.Generic.LinkedListNode<global::IImageDescriptor> p0, global::System.Collections.Generic.LinkedListNode<global::IImageDescriptor> p1);}

/// <summary>
/// 内部枚举 ImageFilterKind
/// </summary>
internal enum ImageFilterKind
{
    /// <summary>
    /// Auto is 0, so a default ImageFilterKind means Auto, not None. None is 1, and the last
    /// member, Ccitt4, is 8.
    /// </summary>
    Auto = 0,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg,
    Ccitt3,
    Ccitt4
}

/// <summary>
/// 内部接口 IHandleSource
/// </summary>
internal interface IHandleSource
{
    global::ConvertOptions GetHandle();}

/// <summary>
/// 内部接口 INodeFinder
/// </summary>
internal interface INodeFinder
{
    global::nf FindNode(global::FontOptions p0);

    global::nf FindNodeByName(global::FontOptions p0);}

/// <summary>
/// 内部接口 IErrorLogger
/// </summary>
internal interface IErrorLogger:
    global::IErrorSink
{
    void LogError(object p0, string p1, global::System.IO.FileNotFoundException p2, global::IElementInfo p3);

    void LogFailure(object p0, string p1, global::System.Exception p2, global::IElementInfo p3);

    void LogIoError(object p0, string p1, global::System.IO.IOException p2, global::IElementInfo p3);

    void LogException(object p0, global::System.Exception p1);

    void LogError(object p0, string p1, global::System.Exception p2, global::IElementInfo p3);

    void LogError(object p0, global::IElementInfo p1);

    void LogDocumentError(object p0, global::System.Xml.XmlDocument p1, string p2, global::System.Exception p3);

    void LogDocument(object p0, global::System.Xml.XmlDocument p1, string p2);

    void LogMessage(object p0, string p1);

    void LogTrace(object p0);

    void LogWarning(object p0, string p1);}

/// <summary>
/// 内部枚举 ShadowRootMode
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::JsName("ShadowRootMode")]
[global::ComInterfaceKind(global::VersionLevel.Wasm)]
internal enum ShadowRootMode
{
    /// <summary>
    /// Open is 0, so default(ShadowRootMode) is Open. Each member carries its own JsName string.
    /// </summary>
    [global::JsName("open")]
    Open = 0,
    [global::JsName("closed")]
    Closed,}

/// <summary>
/// 内部接口 IPenState
/// </summary>
internal interface IPenState
{
    /// <summary>
    /// SetTransform and SetTransform2 take the same IAnimationTiming type, and GetTransform returns
    /// that type.
    /// </summary>
    void SetTransform(global::IAnimationTiming p0);

    void Save();

    void Restore();

    void BeginPath();

    void ClosePath();

    void Stroke();

    float GetLineWidth();

    void SetLineWidth(float p0);

    float GetMiterLimit();

    void SetMiterLimit(float p0);

    float GetDashPhase();

    void SetDashPhase(float p0);

    int GetLineCap();

    /// <summary>
    /// SetGradient takes an int followed by four floats.
    /// </summary>
    void SetGradient(int p0, float p1, float p2, float p3, float p4);

    global::System.Drawing.PointF GetPoint();

    void SetPoint(global::System.Drawing.PointF p0);

    global::System.Drawing.RectangleF GetRect();

    void SetRect(global::System.Drawing.RectangleF p0);

    float GetScaleX();

    void SetScaleX(float p0);

    float GetScaleY();

    void SetScaleY(float p0);

    int GetJoin();

    void SetJoin(int p0);

    int GetCap();

    void SetCap(int p0);

    int GetFill();

    void SetFill(int p0);

    int GetAlpha();

    void SetAlpha(int p0);

    float GetOpacity();

    void SetOpacity(float p0);

    void SetFlags(int p0);

    global::System.Drawing.PointF GetOrigin();

    void SetOrigin(global::System.Drawing.PointF p0);

    global::System.Drawing.PointF GetOffset();

    void SetOffset(global::System.Drawing.PointF p0);

    global::System.Drawing.PointF GetAnchor();

    void SetAnchor(global::System.Drawing.PointF p0);

    global::IAnimationTiming GetTransform();

    void SetTransform2(global::IAnimationTiming p0);

    /// <summary>
    /// TryClip returns a bool and takes an xla plus a bool flag. GetClip and SetClip work with the
    /// bak type instead.
    /// </summary>
    bool TryClip(global::xla p0, bool p1);

    global::bak GetClip();

    void SetClip(global::bak p0);}

/// <summary>
/// 内部接口 IColorSpace
/// </summary>
internal interface IColorSpace
{
    bool IsValid();

    global::wfs GetComponents();

    global::osl GetProfile();

    /// <summary>
    /// Flags are exchanged as uint through GetFlags and SetFlags.
    /// </summary>
    uint GetFlags();

    void SetFlags(uint p0);

    double GetX();

    void SetX(double p0);

    double GetY();

    void SetY(double p0);

    double GetZ();

    void SetZ(double p0);

    double GetW();

    void SetW(double p0);

    double GetLuminance();

    double GetChroma();

    double Distance(global::GlyphInfo p0, global::GlyphInfo p1);

    double Magnitude(global::GlyphInfo p0);

    void ScaleBy(global::GlyphInfo p0, double p1);

    global::wfs Normalize(global::GlyphInfo p0);

    /// <summary>
    /// Sqrt, Sin, Cos, Atan and Clamp each take and return a double on the colour space itself.
    /// GetParameter below also takes a double next to its string key.
    /// </summary>
    double Sqrt(double p0);

    double Sin(double p0);

    double Cos(double p0);

    double Atan(double p0);

    double Clamp(double p0);

    double GetParameter(string p0, double p1);}

/// <summary>
/// 内部接口 INumericValue2
/// </summary>
internal interface INumericValue2:
    global::INode3
{
    double GetNumber();

    void SetNumber(double p0);

    string GetTag();

    void SetTag(string p0);}

/// <summary>
/// 内部接口 IPathBuilder2
/// </summary>
internal interface IPathBuilder2
{
    /// <summary>
    /// Append returns IChildrenHost, while the three other building methods return qxc and also
    /// take a RenderResult.
    /// </summary>
    global::IChildrenHost Append(global::IChildrenHost p0, global::ILayoutSettingsProvider p1);

    global::qxc AppendWithOptions(global::IChildrenHost p0, global::ILayoutSettingsProvider p1, global::RenderResult p2);

    global::qxc AppendWithContext(global::TextBounds p0, global::IChildrenHost p1, global::ILayoutSettingsProvider p2, global::RenderResult p3);

    global::qxc Prepend(global::IChildrenHost p0, global::ILayoutSettingsProvider p1, global::RenderResult p2);

    void Reset();}

/// <summary>
/// 内部接口 INameProvider2
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComInterfaceKind(global::VersionLevel.Json)]
internal interface INameProvider2
{
    string GetName();

    string GetDescription();}

/// <summary>
/// 内部结构 InlineBuffer4
/// </summary>
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
[global::System.Runtime.CompilerServices.InlineArray(4)]
internal struct InlineBuffer4<T0>
{
    /// <summary>
    /// The InlineArray(4) attribute makes the struct hold four contiguous T0 values, and the
    /// language requires this single field to define the element type. Copying the struct copies
    /// all four elements.
    /// </summary>
    private T0 element;}

/// <summary>
/// 内部接口 IScaler
/// </summary>
internal interface IScaler
{
    double GetScale(global::Handler p0);

    /// <summary>
    /// GetScale takes a Handler and yields a double. Scale maps one IBox2 to another.
    /// </summary>
    global::IBox2 Scale(global::IBox2 p0);}

/// <summary>
/// 内部接口 IOperatorInfo
/// </summary>
internal interface IOperatorInfo:
    global::IPageDescriptor
{
    global::DraneZo.Operator GetOperator();

    bool IsBeginText();

    bool IsEndText();

    bool IsPaint();

    bool IsStateChange();

    string GetOperand();

    string GetOperatorText();}

/// <summary>
/// 内部接口 ISignatureVerifier
/// </summary>
internal interface ISignatureVerifier:
    global::System.IDisposable
{
    /// <summary>
    /// Verify takes two byte arrays and returns true or false. The verifier is IDisposable, so it
    /// should be disposed after use.
    /// </summary>
    bool Verify(byte[] p0, byte[] p1);

    global::DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

    int GetHashSize();}

/// <summary>
/// 内部值类型 PathSegmentData
/// </summary>
internal struct PathSegmentData
{
    /// <summary>
    /// PathSegmentData is a struct, but Points is an array reference. Copying the struct copies
    /// only the reference, so every copy shares one Points array.
    /// </summary>
    public int[] Points;
    /// <summary>
    /// Tag is a value field and is copied independently with each struct copy, unlike the shared
    /// Points array.
    /// </summary>
    public long Tag;}

/// <summary>
/// 内部枚举 PathMode
/// </summary>
internal enum PathMode
{
    /// <summary>
    /// Fill is 0 and so the default PathMode. Stroke is 1 and Clip is 2.
    /// </summary>
    Fill = 0,
    Stroke,
    Clip,
}

/// <summary>
/// 内部接口 IFontMetrics
/// </summary>
internal interface IFontMetrics
{
    global::IRenderSettings GetSettings();

    global::PaperSize GetFontFile();

    bool IsBold();

    bool IsItalic();

    global::kjb GetEncoding();

    float GetSize();

    string GetFamilyName();

    float GetLeading();

    void SetLeading(float p0);

    float GetAscent();

    float GetDescent();

    float GetCapHeight();

    float GetXHeight();

    float GetUnderlinePosition();

    float GetUnderlineThickness();

    float GetItalicAngle();

    /// <summary>
    /// The float? return types let GetMinWidth and GetMaxWidth return null. Callers must check
    /// HasValue before using the number.
    /// </summary>
    float? GetMinWidth();

    float? GetMaxWidth();

    float GetAverageWidth();

    float GetCharWidth(char p0);

    float GetStringWidth(string p0);

    /// <summary>
    /// This overload adds two ints to the string argument of GetStringWidth.
    /// </summary>
    float GetStringWidth(string p0, int p1, int p2);

    global::System.Drawing.SizeF MeasureString(string p0);

    /// <summary>
    /// GetKerning takes a pair of ushort values, while GetGlyphKerning takes a pair of int values.
    /// </summary>
    float GetKerning(ushort p0, ushort p1);

    float GetGlyphKerning(int p0, int p1);

    global::System.Collections.Generic.List<global::ILayoutNode> GetLigatures(global::System.Collections.Generic.List<global::ILayoutNode> p0);}

/// <summary>
/// 内部接口 INamedSource
/// </summary>
internal interface INamedSource
{
    string GetIdentifier();

    string GetDescription();

    string GetSource();

    global::IAttributeSet GetOwner();}

/// <summary>
/// 内部接口 IAnnotationSink
/// </summary>
internal interface IAnnotationSink
{
    void Accept(global::jum p0);}

/// <summary>
/// 内部枚举 CacheKind
/// </summary>
internal enum CacheKind
{
    /// <summary>
    /// None is 0 and the default. The members count up to Other at 8.
    /// </summary>
    None = 0,
    Font,
    Image,
    Pattern,
    Shading,
    ColorSpace,
    Form,
    Glyph,
    Other,
}

/// <summary>
/// 内部委托 Projector
/// </summary>
internal delegate T0 Projector<T0>(global::mxi<T0> p0);

/// <summary>
/// 内部接口 IObjectLoader
/// </summary>
internal interface IObjectLoader
{
    global::AliasTarget Load(object p0);}

/// <summary>
/// 内部接口 ITextStreamHolder
/// </summary>
internal interface ITextStreamHolder:
    global::System.IDisposable
{
    /// <summary>
    /// GetReader returns a TextReader while GetStream returns a Stream. The holder is IDisposable
    /// and should be disposed after use.
    /// </summary>
    global::System.IO.TextReader GetReader();

    global::System.IO.Stream GetStream();

    void SetStream(global::System.IO.Stream p0);

    string GetPath();

    void SetPath(string p0);

    string GetEncodingName();

    void SetEncodingName(string p0);

    string GetMimeType();

    void SetMimeType(string p0);

    string GetBaseUri();

    void SetBaseUri(string p0);

    string GetTitle();

    void SetTitle(string p0);

    bool IsOpen();

    void SetOpen(bool p0);}

/// <summary>
/// 内部接口 IDisposableSource
/// </summary>
internal interface IDisposableSource<T0>
{
    /// <summary>
    /// Subscribe has the same shape as IObservable&lt;T&gt;.Subscribe: it takes a listener and
    /// returns an IDisposable for that subscription.
    /// </summary>
    global::System.IDisposable Subscribe(global::IEventListener2<T0> p0);}

/// <summary>
/// 内部接口 IPropertyResolver
/// </summary>
internal interface IPropertyResolver
{
    /// <summary>
    /// The out form must assign p2 before it returns. TryResolveRef below uses ref, so its caller
    /// must initialise p2 first and the implementation may read it.
    /// </summary>
    bool TryResolve(global::Host p0, global::aafr p1, out global::ArrayLength p2);

    bool TryResolveRef(global::Host p0, global::aafr p1, ref global::ArrayLength p2);

    /// <summary>
    /// This variant takes a plain object in place of the aafr argument.
    /// </summary>
    bool TryResolveObject(global::Host p0, object p1, out global::ArrayLength p2);

    /// <summary>
    /// Release takes the ArrayLength produced by the resolving methods and returns a bool.
    /// </summary>
    bool Release(global::ArrayLength p0);}

/// <summary>
/// 内部类 GridCell
/// </summary>
internal sealed class GridCell
{
    /// <summary>
    /// GridCell is a mutable class. A new instance has all eight fields at zero, and every holder
    /// of the same reference sees the changes.
    /// </summary>
    public int Row;
    public int Column;
    public int RowSpan;
    public int ColumnSpan;
    public int X;
    public int Y;
    public int Width;
    public int Height;}

/// <summary>
/// 内部接口 IDocumentStore
/// </summary>
internal interface IDocumentStore:
    global::IStreamSession2,
    global::System.IDisposable
{
    /// <summary>
    /// IDocumentStore inherits IDisposable, and Open takes a single string.
    /// </summary>
    global::ooc Open(string p0);}
