/// <summary>
/// Declares shared contracts and plain data shapes: internal interfaces, abstract classes whose
/// members are all abstract, sealed classes holding only public fields, and int-backed enums. No
/// member here has a body, so these types fix signatures and layouts but carry no behaviour, state
/// or call order of their own. The declarations are tied together through common types.
/// IResourceCollection extends both INamedValueMap and IStreamObject. IDataStreamSource and
/// PageBoxBase hand out IStreamObject and INamedValueMap values, and ISecurityHandler encrypts
/// against an IStreamObject owner. Font contracts pass IFontHost and ITextCursor between
/// ITextOperatorHandler and IFontLookup.
/// </summary>
internal interface ITextOperatorHandler
{
    string GetTextValue(IFontHost font);
    bool IsTextOperator(IFontHost font);
    /// <summary>
    /// The result is a Dictionary, so each int key maps to exactly one string, and a second add
    /// with the same key throws rather than keeping both.
    /// </summary>
    System.Collections.Generic.Dictionary<int, string> GetFontMap(DraneZo.Text.FontCollection fonts);
    void ApplyShowOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator showOperator, int index, IFontHost font);
}

/// <summary>
/// Inherits IDisposable, so holders of an instance are expected to call Dispose, typically through
/// a using block.
/// </summary>
internal interface IDataStreamSource : DocumentContext, System.IDisposable
{
    int GetLength();
    System.Collections.Generic.List<IStreamSurface> GetSegments();
    INamedValueMap GetOwner();
    IStreamObject ResolveObject();
    /// <summary>
    /// Takes the buffer, offset and count in the same shape as Stream.Read and adds a block index,
    /// returning an int.
    /// </summary>
    int ReadBlock(byte[] buffer, int offset, int count, int blockIndex);
    /// <summary>
    /// Takes the same long-offset plus SeekOrigin pair that Stream.Seek uses, so an offset is read
    /// relative to Begin, Current or End.
    /// </summary>
    IStreamObject ResolveObject(long offset, System.IO.SeekOrigin origin);
    System.IO.Stream OpenReadStream();
    System.IO.Stream OpenWriteStream();
}

internal interface IAnnotationFactory
{
    Element6 CreateAnnotation(QualifiedName name, DomDocument document);
    DomAttribute CreateAttribute(QualifiedName name, DomDocument document);
    /// <summary>
    /// With a string argument, overload resolution picks this overload. A bare null literal also
    /// lands here, because string is more specific than object.
    /// </summary>
    IEventListener CreateSink(EventTarget target, string source);
    IEventListener CreateSink(EventTarget target, object source);
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface IResourceNames
{
    string[] GetResourceNames();
    ITextEmitter GetResourceMap();
}

/// <summary>
/// Every member is abstract, so a concrete subclass must override all of them, including both
/// accessors of the indexer.
/// </summary>
internal abstract class ValueStore2 : IChecksumSource
{
    /// <summary>
    /// SpecialName only sets a metadata flag on GetCount. C# callers still invoke it as an ordinary
    /// method.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();
    public abstract byte[] GetBytes();
    public abstract string GetValueAt(int index);
    public abstract void SetName(string name);
    /// <summary>
    /// The value comes before the index here, the reverse of GetValueAt and of the indexer's
    /// argument order.
    /// </summary>
    public abstract void SetValueAt(string value, int index);
    public abstract void RemoveAt(int index);
    public abstract string this[int index] { get; set; }
}

internal interface IFontLookup
{
    /// <summary>
    /// Follows the Try pattern with three out parameters. C# requires an implementation to assign
    /// cursor, font and resolvedName on every return path, including those that return false.
    /// </summary>
    bool TryFindFont(string name, IDocumentNodeMap nodes, FontFlags3 flags, bool exactMatch, bool allowSubstitution, out ITextCursor cursor, out IFontHost font, out string resolvedName);
    /// <summary>
    /// Same shape as TryFindFont, with an extra IReadable fallback placed before the out
    /// parameters.
    /// </summary>
    bool TryFindFontWithFallback(string name, IDocumentNodeMap nodes, FontFlags3 flags, bool exactMatch, bool allowSubstitution, IReadable fallback, out ITextCursor cursor, out IFontHost font, out string resolvedName);
}

/// <summary>
/// A mutable reference type whose eight int fields all start at 0. Two variables assigned the same
/// GlyphBox see each other's writes.
/// </summary>
internal sealed class GlyphBox
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Advance;
    public int LeftBearing;
    public int TopBearing;
    public int Flags;
}

