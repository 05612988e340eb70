/// <summary>
/// Declares the contracts, delegates, enums and small data holders that the rest of the program
/// implements or passes around, so all behaviour lives in implementing types. Some contracts refer
/// back to each other. IPageFactory hands out an IPageFactoryExtended, which itself extends
/// IPageFactory. IDocumentContext returns an IEventSink3 whose methods take an IDocumentContext
/// again. Several interfaces are marked ComVisible, and three of them attach Tag strings that pair
/// each C# member with a camelCase name. The data holders expose public fields with no checks, so
/// any rule linking those fields is kept by the callers.
/// </summary>
internal interface IStateHost
{
    NodeKind5 GetSource();
    IdentifierExpression2 GetTarget();
    ReadOnlyArray<ElementBase> GetItems();
    ExpressionNode2 GetExpression();
    bool IsReady();
    bool IsEnabled();
    bool IsVisible();
    bool IsLocked();
    ExpressionContext GetContext();
}

internal interface IParentNode : ILanguageAware
{
    PropertyResult GetChild();
    void SetChild(PropertyResult child);
}

internal interface IQueryProvider
{
    System.Collections.Generic.IEnumerable<IPageElement> QueryByFilter(PageAnnotationCollector collector);
    System.Collections.Generic.IEnumerable<IPageElement> QueryByOrder(CellContent content);
}

internal interface IVisitor4
{
    void Visit(ITextEmitter emitter);
}

internal interface IGeometryMeasure
{
    void Measure(IDrawingState state, IMetricCalculator calculator);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetWidth();
    double GetHeight();
    double GetDepth();
}

/// <summary>
/// Marked ComVisible, so this interface is exposed to COM clients. The Tag on the method carries
/// the camelCase name getOverrideStyle, while the C# member keeps the PascalCase name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Interface)]
internal interface IStyledElement : IStyleSheetHost
{
    [Tag("getOverrideStyle")]
    ICssStyleDeclaration GetOverrideStyle(Element6 element, string pseudoElement);
}

internal interface IElementCollector : IRenderer3
{
    System.Collections.Generic.List<Element6> CollectElements(System.Collections.Generic.List<NullableText> items);
    /// <summary>
    /// The constraint admits only FlaggedDisposable or a type derived from it. TValue appears only
    /// in the return type, so the compiler cannot infer it and every call must name it explicitly,
    /// as in ResolveValue&lt;SomeType&gt;(key).
    /// </summary>
    TValue ResolveValue<TValue>(string key) where TValue : FlaggedDisposable;
}

internal interface IMatcher
{
    /// <summary>
    /// With out, the implementation must assign value on every return path, so the caller gets no
    /// input through it. On a false result the caller should treat the assigned value as
    /// meaningless.
    /// </summary>
    bool TryMatch(Context6 context, Reference reference, out ScriptValue2 value);
    /// <summary>
    /// With ref, the caller's current value goes in and may come back unchanged. This lets a caller
    /// pre-fill a fallback that survives a failed match.
    /// </summary>
    bool TryMatchRef(Context6 context, Reference reference, ref ScriptValue2 value);
    bool TryMatchObject(Context6 context, object target, out ScriptValue2 value);
    bool Accepts(ScriptValue2 value);
}

internal interface IRangeSetter
{
    void SetStart(StringHandler handler);
    void SetEnd(StringHandler handler);
}

internal interface IFilterTransform
{
    FilterContext Transform(FilterContext context);
}

/// <summary>
/// Counterclockwise is 0, so an unassigned field or default(TextDirection) reads as
/// Counterclockwise rather than Clockwise.
/// </summary>
internal enum TextDirection
{
    Counterclockwise = 0,
    Clockwise = 1,
}

internal interface IDimensions
{
    int GetRows();
    int GetColumns();
}

internal interface IStringFormatter
{
    string Format(object value);
    OperandKind3 GetFormatInfo();
}

internal interface IToggle2
{
    void SetState(bool state);
    bool GetState();
    IToggle2 Clone5();
    void CopyFrom(IToggle2 source);
}

internal abstract class TextSerializerBase
{
    public abstract void WriteTo(System.IO.TextWriter writer);
}

internal interface IValidatable
{
    bool IsValid();
}

