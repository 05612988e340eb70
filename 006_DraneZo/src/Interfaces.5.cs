/*
 * Declares internal contracts and small data types for a layout, document and rendering program;
 * every member here is a signature, field or enum value, and none has a method body. Several
 * DOM-facing interfaces carry ComVisible, DomName and Config attributes that pair each C# member
 * with a lowercase script-facing name. Larger interfaces group getter and setter pairs, overloaded
 * entry points and tree links between nodes. Plain field classes, one struct, delegates and enums
 * carry values between these contracts. No state is shared at this level, and the only call order
 * is whatever the implementers impose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Element contract mixing box geometry, styling, tree navigation and layout. Most properties come
/// as Get/Set pairs, while the computed, content, outer and baseline values have getters only, so
/// callers can read them but never assign them through this interface. Owner, children, previous,
/// next, root and linked-series links make a node graph. IDisposable means holders of an instance
/// are expected to call Dispose.
/// </summary>
internal interface ISeries : IDisposable
{
    SeriesData GetData();
    void SetData(SeriesData data);
    ISeries GetOwner();
    void SetOwner(ISeries owner);
    System.Collections.Generic.IEnumerable<ISeries> GetChildren();
    /// <summary>
    /// Nullable float, so an implementer can report that no opacity value is present at all.
    /// </summary>
    float? GetOpacity();
    void SetOpacity(float? opacity);
    ElementAlignment GetLeft();
    void SetLeft(ElementAlignment value);
    /// <summary>
    /// Getter-only values such as this one cannot be written by callers of the interface.
    /// </summary>
    ElementAlignment GetComputedLeft();
    ElementAlignment GetComputedTop();
    ElementAlignment GetTop();
    void SetTop(ElementAlignment value);
    ElementAlignment GetRight();
    void SetRight(ElementAlignment value);
    ElementAlignment GetBottom();
    void SetBottom(ElementAlignment value);
    ElementAlignment GetComputedRight();
    ElementAlignment GetComputedBottom();
    ElementAlignment GetOffset();
    void SetOffset(ElementAlignment value);
    SeriesCollection GetSeries();
    void SetSeries(SeriesCollection series);
    System.Collections.Generic.IList<ISeries> GetItems();
    void SetItems(System.Collections.Generic.IList<ISeries> items);
    ElementAlignment GetSpacing();
    void SetSpacing(ElementAlignment value);
    ElementAlignment GetComputedWidth();
    ElementAlignment GetComputedHeight();
    CssStyleDeclaration GetStyleDeclaration();
    void SetStyleDeclaration(CssStyleDeclaration style);
    CssStyleDeclaration GetHoverStyle();
    void SetHoverStyle(CssStyleDeclaration style);
    ElementAlignment GetHeight();
    void SetHeight(ElementAlignment value);
    int GetColumnSpan();
    void SetColumnSpan(int value);
    int GetRowSpan();
    void SetRowSpan(int value);
    bool IsVisible();
    void SetVisible(bool value);
    bool HasWidth();
    bool HasHeight();
    bool IsClipped();
    void SetClipped(bool value);
    bool HasChildren();
    bool IsRoot();
    bool IsInteractive();
    bool IsSelected();
    void SetSelected(bool value);
    bool IsHighlighted();
    void SetHighlighted(bool value);
    bool IsFloating();
    bool IsAbsolute();
    bool IsStacked();
    void SetStacked(bool value);
    bool IsHorizontal();
    bool IsVertical();
    bool IsInverted();
    void SetInverted(bool value);
    bool IsEnabled();
    bool IsDirty();
    void SetDirty(bool value);
    ElementAlignment GetMinWidth();
    void SetMinWidth(ElementAlignment value);
    ElementAlignment GetMinHeight();
    void SetMinHeight(ElementAlignment value);
    StoreItem GetStoreItem();
    void SetStoreItem(StoreItem item);
    BorderInfo GetBorder();
    void SetBorder(BorderInfo border);
    BackgroundInfo GetBackground();
    void SetBackground(BackgroundInfo background);
    LabelInfo GetLabel();
    void SetLabel(LabelInfo label);
    ElementAlignment GetBaseline();
    ElementAlignment GetMaxWidth();
    void SetMaxWidth(ElementAlignment value);
    ElementAlignment GetMaxHeight();
    void SetMaxHeight(ElementAlignment value);
    ElementAlignment GetMarginLeft();
    void SetMarginLeft(ElementAlignment value);
    ElementAlignment GetContentWidth();
    ElementAlignment GetMarginTop();
    void SetMarginTop(ElementAlignment value);
    ElementAlignment GetMarginRight();
    void SetMarginRight(ElementAlignment value);
    ElementAlignment GetMarginBottom();
    void SetMarginBottom(ElementAlignment value);
    ElementAlignment GetPaddingLeft();
    void SetPaddingLeft(ElementAlignment value);
    ElementAlignment GetPaddingTop();
    void SetPaddingTop(ElementAlignment value);
    ElementAlignment GetContentHeight();
    ElementAlignment GetOuterWidth();
    ElementAlignment GetOuterHeight();
    ElementAlignment GetPaddingRight();
    void SetPaddingRight(ElementAlignment value);
    ElementAlignment GetPaddingBottom();
    void SetPaddingBottom(ElementAlignment value);
    ElementAlignment GetLineHeight();
    void SetLineHeight(ElementAlignment value);
    ElementAlignment GetFontSize();
    /// <summary>
    /// Returns an immutable pair of strings, so changing the title cannot happen by mutating the
    /// returned Tuple.
    /// </summary>
    System.Tuple<string, string> GetTitle();
    ElementAlignment GetBorderWidth();
    void SetBorderWidth(ElementAlignment value);
    ElementAlignment GetBorderRadius();
    void SetBorderRadius(ElementAlignment value);
    MarkerInfo GetMarker();
    void SetMarker(MarkerInfo marker);
    ElementAlignment GetIndent();
    void SetIndent(ElementAlignment value);
    ChartContext GetStyle();
    void SetStyle(ChartContext style);
    string GetName();
    void SetName(string name);
    ElementAlignment GetGap();
    void SetGap(ElementAlignment value);
    bool IsWrapped();
    void SetWrapped(bool value);
    OverflowMode GetOverflowX();
    void SetOverflowX(OverflowMode mode);
    OverflowMode GetOverflowY();
    void SetOverflowY(OverflowMode mode);
    ElementAlignment GetWidth();
    void SetWidth(ElementAlignment value);
    ElementKind GetKind();
    bool IsLocked();
    void SetLocked(bool value);
    ISeries GetRoot();
    System.Type[] GetSupportedTypes();
    /// <summary>
    /// Layout has five overloads, from no arguments up to width, height, force and measureOnly,
    /// each adding one trailing parameter.
    /// </summary>
    void Layout();
    void Layout(float width);
    void Layout(float width, float height);
    void Layout(float width, float height, bool force);
    void Layout(float width, float height, bool force, bool measureOnly);
    BorderSide GetLeftBorder();
    void SetLeftBorder(BorderSide side);
    BorderSide GetTopBorder();
    void SetTopBorder(BorderSide side);
    BorderSide GetRightBorder();
    void SetRightBorder(BorderSide side);
    BorderSide GetBottomBorder();
    void SetBottomBorder(BorderSide side);
    RenderItem GetRenderItem();
    void SetRenderItem(RenderItem item);
    /// <summary>
    /// Takes four separate edge values, not a rectangle, and returns a LayoutChild, as Measure does
    /// for a single available width.
    /// </summary>
    LayoutChild Arrange(ElementAlignment left, ElementAlignment top, ElementAlignment right, ElementAlignment bottom);
    LayoutChild Measure(float availableWidth);
    LayoutChild GetFirstChild();
    LayoutChild GetLastChild();
    LayoutChild GetLayoutChild();
    ITransformState GetTransform();
    void SetTransform(ITransformState transform);
    ElementAlignment GetX();
    void SetX(ElementAlignment value);
    ElementAlignment GetY();
    void SetY(ElementAlignment value);
    ElementAlignment GetOffsetX();
    void SetOffsetX(ElementAlignment value);
    ElementAlignment GetOffsetY();
    void SetOffsetY(ElementAlignment value);
    ElementAlignment GetRotation();
    void SetRotation(ElementAlignment value);
    bool IsMeasured();
    void SetMeasured(bool value);
    float GetScale();
    void SetScale(float value);
    ElementAlignment GetTextIndent();
    void SetTextIndent(ElementAlignment value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    /// <summary>
    /// Dictionary keys are unique, so each string maps to exactly one List&lt;int&gt;; several
    /// integers for one key share that list.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetIndexMap();
    void SetIndexMap(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> map);
    ISeries GetPrevious();
    void SetPrevious(ISeries previous);
    ISeries GetNext();
    void SetNext(ISeries next);
    /// <summary>
    /// Nullable RectangleF, so no clip bounds can be told apart from an empty rectangle.
    /// </summary>
    System.Drawing.RectangleF? GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF? bounds);
    /// <summary>
    /// Tuple&lt;float, float&gt; is immutable, so moving the origin means passing a new tuple to
    /// SetOrigin.
    /// </summary>
    System.Tuple<float, float> GetOrigin();
    void SetOrigin(System.Tuple<float, float> origin);
    ISeries GetLinkedSeries();
    void SetLinkedSeries(ISeries series);
}

/// <summary>
/// CreateWorkItem builds a work item from a store, while GetWorkItem takes no argument and returns
/// one the provider already holds.
/// </summary>
internal interface IGlyphProvider
{
    IGlyphMap GetGlyphMap();
    void SetGlyphMap(IGlyphMap map);
    bool IsReady();
    WorkItem2 CreateWorkItem(IDocumentStore store);
    ProcessResult CreateResult(IDocumentStore store, SourceItem item);
    WorkItem2 GetWorkItem();
}

/// <summary>
/// Script-visible query-parameter collection; each DomName maps a C# method to its lowercase name.
/// It is enumerable both generically as String[] items and non-generically.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[DomName("UrlSearchParams")]
[Config(ElementFlags.Global | ElementFlags.WorkerGlobalScope)]
internal interface IUrlSearchParams : IEnumerable<String[]>, IEnumerable
{
    [DomName("append")]
    void Append(String name, String value);
    [DomName("delete")]
    void Delete(String name);
    /// <summary>
    /// Get returns a single String while GetAll returns an IList&lt;String&gt;, so one name can
    /// carry several values.
    /// </summary>
    [DomName("get")]
    String Get(String name);
    [DomName("getAll")]
    IList<String> GetAll(String name);
    [DomName("has")]
    bool Has(String name);
    [DomName("set")]
    void Set(String name, String value);
    [DomName("sort")]
    void Sort();
}

/// <summary>
/// Plain mutable holder pairing a token with integer Start and End positions; the fields are public
/// and unchecked, so whatever writes them decides the range.
/// </summary>
internal sealed class TokenRange
{
    public RangeToken Token;
    public int Start;
    public int End;
}

/// <summary>
/// Generic test over one item; the bool result says whether the item matches.
/// </summary>
internal delegate bool ItemPredicate<T>(T item);

/// <summary>
/// Without explicit values Compress is 0 and Decompress is 1, so default(CompressionDirection) is
/// Compress.
/// </summary>
internal enum CompressionDirection
{
    Compress,
    Decompress
}

internal interface IResultBuilder
{
    BuildResult Build(BuildInput input);
}

/// <summary>
/// Combines glyph metrics and page-size contracts with a Draw call that takes a position and a size
/// in float drawing units.
/// </summary>
internal interface IPlaceable : IGlyphMetrics, IPageSize
{
    void Draw(RenderContext context, System.Drawing.PointF location, System.Drawing.SizeF size);
}

/// <summary>
/// Document session contract: open from a path or a stream, optionally with a password and a custom
/// security handler, then save, sign, verify or re-encrypt. Save has six overloads covering the
/// current target, a path or a stream, each with or without SaveOptions. It offers both Close and
/// IDisposable.
/// </summary>
internal interface PageSource : IDisposable
{
    IPdfDocument GetDocument();
    IDocumentNode GetRoot();
    IItemCollection2 GetSource();
    IDocumentProperties GetDocumentProperties();
    bool IsModified();
    void SetModified(bool value);
    double GetVersion();
    INodeList GetNodes();
    MetadataInfo GetMetadataInfo();
    void Open(String path);
    void Open(String path, String password, global::DraneZo.Security.ICustomSecurityHandler handler);
    void Save();
    void Save(global::DraneZo.SaveOptions options);
    void Save(String path);
    void Save(String path, global::DraneZo.SaveOptions options);
    void Save(Stream stream);
    void Save(Stream stream, global::DraneZo.SaveOptions options);
    /// <summary>
    /// The out parameter must be assigned by any implementation before returning, so a
    /// ValidationResult is available even when the bool result is false.
    /// </summary>
    bool VerifySignature(ISignatureOptions signature, INodeList chain, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    bool VerifySignature(ISignatureOptions signature, global::System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, INodeList chain, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    /// <summary>
    /// Sign accepts the certificate either as a Stream plus password or as an X509Certificate2
    /// object.
    /// </summary>
    void Sign(String signatureName, ISignatureOptions signature, SignatureOptions options, Stream certificate, String password);
    void Sign(String signatureName, ISignatureOptions signature, SignatureOptions options, global::System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    /// <summary>
    /// Takes the current owner password followed by the new user and owner passwords.
    /// </summary>
    void ChangePasswords(String ownerPassword, String newUserPassword, String newOwnerPassword);
    void Decrypt();
    void Open(Stream stream);
    void Open(Stream stream, String password, global::DraneZo.Security.ICustomSecurityHandler handler);
    void Close();
    Stream GetStream();
    IPropertyDictionary GetPropertyDictionary();
}

/// <summary>
/// SetTotal sets the step count, and ReportProgress passes both a step number and a percentage as a
/// double.
/// </summary>
internal interface IProgressReporter
{
    void SetTotal(int total);
    void ReportProgress(int step, double percent);
    void ReportMessage(string message);
    ProgressResult GetResult();
}

/// <summary>
/// The compressed flag is reported separately from GetData, so the raw bytes alone do not show
/// whether they are compressed.
/// </summary>
internal interface IEmbeddedResource
{
    string GetName();
    bool IsCompressed();
    ElementValue GetValue();
    byte[] GetData();
}

internal interface IObjectProvider
{
    object GetObject();
}

internal interface IReadOnlyAware
{
    bool IsReadOnly();
}

/// <summary>
/// Tree node contract with parent, root, child and leaf queries, plus Replace, RemoveNode and
/// FindValues, which edit or search the nodes below.
/// </summary>
internal interface AttributeValue2 : IShapeNode, IDomNode, IPropertyNode
{
    AttributeValue2[] GetChildren();
    INodeList GetNodes();
    ParentTreeItem[] GetValues();
    bool IsRoot();
    bool IsLeaf();
    bool HasValues();
    AttributeValue2 GetParent();
    AttributeValue2 GetRoot();
    void Replace(IDomNode oldNode, IDomNode newNode);
    List<ParentTreeItem> FindValues(IDomNode node);
    void RemoveNode(IDomNode node);
}

/// <summary>
/// Script-visible key/value store. Length is a long and Key takes a long index, so keys can be read
/// by position as well as by name.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[DomName("Storage")]
[Config(ElementFlags.Global | ElementFlags.WorkerGlobalScope)]
internal interface IStorage
{
    [DomName("length")]
    long Length { get; }
    [DomName("key")]
    String Key(long index);
    [DomName("getItem")]
    string GetItem(String key);
    [DomName("setItem")]
    void SetItem(String key, String value);
    [DomName("removeItem")]
    void RemoveItem(String key);
    [DomName("clear")]
    void Clear();
}

/// <summary>
/// Read-only child and sibling navigation; only the first and last child getters carry
/// NullableResult.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[NoInterfaceObject]
[Config(ElementFlags.Global | ElementFlags.WorkerGlobalScope)]
internal interface IParentNode
{
    [DomName("firstElementChild")]
    [NullableResult]
    AttributeContext FirstElementChild { get; }
    [DomName("lastElementChild")]
    [NullableResult]
    AttributeContext LastElementChild { get; }
    [DomName("previousElementSibling")]
    AttributeContext PreviousElementSibling { get; }
    [DomName("nextElementSibling")]
    AttributeContext NextElementSibling { get; }
    /// <summary>
    /// Counts element children only, as a plain int.
    /// </summary>
    [DomName("childElementCount")]
    int ChildElementCount { get; }
}

internal interface ITypeRegistry
{
    void Register(IHasSource source, Type type, TypeFactory factory);
    void Apply(IPatchApplier applier, ObjectTypeCallback callback);
}

/// <summary>
/// Indexed token source; GetText slices either by integer positions or by two token objects.
/// </summary>
internal interface ObjectRef : IIndexer
{
    ISourceToken GetByIndex(int index);
    ISourceToken Get(int index);
    IDefinition GetDefinition();
    string GetText(int start, int end);
    string GetText(ISourceToken start, ISourceToken end);
}

/// <summary>
/// Abstract base pairing a capability check with the conversion itself; each subclass must
/// implement both members.
/// </summary>
internal abstract class DimensionConverter
{
    public abstract bool CanConvert(Dimension unit);
    public abstract double Convert(double value, Dimension from, Dimension to);
}

/// <summary>
/// Page margin contract; Initialize receives the settings and a measurer, and Apply writes back
/// into a settings object. Content width has no setter.
/// </summary>
internal interface IMarginLayout
{
    void Initialize(IRenderSettings2 settings, IMeasurer measurer);
    void SetTopMargin(double value);
    void SetBottomMargin(double value);
    void Apply(IRenderSettings2 settings);
    double GetHeight();
    void SetHeight(double value);
    double GetWidth();
    void SetWidth(double value);
    double GetRightMargin();
    void SetRightMargin(double value);
    double GetLeftMargin();
    void SetLeftMargin(double value);
    double GetContentWidth();
}

/// <summary>
/// Cursor that is also cloneable, so a caller can copy its position. Next, Previous and their
/// element-only variants each return an INodeCursor.
/// </summary>
internal interface INodeCursor : IStyleObserver, ICloneable, IDisposable
{
    bool CanRead();
    bool CanWrite();
    INodeCursor Next();
    INodeCursor Previous();
    INodeCursor NextElement();
    INodeCursor PreviousElement();
}

/// <summary>
/// Visitor with one Visit overload per element type; C# picks the overload from the static type of
/// the argument at the call site.
/// </summary>
internal interface INodeVisitor
{
    void Visit(TextElement element);
    void Visit(ImageElement element);
    void Visit(TableElement element);
    void Visit(CellElement element);
    void Visit(RowElement element);
    void Visit(ListElement element);
    void Visit(LinkElement element);
    void Visit(ShapeElement element);
    void Visit(GroupElement element);
}

/// <summary>
/// Value type, so assignment copies all three fields. Level is a byte, limiting it to 0 through
/// 255.
/// </summary>
internal struct RunInfo
{
    public int Start;
    public int Length;
    public byte Level;
}

internal interface IScalable
{
    ScaledItem Scale(float factor);
}

/// <summary>
/// Exposes both IsUpdated and NeedsUpdate as separate queries beside the Update call.
/// </summary>
internal interface IUpdatable
{
    void Update();
    bool IsUpdated();
    bool NeedsUpdate();
    Item3 GetItem();
}

/// <summary>
/// Parser state: current and root nodes can be replaced, and open nodes are kept in a LinkedList,
/// which supports cheap insertion and removal at both ends.
/// </summary>
[ComVisible(true)]
[Config(ElementFlags.Global)]
internal interface ParseContext2 : IDocumentNode3
{
    Node4 GetCurrentNode();
    void SetCurrentNode(Node4 node);
    Node4 GetRootNode();
    void SetRootNode(Node4 node);
    List<ComponentBase> GetComponents();
    LinkedList<Node4> GetOpenNodes();
    bool HasNode(String name);
}

/// <summary>
/// Script-visible query result exposing number, string, boolean and single-node views plus snapshot
/// access.
/// </summary>
[ComVisible(true)]
[NoInterfaceObject]
[Config(ElementFlags.Global | ElementFlags.WorkerGlobalScope)]
internal interface IXPathResult
{
    [DomName("resultType")]
    XPathResultType ResultType { get; }
    [DomName("numberValue")]
    double NumberValue { get; }
    [DomName("stringValue")]
    string StringValue { get; }
    [DomName("booleanValue")]
    bool BooleanValue { get; }
    [DomName("singleNodeValue")]
    [NullableResult]
    SourceItem SingleNodeValue { get; }
    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }
    [DomName("snapshotLength")]
    int SnapshotLength { get; }
    /// <summary>
    /// NextNode is published as iterateNext, and GetNodeAt as snapshotItem, whose result may be
    /// null.
    /// </summary>
    [DomName("iterateNext")]
    SourceItem NextNode();
    [DomName("snapshotItem")]
    [NullableResult]
    SourceItem GetNodeAt(int index);
}

/// <summary>
/// Color space contract; conversions come in double-to-double and ushort-to-byte forms. All return
/// void, so results go into the target array the caller passes.
/// </summary>
internal interface ColorSpace2
{
    ColorProfile GetProfile();
    ColorSpaceKind GetKind();
    int GetComponentCount();
    ITextValue2 GetName();
    IAttributeCollection2 GetAttributes();
    IDomNode GetNode();
    void ToRgb(double[] source, double[] target);
    void ToRgb(ushort[] source, byte[] target);
    void ToCmyk(double[] source, double[] target);
    void ToCmyk(ushort[] source, byte[] target);
    void ToPixels(double[] source, byte[] target);
    void ToPixels(ushort[] source, byte[] target);
}

/// <summary>
/// Token position record with mutable index, line, column, start, stop and text.
/// </summary>
internal interface ISourceToken
{
    int GetIndex();
    void SetIndex(int value);
    int GetLine();
    void SetLine(int value);
    int GetColumn();
    void SetColumn(int value);
    int GetStart();
    void SetStart(int value);
    int GetStop();
    void SetStop(int value);
    string GetText();
    void SetText(string value);
}

internal interface ICellWriter
{
    void Write(int row, int column, ContextRef2 context);
}

/// <summary>
/// Builds an encryption property dictionary from user and owner passwords, a permission set and an
/// algorithm choice.
/// </summary>
internal interface IEncryptionFactory
{
    IPropertyDictionary CreateEncryption(String userPassword, String ownerPassword, global::DraneZo.PdfPermission permissions, global::DraneZo.CryptoAlgorithm algorithm);
}

internal interface IRenderPartContainer
{
    List<IRenderPart> GetParts();
    void AddPart(IRenderPart part);
}

/// <summary>
/// Type is passed by ref, so an implementation can read the incoming value and replace it; the bool
/// reports whether resolution succeeded.
/// </summary>
internal interface ITypeResolver
{
    bool TryResolve(TypeRequest request, ref Type type);
}

internal interface IFieldInfo
{
    byte GetFlags();
    string GetPrefix();
    String GetName();
    object GetValue();
    object GetDefaultValue();
    FieldDescriptor GetDescriptor();
}

internal interface IHandlerRegistry
{
    void Register(int id, HandlerEntry handler);
    void Register(string name, HandlerEntry handler);
}

internal interface IJobFactory
{
    IRenderJob CreateJob(string name);
}

/// <summary>
/// Test over a float array; the bool result says whether the values match.
/// </summary>
internal delegate bool ValuesPredicate(float[] values);

/// <summary>
/// IndexerName sets the emitted name of the indexer to ShapeAt. The indexer takes a long while
/// GetCount returns an int and Remove takes an int index.
/// </summary>
internal interface IShapeList
{
    int GetCount();
    [global::System.Runtime.CompilerServices.IndexerName("ShapeAt")]
    IShapeNode this[long index] { get; }
    int[] GetIndices();
    IShapeNode GetCurrent();
    void Add(IShapeNode shape);
    void Remove(int index);
    void Clear();
}

/// <summary>
/// Cross-reference record: object number, generation number and a long byte offset, so offsets
/// beyond the int range fit.
/// </summary>
internal sealed class XrefEntry
{
    public int Number;
    public int Generation;
    public long Offset;
}

internal interface ImageSource : IDomNode
{
    ITextValue2 GetName();
    ITextValue2 GetSubtype();
}

/// <summary>
/// Fluent registration: each Add method returns the registry so calls chain. The new() constraints
/// let an implementation create T through a parameterless constructor.
/// </summary>
[ComVisible(true)]
[Config(ElementFlags.Global)]
internal interface IElementRegistry
{
    IElementRegistry AddItem<T>() where T : ItemEntry, new();
    IElementRegistry AddFilter<T>() where T : ElementFilter, new();
    IElementRegistry AddHandler<T>() where T : ElementHandler, new();
}

/// <summary>
/// Tree node with parent, first and last child and both sibling links, plus depth level and a float
/// weight.
/// </summary>
internal interface PropertyInfo2
{
    short GetId();
    PropertyInfo2 GetParent();
    PropertyInfo2 GetFirstChild();
    PropertyInfo2 GetNextSibling();
    int GetLevel();
    float GetWeight();
    string GetName();
    string GetDescription();
    PropertyInfo2 GetPreviousSibling();
    string GetValue();
    PropertyInfo2 GetLastChild();
}

internal interface ILayoutProcessor
{
    void Process(LayoutBox box, Location location, List<LayoutFragment> fragments);
}

/// <summary>
/// Implicit values run 0 through 5 in declared order, so numeric comparisons follow the order
/// Unlinked, Linking, Linked, Evaluating, EvaluatingAsync, Evaluated.
/// </summary>
internal enum ModuleStatus
{
    Unlinked,
    Linking,
    Linked,
    Evaluating,
    EvaluatingAsync,
    Evaluated
}

internal interface IGroupRenderer
{
    void Render(NodeGroup group, float scale);
    void Render(NodeGroup group, AnnotationBuilder builder);
}

/// <summary>
/// Five lifecycle entry points with no return values, so any failure has to be signalled by
/// exceptions or state.
/// </summary>
internal interface ILifecycle
{
    void Initialize();
    void Start();
    void Stop();
    void Reset();
    void Shutdown();
}

internal enum ScopeOwner
{
    Any,
    Block,
    Flow
}

/// <summary>
/// T is limited to value types by the struct constraint. Add comes with no properties, one
/// key/value property or an array of them.
/// </summary>
internal abstract class EventReporter<T> : ReportBase where T : struct
{
    public abstract void Add(T eventId);
    public abstract void Add(T eventId, System.Collections.Generic.KeyValuePair<string, object> property);
    public abstract void Add(T eventId, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}

/// <summary>
/// Font description; the Derive overloads return new handles varying size, style, both, or a
/// transform Matrix, and Clone returns a handle of the same kind.
/// </summary>
internal interface IFontInfo
{
    System.Collections.Generic.Dictionary<string, IMeasure> Metadata();
    string[] FeatureNames();
    string FilePath();
    int UnitsPerEm();
    string FontName();
    int GlyphCount();
    Font BaseFont();
    float PointSize();
    FontStyle Style();
    Matrix TransformMatrix();
    FontHandle Clone();
    FontHandle Derive(float size);
    FontHandle Derive(float size, FontStyle style);
    FontHandle Derive(FontStyle style);
    FontHandle Derive(Matrix transform);
    float GetCharWidth(char character);
    GraphicsPath GetCharPath(char character, float x, float y);
}

/// <summary>
/// A public Equals(object) override in an implementing class satisfies this member implicitly.
/// </summary>
internal interface ICloneableValue
{
    object Clone();
    bool Equals(object other);
}

/// <summary>
/// Row-level bitmap access. LockBitmaps and UnlockBitmaps bracket access to locked pixel data, and
/// BitmapData from GDI+ LockBits stays valid only until UnlockBits.
/// </summary>
internal interface PixelWriter
{
    int GetHeight();
    int GetWidth();
    Bitmap GetBitmap();
    void SetBitmap(Bitmap bitmap);
    PixelFormat GetPixelFormat();
    BitmapData GetLockedData();
    long GetOffset();
    void SetOffset(long offset);
    void LockBitmaps();
    void DecodeRow(int row, ushort[] samples, byte[] colors, byte[] alpha);
    /// <summary>
    /// Returns both arrays through out parameters, so the implementation must assign them before
    /// returning.
    /// </summary>
    void ReadRow(int row, out byte[] colors, out byte[] alpha);
    void WriteRow(byte[] data);
    void UnlockBitmaps();
}

/// <summary>
/// Holds a single ValuePair3 that can be replaced with SetValue and read back with GetValue.
/// </summary>
internal interface IValueContainer
{
    void SetValue(ValuePair3 value);
    ValuePair3 GetValue();
}

/// <summary>
/// Pairs text with the Encoding it is associated with, so a caller can turn it back into bytes.
/// </summary>
internal interface IEncodedText
{
    System.String GetText();
    System.Text.Encoding GetEncoding();
}
