/// <summary>
/// Declares internal contracts for a document and rendering layer: interfaces for other types to
/// implement, several enums, and three small plain-data holders, none of which contains a method
/// body. Many interfaces pair a getter with a setter or group related operations, so callers work
/// through these contracts rather than through concrete classes. Several DOM-facing interfaces
/// carry CssName attributes that give each member the name it is exposed under, and
/// ComVisible(true) makes them visible to COM. Nothing here holds behaviour, so any required call
/// order or shared state belongs to the implementers.
/// </summary>
internal interface IDocumentCounter : ISpanCollection, IDocumentNode5, System.IDisposable, IRecordSource2 
{
    int GetPageCount();

    /// <summary>
    /// Count and index are separate settable values, and the contract does not tie one to the
    /// other, so keeping the index within the count is up to implementers.
    /// </summary>
    void SetPageCount(int count);

    int GetPageIndex();

    void SetPageIndex(int index);
}

/// <summary>
/// The margins are nullable, so a caller can read or pass no value at all, which is distinct from a
/// margin of zero.
/// </summary>
internal interface IBoxSettings
{
    yiy GetBorderStyle();

    void SetBorderStyle(yiy style);

    System.Nullable<float> GetMarginTop();

    void SetMarginTop(System.Nullable<float> value);

    System.Nullable<float> GetMarginBottom();

    void SetMarginBottom(System.Nullable<float> value);
}

/// <summary>
/// The members take 0, 1 and 2 in order, so a default or freshly zeroed PromiseState reads as
/// Pending.
/// </summary>
internal enum PromiseState
{
    Pending,
    Fulfilled,
    Rejected
}

internal interface IFontLookup
{
    pac FindFont(string name);
}

internal static class LookupTables
{
    public static readonly short[] Table;
}

internal interface IResourceProvider : INodeTree2
{
    mtk GetResource();
}

internal interface IRenderItem
{
    tps GetBounds();

    nuw GetStyle();

    bool IsVisible();

    bool IsSelected();
}

/// <summary>
/// Both methods return void and receive a MessageCallback, so any result must reach the caller
/// through that callback or through side effects.
/// </summary>
internal interface IPathSink
{
    void ReadSegment(MessageCallback callback);

    void WriteSegment(MessageCallback callback);
}

internal interface IWriterProvider
{
    System.IO.TextWriter GetWriter();
}

internal interface IElementVisitor
{
    /// <summary>
    /// Visit is overloaded per element type, and C# picks the overload from the argument's static
    /// type, not its runtime type.
    /// </summary>
    void Visit(gdp element);

    void Visit(zig element);

    void Visit(ged.gef element);
}

internal interface ITokenReader
{
    /// <summary>
    /// position is passed by ref, so an implementation can advance the caller's own variable
    /// directly.
    /// </summary>
    bool TryReadToken(ItemHandler handler, ref int position);
}

internal interface ITextMeasurer
{
    double MeasureWidth(IWidthProvider provider);
}

internal interface IEnabledFlag
{
    bool GetEnabled();

    void SetEnabled(bool enabled);
}

internal interface IOptionSink
{
    void Apply(ITextEmitter emitter);
}

/// <summary>
/// Bytes is a public field with no initializer, so it is null on a new instance until a caller
/// assigns an array.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Bytes;
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding((DomVersion)3)]
internal interface IStyleResolver : IStyleSheetContainer
{
    /// <summary>
    /// The method keeps the same lower-camel form as its CssName value, so the C# name and the
    /// exposed name match.
    /// </summary>
    [CssName("getOverrideStyle")]
    ICssStyleDeclaration getOverrideStyle(ElementRef element, string pseudoElement);
}

internal interface IItemCollection2
{
    System.Collections.Generic.List<IFrameItem> GetItems();

    void AddItem(IFrameItem item);
}

internal interface IDocumentNode : ITextElement2, IGraphicsContext, ITreeNode2, IDocumentNode3, IChildCollection
{
    IItemList2 GetHeader();

    IPdfDictionary GetDictionary();

    INodeCollection GetBody();
}

/// <summary>
/// Combines IEnumerable and IEnumerator of Page in one interface, so a single object exposes both
/// GetEnumerator and the MoveNext and Current members of a cursor.
/// </summary>
internal interface IPageEnumerator : System.Collections.Generic.IEnumerable<DraneZo.Page>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<DraneZo.Page>, System.IDisposable, System.Collections.IEnumerator
{
    int GetCurrentIndex();