internal interface IPageFactory
{
    INode2 CreateA();
    IGraphicsBuilder CreateB();
    IPathBuilder2 CreateC();
    IMatrixTransform CreateD();
    ITransformBuilder CreateE();
    IFluentBuilder2 CreateF();
    IPageFactoryExtended CreateG();
    IContentBuilder CreateH();
    INode2 CreateWithFlag(bool flag);
    INode2 CreateFromList(System.Collections.Generic.List<IContentWriter2> writers);
}

/// <summary>
/// Plain mutable holder with no constructor. Indices stays null until assigned. Offset is a long
/// while Length is an int, so an offset may pass int.MaxValue but a single length cannot.
/// </summary>
internal sealed class PackedHeader
{
    public int Version;
    public int Flags;
    public long Offset;
    public int Length;
    public int[] Indices;
}

internal interface IBatchProcessor
{
    /// <summary>
    /// The token is a struct passed by value. Cancelling its source still reaches the
    /// implementation, because copies of a token observe the same source.
    /// </summary>
    void ProcessBatch(DisposableBase2 owner, EnumerableSourceBase[] sources, IPrintSession session, System.Threading.CancellationToken cancellationToken);
}

/// <summary>
/// Same shape as System.Action&lt;T&gt;, but delegate types do not convert into each other. A
/// lambda fits either, while an existing Action&lt;T&gt; instance must be wrapped, for example new
/// ActionHandler2&lt;T&gt;(action.Invoke).
/// </summary>
internal delegate void ActionHandler2<T0>(T0 arg);

internal delegate bool CharPredicate(string text, char character);

internal interface IConverter
{
    StyleApplier3 Convert(ParseResult result);
}

internal interface IDocumentNode2
{
    void SetParent(ComponentHost3 parent);
    ComponentHost3 GetParent();
    RunProperties GetOwner();
}

/// <summary>
/// Three input forms (string, TextReader, IStyleSource) each come in variants. The generic variant
/// fixes the result type at compile time, the System.Type variant picks it at run time, and the
/// untyped variant leaves the choice to the implementation.
/// </summary>
internal interface IDeserializer
{
    T DeserializeFromString<T>(string text);
    T DeserializeFromReader<T>(System.IO.TextReader reader);
    object DeserializeFromReader(System.IO.TextReader reader);
    object DeserializeTypedString(string text, System.Type type);
    object DeserializeTypedReader(System.IO.TextReader reader, System.Type type);
    T DeserializeFromNode<T>(IStyleSource source);
    object DeserializeFromNode(IStyleSource source);
    object DeserializeTypedNode(IStyleSource source, System.Type type);
}

/// <summary>
/// The converters arrive as an IEnumerable, so an implementation that walks them twice may
/// enumerate a lazy sequence twice.
/// </summary>
internal delegate IVisitor3 ElementFactoryHandler(IAttributeResolver attributes, ITypeResolver types, System.Collections.Generic.IEnumerable<IConverterContext> converters, int depth);

