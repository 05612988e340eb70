/// <summary>
/// Declares, without a single method body, the contracts and plain value types that the library's
/// parts code against: interfaces for PDF objects and rendering, fonts, CSS and DOM rules, script
/// values, text processing, logging and layout, plus enums, delegates and field-only record types.
/// Implementers supply all behaviour; the two abstract classes leave every member abstract. Many
/// interfaces model a property as two overloads, a parameterless getter such as Busy() and a
/// one-argument setter such as Busy(bool), so reading and writing go through separate calls on the
/// same name. Builder-style interfaces return themselves from each call so that steps can be
/// chained.
/// </summary>
internal interface IPdfPageRenderer : IBoundsProvider, IStreamObject
{
    INumericValue GetPageCount();

    INumericValue DecodeParamsAlt();

    IImageProcessor ColorSpace();

    INumericValue Height();

    INamedValue Name();

    IFlagValue BitsPerComponent();

    IStreamObject Filter();

    IMutableNodeList AlternateData();

    IMutableNodeList SMask();

    IFlagValue RenderingIntent();

    IMutableNodeList DecodeArray();

    PdfStream ColorSpaceObject();

    INumericValue SoftMaskType();

    INamedValue Palette();

    INumericValue SMaskObject();

    ITextCursor Pattern();

    INamedValueMap ArrayValue();

    INamedValueMap ValuesArray();

    /// <summary>
    /// System.Drawing.Bitmap wraps a GDI+ image that is released by Dispose or finalization, so
    /// each bitmap returned here or by RenderStream and ToBitmap should be disposed once its holder
    /// is finished with it.
    /// </summary>
    System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageIndex, bool flag);

    System.Drawing.Bitmap RenderStream(int pageIndex, System.IO.Stream stream);

    bool IsDeviceGray();

    IImageDecoder GetDecoder();

    bool IsRgbJpeg();

    IStreamObject FilterEntry();

    System.Drawing.Bitmap ToBitmap();

    bool HasEntry(string key);
}

internal interface IResourceProvider5
{
    IStreamFilter2 Key();

    ByteCodec2 Value();
}

internal interface IStringResolver2
{
    IStringMatcher GetMatcher(string pattern);
}

internal interface IOutlineCollection
{
    void SetOperators(ContentOperatorList operators);

    /// <summary>
    /// The list is passed as a reference, so anything the implementer adds to it is visible to the
    /// caller after the call returns; the method returns nothing, so the list is the only way
    /// results come back.
    /// </summary>
    void CollectTrailingOperators(System.Collections.Generic.List<IContentWriter2> writers);

    /// <summary>
    /// Works on the caller's list the same way as CollectTrailingOperators: any removal the
    /// implementer makes changes the caller's list directly.
    /// </summary>
    void RemoveRemovedOperators(System.Collections.Generic.List<IContentWriter2> writers);

    /// <summary>
    /// GetCursor and SetCursor read and write one integer position, which lets a caller record the
    /// position before other calls and set it back afterwards.
    /// </summary>
    int GetCursor();

    void SetCursor(int cursor);
}

/// <summary>
/// Each of the document, XML writer and argument array has a Get and a Set method, and two boolean
/// queries report status without changing anything.
/// </summary>
internal interface IDocumentHolder
{
    DraneZo.Document GetDocument();

    void SetDocument(DraneZo.Document document);

    System.Xml.XmlTextWriter GetWriter();

    void SetWriter(System.Xml.XmlTextWriter writer);

    object[] GetArguments();

    void SetArguments(object[] arguments);

    bool IsValid();

    bool IsAttached();
}

/// <summary>
/// Extends IDisposable, so an engine can be held in a using block. It has two entry points that
/// both return text, one taking encoded bytes in a MemoryStream and one taking an already decoded
/// Image, each with an OcrLanguage.
/// </summary>
internal interface IOcrEngine : System.IDisposable
{
    string RecognizeText(System.IO.MemoryStream stream, DraneZo.Ocr.OcrLanguage language);

    string RecognizeImage(System.Drawing.Image image, DraneZo.Ocr.OcrLanguage language);
}

internal interface IFilterSettings
{
    GlyphTable2 BuildTable(bool first, bool second, bool third, bool fourth);

    void ResetRepeats();

    bool IsRepeating();

    bool HasFirstMarker();

    bool HasSecondMarker();

    void Apply(ResourceRegistry3 registry);

    bool CheckAlternatives(System.Collections.Generic.Dictionary<string, TreeNodeBase> alternatives);

    bool IsUnlimited();

    bool AllowsEmpty();
}

internal interface IPropertyBag3
{
    /// <summary>
    /// Keys and values are typed object, so any value type passed to Store or used as a key is
    /// boxed, and Retrieve hands back object, which the caller has to cast.
    /// </summary>
    object Retrieve(object key);

