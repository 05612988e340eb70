/// <summary>
/// Declares shared contracts for the rest of the program: mostly interfaces, plus enums, two
/// delegates, a few abstract bases and some field-only holder types. Apart from fields and enum
/// values, nothing here has a body, so no data or control moves through this file; all behaviour
/// and any call order belong to implementers. Several interfaces expose a value through an
/// overloaded pair of methods, one returning the value and one void overload taking it, instead of
/// a C# property. The holder classes and structs have no logic and start with their type's default
/// values.
/// </summary>
interface IHandleTable
{
    uint  Register(Glyph glyph);

    /// <summary>
    /// Both parameters are uint, so a call that swaps code and glyphId still compiles; the
    /// parameter order is the only guard.
    /// </summary>
    void  SetEntry(uint code, uint glyphId);

    Glyph  GetGlyph(uint glyphId);

    Glyph  FindEntry(uint code);

    /// <summary>
    /// Unlike the other members, this one takes a query object as well as the uint code, and it
    /// returns a Glyph rather than a handle number.
    /// </summary>
    Glyph  CreateEntry(GlyphQuery query, uint code);
}
interface IGraphicsState
{
    void  SetLineWidth(int width);

    bool  GetStrokeFlag();

    void  SetStrokeFlag(bool value);

    void  SetFillFlag(bool value);

    int  GetRenderMode();

    void  SetRenderMode(int mode);

    BaseDescriptorProvider  GetFont();

    void  SetFont(BaseDescriptorProvider font);

    int  GetFontSize();

    void  SetFontSize(int size);

    TransformMatrix  GetMatrix();

    void  SetMatrix(TransformMatrix matrix);

    void  SetDashArray(byte[] dashArray);

    /// <summary>
    /// Scale takes separate x and y floats, while line width and font size are set as int, so
    /// fractional widths or sizes cannot pass through this interface.
    /// </summary>
    void  SetScale(float scaleX, float scaleY);

    /// <summary>
    /// SaveState, RestoreState and ResetState take no arguments and return nothing, so any saved
    /// data lives only inside the implementer.
    /// </summary>
    void  SaveState();

    void  RestoreState();

    void  ResetState();

    /// <summary>
    /// The map and GetFontByIndex both use int keys, but nothing here says the index refers to the
    /// same key; only an implementation can tie them together.
    /// </summary>
    System.Collections.Generic.IDictionary<int, BaseDescriptorProvider>  GetFontMap();

    BaseDescriptorProvider  GetFontByIndex(int index);

    BaseDescriptorProvider  GetFontByMatrix(TransformMatrix matrix);

    ColorValue  ConvertColor(ColorValue color);
}
interface IRecordConverter
{
    RunProperties  ReadProperties(TokenReader3 reader);
}
interface IRecordReader
{
    BrushValue  ReadBrush(XmlReaderWrapper reader);
}
interface ITextSink
{
    void  Write(string text);
}
interface ITextSource2
{
    void  SetText(string text);

    string  GetText();
}
internal enum BrushCategory
{
    /// <summary>
    /// Values are implicit, from None = 0 to XObject = 4, so default(BrushCategory) is None.
    /// </summary>
    None,
    Font,
    Pattern,
    ExtGState,
    XObject
}
interface INodeLink
{
    INodeLink  GetParent();

    void  SetParent(INodeLink parent);

    INodeLink  GetNext();

    void  SetNext(INodeLink next);

    void  Attach(IDrawableVisitor visitor);
}
sealed class SettingsBag
{
    public string Name;

    /// <summary>
    /// This field has no initializer, so it is null on a new SettingsBag until a caller assigns a
    /// dictionary.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> Properties;
}
interface IValueHolder2
{
    object  GetPayload();

    /// <summary>
    /// Equals(object) is declared again here, so any class's inherited public Equals already
    /// satisfies this member unless the class overrides it.
    /// </summary>
    bool  Equals(object other);
}
sealed class KeyValuePair2
{
    /// <summary>
    /// KeyValuePair2 is a sealed class with mutable public fields, so it is shared by reference,
    /// unlike the System.Collections.Generic KeyValuePair struct.
    /// </summary>
    public string Key;

    public string Value;
}
/// <summary>
/// The result type comes before the input type, the reverse of System.Func, so Transformer&lt;int,
/// string&gt; maps a string to an int.
/// </summary>
delegate TResult Transformer<TResult,TInput>(TInput input);
interface IItemList
{
    int  GetCount();