internal interface IColumnLayout
{
    ConformanceLevelBase CreateLayout(bool compact);
    bool IsEmpty();
    /// <summary>
    /// Groups are nested two int keys deep before reaching a List of ProtocolMessage. The items
    /// dictionary maps an int straight to a single ProtocolMessage.
    /// </summary>
    ConformanceLevelBase BuildLayout(OrderedMap<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ProtocolMessage>>> groups, System.Collections.Generic.Dictionary<int, ProtocolMessage> items, bool validate, bool compact);
    void SwapItems(ProtocolMessage first, ProtocolMessage second);
}

internal interface IMetadataNode
{
    PdfObjectKind GetParent();
    string GetName();
    void SetName(string name);
    System.Collections.Generic.List<long> GetIds();
    void SetIds(System.Collections.Generic.List<long> ids);
}

/// <summary>
/// Several members come as same-named pairs split by arity, for example Metadata() to read and
/// Metadata(IResourceCollection) to write; AnnotationsArray and Action follow the same pattern.
/// </summary>
internal interface PageBoxBase
{
    ITimestamped Resources();
    IDocumentNodeMap PageTree();
    IAxisRange MediaBox();
    IAxisRange TrimBox();
    IAxisRange BleedBox();
    IAxisRange ArtBox();
    IAxisRange CropBox();
    INamedValueMap InfoDictionary();
    IStreamObject ParentObject();
    INumericValue RotateValue();
    INamedValueMap GroupDictionary();
    PdfStream ContentStream();
    IMutableNodeList ResourceArray();
    INumericValue NameValue();
    IResourceCollection Metadata();
    void Metadata(IResourceCollection metadata);
    IMutableNodeList AnnotationsArray();
    void AnnotationsArray(IMutableNodeList annotations);
    INamedValueMap ExtGStateDictionary();
    PdfStream RawContentStream();
    INamedValueMap ProcSetDictionary();
    INumericValue ColorSpaceName();
    ITextCursor FontResource();
    INumericValue XObjectName();
    INamedValueMap ShadingDictionary();
    INamedValue Action();
    void Action(INamedValue action);
    INamedValue ActionReference();
    INamedValueMap PatternDictionary();
    INumericValue PatternName();
    IMutableNodeList PatternArray();
    void AddContentsEntry(IChannelState entry);
    void InsertContentsEntry(int index, IChannelState entry);
    void SetMediaBoxSize(double width, double height);
    /// <summary>
    /// An overload of the width-and-height version that takes the size as a single PageSize2 value.
    /// </summary>
    void SetMediaBoxSize(PageSize2 size);
    void SyncCachedEntries();
    void ClearCache();
    /// <summary>
    /// The box is chosen by a string name rather than by one of the typed box accessors above, with
    /// a bool as the last argument.
    /// </summary>
    void SetBox(DocumentContext context, string boxName, DraneZo.Rectangle rectangle, bool normalize);
}

/// <summary>
/// Ids are unsigned 32-bit values. GetId returns one uint per Scalar while GetIdsFor returns a
/// list, so the contract admits several ids for one Scalar.
/// </summary>
internal interface IObjectIdPool
{
    Scalar GetScalar(uint id);
    uint GetId(Scalar value);
    System.Collections.Generic.List<uint> GetIdsFor(Scalar value);
    System.Collections.Generic.List<uint> GetAllIds();
    void Register(uint id, Scalar value);
    void Clear();
    void Compact();
    void Reset();
    bool Contains(uint id);
    int GetRefCount(uint id);
    bool IsReserved(uint id);
    int CodeSpaceCount();
    void Trim();
}

internal interface IHashProvider
{
    string ComputeHash(byte[] data, ImageType type, string key);
    string ComputeKeyHash(byte[] data, string key);
    string ComputeDigest(byte[] data, string key);
    /// <summary>
    /// Overloads the byte[] version so a string can be passed directly with the same key argument.
    /// </summary>
    string ComputeDigest(string data, string key);
}

internal interface IPathRenderer2
{
    void MoveTo(double x, double y);
    void AddSegment(AffineMatrix6 matrix);
    CloneableCollection GetBounds();
}