    void Store(object key, object value);

    IPageProvider GetParent();

    void SetParent(IPageProvider parent);
}

/// <summary>
/// Members get consecutive values from 0 (Plus) to 8 (Decrement), so default(UnaryOperator) is
/// Plus.
/// </summary>
internal enum UnaryOperator : int
{
    Plus,

    Minus,

    BitwiseNot,

    LogicalNot,

    Delete,

    Void,

    TypeOf,

    Increment,

    Decrement,
}

internal interface ISheetAccessor
{
    void SetReadOnly(bool value);

    int GetCount();

    /// <summary>
    /// IndexerName fixes the name under which other .NET languages see this indexer as a property;
    /// "Item" is the name C# uses when none is given.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ITextCatalog this[int index] { get; }

    ITextCatalog Find(string name);
}

internal interface ITextProcessor
{
    /// <summary>
    /// Because text is passed by ref, the implementer can assign a different string to the caller's
    /// variable, so callers should read the variable again after the call instead of relying on its
    /// earlier value.
    /// </summary>
    System.Collections.Generic.List<string> SplitArguments(ref string text, LayoutUtils.DelimiterPair delimiters);

    void ExpandLines(System.Collections.Generic.List<string> lines);

    string ProcessText(string text, string context);

    void RegisterNodeKeys();

    void RegisterResolver(string name, ResourceScope4 scope);

    string ResolveString(string value, string context);

    string ResolveName(string name, string context);

    string Name();

    void SetName(string name);

    /// <summary>
    /// This overload and the one below form a getter and setter pair on the same name; Busy,
    /// Flagged and LastUpdated further down follow the same pattern.
    /// </summary>
    StringCursor2 LineBuffer();

    void LineBuffer(StringCursor2 buffer);

    bool IsAtTopLevel();

    void SetSkipUnresolved(bool value);

    void SetEmitNodes(bool value);

    bool IsEmittingNodes();

    void SetEmitLinks(bool value);

    void SetEmitText(bool value);

    void SetSkipping(bool value);

    void ApplyFilter(SourceReference2 source);

    void ClearItems();

    System.Collections.Generic.IList<ParseResult> GetItems();

    void AddItem(ParseResult item);

    string GetDirectory();

    IObjectFactory GetFormatter();

    void LoadResource(string path, System.Collections.Generic.List<string> lines);

    bool Busy();

    void Busy(bool value);

    bool IsFlagged();

    void Flagged(bool value);

    System.DateTime LastUpdated();

    void LastUpdated(System.DateTime value);

    PropertyForwarder Renderer();
}

/// <summary>
/// Members are numbered 0 (Alignment) to 13 (SpaceBefore) in declaration order, so inserting a
/// member in the middle would renumber every later one.
/// </summary>
internal enum ParagraphPropertyKind : int
{
    Alignment,

    DefaultTabSize,

    IsEastAsianLineBreakAllowed,

    FontAlignment,

    IsHangingPunctuationAllowed,

    TextIdentation,

    IsLatinLineBreakAllowed,

    LeftMargin,

    RightMargin,

    RightToLeftFlowDirection,

    DefaultRunProperties,

    LineSpacing,

    SpaceAfter,

    SpaceBefore,
}

/// <summary>
/// Two entry points: Dispatch for callers that know T at compile time, and DispatchUntyped for
/// callers that hold only an object.
/// </summary>
internal interface IHandler3<T>
{
    void Dispatch(T item);

    void DispatchUntyped(object item);
}

internal interface IDrawingContext
{
    void AddLabelShape(string text, TextLayout6 layout, System.Drawing.PointF location, float size);

    void AddFilledPath(string path, IPaint fill, IPaint stroke);

    void AddImageShape(byte[] data, ImageFormat3 format, System.Drawing.RectangleF bounds, OptionalContext context);

    void RenderPage(PageLayout2 page);

    void AdvanceLayer();

    void InitializeDocument(DomDocument document);

    void FlushPendingState();

    void SaveDocument();

    void LoadImageResource(TextLayout6 layout);
}

/// <summary>
/// Each method takes the sender first. System.IO.FileNotFoundException derives from IOException, so
/// the same exception could be passed to LogFileNotFound or LogIoError, and which method is called
/// depends on the caller's choice.
/// </summary>
internal interface IExceptionLogger : Component2
{
    void LogFileNotFound(object sender, string path, System.IO.FileNotFoundException exception, IViewportInfo viewport);

    void LogLoadError(object sender, string path, System.Exception exception, IViewportInfo viewport);

    void LogIoError(object sender, string path, System.IO.IOException exception, IViewportInfo viewport);

    void LogException(object sender, System.Exception exception);