/// <summary>
/// Nearly every style aspect has a Get/Set pair. GetItemAt and IsSelected have no matching setter,
/// and SetFlags has no matching getter. ClipMode serves both pen and outline, and FrameState serves
/// header, footer and caption, so a value can move between those slots without conversion.
/// </summary>
internal interface IStyleSheet
{
    void Reset();
    void Apply();
    bool IsApplied();
    void Lock();
    void Unlock();
    void Refresh();
    object GetTag();
    void Merge(IStyleSheet other);
    ColorValue8 GetFillBrush();
    void SetFillBrush(ColorValue8 brush);
    ColorValue8 GetStrokeBrush();
    void SetStrokeBrush(ColorValue8 brush);
    PixelFormat3 GetFont();
    void SetFont(PixelFormat3 font);
    ClipMode GetPen();
    void SetPen(ClipMode pen);
    BrushRef GetShadow();
    void SetShadow(BrushRef shadow);
    CodeIndex GetBorder();
    void SetBorder(CodeIndex border);
    float GetOpacity();
    void SetOpacity(float opacity);
    KernelSettings GetMargin();
    void SetMargin(KernelSettings margin);
    float GetSpacing();
    void SetSpacing(float spacing);
    ModeFlags GetAlignment();
    void SetAlignment(ModeFlags alignment);
    int GetZIndex();
    void SetZIndex(int zIndex);
    System.Drawing.PointF GetLocation();
    void SetLocation(System.Drawing.PointF location);
    Chunk GetSize();
    void SetSize(Chunk size);
    ItemSequence4 GetRotation();
    void SetRotation(ItemSequence4 rotation);
    int GetLevel();
    void SetLevel(int level);
    bool GetVisibleFlag();
    void SetVisibleFlag(bool visible);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
    System.Collections.Generic.IDictionary<int, ImageTile> GetItemsById();
    void SetItemsById(System.Collections.Generic.IDictionary<int, ImageTile> items);
    DataEntry GetItemAt(int index);
    bool GetEnabledFlag();
    void SetEnabledFlag(bool enabled);
    int GetWidthValue();
    void SetWidthValue(int width);
    ViewState GetLayout();
    void SetLayout(ViewState layout);
    void Invalidate();
    ClipMode GetOutline();
    void SetOutline(ClipMode outline);
    TextRun2 GetFill();
    void SetFill(TextRun2 fill);
    float GetScale();
    void SetScale(float scale);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    System.Drawing.PointF GetPivot();
    void SetPivot(System.Drawing.PointF pivot);
    RenderMode GetTransform();
    void SetTransform(RenderMode transform);
    float GetTilt();
    void SetTilt(float tilt);
    ColorType2 GetClip();
    void SetClip(ColorType2 clip);
    ColorMode3 GetEffect();
    void SetEffect(ColorMode3 effect);
    System.Drawing.PointF GetCenter();
    bool IsSelected();
    /// <summary>
    /// BitVector32 is a 32-bit value type, so the sheet receives a copy. Changing the caller's
    /// variable after the call does not reach the sheet.
    /// </summary>
    void SetFlags(System.Collections.Specialized.BitVector32 flags);
    void SetCenter(System.Drawing.PointF center);
    RecordKind GetBackground();
    void SetBackground(RecordKind background);
    ObjectTypes GetForeground();
    void SetForeground(ObjectTypes foreground);
    FrameState GetHeader();
    void SetHeader(FrameState header);
    FrameState GetFooter();
    void SetFooter(FrameState footer);
    FrameState GetCaption();
    void SetCaption(FrameState caption);
}

internal interface IBitmapSource
{
    int GetWidth();
    int GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap bitmap);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData GetBitmapData();
    long GetStride();
    void SetStride(long stride);
    void LockPixels();
    /// <summary>
    /// Span&lt;byte&gt; is a ref struct, so neither span can be stored in a field, captured by a
    /// lambda or kept across an await. Both must be used within the calling method.
    /// </summary>
    void CopyPixels(byte[] buffer, System.Span<byte> first, System.Span<byte> second);
    /// <summary>
    /// Both spans come back through out parameters and share the same ref-struct limits. They must
    /// be consumed before the caller returns.
    /// </summary>
    void SplitPixels(int offset, out System.Span<byte> first, out System.Span<byte> second);
    void WritePixels(System.Span<byte> pixels);
    void Release();
}

/// <summary>
/// Solid is 0 and so is the default of any unassigned FillStyle2 field.
/// </summary>
internal enum FillStyle2
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}

internal interface IImageDescriber
{
    /// <summary>
    /// The token is Nullable&lt;CancellationToken&gt;, so null is a legal argument. It is distinct
    /// from CancellationToken.None, and the implementation decides how to treat it.
    /// </summary>
    System.Threading.Tasks.Task<System.Collections.Generic.List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}

/// <summary>
/// Explicit layout overlays the two bytes on the 16-bit char, making the struct two bytes wide.
/// Writing Value updates both bytes, and writing either byte changes Value.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct PixelUnion
{
    [System.Runtime.InteropServices.FieldOffset(1)]
    public byte HighByte;
    [System.Runtime.InteropServices.FieldOffset(0)]
    public byte LowByte;
    /// <summary>
    /// Value shares offset 0 with LowByte. Which byte is the low half depends on the machine's byte
    /// order, not on the field names.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    public char Value;
}

internal interface IRenderable4
{
    StoreHolder GetRenderer();
}

internal interface IBoundsProvider2
{
    bool HasBounds();
    System.Drawing.RectangleF GetBounds();
}