/// <summary>
/// Inherits IDisposable alongside IRangeSetter. IsBusy, Label and TransformStack are each a getter
/// and setter pair split by arity.
/// </summary>
internal interface IPageContext2 : IRangeSetter, System.IDisposable
{
    bool IsBusy();
    void IsBusy(bool busy);
    string Label();
    void Label(string label);
    IImageSource2 CurrentImage();
    bool IsClipped();
    int Height();
    int Width();
    void FlushSegments();
    void BeginGroup(int groupId);
    void EndGroup();
    /// <summary>
    /// Stack&lt;T&gt; is last-in-first-out, so the matrix pushed most recently is the first one Pop
    /// returns.
    /// </summary>
    System.Collections.Generic.Stack<IMatrix> TransformStack();
    /// <summary>
    /// Replaces the whole stack instance rather than pushing onto the existing one.
    /// </summary>
    void TransformStack(System.Collections.Generic.Stack<IMatrix> stack);
    int PeekGroupId();
    ITextState CurrentMatrix();
    IDocumentNode5 CurrentNode();
    IPathBuilder7 CurrentSegment();
    RenderFlags2 Resources();
    IAttributeStore Device();
    /// <summary>
    /// SaveState and RestoreState are declared as a pair.
    /// </summary>
    void SaveState();
    void RestoreState();
    void CloneMatrix();
    void RefreshMatrix();
    void EndSegment();
    void FlushPendingSegments();
    void RenderAll();
    void RenderAllStroked();
    void ClearSegments();
    void RenderFillOnly();
    void RenderStrokeOnly();
    void RenderPending(bool stroke);
    void RenderRemaining();
    void RenderDeferred();
    void RenderImage();
    void RenderOverlay();
    void AppendCurve(float x1, float y1, float x2, float y2, float x3, float y3);
    void ResetPaths();
    void FlushAndReset();
    void OnBeforePaint(IPaintEventArgs args);
    void OnAfterPaint(IPaintEventArgs args);
    void OnPaintStyled(IPaintEventArgs args, IByteCursor style);
    void OnPaint(IPaintEventArgs args);
    void OnBegin();
    void OnEnd();
    void Translate(float dx, float dy);
    void ConcatMatrix(float a, float b, float c, float d, float e, float f);
    void Scale(float sx, float sy);
    void AddRectangle(float x, float y, float width, float height);
    void DrawText(IFontMetrics3 metrics, SelectionBatch batch);
    void SetTextPosition(float x, float y);
    void DrawImage2(IImageSource2 image);
    void DrawImageStyled(IImageSource2 image, IByteCursor style);
    void FillPath2(ITransaction transaction);
    void OnMessage(string message);
    void OnReset();
}

internal interface IEventDispatcher
{
    void SetFirstProvider(IStringFormatter provider);
    void SetSecondProvider(IStringFormatter provider);
    void SetThirdProvider(IStringFormatter provider);
    void SetFourthProvider(IStringFormatter provider);
    /// <summary>
    /// Takes a start and an end as two ints and returns a string.
    /// </summary>
    string FormatRange(int start, int end);
}

internal interface IMarker
{
    void Apply();
}

internal interface IByteReader
{
    bool MatchesByte(byte value);
    bool MatchesBytes(byte[] values, int offset);
    bool MatchesChar(char value);
    bool MatchesChars(char[] values, int offset);
    bool MatchesPrefix(byte[] prefix, int offset);
    int ReadInt();
    /// <summary>
    /// Both parameters are ref, so an implementation can overwrite either of the caller's ByteQuad2
    /// variables, and both must be definitely assigned before the call.
    /// </summary>
    void CopyBounds(ref ByteQuad2 source, ref ByteQuad2 target);
    byte ReadByte();
}

internal interface IChangeNotifier
{
    void NotifyChanged(object sender);
}

internal abstract class TextElementBase : ITransformable
{
    internal abstract string GetTextName();
}

/// <summary>
/// default(MarkerKind) is None (0), not Undefined (-1). A freshly zeroed field therefore reads as
/// None.
/// </summary>
internal enum MarkerKind : int
{
    Undefined = -1,
    None = 0,
    Circle = 1,
    Square = 2,
    Diamond = 3,
    Triangle = 4,
    Cross = 5,
    Star = 6,
}

internal interface IGraphicsState2
{
    WxyHolderBase GetHolder();
    NodeStack GetNodeStack();
    bool IsActive();
    bool IsSuspended();
}

