/// <summary>
/// Declares internal contracts: interfaces, enums, delegates, abstract classes and field-only
/// structs and classes. None of them has a method body, so all behaviour comes from the types that
/// implement or fill them. The contracts meet in a few places. IInputSource stores an IMatrix
/// transform, and IFrameRenderer creates and applies IMatrix values. IAttributeCollection hands out
/// IAttributeItem values, IMemberAccessor reads through IConversionResult, and IVisitorChain links
/// instances of itself. Nothing here enforces a call order, so pairs such as BeginFrame and
/// EndFrame are kept matched only by callers and implementers.
/// </summary>
internal interface IInputSource : System.IDisposable {
    ahs.aht GetLayout();
    void SetLayout(ahs.aht layout);
    /// <summary>
    /// Parent, children, siblings, ancestor, descendant, root and owner are all typed IInputSource,
    /// so implementers form a tree of same-typed nodes. Nothing in the contract ties SetParent to
    /// GetChildren, so any agreement between the two directions is left to the implementer.
    /// </summary>
    IInputSource GetParent();
    void SetParent(IInputSource parent);
    System.Collections.Generic.IEnumerable<IInputSource> GetChildren();
    /// <summary>
    /// The nullable type lets "no opacity given" (null) be told apart from an explicit 0.
    /// </summary>
    System.Nullable<float> GetOpacity();
    void SetOpacity(System.Nullable<float> opacity);
    Channel GetFill();
    void SetFill(Channel fill);
    /// <summary>
    /// Stroke, shadow, margin, padding, mask, background and several others have a getter but no
    /// setter, so this interface can only read them.
    /// </summary>
    Channel GetStroke();
    Channel GetClip();
    Channel GetShadow();
    void SetClip(Channel clip);
    Channel GetGlow();
    void SetGlow(Channel glow);
    Channel GetBorder();
    void SetBorder(Channel border);
    Channel GetMargin();
    Channel GetPadding();
    Channel GetOffset();
    void SetOffset(Channel offset);
    DeviceSettings GetDirection();
    void SetDirection(DeviceSettings direction);
    System.Collections.Generic.IList<IInputSource> GetSiblings();
    void SetSiblings(System.Collections.Generic.IList<IInputSource> siblings);
    Channel GetAnchor();
    void SetAnchor(Channel anchor);
    Channel GetMask();
    Channel GetBackground();
    StyleDeclaration GetStyle();
    void SetStyle(StyleDeclaration style);
    StyleDeclaration GetRotation();
    void SetRotation(StyleDeclaration rotation);
    Channel GetOutline();
    void SetOutline(Channel outline);
    /// <summary>
    /// Width and height are whole ints here, while line width, miter limit and tension below are
    /// floats and bounds is a RectangleF.
    /// </summary>
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    bool IsFocused();
    bool IsHovered();
    void SetHovered(bool hovered);
    bool IsActive();
    bool IsSelected();
    bool IsExpanded();
    bool IsChecked();
    void SetChecked(bool isChecked);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsClipped();
    bool IsReversed();
    bool IsMirrored();
    void SetMirrored(bool mirrored);
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    bool IsWrapped();
    bool IsTruncated();
    void SetTruncated(bool truncated);
    Channel GetTooltip();
    void SetTooltip(Channel tooltip);
    Channel GetLabel();
    void SetLabel(Channel label);
    wcc GetIcon();
    void SetIcon(wcc icon);
    eja GetCursor();
    void SetCursor(eja cursor);
    olc GetTimeline();
    void SetTimeline(olc timeline);
    zjx GetSheet();
    void SetSheet(zjx sheet);
    Channel GetHeader();
    Channel GetFooter();
    void SetFooter(Channel footer);
    Channel GetCell();
    void SetCell(Channel cell);
    Channel GetRow();
    void SetRow(Channel row);
    Channel GetColumn();
    Channel GetGradient();
    void SetGradient(Channel gradient);
    Channel GetPattern();
    void SetPattern(Channel pattern);
    Channel GetFilter();
    void SetFilter(Channel filter);
    Channel GetEffect();
    void SetEffect(Channel effect);
    Channel GetRegion();
    void SetRegion(Channel region);
    Channel GetViewport();
    Channel GetFrame();
    Channel GetHighlight();
    Channel GetOverlay();
    void SetOverlay(Channel overlay);
    Channel GetBadge();
    void SetBadge(Channel badge);
    Channel GetCaret();
    void SetCaret(Channel caret);
    Channel GetKeyPair();
    System.Tuple<string, string> GetNamePair();
    Channel GetPreview();
    void SetPreview(Channel preview);
    Channel GetCaption();
    void SetCaption(Channel caption);
    tnb GetTheme();
    void SetTheme(tnb theme);
    Channel GetSeparator();
    void SetSeparator(Channel separator);
    ChannelOptions GetTag();
    void SetTag(ChannelOptions tag);
    string GetName();
    void SetName(string name);
    Channel GetTitle();
    void SetTitle(Channel title);
    bool IsDefault();
    void SetDefault(bool isDefault);
    OverflowMode GetBinding();
    void SetBinding(OverflowMode binding);
    OverflowMode GetDataSource();
    void SetDataSource(OverflowMode dataSource);
    Channel GetSnapshotPane();
    void SetSnapshotPane(Channel pane);
    DeviceKind GetSnapshot();
    bool IsSnapshotActive();
    void SetSnapshotActive(bool active);
    IInputSource GetOwner();
    System.Type[] GetArgumentTypes();
    /// <summary>
    /// The five Reset overloads take zero to four arguments, each one extending the previous list.
    /// The contract gives no defaults for the arguments a shorter overload leaves out.
    /// </summary>
    void Reset();
    void Reset(float first);
    void Reset(float first, float second);
    void Reset(float first, float second, bool firstFlag);
    void Reset(float first, float second, bool firstFlag, bool secondFlag);
    jgh GetBrush();
    void SetBrush(jgh brush);
    jgh GetBrushOverride();
    void SetBrushOverride(jgh brush);
    jgh GetPen();
    void SetPen(jgh pen);
    jgh GetPenOverride();
    void SetPenOverride(jgh pen);
    itt GetCache();
    void SetCache(itt cache);
    /// <summary>
    /// The four Channel arguments come in left, top, right, bottom order.
    /// </summary>
    LayoutBox Arrange(Channel left, Channel top, Channel right, Channel bottom);
    LayoutBox Scale(float factor);
    LayoutBox GetMatrix();
    LayoutBox GetInverseMatrix();
    LayoutBox GetLayoutBox();
    /// <summary>
    /// The transform is the IMatrix contract declared below, so a stored transform can be inverted,
    /// multiplied or cloned through that interface.
    /// </summary>
    IMatrix GetTransform();
    void SetTransform(IMatrix transform);
    Channel GetInset();
    void SetInset(Channel inset);
    Channel GetSpacing();
    void SetSpacing(Channel spacing);
    Channel GetLeading();
    void SetLeading(Channel leading);
    Channel GetTrailing();
    void SetTrailing(Channel trailing);
    Channel GetIndent();
    void SetIndent(Channel indent);
    bool IsWrapEnabled();
    void SetWrapEnabled(bool enabled);
    float GetLineWidth();
    void SetLineWidth(float lineWidth);
    Channel GetDashPattern();
    void SetDashPattern(Channel dashPattern);
    float GetMiterLimit();
    void SetMiterLimit(float miterLimit);
    float GetTension();
    void SetTension(float tension);
    /// <summary>
    /// Groups map a string key to a list of ints. Dictionary keys are unique, so one name holds at
    /// most one list.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetGroups();
    void SetGroups(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> groups);
    IInputSource GetAncestor();
    void SetAncestor(IInputSource ancestor);
    IInputSource GetDescendant();
    void SetDescendant(IInputSource descendant);
    /// <summary>
    /// Null bounds differ from an empty rectangle, which is a real value with zero width and
    /// height.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetBounds();
    void SetBounds(System.Nullable<System.Drawing.RectangleF> bounds);
    /// <summary>
    /// System.Tuple is immutable, so moving a source means passing a new tuple to SetPosition
    /// rather than editing the one returned.
    /// </summary>
    System.Tuple<float, float> GetPosition();
    void SetPosition(System.Tuple<float, float> position);
    IInputSource GetRoot();
    void SetRoot(IInputSource root);
}
/// <summary>
/// A font can be requested three ways: by family name, style and a fallback flag; by style alone;
/// or with no arguments for the default.
/// </summary>
internal interface IFontFactory {
    ttu CreateFont(string familyName, System.Drawing.FontStyle style, bool fallback);
    ttu CreateFont(System.Drawing.FontStyle style);
    ttu CreateDefaultFont();
}
/// <summary>
/// It enumerates name-to-PdfObject pairs through both generic and non-generic IEnumerable, so it
/// works with foreach and LINQ.
/// </summary>
internal interface IAttributeCollection : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable {
    IAttributeItem GetAttributeValue();
    IAttributeMap GetAttributeNames();
    IAttributeMap GetAttributeList();
    INumericValue GetNumericValue();
}
/// <summary>
/// GetValue wraps its result in an IConversionResult, which also reports the source and target
/// types, while SetValue takes a bare object. GetCustomAttribute is constrained to System.Attribute
/// subclasses.
/// </summary>
internal interface IMemberAccessor {
    string GetMemberName();
    bool IsReadOnly();
    System.Type GetDeclaringType();
    System.Type GetReflectedType();
    void SetReflectedType(System.Type type);
    int GetFlags();
    void SetFlags(int flags);
    Quoting GetMemberInfo();
    void SetMemberInfo(Quoting memberInfo);
    T GetCustomAttribute<T>() where T : System.Attribute;
    IConversionResult GetValue(object target);
    void SetValue(object target, object value);
}
/// <summary>
/// Inheriting IServiceProvider means implementers also carry GetService(Type) next to the
/// parameterless overload here. IDisposable marks the scope as something its holder disposes.
/// </summary>
internal interface IServiceScope : System.IServiceProvider, System.IDisposable {
    lse GetService();
}
/// <summary>
/// Width and Height are unsigned, so they cannot hold negative sizes; zero is still allowed.
/// </summary>
internal sealed class ImageInfo : ucx {
    internal sxf Header;
    internal uint Width;
    internal uint Height;
}
[jcd((oad)2)]
internal interface IResourceResolver {
    aio Resolve(string name, ssv options);
}
/// <summary>
/// GetXmlNamespaceManager exposes the standard System.Xml manager, which maps prefixes to namespace
/// URIs alongside AddMapping, Lookup and Resolve.
/// </summary>
internal interface IXmpName {
    string GetPrefix();
    string GetNamespaceUri();
    IXmpField GetNamespaceManager();
    string GetLocalName();
    string GetQualifiedName();
    string GetBaseUri();
    string GetLookupName();
    string GetDisplayName();
    string GetFullName();
    string GetKeyName();
    string GetDefaultName();
    void AddMapping(string prefix, string uri);
    void AddMapping(string prefix, string uri, string name);
    string Lookup(string prefix);
    string Resolve(string name);
    System.Xml.XmlNamespaceManager GetXmlNamespaceManager();
}
/// <summary>
/// Indices are uint, so no index can be negative.
/// </summary>
internal interface IIndexSource {
    uint[] GetIndices();
}
internal interface INodeFactory {
    nvm Create(object source, aud options);
}
/// <summary>
/// Follows the usual .NET event shape of a sender object plus an argument object.
/// </summary>
internal delegate void NodeEventHandler(object sender, isr args);
/// <summary>
/// Next and Previous make the chain doubly linked, but the contract does not require
/// a.GetNext().GetPrevious() to return a.
/// </summary>
internal interface IVisitorChain {
    IVisitorChain GetNext();
    void SetNext(IVisitorChain next);
    IVisitorChain GetPrevious();
    void SetPrevious(IVisitorChain previous);
    void Add(IElementVisitor visitor);
}
/// <summary>
/// Redeclaring ToString costs implementers nothing, because the public ToString every class
/// inherits from object already satisfies it.
/// </summary>
internal interface IAttributeItem : PdfObject {
    string GetItemName();
    string GetItemValue();
    void SetItemValue(string value);
    string ToString();
}
internal interface IDocumentWriter {
    kfu Write(IDocumentOptions options, System.IO.TextWriter writer);
}
/// <summary>
/// Auto is 0, so default(ImageCompression), for example an unset field, reads as Auto. None here is
/// 1, while StreamCompression.None is 0, so an int cast maps ImageCompression.None (1) to
/// StreamCompression.Rle (1).
/// </summary>
internal enum ImageCompression : int {
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}
internal interface IConversionResult {
    object GetValue();
    System.Type GetSourceType();
    System.Type GetTargetType();
    Quoting GetInfo();
}
/// <summary>
/// The six values match the joining types Unicode defines for cursive scripts (U, C, D, L, R, T),
/// with NON_JOINING as the default 0.
/// </summary>
internal enum JoiningType : int {
    NON_JOINING = 0,
    JOIN_CAUSING = 1,
    DUAL_JOINING = 2,
    LEFT_JOINING = 3,
    RIGHT_JOINING = 4,
    TRANSPARENT = 5,
}
/// <summary>
/// Run is overloaded for actions of zero to three parameters, and every overload returns a plain
/// object the caller must cast. Dispatch picks its target member by a string name.
/// </summary>
internal abstract class CallbackFactory {
    public abstract object Run(System.Action action);
    public abstract object Run<T>(System.Action<T> action);
    public abstract object Run<T1, T2>(System.Action<T1, T2> action);
    public abstract object Run<T1, T2, T3>(System.Action<T1, T2, T3> action);
    public abstract object Dispatch(object target, string name);
    public abstract daw Wrap(object target);
}
/// <summary>
/// Coordinates are whole ints, and the flags fit in a single byte, so at most eight bits.
/// </summary>
internal struct ContourPoint {
    public int X;
    public int Y;
    public byte Flags;
}
/// <summary>
/// Offset is a long, so it can point past the 2 GB int range while sizes stay int. Nothing ties
/// Count to Indices.Length.
/// </summary>
internal sealed class TileInfo {
    public int Width;
    public int Height;
    public long Offset;
    public int Count;
    public int[] Indices;
}
/// <summary>
/// Payload is a reference field, so it is null until assigned.
/// </summary>
internal sealed class DataChunk {
    public byte[] Payload;
}
/// <summary>
/// Entries can be added from a stream or a byte array. Both overloads return the new ILabeledCode
/// entry, which enumeration over the archive also yields.
/// </summary>
internal interface IArchive : System.Collections.Generic.IEnumerable<ILabeledCode>, System.Collections.IEnumerable, System.IDisposable {
    CompressionLevel GetCompressionMode();
    void SetCompressionMode(CompressionLevel level);
    ILabeledCode AddEntry(string name, string comment, System.IO.Stream content);
    ILabeledCode AddEntry(string name, string comment, byte[] content);
    void Save(System.IO.Stream output);
}
/// <summary>
/// Contains and Find each come with and without hho options. Get and Remove take only a name, and
/// Resolve looks up by an lak key instead.
/// </summary>
internal interface IEvaluatorRegistry {
    AttributeMap<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetEntries();
    void SetEntry(string name, IExpressionEvaluator evaluator);
    bool Contains(string name, hho options);
    bool Contains(string name);
    IExpressionEvaluator Find(string name, hho options);
    IExpressionEvaluator Find(string name);
    IExpressionEvaluator Get(string name);
    IExpressionEvaluator Remove(string name);
    IExpressionEvaluator Resolve(lak key);
    apv GetValueOrDefault(string name);
}
/// <summary>
/// Pending is 0, so a default value reads as not yet settled. Fulfilled and Rejected mirror the two
/// settled states of JavaScript promises.
/// </summary>
internal enum PromiseState : int {
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2,
}
internal interface IByteTransform {
    byte[] Transform(byte[] data);
}
internal interface IStringTransform {
    string Transform(string text);
}
internal abstract class CurveData : wk {
    public abstract float[] GetCoordinates();
    public abstract float[] GetWeights();
}
/// <summary>
/// The returned IDisposable is the only handle the contract offers for ending a subscription.
/// </summary>
internal interface IStyleHolder<T> {
    System.IDisposable Subscribe(IObserver<T> observer);
}
internal interface IAnnotationList : bmx, IXmlNodeAccessor, INodeList, System.Collections.Generic.IEnumerable<bmx>, System.Collections.IEnumerable {
    ers GetAnnotationRoot();
    void SetAnnotationRoot(ers root);
    mpc[] GetMarkers();
    void SetTitle(string title);
}
/// <summary>
/// Items can be added at either end, but this contract offers no way to remove them.
/// </summary>
internal interface ISequence<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
    void Append(T item);
    void Prepend(T item);
}
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("FileList")]
[jcd((oad)3)]
internal interface IFileList : System.Collections.Generic.IEnumerable<pfd>, System.Collections.IEnumerable {
    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item. With only a getter, the list cannot
    /// be changed through the indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [fxe("item")]
    pfd this[int index] {
        get;
    }

}
/// <summary>
/// First and last nodes are System.Collections.Generic.LinkedListNode values, so callers can walk
/// them with Next and Previous.
/// </summary>
internal interface ILayoutInfoList : IIdentifiable, INodeComparer, System.Collections.Generic.IEnumerable<ILayoutInfo>, System.Collections.IEnumerable {
    ILayoutInfo GetFirst();
    ILayoutInfo GetLast();
    System.Collections.Generic.LinkedListNode<ILayoutInfo> GetFirstNode();
    ILayoutInfo GetPreviousItem();
    System.Collections.Generic.LinkedListNode<ILayoutInfo> GetLastNode();
    ILayoutInfo GetNextItem();
    void Clear();
    ILayoutInfo Pop();
    ILayoutInfoList Clone();
    void Reverse();
    System.Collections.Generic.LinkedListNode<ILayoutInfo> FindNode(ILayoutInfo info);
}
internal interface IApplicable {
    void Apply(pxe target);
}
/// <summary>
/// The six elements M11, M12, M21, M22, OffsetX and OffsetY form a 2D affine matrix, with
/// invertibility depending on M11*M22 - M12*M21. For example, M11=2, M22=3 and zero shear give 6,
/// which is invertible, while all-zero linear terms give 0, which is not. Most operations come in
/// pairs with and without a myu argument.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface IMatrix {
    bool IsInvertible();
    void Invert();
    float GetM11();
    void SetM11(float value);
    float GetM12();
    void SetM12(float value);
    float GetM21();
    void SetM21(float value);
    float GetM22();
    void SetM22(float value);
    float GetOffsetX();
    void SetOffsetX(float value);
    float GetOffsetY();
    void SetOffsetY(float value);
    float[] GetElements();
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
    /// <summary>
    /// It returns void and PointF is a struct, so results can only come back by overwriting the
    /// array's elements.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] points);
    System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);
    void Translate(float offsetX, float offsetY, myu order);
    void Translate(float offsetX, float offsetY);
    void Scale(float scaleX, float scaleY, myu order);
    void Scale(float scaleX, float scaleY);
    void Multiply(IMatrix matrix, myu order);
    void Multiply(IMatrix matrix);
    void Shear(float shearX, float shearY);
    void Rotate(float angle, myu order);
    void Rotate(float angle);
    void RotateAt(float angle, System.Drawing.PointF point, myu order);
    void RotateAt(float angle, System.Drawing.PointF point);
    void Reset();
    IMatrix Clone();
    bool IsIdentity();
}
internal interface IFrameRenderer {
    /// <summary>
    /// Create returns an IMatrix, and Transform takes one, so matrices from this renderer can be
    /// fed back into it.
    /// </summary>
    IMatrix Create(IDocumentContext2 context, IDataReader reader, ecj options, bool flag);
    void BeginFrame();
    void EndFrame();
    void Flush();
    void Transform(IMatrix matrix);
}
internal interface IElementInfo : aari, IPageContext {
    xdp GetLayer();
    string GetName();
    IAttributeMap4 GetParentElement();
    IAttributeItem GetStyleSheet();
    System.Nullable<int> GetIndex();
    string GetNamespace();
    string GetPrefixText();
    string GetTypeName();
    string GetKindName();
    prd GetRegion();
    string GetDisplayText();
}
/// <summary>
/// One character maps to an array of replacements, which is null until assigned.
/// </summary>
internal struct CharMapping {
    public char Character;
    public char[] Replacements;
}
internal interface ITokenReader : IReader {
    bool TryRead(qbu token);
    /// <summary>
    /// Position is passed by ref, so a read can move the caller's cursor, and limit bounds how far
    /// it may go.
    /// </summary>
    bool TryReadAt(qbu token, ref int position, int limit);
}
internal abstract class CodeConverter {
    public abstract int Convert(int code);
}
internal interface IShowable {
    void Show();
    bool IsShown();
    bool IsHidden();
    jam GetVisibility();
}
[vgw]
[obp]
internal interface INavigatorProtocolHandlers {
    /// <summary>
    /// The fxe names match the browser Navigator methods registerProtocolHandler and
    /// unregisterProtocolHandler.
    /// </summary>
    [fxe("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);
    [fxe("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}
/// <summary>
/// TResult must derive from TBase, so a result can stand wherever the item could. The arguments
/// come item first, although the type parameters list the state first.
/// </summary>
internal delegate TResult Combiner<TState, TBase, TResult>(TBase item, TState state) where TResult : TBase;
/// <summary>
/// Length is a ushort (0 to 65535) kept apart from Data, and nothing ties it to Data.Length.
/// </summary>
internal sealed class DataRecord {
    public ushort Length;
    public byte[] Data;
}
internal interface IStyleApplier {
    [abb(true)]
    void ApplyStyles(khm target, System.Collections.Generic.IDictionary<string, jhh> styles, System.Collections.Generic.IDictionary<string, jhh> inheritedStyles);
}
internal enum ListKind : int {
    BulletList = 0,
    NumberedList = 1,
}
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)3)]
internal interface ILink {
    string GetTitle();
    void SetTitle(string title);
    string GetUrl();
    void SetUrl(string url);
    string GetTarget();
    void SetTarget(string target);
    RequestContext GetRelation();
    void SetRelation(RequestContext relation);
    gns GetInfo();
    bool IsExternal();
    void SetExternal(bool external);
}
internal interface IMeasurable {
    double Measure(INumericParser parser);
}
/// <summary>
/// Apart from Unknown (0), the names match CSS pseudo-elements such as ::first-line, ::selection,
/// ::marker and ::file-selector-button.
/// </summary>
internal enum Argument : int {
    Unknown = 0,
    FirstLine = 1,
    FirstLetter = 2,
    Selection = 3,
    Before = 4,
    After = 5,
    TargetText = 6,
    SpellingError = 7,
    GrammarError = 8,
    Placeholder = 9,
    Marker = 10,
    FileSelectorButton = 11,
}
/// <summary>
/// Undefined is -1, so default(OrdinalLevel) is Level0 rather than Undefined. A field left unset
/// therefore reads as level 0.
/// </summary>
internal enum OrdinalLevel : int {
    Undefined = -1,
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
}
internal interface IAcceptor {
    void Accept(twj item);
}
internal delegate bool FloatArrayPredicate(float[] values);
internal interface IRenderable {
    void Render(Context context, StyleDeclaration style);
}
internal interface IFontSettings {
    fmq GetFontState();
    void SetFontState(fmq state);
    /// <summary>
    /// Nullable size and line height let "not set" differ from 0.
    /// </summary>
    System.Nullable<float> GetFontSize();
    void SetFontSize(System.Nullable<float> fontSize);
    System.Nullable<float> GetLineHeight();
    void SetLineHeight(System.Nullable<float> lineHeight);
}
internal interface IBounded {
    bool IsInside();
    System.Drawing.RectangleF GetBoundingBox();
}
internal interface IIndexMapper {
    int Map(int index, ycd source);
}
/// <summary>
/// Fields run left, top, right, bottom, the same order as Arrange above, and a default Insets is
/// all zeros.
/// </summary>
internal struct Insets {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
internal interface ICounterStore {
    long GetLongValue();
    object GetObjectValue();
    void Increment();
    void Increment(int amount);
    void Clear();
    void Flush();
    /// <summary>
    /// Store and Load take a key, and optionally a group, so the same key can be kept apart under
    /// different groups.
    /// </summary>
    void Store(object value, string key);
    void Store(object value, string key, string group);
    void Load(object target, string key);
    void Load(object target, string key, string group);
}
internal sealed class ByteBuffer {
    public byte[] Data;
}
internal interface Context3 {
    void Reset();
    /// <summary>
    /// Seek returns an int, and Advance and Retreat move by a count. Mark works either at the
    /// current place or at a given position.
    /// </summary>
    int Seek(int position);
    int GetPosition();
    int GetLength();
    void Mark(int position);
    void Mark();
    void Advance(int count);
    void Retreat(int count);
    int GetCurrent();
    string GetLabelText();
}
internal enum StreamCompression : int {
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}
[System.Runtime.InteropServices.ComVisible(true)]
[fxe("ChildNode")]
[obp]
[jcd((oad)3)]
internal interface IChildNode {
    /// <summary>
    /// The fxe name "remove" matches the DOM ChildNode.remove method.
    /// </summary>
    [fxe("remove")]
    void Remove();
}
internal interface IOptionalValue<T> : IOptional, IResettable4 {
    /// <summary>
    /// SpecialName flags GetValue in metadata as a member that tools treat specially.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    T GetValue();
}
[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("ShadowRootMode")]
[jcd((oad)3)]
internal enum ShadowRootMode : int {
    /// <summary>
    /// The fxe strings "open" and "closed" match the DOM shadow root modes, and Open is the default
    /// 0.
    /// </summary>
    [fxe("open")]
    Open = 0,
    [fxe("closed")]
    Closed = 1,
}
internal interface IArchiveWriter {
    void Save(System.IO.Stream output);
    /// <summary>
    /// Unlike IArchive.AddEntry, WriteEntry returns nothing, so callers get no handle to the
    /// written entry.
    /// </summary>
    void WriteEntry(string name, string comment, System.IO.Stream content);
}
internal interface IObjectFactory : IPropertyAccessor, aeo {
    /// <summary>
    /// Create&lt;T&gt; returns object rather than T, so callers still have to cast.
    /// </summary>
    object Create<T>();
    bool CanCreate();
}
internal sealed class ByteBlock {
    public byte[] Bytes;
}
internal interface IBox {
    int GetWidth();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    int GetTop();
    void SetTop(int top);
    int GetLeft();
    void SetLeft(int left);
    int GetDepth();
    void SetDepth(int depth);
    /// <summary>
    /// The unit is a free string alongside integer measurements, and the contract does not restrict
    /// which units are allowed.
    /// </summary>
    string GetUnit();
    void SetUnit(string unit);
}
internal interface ITextValidator {
    /// <summary>
    /// The text is IMutableText, so validation is given a text that can be changed.
    /// </summary>
    bool Validate(IMutableText text, ynj[] rules, nuj options, lbj context);
}
