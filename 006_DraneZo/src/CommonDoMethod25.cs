/// <summary>
/// Declares internal contracts that have no executable bodies: interfaces, abstract classes whose
/// members are all abstract, enums, delegates and two classes made only of fields, so all behavior
/// lives in implementing types. Several interfaces use JsName attributes to set the name a script
/// sees for each member, and some are also marked ComVisible(true), which exposes them to COM
/// clients. Most state is read and written through separate Get and Set methods instead of C#
/// properties. IDocument extends IDisposable, so whoever creates one owns its disposal.
/// </summary>
internal interface IDocument : System.IDisposable
{
    aawv Metadata();
    IEditorModel GetEditor();
    IRowSet Forms();
    IDateTimeMetadata Annotations();
    bool IsEncrypted();
    void SetLinearized(bool value);
    double GetScale();
    IBatchCollection GetItems();
    piy Catalog();
    /// <summary>
    /// Load comes in four forms: a file path or a Stream, each with or without a password argument.
    /// </summary>
    void Load(string path);
    void Load(string path, string password);
    /// <summary>
    /// Save has six overloads: no target, a path or a Stream, each with or without SaveOptions.
    /// </summary>
    void Save();
    void Save(DraneZo.SaveOptions options);
    void Save(string path);
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    /// <summary>
    /// The outcome comes back two ways: the bool return and the out result. The language requires
    /// every implementation to assign result before it returns normally.
    /// </summary>
    bool ValidateSignature(ISignatureSettings settings, IBatchCollection items, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    /// <summary>
    /// The certificate is given here as a Stream plus its password. The next overload takes an
    /// already built X509Certificate2 and has no password parameter.
    /// </summary>
    void Sign(string name, ISignatureSettings settings, kzq signature, System.IO.Stream certificate, string password);
    void Sign(string name, ISignatureSettings settings, kzq signature, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    /// <summary>
    /// Takes two password strings and a third string value.
    /// </summary>
    void Encrypt(string userPassword, string ownerPassword, string value);
    void Decrypt();
    void Load(System.IO.Stream stream);
    void Load(System.IO.Stream stream, string password);
    void Optimize();
    System.IO.Stream GetStream();
    IAttributeTable Root();
}

/// <summary>
/// The struct constraint limits T to non-nullable value types, so value is never null. The three
/// Execute overloads differ only in how extra arguments come in: none, one key-value pair, or an
/// array of pairs.
/// </summary>
internal abstract class ParameterizedCommand<T> : StyleSourceBase where T : struct
{
    public abstract void Execute(T value);
    /// <summary>
    /// KeyValuePair is a struct, so parameter itself cannot be null, though its Key and Value can
    /// be.
    /// </summary>
    public abstract void Execute(T value, System.Collections.Generic.KeyValuePair<string, object> parameter);
    public abstract void Execute(T value, System.Collections.Generic.KeyValuePair<string, object>[] parameters);
}

/// <summary>
/// Data is a public mutable field that starts as null. Assigning an array to it stores a reference,
/// so the caller and this object share the same array.
/// </summary>
internal sealed class BinaryBlob
{
    public byte[] Data;
}

internal interface ITypeResolver3
{
    /// <summary>
    /// The type argument is passed by ref, so the caller must pass an initialized variable and sees
    /// any replacement the implementation assigns.
    /// </summary>
    bool ResolveType(jkw value, ref System.Type type);
}

internal interface IScriptScope
{
    /// <summary>
    /// String-keyed indexer with both get and set. The other state of the scope is reached through
    /// Get and Set method pairs.
    /// </summary>
    object this[string key] { get; set; }
    dzf GetDocument();
    void SetDocument(dzf value);
    grg GetSelection();
    jxa GetHistory();
    hyk GetLocation();
    void SetLocation(hyk value);
    rtn GetStorage();
}

internal interface IStateFlags2
{
    bool IsReady();
    bool IsClosed();
    IAttributeTable GetOwner();
}

/// <summary>
/// Every style value has a Get and Set pair except GetStyleInfo, which is read-only. The text style
/// can be both set and applied through separate methods.
/// </summary>
[InterfaceVersion((VersionKind)2)]
internal interface IDrawingStyle
{
    float GetOpacity();
    void SetOpacity(float value);
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMarginLeft();
    void SetMarginLeft(float value);
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color value);
    string GetFontName();
    void SetFontName(string value);
    short GetFontWeight();
    void SetFontWeight(short value);
    short GetZIndex();
    void SetZIndex(short value);
    float GetPaddingTop();
    void SetPaddingTop(float value);
    bool IsVisible();
    void SetVisible(bool value);
    short GetTabIndex();
    void SetTabIndex(short value);
    float GetMarginTop();
    void SetMarginTop(float value);
    string GetCaption();
    void SetCaption(string value);
    float GetPaddingLeft();
    void SetPaddingLeft(float value);
    TextureHandle GetBorder();
    void SetBorder(TextureHandle value);
    IAssetSource GetShadow();
    void SetShadow(IAssetSource value);
    float GetHeight();
    void SetHeight(float value);
    ncr GetAlignment();
    void SetAlignment(ncr value);
    BrushStyle GetFill();
    void SetFill(BrushStyle value);
    float GetWidth();
    void SetWidth(float value);
    float[] GetDashPattern();
    void SetDashPattern(float[] value);
    FontHandle GetFont();
    void SetFont(FontHandle value);
    float GetLeft();
    void SetLeft(float value);
    float GetTop();
    void SetTop(float value);
    TextureHandle GetBackground();
    void SetBackground(TextureHandle value);
    /// <summary>
    /// No matching setter exists, so implementations decide where this value comes from.
    /// </summary>
    nsg GetStyleInfo();
    ITransformMatrix GetTextStyle();
    void SetTextStyle(ITransformMatrix value);
    /// <summary>
    /// Sits beside SetTextStyle and takes the same ITransformMatrix type, but as a separate method.
    /// </summary>
    void ApplyTextStyle(ITransformMatrix value);
}

/// <summary>
/// Numbering starts at 1, so default(FontVariant) is 0, which matches no named member. Code that
/// reads an uninitialized field must allow for that.
/// </summary>
internal enum FontVariant : int
{
    Normal = 1,
    SmallCaps = 2,
}

internal interface IValueConverter
{
    /// <summary>
    /// Follows the Try pattern: the bool return reports success and result is the out value. The
    /// factory delegate takes the same IResultProvider and Type pair as the first two parameters
    /// and returns an object.
    /// </summary>
    bool TryConvert(IResultProvider source, System.Type type, System.Func<IResultProvider, System.Type, object> factory, out object result);
}

/// <summary>
/// The version parts are uint, so none can be negative. Name starts null until assigned.
/// </summary>
internal sealed class VersionInfo
{
    public string Name;
    public uint Major;
    public uint Minor;
    public uint Revision;
}

internal interface IProvider3
{
    fox GetSource();
}

/// <summary>
/// Enumerates string-keyed pairs. Count is a method, not a property. Set returns a value of the
/// same stored type instead of void.
/// </summary>
internal interface IPropertyDictionary : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, qjc>>, System.Collections.IEnumerable
{
    qjc Set(string key, qjc value);
    void Remove(string key);
    qjc Get(string key);
    bool TryGet(string key, out qjc value);
    int Count();
    System.Collections.Generic.IEnumerable<qjc> Values();
}

/// <summary>
/// Scripts see this interface as Console and its one member as log. The values arrive as a single
/// object array.
/// </summary>
[WebIdl]
[JsName("Console")]
internal interface IConsole
{
    [JsName("log")]
    void Log(object[] values);
}

internal interface ITextReader2
{
    string ReadText();
    char ReadChar(char value);
    string[] ReadLines();
    char[] ReadChars();
}

[InterfaceVersion((VersionKind)2)]
internal interface IRangeProvider2
{
    /// <summary>
    /// A range is requested by two int bounds, start and end.
    /// </summary>
    IGraphicsContext7 GetRange(int start, int end);
}

internal interface IVisitor7
{
    void Visit(ContentWriter writer);
}

internal abstract class ExpressionEvaluator
{
    internal abstract IStyleData Evaluate(IStreamFactory factory, IPageBuilder builder, BufferSink sink);
}

internal abstract class ElementRenderer2 : odj
{
    public abstract void Render(IPathBuilder builder, IPdfElement element, IGraphicsContext2 context);
}

/// <summary>
/// Combines a two-way cursor (HasNext/Next, HasPrevious/Previous, GetIndex, Reset) with Add and
/// Remove, so one object both walks and edits the sequence.
/// </summary>
internal interface ISequence<T>
{
    bool HasNext();
    T Next();
    bool HasPrevious();
    T Previous();
    int GetIndex();
    int GetLength();
    void Reset();
    void Add(T value);
    void Remove(T value);
}

internal interface IInterpolator2
{
    double Interpolate(double value1, double value2, double value3);
}

/// <summary>
/// Each member carries a JsName, so scripts use the lowercase names, not the C# names. Window,
/// Self, Top, Opener and Parent all return IBrowserWindow, which lets scripts move between related
/// windows.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[xch]
[InterfaceVersion((VersionKind)3)]
internal interface IBrowserWindow : IEventDispatcher, rkq, uvy, ITimerHost, IDocumentView, IDocumentHost, System.IDisposable
{
    [JsName("window")]
    IBrowserWindow Window { get; }