internal interface IValidatable2
{
    bool Validate();
}

internal interface IColorSpace
{
    char GetComponentChar();
    GlyphInfo GetGlyph();
    CoordinatePair2 Fill();
    double GetScale();
    int GetIndex();
    int LineIndex();
}

internal interface IFontFactory2
{
    ElementBinder CreateTextRuns(ITextCursor cursor, bool includeHidden);
    ElementBinder CreateTextRuns(ITextCursor cursor, bool includeHidden, TwoLevelIndex index);
}

/// <summary>
/// Enumerating yields KeyValuePair&lt;string, IStreamObject&gt;, so foreach over a collection gives
/// string keys paired with stream objects.
/// </summary>
internal interface IResourceCollection : INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable
{
    INamedValue GetDescriptor();
    AnnotationKind GetTextValue();
    INumericValue GetFlag();
    FieldRef GetRefValue();
    AlignmentMode2 GetColorValue();
    FieldName GetNameValue();
    INumericValue GetFlagValue();
    IFlagValue GetChoice();
}

internal interface IStreamFilter
{
    IRenderer3 CreateFilter(string name);
}

/// <summary>
/// The Has methods pair with accessors of the same suffix: HasAbma with GetAbma, HasDfm with AsDfm,
/// HasSm with GetSm, and so on for all ten.
/// </summary>
internal interface IStreamObject
{
    IChannelState GetPdfValue();
    void SetStyle(IChannelState state);
    System.IO.Stream GetStream();
    string GetTypeName();
    bool HasAbma();
    bool HasYuv();
    bool HasOsu();
    bool HasSdl();
    bool HasEpg();
    bool HasFme();
    bool HasWav();
    bool HasDfm();
    bool HasFwk();
    bool HasSm();
    PdfStream GetAbma();
    ITextCursor GetEpg();
    INamedValue GetYuv();
    INamedValueMap GetOsu();
    IMutableNodeList GetSdl();
    IValueBox GetFme();
    IFlagValue GetFwk();
    IChannelState GetWav();
    ITextNode AsDfm();
    INumericValue GetSm();
    IStreamObject Materialize();
    PdfObjectKind GetItemKind();
    bool IsDirty();
    void SetDirty(bool dirty);
    IAsyncWriter GetSignerInfo();
    /// <summary>
    /// Declaring ToString here adds no obligation, because the public object.ToString every class
    /// inherits already implements it.
    /// </summary>
    string ToString();
}

/// <summary>
/// Both fields are public and unset on construction: Owner holds its default and Data is null until
/// assigned.
/// </summary>
internal sealed class PendingWrite
{
    public ChunkKind Owner;
    public byte[] Data;
}

internal sealed class ResourceWrapper : CharCodeNode
{
    /// <summary>
    /// ResourceWrapper both derives from CharCodeNode and holds a CharCodeNode, and Inner is
    /// reachable by any code in the assembly.
    /// </summary>
    internal CharCodeNode Inner;
}

/// <summary>
/// ComVisible(true) makes this interface visible to COM clients.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Window)]
internal interface IRenderRequest
{
    StatusKey ParseBlock(ILinkedStyleSet styles);
}

internal interface IRenderer2
{
    System.IDisposable CreateScope();
    SceneNodeBase CreateContext(Element6 element, PlotSurface surface);
    /// <summary>
    /// The clip is a nullable RectangleF, so null is a valid argument. The shorter overloads drop
    /// the flush flag, the context and the clip, and every overload takes a CancellationToken.
    /// </summary>
    void Render(System.IDisposable scope, IPrintSession session, bool flush, SceneNodeBase context, System.Drawing.RectangleF? clip, System.Threading.CancellationToken cancellationToken, Element6[] elements);
    void Render(System.IDisposable scope, IPrintSession session, System.Threading.CancellationToken cancellationToken, Element6[] elements);
    void Render(System.IDisposable scope, IPrintSession session, bool flush, System.Threading.CancellationToken cancellationToken, Element6[] elements);
    /// <summary>
    /// The only overload that takes DomDocument instances instead of Element6 elements.
    /// </summary>
    void Render(System.IDisposable scope, IPrintSession session, System.Threading.CancellationToken cancellationToken, DomDocument[] documents);
}

internal interface INamed2
{
    string GetName();
}

internal interface IEventSink4
{
    void OnEvent(object sender, DataEventArgs args);
}