    /// <summary>
    /// Writes can go through the indexer setter or through SetItem; the interface requires both and
    /// does not say how they relate.
    /// </summary>
    ListItem  this[int index] { get; set; }

    System.Collections.Generic.IEnumerable<ListItem>  GetItems();

    void  SetItem(int index, ListItem item);

    /// <summary>
    /// InsertRange takes the index first and then the items.
    /// </summary>
    void  InsertRange(int index, System.Collections.Generic.IEnumerable<ListItem> items);

    void  RemoveAt(int index);
}
struct Placement
{
    /// <summary>
    /// Placement is a struct, so assigning or passing it copies all three fields; by default Anchor
    /// holds its type's default, Scale is 0 and Index is 0.
    /// </summary>
    internal TextState2 Anchor;

    internal float Scale;

    internal int Index;
}
struct Metrics2
{
    public short Offset;

    /// <summary>
    /// As an sbyte, Adjustment holds only -128 to 127, and Offset as a short holds -32768 to 32767.
    /// </summary>
    public sbyte Adjustment;

    /// <summary>
    /// A default Metrics2 has IsSet false together with Offset 0 and Adjustment 0.
    /// </summary>
    public bool IsSet;
}
interface IInterpolator
{
    double  ScaleAndDivide2(double value, double scale, double divisor);
}
interface IObjectMapper
{
    Glyph  CreateGlyph(GlyphMetrics metrics);

    void  MapGlyph(Glyph glyph, uint code);

    void  MapGlyph(Glyph glyph, uint code, string text);
}
interface IDocumentElement
{
    void  SetResourceContext(ResourceContext2 context);

    ResourceContext2  GetResourceContext();

    void  SetHandle(DocumentHandle handle);

    DocumentHandle  GetHandle();

    void  ReleaseHandle(DocumentHandle handle);

    IElementAppender  GetAppender();

    ILocaleHandler  GetLocaleHandler();

    IVisitor3  GetVisitor();

    bool  IsReady();

    string  GetTitle();

    void  Begin();

    void  End();

    void  SetCulture(System.Globalization.CultureInfo culture);

    void  BeginPage();

    void  EndPage();

    void  BeginGroup();

    void  EndGroup();

    void  WriteText(string text);

    void  Reset();

    void  AddImage(int index, string name, string path, System.Drawing.SizeF size);

    void  Flush();

    void  Close();

    void  Clear();

    IMatrixTransformer  GetTransformer();

    void  PushTransform();

    void  PopTransform();

    void  Finish();

    void  SetTag(object tag);
}
interface IGenericProvider<T> : IBoundedCounter<T>
where T : class
{
    IFrameSink<T>  get_Target();

    void  SetTarget(IFrameSink<T> target);
}
internal enum Alignment
{
    /// <summary>
    /// Implicit values run Left = 0, Center = 1, Right = 2, Justified = 3, so default(Alignment) is
    /// Left.
    /// </summary>
    Left,
    Center,
    Right,
    Justified
}
interface IVisitor3
{
    void  Visit(NamedValueSource2 source);

    void  Visit(StyleRuleEntry rule);

    void  Visit(StyleSheetEntry sheet);

    void  Visit(ContentItem item);
}
internal enum BrushBase2
{
    /// <summary>
    /// Alternate is 1 and Winding takes 2 implicitly; no member is 0, so default(BrushBase2) is an
    /// unnamed value.
    /// </summary>
    Alternate = 1,
    Winding
}
interface IResourceStore
{
    NodeListBase  SelectNodes(string selector, Node3 context);

    Element6  SelectElement(string selector, Node3 context);

    bool  Matches(string selector, Element6 element);

    Element6  Closest(string selector, Element6 element);

    IReadyNotifier  GetNotifier(Element6 element);

    void  AddStyleSheet(ICssStyleSheet sheet, string media);
}
interface ILayoutSettings
{
    int  GetIndex();

    void  SetIndex(int value);

    int  GetOffset();

    void  SetOffset(int value);

    int  GetSize();

    void  SetSize(int value);

    int  GetVariant();

    void  SetVariant(int value);

    int  GetLevel();

    void  SetLevel(int value);

    string  GetFamilyName();