    [JsName("self")]
    IBrowserWindow Self { get; }

    /// <summary>
    /// The C# name Document2 differs from its script name; scripts see only document.
    /// </summary>
    [JsName("document")]
    DomDocument Document2 { get; }

    [JsName("name")]
    string Name { get; set; }

    [JsName("location")]
    cos Location { get; }

    [JsName("top")]
    IBrowserWindow Top { get; }

    [JsName("opener")]
    IBrowserWindow Opener { get; }

    [JsName("parent")]
    IBrowserWindow Parent { get; }

    [JsName("frameElement")]
    NodeRef FrameElement { get; }

    [JsName("alert")]
    void Alert(string message);
    [JsName("confirm")]
    bool Confirm(string message);
    /// <summary>
    /// Prompt takes a default value along with the message and returns a string. Confirm returns
    /// only a bool.
    /// </summary>
    [JsName("prompt")]
    string Prompt(string message, string defaultValue);
    /// <summary>
    /// Scripts see btoa and atob, the web platform names for Base64 encoding and decoding. Both
    /// take and return strings.
    /// </summary>
    [JsName("btoa")]
    string Btoa(string value);
    [JsName("atob")]
    string Atob(string value);

    [JsName("localStorage")]
    Storage LocalStorage { get; }

    [JsName("matchMedia")]
    mcb MatchMedia(string query);
}

/// <summary>
/// Insert, replace and remove report through a bool return instead of throwing by signature.
/// GetItem returns syd while ToArray returns IDictionaryItem elements.
/// </summary>
internal interface IIndexedList
{
    int GetCount();
    int GetLastIndex();
    syd GetItem(int index);
    bool InsertItem(int index, syd value);
    bool ReplaceItem(int index, syd value);
    bool RemoveItem(int index);
    IDictionaryItem[] ToArray();
}

internal interface ITransformer2
{
    bool IsIdentity();
    rfl Transform(mei value1, double value2);
    /// <summary>
    /// Same parameter list as Transform, so the two can be called as a pair for the forward and
    /// reverse mapping.
    /// </summary>
    rfl InverseTransform(mei value1, double value2);
}

/// <summary>
/// Extends IInitializable and offers two write targets: a Stream or a zhl value.
/// </summary>
internal interface IWritable2 : IInitializable
{
    void Write(System.IO.Stream stream);
    void WriteTo(zhl value);
}

internal delegate TResult Projector2<TSource, TResult>(TSource value);

/// <summary>
/// Offers only getters, so a context is read through this interface and never changed through it.
/// </summary>
internal interface IConversionContext
{
    DraneZo.PdfFormat GetFormat();
    DraneZo.Document GetDocument();
    bool IsConverted();
    bool IsValid();
    IDocumentEditor GetResources();
    DraneZo.PdfFormatConversionOptions GetOptions();
    ow GetLog();
    gmq GetWarnings();
    IFlagSet2 GetProgress();
    evs GetSettings();
    rfm GetOutput();
}

internal interface IResolver6
{
    wqn Resolve(rmp value);
}

internal interface IDocumentModel3
{
    hin GetBody();
    xqt GetHead();
    System.Collections.Generic.List<gvt> GetPages();
    thk GetCatalog();
    nba GetMetadata();
    int GetVersion();
}

/// <summary>
/// The overloads differ only by parameter type. The C# compiler picks one by the argument's static
/// type, so a value typed as a base type or object will not reach these overloads.
/// </summary>
internal interface IElementVisitor4
{
    void Accept(tpb value);
    void Accept(aata value);
    void Accept(flz value);
    void Accept(iro value);
    void Accept(ahd value);
}

/// <summary>
/// Also an IServiceProvider, so services can be requested by Type through GetService. All its
/// properties are read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
internal interface IBrowserContext : System.IServiceProvider, System.IDisposable
{
    rpd Security { get; }