    int GetCount();

    /// <summary>
    /// The PrintRange value and its from and to bounds arrive in one call, so the range and its
    /// bounds are set together rather than one at a time.
    /// </summary>
    void SetRange(DraneZo.Printing.PrintRange range, int from, int to);
}

/// <summary>
/// Each method takes the sending object first, so every entry can name its source; the methods
/// differ only in payload: a pair of values, an exception, a single character, or plain text as
/// message or warning.
/// </summary>
internal interface ILogSink : xlz
{
    void LogPair(object sender, lyo first, lyo second);

    void LogError(object sender, string message, System.Exception exception);

    void LogCharacter(object sender, char character, string message);

    void LogMessage(object sender, string message);

    void LogWarning(object sender, string message);
}

/// <summary>
/// ComVisible(true) lets COM clients see this interface; GetData hands out raw bytes, while bounds
/// and palette use System.Drawing types.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Binding((DomVersion)3)]
internal interface IImageData : IStateHolder2, ITypedResource, System.IDisposable
{
    byte[] GetData();

    float GetOpacity();

    void SetOpacity(float opacity);

    System.Drawing.RectangleF GetBounds();

    System.Drawing.Color[] GetPalette();
}

/// <summary>
/// GetValue and SetValue both take an IContentProvider, so reading and writing a value each need
/// that provider; GetLength and GetItem give indexed access to items.
/// </summary>
internal interface IFormField
{
    sze GetState();

    void SetHandler(IPageContentWriter writer);

    string GetName();

    ykr GetValue(IContentProvider provider);

    void SetValue(IContentProvider provider);

    int GetLength();

    kut GetItem(int index);
}

internal interface IEventSink
{
    void Handle(IDrawingCursor cursor, jaa args);
}

/// <summary>
/// The DOM members keep lower-camel names matching their CssName values, and hasFeature takes no
/// arguments, so a caller passes no feature name or version.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[CssName("DOMImplementation")]
[Binding((DomVersion)3)]
internal interface IDomImplementation
{
    [CssName("hasFeature")]
    bool hasFeature();

    [CssName("createDocumentType")]
    vml createDocumentType(string qualifiedName, string publicId, string systemId);

    [CssName("createDocument")]
    NodeFilter createDocument([xhu] string namespaceUri, string qualifiedName, [xhu] vml doctype);

    [CssName("createHTMLDocument")]
    NodeFilter createHTMLDocument([xhu] string title);
}

/// <summary>
/// Subscript is 0, so a default ScriptPosition is Subscript rather than Regular; a value left unset
/// reads as subscript.
/// </summary>
internal enum ScriptPosition
{
    Subscript,
    Superscript,
    Regular
}

internal interface ILayoutEngine
{
    edi Layout(bool force);

    bool IsDirty();

    /// <summary>
    /// LayoutWithMap takes the grouped PatternResult lists and the flat int-to-PatternResult map
    /// together, with two flags, so a caller passes both views of the results in one call.
    /// </summary>
    edi LayoutWithMap(cre<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<PatternResult>>> groups, System.Collections.Generic.Dictionary<int, PatternResult> map, bool first, bool second);

    void Swap(PatternResult first, PatternResult second);
}

internal interface IVectorMath
{
    void TransformPoints(float[] points, wtn matrix);

    bool Contains(float[] points);

    float Lerp(float from, float to);

    float Scale(float value);

    float GetX();

    float GetY();

    float GetWidth();

    float GetHeight();
}

/// <summary>
/// Members run from 0 to 4, so a default value is NormalHorizontal.
/// </summary>
internal enum TextAlignment2
{
    NormalHorizontal,
    Left,
    Centre,
    Right,
    ContinuousHorizontal
}

internal interface IElementQuery
{
    ldm FindAll(string selector, DomNode root);

    ElementRef Find(string selector, DomNode root);

    IReadyResource Wrap(ElementRef element);

    void SetRule(ICssStyleSheet sheet, string rule);
}

internal interface IFrameItem
{
    ptv GetPosition();
}

