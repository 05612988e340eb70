/// <summary>
/// Declares the internal contracts, abstract bases, enums, delegates and plain data holders that
/// other code implements or calls; none of it contains executable logic. The only links visible
/// here are shared types: DocumentEntry is both returned by IEntryReader and consumed by
/// EntryProcessor, and IElementNode is both a self-referencing node contract and an argument of
/// NodeProcessor.ProcessNode. The text-state contract inherits cloning and disposal, so every
/// implementer must provide Clone and Dispose as well as its own accessors. Most properties here
/// come as Get/Set method pairs rather than C# properties, but several accessors are read-only,
/// such as the fill and stroke colours.
/// </summary>
internal interface ITextState : IStateSource, IEventSink, System.ICloneable, System.IDisposable
{
    double GetFontSize();
    void SetFontSize(double value);
    double GetCharacterSpacing();
    void SetCharacterSpacing(double value);
    double GetWordSpacing();
    void SetWordSpacing(double value);
    IPageContent GetFont();
    void SetFont(IPageContent value);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double value);
    DraneZo.Text.TextRenderingMode GetRenderingMode();
    void SetRenderingMode(DraneZo.Text.TextRenderingMode value);
    double GetLeading();
    void SetLeading(double value);
    double GetRise();
    void SetRise(double value);
    IMatrixTransform GetFillColor();
    IMatrixTransform GetStrokeColor();
    System.Object GetTag();
    void SetTag(System.Object value);
    IMatrixTransform Blend(IMatrixTransform other);
}
/// <summary>
/// The 18 members get implicit values 0 through 17 in declaration order, so reordering or inserting
/// a member shifts every later value; casting an out-of-range int such as 18 yields an unnamed
/// value, not an exception.
/// </summary>
internal enum ProcessingStage2
{
    Stage0, Stage1, Stage2, Stage3, Stage4, Stage5, Stage6, Stage7, Stage8, Stage9, Stage10, Stage11, Stage12, Stage13, Stage14, Stage15, Stage16, Stage17
}
/// <summary>
/// Most state is exposed as Get/Set pairs, but line cap has only a getter and rendering intent only
/// a setter, so code holding just this interface cannot change the cap or read back the intent.
/// </summary>
internal interface IGraphicsState2
{
    void ConcatTransform(AffineTransform transform);
    void Reset();
    void Save();
    void Restore();
    void Flush();
    void Finish();
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetDashPhase();
    void SetDashPhase(float value);
    int GetLineCap();
    /// <summary>
    /// Takes a stop index plus two points passed as four separate floats (x1, y1, x2, y2); the
    /// interface offers no way to read gradient stops back.
    /// </summary>
    void SetGradientStops(int index, float x1, float y1, float x2, float y2);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF value);
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetRotation();
    void SetRotation(float value);
    int GetFillRule();
    void SetFillRule(int value);
    int GetBlendMode();
    void SetBlendMode(int value);
    int GetSmoothing();
    void SetSmoothing(int value);
    int GetStrokeJoin();
    void SetStrokeJoin(int value);
    float GetFlatness();
    void SetFlatness(float value);
    void SetRenderingIntent(int value);
    System.Drawing.PointF GetTranslation();
    void SetTranslation(System.Drawing.PointF value);
    System.Drawing.PointF GetScaleFactor();
    void SetScaleFactor(System.Drawing.PointF value);
    System.Drawing.PointF GetSkew();
    void SetSkew(System.Drawing.PointF value);
    AffineTransform GetTransform();
    void SetTransform(AffineTransform value);
    /// <summary>
    /// Takes the clip region and an intersect switch and reports a bool; what true means is left to
    /// the implementer.
    /// </summary>
    bool ApplyClip(ClipRegion clip, bool intersect);
    PaintStyle2 GetPaint();
    void SetPaint(PaintStyle2 value);
}
/// <summary>
/// Implementers must supply both overloads, one of which takes EmitOptions and one of which does
/// not.
/// </summary>
internal interface IFragmentWriter
{
    void Emit(IPrinterContext context);
    void Emit(IPrinterContext context, EmitOptions options);
}
internal interface IInitializable
{
    void Initialize();
}
internal interface IEntryReader
{
    /// <summary>
    /// Reads from the caller's stream with an explicit entry count and returns a List, so callers
    /// get a mutable collection.
    /// </summary>
    System.Collections.Generic.List<DocumentEntry> ReadEntries(System.IO.Stream stream, int count);
}
/// <summary>
/// Takes no arguments and returns nothing; a delegate variable left null throws
/// NullReferenceException when invoked directly, so optional handlers are usually invoked with
/// ?.Invoke().
/// </summary>
internal delegate void CompletionHandler();
internal interface ISpacingAdjustable
{
    void SetSpacing(float spacing);
}
/// <summary>
/// Float counterpart of IIntRangeBounds, which also exposes a length; neither interface ties start,
/// end and length together, so their consistency rests on each implementer.
/// </summary>
internal interface IFloatRangeBounds
{
    float GetStart();
    char GetSymbol();
    float GetEnd();
}
internal interface IRenderStepper
{
    void Execute();
    void Advance();
    void Rewind();
    void Complete();
}
/// <summary>
/// T has no constraint, so value types are allowed here, unlike ValueHolderBase, which restricts T
/// to reference types.
/// </summary>
internal interface IValueHolder<T> : IValueBase
{
    T GetValue();
    void SetValue(T value);
}
internal interface IDocumentSink
{
    void Open();
    void Write(ICounterRange range);
    void Commit();
}
internal interface IFlagProvider
{
    bool IsSupported();
    bool IsAvailable();
    bool IsOpen();
    bool IsClosed();
    System.Object GetSource();
    string GetName();
    System.IO.Stream OpenStream();
}
/// <summary>
/// Offers a key check and a setter but no getter, so values can only be read through the
/// implementing type.
/// </summary>
internal interface IPropertyBag2
{
    bool ContainsKey(string key);
    void SetProperty(string key, object value);
}
/// <summary>
/// Subclasses must implement both members: one turns two doubles into a double result, the other
/// writes a double into a ParameterSet at an integer index.
/// </summary>
internal abstract class ValueCalculator
{
    public abstract double Interpolate(double from, double to);
    public abstract void ApplyAt(ParameterSet parameters, int index, double value);
}
internal interface ICancellable
{
    void Pause();
    void Resume();
}
/// <summary>
/// Each serialize overload has a twin that also takes an ICssTextWriter, so an implementation must
/// handle a style sheet, a rule list, a single rule and an element both with and without a
/// formatter.
/// </summary>
internal interface ITextSerializer
{
    void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer);
    void Serialize(ICssStyleSheet styleSheet, System.IO.TextWriter writer, ICssTextWriter formatter);
    void Serialize(ICssRuleList rules, System.IO.TextWriter writer);
    void Serialize(ICssRuleList rules, System.IO.TextWriter writer, ICssTextWriter formatter);
    void Serialize(ICSSRule rule, System.IO.TextWriter writer);
    void Serialize(ICSSRule rule, System.IO.TextWriter writer, ICssTextWriter formatter);
    void SerializeElement(Element2 element, ExportSettings settings, System.IO.TextWriter writer);
    void SerializeElement(Element2 element, ExportSettings settings, System.IO.TextWriter writer, ICssTextWriter formatter);
}
internal interface IFlagTester
{
    bool IsSet(int flag);
}
/// <summary>
/// The two named values occupy distinct bits, so they combine; for example EmbeddedProfile |
/// UseWithEmbeddedDataOnly is 3. Zero has no name and means neither bit is set. Test bits with
/// &amp; or HasFlag rather than equality.
/// </summary>
[System.Flags]
internal enum IccProfileFlags : uint
{
    EmbeddedProfile = 1, UseWithEmbeddedDataOnly = 2
}
internal interface IMeasurable
{
    double GetLength();
}
internal interface IIntRangeBounds
{
    char GetSymbol();
    int GetLength();
    int GetStart();
    int GetEnd();
}
/// <summary>
/// Public mutable fields: Length starts at 0.0 and Style at null until assigned, and any holder of
/// the reference can change them.
/// </summary>
internal sealed class TextSpan
{
    public double Length;
    public GlyphStyle Style;
}
internal interface IAsyncSource
{
    ByteBuffer3 GetBuffer();
    bool IsComplete();
}
internal interface IImageDescriber
{
    /// <summary>
    /// The token is nullable, so null is a legal argument that implementations have to handle
    /// alongside a real CancellationToken.
    /// </summary>
    System.Threading.Tasks.Task<System.Collections.Generic.List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
/// <summary>
/// ProcessEntry is internal abstract, so only types in the same assembly can override it.
/// </summary>
internal abstract class EntryProcessor : ProcessorBase
{
    internal abstract void ProcessEntry(DocumentEntry entry);
}
/// <summary>
/// Implicit values are RIGHT = 0, LEFT = 1, UP = 2, DOWN = 3; default(MoveDirection) is therefore
/// RIGHT.
/// </summary>
internal enum MoveDirection
{
    RIGHT, LEFT, UP, DOWN
}
/// <summary>
/// Exposes both a count and an emptiness test that implementers must keep in agreement; MergeNodes
/// combines an array of nodes according to a MergeStrategy.
/// </summary>
internal interface INodeCollection
{
    int GetCount();
    IMetricSource GetRoot();
    ContentNode MergeNodes(ContentNode[] nodes, MergeStrategy strategy);
    bool IsEmpty();
}
/// <summary>
/// Inherits IDisposable, so a provider can be scoped with a using statement around the calls to
/// GetContext.
/// </summary>
internal interface IContextProvider : System.IDisposable
{
    RenderContext GetContext();
}
internal abstract class NodeProcessor : NodeHandlerBase
{
    public abstract void ProcessNode(IGraphicsFactory2 factory, IElementNode node, IGraphicsContext2 context);
}
internal abstract class ValueMatcher
{
    public abstract string GetPattern();
    public abstract bool Matches(IAttributeMap3 attributes, MatchOptions options);
}
/// <summary>
/// A value type with sixteen int fields: default(Matrix4x4) has every entry at zero, not the
/// identity, which needs 1 on M11, M22, M33 and M44. Assignment copies all sixteen fields, so
/// changing a copy leaves the source unchanged.
/// </summary>
internal struct Matrix4x4
{
    public int M11;
    public int M12;
    public int M13;
    public int M14;
    public int M21;
    public int M22;
    public int M23;
    public int M24;
    public int M31;
    public int M32;
    public int M33;
    public int M34;
    public int M41;
    public int M42;
    public int M43;
    public int M44;
}
/// <summary>
/// ComVisible(true) exposes the interface to COM; each group of overloads carries the same ApiName,
/// so all three map to one external name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Definition(), ComponentVersion(AttributeTarget.Level3)]
internal interface IDocumentTraversal
{
    [ApiName("createNodeIterator")]
    DocumentNodeIterator CreateNodeIterator(DocumentNode root);
    /// <summary>
    /// whatToShow is a long, so it can carry mask values above the int range without overflow.
    /// </summary>
    [ApiName("createNodeIterator")]
    DocumentNodeIterator CreateNodeIterator(DocumentNode root, long whatToShow);
    [ApiName("createNodeIterator")]
    DocumentNodeIterator CreateNodeIterator(DocumentNode root, long whatToShow, INodeFilter filter);
    [ApiName("createTreeWalker")]
    DocumentTreeWalker CreateTreeWalker(DocumentNode root);
    [ApiName("createTreeWalker")]
    DocumentTreeWalker CreateTreeWalker(DocumentNode root, long whatToShow);
    [ApiName("createTreeWalker")]
    DocumentTreeWalker CreateTreeWalker(DocumentNode root, long whatToShow, INodeFilter filter);
}
/// <summary>
/// FindEntry returns a single IEncodingTable, while FindAll returns a list of IParserContext for
/// the same kind of name lookup.
/// </summary>
internal interface IEntryCatalog
{
    string[] GetNames();
    System.Collections.Generic.IEnumerable<IEncodingTable> GetEntries();
    IEncodingTable FindEntry(string name);
    IParserContext GetDefault();
    System.Collections.Generic.List<IParserContext> FindAll(string name);
}
/// <summary>
/// Receives the whole sample array and returns a single bool verdict for it.
/// </summary>
internal delegate bool SampleValidator(float[] samples);
internal interface IValueFormatter2
{
    string FormatValue(object value);
    ValueFormatter CreateFormatter();
}
internal interface IItemCollection
{
    void AddItem(ItemRecord item);
    void RemoveItem(ItemRecord item);
    void UpdateItem(ItemRecord item);
}
/// <summary>
/// Inherits IParser, so implementers must provide the parser members as well as these two search
/// methods.
/// </summary>
internal interface ISearchable : IParser
{
    bool MatchesEntry(SearchQuery query);
    /// <summary>
    /// index is passed by ref, so the caller must assign it before the call and reads the
    /// implementer's value afterwards; start is a separate by-value argument.
    /// </summary>
    bool TryFindIndex(SearchQuery query, ref int index, int start);
}
/// <summary>
/// A large node contract that also inherits IDisposable; navigation goes through parent, owner,
/// root, previous and next links plus child and item lists, all typed as IElementNode, so a tree
/// can be walked through this interface alone.
/// </summary>
internal interface IElementNode : System.IDisposable
{
    LayoutModel.LayoutMode GetBehavior();
    void SetBehavior(LayoutModel.LayoutMode value);
    IElementNode GetParent();
    void AppendChild(IElementNode child);
    System.Collections.Generic.IEnumerable<IElementNode> GetChildren();
    /// <summary>
    /// Nullable, so null is a distinct state from an opacity of 0.
    /// </summary>
    System.Nullable<float> GetOpacity();
    void SetOpacity(System.Nullable<float> value);
    PropertyValue GetFill();
    void SetFill(PropertyValue value);
    PropertyValue GetStroke();
    PropertyValue GetShadow();
    PropertyValue GetGlow();
    void SetGlow(PropertyValue value);
    PropertyValue GetOutline();
    void SetOutline(PropertyValue value);
    PropertyValue GetBackground();
    void SetBackground(PropertyValue value);
    PropertyValue GetBorder();
    PropertyValue GetHighlight();
    PropertyValue GetOverlay();
    void SetOverlay(PropertyValue value);
    LayoutModel.LayoutDirection GetLayout();
    void SetLayout(LayoutModel.LayoutDirection value);
    System.Collections.Generic.IList<IElementNode> GetItems4();
    void SetItems(System.Collections.Generic.IList<IElementNode> value);
    PropertyValue GetMargin();
    void SetMargin(PropertyValue value);
    PropertyValue GetPadding();
    PropertyValue GetContentBox();
    CssStyleDeclaration GetAnchor();
    void SetAnchor(CssStyleDeclaration value);
    CssStyleDeclaration GetOrigin();
    void SetOrigin(CssStyleDeclaration value);
    PropertyValue GetClip();
    void SetClip(PropertyValue value);
    int GetZIndex();
    void SetZIndex(int value);
    int GetRowCount();
    void SetRowCount(int value);
    bool IsVisible();
    void SetVisible(bool value);
    bool IsLocked();
    bool IsSelected();
    bool IsHidden();
    void SetHidden(bool value);
    bool IsEnabled();
    bool IsFocused();
    bool IsExpanded();
    bool IsCollapsed();
    void SetCollapsed(bool value);
    bool IsReadOnly();
    void SetReadOnly(bool value);
    bool IsDirty();
    bool IsPinned();
    bool IsSealed();
    void SetSealed(bool value);
    bool IsMarked();
    bool IsActive();
    bool IsRequired();
    void SetRequired(bool value);
    bool IsEmpty();
    bool IsDefault();
    void SetDefault(bool value);
    PropertyValue GetHeader();
    void SetHeader(PropertyValue value);
    PropertyValue GetFooter();
    void SetFooter(PropertyValue value);
    BorderStyleInfo GetBorderStyle();
    void SetBorderStyle(BorderStyleInfo value);
    TextStyleInfo GetTextStyle();
    void SetTextStyle(TextStyleInfo value);
    ImageStyleInfo GetImageStyle();
    void SetImageStyle(ImageStyleInfo value);
    ShapeStyleInfo GetShapeStyle();
    void SetShapeStyle(ShapeStyleInfo value);
    PropertyValue GetStart();
    PropertyValue GetEnd();
    void SetEnd(PropertyValue value);
    PropertyValue GetCenter();
    void SetCenter(PropertyValue value);
    PropertyValue GetAnchorPoint();
    void SetAnchorPoint(PropertyValue value);
    PropertyValue GetSource();
    PropertyValue GetTarget();
    void SetTarget(PropertyValue value);
    PropertyValue GetPreview();
    void SetPreview(PropertyValue value);
    PropertyValue GetFrame();
    void SetFrame(PropertyValue value);
    PropertyValue GetCursor();
    void SetCursor(PropertyValue value);
    PropertyValue GetTooltip();
    void SetTooltip(PropertyValue value);
    PropertyValue GetLabel();
    PropertyValue GetTitle();
    PropertyValue GetDescription();
    PropertyValue GetCaptionText();
    void SetCaptionText(PropertyValue value);
    PropertyValue GetIcon();
    void SetIcon(PropertyValue value);
    PropertyValue GetImage();
    void SetImage(PropertyValue value);
    PropertyValue GetBadge();
    System.Tuple<string, string> GetNameValue();
    PropertyValue GetMetadata();
    void SetMetadata(PropertyValue value);
    PropertyValue GetPayload();
    void SetPayload(PropertyValue value);
    CommandObject GetCommand();
    void SetCommand(CommandObject value);
    PropertyValue GetAction();
    void SetAction(PropertyValue value);
    EventHandlerInfo GetHandler();
    void SetHandler(EventHandlerInfo value);
    string GetKey();
    void SetKey(string value);
    PropertyValue GetValue();
    void SetValue(PropertyValue value);
    bool GetFlag();
    void SetFlag(bool value);
    StyleSheet GetStyleSheet();
    void SetStyleSheet(StyleSheet value);
    StyleSheet GetTheme();
    void SetTheme(StyleSheet value);
    PropertyValue GetSettings();
    void SetSettings(PropertyValue value);
    LayoutInfo GetLayoutInfo();
    bool IsReady();
    void SetReady(bool value);
    IElementNode GetOwner();
    System.Type[] GetTypes();
    /// <summary>
    /// The five Update overloads add parameters one at a time (x, y, immediate, recursive);
    /// implementers must provide all of them.
    /// </summary>
    void Update();
    void Update(float x);
    void Update(float x, float y);
    void Update(float x, float y, bool immediate);
    void Update(float x, float y, bool immediate, bool recursive);
    RenderTarget GetCanvas();
    void SetCanvas(RenderTarget value);
    RenderTarget GetPainter();
    void SetPainter(RenderTarget value);
    RenderTarget GetRenderer();
    void SetRenderer(RenderTarget value);
    RenderTarget GetMeasurer();
    void SetMeasurer(RenderTarget value);
    ViewportInfo GetViewport();
    void SetViewport(ViewportInfo value);
    TransformMatrix ApplyTransform(PropertyValue first, PropertyValue second, PropertyValue third, PropertyValue fourth);
    TransformMatrix ScaleBy(float factor);
    TransformMatrix GetIdentityMatrix();
    TransformMatrix InvertMatrix();
    TransformMatrix ResetMatrix();
    IGraphicsState4 GetGeometry();
    void SetGeometry(IGraphicsState4 value);
    PropertyValue GetBounds();
    void SetBounds(PropertyValue value);
    PropertyValue GetOffset();
    void SetOffset(PropertyValue value);
    PropertyValue GetSize();
    void SetSize(PropertyValue value);
    PropertyValue GetScale();
    void SetScale(PropertyValue value);
    PropertyValue GetRotationTransform();
    void SetRotationTransform(PropertyValue value);
    bool IsSnapEnabled();
    void SetSnapEnabled(bool value);
    float GetZoom();
    void SetZoom(float value);
    PropertyValue GetPivot();
    void SetPivot(PropertyValue value);
    float GetScrollX();
    void SetScrollX(float value);
    float GetScrollY();
    void SetScrollY(float value);
    /// <summary>
    /// Maps string keys to lists of int; the getter and setter work with the Dictionary type itself
    /// rather than an abstraction.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetIndex();
    void SetIndex(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);
    IElementNode GetPrevious();
    void SetPrevious(IElementNode value);
    IElementNode GetNext();
    void SetNext(IElementNode value);
    /// <summary>
    /// Nullable, so a missing bounding box is null rather than RectangleF.Empty.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetBoundingBox();
    void SetBoundingBox(System.Nullable<System.Drawing.RectangleF> value);
    System.Tuple<float, float> GetSpacing();
    void SetSpacing(System.Tuple<float, float> value);
    IElementNode GetRoot();
    void SetRoot(IElementNode value);
}
/// <summary>
/// Exposes three read-only RequirementList properties under the external names given by ApiName;
/// nothing here sets them.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), DomAttribute(), Definition(), ComponentVersion(AttributeTarget.Level3)]
internal interface ISupportRequirements
{
    [ApiName("requiredFeatures")]
    RequirementList RequiredFeatures { get; }
    [ApiName("requiredExtensions")]
    RequirementList RequiredExtensions { get; }
    [ApiName("systemLanguage")]
    RequirementList SystemLanguage { get; }
}
internal interface IStreamSource
{
    StreamHeader2 GetHeader();
    System.IO.Stream OpenStream();
    int GetLength();
    bool CanSeek();
}
/// <summary>
/// The class constraint restricts T to reference types, so null is always a possible value for
/// GetValue and SetValue.
/// </summary>
internal abstract class ValueHolderBase<T> where T : class
{
    public abstract T GetValue();
    public abstract void SetValue(T value);
}
internal interface IEntryHolder
{
    System.Collections.Generic.List<IHandleProvider> GetEntries();
    void AddEntry(IHandleProvider entry);
}
/// <summary>
/// The bool setters SetVisible and SetLocked are not matched one for one by getters: only
/// visibility can be read back here.
/// </summary>
internal interface IPageLayout2
{
    void SetPageIndex(int index);
    bool IsVisible();
    void SetVisible(bool value);
    void SetLocked(bool value);
    int GetColumns();
    void SetColumns(int value);
    LayoutStyle GetStyle();
    void SetStyle(LayoutStyle value);
    int GetMargin();
    void SetMargin(int value);
    BorderInfo GetBorder();
    void SetBorder(BorderInfo value);
    void SetData(byte[] data);
    void SetOffset(float x, float y);
    void Invalidate();
    void Clear();
    void Commit();
    System.Collections.Generic.IDictionary<int, LayoutStyle> GetStyles();
    LayoutStyle GetStyleAt(int index);
    LayoutStyle FindStyle(BorderInfo border);
    LayoutSlot Resolve(LayoutSlot slot);
}
/// <summary>
/// An interface may only inherit interfaces in C#, so FactoryBase must itself be an interface
/// despite its name.
/// </summary>
internal interface IRenderFactory : FactoryBase
{
    IDomImplementation CreateFrom(RenderContext2 context);
}
internal interface IConverter3
{
    IActionRegistry Convert(ConvertSource source);
}
/// <summary>
/// Offset and Size are uint, so they cannot go negative; both start at 0 and Record at null until
/// set.
/// </summary>
internal sealed class GlyphEntry : GlyphBase
{
    internal GlyphRecord Record;
    internal uint Offset;
    internal uint Size;
}
/// <summary>
/// Run receives a CancellationToken and an Action callback; the job is also IDisposable, so its
/// holder must dispose of it.
/// </summary>
[ComponentVersion(AttributeTarget.Level2)]
internal interface IAsyncJob : System.IDisposable
{
    void Run(System.Threading.CancellationToken cancellationToken, System.Action callback);
}