internal interface IRowCounter
{
    void Reset();
    int Advance(int step);
    int GetCount();
    int GetTotal();
    void SetCount(int count);
    void ClearCount();
    void Increment(int amount);
    void Decrement(int amount);
    int GetIndex();
    string GetLabel();
}

internal interface IMeasurable : IPoint3Source
{
    TextBlock2 GetUnit();
    double GetValue();
    double GetScale();
    void SetScale(double scale);
    ElementOwner GetRange();
    /// <summary>
    /// Redeclaring ToString on an interface adds a member that every class already satisfies
    /// through the public object.ToString. An implementer gets the inherited text unless it
    /// overrides it.
    /// </summary>
    string ToString();
}

internal interface IItemList3
{
    System.Collections.Generic.List<IItemHolder> GetItems();
    void AddItem(IItemHolder item);
}

internal interface IEventSink3
{
    void Subscribe(IDocumentContext context);
    void Notify(IDocumentContext context, FontRegistry3 registry);
}

internal interface IConverterContext
{
    bool CanConvert(System.Type type);
    object ReadValue(IStyleSource source, System.Type type);
    void ApplyValue(IVisitorHost host, object value, System.Type type);
}

/// <summary>
/// Two overloads accept the rules with either an open Stream or a path string. With the Stream
/// form, the caller decides who opens and disposes the stream.
/// </summary>
internal interface IStreamWriter2
{
    void Write(RuleSetBase rules, System.IO.Stream stream);
    void Write(RuleSetBase rules, string path);
}

internal interface IPairProvider
{
    IFontHost GetFirst();
    IFontHost GetSecond();
}

internal interface IPageLayouter
{
    PdfFontWrapper Layout(IDocumentNode3 node, DraneZo.Page page);
}

internal interface IEventRaiser
{
    void AddHandler(IndexChangedHandler handler);
}

internal interface IDocumentElement : IChannelState, IStreamObject, DocumentContext
{
    INamedValue GetParent();
    INamedValue GetRoot();
    void SetParent(INamedValue parent);
    string GetTagName();
    ITextCursor GetDocument();
    INamedValue GetContainer();
    INumericValue GetFontSize();
    FontFlags GetStyle();
    IAxisRange GetAttributes();
    INumericValue GetMarginTop();
    INumericValue GetMarginBottom();
    INumericValue GetMarginLeft();
    INumericValue GetMarginRight();
    INumericValue GetPaddingTop();
    INumericValue GetPaddingBottom();
    INumericValue GetPaddingLeft();
    INumericValue GetPaddingRight();
    INumericValue GetBorderTop();
    INumericValue GetBorderBottom();
    INumericValue GetBorderLeft();
    PdfStream GetChildrenA();
    PdfStream GetChildrenB();
    PdfStream GetChildrenC();
    ResourceNameSet GetTextRun();
    void SetTextRun(ResourceNameSet textRun);
    INamedValueMap GetFontInfo();
    INamedValue GetDefaultParent();
    INamedValueMap GetFontFamily();
    GlyphIdCollection GetFormat();
    void SetFormat(GlyphIdCollection format);
    bool IsVisibleElement();
}

internal interface IShapeBuilder
{
    IPathBuilder4 BuildShape(Canvas canvas, IResourceSession session, GlyphInfo2 glyph, bool fill);
    void Begin();
    void End();
    void Reset();
    void Append(IPathBuilder4 path);
}

internal interface ILinkInfo
{
    string GetTarget();
    EntryKind2 GetSource();
    IMessageCatalog GetKind();
}

internal interface IMarkSource
{
    GeometryCollection GetMark(AttributeReader reader);
}

internal delegate bool StringPairPredicate(string first, string second);

/// <summary>
/// Values run consecutively from 0 to 17, and None is 0, so an unassigned UnderlineStyle means no
/// underline.
/// </summary>
internal enum UnderlineStyle
{
    None = 0,
    Words = 1,
    Single = 2,
    Double = 3,
    Heavy = 4,
    Dotted = 5,
    HeavyDotted = 6,
    Dashed = 7,
    HeavyDashed = 8,
    LongDashed = 9,
    HeavyLongDashed = 10,
    DotDash = 11,
    HeavyDotDash = 12,
    DotDotDash = 13,
    HeavyDotDotDash = 14,
    Wavy = 15,
    HeavyWavy = 16,
    DoubleWavy = 17,
}