    void LogParseError(object sender, string path, System.Exception exception, IViewportInfo viewport);

    void LogContext(object sender, IViewportInfo viewport);

    void LogXmlError(object sender, System.Xml.XmlDocument document, string message, System.Exception exception);

    void LogXmlWarning(object sender, System.Xml.XmlDocument document, string message);

    void LogWarning(object sender, string message);

    void LogEvent(object sender);

    void LogMessage(object sender, string message);
}

internal interface Binder2 : IDocumentNode3
{
    ObservableItemList GetObservers();

    PdfElement GetLazyInner();

    string Label();

    void SetLabel(string label);
}

/// <summary>
/// A subclass must override OnPlaced, and the Placement3 it receives is typed with the same
/// GraphicsWrapper argument as the ListenerBase it derives from.
/// </summary>
internal abstract class ElementListener
: ListenerBase<GraphicsWrapper>
{
    public abstract void OnPlaced(Placement3<GraphicsWrapper> placement);
}

internal interface ISortedTableProvider
{
    /// <summary>
    /// A SortedDictionary created without a comparer keeps string keys in
    /// Comparer&lt;string&gt;.Default order, which is culture-sensitive, and its enumeration
    /// follows that order.
    /// </summary>
    System.Collections.Generic.SortedDictionary<string, FontWriter2.TableEntry> CreateSortedMap();

    ImageHeader3 GetHost();
}

/// <summary>
/// IsModified/SetModified and IsLinearized/SetLinearized are read/write flag pairs, and SecurityKey
/// has a matching SetSecurityKey.
/// </summary>
internal interface IAnnotationHost : DocumentContext
{
    IDocumentNode AcroForm();

    IChannelState SecurityKey();

    void SetSecurityKey(IChannelState key);

    IMutableNodeList Contents();

    INamedValueMap DocumentInfo();

    double Zoom();

    ITreeNavigator FontCache();

    IPropertyHolder Permissions();

    IWeighted Trailer();

    IChannelState SignatureKey();

    bool IsModified();

    void SetModified(bool value);

    bool HasXmpMetadata();

    bool HasFormFields();

    bool IsLinearized();

    void SetLinearized(bool value);
}

/// <summary>
/// The drawing calls take coordinate pairs of one, two or three points. Flatten takes a
/// System.Drawing GraphicsPath and returns a bool to report its outcome.
/// </summary>
internal interface IPathBuilder5
{
    void MoveTo(double x, double y);

    void LineTo(double x, double y);

    void QuadTo(double x1, double y1, double x2, double y2);

    void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);

    void ClosePath();

    void ResetPosition();

    bool Flatten(System.Drawing.Drawing2D.GraphicsPath path);
}

internal interface IObjectFactory
{
    EncodedText Create(object source, MessageEventArgs args);
}

internal interface IContentConverter
{
    ConvertedContent Resolve(INamedValueMap values);
}

internal interface ITagBinder
{
    void MarkEmpty(Position3 position, IntVector3 vector);

    void MarkStartEmpty(Position3 position, IntVector3 vector);

    void MarkEndEmpty(Position3 position, IntVector3 vector);
}

/// <summary>
/// The values give each corner two bits: value &amp; 1 is 1 for the top corners (TopLeft 1,
/// TopRight 3) and value &amp; 2 is 2 for the right corners (BottomRight 2, TopRight 3).
/// </summary>
internal enum Corner : int
{
    BottomLeft,

    TopLeft,

    BottomRight,

    TopRight,
}

/// <summary>
/// Numbering starts at 1, so the later members are 2 (Axial) to 7 (TenzorproductPatchMesh), and
/// default(ShadingType), which is 0, matches no member.
/// </summary>
internal enum ShadingType : int
{
    FunctionBased = 1,

    Axial,

    Radial,

    FeeFormGouraudShadedTriangleMesh,

    LatticeFormGouraudShadedTriangleMesh,

    CoonsPatchMesh,

    TenzorproductPatchMesh,
}

/// <summary>
/// Takes no arguments and returns nothing, so any data the callback needs has to come from captured
/// variables or its target object.
/// </summary>
internal delegate void ProcessAction();

internal interface IShapeTransformer
{
    Value2 ResolveNode(int index, Value2 value, ResolverNode node, ParseContext context);
}

/// <summary>
/// Each member except Empty is one bit, so members combine with |; for example Undefined | Null is
/// 3 and Object alone is 256. No member uses 1 &lt;&lt; 5 (32). Since Empty is 0,
/// HasFlag(JsValueType.Empty) returns true for every value.
/// </summary>
[System.Flags]
internal enum JsValueType : int
{
    Empty = 0,

    Undefined = 1 << 0,

    Null = 1 << 1,

    Boolean = 1 << 2,

    String = 1 << 3,

    Number = 1 << 4,