/// <summary>
/// Numbering starts at 1, so FontRelative is 1 and Percentage is 8; default(UnitKind) is 0, which
/// matches no named member, so an unset value can be told apart from every real kind.
/// </summary>
internal enum UnitKind
{
    FontRelative = 1,
    ViewportRelative,
    Length,
    Angle,
    Time,
    Frequency,
    Resolution,
    Percentage
}

/// <summary>
/// HasPermission tests a single PdfPermission, while GetPermission returns the held PdfPermission
/// value.
/// </summary>
internal interface IPermissionHolder
{
    bool HasPermission(DraneZo.PdfPermission permission);

    DraneZo.PdfPermission GetPermission();
}

/// <summary>
/// GetNext and SetNext let nodes form a singly linked chain, each node holding its own flag
/// alongside the link.
/// </summary>
internal interface IChainNode
{
    void SetFlag(bool value);

    bool GetFlag();

    IChainNode GetNext();

    void SetNext(IChainNode next);
}

/// <summary>
/// Decode is overloaded for a reader or a raw byte array; TryDecode returns its node through an out
/// parameter, which the language requires an implementation to assign on every return path, even
/// when it returns false.
/// </summary>
internal interface IStreamCodec
{
    IStreamTransform2 GetTransform();

    PdfTokenType GetMetadata();

    bool Decode(ITextStreamReader reader);

    bool Decode(byte[] data);

    bool Verify(IBinaryWriter2 writer);

    bool TryDecode(byte[] data, ITextStreamReader reader, out IDocumentNode3 node);

    bool GetEnabled();

    void SetEnabled(bool enabled);
}

internal interface IValueHolder
{
    object GetValue();
}

internal interface IErrorFactory
{
    object CreateError(int code, System.Exception inner);
}

/// <summary>
/// Subclasses must supply GetBuffers, and because the member is internal abstract, only types in
/// the same assembly can override it.
/// </summary>
internal abstract class ResourceBase2
{
    internal abstract zus<IByteBuffer2> GetBuffers();
}

internal interface IStateHolder
{
    IReadyResource GetState();

    void SetState(IReadyResource state);
}

/// <summary>
/// The read-only, hidden, locked and modified states are separate bool getters with no setters, so
/// changing them has to go through the implementing type.
/// </summary>
internal interface IDocumentSource
{
    SettingsState GetSize();

    DocumentTemplate GetPadding();

    EntrySource<auy> GetEntries();

    aah GetOwner();

    bool IsReadOnly();

    bool IsHidden();

    bool IsLocked();

    bool IsModified();

    ProviderHandle GetCursor();
}

internal interface INodeSource
{
    dyg GetSize();

    smw GetBorder();
}

internal interface IHandlerSink
{
    void Adopt(abaq handler);
}

internal interface IGlyphSource
{
    qiz GetTable();

    GlyphInfo2[] GetGlyphs();

    GlyphInfo2[] FindGlyphs(string text);

    ljr GetGlyphInfo(GlyphInfo2 glyph);
}

internal interface IInfoSource
{
    IPropertySet GetSource();

    string GetLabel();
}

internal interface IRecordHolder
{
    bne GetRecord();
}

internal interface ILookupSource
{
    szj GetLookup(DomNode node);

    szj FindLookup(DomNode node);
}

/// <summary>
/// Each margin is read one side at a time, and the interface offers getters only.
/// </summary>
internal interface IMetricsSource
{
    fgm GetMatrix();

    EnumParser.AnchorPosition GetAlignment();

    float GetLeftMargin();

    float GetRightMargin();

    float GetTopMargin();

    float GetBottomMargin();

    float GetLineSpacing();

    float GetCharSpacing();

    float GetWordSpacing();

    float GetIndent();

    int GetColumnCount();
}

/// <summary>
/// Accept gets all of its inputs in one call and answers with a single bool, which is the only
/// result the contract defines for a filter.
/// </summary>
internal interface ICommandFilter
{
    bool Accept(IOptionSet options, GlyphInfo2[] glyphs, ContentStream stream, qrd context);
}

internal interface IOutputWriter : IReadOnlyIndexable
{
    IPageImageSource GetFilter();
}

/// <summary>
/// Several names share a value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, BestCompression and Level9 are 9. Comparisons therefore cannot tell aliases apart,
/// and ToString on such a value may give either name.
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
    Level9 = 9
}

/// <summary>
/// A mutable value type, so assigning a BoundsBox copies all four edges, and changing the copy
/// leaves the original unchanged; the struct does not enforce Left &lt;= Right or Top &lt;= Bottom.
/// </summary>
internal struct BoundsBox
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}