internal interface IIndexedCollection2
{
    int GetCount();
    /// <summary>
    /// The indexer takes a long, while GetCount returns an int and RemoveAt takes an int. A caller
    /// looping up to GetCount() can pass its int counter to both, since int widens to long
    /// implicitly.
    /// </summary>
    IChannelState this[long index] { get; }
    int[] GetIndices();
    IChannelState GetCurrent();
    void SetCurrent(IChannelState current);
    void RemoveAt(int index);
    void Clear();
}

internal interface INamespaceResolver2
{
    string GetPrefix();
    string GetNamespaceUri();
    IXmpValue GetDocument2();
    string GetLocalName();
    string GetQualifiedName();
    string GetBaseUri();
    string GetLanguage();
    string GetValue();
    string GetTitle();
    string GetDescription();
    string GetEncoding();
    void AddMapping(string prefix, string uri);
    void AddMappingWithScope(string prefix, string uri, string scope);
    string Resolve(string prefix);
    string Lookup(string uri);
    System.Xml.XmlNamespaceManager GetManager();
}

internal interface ISlotTable
{
    int GetSlotCount();
    int GetUsedCount();
    Vector3D GetSlot(int index);
    bool TrySetSlot(int index, Vector3D value);
    bool SetSlot(int index, Vector3D value);
    bool IsSlotUsed(int index);
    IStreamObject[] GetSlots();
}

internal interface ITreeNode2 : IChannelState, IStreamObject, DocumentContext
{
    ITreeNode2[] GetChildren();
    IMutableNodeList GetData();
    ValuePair4[] GetPairs();
    bool IsLeaf();
    bool IsRoot();
    bool HasChildren();
    ITreeNode2 GetParent();
    ITreeNode2 GetNextSibling();
    void Replace(IStreamObject oldItem, IStreamObject newItem);
    System.Collections.Generic.List<ValuePair4> FindAll(IStreamObject item);
    void Remove(IStreamObject item);
}

/// <summary>
/// GlyphIndices uses ushort, so each entry is limited to 0..65535. Both arrays stay null until
/// assigned.
/// </summary>
internal sealed class CompressedGlyphTable : FileHeader4
{
    public ushort[] GlyphIndices;
    public GridPoint[] GlyphRuns;
}

internal sealed class NameValuePair2
{
    public string Name;
    public string Value;
}

internal interface IResolver3
{
    LayoutRenderer Resolve(XmlCursor cursor);
}

internal interface IDocumentProcessor
{
    Binding GetContext();
    ColorValue2 GetResult();
    FontWeight2 GetOptions();
    bool TryProcess(ResourceProvider3 resources, IBuilderFactory factory, int index, IPageInfo page, out ITextMetrics metrics);
}