    IBrowserContext GetParentContext();

    DomDocument ActiveDocument { get; }

    IBrowserWindow Window { get; }

    IConnectionScope Network { get; }

    DOMImplementation DOMImplementation { get; }
}

internal interface IStringFormatter
{
    /// <summary>
    /// Takes a StringBuilder and returns a string.
    /// </summary>
    string Format(System.Text.StringBuilder builder);
}

internal interface IElementNode : IDictionaryNode, IDictionaryItem, ISceneNode
{
    IRenderContext3 GetRenderContext();
    IContainerNode GetContainer();
    krl GetLayoutInfo();
}

internal interface IElementCollection : aauc, System.Collections.Generic.IEnumerable<IChainedProvider>, System.Collections.IEnumerable, IXmlNames, IChainedProvider, IXmlNodeCursor
{
    /// <summary>
    /// Adds lookup by name on top of enumeration over IChainedProvider.
    /// </summary>
    IChainedProvider this[string name] { get; }
}

internal interface IResourceLoader7
{
    IPageRenderer3 Load(string path);
}

/// <summary>
/// Values run without gaps from 0 to 10. default(ImageEncoding) is 0, named UNENCODED.
/// </summary>
internal enum ImageEncoding : int
{
    UNENCODED = 0,
    RUN_LENGTH = 1,
    TIFF = 2,
    DELTA_ROW = 3,
    EMPTY_ROW = 4,
    ADAPTIVE = 5,
    DUPLICATE_ROW = 6,
    JPEG = 7,
    PCL6_UNENCODED = 8,
    PCL6_RUN_LENGTH = 9,
    PCL6_DELTA_ROW = 10,
}

/// <summary>
/// Pairs OpenStream with CloseStream on the same store and also inherits IStringCodec.
/// </summary>
internal interface IStreamStore : IStringCodec
{
    System.IO.Stream OpenStream(string name);
    void CloseStream(System.IO.Stream stream);
}

internal interface INamed2
{
    string GetName();
}

[InterfaceVersion((VersionKind)2)]
internal interface IPageRenderer3
{
    kxm GetSettings();
    /// <summary>
    /// Returns a TextureHandle rather than a Task, so the caller gets the value from the call
    /// itself. Cancellation comes only through the CancellationToken.
    /// </summary>
    TextureHandle RenderAsync(IDataCursor cursor, IWorkerSession session, float scale, System.Threading.CancellationToken cancellationToken);
}

internal interface IPropertyHolder
{
    IReadinessReporter GetValue();
    void SetValue(IReadinessReporter value);
}

/// <summary>
/// Values run without gaps from 0 to 23, and None is 0, so a field that was never set reads as
/// None.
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

/// <summary>
/// Eleven numbered INumericValue slots, each with a getter and a setter. The first getter is named
/// GetFirst2 while its setter is SetFirst.
/// </summary>
internal interface ISettingsCollection : IKeyedSequence, IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
    INumericValue GetFirst2();
    void SetFirst(INumericValue value);
    INumericValue GetSecond();
    void SetSecond(INumericValue value);
    INumericValue GetThird();
    void SetThird(INumericValue value);
    INumericValue GetFourth();
    void SetFourth(INumericValue value);
    INumericValue GetFifth();
    void SetFifth(INumericValue value);
    INumericValue GetSixth();
    void SetSixth(INumericValue value);
    INumericValue GetSeventh();
    void SetSeventh(INumericValue value);
    INumericValue GetEighth();
    void SetEighth(INumericValue value);
    INumericValue GetNinth();
    void SetNinth(INumericValue value);
    INumericValue GetTenth();
    void SetTenth(INumericValue value);
    INumericValue GetEleventh();
    void SetEleventh(INumericValue value);
}