    Symbol = 1 << 6,

    BigInt = 1 << 7,

    Object = 1 << 8,
}

/// <summary>
/// Hands out LinkedListNode objects as well as items. A node belongs to exactly one LinkedList, and
/// its Next is null at the end of that list.
/// </summary>
internal interface ILinkedItemList : ItemMeta, IRangeComparer2, System.Collections.Generic.IEnumerable<IRecordReader>, System.Collections.IEnumerable
{
    IRecordReader NextItem();

    IRecordReader CurrentItem();

    System.Collections.Generic.LinkedListNode<IRecordReader> GetCurrentNode();

    IRecordReader PeekNext();

    System.Collections.Generic.LinkedListNode<IRecordReader> PeekNextNode();

    IRecordReader GetEndItem();

    void Flush();

    IRecordReader TakeNext();

    ILinkedItemList SplitAtMatch();

    void Clear();

    System.Collections.Generic.LinkedListNode<IRecordReader> FindNodeForward(IRecordReader item);
}

/// <summary>
/// GlyphCodes returns unsigned 32-bit codes, while FallbackNames maps signed int keys to names.
/// </summary>
internal interface IFontEncodingTable
{
    uint[] GlyphCodes();

    System.Collections.Generic.IDictionary<int, string> FallbackNames();
}

internal interface IValueHolder5<T>
: BindingKey
{
    T GetValue();

    void SetValue(T value);
}

/// <summary>
/// Buffer size and offset each have a Get and a Set method, so callers can update one without
/// touching the other.
/// </summary>
internal interface IIntPairAccessor
{
    int GetBufferSize();

    void SetBufferSize(int size);

    int GetOffset();

    void SetOffset(int offset);
}

internal interface IValueSource
{
	ReadOnlyItems Values { get; }
}

internal interface IResolver4<T>
: IResolverBase
{
    T Resolve(DocumentSession2 session, string name);
}

/// <summary>
/// Width() reads and Width(float) writes the same value. AddToPath takes the target path together
/// with an x, y position.
/// </summary>
internal interface IFloatSetting
{
    IByteCursor Source();

    float Width();

    void Width(float width);

    void AddToPath(IPathBuilder7 path, float x, float y);
}

internal interface ILocaleSettings
{
    string GetNewLine();

    void SetNewLine(string newLine);

    System.Globalization.CultureInfo GetFormatCulture();
}

/// <summary>
/// Children are added as XmpField objects but removed by name string, so removal does not need the
/// original object.
/// </summary>
internal interface IXmpMetadataField : IXmlNodeStore
{
    INamespaceResolver2 NamespaceContext();

    DraneZo.XmpFieldType FieldType();

    DraneZo.XmpField Field();

    DraneZo.XmpField[] ChildFields();

    bool HasChildFields();

    void AddChildField(DraneZo.XmpField field);

    void RemoveChildField(string name);
}

internal interface IConverterPair
{
    ResourceKey2 CreateResult(string name, NamedSet set);

    ExpressionBase2 CreateExpression(Context6 context, ResourceKey2 key);
}

/// <summary>
/// Scopes returns a Stack, so the last ILayoutBox pushed is the first one popped. The session is
/// IDisposable and can be held in a using block.
/// </summary>
internal interface IResourceSession : System.IDisposable
{
    IPrintSession Source();

    OrientKind Context();

    void Context(OrientKind context);

    bool IsReady();

    System.Collections.Generic.Stack<ILayoutBox> Scopes();
}

internal interface IEventSink5
{
    void Execute(OperandStack stack);
}

/// <summary>
/// Clone returns the same interface type, so a copy can stand in wherever the original is used.
/// Overrides is keyed by int.
/// </summary>
internal interface IFontMetrics3
{
    IFontMetrics3 Clone();

    string Text();

    int GlyphCount();

    bool Justify();

    IDocumentNode3 Format();

    double Ascent();

    bool ApplyShaping();

    System.Collections.Generic.Dictionary<int, CoordinatePair2> Overrides();

    double TotalWidth();

    double TotalOffset();

    IMatrix StartStyle();

    IMatrix EndStyle();

    TextRunLayout Layout();

    double Spacing();

    double Indent();

    GlyphSequence Glyphs();

    IColorSpace GetRun(int index);
}

/// <summary>
/// ReinterpretAs&lt;T&gt;() returns object, not T, so callers still have to cast the result; the
/// type argument only selects the conversion.
/// </summary>
internal interface IRetrievable : IPropertyAccessor, IAccessor
{
    object ReinterpretAs<T>();

    bool HasNext();
}

/// <summary>
/// ComVisible(true) allows COM clients to see this interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Scope(ElementKind.NodeList)]
internal interface IDocumentModel2
{
    TextBuffer GetInput();

    TextCursor GetCursor();

