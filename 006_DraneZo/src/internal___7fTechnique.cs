/// <summary>
/// Declares shared contracts for node positioning, byte streams, rendering and graphics state, and
/// document access, saving, encryption and signing. It also declares COM-exposed DOM and CSS
/// interfaces, along with many small enums and data holders. Only signatures, fields and attributes
/// appear here, so every behaviour rests with the implementing types. These declarations fix the
/// overloads callers choose among and the numbers that stored enum values carry. Most interfaces
/// pair a getter method with a Set method, while a few, such as ISheetProvider and ITransformable,
/// use properties. The classes and structs are bare field containers whose copy and default
/// behaviour follows from whether they are a class or a struct.
/// </summary>
internal interface IPositioned : IPdfNode, IDocumentNode
{
    /// <summary>
    /// Offset, Position and Length are long here, while IByteStream below uses int for its Position
    /// and Length.
    /// </summary>
    long Offset();
    void SetOffset(long value);
    long Position();
    void SetPosition(long value);
    long Length();
    ITextReader Parent();
    bool IsEmpty6();
    IMutableDictionary Dictionary();
    long Remaining();
    /// <summary>
    /// Slice takes an int start and length even though the positions in this interface are long, so
    /// a slice can only be addressed within int range.
    /// </summary>
    IMutableNode Slice(int start, int length);
    IMutableDictionary Data();
    void SetBuffer(IMutableDictionary buffer);
    void Flush();
}
/// <summary>
/// Extends IDisposable, so every implementer supplies Dispose and a using statement can scope a
/// stream's lifetime.
/// </summary>
internal interface IByteStream : global::System.IDisposable
{
    int Position();
    int Length();
    IVectorMath2 Header();
    int Read(byte[] buf);
    void Write(byte[] buf);
    void Reset();
    void Skip();
    void Flush();
    bool IsEndOfStream();
}
internal interface IObservableSource<T0>
{
    /// <summary>
    /// Follows the shape of System.IObservable&lt;T&gt;: Subscribe returns an IDisposable. What
    /// disposing that object does is up to the implementer.
    /// </summary>
    global::System.IDisposable Subscribe(IEventObserver<T0> observer);
}
internal interface IPaintable : IMetricSource, ISizeProvider
{
    void Draw(aacn startPos, global::System.Drawing.PointF startContPt, global::System.Drawing.SizeF widths);
}
internal interface IRenderer2
{
    /// <summary>
    /// The two Render overloads differ only in their third parameter (dbo versus IPageRenderer3),
    /// so the static type of that argument picks the overload. A bare null in that position is
    /// ambiguous unless one of those types converts to the other.
    /// </summary>
    void Render(IStreamDecoder node, global::System.Threading.CancellationToken ct, dbo dpo, TreeNode[] namespaceBindingsStack);
    void Render(IStreamDecoder node, global::System.Threading.CancellationToken ct, IPageRenderer3 gfx, TreeNode[] namespaceBindingsStack);
}
/// <summary>
/// Generic over both inputs and the result, so each Combiner2 instance fixes all three types. It
/// carries no in or out variance annotations.
/// </summary>
internal delegate T2 Combiner2<T0, T1, T2>(T0 distAtPos, T1 t);
[global::System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Item)]
internal interface IDocumentAccessor
{
    clf Catalog();
    zmj Info();
    whj Metadata();
    jmi Pages();
    /// <summary>
    /// GetField looks a field up by an aagp key, whereas Fields enumerates many fields and
    /// CurrentField returns one without any key.
    /// </summary>
    qgt GetField(aagp key);
    global::System.Collections.Generic.IEnumerable<qgt> Fields();
    qgt CurrentField();
    void AddField(qgt field);
    void Insert(qgt field, yzl value);
    void Add(yzl value);
    global::System.Collections.Generic.IEnumerable<cfg> Entries();
    global::System.Collections.Generic.IEnumerable<SelectorBase> Forms();
}
/// <summary>
/// Inherits both IEnumerable&lt;T0&gt; and IEnumerable, so implementers supply the generic and the
/// non-generic GetEnumerator.
/// </summary>
internal interface IItemSequence<T0> : global::System.Collections.Generic.IEnumerable<T0>, global::System.Collections.IEnumerable
{
    void Append(T0 item);
    /// <summary>
    /// Because Last is an instance member, it is chosen over the LINQ Enumerable.Last extension
    /// whenever the receiver's static type is IItemSequence&lt;T0&gt;. Through a plain
    /// IEnumerable&lt;T0&gt; reference, the LINQ version runs instead.
    /// </summary>
    T0 Last();
}
internal interface ILister
{
    global::System.Collections.Generic.IList<IEntryInfo> GetItems(rxx pdf, bool recursive);
}
internal interface IFieldReader
{
    /// <summary>
    /// count is passed by ref, so the caller's variable must be definitely assigned before the call
    /// and may come back changed. The bool result is separate from that count.
    /// </summary>
    bool TryRead(puz reader, ref int count);
}
internal enum UnderlineStyle
{
    /// <summary>
    /// None is the implicit 0, so default(UnderlineStyle) is None; Words is 1 and the list ends
    /// with DoubleWavy at 17.
    /// </summary>
    None,
    Words,
    Single,
    Double,
    Heavy,
    Dotted,
    HeavyDotted,
    Dashed,
    HeavyDashed,
    LongDashed,
    HeavyLongDashed,
    DotDash,
    HeavyDotDash,
    DotDotDash,
    HeavyDotDotDash,
    Wavy,
    HeavyWavy,
    DoubleWavy
}
internal interface IWriter
{
    void Save(global::System.IO.Stream ms1);
    /// <summary>
    /// Merge takes two path strings plus a destination Stream, whereas Save writes only to a
    /// Stream.
    /// </summary>
    void Merge(string ms1Path, string ms2Path, global::System.IO.Stream dest);
}
internal enum RenderQuality
{
    /// <summary>
    /// Invalid is pinned to -1 and the rest count up from Default = 0 to AntiAlias = 4. This is the
    /// same numbering as System.Drawing.Drawing2D.SmoothingMode, so a cast between the two keeps
    /// each name. default(RenderQuality) is Default, not Invalid.
    /// </summary>
    Invalid = -1,
    Default,
    HighSpeed,
    HighQuality,
    None,
    AntiAlias
}
/// <summary>
/// A class, so holders of an instance share it by reference. First and Second are typed object, so
/// value types stored in them are boxed, and Index stays 0 until it is set.
/// </summary>
internal sealed class ValuePair
{
    public object First;
    public object Second;
    public int Index;
}
internal interface ILayoutEngine
{
    int Count();
    /// <summary>
    /// The two Layout overloads differ only in whether the four outputs are float or int, so the
    /// declared types of the out variables choose the overload. A call that uses out var for them
    /// cannot be resolved.
    /// </summary>
    void Layout(int brightness, int contrast, int transformType, int minP, int maxP, int inMinP, int inMaxP, int[] meanArray, out float result0, out float result1, out float result2, out float result3);
    void Layout(int brightness, int contrast, int transformType, int minP, int maxP, int inMinP, int inMaxP, int[] meanArray, out int result0, out int result1, out int result2, out int result3);
}
/// <summary>
/// The struct constraint admits only non-nullable value types, so T can be neither a class nor a
/// Nullable&lt;T&gt;.
/// </summary>
internal abstract class ValueSerializer<T> : avp where T : struct
{
    public abstract void Emit(T value);
    /// <summary>
    /// Emit accepts no pair, a single KeyValuePair&lt;string, object&gt;, or an array of them. The
    /// single pair is a struct and is passed by value.
    /// </summary>
    public abstract void Emit(T value, global::System.Collections.Generic.KeyValuePair<string, object> keyValuePair);
    public abstract void Emit(T value, global::System.Collections.Generic.KeyValuePair<string, object>[] keyValuePairs);
}
internal interface IServiceLocator
{
    void Attach(IConfigurable configurable);
    void Detach(IConfigurable configurable);
    bool IsActive();
    void ReportError(aalg exception);
    jae GetService(global::System.Type type);
}
internal interface IGraphicsState2
{
    void Apply(IGraphicsStyle style);
    void Reset();
    /// <summary>
    /// Save and Restore take no arguments and return nothing, so any saved state is kept inside the
    /// implementer rather than handed back to the caller.
    /// </summary>
    void Save();
    void Restore();
    void Clip();
    void Fill();
    float LineWidth();
    void SetLineWidth(float value);
    float Opacity();
    void SetOpacity(float value);
    float Miter();
    void SetMiter(float value);
    int Dash();
    /// <summary>
    /// Dash returns a single int, while SetDashPattern takes a style int plus four float lengths.
    /// Through this interface, those lengths cannot be read back.
    /// </summary>
    void SetDashPattern(int style, float dash1, float dash2, float dash3, float dash4);
    global::System.Drawing.PointF Origin();
    void SetOrigin(global::System.Drawing.PointF value);
    global::System.Drawing.RectangleF Bounds();
    void SetBounds(global::System.Drawing.RectangleF value);
    float Scale();
    void SetScale(float value);
    float Rotation();
    void SetRotation(float value);
    int Flags();
    void SetFlags(int value);
    int Mode();
    void SetMode(int value);
    int Blend();
    void SetBlend(int value);
    int Quality();
    void SetQuality(int value);
    float Gamma();
    void SetGamma(float value);
    /// <summary>
    /// SetLineCap has no matching getter, unlike most of the settings in this interface.
    /// </summary>
    void SetLineCap(int value);
    global::System.Drawing.PointF Offset();
    void SetOffset(global::System.Drawing.PointF value);
    global::System.Drawing.PointF Center();
    void SetCenter(global::System.Drawing.PointF value);
    global::System.Drawing.PointF Size();
    void SetSize(global::System.Drawing.PointF value);
    IGraphicsStyle Pattern();
    void SetPattern(IGraphicsStyle value);
    bool Contains(hrb point, bool inclusive);
    izn Clipping();
    void SetClipping(izn value);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Item)]
