/*
 * Declares contracts, enums and plain data holders with no behavior of their own. Every member is
 * an interface member, an abstract method, an enum value, a delegate signature or a public field,
 * so all logic lives in implementing types. Several interfaces and one enum are marked
 * ComVisible(true) and carry ScriptName strings that match CSS and DOM object-model names, such as
 * CSSMediaRule with media, cssRules, insertRule and deleteRule, or ChildNode with remove. Other
 * contracts cover a drawing factory, a graphics state built from paired begin/end and save/restore
 * calls, per-property style accessors, and indexed tree nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Joins the collection, node and extended-node contracts with enumeration as string-keyed node
/// pairs, so callers can walk entries by name. Fonts, ExtGState attributes and a profile store also
/// have their own getters.
/// </summary>
interface IResourceDictionary2 : IDomCollection, IDomNode, IExtendedNode, IEnumerable<KeyValuePair<String, IDomNode>> { IRange2 GetFonts(); IAttributeMap2 GetExtGStates(); IProfileStore GetProfileStore(); }
/// <summary>
/// position is passed by ref, so a matcher can move the caller's cursor. The Boolean result reports
/// whether a match occurred.
/// </summary>
interface ITokenMatcher { bool TryMatch(yia input, ref Int32 position); }
/// <summary>
/// Negate, Reciprocal, Abs and Copy each return an IValueNode, so calls can be chained. Conversions
/// cover Int16, Int32 and Single, plus three text forms: raw, display and JSON.
/// </summary>
interface IValueNode { short ToInt16(); IValueNode Negate(); IValueNode Reciprocal(); IValueNode Abs(); Int32 ToInt32(); Single ToSingle(); String ToRawText(); String ToDisplayText(); IValueNode Copy(); String ToJson(); }
/// <summary>
/// Exposed to COM under the CSSOM name CSSMediaRule. Extends ICssRule with the rule's media list
/// and its nested rule list.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSMediaRule")]
[ComInterfaceType(ComponentPriority.Publics)]
interface ICssMediaRule : ICssRule
{
    [ScriptName("media")]
    IStringList Media { get; }
    [ScriptName("cssRules")]
    aaql CssRules { get; }
    /// <summary>
    /// Indices are long. insertRule mirrors the CSSOM method of that name, which returns the index
    /// of the inserted rule.
    /// </summary>
    [ScriptName("insertRule")] long InsertRule(string rule, long index);
    [ScriptName("deleteRule")] void DeleteRule(long index);
}
/// <summary>
/// Marked Stable. Exposes one style declaration under the script name style.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.Publics)]
interface IHasStyle
{
    [ScriptName("style")]
    ICssStyleDeclaration2 Style { get; }
}
/// <summary>
/// GetSourceLookup returns a function from an object to a string sequence rather than the strings
/// themselves, so the caller decides when to run it and on which object.
/// </summary>
interface IFieldResolver { csi GetContext(); global::System.Func<Object, global::System.Collections.Generic.IEnumerable<String>> GetSourceLookup(); }
/// <summary>
/// T is contravariant (in), so a metric written for a base type can be used where a metric for a
/// derived type is expected.
/// </summary>
interface IDistanceMetric<in T> { Double Measure(T first, T second); }
/// <summary>
/// Members take the implicit values 0 to 5 in declaration order, with UNKNOWN as 0, so a
/// default-initialized field reads as unknown. Each ScriptName repeats the member's own name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("SVGRenderingIntent")]
[ComInterfaceType(ComponentPriority.Publics)]
enum SvgRenderingIntent
{
    [ScriptName("RENDERING_INTENT_UNKNOWN")]
    RENDERING_INTENT_UNKNOWN,
    [ScriptName("RENDERING_INTENT_AUTO")]
    RENDERING_INTENT_AUTO,
    [ScriptName("RENDERING_INTENT_PERCEPTUAL")]
    RENDERING_INTENT_PERCEPTUAL,
    [ScriptName("RENDERING_INTENT_RELATIVE_COLORIMETRIC")]
    RENDERING_INTENT_RELATIVE_COLORIMETRIC,
    [ScriptName("RENDERING_INTENT_SATURATION")]
    RENDERING_INTENT_SATURATION,
    [ScriptName("RENDERING_INTENT_ABSOLUTE_COLORIMETRIC")]
    RENDERING_INTENT_ABSOLUTE_COLORIMETRIC,
}
interface IImageEncoder { byte[] Encode(ArchiveEntry entry); }
/// <summary>
/// Takes an error context, the raw value and a name, and yields a ConvertInput.
/// IResolver2.TryResolve takes the same context and value and returns its ConvertInput through an
/// out parameter instead.
/// </summary>
delegate ConvertInput ValueCallback(IErrorContext context, object value, String name);
/// <summary>
/// Factory for images, polygons, gradients, text, groups, strokes, clips, points, colors, pens and
/// fills. Most overloads differ only in how geometry or content is supplied.
/// </summary>
interface IDrawingFactory
{
    /// <summary>
    /// Both CreateImage overloads take the same placement rectangle. The source comes either as a
    /// FileInfo or as raw bytes.
    /// </summary>
    dbf CreateImage(Single x, Single y, Single width, Single height, global::System.IO.FileInfo file);
    dbf CreateImage(Single x, Single y, Single width, Single height, byte[] data);
    /// <summary>
    /// Corners arrive as consecutive x,y pairs, so x1,y1 is the first vertex. The four-corner and
    /// three-corner overloads both take a DrawingSurface, as does the PathPoint-array overload
    /// further down.
    /// </summary>
    bpd CreatePolygon(Single x1, Single y1, Single x2, Single y2, Single x3, Single y3, Single x4, Single y4, DrawingSurface surface);
    bpd CreatePolygon(Single x1, Single y1, Single x2, Single y2, Single x3, Single y3, DrawingSurface surface);
    /// <summary>
    /// Gradient stops are given either as Single positions or as PathPoint values.
    /// </summary>
    PolylinePath CreateGradient(DrawingSurface surface, Single[] positions);
    PolylinePath CreateGradient(DrawingSurface surface, PathPoint[] points);
    kxi CreateLabel(String text, Single x, Single y);
    /// <summary>
    /// LayoutText and CreateTextBlock take the same text, surface, position and font arguments as
    /// CreateTextRun, plus an options value of type gys.
    /// </summary>
    mtn LayoutText(String text, DrawingSurface surface, Single x, Single y, String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize, gys options);
    vyg CreateTextRun(String text, DrawingSurface surface, Single x, Single y, String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize);
    /// <summary>
    /// This overload takes existing shapes in place of a string and a surface.
    /// </summary>
    vyg CreateTextRun(global::System.Collections.Generic.IList<ShapeBase> shapes, Single x, Single y, String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize);
    sna CreateTextSpan(String text, DrawingSurface surface, Single x, Single y, String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize);
    kwn CreateTextBlock(String text, DrawingSurface surface, Single x, Single y, String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize, gys options);
    gco CreateGroup(ShapeBase[] shapes);
    /// <summary>
    /// Adds an origin point and a SizeF to the plain shape-array overload.
    /// </summary>
    gco CreateGroup(PathPoint origin, global::System.Drawing.SizeF size, ShapeBase[] shapes);
    kqo CreateSequence(ShapeBase[] shapes);
    lyi CreateCurve(Single x, Single y, ShapeBase[] shapes);
    lyi CreateCurve(Single x1, Single y1, Single x2, Single y2, ShapeBase[] shapes);
    lsc CreateStroke(DrawingSurface surface, ShapeBase[] shapes);
    xzq CreateClip(ShapeBase[] shapes);
    /// <summary>
    /// Shape kinds are selected at run time by System.Type. IsMatch tests a shape against such a
    /// type.
    /// </summary>
    ShapeBase CreateShape(global::System.Type shapeType);
    Boolean IsMatch(ShapeBase shape, global::System.Type shapeType);
    mtn CreateTextStyle(String fontName, global::System.Drawing.FontStyle fontStyle, Single fontSize, Single x, Single y);
    /// <summary>
    /// Takes Int32 coordinates, while most other factory methods take Single. Both this method and
    /// CreateMatrix return a DrawingSurface.
    /// </summary>
    DrawingSurface CreateRectangle(Int32 x, Int32 y, Int32 width, Int32 height);
    aaez CreateFontFace(String fontName, Single fontSize, global::System.Drawing.FontStyle fontStyle);
    PathPoint CreatePoint(Single x, Single y);
    DrawingSurface CreateMatrix(Single a, Single b, Single c);
    bpd CreatePolygon(PathPoint[] points, DrawingSurface surface);
    global::System.Drawing.Color CreateColor(Int32 red, Int32 green, Int32 blue);
    /// <summary>
    /// A pen is built from a wcq fill and a width. CreateFill is one way to obtain that fill, from
    /// a FillKind and a surface.
    /// </summary>
    otf CreatePen(wcq fill, Single width);
    wcq CreateFill(FillKind kind, DrawingSurface surface);
}
/// <summary>
/// Members take the implicit values 0 to 8, from Plus as 0 to Decrement as 8. Delete, Void and
/// TypeOf name keyword operators rather than symbols.
/// </summary>
enum UnaryOperatorKind
{
    Plus,
    Minus,
    BitwiseNot,
    LogicalNot,
    Delete,
    Void,
    TypeOf,
    Increment,
    Decrement
}
/// <summary>
/// Predicate over jzg expressions. ValueConverter.Join also takes jzg operands.
/// </summary>
abstract class ExpressionFilter { public abstract Boolean Matches(jzg expression); }
/// <summary>
/// COM-visible and disposable. Scale is read and written through GetScale and SetScale, bounds come
/// back as a RectangleF, and the palette as a Color array.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.Publics)]
interface IRenderSurface : IRenderable, IMatrixBase, IDisposable { byte[] GetBytes(); Single GetScale(); void SetScale(Single scale); global::System.Drawing.RectangleF GetBounds(); global::System.Drawing.Color[] GetPalette(); }
/// <summary>
/// Reports whether the clip encloses any area, together with its bounding box.
/// </summary>
interface IClipShape
{
    Boolean HasArea();
    global::System.Drawing.RectangleF GetBoundingBox();
}
interface IRewriter { IndexEntry Rewrite(Int32 position, IndexEntry entry, dua source, ChangeInfo change); }
/// <summary>
/// Indent has two overloads, one with an explicit amount and one without. IIndentedWriter extends
/// this contract with counts, depth and per-index line formatting.
/// </summary>
interface IIndentationState
{
    void Reset();
    Int32 GetIndentWidth(Int32 level);
    Int32 GetCurrentIndent();
    Int32 GetMaxIndent();
    void Indent(Int32 amount);
    void Indent();
    void SetSpacing(Int32 spacing);
    void SetTabSize(Int32 size);
    Int32 GetTabCount();
    String GetIndentText();
}
/// <summary>
/// CreateInstance and CreateMap are generic but return Object, so callers cast the result. IsValid,
/// IsReady and Initialize are all keyed by the same Int32 id.
/// </summary>
interface IObjectFactory : IScriptHost, hrc { Object CreateInstance<T>(); Object CreateMap<TKey, TValue>(); Int32 ComputeSize(Int32 count); Boolean IsValid(Int32 id); Boolean IsReady(Int32 id); void Initialize(Int32 id); Object GetState(); }
/// <summary>
/// Extends IBlob with a name and an Int64 LastModified value.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.Publics)]
interface IFileEntry : IBlob { String Name { get; } Int64 LastModified { get; } }
/// <summary>
/// Several calls come in pairs: Save/Restore, BeginText/EndText, BeginPath with ClosePath/EndPath,
/// and PushGraphicsState/PopGraphicsState. Paint is exposed both as a map keyed by Int32 and as a
/// Stack.
/// </summary>
interface IGraphicsState
{
    nir GetFillColor();
    Boolean HasOperator(ISearchable source);
    void SetScaleFactor(Single factor, Boolean apply);
    void SetTextScale(Single scale, Boolean apply);
    void Save();
    void Restore();
    void BeginText();
    void EndText();
    void BeginPath();
    void ClosePath();
    void Stroke();
    void Fill();
    void FillAndStroke();
    void ApplyClip();
    void EndPath();
    void SetLineCap(Int32 lineCap);
    void SetLineJoin(Int32 lineJoin);
    void SetDashed(Boolean dashed);
    ITextStyler GetFont();
    /// <summary>
    /// The encoder and text-encoding accessors take a Boolean named current. Separate default and
    /// current encoder accessors follow.
    /// </summary>
    ColorRef GetEncoder(Boolean current);
    void SetEncoder(ColorRef encoder, Boolean current);
    global::System.Text.Encoding GetTextEncoding(Boolean current);
    void SetTextEncoding(global::System.Text.Encoding encoding, Boolean current);
    ColorRef GetDefaultEncoder();
    void SetDefaultEncoder(ColorRef encoder);
    ColorRef GetCurrentEncoder();
    void SetCurrentEncoder(ColorRef encoder);
    Boolean IsEncodingSet();
    sad GetPaint();
    void SetPaint(sad paint);
    void SetCharSpacing(Int32 spacing);
    void SetWordSpacing(Int32 spacing);
    void PushGraphicsState();
    void PopGraphicsState();
    global::System.Collections.Generic.IDictionary<Int32, sad> GetPaintMap();
    global::System.Collections.Generic.Stack<sad> GetPaintStack();
    void SetRenderMode(Int32 mode);
    Int32 GetRenderMode();
    void SetHorizontalScale(Int32 scale);
    Boolean IsUnderlined();
    void SetUnderline(Boolean underline);
    BorderStyle GetTextMatrix();
    void SetTextMatrix(BorderStyle matrix);
    void SetTransform(hmj transform);
    Int32 GetLeading();
    void SetLeading(Int32 leading);
    aakc GetLineStyle();
    void SetLineStyle(aakc lineStyle);
    IShapeLayout GetDashPattern();
    void SetDashPattern(IShapeLayout pattern);
    IImageSettings GetColor();
    void SetColor(IImageSettings color);
    void SetFillRule(Int32 rule);
    /// <summary>
    /// Takes a count alongside the array, so it can write only part of the buffer. A flag requests
    /// a flush.
    /// </summary>
    void WriteBytes(byte[] data, Int32 count, Boolean flush);
    void SetClipping(Boolean clipping);
    IGraphicsContext GetImageState();
    void SetAlpha(Int32 alpha);
    void SetSmooth(Boolean smooth);
    void SetMask(kmk mask);
    gga GetShading();
    void SetShading(gga shading);
    avd GetExtGState();
    IMetricsTable GetResourceRef();
    byte[] GetStreamData();
    void SetStreamData(byte[] data);
    void SetObjectId(Int32 id);
    void SetCompressed(Boolean compressed);
    Boolean IsCompressed();
    kkb GetFilter();
    void SetHidden(Boolean hidden);
    void SetVisible(Boolean visible);
    void SetOrder(Int32 order);
    void Flush();
}
/// <summary>
/// Each property has a getter and a setter, with two exceptions: GetAnimation has no setter and
/// SetMask has no getter. Clip has both.
/// </summary>
[ComInterfaceType(ComponentPriority.PublicNoThrow)]
interface IStyleProperties
{
    Single GetWidth();
    void SetWidth(Single value);
    Single GetHeight();
    void SetHeight(Single value);
    Single GetTop();
    void SetTop(Single value);
    global::System.Drawing.Color GetColor();
    void SetColor(global::System.Drawing.Color value);
    String GetName();
    void SetName(String value);
    /// <summary>
    /// Weight, stretch and variant are Int16, while the box measures and opacity are Single.
    /// </summary>
    Int16 GetWeight();
    void SetWeight(Int16 value);
    Int16 GetStretch();
    void SetStretch(Int16 value);
    Single GetOpacity();
    void SetOpacity(Single value);
    Boolean IsEnabled();
    void SetEnabled(Boolean value);
    Int16 GetVariant();
    void SetVariant(Int16 value);
    Single GetSpacing();
    void SetSpacing(Single value);
    String GetLabel();
    void SetLabel(String value);
    Single GetMargin();
    void SetMargin(Single value);
    IMatrixBase GetParent();
    void SetParent(IMatrixBase value);
    ITextMetrics GetBorder();
    void SetBorder(ITextMetrics value);
    Single GetLeft();
    void SetLeft(Single value);
    FontMetricsObject GetPadding();
    void SetPadding(FontMetricsObject value);
    bdh GetFont();
    void SetFont(bdh value);
    Single GetRight();
    void SetRight(Single value);
    Single[] GetDashArray();
    void SetDashArray(Single[] value);
    qwt GetTransform();
    void SetTransform(qwt value);
    Single GetBottom();
    void SetBottom(Single value);
    Single GetLineWidth();
    void SetLineWidth(Single value);
    IMatrixBase GetOwner();
    void SetOwner(IMatrixBase value);
    sck GetAnimation();
    IPathContext GetClip();
    void SetClip(IPathContext value);
    void SetMask(IPathContext value);
}
/// <summary>
/// Mutable record with public fields. Offset is Int64 while Length is Int32, and Indices stays null
/// until assigned.
/// </summary>
sealed class SegmentHeader { public Int32 Id; public Int32 Count; public Int64 Offset; public Int32 Length; public Int32[] Indices; }
/// <summary>
/// Value type, so each copy is independent. A default instance has all three fields at zero.
/// </summary>
struct VersionInfo { public UInt16 Major; public UInt16 Minor; public UInt32 Flags; }
/// <summary>
/// Exposes the DOM ChildNode remove method to script.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[ScriptName("ChildNode")]
[Stable]
[ComInterfaceType(ComponentPriority.Publics)]
interface IChildNode
{
    [ScriptName("remove")]
    void Remove();
}
/// <summary>
/// getOverrideStyle takes an element and a pseudo-element string and returns a style declaration.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.Publics)]
interface IOverrideStyleSource : zvw
{
    [ScriptName("getOverrideStyle")]
    ICssStyleDeclaration2 GetOverrideStyle(ColorSpaceInput element, String pseudoElement);
}
interface IRequestState { iqg GetResponse(); ese GetErrorInfo(); Boolean IsReadOnly(); Boolean IsValid(); }
interface IColorStopSetter { void SetStop(Int32 index, global::System.Drawing.Color color, Single offset); }
interface IConverter2 { IAnnotationTarget Convert(lcr source); }
/// <summary>
/// OpenStream carries a tnz(true) attribute. GetLength returns Int32, so lengths above
/// Int32.MaxValue cannot be reported through it.
/// </summary>
abstract class StreamSource2 { [tnz(true)] public abstract global::System.IO.Stream OpenStream(); public abstract Int32 GetLength(); public abstract Boolean CanSeek(); }
/// <summary>
/// Owner starts null and Start and End start at 0 until set.
/// </summary>
sealed class ClipSegment { public rmb Owner; public Int32 Start; public Int32 End; }
/// <summary>
/// CreateNode and GetNode take the same name and XPathNode context but return different types.
/// GetNodeInfo accepts the type that GetNode returns.
/// </summary>
interface IElementFactory2 { IElementList2 CreateNode(String name, XPathNode context); ColorSpaceInput GetNode(String name, XPathNode context); Handler GetNodeInfo(ColorSpaceInput node); void AttachStyleSheet(ICssStyleSheet styleSheet, String name); }
/// <summary>
/// IStringEditor declares the same two members, but the interfaces are unrelated, so implementing
/// one does not satisfy the other unless a class lists both.
/// </summary>
interface IAttributeEditor { void AddAttribute(String name); void RemoveAttribute(String name); }
abstract class ValueConverter { public abstract String Format(String value, sak options); public abstract String Join(jzg left, jzg right, Boolean separate); }
/// <summary>
/// Each member is given an explicit value from 0 to 14, equal to the number in its name.
/// </summary>
enum ValueKind
{
    Value0 = 0,
    Value1 = 1,
    Value2 = 2,
    Value3 = 3,
    Value4 = 4,
    Value5 = 5,
    Value6 = 6,
    Value7 = 7,
    Value8 = 8,
    Value9 = 9,
    Value10 = 10,
    Value11 = 11,
    Value12 = 12,
    Value13 = 13,
    Value14 = 14
}
interface IStreamProvider2 { global::System.IO.Stream OpenStream(String name); Boolean IsAvailable(); }
/// <summary>
/// GetValue is overloaded to take either a member handle or a name. Invoke takes params arguments,
/// so callers may pass them inline or as a single array.
/// </summary>
abstract class ScriptObject : IScriptHost2 { [global::System.Runtime.CompilerServices.SpecialName] public abstract ScriptBridgeBase GetBridge(); public abstract void SetProperty(String name, Object value); public abstract void Bind(CssObject target); public abstract void Load(Dictionary<String, ewd> entries); public abstract jlk GetMember(String name, ReadContext context); public abstract jlk GetProperty(String name, xpa owner, ReadContext context); public abstract Object GetValue(jlk member, ReadContext context); public abstract Object GetValue(String name, ReadContext context); public abstract ObjectNode GetGlobal(); public abstract void Invoke(Object target, Object thisObject, params Object[] arguments); public abstract String Escape(String text); public abstract String Unescape(String text); public abstract IValueSink<T> Create<T>(); public abstract ObjectNode GetObject(String name); }
/// <summary>
/// Default is 0, so an uninitialized field means Default.
/// </summary>
enum PageFitMode
{
    Default,
    FitHeight,
    FitWidth,
    FitRect
}
interface IDynamicTypeResolver { global::System.Type ResolveType(global::System.Type type, Object value); }
/// <summary>
/// Takes a value and a pattern. The matching rules belong to whatever method is bound to it.
/// </summary>
delegate Boolean StringMatcher(String value, String pattern);
/// <summary>
/// Follows the Try pattern: returns a Boolean and yields the style through an out parameter, which
/// C# requires every implementation to assign, even on failure.
/// </summary>
interface IBinaryParser { Boolean TryParse(Byte[] data, out ITextStyle style); Boolean TryParse(Byte[] data, String name, out ITextStyle style); Boolean TryRead(Byte[] data, out ITextStyle style); }
interface IPageResources2 : DrawFlag, IOutlineNode, IDomNode, IExtendedNode { ILayoutNode GetStream(); IntegerOperand GetColorSpace(); IDomList GetFont(); IDomList GetNamedFont(); IDomList GetDefaultFont(); rtk GetPattern(); void SetPattern(rtk pattern); zul GetShading(); void SetShading(zul shading); imp GetCatalog(); }
/// <summary>
/// The three Process overloads take the same keq input, together with a factory, a path string or
/// an open Stream.
/// </summary>
[ComInterfaceType(ComponentPriority.PublicNoThrow)]
interface IStreamProcessor
{
    ofj<yyd.yye, keq> Process(keq input, IStreamFactory2 factory);
    ofj<yyd.yye, keq> Process(keq input, global::System.String path);
    ofj<yyd.yye, keq> Process(keq input, global::System.IO.Stream stream);
}
interface IEntryReader { ITokenReader ReadEntry(xql source, Int32 index); }
/// <summary>
/// Data is null until set.
/// </summary>
sealed class BinaryBlob { public byte[] Data; }
interface IFontCollectionSource { DrawFlag[] GetImages(); DraneZo.Text.Font[] GetFonts(); }
interface IRecordCollection : IScriptHost { Int32 GetCount(); void Add(String name, String value, String type, NodeMatch match); cug GetItem(Int32 index); flc<object> GetList(Boolean includeAll); }
interface INodeTree { String[] GetNames(); global::System.Collections.Generic.IEnumerable<ILookupTable> GetEntries(); ILookupTable GetEntry(String name); IPageBuilder2 GetRoot(); global::System.Collections.Generic.List<IPageBuilder2> GetChildren(String name); }
/// <summary>
/// Has one Visit overload per node type. Overload resolution picks the method from the argument's
/// static type, and every call also carries an IRegistrar.
/// </summary>
interface IElementVisitor3
{
    void Visit(sdt node, IRegistrar registrar);
    void Visit(lby node, IRegistrar registrar);
    void Visit(rlk node, IRegistrar registrar);
    void Visit(hmr node, IRegistrar registrar);
    void Visit(ibb node, IRegistrar registrar);
    void Visit(cok node, IRegistrar registrar);
}
/// <summary>
/// Values are explicit, and Error is 0, so default(LinkMode) is Error.
/// </summary>
enum LinkMode
{
    Error = 0,
    RelativeOrAbsolute = 1,
    Bare = 2
}
interface IIndexedItem
{
    Int32 GetIndex();
    void SetIndex(Int32 value);
    Int32 GetCount();
    void SetCount(Int32 value);
    Int32 GetDepth();
    void SetDepth(Int32 value);
    Int32 GetOffset();
    void SetOffset(Int32 value);
    Int32 GetSize();
    void SetSize(Int32 value);
    String GetLabel();
    void SetLabel(String value);
}
/// <summary>
/// Inherits every IIndentationState member. GetCount and GetDepth reuse names from IIndexedItem,
/// but the two interfaces are unrelated.
/// </summary>
interface IIndentedWriter : IIndentationState
{
    Int32 GetCount();
    void SetCount(Int32 value);
    Int32 GetDepth();
    void SetDepth(Int32 value);
    Int32 GetWidthAt(Int32 index);
    String FormatLine(Int32 index, Int32 width);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.Publics)]
interface IStyleHolder { hvb GetStyle(); void SetStyle(hvb style); jjl GetLayout(); void SetLayout(jjl layout); }
/// <summary>
/// Apply receives both a source and a target as non-generic IDictionary values, so keys and values
/// are untyped objects.
/// </summary>
interface IMappingApplier { void Apply(ContentSink sink, System.Collections.IDictionary source, System.Collections.IDictionary target); }
/// <summary>
/// Ten public Int32 fields, all zero when the object is constructed.
/// </summary>
sealed class TableMetrics { public Int32 Value1; public Int32 Value2; public Int32 Value3; public Int32 Value4; public Int32 Value5; public Int32 Value6; public Int32 Value7; public Int32 Value8; public Int32 Value9; public Int32 Tag; }
interface IStringEditor { void AddAttribute(String name); void RemoveAttribute(String name); }
/// <summary>
/// Pt is 0 and None is 9, so a default-initialized value means points, not None.
/// </summary>
enum CssUnit3
{
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9
}
interface ITextSpan2
{
    Int16 GetKind();
    Int32 GetStart();
    Int32 GetEnd();
    String GetText();
    Int32 GetLine();
    Int32 GetColumn();
    INamed GetSource();
}
/// <summary>
/// Supports child access by index through GetChildAt, InsertChild and RemoveChildAt, and a sibling
/// link through GetNext and SetNext. The redeclared ToString is satisfied by the implementation
/// every class inherits from object.
/// </summary>
interface IElementNode { int GetHeight(); IElementNode GetNext(); void SetNext(IElementNode next); int GetIndex(); void SetIndex(int index); void Detach(); bool IsLeaf(); int GetId(); string GetName(); int GetCount(); int GetDepth(); IElementNode GetChildAt(int index); void AddChild(IElementNode child); void InsertChild(int index, IElementNode child); IElementNode RemoveChildAt(int index); void SetRange(int start, int length, object value); int GetStart(); void SetStart(int start); int GetLength(); void SetLength(int length); IElementNode GetParent(); String GetLabel(); String ToString(); }
/// <summary>
/// Resources is available both as a property and through GetResources.
/// </summary>
interface IPageContent { DraneZo.OperatorCollection Contents { get; } DraneZo.Resources Resources { get; } DraneZo.Resources GetResources(); }
interface IResolver2 { bool TryResolve(IErrorContext context, object value, out ConvertInput result); }
/// <summary>
/// Setters come in long and decimal forms, and each has an overload that adds an overwrite flag.
/// </summary>
interface IValueBuffer { long[] GetOffsets(); long[] GetLengths(); int[] GetIndices(); object GetRawValue(); object GetValue(); void SetDecimal(decimal value); void SetLong(long value); void SetLong(long value, bool overwrite); void SetDecimal(decimal value, bool overwrite); decimal GetDecimal(); long GetLong(); }
/// <summary>
/// Every method takes the value and an ITextSource. The named, indexed and replace variants add a
/// name, an index or a replacement object.
/// </summary>
interface IEmitter : IErrorSink { void Emit(object value, ITextSource source); void EmitLine(object value, ITextSource source); void EmitNamed(object value, String name, ITextSource source); void EmitNamedLine(object value, String name, ITextSource source); void Open(object value, ITextSource source); void Close(object value, ITextSource source); void EmitIndexed(object value, String name, int index, ITextSource source); void Flush(object value, ITextSource source); void Insert(object value, String name, ITextSource source); void InsertIndexed(object value, String name, int index, ITextSource source); void Replace(Object value, String name, Object replacement, Int32 index, ITextSource source); void Toggle(object value, string name, bool state, ITextSource source); }
interface IEvaluator { IPathBuilder3 Translate(IPathResult result); kpi Evaluate(raa expression); krf Convert(raa expression); IDocumentPart Combine(ResourcePackage package, xgy options); }
/// <summary>
/// The redeclared ToString is satisfied by the implementation every class inherits from object, as
/// in IElementNode.
/// </summary>
interface IUnitPoint : IBounds { emq GetUnit(); Double GetX(); Double GetY(); void SetScale(Double scale); djy GetTransform(); String ToString(); }
interface IEnumerableSource<T> : IDocumentSource2 { IValueHolder<T> GetEnumerator(); }
/// <summary>
/// Subscribe returns an IDisposable, which is the handle a subscriber disposes to stop receiving
/// updates.
/// </summary>
interface IObservableSource<T> { IDisposable Subscribe(IProgressObserver<T> observer); }
/// <summary>
/// SetState toggles an item's enabled flag without adding or removing it.
/// </summary>
interface IPriorityList
{
    void SetState(IAssemblyInfo item, Boolean enabled);
    void Remove(IAssemblyInfo item);
    void Add(IAssemblyInfo item);
    void Clear();
}
/// <summary>
/// Disposable cursor reporting position, length, zoom and rotation. Position and length are Int32,
/// while zoom and rotation are Single.
/// </summary>
[ComInterfaceType(ComponentPriority.PublicNoThrow)]
interface IStreamCursor : IDisposable { ImageInfo GetReader(); Int32 GetPosition(); Int32 GetLength(); Single GetZoom(); Single GetRotation(); }