    void  SetFamilyName(string value);
}
interface IFactory2
{
    IXPathExpression  CreateObject(string expression, DocumentContext context, IXPathNamespaceResolver resolver);

    IXPathNamespaceResolver  CreateResolver(Node3 node);
}
interface IDocumentModel
{
    ITimeSource  GetTimeSource();

    IDictionaryMap  GetDictionary();

    /// <summary>
    /// The five rectangle getters share one return type and differ only by their numeric suffix.
    /// </summary>
    IRectangleNode  GetRectangle1();

    IRectangleNode  GetRectangle2();

    IRectangleNode  GetRectangle3();

    IRectangleNode  GetRectangle4();

    IRectangleNode  GetRectangle5();

    INamedNodeCollection  GetCollection1();

    PdfObject  GetRoot();

    INumericValue  GetNumber1();

    INamedNodeCollection  GetCollection2();

    Appearance  GetAppearance();

    IItemList3  GetEntries();

    INumericValue  GetNumber2();

    IObjectCollection  GetObjects();

    void  SetObjects(IObjectCollection objects);

    IItemList3  GetItemList();

    void  SetItemList(IItemList3 items);

    INamedNodeCollection  GetCollection3();

    Appearance  GetAttributes();

    INamedNodeCollection  GetCollection4();

    INumericValue  GetNumber3();

    ITextRange  GetTextRange();

    INumericValue  GetNumber4();

    INamedNodeCollection  GetCollection5();

    INamedValue  GetNamedValue();

    void  SetNamedValue(INamedValue value);

    INamedValue  GetDefaultValue();

    INamedNodeCollection  GetCollection6();

    INumericValue  GetNumber5();

    IItemList3  GetChildren();

    void  AddNode(IFlowNode node);

    void  AddNode(int index, IFlowNode node);

    /// <summary>
    /// SetSize can take two separate doubles or one SizeValue.
    /// </summary>
    void  SetSize(double width, double height);

    void  SetSize(SizeValue size);

    void  Update();

    void  Refresh();

    void  AddField(INodeContainer container, string name, DraneZo.Rectangle rectangle, bool visible);
}
interface IFontNode : IAttributeMap, INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string,PdfObject>>
{
    ITextRange  GetTextRange();

    IAttributeMap  GetAttributeMap();

    IFontNode  GetParentNode();

    IFontNode  GetNext();

    PdfObject  GetValue();

    INamedNodeCollection  GetChildCollection();

    INamedNodeCollection  GetDescendants();

    IItemList3  GetItems();

    INumericValue  GetNumber();
}
interface IConverter2
{
    OpenTypeTable  GetTable(OpenTypeTableKind kind);
}
interface IMapper<TKey,TValue> : IMapperBase, ICollectionLike, IPropertyAccessor
{
    Tolerance<TValue>  Map(TKey key);
}
abstract class ImageData : IImageInfo
{
    /// <summary>
    /// This public abstract Count also implements IImageInfo.Count, and ToBytes implements
    /// IImageInfo.ToBytes.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int  Count();

    public abstract byte[]  ToBytes();

    public abstract string  GetName(int index);

    public abstract void  Add(string name);

    /// <summary>
    /// Insert takes the name before the index, the opposite of IItemList.InsertRange, which takes
    /// the index first.
    /// </summary>
    public abstract void  Insert(string name, int index);

    public abstract void  RemoveAt(int index);

    /// <summary>
    /// The string indexer stands beside GetName(int); the abstract class does not say whether the
    /// two read the same entry.
    /// </summary>
    public abstract string  this[int index] { get; set; }

}
interface IBinaryData : IStreamSource2
{
    byte[]  GetBytes();
}
sealed class BinaryBlob
{
    /// <summary>
    /// Data has no initializer, so it is null until assigned.
    /// </summary>
    public byte[] Data;
}
interface IEventSink
{
    void  SetLength(string name, string value, IDocumentView view);

    void  RemoveLength(string name, string value, IDocumentView view);
}
interface IImageInfo
{
    int  Count();

    byte[]  ToBytes();
}
interface IObjectVisitor
{
    /// <summary>
    /// Each Visit overload is chosen at compile time from the argument's static type, so an
    /// implementer receives the overload matching the declared type at the call site.
    /// </summary>
    object  Visit(ExpressionNode node);

    object  Visit(CallNode node);

    object  Visit(LiteralNode node);