    SlotKey GetStatus();

    ObjectFactory9 GetRenderer();

    HostObject PushNode(VisitableNode2 node);

    System.Collections.Generic.IEnumerable<HostObject> GetNodes();

    HostObject PeekNode();

    void AddNode(HostObject node);

    /// <summary>
    /// The two Process overloads differ only in whether a HostObject is given, and the compiler
    /// picks between them from the argument count.
    /// </summary>
    void Process(HostObject node, IDelimiterRule rule);

    void Process(IDelimiterRule rule);

    System.Collections.Generic.IEnumerable<PageElementHandler> GetBlockParsers();

    System.Collections.Generic.IEnumerable<RenderNode> GetInlineParsers();
}

/// <summary>
/// The compiler chooses between the two Add overloads from the static type of the argument, not
/// from its type at run time.
/// </summary>
internal interface IOverloadSink
{
    void Add(CssStyleRule rule);

    void Add(ItemRecord record);
}

internal interface IStringMatcher
{
    bool IsMatch(string text, string pattern, string context, AnnotatedSequence sequence, int start, int length);
}

[System.Runtime.InteropServices.ComVisible(true), Scope(ElementKind.NodeList)]
internal interface IElementHost
{
    HtmlCollection Elements { get; }
}

internal interface IFactoryResolver
{
    ILayer GetLayer(FontTableKind kind);
}

internal interface IItemCollection3
{
    System.Collections.Generic.List<IItemHolder> Outputs();

    void AddOutput(IItemHolder output);
}

/// <summary>
/// Represents the type for the ending of line caps.
/// </summary>
internal enum LineCapStyle2
{
    /// <summary>
    /// Flat cap.
    /// </summary>
    Flat,
    /// <summary>
    /// Round cap.
    /// </summary>
    Round,
    /// <summary>
    /// Square cap.
    /// </summary>
    Square,
    /// <summary>
    /// Triangle cap.
    /// </summary>
    Triangle
}

/// <summary>
/// Combines four base contracts, including IDisposable, so an implementer has to provide all of
/// them plus the label and lock members.
/// </summary>
internal interface IInputSource2 : BlockBox, IContentWriter, IPropertySet, System.IDisposable
{
    string Label7();

    bool IsLocked2();

    void SetLocked(bool value);
}

internal interface IDiffReporter
{
    /// <summary>
    /// Takes the list and returns void, so the list itself is the only place a sorted result can
    /// appear.
    /// </summary>
    void Sort(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}

/// <summary>
/// The four corners each have a get/set pair of NumberPair values, and HasDefinedHandles reports
/// whether they hold anything.
/// </summary>
internal interface IEntryCollection2 : IHandleSet, IRectangleEnumerable<CssValue>, System.Collections.Generic.IEnumerable<CssValue>, System.Collections.IEnumerable
{
    NumberPair GetTopLeft();

    void SetTopLeft(NumberPair value);

    NumberPair GetTopRight();

    void SetTopRight(NumberPair value);

    NumberPair GetBottomLeft();

    void SetBottomLeft(NumberPair value);

    NumberPair GetBottomRight();

    void SetBottomRight(NumberPair value);

    bool HasDefinedHandles();
}

internal interface IItemSource
{
    System.Collections.Generic.IReadOnlyList<HyperlinkInfo> GetHyperlinks();
}

/// <summary>
/// A sealed class of public mutable fields, all starting at 0. As a reference type, one instance
/// can be shared, and a change made through any reference is seen by all of them. Length, Offset,
/// Size and Position are long, so they hold values above int.MaxValue (2,147,483,647), which Width,
/// Height and the other int fields cannot.
/// </summary>
internal sealed class ImageHeader5
{
    public int Version;

    public long Length;

    public int Flags;

    public long Offset;

    public long Size;

    public long Position;

    public long Capacity;

    public long Limit;

    public long Stride;

    public int Width;

    public int Height;

    public int Depth;

    public int Count;
}

/// <summary>
/// Copying this struct copies the Symbols reference, not the array, so two copies share the same
/// array elements. Symbols is null until it is assigned.
/// </summary>
internal struct CharBuffer3
{
    public char Symbol;

    public char[] Symbols;
}

/// <summary>
/// Two overloads register a builder by integer code or by string name; the argument type decides
/// which one runs.
/// </summary>
internal interface IHandlerRegistry
{
    void Register(int code, GlyphRunBuilder2 builder);

    void Register(string name, GlyphRunBuilder2 builder);
}

/// <summary>
/// Mutable int fields on a reference type, all 0 until set; as with ImageHeader5, changes are seen
/// by every holder of the same instance.
/// </summary>
internal sealed class LayoutMetrics6
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Spacing;

    public int Padding;

    public int Indent;

    public int Gap;
}