/// <summary>
/// Has the same base interfaces and page members as IDocumentCounter, plus SetRecords, which
/// accepts any IEnumerable of IMultiStateHost.
/// </summary>
internal interface IPageCounterWriter : ISpanCollection, IDocumentNode5, System.IDisposable, IRecordSource2
{
    int GetPageCount();

    void SetPageCount(int count);

    int GetPageIndex();

    void SetPageIndex(int index);

    void SetRecords(System.Collections.Generic.IEnumerable<IMultiStateHost> records);
}

internal interface IAttachable
{
    void Attach(mkm item);

    void Attach(ICssFontFace fontFace);
}

/// <summary>
/// ownerRule and cssRules have getters only; insertRule takes an int index but returns a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[CssName("CSSStyleSheet")]
[Binding((DomVersion)3)]
internal interface ICssStyleSheet : IStyleSheetLink
{
    [CssName("ownerRule")]
    [xhu]
    ICssRule ownerRule{ get; }

    [CssName("cssRules")]
    ICssRuleList cssRules{ get; }

    [CssName("insertRule")]
    long insertRule(string rule, int index);

    [CssName("deleteRule")]
    void deleteRule(int index);
}

/// <summary>
/// Add is overloaded for a path builder or another link; IsAttached and IsDetached are separate
/// queries against one IDocumentState, so whether they are always opposites is left to the
/// implementer.
/// </summary>
internal interface IChainLink
{
    void Add(IPathBuilder builder);

    void Add(IChainLink link);

    bool IsAttached(IDocumentState state);

    bool IsDetached(IDocumentState state);

    IChainLink Clone();
}

internal interface IContextSink
{
    void Process(pkl context, diy info, System.Collections.Generic.List<sdw> items);
}

internal interface IBinaryData : IResourceReader
{
    byte[] GetBytes();
}

/// <summary>
/// The four components are float fields with no initializer, so on a fresh instance every
/// component, Alpha included, is 0; the class does not clamp values to any range.
/// </summary>
internal sealed class ColorComponents
{
    internal float Red;

    internal float Green;

    internal float Blue;

    internal float Alpha;
}

/// <summary>
/// SetNode has two overloads, and the shorter one omits the name, leaving it to the implementer
/// what name, if any, is stored.
/// </summary>
internal interface IFontCache
{
    GlyphInfo2 GetNode(ljr info);

    void SetNode(GlyphInfo2 glyph, uint code);

    void SetNode(GlyphInfo2 glyph, uint code, string name);
}

/// <summary>
/// Only children, querySelector and querySelectorAll carry CssName attributes; FirstElementChild,
/// LastElementChild and ChildElementCount are declared without one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserExposed]
[Binding((DomVersion)3)]
internal interface IElementNavigator : IElementNavigation
{
    [CssName("children")]
    jen children{ get; }

    ElementRef FirstElementChild{ get; }

    ElementRef LastElementChild{ get; }

    int ChildElementCount{ get; }

    [CssName("querySelector")]
    [xhu]
    ElementRef querySelector(string selectors);

    [CssName("querySelectorAll")]
    ldm querySelectorAll(string selectors);
}

/// <summary>
/// Mappings are keyed by zgv, and HasMapping lets a caller test for a key before GetMapping, since
/// the contract says nothing about what GetMapping does for a missing key.
/// </summary>
internal interface ISessionContext
{
    tvc GetDocument();

    void SetMapping(zgv key, vsm value);

    bool HasMapping(zgv key);

    vsm GetMapping(zgv key);
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[CssName("SVGAnimatedPathData")]
[Binding((DomVersion)3)]
internal interface ISvgPathData
{
    [CssName("pathSegList")]
    aapv pathSegList{ get; }

    [CssName("animatedPathSegList")]
    aapv animatedPathSegList{ get; }
}

/// <summary>
/// Five of the methods take an ISourceSpan so an entry can point at a location; because
/// FileNotFoundException derives from IOException, a missing file can be passed to either
/// LogFileNotFound or LogIOException.
/// </summary>
internal interface IErrorSink : xlz
{
    void LogFileNotFound(object sender, string path, System.IO.FileNotFoundException exception, ISourceSpan span);

    void LogFailure(object sender, string message, System.Exception exception, ISourceSpan span);