    object  Visit(IdentifierNode node);

    object  Visit(UnaryNode node);

    object  Visit(BlockNode node);

    object  Visit(ConditionalNode node);

    object  Visit(MemberAccessNode node);

    object  Visit(OperandPair node);

    object  Visit(ArrayNode node);

    object  Visit(OpeningFragmentNode node);

    object  Visit(ObjectNode node);

    object  Visit(FunctionNode node);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGFilterPrimitiveStandardAttributes")]
[Priority(PriorityLevel.High)]
interface ISvgPrimitiveAttributes
{
    /// <summary>
    /// Each DomName string pairs a get-only member with its name in the SVG filter-primitive DOM
    /// interface; the C# member names differ from those strings.
    /// </summary>
    [DomName("x")]
    LengthValue4  X3 { get; }

    [DomName("y")]
    LengthValue4  Y2 { get; }

    [DomName("width")]
    LengthValue4  Width2 { get; }

    [DomName("height")]
    LengthValue4  Height2 { get; }

    [DomName("result")]
    AnimatedString  Result2 { get; }
}
interface IPageContext2
{
    bool  Owns(ScriptObject obj);

    ArrayPrototype  GetArrayPrototype();

    StyleBinding  GetStyleBinding();

    ScriptPrototype  GetPrototype();

    ScriptFunction  GetFunction1();

    ScriptFunction  GetFunction2();

    ScriptPrototype2  GetPrototype2();

    ScriptPrototype3  GetPrototype3();

    NumberPrototype2  GetNumberPrototype();

    ScriptPrototype4  GetPrototype4();

    ScriptFunction  GetFunction3();

    ScriptFunction  GetFunction4();

    RegexMatchObject  GetRegexMatch();

    ScriptPrototype5  GetPrototype5();

    ScriptFunction  GetFunction5();

    ScriptFunction  GetFunction6();

    ScriptFunction  GetFunction7();

    BoundValue  GetBoundValue();

    IExecutionContext  GetExecutionContext();

    void  SetGlobalObject(ScriptGlobalObject globalObject);

    TypeDescriptor2  GetTypeDescriptor(System.Type type);
}
interface IObjectAccessor
{
    /// <summary>
    /// Every value here is typed object, so the compiler checks no argument or result type;
    /// mismatches show up only inside the implementation.
    /// </summary>
    object  Create(IBoxMetrics metrics);

    object  CloneObject(object value);

    object  Unwrap(object value);

    object  CreateEmpty();

    /// <summary>
    /// CreateFault takes a kind, a start and an end IBoxMetrics, and an error object, matching the
    /// start/end pair that SetMetrics also takes.
    /// </summary>
    object  CreateFault(ErrorKind kind, IBoxMetrics start, IBoxMetrics end, ErrorBase2 error);

    bool  IsValid(object value);

    void  Assign(object target, object value);

    object  Combine(object first, object second);

    object  GetValue(object value);

    int  GetKind(object value);

    /// <summary>
    /// With an argument whose static type is IBoxMetrics in first place, overload resolution picks
    /// this overload over Combine(object, object), because it is the more specific one.
    /// </summary>
    object  Combine(IBoxMetrics metrics, object value);

    object  Create(int kind, IBoxMetrics metrics);

    object  Create(int kind, IBoxMetrics metrics, string text);

    /// <summary>
    /// A call such as Create(kind, null) is ambiguous between this overload and Create(int,
    /// IBoxMetrics) and will not compile unless null is cast to one of the two types.
    /// </summary>
    object  Create(int kind, string text);

    int  GetFlags(object value);

    void  SetFlags(object value, int flags);

    string  GetName(object value);

    void  SetName(object value, string name);

    IBoxMetrics  GetMetrics(object value);

    void  SetMetrics(object value, IBoxMetrics start, IBoxMetrics end);

    int  GetLength(object value);

    int  GetCapacity(object value);

    object  GetItem(object value, int index);

    void  SetItem(object value, int index, object item);

    object  RemoveItem(object value, int index);

    int  GetCount(object value);

    object  GetFirst(object value);

    void  Append(object value, object item);

    int  GetIndex(object value);

    void  SetIndex(object value, int index);

    /// <summary>
    /// Splice takes a start and a count, plus the items as a single object.
    /// </summary>
    void  Splice(object value, int start, int count, object items);
}
interface ITextPlacement
{
    void  AddAnnotation(string text, System.Drawing.PointF location);