/// <summary>
/// The constraint makes the compiler reject any TRegistrationType that is not assignable to T.
/// </summary>
internal interface IRegistrationBuilder<T>
{
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}

internal interface IRetrievableSource : IPropertyAccessor, IAccessor
{
    object ConvertTo<T>();
}

/// <summary>
/// Duplicate returns the same interface type. GetSteps and SetSteps read and replace the list of
/// IChainable2 steps that Transform uses.
/// </summary>
internal interface IPathSegments
: IReceiver
{
    ColorValue9 Transform(DataSource source, IChainable2 step);

    IPathSegments Duplicate();

    System.Collections.Generic.List<IChainable2> GetSteps();

    void SetSteps(System.Collections.Generic.List<IChainable2> steps);
}

/// <summary>
/// Represents the public service for CustomEvent instance construction.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), BrowserApi, Scope(ElementKind.Prototype)]
internal interface IEventFactory
{
    /// <summary>
    /// Creates a new instance of a CustomEvent using the current document.
    /// </summary>
    /// <param name="name">The name of the underlying event.</param>
    /// <returns>The new event.</returns>
    [Tag("createEvent")]
    DomEvent CreateEvent(string name);
}

/// <summary>
/// MeasureScale and GetSlot each have a parameterless form and a form that takes an Argument2.
/// </summary>
internal interface ITimingValues
{
    double MeasureScale();

    double MeasureScale(Argument2 argument);

    int GetDefaultIndex();

    bool IsReady();

    int GetSlot();

    int GetSlot(Argument2 argument);

    void SetLevel(int level);

    int GetCount();
}

/// <summary>
/// Value() reads and Value(IStreamObject) replaces the held object, IsCached has the same overload
/// pair, and ObjectNumber with Generation form the object's two-part identity.
/// </summary>
internal interface IChannelState
: IStreamObject, DocumentContext
{
    IStreamObject Value();

    bool IsCached();

    void IsCached(bool value);

    RecordHeader6 GetXrefEntry();

    int ObjectNumber();

    int Generation();

    IStreamObject Resolve();

    void Value(IStreamObject value);

    bool IsDirty();

    void SetDirty(bool value);

    bool IsLoaded();

    long StartOffset();
}

/// <summary>
/// AcroForm() here returns IconProvider, while IAnnotationHost.AcroForm() returns IDocumentNode. A
/// class implementing both interfaces must implement at least one of them explicitly, because C#
/// methods cannot differ only by return type. Trailer() returns IWeighted in both, so one method
/// can satisfy both.
/// </summary>
internal interface IElementBase
: DocumentContext
{
    IconProvider AcroForm();

    IWeighted Trailer();
}

/// <summary>
/// Represents a single CSS keyframe rule.
/// </summary>
[Tag("CSSKeyframeRule"), System.Runtime.InteropServices.ComVisible(true), Scriptable, Scope(ElementKind.Prototype)]
internal interface ICssKeyframeRule
: ICssRule
{
    /// <summary>
    /// Gets the keyframe text of the given element.
    /// </summary>
    string KeyText { get; }

    /// <summary>
    /// Gets the declaration for the statement rule.
    /// </summary>
    ICssStyleDeclaration Style { get; }
}

/// <summary>
/// Like ImageHeader5, a mutable field record whose fields start at 0; Timestamp and Checksum are
/// long, and the size fields mix int and long.
/// </summary>
internal sealed class TableRecord4
{
    public int Version;

    public long Length;

    public int Flags;

    public int Type;

    public long Offset;

    public long Size;

    public int Width;

    public int Height;

    public int Depth;

    public long Timestamp;

    public int Count;

    public long Checksum;
}

/// <summary>
/// Has one Visit method per node type, so a double-dispatch walker calls the one that matches each
/// node.
/// </summary>
internal interface IVisitor8
{
    void VisitDocument(FileNode node);

    void VisitHyperlink(HyperlinkNode node);

    void VisitAutoLink(VisitableNode node);

    void VisitTable(ColumnGrid node);

    void VisitRawText(TreeNode14 node);
}

internal interface IRequestResolver
{
    ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 target);
}

internal interface IItemHolder
{
    /// <summary>
    /// Declared as an ordinary method, not a property, so callers invoke it with parentheses.
    /// </summary>
    NodeKind6 get_StreamKind();
}

/// <summary>
/// Receives the object and a System.Type and returns nothing.
/// </summary>
internal delegate void ValueTypeHandler(object tor, System.Type type);

/// <summary>
/// Both members are internal abstract, so only types in this assembly can override them. Filter
/// maps one stream to another.
/// </summary>
internal abstract class StreamFilter5
{
    internal abstract System.IO.Stream Filter(System.IO.Stream stream);

    internal abstract void Apply(StreamTableWriter writer);
}