    void LogIOException(object sender, string path, System.IO.IOException exception, ISourceSpan span);

    void LogException(object sender, System.Exception exception);

    void LogLoadFailure(object sender, string path, System.Exception exception, ISourceSpan span);

    void LogSkip(object sender, ISourceSpan span);

    void LogXmlException(object sender, System.Xml.XmlDocument document, string message, System.Exception exception);

    void LogXmlWarning(object sender, System.Xml.XmlDocument document, string message);

    void LogStatus(object sender, string message);

    void LogStart(object sender);

    void LogEnd(object sender, string message);
}

/// <summary>
/// The class constraint limits T to reference types, and the adapter and handler are each exposed
/// as a getter and setter pair.
/// </summary>
internal interface IGenericMapper<T> : ICounter<T> where T : class
{
    avx<T> GetAdapter();

    void SetAdapter(avx<T> adapter);

    ItemSource<T> GetHandler();

    void SetHandler(ItemSource<T> handler);
}

internal interface IObjectSink
{
    void Notify(object value);
}

/// <summary>
/// Values are implicit, running from 0 for X to 42 for LineHeightCorrection, so inserting or
/// reordering members shifts the number of every later member.
/// </summary>
internal enum TextProperty
{
    X,
    Y,
    LeftMargin,
    FirstLineLeftMargin,
    RightMargin,
    TopMargin,
    BottomMargin,
    Width,
    Height,
    FontFace,
    FontSize,
    FontStyle,
    HorizontalAlignment,
    VerticalAlignment,
    LineInterval,
    TabPosition,
    ListNumberPosition,
    ListTextPosition,
    ListLevel,
    ListStartAt,
    ListStyleName,
    ListNumberFormat,
    Color,
    CellSpacing,
    Font,
    ZId,
    TabsPositions,
    FirstLineHeight,
    Superscript,
    WordSpacing,
    LetterSpacing,
    ElementID,
    Invisible,
    YScale,
    LayerId,
    LayerAngle,
    OverflowHeight,
    ShiftY,
    CorrectionY,
    BaseLine,
    Highlight,
    Right,
    LineHeightCorrection
}

[System.Runtime.InteropServices.ComVisible(true)]
[DomBinding]
[CssName("XPathNSResolver")]
[Binding((DomVersion)3)]
internal interface IXPathNamespaceResolver
{
    [CssName("lookupNamespaceURI")]
    string lookupNamespaceURI(string prefix);
}

/// <summary>
/// Six members numbered 0 to 5, with NON_JOINING as the default value.
/// </summary>
internal enum JoiningType
{
    NON_JOINING,
    JOIN_CAUSING,
    DUAL_JOINING,
    LEFT_JOINING,
    RIGHT_JOINING,
    TRANSPARENT
}

/// <summary>
/// The int64 and decimal setters each have an overload with an extra bool flag; the contract does
/// not say how the flag changes the stored value.
/// </summary>
internal interface IValueStore
{
    long[] GetInt64Array();

    long[] GetInt64Values();

    int[] GetInt32Array();

    long[] GetInt64Buffer();

    object GetObject();

    object GetBoxedValue();

    object GetValueObject();

    long[] GetInt64Cache();

    object GetObjectRef();

    void SetDecimal(decimal value);

    void SetInt64(long value);

    void SetInt64(long value, bool flag);

    void SetDecimal(decimal value, bool flag);

    decimal GetDecimal();

    long GetInt64();
}

internal interface IAlphaSink
{
    void Flush();

    void Reset();
}

/// <summary>
/// Combines tree navigation (parent, children, depth, index) with layout and collection of render
/// items; both Collect overloads return IRenderItem lists, and the five-argument one also takes an
/// explicit node stack, key and parent.
/// </summary>
internal interface ILayoutNode : FormatOptions
{
    void Link(ILayoutNode node);

    ILayoutNode GetParent();

    void Detach();

    zgj GetContainer();

    bool IsEmpty();

    void SetVisible(bool visible);

    qkl Resolve(qkl item);

    void Replace(qkl item);

    int GetDepth();

    int GetIndex();

    bool IsRoot();

    bool IsLeaf();

    void Layout(IStack2<ListKey> stack, otr context);

    bool HasFlag(int flag);

    System.Collections.Generic.List<ILayoutNode> GetChildren();

