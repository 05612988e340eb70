/*
 * Declares shared contracts for a document and drawing pipeline: content and graphics sinks,
 * resource lookup, element and shape factories, render sessions, cursors, visitors and value
 * writers, plus a few plain data holders, enums and delegates. No method body appears anywhere,
 * and every member of each abstract class here is abstract, so all behaviour is left to
 * implementers. The data classes are bare public fields with no validation. Some signatures link
 * the types: IGraphicsSink passes a GraphicsState through each call, IRenderSession returns a
 * handle that its Render overloads take back, INamedCollection returns an INumericSeries, and
 * IResourceLookup checks entries against an IDrawingStyle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;

/// <summary>
/// Each of the twelve members declared here takes the drawing target first and a GraphicsState
/// last, so an implementation can act on the state it is handed instead of keeping its own copy
/// between calls.
/// </summary>
internal interface IGraphicsSink : IContentSink {
    /// <summary>
    /// RestoreState is declared apart from its counterpart SaveState, and BeginGroup is paired with
    /// EndGroup by name only. The interface does not enforce that these calls are balanced, so any
    /// nesting rule belongs to the implementation or the caller.
    /// </summary>
    void RestoreState(object target, GraphicsState state);    

    void BeginGroup(object target, GraphicsState state);
    void EndGroup(object target, GraphicsState state);

    void ShowText(object target, string text, GraphicsState state);
    void ShowNamedResource(object target, string name, GraphicsState state);

    void SaveState(object target, GraphicsState state);
    void ClosePath(object target, GraphicsState state);

    /// <summary>
    /// The size is an int, so a fractional font size cannot pass through this member.
    /// </summary>
    void SetFont(object target, string fontName, int size, GraphicsState state);

    void SetNamedState(object target, string name, GraphicsState state);

    void SetNamedValue(object target, string name, int value, GraphicsState state);

    /// <summary>
    /// The properties argument is an untyped object, so any expected shape is settled between
    /// caller and implementer. The integer id comes alongside the tag.
    /// </summary>
    void BeginMarkedContent(object target, string tag, object properties, int id, GraphicsState state);

    void SetVisibility(object target, string name, bool visible, GraphicsState state);
}

/// <summary>
/// FindResource returns a Tuple whose Item1 is a string and whose Item2 is the ResourceEntry, so
/// one lookup yields both parts. IsCompatible then tests an entry against an IDrawingStyle.
/// </summary>
internal interface IResourceLookup {
    System.Tuple<string, ResourceEntry> FindResource(string name, ResourceKey key);
    bool IsCompatible(ResourceEntry entry, IDrawingStyle style);
}
/// <summary>
/// Four mutable float fields that are 0 on a new instance. Nothing here keeps them non-negative.
/// </summary>
internal sealed class Insets {
    internal float Left;
    internal float Top;
    internal float Right;
    internal float Bottom;
}
/// <summary>
/// Adds scale, offset, minimum and maximum as get/set pairs of doubles on top of the inherited
/// value, enumeration and serialization contracts. Nothing here requires the minimum to stay at or
/// below the maximum.
/// </summary>
internal interface INumericSeries : IValueContainer, IDataValue, IEnumerable<IDataValue>, IEnumerable, ISerializableItem {
    double GetScale();
    void SetScale(double scale);
    double GetOffset();
    void SetOffset(double offset);
    double GetMinimum();
    void SetMinimum(double minimum);
    double GetMaximum();
    void SetMaximum(double maximum);
}
/// <summary>
/// Advance takes a count and returns an int, GetCurrent reads the current value and SetCurrent
/// writes it. SetLimit, SetCapacity and GetTotal expose bounds without fixing how they relate to
/// each other.
/// </summary>
internal interface ICursor {
    void Reset();
    int Advance(int count);
    int GetCurrent();
    int GetNext();
    void SetCurrent(int value);
    void Clear();
    void SetLimit(int limit);
    void SetCapacity(int capacity);
    int GetTotal();
    string GetLabel();
}

/// <summary>
/// Transform maps one Stream to another, and ApplyOptions passes TransformOptions in. The
/// signatures leave open whether the returned stream wraps the input, so each subclass decides who
/// owns and closes each stream. Both members are internal abstract, so only code with access to
/// internals can override them.
/// </summary>
internal abstract class StreamFilter {
    internal abstract Stream Transform(Stream input);
    internal abstract void ApplyOptions(TransformOptions options);
}
/// <summary>
/// The struct constraint limits TValue to non-nullable value types. The three overloads write a
/// value bare, with one name/value property, or with an array of them.
/// </summary>
internal abstract class ValueWriter<TValue> : IValueWriter where TValue : struct {
    public abstract void WriteValue(TValue value);
    public abstract void WriteValue(TValue value, KeyValuePair<string, object> property);
    public abstract void WriteValue(TValue value, KeyValuePair<string, object>[] properties);
}
internal interface INameSetter {
    void SetName(string name);
}
/// <summary>
/// IsEnabled, GetTransform, GetFillBrush, GetSkew and GetAngle are read-only here. Flags, width,
/// height, opacity and rotation have get/set pairs.
/// </summary>
internal interface IShapeState {
    bool IsEnabled();
    Matrix2D GetTransform();
    IBrush GetFillBrush();
    uint GetFlags();
    void SetFlags(uint flags);
    double GetWidth();
    void SetWidth(double width);
    double GetHeight();
    void SetHeight(double height);
    double GetOpacity();
    void SetOpacity(double opacity);
    double GetRotation();
    void SetRotation(double rotation);
    double GetSkew();
    double GetAngle();
    /// <summary>
    /// Distance, Measure and Project take IColorValue arguments. The trigonometric, root and log
    /// members and Evaluate work on doubles, and handling of input such as a negative value to Sqrt
    /// or Log is up to the implementer.
    /// </summary>
    double Distance(IColorValue from, IColorValue to);
    double Measure(IColorValue value);
    Matrix2D Project(IColorValue value);
    double Sin(double value);
    double Cos(double value);
    double Tan(double value);
    double Sqrt(double value);
    double Log(double value);
    double Evaluate(string expression, double argument);
}
/// <summary>
/// Values follow declaration order from 0, so Alias is 0, Sequence is 3, and default(NodeKind) is
/// Alias. Reordering or inserting members changes any stored numeric value.
/// </summary>
internal enum NodeKind {
    Alias,
    Mapping,
    Scalar,
    Sequence,
}
/// <summary>
/// Data is null on a new instance. Assigning an existing array to it stores the reference, not a
/// copy.
/// </summary>
internal sealed class BinaryPayload {
    public byte[] Data;
}
/// <summary>
/// The SpecialName attribute marks GetResources to compilers and tools as a specially named member,
/// as property accessors are marked.
/// </summary>
internal abstract class ResourceOwner : IElementBase, IPageLike, IResourceOwner, ILogicalNode {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources GetResources();
}
/// <summary>
/// CreateInstance takes a name and returns one CreatedElement, while CreateInstances takes no name
/// and returns an ElementCollection of ContentElement. Each family has seven overloads. They accept
/// a ContentElement, an ElementDescriptor, a source string, or a source with a baseSource string.
/// Every form except the ContentElement one also has a variant that adds a LayoutContext.
/// </summary>
internal interface IElementFactory {
    CreatedElement CreateInstance(ContentElement element, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(ElementDescriptor descriptor, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(ElementDescriptor descriptor, LayoutContext layout, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(string source, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(string source, LayoutContext layout, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(string source, string baseSource, ResourceContext context, ElementOptions options, string name);
    CreatedElement CreateInstance(string source, string baseSource, LayoutContext layout, ResourceContext context, ElementOptions options, string name);
    ElementCollection<ContentElement> CreateInstances(ContentElement element, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(ElementDescriptor descriptor, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(ElementDescriptor descriptor, LayoutContext layout, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(string source, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(string source, LayoutContext layout, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(string source, string baseSource, ResourceContext context, ElementOptions options);
    ElementCollection<ContentElement> CreateInstances(string source, string baseSource, LayoutContext layout, ResourceContext context, ElementOptions options);
}
internal interface ITypeResolver {
    Type ResolveType(Type type, object context);
}
/// <summary>
/// Has the same shape as ValueWriter&lt;TValue&gt;: the same struct constraint and the same three
/// WriteValue overloads over IValueWriter. The two are unrelated classes, so an instance of one
/// cannot be cast to the other.
/// </summary>
internal abstract class ValueEmitter<TValue> : IValueWriter where TValue : struct {
    public abstract void WriteValue(TValue value);
    public abstract void WriteValue(TValue value, KeyValuePair<string, object> property);
    public abstract void WriteValue(TValue value, KeyValuePair<string, object>[] properties);
}
/// <summary>
/// BulletList is 0 and is the default value.
/// </summary>
internal enum ListKind {
    BulletList,
    NumberedList,
}
/// <summary>
/// There is one Visit overload per node type, nine in all, and every implementer must supply each
/// of them. Adding a node type means adding an overload here and in every implementer.
/// </summary>
internal interface IElementVisitor {
    void Visit(ParagraphNode node);
    void Visit(TableNode node);
    void Visit(ListNode node);
    void Visit(HeadingNode node);
    void Visit(LinkNode node);
    void Visit(CodeNode node);
    void Visit(QuoteNode node);
    void Visit(RuleNode node);
    void Visit(ImageNode node);
}
internal interface IFormatter<TValue> : IFormatterBase {
    string Format(TValue value, FormatOptions options);
}
/// <summary>
/// Most members are string getters. GetNestedMap returns a two-level mapping keyed by strings, and
/// GetEntry returns a mapping of that inner type for a single key.
/// </summary>
internal interface IDocumentInfo : INodeCollection, INode {
    IDocumentOwner GetOwner2();
    string GetName();
    string GetTitle();
    Mapping<string, Mapping<string, IDataValue>> GetNestedMap();
    string GetLocale();
    string GetDescription();
    string GetAuthor();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetVersion();
    Mapping<string, IDataValue> GetEntry(string key);
}
/// <summary>
/// GetSelector returns a function from any object to a sequence of strings.
/// </summary>
internal interface IValueSource {
    ValueProvider GetProvider();
    Func<object, IEnumerable<string>> GetSelector();
}
/// <summary>
/// SetSpacing takes an index with the spacing, so spacing is set per indexed slot rather than once.
/// </summary>
internal interface IStyleContainer {
    void SetIndent(int indent);
    void SetSpacing(int index, double spacing);
    void SetStyleName(string name);
    StyleSettings GetStyle();
}
internal interface IResolver2 : IContextual {
    ResolvedValue Resolve(object value);
}
/// <summary>
/// CreateBrush takes two points, (x0, y0) and (x1, y1), and a callback that turns a string into a
/// Color, so colors come from the caller's lookup.
/// </summary>
[TypeLibType(ComInterfaceKind.Dispatch)]
internal interface IColorMapper {
    GradientBrush CreateBrush(double x0, double y0, double x1, double y1, Func<string, Color> colorLookup);
}
/// <summary>
/// The int array itself is passed in and out, so caller and holder share one array unless the
/// implementer copies it.
/// </summary>
internal interface IIndexHolder {
    int[] GetIndices();
    void SetIndices(int[] indices);
}
/// <summary>
/// Horizontal is 0, Vertical is 1 and Both is 2. Without a Flags attribute, Both is its own value:
/// Horizontal | Vertical gives 1, which is Vertical, not Both.
/// </summary>
internal enum Orientation {
    Horizontal,
    Vertical,
    Both,
}
/// <summary>
/// Because it is marked Obsolete without a message, each use compiles with an obsolete warning.
/// </summary>
[ComVisible(true)]
[ObsoleteNotice]
[Obsolete]
[TypeLibType(ComInterfaceKind.Inspectable)]
internal interface IStyleOverrideProvider : IStyleProvider {
    [BindingName("getOverrideStyle")]
    StyleOverride GetOverrideStyle(IFieldSource field, string pseudoElement);
}
internal interface IPageRenderer {
    void RenderPage(DraneZo.Page page, PageOptions options);
}
/// <summary>
/// Process takes an ItemEnvelope of DocumentItem, the same type argument that ProcessorBase is
/// closed over.
/// </summary>
internal abstract class ItemProcessor : ProcessorBase<DocumentItem> {
    public abstract void Process(ItemEnvelope<DocumentItem> item);
}
/// <summary>
/// BeginRender returns an IDisposable that both Render overloads take as their first argument, so a
/// handle is obtained before rendering. Each Render accepts a CancellationToken, and the second
/// overload adds an IFieldSource array before the patterns.
/// </summary>
internal interface IRenderSession {
    IDisposable BeginRender();
    void Render(IDisposable session, RenderOptions options, CancellationToken cancellationToken, PatternBrush[] patterns);
    void Render(IDisposable session, RenderOptions options, CancellationToken cancellationToken, IFieldSource[] fields, PatternBrush[] patterns);
}
/// <summary>
/// Position is a long while Length and Offset are ints, so a position can go beyond int.MaxValue
/// (2,147,483,647) while Offset and Length stay within array index range.
/// </summary>
internal sealed class ChunkBuffer {
    public long Position;
    public int Length;
    public byte[] Buffer;
    public int Offset;
}
/// <summary>
/// C# requires each out argument to be assigned before returning, so level, size and style hold
/// some value even when the method returns false.
/// </summary>
internal interface IParagraphStyleReader {
    bool TryReadStyle(DraneZo.Text.MarkupParagraph paragraph, out int level, out double size, out DraneZo.Text.FontStyles style);
}
/// <summary>
/// Center is 0 and the default, and Right is 4.
/// </summary>
internal enum BoxAlignment {
    Center,
    Inset,
    Outset,
    Left,
    Right,
}
/// <summary>
/// Offers a string map, integer-keyed cells, named definitions, a definition list, list items, and
/// a single definition looked up by NameKey.
/// </summary>
internal interface IDefinitionCollection : INodeCollection, INode {
    Mapping<string, string> GetStringMap();
    Mapping<int, CellData> GetCells();
    Mapping<string, IDocumentInfo> GetNamedDefinitions();
    List<IDocumentInfo> GetDefinitions();
    List<ListItem> GetItems();
    IDocumentInfo GetDefinition(NameKey key);
}
/// <summary>
/// Holds one XmlNode through a getter and setter. Matches compares against another XmlNode, and the
/// comparison rule is left to the implementer.
/// </summary>
internal interface IXmlNodeHolder2 {
    XmlNode GetXmlNode();
    void SetXmlNode(XmlNode node);
    bool Matches(XmlNode node);
}
/// <summary>
/// The added setter is SetLimit2, a member separate from the inherited SetLimit(int). A second
/// SetLimit(int) declared here would hide the inherited one.
/// </summary>
internal interface ICursorSpan : ICursor {
    int GetOffset();
    void SetOffset(int offset);
    int GetLimit();
    void SetLimit2(int limit);
    int Translate(int position);
    string GetText(int start, int length);
}
/// <summary>
/// Both members map a LinkSource to a LinkTarget, and the caller chooses which one to call.
/// </summary>
internal interface ILinkResolver {
    LinkTarget ResolveInternal(LinkSource source);
    LinkTarget ResolveExternal(LinkSource source);
}
/// <summary>
/// The transform has only a getter, unlike brush, stroke, visibility and font. Clone returns an
/// IDrawingStyle, and whether the copy is deep or shallow is up to the implementer.
/// </summary>
internal interface IDrawingStyle : IPairedStore {
    BrushValue GetBrush();
    void SetBrush(BrushValue brush);
    TransformValue GetTransform();
    StrokeValue GetStroke();
    void SetStroke(StrokeValue stroke);
    bool IsVisible();
    void SetVisible(bool visible);
    FontValue GetFont();
    void SetFont(FontValue font);
    IDrawingStyle Clone();
}
/// <summary>
/// Values run from NON_JOINING = 0 to TRANSPARENT = 5 in declaration order. The names match the six
/// joining types of the Unicode character database.
/// </summary>
internal enum JoiningType {
    NON_JOINING,
    JOIN_CAUSING,
    DUAL_JOINING,
    LEFT_JOINING,
    RIGHT_JOINING,
    TRANSPARENT,
}
[ComVisible(true)]
[TypeLibType(ComInterfaceKind.Inspectable)]
internal interface IColorBorder {
    Color GetColor();
    void SetColor(Color color);
    float GetWidth();
    void SetWidth(float width);
}
/// <summary>
/// All three properties are get-only. Position and TotalSize are ints, so sizes above int.MaxValue
/// cannot be reported through them.
/// </summary>
internal abstract class BufferedInput : InputSourceBase {
    public abstract ByteSource Input {
        get;
    }

    public abstract int Position {
        get;
    }

    public abstract int TotalSize {
        get;
    }

}
/// <summary>
/// Most members are get/set pairs. SetFlags takes a BitVector32 with no matching getter, and
/// IsDirty, HasContent and GetItem are read-only. Clone returns object, so callers must cast the
/// result.
/// </summary>
internal interface IGraphicElement {
    void Reset();
    void Flush();
    bool IsDirty();
    void Invalidate();
    void Update();
    void Commit();
    object Clone();
    void CopyFrom(IGraphicElement source);
    BorderSpec GetBorder();
    void SetBorder(BorderSpec border);
    BorderSpec GetShadow();
    void SetShadow(BorderSpec shadow);
    FillSpec GetFill();
    void SetFill(FillSpec fill);
    CapStyle GetStartCap();
    void SetStartCap(CapStyle cap);
    DashPattern GetLineDash();
    void SetLineDash(DashPattern dash);
    Matrix3 GetMatrix();
    void SetMatrix(Matrix3 matrix);
    float GetLineWidth();
    void SetLineWidth(float width);
    PenStyle GetPen();
    void SetPen(PenStyle pen);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    ClipRegion GetClip();
    void SetClip(ClipRegion clip);
    int GetZOrder();
    void SetZOrder(int zOrder);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    CompositeMode GetCompositing();
    void SetCompositing(CompositeMode mode);
    TransformSettings GetTransformSettings();
    void SetTransformSettings(TransformSettings settings);
    int GetLayer();
    void SetLayer(int layer);
    bool IsHidden();
    void SetHidden(bool hidden);
    PointF GetOffset();
    void SetOffset(PointF offset);
    /// <summary>
    /// The dictionary is passed by reference, so whether the table is stored as given or copied is
    /// decided by the implementer.
    /// </summary>
    IDictionary<int, LayerEntry> GetLookupTable();
    void SetLookupTable(IDictionary<int, LayerEntry> table);
    ItemAccessor GetItem(int index);
    bool IsLocked();
    void SetLocked(bool locked);
    int GetIndex();
    void SetIndex(int index);
    AnchorPoint GetAnchor();
    void SetAnchor(AnchorPoint anchor);
    void Detach();
    CapStyle GetEndCap();
    void SetEndCap(CapStyle cap);
    MaskDefinition GetMask();
    void SetMask(MaskDefinition mask);
    float GetOpacity();
    void SetOpacity(float opacity);
    PointF GetAnchorPoint();
    void SetAnchorPoint(PointF point);
    PointF GetTargetPoint();
    void SetTargetPoint(PointF point);
    FilterEffect GetFilter();
    void SetFilter(FilterEffect filter);
    float GetScale();
    void SetScale(float scale);
    StyleDefinition GetStyle();
    void SetStyle(StyleDefinition style);
    EffectDefinition GetEffect();
    void SetEffect(EffectDefinition effect);
    PointF GetCenter();
    bool HasContent();
    void SetFlags(BitVector32 flags);
    void SetCenter(PointF center);
    TextStyle GetTextStyle();
    void SetTextStyle(TextStyle style);
    LinkDestination GetLinkDestination();
    void SetLinkDestination(LinkDestination destination);
    PathSegment GetPath();
    void SetPath(PathSegment path);
    PathSegment GetPathStart();
    void SetPathStart(PathSegment segment);
    PathSegment GetPathEnd();
    void SetPathEnd(PathSegment segment);
}
/// <summary>
/// CreateFrame takes either eight coordinates (four x, y points), six (three points), or a
/// PointValue array. CreatePath takes either a flat float array or a PointValue array.
/// </summary>
internal interface IShapeFactory {
    ImageObject LoadImage(float x, float y, float width, float height, FileInfo file);
    ImageObject LoadImage(float x, float y, float width, float height, byte[] data);
    FrameObject CreateFrame(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, VectorValue color);
    FrameObject CreateFrame(float x1, float y1, float x2, float y2, float x3, float y3, VectorValue color);
    PathObject CreatePath(VectorValue color, float[] coordinates);
    PathObject CreatePath(VectorValue color, PointValue[] points);
    TextLabel CreateText(string text, float x, float y);
    TextBlock CreateTextBlock(string text, VectorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextOptions options);
    TextRun CreateTextRun(string text, VectorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextRun CreateTextRun(IList<ShapeElement> elements, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextLine CreateTextLine(string text, VectorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextFrame CreateTextFrame(string text, VectorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextOptions options);
    GroupObject CreateGroup(ShapeElement[] elements);
    GroupObject CreateGroup(PointValue location, SizeF size, ShapeElement[] elements);
    SelectionObject CreateSelection(ShapeElement[] elements);
    PolygonObject CreatePolygon(float x, float y, ShapeElement[] elements);
    PolygonObject CreatePolygon(float x, float y, float width, float height, ShapeElement[] elements);
    CanvasObject CreateCanvas(VectorValue color, ShapeElement[] elements);
    ObjectCollection CreateCollection(ShapeElement[] elements);
    ShapeElement CreateElement(Type type);
    bool IsOfType(ShapeElement element, Type type);
    TextBlock CreateFont(string fontName, FontStyle fontStyle, float fontSize, float x, float y);
    VectorValue CreateRectangle(int x, int y, int width, int height);
    FontDescriptor CreateFontDescriptor(string fontName, float fontSize, FontStyle fontStyle);
    PointValue CreatePoint(float x, float y);
    VectorValue CreateVector(float x, float y, float z);
    FrameObject CreateFrame(PointValue[] points, VectorValue color);
    /// <summary>
    /// CreateColor has no alpha parameter. Opacity is applied separately through ApplyOpacity as a
    /// float.
    /// </summary>
    Color CreateColor(int red, int green, int blue);
    StyledValue ApplyOpacity(SourcePoint point, float opacity);
    SourcePoint ConvertPoint(SourceSpace space, VectorValue value);
}
/// <summary>
/// Member names follow the tokenizer states of the HTML standard. Values run from Data = 0 to
/// CharacterReferenceEndState = 73 in declaration order, so default(TokenizerState) is Data.
/// </summary>
internal enum TokenizerState {
    Data,
    TagOpen,
    TagName,
    SelfClosingStartTag,
    EndTagOpen,
    BeforeAttributeName,
    AttributeName,
    AfterAttributeName,
    BeforeAttributeValue,
    AttributeValueUnquoted,
    AttributeValueSingleQuoted,
    AttributeValueDoubleQuoted,
    AfterAttributeValueQuoted,
    BogusComment,
    MarkupDeclarationOpen,
    CommentStart,
    Comment,
    CommentStartDash,
    CommentEndDash,
    CommentEnd,
    CommentEndBang,
    Doctype,
    BeforeDoctypeName,
    DoctypeName,
    AfterDoctypeName,
    BogusDoctype,
    AfterDoctypePublicKeyword,
    BeforeDoctypePublicIdentifier,
    DoctypePublicIdentifierDoubleQuoted,
    DoctypePublicIdentifierSingleQuoted,
    AfterDoctypePublicIdentifier,
    BetweenDoctypePublicAndSystemIdentifiers,
    AfterDoctypeSystemKeyword,
    BeforeDoctypeSystemIdentifier,
    DoctypeSystemIdentifierDoubleQuoted,
    DoctypeSystemIdentifierSingleQuoted,
    AfterDoctypeSystemIdentifier,
    CdataSection,
    CdataSectionBracket,
    CdataSectionEnd,
    Rcdata,
    RcdataLessthanSign,
    RCDATAEndTagOpen,
    RCDATAEndTagName,
    ScriptData,
    ScriptDataLessthanSign,
    ScriptDataEndTagOpen,
    ScriptDataEndTagName,
    ScriptDataEscapeStart,
    ScriptDataEscapeStartDash,
    ScriptDataEscapedDashDash,
    ScriptDataEscaped,
    ScriptDataEscapedDash,
    ScriptDataEscapedLessthanSign,
    ScriptDataEscapedEndTagOpen,
    ScriptDataEscapedEndTagName,
    ScriptDataDoubleEscapeStart,
    ScriptDataDoubleEscaped,
    ScriptDataDoubleEscapedDash,
    ScriptDataDoubleEscapedDashDash,
    ScriptDataDoubleEscapedLessthanSign,
    ScriptDataDoubleEscapeEnd,
    Rawtext,
    PlainText,
    RawtextLessthanSign,
    RawtextEndTagOpen,
    RawtextEndTagName,
    CharacterReferenceState,
    NumericCharacterReferenceState,
    HexadecimalCharacterReferenceStartState,
    DecimalCharacterReferenceStartState,
    HexadecimalCharacterReferenceState,
    DecimalCharacterReferenceState,
    NumericCharacterReferenceEndState,
    CharacterReferenceEndState,
}
/// <summary>
/// The indexer has only a getter, so entries can be read by position or by enumeration but not
/// replaced through this interface.
/// </summary>
[ComVisible(true)]
[ObsoleteNotice]
[BindingName("FileList")]
[TypeLibType(ComInterfaceKind.Inspectable)]
internal interface IEntryCollection : IEnumerable<EntryItem>, IEnumerable {
    [BindingName("item")]
    EntryItem this[int index] {
        get;
    }
}
/// <summary>
/// The header, body and footer getters return three distinct node types, and GetSeries returns the
/// INumericSeries declared above.
/// </summary>
internal interface INamedCollection : INamedValue, IDataValue, ISerializableItem, IEnumerable<KeyValuePair<string, IDataValue>>, IEnumerable {
    HeaderNode GetHeader();
    BodyNode GetBody();
    FooterNode GetFooter();
    INumericSeries GetSeries();
    IFlagged GetFlags();
}
/// <summary>
/// Every value crosses this interface as object, so value types are boxed when passed in. Rank,
/// length, element and field accessors, plus CopyRange with a start and count, expose array-like
/// and record-like access.
/// </summary>
internal interface IObjectAccessor {
    object Create(DescriptorHandle descriptor);
    object Copy(object value);
    object Unwrap(object value);
    object CreateEmpty();
    object CreateFrom(ObjectSource source, DescriptorHandle descriptor, DescriptorHandle elementDescriptor, ValueFlags flags);
    bool IsNull(object value);
    void Assign(object target, object value);
    object Convert(object value, object targetType);
    object GetParent(object value);
    int GetHash(object value);
    object Convert(DescriptorHandle descriptor, object value);
    object Create(int kind, DescriptorHandle descriptor);
    object Create(int kind, DescriptorHandle descriptor, string name);
    object Create(int kind, string name);
    int GetKind(object value);
    void SetKind(object value, int kind);
    string GetName(object value);
    void SetName(object value, string name);
    DescriptorHandle GetDescriptor(object value);
    void SetDescriptors(object value, DescriptorHandle descriptor, DescriptorHandle elementDescriptor);
    int GetRank(object value);
    int GetLength(object value);
    object GetElement(object value, int index);
    void SetElement(object value, int index, object element);
    object GetField(object value, int index);
    int GetFieldCount(object value);
    object GetValue(object value);
    void SetValue(object target, object value);
    int GetFlags(object value);
    void SetFlags(object value, int flags);
    void CopyRange(object target, int start, int count, object source);
}
internal interface IScalarEvaluator {
    double Evaluate(ExpressionNode expression);
}
/// <summary>
/// Takes a start, an int array and a count, and returns an int. Nothing in the signature ties count
/// to values.Length.
/// </summary>
internal delegate int RangeCallback(int start, int[] values, int count);
/// <summary>
/// Execute is internal abstract, so only subclasses with access to internals can override it.
/// </summary>
internal abstract class PipelineStage : PipelineStageBase {
    internal abstract void Execute(PipelineContext context);
}
/// <summary>
/// Each Record member takes a ChangeRecord. GetSummary takes a start and an end int, and whether
/// the end is inclusive is up to the implementer.
/// </summary>
internal interface IChangeLog {
    void RecordAdded(ChangeRecord record);
    void RecordRemoved(ChangeRecord record);
    void RecordChanged(ChangeRecord record);
    void RecordMoved(ChangeRecord record);
    string GetSummary(int start, int end);
}
internal interface ILabeled {
    string GetLabel();
}
/// <summary>
/// TContext is inferred from both the handler and the context argument, so the two must agree on a
/// single type.
/// </summary>
internal interface IContextDispatcher {
    void Dispatch<TContext>(ContextSource source, ContextHandler<TContext> handler, TContext context);
}
internal interface IInitializable {
    void Initialize();
}
/// <summary>
/// Width and height are floats, columns, rows and depth are ints, and the unit is a string. Fits
/// takes a double.
/// </summary>
internal interface IDimensions {
    string GetUnit();
    float GetWidth();
    float GetHeight();
    int GetColumns();
    int GetRows();
    int GetDepth();
    bool Fits(double size);
}
internal delegate void MessageCallback(string message);
/// <summary>
/// The StringBuilder itself is passed, so an implementer can change its contents as well as read
/// them.
/// </summary>
internal interface ITextFormatter {
    string FormatText(StringBuilder builder);
}
internal interface IVisitable2 {
    void Accept(VisitNode node);
}
/// <summary>
/// DrawText places text at a PointF with a float size. DrawImage takes raw bytes together with
/// ImageData, bounds and options.
/// </summary>
internal interface IDrawingSurface {
    void DrawText(string text, FontHandle font, PointF location, float size);
    void DrawLine(string style, LinePoint start, LinePoint end);
    void DrawImage(byte[] data, ImageData image, RectangleF bounds, ImageOptions options);
    void DrawPath(PathData path);
    void BeginPage();
    void SetPattern(PatternBrush pattern);
    void EndPage();
    void SelectFont(FontHandle font);
}
/// <summary>
/// GetChildren returns a List, which a caller can modify directly unless the implementer returns a
/// copy.
/// </summary>
internal interface IChildContainer {
    List<ChildNode> GetChildren();
    void AddChild(ChildNode child);
}
internal interface IWriterProvider {
    TextWriter GetWriter();
}
internal interface IFlushable {
    void Flush();
}
internal interface ISourceProvider {
    DataSource GetSource();
}
/// <summary>
/// HasOutput is a bool query separate from GetOutput.
/// </summary>
internal interface IOutputProvider {
    OutputBuffer GetOutput();
    bool HasOutput();
}
internal interface IConverter2 {
    ConvertedValue Convert(ConvertSource source);
}
internal interface ISupportCheck {
    /// <summary>
    /// The feature is identified only by a bare int.
    /// </summary>
    bool IsSupported(int feature);
}
/// <summary>
/// Matches the signature of System.IServiceProvider.GetService but is a distinct interface, so an
/// IServiceProvider is not accepted in its place.
/// </summary>
internal interface IServiceLocator {
    object GetService(Type serviceType);
}