internal interface IStateMachine3
{
    void Start();

    void Finish();

    void Reset();

    void ReleaseMemory();
}

internal interface IAnnotationBuilder
{
    SlideShowHost GetSelf();

    void Render(IGraphicsCanvas2 canvas);

    string BuildSummary();

    ByteBuffer CreateNodeFromEntry(IResourceSource entry);

    void InitializeFromEntry(IResourceSource entry);

    int GetItemCount();

    GridLayout3 GetItemAt(int index);
}

internal interface IGeometryContext
{
    void Layout(double width);

    void Render(IGeometryMeasure measure);

    Node5 GetLineUnion();

    void Justify();

    ComponentHost3 Settings();
}

/// <summary>
/// Represents a single CSS @counter-style rule.
/// </summary>
[Tag("CSSCounterStyleRule"), System.Runtime.InteropServices.ComVisible(true), Scriptable, Scope(ElementKind.Prototype)]
internal interface ICssCounterStyleRule
: ICssRule
{
    /// <summary>
    /// Gets the name of the given element.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the counter type of the given element.
    /// </summary>
    string CounterType { get; }

    /// <summary>
    /// Unlike its neighbours this member is a method, so callers invoke it instead of reading a
    /// property.
    /// </summary>
    string GetSystem();

    /// <summary>
    /// Gets the prefix of the given element.
    /// </summary>
    string Prefix { get; }

    /// <summary>
    /// Gets the suffix of the given element.
    /// </summary>
    string Suffix { get; }

    /// <summary>
    /// Gets the fallback of the given element.
    /// </summary>
    string Fallback { get; }
}

/// <summary>
/// Every method returns ITransformBuilder, which lets calls be chained in one expression, for
/// example SaveState().ConcatMatrix(1, 0, 0, 1, 10, 20).RestoreState().
/// </summary>
internal interface ITransformBuilder
: IPageFactory
{
    ITransformBuilder SaveState();

    ITransformBuilder RestoreState();

    ITransformBuilder ConcatMatrix(double a, double b, double c, double d, double e, double f);

    ITransformBuilder SetMiterLimitOp(double limit);

    ITransformBuilder SetGraphicsState(LineCapKind2 state);

    ITransformBuilder SetRenderingIntent(BrushInfo intent);

    ITransformBuilder SetFlatness(double flatness);

    /// <summary>
    /// Takes the dash lengths as an array and the starting phase as a separate number.
    /// </summary>
    ITransformBuilder SetDashPattern(double[] pattern, double phase);

    ITransformBuilder SetColorRendering(RenderingIntent2 intent);

    ITransformBuilder SetLineWidthOp(double width);

    ITransformBuilder SetNamedResource(string name);
}

internal interface ITextFormatter
{
    string Format(string text, bool flag);
}

internal interface IRenderer3
{
    DocumentNode2 Descriptor();

    IPaint Render(IResourceSession session, Canvas canvas, float scale, System.Threading.CancellationToken cancellationToken);
}

internal interface IExpressionEvaluator4
{
    object Invoke(ScriptFunction function, object[] arguments);

    object InvokeScript(IExpressionEvaluator4 evaluator, float scale, int count, float offset, string text, string font, string style, float size, bool flag);
}

/// <summary>
/// Represents the possible css units.
/// </summary>
internal enum CssUnit2 : int
{
    /// <summary>
    /// Em.
    /// </summary>
    Em = 1,
    /// <summary>
    /// Ex.
    /// </summary>
    Ex = 2,
    /// <summary>
    /// Ch.
    /// </summary>
    Ch = 3,
    /// <summary>
    /// Rem.
    /// </summary>
    Rem = 4,
    /// <summary>
    /// Vw.
    /// </summary>
    Vw = 5,
    /// <summary>
    /// Vh.
    /// </summary>
    Vh = 6,
    /// <summary>
    /// Vmin.
    /// </summary>
    Vmin = 7,
    /// <summary>
    /// Vmax.
    /// </summary>
    Vmax = 8,
    /// <summary>
    /// Cm.
    /// </summary>
    Cm = 9,
    /// <summary>
    /// Mm.
    /// </summary>
    Mm = 10,
    /// <summary>
    /// Quarter millimeter.
    /// </summary>
    Quarter = 11,
    /// <summary>
    /// Inch.
    /// </summary>
    Inch = 12,
    /// <summary>
    /// Pica.
    /// </summary>
    Pica = 13,
    /// <summary>
    /// Point.
    /// </summary>
    Point = 14,
    /// <summary>
    /// Pixel.
    /// </summary>
    Pixel = 15,
    /// <summary>
    /// Degree.
    /// </summary>
    Degree = 16,
    /// <summary>
    /// Grad.
    /// </summary>
    Grad = 17,
    /// <summary>
    /// Radian.
    /// </summary>
    Radian = 18,
    /// <summary>
    /// Turn.
    /// </summary>
    Turn = 19,
    /// <summary>
    /// Second.
    /// </summary>
    Second = 20,
    /// <summary>
    /// Millisecond.
    /// </summary>
    Millisecond = 21,
    /// <summary>
    /// Hertz.
    /// </summary>
    Hertz = 22,
    /// <summary>
    /// KiloHertz.
    /// </summary>
    KiloHertz = 23,
    /// <summary>
    /// Dpi.
    /// </summary>
    Dpi = 24,
    /// <summary>
    /// Dpcm.
    /// </summary>
    Dpcm = 25,
    /// <summary>
    /// Dppx.
    /// </summary>
    Dppx = 26,
    /// <summary>
    /// Percentage
    /// </summary>
    Percentage = 27
}