internal interface IFontResources
{
    TransformMatrix4 Matrix();
    ItemListener Listener();
}

internal interface IEncryptionProvider
{
    /// <summary>
    /// Takes two separate password strings, then an EncryptionLevel and a CryptoAlgorithm, and
    /// returns the result as an INamedValueMap.
    /// </summary>
    INamedValueMap CreateEncryptDictionary(string userPassword, string ownerPassword, EncryptionLevel level, DraneZo.CryptoAlgorithm algorithm);
}

internal interface ISerializer
{
    void Serialize(StreamTableWriter writer, System.Collections.IDictionary first, System.Collections.IDictionary second);
}

/// <summary>
/// None is 0 and therefore the default value. The other three members run 1 to 3.
/// </summary>
internal enum FillMode2 : int
{
    None = 0,
    Solid = 1,
    EvenOdd = 2,
    NonZero = 3,
}

internal interface IShapeMeasurer
{
    bool IsDegenerate();
    RuleResult GetFirstKind(GlyphInfo glyph, double size);
    RuleResult GetSecondKind(GlyphInfo glyph, double size);
}

/// <summary>
/// GraphicsPath and Matrix from System.Drawing.Drawing2D implement IDisposable, so each returned
/// instance carries a native handle until it is disposed.
/// </summary>
internal interface IGlyphSource
{
    System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int index);
    System.Drawing.Drawing2D.GraphicsPath GetGlyphOutline(int index);
    System.Drawing.RectangleF GetGlyphBounds(int index);
    IMeasurable3 GetOwner();
    int GetCharacterIndex(int index);
    /// <summary>
    /// Receives a buffer array and also returns an int array, covering count entries from start.
    /// GetGlyphCoordinates follows the same pattern with floats.
    /// </summary>
    int[] GetGlyphCodes(int start, int count, int[] buffer);
    System.Drawing.PointF GetGlyphOrigin(int index);
    float[] GetGlyphCoordinates(int start, int count, float[] buffer);
    System.Drawing.Drawing2D.Matrix GetGlyphTransform(int index);
    System.Drawing.Drawing2D.GraphicsPath GetSelectionPath(int index);
    System.Drawing.RectangleF ComputeBounds();
    void SetGlyphOrigin(int index, System.Drawing.PointF origin);
    void SetGlyphTransform(int index, System.Drawing.Drawing2D.Matrix transform);
    void SetGlyphVisible(int index, bool visible);
    bool HasGlyph(int index);
    int GetLength();
    System.Drawing.Drawing2D.GraphicsPath GetCombinedPath();
    System.Drawing.Drawing2D.GraphicsPath GetTranslatedPath(float dx, float dy);
    System.Drawing.RectangleF ComputeVisualBounds();
    System.Drawing.RectangleF ComputeLayoutBounds(TextBuffer3 buffer);
}

/// <summary>
/// Each of the three properties is read-only and carries a Tag string naming it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal interface ISvgConditional
{
    [Tag("requiredFeatures")]
    SvgStringList RequiredFeatures2 { get; }
    [Tag("requiredExtensions")]
    SvgStringList RequiredExtensions2 { get; }
    [Tag("systemLanguage")]
    SvgStringList SystemLanguage2 { get; }
}

internal interface ISecurityHandler
{
    DraneZo.Security.ICustomSecurityHandler GetCustomHandler();
    void SetCustomHandler(DraneZo.Security.ICustomSecurityHandler handler);
    DraneZo.Security.CertificateEncryptionOptions GetCertificateOptions();
    void SetCertificateOptions(DraneZo.Security.CertificateEncryptionOptions options);
    string GetPassword();
    void SetPassword(string password);
    bool CheckPassword(string password);
    bool CanDecryptString(string value);
    IFilterCheck GetFilter();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool GetIsEnabled();
    void SetIsEnabled(bool enabled);
    /// <summary>
    /// The object number and generation are nullable, so either may be passed as null. The encrypt
    /// methods take an IStreamObject owner instead.
    /// </summary>
    byte[] DecryptBytes(byte[] data, int? objectNumber, int? generation);
    string DecryptString(string value, bool isHex, int? objectNumber, int? generation);
    System.IO.Stream DecryptStream(System.IO.Stream stream, IStreamObject owner);
    byte[] EncryptBytes(byte[] data, IStreamObject owner);
    string EncryptString(string value, IStreamObject owner);
    System.IO.Stream EncryptStream(System.IO.Stream stream, IStreamObject owner);
}