internal interface IExpressionEvaluator2
{
    ItemBucket Evaluate(ModuleBase2 module);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal interface IFluentBuilder
{
    /// <summary>
    /// The new() constraint requires each T to have a public parameterless constructor. Each method
    /// returns IFluentBuilder, so calls chain, as in With&lt;A&gt;().Include&lt;B&gt;().
    /// </summary>
    IFluentBuilder With<T>() where T : PageElementHandler, new();
    IFluentBuilder Add15<T>() where T : RenderNode, new();
    IFluentBuilder Include<T>() where T : ComponentBase2, new();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CSSMediaRule")]
[Scope(ElementKind.Interface)]
internal interface ICssMediaRule : ICssRule
{
    [Tag("media")]
    IStringList Media { get; }
    [Tag("cssRules")]
    ICssRuleList CssRules { get; }
    /// <summary>
    /// Index and return value are long. The Tag strings give the camelCase names insertRule and
    /// deleteRule alongside the C# names.
    /// </summary>
    [Tag("insertRule")]
    long InsertRule(string rule, long index);
    [Tag("deleteRule")]
    void DeleteRule(long index);
}

/// <summary>
/// Matches System.Predicate&lt;T&gt; in shape but is a separate type. An existing
/// Predicate&lt;T&gt; instance cannot be assigned to it without wrapping.
/// </summary>
internal delegate bool Predicate2<T0>(T0 item);

internal interface IPropertyWriter
{
    GlyphInfo GetGlyph(ShapeContainer container);
    void SetProperty(GlyphInfo glyph, uint value);
    void SetPropertyWithName(GlyphInfo glyph, uint value, string name);
}

internal interface IReplacer
{
    ParseContext Replace(TreeNodeBase node, ParseContext context);
}

internal interface IValueHolder3
{
    object GetValue();
}

internal interface IPairedNode
{
    NodeDefinition GetFirst();
    NodeCollection2 GetSecond();
}

/// <summary>
/// Enumerating yields KeyValuePair&lt;string, IStreamObject&gt;, so foreach gives pair.Key and
/// pair.Value. The non-generic IEnumerable is listed too, as IEnumerable&lt;T&gt; requires.
/// </summary>
internal interface IKeyedEnumerable : INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable
{
    INamedValue GetParent();
    ObjectIdentifier GetKeys();
    IStreamObject GetValue();
}

/// <summary>
/// A jagged array: Chunks is null until assigned, each inner array may have its own length, and any
/// inner slot may itself be null.
/// </summary>
internal sealed class ByteChunks
{
    internal byte[][] Chunks;
}

internal interface IAssetResolver
{
    IPathSegments ResolveAsset(XmlCursor cursor);
    IPathSegments Resolve(XmlCursor cursor);
}

internal interface IStyleResolver3
{
    bool TryResolveStyle(Element6 element, ref ResolvedDescriptor descriptor);
    bool TryResolveLayout(Element6 element, ref HostElement host);
}

internal interface IHttpTransport
{
    string GetResponseText(string url);
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream content);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream output);
}

internal interface IBuilderWriter
{
    string BuildString(System.Text.StringBuilder builder);
}

/// <summary>
/// Each member is a distinct power of two, so values can be OR-ed into a mask and tested with
/// &amp;. For example, DeviceRGB | Lab is 66, and (mask &amp; Lab) != 0 finds Lab. Without a Flags
/// attribute, ToString prints such a mask as the number 66.
/// </summary>
internal enum ColorSpaceKind
{
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 16,
    CalRGB = 32,
    Lab = 64,
    ICCBased = 128,
    Indexed = 256,
    Pattern = 512,
    Separation = 1024,
    DeviceN = 2048,
    Unknown = 4096,
}

internal interface IElementSink
{
    void ReadValue(IStyleSource source);
    void AcceptValue(IVisitorHost host);
}

internal interface ILogger2
{
    void LogMessage(string message);
    void LogException(string message, System.Exception exception);
    void LogError(System.Exception exception);
    void LogWarning(string message);
}

internal abstract class MathOperationBase
{
    public abstract double Compute(double left, double right);
    public abstract void Apply(OutlineData outline, int index, double value);
}

/// <summary>
/// Center is 0, so an unassigned TextAlignment4 reads as Center, not as LeftJustified.
/// </summary>
internal enum TextAlignment4
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}

internal interface IKeyValueStore2
{
    bool ContainsKey(string key);
    void SetValue(string key, object value);
}

internal interface IAttributeStore
{
    RenderFlags2 GetAttributeNames();
    void SetAttribute(OptionKey key, AlignmentBase value);
    bool HasAttribute(OptionKey key);
    AlignmentBase GetAttribute(OptionKey key);
}

internal interface IValueProvider2
{
    object GetValue(System.Type type);
}

/// <summary>
/// Hashtable is non-generic. Keys and values are typed object, value types are boxed, and its
/// indexer returns null for a missing key instead of throwing. Items itself stays null until
/// assigned.
/// </summary>
internal sealed class PropertyBag2
{
    public System.Collections.Hashtable Items;
}

/// <summary>
/// The constraint ties the result element type to ElementBase or a subclass. A selector built for
/// one subclass cannot be assigned to a selector for another.
/// </summary>
internal delegate ReadOnlyArray<T0> ElementSelector<T0>(ElementBase element) where T0 : ElementBase;

internal interface IStringTransform
{
    string Transform(string text);
}

internal interface INameProvider
{
    string GetName();
}

internal enum Direction2
{
    LeftToRight = 0,
    RightToLeft = 1,
}

/// <summary>
/// All three members are abstract get-only properties. Each concrete reader supplies them, and
/// callers cannot set position or size through this type.
/// </summary>
internal abstract class InputReaderBase : DomEvent
{
    public abstract ITextSource Input { get; }
    public abstract int Position { get; }
    public abstract int TotalSize { get; }
}