    void  AddPageBounds(int pageNumber, System.Drawing.RectangleF bounds);

    /// <summary>
    /// Results are grouped by an int key, each key holding a list of RectangleF.
    /// </summary>
    System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>>  PageBounds();
}
interface IPathMerger
{
    Value2  Merge(Value2 target, Value2[] sources);
}
interface IItemEnumerable : IIndexedSequence<ComparableValue>, System.Collections.Generic.IEnumerable<ComparableValue>
{
    /// <summary>
    /// All four accessors return ComparableValue, and IsOrdered is the only member here that
    /// reports on the sequence as a whole.
    /// </summary>
    ComparableValue  GetFirst();

    ComparableValue  GetLast();

    ComparableValue  GetMinimum();

    ComparableValue  GetMaximum();

    bool  IsOrdered();
}
interface IStyleSettings
{
    float  GetFontSize();

    void  SetFontSize(float value);

    float  GetCharSpacing();

    void  SetCharSpacing(float value);

    float  GetWordSpacing();

    void  SetWordSpacing(float value);

    System.Drawing.Color  GetColor();

    void  SetColor(System.Drawing.Color value);

    string  GetFontName();

    void  SetFontName(string value);

    FontReference  GetFont();

    void  SetFont(FontReference value);

    TextAlignmentKind  GetAlignment();

    void  SetAlignment(TextAlignmentKind value);

    float  GetLineSpacing();

    void  SetLineSpacing(float value);

    bool  GetUnderline();

    void  SetUnderline(bool value);

    TextDecoration  GetDecoration();

    void  SetDecoration(TextDecoration value);

    float  GetRise();

    void  SetRise(float value);

    string  GetLanguage();

    void  SetLanguage(string value);

    float  GetHorizontalScale();

    void  SetHorizontalScale(float value);

    ITypedObject  GetFillObject();

    void  SetFillObject(ITypedObject value);

    IDomInfo  GetDomInfo();

    void  SetDomInfo(IDomInfo value);

    float  GetRotation();

    void  SetRotation(float value);

    FontStyle3  GetFontStyle();

    void  SetFontStyle(FontStyle3 value);

    LineCapType  GetLineCap();

    void  SetLineCap(LineCapType value);

    float  GetDashPhase();

    void  SetDashPhase(float value);

    float[]  GetDashPattern();

    void  SetDashPattern(float[] value);

    LineJoinType  GetLineJoin();

    void  SetLineJoin(LineJoinType value);

    float  GetMiterLimit();

    void  SetMiterLimit(float value);

    float  GetLineWidth();

    void  SetLineWidth(float value);

    ITypedObject  GetStrokeObject();

    void  SetStrokeObject(ITypedObject value);

    /// <summary>
    /// GetState has no matching setter in this interface.
    /// </summary>
    StyleState  GetState();

    IMatrix  GetTransform();

    void  SetTransform(IMatrix value);

    /// <summary>
    /// SetTransform and ApplyTransform both take an IMatrix; they are separate members, and the
    /// interface does not say how they differ.
    /// </summary>
    void  ApplyTransform(IMatrix value);
}
internal enum BinaryOperator
{
    /// <summary>
    /// Values are implicit from Plus = 0 to NullishCoalescing = 24, so inserting or reordering a
    /// member changes the numbers of every member after it.
    /// </summary>
    Plus,
    Minus,
    Times,
    Divide,
    Modulo,
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    Less,
    LessOrEqual,
    StrictlyEqual,
    StrictlyNotEqual,
    BitwiseAnd,
    BitwiseOr,
    BitwiseXor,
    LeftShift,
    RightShift,
    UnsignedRightShift,
    InstanceOf,
    In,
    LogicalAnd,
    LogicalOr,
    Exponentiation,
    NullishCoalescing
}
interface IValueConverter2
{
    object  Convert(object value, System.Type targetType, System.IFormatProvider provider);

    /// <summary>
    /// As an out parameter, result must be assigned on every return path of an implementation,
    /// including when false is returned.
    /// </summary>
    bool  TryConvert(object value, System.Type targetType, System.IFormatProvider provider, out object result);
}
interface IByteWriter : IXmlReaderSink
{
    void  WriteBytes(int offset, byte[] data);
}
interface IObjectSink
{
    void  Put(object value);
}
interface IDocumentWriter2
{
    void  WriteValue(IBinaryStream stream, OperandValue value, INodeContainer container);