    bool HasChildren();

    void AddChild(ILayoutNode child);

    void SetChildren(System.Collections.Generic.List<ILayoutNode> children);

    System.Collections.Generic.List<IRenderItem> Collect(otr context, int level);

    System.Collections.Generic.List<IRenderItem> Filter(System.Collections.Generic.List<IRenderItem> items, int level);

    int GetLevel();

    int GetCount();

    bool IsBlock();

    bool IsInline();

    bool IsFloating();

    ValueSource GetStyle();

    ListKey Split(ListKey key);

    void Clear();

    bool IsVisible();

    bool IsAbsolute();

    bool IsPositioned();

    System.Collections.Generic.List<IRenderItem> Collect(otr context, int level, System.Collections.Generic.Stack<ILayoutNode> stack, ListKey key, ILayoutNode parent);
}

internal interface IPairResolver
{
    System.Tuple<string, IStringList> Resolve(string name, hqe context);

    bool TryResolve(IStringList list, IFrameOwner owner);
}

/// <summary>
/// ReadChar takes an offset and Skip takes a count, so the interface keeps reading separate from
/// advancing.
/// </summary>
internal interface ICharReader
{
    bool IsEnd();

    char ReadChar(int offset);

    void Skip(int count);
}

/// <summary>
/// Outputs has only a getter, so callers cannot replace the list itself, while AddOutput adds one
/// data source at a time.
/// </summary>
internal interface IDataOutputHost
{
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Outputs
    {
        get;
    }

    void AddOutput(DraneZo.LowCode.IDataSource dataSource);
}

internal abstract class RenderBase
{
    public abstract void Process(vte context);
}

/// <summary>
/// Adds paired operations to IPathSink and IDisposable (Save and Restore, Push and Pop, Begin and
/// End, Open and Close, Lock and Unlock, Start and Finish), and matching them up is left to callers
/// and implementers; the transform stack can be read or replaced whole through GetStack and
/// SetStack.
/// </summary>
internal interface IDocumentState : IPathSink, System.IDisposable
{
    bool IsOpen();

    void SetOpen(bool open);

    IContentOperator GetContext();

    void SetContext(IContentOperator context);

    IBitmapSource GetTokens();

    bool IsTokenEnd();

    int GetPosition();

    int GetLength();

    void Begin();

    void SetDepth(int depth);

    void End();

    System.Collections.Generic.Stack<IAffineTransform> GetStack();

    void SetStack(System.Collections.Generic.Stack<IAffineTransform> stack);

    int GetDepth();

    ITextState GetCursor();

    wsv GetState();

    IPathBuilder GetSource();

    tvc GetDocument();

    ISessionContext GetMapper();

    void Save();

    void Restore();

    void Push();

    void Pop();

    void Flush();

    void Reset();

    void Close();

    void Open();

    void Commit();

    void Discard();

    void Clear();

    void SetDirty(bool dirty);

    void Start();

    void Finish();

    void Lock();

    void Unlock();

    /// <summary>
    /// SetMatrix takes six coefficients named a to f, the usual layout of a 2D affine transform
    /// with four linear terms and a two-value translation.
    /// </summary>
    void SetMatrix(float a, float b, float c, float d, float e, float f);

    void Identity();

    void Invalidate();

    void AddClip(IOptionalState clip);

    void ReplaceClip(IOptionalState clip);

    void ApplyClip(IOptionalState clip, IByteCursor cursor);

    void RemoveClip(IOptionalState clip);

    void BeginPath();

    void ClosePath();

    void MoveTo(float x, float y);

    /// <summary>
    /// CurveTo takes three coordinate pairs, while MoveTo and LineTo take one and RectTo takes a
    /// corner plus width and height.
    /// </summary>
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

    void LineTo(float x, float y);

    void RectTo(float x, float y, float width, float height);

    void DrawText(IMetricsSource2 metrics, zwg text);

    void Translate(float x, float y);

    void DrawImage(IBitmapSource image);

    void DrawImageWith(IBitmapSource image, IByteCursor cursor);

    void DrawShape(IRefreshable shape);

    void SetFont(string name);

    void EndDocument();
}

internal interface IFormatter
{
    string Format(object value, LengthContext context);
}

internal interface IContentSource
{
    amt GetBrush();

    bool IsTransparent();
}

internal interface IStyleSettings
{
    float GetOpacity();