internal interface IDocumentContext2
{
    ITableBuilder GetTableBuilder();

    IListProvider GetListProvider();

    IFontCatalog GetFontCatalog();

    IStreamFactory GetStreamFactory();

    IRecordCollection GetRecords();

    IFilterProvider GetFilterProvider();
}

internal interface IFormatConverter
{
    /// <summary>
    /// Both overloads return a bool for their outcome: one takes individual arguments, the other a
    /// single options object.
    /// </summary>
    bool Initialize(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction action);

    bool Initialize(DraneZo.PdfFormatConversionOptions options);
}

internal interface IProvider2
{
    IIteratorSource GetIterator();
}

internal interface ISerializer3
{
    LayerGrid GetGrid();

    ReferencePair GetReference();

    bool CanRead();

    bool CanWrite();

    void Close();
}

/// <summary>
/// Receives a position and a length as long plus a string, and returns a yes/no answer for that
/// range.
/// </summary>
internal delegate bool RangePredicate(long pos, long length, string oper);

/// <summary>
/// The three fields take 2 + 2 + 4 = 8 bytes of data; default(FontTableHeader3) has all three set
/// to 0.
/// </summary>
internal struct FontTableHeader3
{
    public ushort MajorVersion;

    public ushort MinorVersion;

    public uint Checksum;
}

internal interface IAttributeResolver
{
    System.Collections.Generic.IEnumerable<Candidate> GetCandidates(System.Type type, object target);

    Candidate FindCandidate(System.Type type, object target, string name, bool flag);
}

/// <summary>
/// Derive has four overloads taking a size, a size and a style, a style, or a Matrix. The
/// System.Drawing Font and Matrix types it exposes are IDisposable.
/// </summary>
internal interface IFontDescriptor2
{
    System.Collections.Generic.Dictionary<string, IPointSample> Tables();

    string[] Aliases();

    string StyleName();

    int UnitsPerEm();

    string FamilyName();

    int GlyphCount();

    System.Drawing.Font NativeFont();

    float Size();

    System.Drawing.FontStyle Style();

    System.Drawing.Drawing2D.Matrix Transform();

    FontBase3 Clone();

    FontBase3 Derive(float size);

    FontBase3 Derive(float size, System.Drawing.FontStyle style);

    FontBase3 Derive(System.Drawing.FontStyle style);

    FontBase3 Derive(System.Drawing.Drawing2D.Matrix matrix);

    float GetCharWidth(char ch);

    System.Drawing.Drawing2D.GraphicsPath GetCharPath(char ch, float x, float y);
}

/// <summary>
/// Members are numbered 0 (NormalVertical) to 6 (ContinuousVertical), so
/// default(VerticalAlignment2) is NormalVertical.
/// </summary>
internal enum VerticalAlignment2 : int
{
    NormalVertical,

    Top,

    Cap,

    Half,

    Base,

    Bottom,

    ContinuousVertical
}

/// <summary>
/// Each member is a fixed 32-bit constant, so a value read from data matches a member only on exact
/// equality; any other int cast to this enum stays valid but has no name.
/// </summary>
internal enum WebpChunkType : int
{
    Lossy = 0x56503820,

    Lossless = 0x5650384C,

    Extended = 0x56503858,

    Anim = 0x414E494D,

    Anmf = 0x414E4D46,

    Alph = 0x414C5048,

    Xmp = 0x584D5020,

    Exif = 0x45584946,

    Iccp = 0x49434350,
}

/// <summary>
/// Several names share a value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, and BestCompression and Level9 are 9. ToString on a shared value returns just one
/// of its names, and which one is not specified.
/// </summary>
internal enum CompressionLevel4 : int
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
/// Extends IRequestResolver, so implementers provide Evaluate as well as CreateNode.
/// </summary>
internal interface IResolverWrapper
: IRequestResolver
{
    ArrayObject CreateNode(object source);
}