/// <summary>
/// IsLeaf has a setter of its own, so leaf state can be assigned directly through SetLeaf.
/// </summary>
internal interface ITreeNode4 : IByteContainer
{
    ITreeNode4 GetParent();
    ITreeNode4 GetRoot();
    void Add(ITreeNode4 node);
    bool IsLeaf();
    void SetLeaf(bool value);
}

internal interface IHandlerRegistry2
{
    void Register(IDocumentInfo info, bool value);
    void Unregister(IDocumentInfo info);
    void Replace(IDocumentInfo info);
    void Clear();
}

/// <summary>
/// The class constraint limits T to reference types. Three bool flags (empty, locked, open) each
/// have a getter and a setter.
/// </summary>
internal interface IRegistry<T> : aasn<T> where T : class
{
    bool IsEmpty();
    void SetEmpty(bool value);
    bool IsLocked();
    void SetLocked(bool value);
    bool IsOpen();
    void SetOpen(bool value);
}

internal interface IConfigProvider
{
    jrv GetConfig(ieo value);
}

/// <summary>
/// MoveNext returns void, unlike IEnumerator.MoveNext. Callers cannot learn from it whether it
/// moved and must check state through GetIndex or the inherited comparer members.
/// </summary>
internal interface IIterableState : IValueComparer
{
    int GetIndex();
    void MoveNext();
    void Reset();
}