internal abstract class TransformBase3
{
    /// <summary>
    /// Returns a System.Drawing.Drawing2D.Matrix, which implements IDisposable.
    /// </summary>
    internal abstract System.Drawing.Drawing2D.Matrix BuildMatrix();
}

internal interface ITypeResolver3
{
    /// <summary>
    /// type is passed by ref, so a successful mapping can replace the caller's Type variable, which
    /// must be assigned before the call.
    /// </summary>
    bool TryMap(ContextualHandler2 handler, ref System.Type type);
}

/// <summary>
/// Index starts at 0 and Offset at 0.0 until set.
/// </summary>
internal sealed class ColorStop2
{
    public int Index;
    public double Offset;
}

/// <summary>
/// Being IDisposable, a scope fits a using block, which calls Dispose even when the body throws.
/// </summary>
internal interface IOperationScope : System.IDisposable
{
    IByteCursor Source();
}

internal interface IObjectModel : IRowCounter
{
    object GetItem(int index);
    object GetCurrent();
    IMatrixView GetView();
    IObjectStore GetStore();
    void SetReadOnly(bool readOnly);
    object PeekAhead(int offset);
    string Format(object value, object format);
    /// <summary>
    /// Takes the target plus a row and a column as separate ints ahead of the value.
    /// </summary>
    void Insert(object target, int row, int column, object value);
}

internal enum ShapeKind : int
{
    None = 0,
    Rectangle = 1,
    Ellipse = 2,
    Line = 3,
    Polygon = 4,
    Path = 5,
    Group = 6,
}

[System.Runtime.InteropServices.ComVisible(true)]
[Tag("ChildNode")]
[BrowserApi]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal interface IChildNode
{
    [Tag("remove")]
    void Detach();
}

/// <summary>
/// HOLLOW (0) is the default value. EMPTY is a separate member with value 4.
/// </summary>
internal enum FillStyle3 : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}

/// <summary>
/// The class constraint means T0 must be a reference type, so IConstrainedHandler&lt;int&gt; does
/// not compile.
/// </summary>
internal interface IConstrainedHandler<T0> where T0 : class
{
    void Finish();
}

internal interface IFlushable3
{
    void Flush();
}

internal interface IReleasable
{
    void Release();
}

internal interface IScaleSettings
{
    int GetIndex();
    void SetIndex(int index);
    double GetRotation();
}

internal interface IFactory
{
    ScalableShape ReadFull(XmlCursor cursor);
    ElementGeometry ReadBasic(XmlCursor cursor);
}

internal interface IResourceSource3 : IConnectionFactory, System.IDisposable
{
    StreamEntry OpenOutputFile(string path);
}

internal interface IDocumentInfo2
{
    DocumentFormatInfo GetFormat();
    bool IsTagged();
    string GetIdentifier();
    PermissionInfo GetPermissions();
    string GetTitle();
    string GetAuthor();
    string GetSubject();
}

internal abstract class ValueMapper
{
    public abstract int CompareTo(int value);
}

internal interface IConverterHost
{
    IResourceFactory CreateBinding(DomDocument document, PageRequest request);
    IResourceHandle CreateWrapper(Element6 element);
    IResourceHandle CreateWrapper(DomDocument document);
    IStyleSheetCollection CreateTracker(DomDocument document);
    WriterSettings CreateRenderer();
    IDocumentWriter CreateContext();
    ISerializer2 CreateSurface();
}

internal sealed class ContentSpan
{
    public TextSegment3 Owner;
    public int Start;
    public int Length;
}

/// <summary>
/// Carries the same reference-type constraint on T0 as IConstrainedHandler.
/// </summary>
internal interface IBufferPool<T0> where T0 : class
{
    int Order();
    void OnPageSaved(int pageNumber);
    void Refresh();
}

internal interface IItemList4 : System.Collections.Generic.IEnumerable<IXmpMetadataField>, System.Collections.IEnumerable
{
    /// <summary>
    /// Count is a method here, not a property, and the indexer offers only a getter.
    /// </summary>
    int Count();
    IXmpMetadataField this[int index] { get; }
    IXmpMetadataField[] ToArray();
    void Add(IXmpMetadataField field);
    void Remove(IXmpMetadataField field);
    void RemoveAt(int index);
}