    void SetOpacity(float value);

    float GetRotation();

    void SetRotation(float value);

    float GetScaleX();

    void SetScaleX(float value);

    System.Drawing.Color GetForeColor();

    void SetForeColor(System.Drawing.Color value);

    string GetFontName();

    void SetFontName(string value);

    zii GetBorder();

    void SetBorder(zii value);

    vfx GetFill();

    void SetFill(vfx value);

    float GetSpacing();

    void SetSpacing(float value);

    bool GetVisible();

    void SetVisible(bool value);

    utx GetTransform();

    void SetTransform(utx value);

    float GetLeading();

    void SetLeading(float value);

    string GetText();

    void SetText(string value);

    float GetSize();

    void SetSize(float value);

    ITypedResource GetStyle();

    void SetStyle(ITypedResource value);

    puc GetLine();

    void SetLine(puc value);

    float GetWidth();

    void SetWidth(float value);

    gcf GetShadow();

    void SetShadow(gcf value);

    yod GetGlow();

    void SetGlow(yod value);

    float GetBlur();

    void SetBlur(float value);

    float[] GetDashes();

    void SetDashes(float[] value);

    zmv GetGradient();

    void SetGradient(zmv value);

    float GetMiter();

    void SetMiter(float value);

    float GetHeight();

    void SetHeight(float value);

    ITypedResource GetStrokeStyle();

    void SetStrokeStyle(ITypedResource value);

    cny GetPattern();

    IMatrixTransform GetEffect();

    void SetEffect(IMatrixTransform value);

    void AddEffect(IMatrixTransform value);
}

/// <summary>
/// The TRegistrationType : T constraint lets only types assignable to T be named in InsteadOf,
/// Before and After, so a wrong type fails at compile time; OnTop and OnBottom take no type
/// argument.
/// </summary>
internal interface IRegistrationOrder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;

    void Before<TRegistrationType>() where TRegistrationType : T;

    void After<TRegistrationType>() where TRegistrationType : T;

    void OnTop();

    void OnBottom();
}

/// <summary>
/// Transform returns a long after writing the node; Reverse takes the node by ref, so it can
/// replace the caller's node variable rather than only fill in the existing object.
/// </summary>
internal interface IStreamTransform2
{
    long Transform(IBinaryWriter2 writer, IDocumentNode3 node);

    void Reverse(ITextStreamReader reader, ref IDocumentNode3 node);
}

internal interface IInt64ListSource
{
    System.Collections.Generic.List<long> GetList();
}

/// <summary>
/// Min, max and the current value are doubles, and the contract does not require Min to be at most
/// Max.
/// </summary>
internal interface IGeometryState
{
    void Initialize(ISettingsSource settings, IUnitConverter converter);

    void SetMin(double value);

    void SetMax(double value);

    double GetMin();

    double GetMax();

    double GetValue();
}

internal interface IMatrixSource
{
    pvr GetStart();

    pvr GetEnd();

    ktc GetControlA();

    ktc GetControlB();

    ktc GetAnchor();

    ktc GetHandle();

    int GetIndexA();

    int GetIndexB();

    int GetIndexC();

    int GetIndexD();
}

/// <summary>
/// SetProperty has an overload that adds a namespace URI, and GetNamespaceManager returns a
/// System.Xml.XmlNamespaceManager.
/// </summary>
internal interface IXmlContext
{
    string GetTitle();

    string GetSubject();

    IXmlNodeBinder GetEncoding();

    string GetAuthor();

    string GetKeywords();

    string GetCreator();

    string GetProducer();

    string GetLanguage();

    string GetVersion();

    string GetCustom();

    string GetRole();

    void SetProperty(string name, string value);

    void SetProperty(string name, string value, string namespaceUri);

    string ResolvePrefix(string prefix);

    string ResolveNamespace(string namespaceUri);

    System.Xml.XmlNamespaceManager GetNamespaceManager();
}

internal interface IElementLookup
{
    mjq Find(string id);
}

/// <summary>
/// Each member is an abstract override, so it re-declares a member inherited from vhv as abstract,
/// and every concrete subclass must implement it again, ToString included.
/// </summary>
internal abstract class TextNodeBase : vhv
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract override string GetLabel();

    public abstract override void Apply(IGraphicsState state);

    public abstract override int IndexOf(string value);

    public abstract override string ToString();
}