internal interface IStyleResolver2
{
    [idp(true)]
    void Resolve(ate value, System.Collections.Generic.IDictionary<string, ozx> values1, System.Collections.Generic.IDictionary<string, ozx> values2);
}

internal interface IPipelineFactory
{
    IStreamTransform CreateReader();
    IBinaryTransform CreateWriter();
}

internal abstract class StreamLoader
{
    internal abstract IPageRenderer3 CreateLoader(NodeRef node);
}

internal interface IScopeResolver
{
    /// <summary>
    /// The Tuple carries a string in Item1 and the IStringList2 in Item2.
    /// </summary>
    System.Tuple<string, IStringList2> ResolveScope(string name, BufferSink sink);
    bool TryBind(IStringList2 list, IBorderedItem item);
}

/// <summary>
/// Twenty-five operators numbered 0 to 24 with no gaps. default(BinaryOperator) is Plus, so an
/// uninitialized field reads as addition. The set includes ECMAScript-only operators such as
/// StrictlyEqual, UnsignedRightShift, InstanceOf, In and NullishCoalescing.
/// </summary>
internal enum BinaryOperator : int
{
    Plus = 0,
    Minus = 1,
    Times = 2,
    Divide = 3,
    Modulo = 4,
    Equal = 5,
    NotEqual = 6,
    Greater = 7,
    GreaterOrEqual = 8,
    Less = 9,
    LessOrEqual = 10,
    StrictlyEqual = 11,
    StrictlyNotEqual = 12,
    BitwiseAnd = 13,
    BitwiseOr = 14,
    BitwiseXor = 15,
    LeftShift = 16,
    RightShift = 17,
    UnsignedRightShift = 18,
    InstanceOf = 19,
    In = 20,
    LogicalAnd = 21,
    LogicalOr = 22,
    Exponentiation = 23,
    NullishCoalescing = 24,
}

/// <summary>
/// Values 0 to 6 with no gaps. An uninitialized field reads as HOLLOW.
/// </summary>
internal enum FillStyle2 : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}

internal interface IReferenceBinder
{
    void Bind(IResultProvider source, System.Type type, ValueFactory2 factory);
    void Register(IHandlerBinder binder, TypeCallback callback);
}