internal interface ICounterSet : IRowCounter
{
    /// <summary>
    /// Declared as plain methods rather than a property, so C# callers write get_Line() and
    /// set_Line(n) explicitly; the Column pair works the same way.
    /// </summary>
    int get_Line();
    void set_Line(int line);
    int get_Column();
    void set_Column(int column);
    int PeekAhead(int offset);
    string Slice(int start, int length);
}

[System.Runtime.InteropServices.ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Window | ElementKind.Worker)]
internal interface IEventTarget
{
    [Tag("dispatchEvent")]
    bool DispatchEvent(DomEvent domEvent);
}

internal interface ITextSource : System.IDisposable
{
    System.IO.TextReader GetReader();
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetText();
    void SetText(string text);
    string GetLabel();
    void SetLabel(string label);
    string GetTag();
    void SetTag(string tag);
    string GetCategory();
    void SetCategory(string category);
    string GetEncodingName();
    void SetEncodingName(string encodingName);
    bool GetKeepOpen();
    void SetKeepOpen(bool keepOpen);
}

internal interface IPageVisitor
{
    void Visit(DraneZo.Page page);
}

internal interface IVectorMath2
{
    Operand Combine(Operand left, Operand right);
    void Accumulate(Operand target, Operand left, Operand right);
}

/// <summary>
/// Every member takes the T0 state as its last argument. The two AreRelated overloads differ only
/// in whether the first argument is a Candidate or an IBindingInfo.
/// </summary>
internal interface IDispatcher<T0>
{
    bool Evaluate(IBindingInfo binding, T0 state);
    bool AreRelated(IBindingInfo first, IBindingInfo second, T0 state);
    bool AreRelated(Candidate candidate, IBindingInfo binding, T0 state);
    void Apply(IBindingInfo binding, T0 state);
    void Convert(IBindingInfo binding, System.Type sourceType, System.Type targetType, T0 state);
    void Remove(IBindingInfo binding, T0 state);
    void Bind(IBindingInfo binding, System.Type type, T0 state);
    void Reset(IBindingInfo binding, T0 state);
}

internal interface IListener
{
    void OnWarning(ValidationError3 error);
    void OnError(ValidationError3 error);
    void OnFatalError(ValidationError3 error);
}

internal abstract class ContentHandler : ScriptHostBase
{
    internal abstract void Dispatch(SizedItem item);
}

/// <summary>
/// The values run contiguously from None = 0 to Unknown = 17, so a cast from any int in 0..17 lands
/// on a named member.
/// </summary>
internal enum ErrorCode2 : int
{
    None = 0,
    InvalidArgument = 1,
    InvalidOperation = 2,
    NotSupported = 3,
    NotFound = 4,
    AccessDenied = 5,
    Timeout = 6,
    OutOfMemory = 7,
    InvalidData = 8,
    InvalidState = 9,
    EndOfStream = 10,
    IOError = 11,
    FormatError = 12,
    EncodingError = 13,
    DecodingError = 14,
    ValidationError = 15,
    SecurityError = 16,
    Unknown = 17,
}

/// <summary>
/// There are eleven Visit overloads. The compiler picks one by the static type of the argument, so
/// a node held in a variable of a base type does not reach the overload for its runtime type.
/// </summary>
internal interface IAcceptor
{
    void Visit(TypeAliasSymbol node);
    void Visit(StreamStartEvent node);
    void Visit(EndOfStreamToken node);
    void Visit(DocumentStartEvent node);
    void Visit(DocumentEndEvent node);
    void Visit(FieldDescriptor3 node);
    void Visit(SequenceMarker node);
    void Visit(SequenceEndNode node);
    void Visit(MappingStartEvent node);
    void Visit(MappingEndNode node);
    void Visit(CommentNode node);
}

internal interface IImageConverter
{
    PendingItems BuildPlan(IRecordSink sink);
}

/// <summary>
/// None is 0 and the default value, and the remaining members run 1 to 4.
/// </summary>
internal enum CapMode : int
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}

internal interface ISerializerHook
{
    /// <summary>
    /// Both dictionaries are keyed by string with TextAnnotation2 values, unlike ISerializer, which
    /// takes untyped non-generic IDictionary arguments.
    /// </summary>
    [SkipPort(true)]
    void Serialize(ContentWriter3 writer, System.Collections.Generic.IDictionary<string, TextAnnotation2> first, System.Collections.Generic.IDictionary<string, TextAnnotation2> second);
}