    void  WriteArray(IBinaryStream stream, OperandValue[] values, INodeContainer container);

    void  WriteBoolean(IBinaryStream stream, bool value);

    void  WriteDictionary(IBinaryStream stream, System.Collections.Generic.Dictionary<string,OperandValue> values, INodeContainer container);

    void  WriteInteger(IBinaryStream stream, int value);

    void  WriteName(IBinaryStream stream, string name);

    void  WriteNull(IBinaryStream stream);

    void  WriteReal(IBinaryStream stream, double value);

    void  WriteTextRun(IBinaryStream stream, TextRunInfo run, INodeContainer container);

    /// <summary>
    /// The return type is OperandValue?, so a caller must handle the case where no value is
    /// returned.
    /// </summary>
    OperandValue?  ReadValue(ITextReader reader);
}
interface ITimeSource : System.IDisposable
{
    System.DateTime  GetTime();

    void  SetTime(System.DateTime value);

    System.TimeSpan  GetInterval();

    void  SetInterval(System.TimeSpan value);

    ITextRange  GetTextRange();

    void  SetTextRange(ITextRange value);
}
/// <summary>
/// The predicate gets two long values and a string and returns a bool.
/// </summary>
delegate bool ComparePredicate(long first, long second, string text);
interface INameCodec
{
    /// <summary>
    /// Each key kind has a count method and an indexed getter: CountEntries with GetEntry(code,
    /// index), and CountCodes with GetCode(name, index); the single-argument overloads take no
    /// index.
    /// </summary>
    int  CountEntries(uint code);

    string  GetEntry(uint code, int index);

    string  GetEntry(uint code);

    uint  GetCode(string name, int index);

    int  CountCodes(string name);

    uint  GetCode(string name);
}
interface IViewerBinder
{
    void  SetViewer(DraneZo.Facades.PdfViewer viewer);
}
internal enum PropertyKey
{
    /// <summary>
    /// Values are implicit from X = 0 to LineHeightCorrection = 42, 43 members in all; Font and
    /// FontFace, like Right and RightMargin, are distinct members with different values.
    /// </summary>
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
interface IBorderSettings
{
    void  Finish();

    bool  StartRun(string text);

    /// <summary>
    /// StartRun can take a string or an x/y float pair; both overloads return bool.
    /// </summary>
    bool  StartRun(float x, float y);

    void  FinishLine();

    void  CopyStateFrom(IBorderSettings other);

    int  GetDepth();
}
abstract class AnnotationBase2 : MemberNode
{
    public abstract bool  IsVisible();

    public abstract PageInfo3  GetPageInfo();
}
interface INumericInfo
{
    short  Kind();

    int  Offset();

    int  Length();

    string  Label();

    int  Left();

    int  Top();

    IStringProvider  Style();
}
interface IRectangleFitter
{
    /// <summary>
    /// Both arguments are passed by ref, so an implementation can change the caller's location and
    /// size variables as well as returning a bool.
    /// </summary>
    bool  Fit(ref System.Drawing.PointF location, ref System.Drawing.SizeF size);
}
interface IRectangleNode : IItemList3, PdfObject, System.Collections.Generic.IEnumerable<PdfObject>, INodeContainer
{
    /// <summary>
    /// Each of the four names has a no-argument overload returning a double and a void overload
    /// taking one.
    /// </summary>
    double  Cyan();

    void  Cyan(double value);

    double  Magenta();

    void  Magenta(double value);

    double  Yellow();

    void  Yellow(double value);

    double  Black();

    void  Black(double value);
}
interface IStreamHolder
{
    System.IO.Stream  Stream();

    /// <summary>
    /// The same overload pattern is used here: Stream() returns the stream, and Stream(stream)
    /// takes one.
    /// </summary>
    void  Stream(System.IO.Stream stream);
}
interface IMessageQueue
{
    System.Collections.Generic.List<IResourceHolder>  GetItems();

    void  Enqueue(IResourceHolder item);
}
interface INodeOperation
{
    ColorValue6  Apply(ColorValue6 color);

    INodeOperation  Clone();
}
interface ILogSink : IBufferSink
{
    void  LogFormatted(object source, CacheKey3 format, CacheKey3 argument);