/// <summary>
/// Evaluate accepts either a tqt value or raw script text, both with a BufferSink. Escape and
/// Unescape form a matching pair of string conversions.
/// </summary>
internal interface IScriptHost
{
    ScriptInvoker GetEngine();
    void SetVariable(string name, object value);
    tqt GetVariable(string name, BufferSink sink);
    void CallFunction(object function, object target, object[] arguments);
    object Evaluate(tqt value, BufferSink sink);
    object Evaluate(string script, BufferSink sink);
    BaseNameTree GetGlobal();
    BaseNameTree GetScope(string name);
    string Escape(string value);
    string Unescape(string value);
    IValueSink<T> Resolve<T>();
}

[System.Runtime.InteropServices.ComVisible(true)]
[xch]
[InterfaceVersion((VersionKind)3)]
internal interface IDocumentLookup
{
    [JsName("getElementById")]
    [NamespaceUri]
    NodeRef GetElementById(string id);
}

internal interface IStreamTransform
{
    FilterKind GetKind();
    /// <summary>
    /// The two Transform overloads differ in where output goes: this one writes into a
    /// caller-supplied stream, and the next returns a stream.
    /// </summary>
    void Transform(System.IO.Stream input, System.IO.Stream output, int value, object[] parameters);
    System.IO.Stream Transform(System.IO.Stream input, int value, object[] parameters);
    bool IsReversible();
}

internal interface IDomCollection : IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
{
    IDescriptor GetItems();
    jpn GetFirst();
    IDictionaryItem GetLast();
}

internal interface IValueHolder4
{
    object GetValue();
}

internal interface IStreamSource2 : IStreamReaderSource, System.IDisposable
{
    uyj Open(string name);
}