internal interface IFluentBuilder
{
    /// <summary>
    /// Each With method returns IFluentBuilder, so calls can chain. The new() constraint requires
    /// each type argument to have an accessible parameterless constructor, and each must also
    /// derive from cfg, SelectorBase or ahb respectively.
    /// </summary>
    IFluentBuilder WithFields<T>() where T : cfg, new();
    IFluentBuilder WithAnnotations<T>() where T : SelectorBase, new();
    IFluentBuilder WithForms<T>()  where T : ahb, new();
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Com)]
internal interface ISegmentHolder : IBinaryStore, ITypedResource, global::System.IDisposable
{
    /// <summary>
    /// Segments, Weights and Offsets are separate arrays set one at a time, so nothing in this
    /// interface keeps their lengths in step.
    /// </summary>
    IColorSetting[] Segments();
    void SetSegments(IColorSetting[] segments);
    float[] Weights();
    void SetWeights(float[] weights);
    float[] Offsets();
    void SetOffsets(float[] offsets);
}
internal enum ZoomMode
{
    /// <summary>
    /// Default is 0, so an unset ZoomMode is Default; FitHeight, FitWidth and FitRect follow as 1
    /// to 3.
    /// </summary>
    Default,
    FitHeight,
    FitWidth,
    FitRect
}
internal interface IResourceList : IXmpProperty, IXmlNodeHolder, IItemList2, global::System.Collections.Generic.IEnumerable<IXmpProperty>, global::System.Collections.IEnumerable
{
    vrg Owner();
    void SetOwner(vrg xmlOutputManager);
    DraneZo.XmpValue[] Values();
    void Register(string fromNs);
}
internal abstract class BaseProcessor : jck
{
    /// <summary>
    /// Process is internal abstract, so only types inside this assembly can override it and derive
    /// a concrete processor.
    /// </summary>
    internal abstract void Process(yxk item);
}
internal interface IHandleOwner
{
    ValueParser.FlowLayout Context();
    rcx Handle();
    void SetHandle(rcx value);
}
internal interface ITextSink
{
    void Append(nr stat);
    string Text();
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Com)]
internal interface ISheetProvider
{
    /// <summary>
    /// Sheet is a read-only property, unlike the method-style accessors used elsewhere in this
    /// file.
    /// </summary>
    IStyleSheet Sheet { get; }
}
internal sealed class ByteTable
{
    /// <summary>
    /// A jagged array: Chunks is null until assigned, and each inner byte[] has its own length and
    /// may itself be null.
    /// </summary>
    internal byte[][] Chunks;
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Com)]
internal interface IEventFactory
{
    [DomName("createEvent")]
    ErrorMessages CreateEvent(string eventType);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[RemoteAccess(AccessFlags.Com)]
[DomName("CSSRuleList")]
internal interface ICssRuleList : global::System.Collections.Generic.IEnumerable<ICssRule>, global::System.Collections.IEnumerable
{
    [DomName("length")]
    int Length { get; }
    /// <summary>
    /// IndexerName compiles this indexer under the member name hjib instead of the usual Item; that
    /// is the name reflection and other .NET languages see.
    /// </summary>
    [global::System.Runtime.CompilerServices.IndexerName("hjib")]
    [DomName("item")]
    [NullableMarker] ICssRule this[int index] { get; }
}
/// <summary>
/// A struct, so assigning it or passing it by value copies all sixteen ints. default(Grid16) has
/// every cell set to 0.
/// </summary>
internal struct Grid16
{
    public int Cell00;
    public int Cell01;
    public int Cell02;
    public int Cell03;
    public int Cell10;
    public int Cell11;
    public int Cell12;
    public int Cell13;
    public int Cell20;
    public int Cell21;
    public int Cell22;
    public int Cell23;
    public int Cell30;
    public int Cell31;
    public int Cell32;
    public int Cell33;
}
internal interface IAttributeLookup
{
    IPageRenderer Find(string name, Document3 document);
}
internal interface INamedNodeMap : IStyleSheetArray, global::System.Collections.Generic.IEnumerable<IStyleSheetCollection>, global::System.Collections.IEnumerable, IXmlNodeInfo, IStyleSheetCollection, IXmlNodeHolder2
{
    /// <summary>
    /// The string-keyed indexer is compiled under the name hjic instead of Item.
    /// </summary>
    [global::System.Runtime.CompilerServices.IndexerName("hjic")]
    IStyleSheetCollection this[string name] { get; }
}
internal interface IIndexed
{
    ydg Container();
    int Index();
    void SetIndex(int v);
}
internal interface IValueHolder
{
    object Value();
    global::System.Type ValueType();
    global::System.Type TargetType();
    ScalarStyle Descriptor();
}
internal interface IBinder
{
    void Bind(IViewport gfDoc, fcv fcPages);
}
internal interface INamed2
{
    string Name();
}
internal interface IStreamProvider2 : IStorageHelper
{
    global::System.IO.Stream OpenStream(string name);
    /// <summary>
    /// CloseStream takes the Stream object itself, not the name that was passed to OpenStream.
    /// </summary>
    void CloseStream(global::System.IO.Stream stream1);
}
internal interface ILayoutMetrics
{
    double Scale();
    /// <summary>
    /// Scale and Weight each have a no-argument form and a form that takes an IListMarker. Priority
    /// pairs with SetPriority, while Index and IsFixed are read-only here.
    /// </summary>
    double Scale(IListMarker value);
    int Index();
    bool IsFixed();
    int Weight();
    int Weight(IListMarker value);
    void SetPriority(int value);
    int Priority();
}
internal interface IVersionedSource : rao, IValueReader
{
    /// <summary>
    /// Convert&lt;T&gt; returns object rather than T, so callers still have to cast the result
    /// before using it as T.
    /// </summary>
    object Convert<T>();
    bool IsReady();
    int Revision();
}
internal sealed class AttributeSet
{
    /// <summary>
    /// A class with public fields, so Properties is null until assigned. As a Dictionary&lt;string,
    /// string&gt; with the default comparer, its keys match case-sensitively.
    /// </summary>
    public string Label;
    public global::System.Collections.Generic.Dictionary<string, string> Properties;
}
internal interface IPipelineStage
{
    void Setup(global::System.Collections.Generic.List<jme> serverMessages, fgk measureContext);
    void Register(abdp context);
    void Begin();
    void End();
}
internal interface IEventSink3
{
    /// <summary>
    /// The four Handle overloads are picked by the static type of the argument. A null literal is
    /// ambiguous unless one parameter type converts to another.
    /// </summary>
    void Handle(xwf schemaTypeSystem);
    void Handle(owm startXref);
    void Handle(zzv endxrefs);
    void Handle(pwj objectInfo);
}
internal interface ICommandBuffer : global::System.IDisposable
{
    void Submit(als docCC);
}
internal interface IMergeStrategy<T2> where T2 : dpl
{
    /// <summary>
    /// The three Merge forms take keys as wur arrays, as uint id arrays, or as uint-keyed
    /// dictionaries of wur, each with a docCheckSumOrId string. Identity and Empty take no input at
    /// all.
    /// </summary>
    T2 Merge(wur[] keys1, wur[] keys2, string docCheckSumOrId);
    T2 Merge(uint[] keys1Ids, uint[] keys2Ids, string docCheckSumOrId);
    T2 Merge(global::System.Collections.Generic.IDictionary<uint, wur> keys1, global::System.Collections.Generic.IDictionary<uint, wur> keys2, string docCheckSumOrId);
    T2 Identity();
    T2 Empty();
}
internal interface IDocumentContext3
{
    jpx Document();
    jso Resources();
    evc<msv> Events();
    alq Settings();
    bool IsLoaded();
    bool IsDirty();
    bool IsReadOnly();
    bool IsSealed();
    auj Logger();
}
internal interface IByteTransform : global::System.IDisposable
{
    byte[] Process(byte[] data);
    ctn Output();
    string Description();
}
internal interface INumericRecord
{
    short Kind();
    int Width();
    int Height();
    string Text();
    int X();
    int Y();
    INamedResource Owner();
}
internal interface ILogSink2
{
    void Write(object obj, string message);
}
internal interface IMeasurer
{
    bool IsEnabled();
    rfz Measure(wur key, double size);
    rfz MeasureExact(wur key, double size);
}
internal interface IColorChannels
{
    /// <summary>
    /// Each channel is a plain int, so these types impose no range such as 0 to 255. Depth and Tag
    /// sit alongside the four colour channels.
    /// </summary>
    int Red();
    void SetRed(int value);
    int Green();
    void SetGreen(int value);
    int Blue();
    void SetBlue(int value);
    int Alpha();
    void SetAlpha(int value);
    int Depth();
    void SetDepth(int value);
    string Tag();
    void SetTag(string value);
}
internal interface IEntityFactory
{
    tys Create(bool force);
    bool IsBusy();
    tys Create(svd<int, global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<IFilterResult>>> matchedInvalidXrefs, global::System.Collections.Generic.Dictionary<int, IFilterResult> matchedObjs, bool useXrefIfMatchOk, bool performWorkaround);
    void Replace(IFilterResult oldItem, IFilterResult newItem);
}
internal interface IListenerHost
{
    void Subscribe(IRegistrar registrar);
}
internal enum BinaryOperator
{
    /// <summary>
    /// And takes the implicit 0 and Unknown takes the last value, 24, so default(BinaryOperator) is
    /// And rather than Unknown. The trailing comma after Unknown is legal C#.
    /// </summary>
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
    Unknown,
}
internal interface IAstVisitor
{
    /// <summary>
    /// Visit is overloaded per node type, so the static type of the argument, not its runtime type,
    /// chooses which method runs.
    /// </summary>
    void Visit(qpd node);
    void Visit(hwl node);
    void Visit(loa node);
    void Visit(nd node);
    void Visit(mhs node);
}
internal interface ISerializer3
{
    string Serialize(global::System.Collections.Generic.List<global::System.Tuple<string, grr, string>> list);
    /// <summary>
    /// This overload adds a System.Text.Encoding; the first Serialize overload takes none.
    /// </summary>
    string Serialize(global::System.Collections.Generic.List<global::System.Tuple<string, grr, string>> list, global::System.Text.Encoding encoding);
}
internal interface ITextWriter
{
    void Write(string text);
    void WriteLine(string text);
}
internal abstract class PathResolver
{
    public abstract string Resolve(string path, ivh handler);
    public abstract string Combine(ColorOptions first, ColorOptions second, bool flag);
}
internal interface IResettable3
{
    void Reset();
}
internal interface IPageRenderer2
{
    void Draw(global::DraneZo.Page page, IOperatorWriter writer);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[RemoteAccess(AccessFlags.Com)]
[DomName("SVGRenderingIntent")]
internal enum RenderingIntent2
{
    [DomName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN,
    [DomName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO,
    [DomName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL,
    [DomName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC,
    [DomName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION,
    [DomName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Com)]
internal interface IHyperlinkElement
{
    [DomName("href")]
    eeq Href { get; }
}
internal interface IDescribed
{
    string Describe();
}
internal interface IItemCollection2
{
    /// <summary>
    /// The int indexer is compiled under the name hjih. GetItem also takes an int index, and
    /// RemoveAt returns the removed fiz.
    /// </summary>
    [global::System.Runtime.CompilerServices.IndexerName("hjih")]
    fiz this[int index] { get; }
    int Count();
    fiz First();
    fiz GetItem(int index);
    fiz RemoveAt(int index);
    global::System.Collections.Generic.IList<int> GetIndices(int key);
}
internal enum RasterFormat
{
    /// <summary>
    /// Bmp is 0, so default(RasterFormat) is Bmp; Wmf is 6.
    /// </summary>
    Bmp,
    Jpeg,
    Png,
    Gif,
    Tiff,
    Emf,
    Wmf
}
internal interface IValidator3
{
    bool Validate(ITextSource source, wur[] keys, xmw context, sqo options);
}
internal struct PackedPoint
{
    /// <summary>
    /// A struct of two ints and a byte that is copied whole on assignment; by default X, Y and
    /// Flags are all 0.
    /// </summary>
    public int X;
    public int Y;
    public byte Flags;
}
internal enum ResourceKind2
{
    /// <summary>
    /// ColorSpaces is 0 and NotResolvedNewTtfFonts is 14. Since all values are implicit, inserting
    /// a member shifts every later value and changes the meaning of any stored number.
    /// </summary>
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
internal enum LinkState
{
    /// <summary>
    /// Members run from 0 to 5 in order, so numeric comparisons between states follow declaration
    /// order; default(LinkState) is Unlinked.
    /// </summary>
    Unlinked,
    Linking,
    Linked,
    Evaluating,
    EvaluatingAsync,
    Evaluated
}
internal interface ISignable
{
    lmv Signature();
    ynt Certificate();
    bool IsSigned();
    void SetSigned(bool value);
}
internal interface INotifier
{
    void Notify(object sender, vkb sensor);
}
internal sealed class LayoutGroup
{
    private float spacing;
    private global::System.Collections.Generic.List<kdp> items;
}
internal interface IConverter3
{
    knv Convert(lul pd);
}
internal interface IPdfDocument : global::System.IDisposable
{
    IDocumentSaver2 Pages();
    IPdfAnnotation Outlines();
    IStorageTable Form();
    IDocumentProperties Attachments();
    bool IsEncrypted();
    void SetCompressed(bool value);
    double Version();
    INodeList Objects();
    jch Cache();
    /// <summary>
    /// Encrypt comes in four forms: a single string, two strings with an ICustomSecurityHandler, a
    /// Stream, or a Stream with a string and a handler.
    /// </summary>
    void Encrypt(string fontCacheDir);
    void Encrypt(string userPassword, string ownerPassword, DraneZo.Security.ICustomSecurityHandler customSecurityHandler);
    void Save();
    void Save(DraneZo.SaveOptions saveOptions);
    void Save(string outFile);
    /// <summary>
    /// Save has six overloads: no target, a path, or a Stream, each with or without SaveOptions.
    /// </summary>
    void Save(string outFile, DraneZo.SaveOptions saveOptions);
    void Save(global::System.IO.Stream stream);
    void Save(global::System.IO.Stream stream, DraneZo.SaveOptions saveOptions);
    /// <summary>
    /// Each Validate overload returns a bool and also reports through an out ValidationResult,
    /// which the implementer must assign before returning. The second overload adds an
    /// X509Certificate2.
    /// </summary>
    bool Validate(ISignatureHandler sigContainer, INodeList x509Store, DraneZo.Security.ValidationOptions validationOptions, out DraneZo.Security.ValidationResult validationResult);
    bool Validate(ISignatureHandler sigContainer, global::System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2, INodeList x509Store, DraneZo.Security.ValidationOptions validationOptions, out DraneZo.Security.ValidationResult validationResult);
    /// <summary>
    /// The two Sign overloads differ in how credentials arrive: either a Stream with a password
    /// string, or an X509Certificate2.
    /// </summary>
    void Sign(string fieldName, ISignatureHandler cmsSignature, SignatureRequest signatureCustomAppearance, global::System.IO.Stream stream, string password);
    void Sign(string sigFieldName, ISignatureHandler sigContainer, SignatureRequest signCustomAppearance, global::System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    void Decrypt(string tempPath, string stampedPath, string fontCacheDir);
    void Optimize();
    void Encrypt(global::System.IO.Stream tempStream);
    void Encrypt(global::System.IO.Stream tempStream, string pass, DraneZo.Security.ICustomSecurityHandler customSecurityHandler);
    void Close();
    global::System.IO.Stream OutputStream();
    IMutableDictionary Dictionary();
}
internal sealed class IntBlock
{
    /// <summary>
    /// A class, unlike the Grid16 struct, so copies of a reference share one set of eight ints, all
    /// of which start at 0.
    /// </summary>
    public int Value0;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public int Value5;
    public int Value6;
    public int Value7;
}
internal interface ITransformable : IShaderCapability, ITypedResource, global::System.IDisposable
{
    /// <summary>
    /// TransformMatrix is a read-write property, unlike the method-pair accessors used by most
    /// interfaces here.
    /// </summary>
    ITransformMatrix TransformMatrix { get; set; }
    /// <summary>
    /// System.Drawing.Brush implements IDisposable, so the Brush returned here holds a resource
    /// that needs to be disposed.
    /// </summary>
    global::System.Drawing.Brush CreateBrush();
}