    void  LogError(object source, string message, System.Exception exception);

    void  LogMarked(object source, char marker, string message);

    void  LogInfo(object source, string message);

    void  LogDebug(object source, string message);
}

interface IStringListHolder
{
    string[]  GetStrings();

    string  GetText();
}
interface IBytesHolder
{
    byte[]  GetBytes();
}
interface IAnnotationNode : ITextRenderingState, IFlowNode, PdfObject, INodeContainer
{
    IStructuredNode  GetStructure();

    INumericValue  GetNumber();

    IItemList3  GetItems();

    IItemList3  GetReferences();

    IItemList3  GetChildren();

    ActionInfo  GetAction();

    void  SetAction(ActionInfo value);

    BorderInfo  GetBorder();

    void  SetBorder(BorderInfo value);

    AppearanceInfo  GetAppearanceInfo();
}
interface IStringBuilderFormatter
{
    string  Format(System.Text.StringBuilder builder);
}
enum SeverityLevel
{
    /// <summary>
    /// Values are explicit and start at 1, so default(SeverityLevel) is 0, which has no name.
    /// </summary>
    Low=1,
    Medium=2,
    High=3,
    Critical=4
}
interface IFieldNode : IFlowNode, PdfObject, INodeContainer
{
    IFieldNode[]  GetKids();

    IItemList3  GetItems();

    NamedValue4[]  GetValues();

    bool  IsTerminal();

    bool  IsReadOnly();

    bool  IsRequired();

    IFieldNode  GetParentField();

    IFieldNode  GetRoot();

    void  SetValue(PdfObject key, PdfObject value);

    System.Collections.Generic.List<NamedValue4>  GetValuesFor(PdfObject key);

    void  ClearValue(PdfObject key);
}
interface IImageCodec : IThemeHost
{
    /// <summary>
    /// Width, height and stride are passed apart from the byte data and the buffer object.
    /// </summary>
    IImageCodec  Create(int width, int height, IBufferOperations buffer, int stride, byte[] data);
}
interface IFlagHolder2
{
    void  SetMarked(bool value);

    bool  IsMarked();

    IFlagHolder2  Parent();

    void  Parent(IFlagHolder2 parent);
}
enum AssignmentOperator
{
    /// <summary>
    /// Every value is explicit, from 0 to 15, so reordering the lines leaves the numbers unchanged.
    /// </summary>
    Assign=0,
    PlusAssign=1,
    MinusAssign=2,
    TimesAssign=3,
    DivideAssign=4,
    ModuloAssign=5,
    BitwiseAndAssign=6,
    BitwiseOrAssign=7,
    BitwiseXorAssign=8,
    LeftShiftAssign=9,
    RightShiftAssign=10,
    UnsignedRightShiftAssign=11,
    ExponentiationAssign=12,
    NullishAssign=13,
    AndAssign=14,
    OrAssign=15
}
interface ITokenParser
{
    /// <summary>
    /// fontName is an out parameter, so an implementation must assign it before every return.
    /// </summary>
    FontObject  ResolveFont(IDictionaryMap resources, IFontDescriptor descriptor, bool embed, bool substitute, out string fontName);
}
interface IDoubleStackHolder
{
    System.Collections.Generic.Stack<double>  OperandStack();

    /// <summary>
    /// The stack is passed by reference, so the holder and its callers share one stack of doubles.
    /// </summary>
    void  OperandStack(System.Collections.Generic.Stack<double> stack);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSMarginRule")]
[Priority(PriorityLevel.High)]
interface ICssMarginRule : ICssRule
{
    /// <summary>
    /// Both members are get-only, and the DomName strings match the name and style attributes of
    /// the CSS margin-rule interface.
    /// </summary>
    [DomName("name")]
    string  Name { get; }

    [DomName("style")]
    ICssStyleDeclaration  Style { get; }
}
abstract class ResourceBase3 : FactoryBase
{
    public abstract bool  TryCollect(IDataRecord record);
}
interface IGenericTransform<T>
{
    IDistanceMetric<T>  GetData();

    /// <summary>
    /// ComputeScore returns a double for one ClusterLevel&lt;T&gt;, and GetData returns the
    /// IDistanceMetric&lt;T&gt; for the same T.
    /// </summary>
    double  ComputeScore(ClusterLevel<T> level);
}