internal abstract class ScriptInvoker
{
    /// <summary>
    /// Invoke has overloads for Action delegates taking zero to three generic arguments. Each
    /// returns object.
    /// </summary>
    public abstract object Invoke(System.Action action);
    public abstract object Invoke<T>(System.Action<T> action);
    public abstract object Invoke<T1, T2>(System.Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(System.Action<T1, T2, T3> action);
    public abstract object GetMember(object target, string name);
    public abstract tqt Wrap(object value);
}

internal interface IXmpFieldProvider : IXmlNodeHolder
{
    IXmlQueryContext GetContext();
    DraneZo.XmpFieldType GetFieldType();
    DraneZo.XmpField GetField();
    DraneZo.XmpField[] GetFields();
    bool HasFields();
    void AddField(DraneZo.XmpField field);
    void RemoveField(string name);
}

internal delegate void ItemCallback(IAttributeTable table, int index);

internal interface IDispatcher2
{
    void Dispatch(object value);
}

internal interface INodeState
{
    int GetDepth();
    void SetDepth(int value);
    int GetIndex();
    void SetIndex(int value);
    /// <summary>
    /// Children come as a List, which a caller can change in place, while SetChildren swaps in a
    /// whole new list.
    /// </summary>
    System.Collections.Generic.List<INodeState> GetChildren();
    void SetChildren(System.Collections.Generic.List<INodeState> value);
    int GetRow();
    void SetRow(int value);
    int GetColumn();
    void SetColumn(int value);
    IGlyphMetrics2 GetShadow();
    void SetShadow(IGlyphMetrics2 value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
}

internal interface ITextBuffer3 : hfg
{
    orf GetCursor();
    void Clear();
    string Read(string value, bool value1, bool value2);
    void Write(IDocumentNode node, bool value);
    char GetChar(int index, bool value);
    void SetChar(int index, bool value, ref CharBuffer buffer);
    mei[] GetItems(IDocumentNode node);
    mei[] GetItems(IDocumentNode node, bool value);
    mei GetItem(int index);
    mei GetItem(int index, bool value);
}

internal interface ISceneNode
{
    ISceneNode GetParent();
    IDocumentEditor GetResources();
    string GetName();
    ISecurityHandler GetSecurityHandler();
    IAttributeTable GetAttributes();
    IScriptScope GetStyle();
}

internal interface IDescriptor : IDictionaryItem
{
    string GetKey();
    string GetValue();
    void SetValue(string value);
    /// <summary>
    /// Redeclares ToString with the same signature as object.ToString. A class's public ToString
    /// override therefore satisfies this member with no separate implementation.
    /// </summary>
    string ToString();
}

internal interface ISceneVisitor
{
    void Visit(zyw value);
    void Visit(myo value);
    void Visit(svg value);
    void Visit(nts value);
    void Visit(qka value);
    void Visit(yfv value);
    void Visit(umv value);
}

internal interface IBoundsChecker
{
    /// <summary>
    /// Location and size are passed by ref, so the structs are not copied and the implementation
    /// can change the caller's variables.
    /// </summary>
    bool Contains(ref System.Drawing.PointF location, ref System.Drawing.SizeF size);
}

internal interface IDiffReceiver
{
    void Receive(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}

/// <summary>
/// The members map to Canvas 2D path method names. Arc and Ellipse each have two overloads under
/// one script name; the shorter form leaves out the counterclockwise flag, which is the optional
/// last argument in the Canvas API.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion((VersionKind)1)]
internal interface ICanvasContext
{
    [JsName("closePath")]
    void ClosePath();
    [JsName("moveTo")]
    void MoveTo(double x, double y);
    [JsName("lineTo")]
    void LineTo(double x, double y);
    [JsName("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);
    [JsName("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
    [JsName("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);
    [JsName("rect")]
    void Rect(double x, double y, double width, double height);
    [JsName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);
    [JsName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool counterclockwise);
    [JsName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    [JsName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterclockwise);
}

internal interface IVisitable
{
    void Accept(ISceneVisitor visitor);
}

internal interface IPermissionHolder
{
    /// <summary>
    /// Offers both a check for a single permission and the whole PdfPermission value.
    /// </summary>
    bool HasPermission(DraneZo.PdfPermission permission);
    DraneZo.PdfPermission GetPermissions();
}

internal interface IDocumentFactory
{
    IContainerNode GetContainer();
    ITextOperator GetStyles();
    IPathBuilder3 GetFonts();
    IPathBuilder6 GetImages();
    IPathBuilder2 GetLinks();
    IDrawingChain GetForms();
    IBitmapEncoder GetScripts();
    IFragmentChain GetMedia();
    /// <summary>
    /// GetChildren can be called with a bool or with a list of IOperatorSource, and both return
    /// IContainerNode.
    /// </summary>
    IContainerNode GetChildren(bool value);
    IContainerNode GetChildren(System.Collections.Generic.List<IOperatorSource> sources);
}

internal interface IEnabled
{
    bool IsEnabled();
}

internal interface IGeometrySource : msu, System.IDisposable
{
    gwf GetGeometry();
    double[] GetMatrix();
}

internal enum TokenKind2 : int
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}

/// <summary>
/// TResult must derive from or equal TBase, so every result can be used as a TBase. The parameters
/// come as TBase first and TOther second, the reverse of the type-parameter order.
/// </summary>
internal delegate TResult Combiner<TOther, TBase, TResult>(TBase first, TOther second) where TResult : TBase;

[InterfaceVersion((VersionKind)2)]
internal interface IImageLoader
{
    ITransformable2 Load(IGraphicsContext7 context, byte[] data, string name);
}

/// <summary>
/// Lock and Unlock are separate calls next to GetBitmapData and the stride accessors. The stride is
/// a long, and a System.Drawing stride is negative for bottom-up bitmaps.
/// </summary>
internal interface IBitmapBuffer
{
    int GetWidth();
    int GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap value);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData GetBitmapData();
    long GetStride();
    void SetStride(long value);
    void Lock();
    void Convert(int value1, ushort[] value2, byte[] value3, byte[] value4);
    /// <summary>
    /// Returns two byte arrays through out parameters, which every implementation must assign.
    /// </summary>
    void Split(int value, out byte[] first, out byte[] second);
    void SetData(byte[] value);
    void Unlock();
}

/// <summary>
/// Only title, author and subject have setters. Every other member is read-only through this
/// interface.
/// </summary>
internal interface IFormContext
{
    FontFormat GetForm();
    string GetTitle();
    void SetTitle(string value);
    nd GetAlignment();
    string GetAuthor();
    void SetAuthor(string value);
    string GetSubject();
    void SetSubject(string value);
    wem GetStart();
    wem GetEnd();
    int GetCount();
    IMeasurable GetMeasure();
    IHandleMap GetSort();
    IResourceProvider GetGroup();
    xtx GetRange();
    IDocumentLoader GetLayout();
    tzk Resolve(FontFormat value);
}