internal interface IDocumentContext
{
    void SetCursor(StateStore cursor);
    StateStore GetCursor();
    void SetSelection(FontRegistry3 selection);
    FontRegistry3 GetSelection();
    void SetHighlight(FontRegistry3 highlight);
    IEventSink3 GetSink();
    ILocalizer GetLocalizer();
    IOutputTarget GetStyle();
    bool IsDirty();
    string GetTitle();
    void BeginEdit();
    void EndEdit();
    void SetCulture(System.Globalization.CultureInfo culture);
    void Undo();
    void Redo();
    void Save();
    void Close();
    void Load(string path);
    void Refresh();
    void AddEntry(int index, string name, string text, System.Drawing.SizeF size);
    void Clear();
    void Select();
    void Deselect();
    IDrawingSurface GetRange();
    void Focus();
    void Blur();
    void Lock();
    void Bind(object source);
}

internal interface IBinaryPayload : IPayloadSource
{
    byte[] GetBytes();
}

/// <summary>
/// AnyOn is 0, so an unassigned ActivationMode behaves as AnyOn.
/// </summary>
internal enum ActivationMode
{
    AnyOn = 0,
    AllOn = 1,
    AnyOff = 2,
    AllOff = 3,
}

internal interface IFileInfo
{
    string GetName();
    bool IsReadOnly();
    MediaType GetDirectory();
    byte[] GetContent();
    MediaType GetParentDirectory();
}

internal interface IStackHolder
{
    /// <summary>
    /// Stack&lt;double&gt; is last-in first-out: Pop returns the most recently pushed value.
    /// Calling Pop or Peek on an empty stack throws InvalidOperationException, so callers check
    /// Count first.
    /// </summary>
    System.Collections.Generic.Stack<double> GetStack();
    void SetStack(System.Collections.Generic.Stack<double> stack);
}

internal interface IStreamReader3
{
    ElementCollection4 ReadFrom(System.IO.Stream stream);
}

internal interface IObjectSink
{
    void Accept(object item);
}

internal interface IMultiResolver
{
    RenderSession<ListSession.Item, RenderSettings5> Resolve(RenderSettings5 settings, ContentSource2 source);
    RenderSession<ListSession.Item, RenderSettings5> ResolveByName(RenderSettings5 settings, string name);
    RenderSession<ListSession.Item, RenderSettings5> ResolveFromStream(RenderSettings5 settings, System.IO.Stream stream);
}

/// <summary>
/// Mutable struct of sixteen int fields, 64 bytes, copied whole on every assignment or by-value
/// argument. Edits made to a copy do not reach the original. Width and Height are stored apart from
/// the edges, so code that moves Left or Right must update Width itself if it wants them to agree.
/// </summary>
internal struct ColumnBounds
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int Index;
    public int Count;
    public int Start;
    public int End;
    public int Step;
    public int Depth;
    public int Level;
    public int Order;
    public int Weight;
    public int Flags;
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Interface)]
internal interface ISiblingNavigator
{
    /// <summary>
    /// Both properties are get-only. Their Tag names previousElementSibling and nextElementSibling
    /// differ from the shorter C# names.
    /// </summary>
    [Tag("previousElementSibling")]
    Element6 PreviousSibling { get; }
    [Tag("nextElementSibling")]
    Element6 NextSibling { get; }
}

internal interface IChainable2
{
    ColorValue9 Chain(ColorValue9 color);
    IChainable2 GetTag();
}

internal interface IPageFactoryExtended : IPageFactory
{
    /// <summary>
    /// Returns IPageFactoryExtended, so a call can chain into further CreateWithBuffer calls.
    /// Stride is passed separately from width, so a caller supplies the row step in the buffer
    /// rather than having it derived from width.
    /// </summary>
    IPageFactoryExtended CreateWithBuffer(int width, int height, IImageProcessor processor, int stride, byte[] buffer);
}

internal interface IPairHolder
{
    JsValueType GetFirst();
    ScriptValue2 GetSecond();
}

internal interface IExporter
{
    FilterContext Export(MediaType mediaType, ReportSection2 section, System.IO.TextWriter writer, System.IServiceProvider services);
}
