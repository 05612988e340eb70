/*
 * Declares contracts only, with no implementations. They cover writers and serializers for style
 * sheets and XML nodes, resource and font lookups, graphics and render state accessors, grid and
 * tree navigation, signature options, DOM-exposed style sheet and XPath result types, and small
 * capability interfaces for cloning, activation, labels, timeouts and binary round trips. Adding
 * an abstract member to any interface forces every implementer to add it too. Several interfaces
 * offer overload families that differ only by an optional settings, counter or indent argument,
 * leaving the default to the implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Each Write target (style sheet, rule list, parent rule) comes as a pair, with and without
/// IFormSettings. WriteEntries follows the same pattern for an element's entry collection, and all
/// output goes to the supplied TextWriter.
/// </summary>
internal interface IFormatWriter
{
    void Write(ICssStyleSheet styleSheet, TextWriter writer);
    void Write(ICssStyleSheet styleSheet, TextWriter writer, IFormSettings settings);
    void Write(ICssRuleList rules, TextWriter writer);
    void Write(ICssRuleList rules, TextWriter writer, IFormSettings settings);
    void Write(ICssParentRule rule, TextWriter writer);
    void Write(ICssParentRule rule, TextWriter writer, IFormSettings settings);
    void WriteEntries(IElementNode node, IEntryCollection entries, TextWriter writer);
    void WriteEntries(IElementNode node, IEntryCollection entries, TextWriter writer, IFormSettings settings);
}

/// <summary>
/// Clone returns object, so callers must cast the copy. Equals has the same signature as
/// object.Equals(object), so any class already meets that member through the public method it
/// inherits.
/// </summary>
internal interface IDeepCopyable
{
    object Clone();
    bool Equals(object other);
}

internal interface IResourceProvider3
{
    IImageResource[] GetImages();
    IFontResource[] GetFonts();
}

internal interface IObjectAccess
{
    SequenceItem Resolve(Drawing2 drawing);
    void SetFlags(SequenceItem item, uint flags);
    void SetFlags(SequenceItem item, uint flags, string name);
}

internal interface IPageConverter
{
    IConvertedPage ConvertPage(IDocumentProperties2 properties, DraneZo.Page page);
}

internal interface IItemCounter
{
    int GetCount();
}

/// <summary>
/// The lookups mix result types: GetItems and GetItem yield IColorTable, while GetDefault and
/// GetItemsByName yield ILayoutSearcher, the latter as a List that can hold several results for one
/// name.
/// </summary>
internal interface IItemCatalog
{
    string[] GetNames();
    IEnumerable<IColorTable> GetItems();
    IColorTable GetItem(string name);
    ILayoutSearcher GetDefault();
    List<ILayoutSearcher> GetItemsByName(string name);
}

internal interface IXmlNodeWrapper
{
    XmlNode GetXmlNode();
    void SetXmlNode(XmlNode node);
    bool Accepts(XmlNode node);
}

internal interface IBuilder2
{
    List<IBuildResult> Build(List<IBuildInput> inputs, ILengthProvider lengthProvider);
}

internal interface IStreamFactory
{
    IInputHandler CreateReader(StreamContext context);
    OptionsSet CreateWriter(StreamContext context);
}

/// <summary>
/// Every draw call takes an untyped target and an IRangeInfo, leaving the drawing surface to the
/// implementation; Flush takes only the target.
/// </summary>
internal interface ITextPainter : IWriterBase
{
    void DrawGlyph(object target, int glyph, int x, int y, IRangeInfo range);
    void DrawBackground(object target, IRangeInfo range);
    void DrawSubstring(object target, string text, int start, int length, IRangeInfo range);
    void DrawString(object target, string text, int position, IRangeInfo range);
    void DrawStyledText(object target, string text, int position, bool bold, bool italic, IRangeInfo range);
    void DrawStyledPair(object target, string text, string font, int position, bool bold, bool italic, IRangeInfo range);
    void DrawTextWithSpacing(object target, string text, string spacing, IRangeInfo range);
    void DrawFlaggedText(object target, string text, bool flag, IRangeInfo range);
    void DrawLabel(object target, string label, IRangeInfo range);
    void DrawHighlight(object target, string text, string color, IRangeInfo range);
    void Flush(object target);
}

/// <summary>
/// Declares one Visit overload per node class; the compiler chooses among them by the argument's
/// static type, not its runtime type.
/// </summary>
internal interface IVisitor5
{
    void Visit(DocumentNode node);
    void Visit(ElementNode node);
    void Visit(TextNode node);
    void Visit(CommentNode node);
    void Visit(AttributeNode node);
    void Visit(ProcessingNode node);
    void Visit(CDataNode node);
    void Visit(FragmentNode node);
    void Visit(DoctypeNode node);
}

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IBorderStyle
{
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color color);
    float GetWidth();
    void SetWidth(float width);
}

/// <summary>
/// Each member carries a DomName with its camel-case name, such as snapshotLength for
/// SnapshotLength, so the C# names can change without changing those strings.
/// </summary>
[ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.All)]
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
    [ParameterFlag]
    ChildNode SingleNodeValue { get; }

    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [DomName("snapshotLength")]
    int SnapshotLength { get; }

    [DomName("iterateNext")]
    ChildNode IterateNext();

    [DomName("snapshotItem")]
    [ParameterFlag]
    ChildNode SnapshotItem(int index);
}

internal interface IStyleConverter
{
    IConvertedStyle Convert(StyleSource source);
}

/// <summary>
/// Children are available both as an array from GetChildren and through first and last accessors.
/// ReplaceChild and RemoveChild take PdfObject rather than ITreeNode, so any PdfObject can be
/// passed to them.
/// </summary>
internal interface ITreeNode : IVisualElement, PdfObject, PdfContext
{
    ITreeNode[] GetChildren();
    INodeList2 GetStyle();
    IAttributeValue[] GetValues();
    bool IsVisible3();
    bool IsEnabled();
    bool IsEmpty();
    ITreeNode GetFirstChild();
    ITreeNode GetLastChild();
    void ReplaceChild(PdfObject oldChild, PdfObject newChild);
    List<IAttributeValue> FindValues(PdfObject key);
    void RemoveChild(PdfObject child);
}

/// <summary>
/// Adds a RectangleF bounds and a float rotation, each with a getter and setter, on top of four
/// inherited contracts. One of these is IDisposable, so holders are expected to dispose instances.
/// </summary>
[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IBoundedElement : IShadingResource, IEventChannel, ITypedResource, IDisposable
{
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetRotation();
    void SetRotation(float rotation);
}

/// <summary>
/// GetLength returns int, so this member cannot report a length above int.MaxValue.
/// </summary>
internal interface IStreamSource4
{
    StreamInfo GetInfo();
    Stream GetStream();
    int GetLength();
    bool IsAvailable();
}

internal interface ISegmentFactory
{
    IPage CreateSegment(StreamContext context);
}

/// <summary>
/// ReadValue and ReadString both take a name and a double default, so even the string read is given
/// a numeric default.
/// </summary>
internal interface IValueReader3
{
    byte[] ReadBytes(ValueSource source);
    object ReadObject(ValueSource source);
    ParsedValue ReadValue(ValueSource source, string name, double defaultValue);
    string ReadString(ValueSource source, string name, double defaultValue);
}

/// <summary>
/// ReadFrom and WriteTo form a pair over BinaryReader and BinaryWriter. A round trip succeeds only
/// if an implementer reads fields in the same order and with the same types as it writes them.
/// </summary>
internal interface IBinarySerializable
{
    void ReadFrom(BinaryReader reader);
    void WriteTo(BinaryWriter writer);
}

/// <summary>
/// A large accessor surface covering line style (width, miter limit, cap, join, dash pattern),
/// blend, origin, matrix, scale and clip, plus buffer transfer and byte export. GetAlpha, GetHint,
/// GetOffset, GetPosition, GetLevel and GetDepth have no setters here, while SetPriority,
/// SetCounter and SetTag have no getters.
/// </summary>
internal interface IGraphicsState4
{
    ITextStyle2 GetFont();
    int GetIndex();
    void SetIndex(int index);
    int GetLength();
    void SetLength(int length);
    int GetOffset();
    int GetFlags();
    void SetFlags(int flags);
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    int GetCapStyle();
    void SetCapStyle(int style);
    int GetJoinStyle();
    void SetJoinStyle(int style);
    int GetAlpha();
    int GetBlend();
    void SetBlend(int blend);
    int GetHint();
    byte[] GetDashPattern();
    void SetDashPattern(byte[] pattern);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    TransformMatrix GetMatrix();
    float GetScale();
    void SetScale(float scale);
    void ApplyClip(ClipRegion region);
    ClipPath GetClipPath();
    int ComputeWidth(int value);
    void WriteBuffer(byte[] buffer, int count, bool flush);
    int TransferBuffer(byte[] buffer, int offset, int count, EncodingMode mode, bool flush);
    int GetPosition();
    int GetLevel();
    int GetDepth();
    void SetPriority(int priority);
    void SetCounter(int counter);
    byte[] GetData();
    byte[] GetBytes(bool compact);
    byte[] GetBytes(bool compact, bool full);
    int GetPhase();
    void SetTag(object tag);
    int MapIndex(int index);
}

/// <summary>
/// The value is passed by ref, so it must be assigned before the call, and the implementation may
/// leave it unchanged, for example when it returns false.
/// </summary>
internal interface ITryReader
{
    bool TryRead(ByteSource source, ref int value);
}

internal interface ITryLoader
{
    bool TryLoad(int id, Stream stream);
}

/// <summary>
/// Items can be reached three ways: by row and column, by GridSlot, and by the element itself
/// through GetSlot(element). GetValue and SetValue work on PdfObject cells at a row and column. Add
/// has overloads for a single element and for a whole GridRow.
/// </summary>
internal interface IGrid2
{
    IResourceStore GetResourceStore();
    GridLayout GetLayout();
    void Add(IVisualElement element);
    IVisualElement Resolve(IVisualElement element);
    void InsertAt(IVisualElement element, int index);
    void Remove(IVisualElement element);
    void Add(GridRow row);
    void Clear();
    IVisualElement GetItem(int row, int column);
    IVisualElement GetItem(int row, int column, bool create);
    GridRow GetRow(int index);
    void Refresh();
    void Truncate(int count);
    bool Contains(IVisualElement element);
    int GetCount();
    int GetColumnCount();
    void Trim();
    DraneZo.Document GetDocument();
    int IndexOf(int value);
    GridSlot GetSlot(int row, int column);
    GridSlot GetSlot(IVisualElement element);
    IVisualElement GetItem(GridSlot slot);
    /// <summary>
    /// Unlike InsertAt(element, index), this overload takes a row, a column and a count, and no
    /// element.
    /// </summary>
    void InsertAt(int row, int column, int count);
    void Remove(GridSlot slot);
    bool Owns(IVisualElement element);
    void SetFlag(IVisualElement element, bool value);
    GridSlot[] GetSlots();
    bool IsEmpty();
    void SetReadOnly(bool value);
    bool IsReadOnly();
    void SetSorted(bool value);
    bool IsSorted();
    void SetVisible(bool value);
    GridLayout GetLayoutInfo();
    void AddSlot(GridSlot slot);
    void Compact();
    PdfObject GetValue(int row, int column);
    void SetValue(int row, int column, PdfObject value);
}

internal interface IPermissionCheck
{
    bool Check(ITextBuffer buffer, SequenceItem[] items, RenderMetrics metrics, CheckContext context);
}

/// <summary>
/// Borders can be found three ways: the whole int-keyed map from GetMap, FindBorder by key, and
/// FindByFill by fill entry. SetVisible has no getter here, while IsEnabled pairs with SetEnabled.
/// </summary>
internal interface IRenderSettings
{
    void SetMode(int mode);
    bool IsEnabled();
    void SetVisible(bool visible);
    void SetEnabled(bool enabled);
    int GetPriority();
    void SetPriority(int priority);
    BorderEntry GetBorder();
    void SetBorder(BorderEntry border);
    int GetWidth();
    void SetWidth(int width);
    FillEntry GetFill();
    void SetFill(FillEntry fill);
    void SetData(byte[] data);
    void SetOffset(float x, float y);
    void Flush();
    void Rewind();
    void Reset();
    IDictionary<int, BorderEntry> GetMap();
    BorderEntry FindBorder(int key);
    BorderEntry FindByFill(FillEntry fill);
    RenderTransform ApplyTransform(RenderTransform transform);
}

internal interface INamedConfig
{
    string GetName();
    void SetName(string name);
    List<string> GetNames();
    void SetNames(List<string> names);
    ConfigSettings GetSettings();
    void SetSettings(ConfigSettings settings);
}

/// <summary>
/// Apply has four overloads that share a PatchContext and differ in the target: none, document
/// properties, a visual element or a sheet node. CreateAction builds a sheet node from a render
/// context and properties.
/// </summary>
internal interface IPatchable
{
    void Apply(PatchContext context);
    void Apply(PatchContext context, IDocumentProperties2 properties);
    void Apply(PatchContext context, IVisualElement element);
    void Apply(PatchContext context, ISheetNode node);
    ISheetNode CreateAction(IRenderContext2 renderContext, IDocumentProperties2 properties);
    int GetRevision();
}

internal interface IHasLabel
{
    string GetLabel();
}

internal interface IParser
{
    ParseResult Parse(ParseInput input);
}

/// <summary>
/// Enumerating yields KeyValuePair&lt;string, PdfObject&gt;, so foreach gives string keys with
/// PdfObject values; the typed accessors return the array, name, container, reference and toggle.
/// </summary>
internal interface IDocumentDictionary : IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    IArrayValue GetArray();
    IMathOps GetName();
    IResourceContainer GetContainer();
    BoundedItem GetReference();
    IToggle GetToggle();
}

internal interface IHasSource
{
    SourceInfo GetSource();
}

internal interface IStringMapper
{
    string MapString(string value);
}

internal interface IEntryProvider
{
    IList<IElementInfo> GetEntries(HtmlElement element, bool deep);
}

/// <summary>
/// Merge combines an array of PathSegment into a single PathSegment under MergeOptions; IsValid and
/// GetCount are separate members a caller can check first.
/// </summary>
internal interface IMergeable
{
    int GetCount();
    INumericSource GetOptions();
    PathSegment Merge(PathSegment[] segments, MergeOptions options);
    bool IsValid();
}

internal interface IFontLookup2
{
    string ResolveName(string name);
    byte[] GetBytes(string name);
    [MemberFlag(true)]
    byte[] GetFontBytes(string name);
    /// <summary>
    /// Size is a float and style is System.Drawing.FontStyle, a flags enum, so values such as Bold
    /// | Italic can be combined.
    /// </summary>
    FontHandle CreateFont(string name, float size, System.Drawing.FontStyle style);
}

/// <summary>
/// The statistics members (minimum, maximum, mean, variance) take no arguments, so they report
/// state held by the implementer rather than the arrays passed to Filter or IsIdentity.
/// </summary>
internal interface IVectorOps
{
    void Filter(float[] values, SampleFilter filter);
    bool IsIdentity(float[] values);
    float Interpolate(float from, float to);
    float Scale(float value);
    float GetMinimum();
    float GetMaximum();
    float GetMean();
    float GetVariance();
}

/// <summary>
/// The class constraint makes T a reference type, so GetValue is able to return null.
/// </summary>
internal interface IHolder<T> where T : class
{
    T GetValue();
    bool Contains(T value);
}

/// <summary>
/// Extends IDisposable alongside its own Close, so callers can use a using block. Write has a
/// whole-buffer overload and a counted overload, and Read reports its count through an out
/// parameter.
/// </summary>
internal interface IStreamWriter4 : IDisposable
{
    void Write(byte[] buffer);
    void Write(byte[] buffer, int count);
    void Read(byte[] buffer, out int count);
    void Close();
    void Seek(int position);
    bool CanRead();
    bool CanWrite();
}

/// <summary>
/// Most colour getters return INumericValue, the border accessors return ISheetNode, flags and
/// status each have a getter and a setter, and SetParent pairs with GetParent3.
/// </summary>
internal interface IAnnotationTarget : IVisualElement, PdfObject, PdfContext
{
    ITextValue GetCanvas();
    ITextValue GetParent3();
    void SetParent(ITextValue parent);
    string GetTitle();
    ITextBuffer GetAction();
    ITextValue GetContents();
    INumericValue GetBorderColor();
    AppearanceInfo GetAppearance();
    BoundedItem GetPageReference();
    INumericValue GetFontColor();
    INumericValue GetBackColor();
    INumericValue GetTextColor();
    INumericValue GetHighlightColor();
    INumericValue GetShadowColor();
    INumericValue GetAccentColor();
    INumericValue GetHoverColor();
    INumericValue GetPressedColor();
    INumericValue GetDisabledColor();
    INumericValue GetFocusColor();
    INumericValue GetErrorColor();
    ISheetNode GetFirstBorder();
    ISheetNode GetSecondBorder();
    ISheetNode GetThirdBorder();
    AnnotationFlagSet GetFlags();
    void SetFlags(AnnotationFlagSet flags);
    IPropertyMap GetStyleSheet();
    ITextValue GetRect();
    IPropertyMap GetExtensions();
    AnnotationStatus GetStatus();
    void SetStatus(AnnotationStatus status);
    bool IsHidden();
}

internal interface IResourceOpener
{
    Stream OpenStream(string name);
    bool IsReadable();
}

/// <summary>
/// The interface enforces no order among BeginPage, ProcessPage and Finish; any sequence is left to
/// callers and implementers.
/// </summary>
internal interface IPageProcessor
{
    void ProcessPage(DraneZo.Page page, ContentStream content);
    void BeginPage(DraneZo.Page page);
    void Finish();
}

internal interface IBoundable
{
    bool IsVisible();
    System.Drawing.RectangleF GetBounds();
}

/// <summary>
/// GetTotal is long while GetCount is int, so the total can exceed int.MaxValue.
/// </summary>
internal interface ICounterSource
{
    int GetCount();
    long GetTotal();
}

internal interface IResourceLoader3
{
    ITransformTarget Load(IGraphicsContext4 context, byte[] data, string name);
}

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface ITimeoutHolder
{
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan timeout);
}

/// <summary>
/// Render accepts a CancellationToken, so a caller can request that a long render stop by
/// cancelling the token's source; whether the render actually stops is up to the implementation.
/// </summary>
internal interface IPainter2
{
    PaintInfo GetPaint();
    ITypedResource Render(RenderTarget target, IDocumentSession3 session, float scale, System.Threading.CancellationToken cancellationToken);
}

/// <summary>
/// Vertical metrics (ascender, descender, leading, cap height, x-height) take a size, while
/// GetWidth and GetHeight take a code. GetKerningTable nests two int keys, the same shape as the
/// two arguments of GetKerningPair(first, second).
/// </summary>
internal interface ITextMetrics
{
    string GetFamilyName();
    string GetStyleName();
    List<string> GetTags();
    string GetVersion();
    CharsetInfo GetCharset();
    int GetWidth(int code);
    int GetHeight(int code);
    int GetAscender(int size);
    int GetDescender(int size);
    int GetLeading(int size);
    int GetCapHeight(int size);
    int GetXHeight(int size);
    int GetKerningPair(int first, int second);
    int[] GetWidths();
    bool IsFixedPitch();
    Dictionary<int, Dictionary<int, int>> GetKerningTable();
}

/// <summary>
/// The ValidateSignature overloads differ only by an explicit X509Certificate2. Both return bool
/// and hand back details through an out ValidationResult, which C# requires the implementation to
/// assign before returning.
/// </summary>
internal interface ISignatureOptions
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);
    string GetSubjectName();
    string GetSignerName();
    bool IsValid();
    DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(DraneZo.Forms.SignHash signHash);
    IList<List<byte[]>> FetchOcspResponses(Stream stream, string name, DraneZo.OcspSettings settings);
    bool ValidateSignature(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    bool ValidateSignature(byte[] data, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);
    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}

/// <summary>
/// Five Serialize overloads return a string, and five Write overloads send the same argument
/// combinations (counter, indent, both, or SerializeOptions) to a TextWriter.
/// </summary>
internal interface IXmlSerializer
{
    string Serialize(ChildNode node);
    string Serialize(ChildNode node, ILongCounter counter);
    string Serialize(ChildNode node, bool indent);
    string Serialize(ChildNode node, ILongCounter counter, bool indent);
    string Serialize(ChildNode node, SerializeOptions options);
    void Write(ChildNode node, TextWriter writer);
    void Write(ChildNode node, TextWriter writer, ILongCounter counter);
    void Write(ChildNode node, TextWriter writer, bool indent);
    void Write(ChildNode node, TextWriter writer, ILongCounter counter, bool indent);
    void Write(ChildNode node, TextWriter writer, SerializeOptions options);
}

internal interface IFontAssignable
{
    void Assign(FontAssignment assignment);
}

internal interface IShaderSurface : ITypedResource, IDisposable
{
    bool SupportsShader { get; }
}

internal interface IBrushHolder
{
    void SetBrush(BrushSource brush);
    void SetBrush(ICssFontFaceRule rule);
}

internal interface IChainResolver
{
    ResolvedChain Resolve(IPropertyMap map);
}

/// <summary>
/// The locale is read and written as a string, while GetCulture returns a CultureInfo; the
/// interface leaves how the two relate to the implementer.
/// </summary>
internal interface ILocalized
{
    string GetLocale();
    void SetLocale(string locale);
    System.Globalization.CultureInfo GetCulture();
}

internal interface IItemCollection4<T> : IEnumerable<T>, IEnumerable
{
    void AddItem(T item);
    void RemoveItem(T item);
}

/// <summary>
/// DomName maps the type to CSSStyleSheet and its members to ownerRule, cssRules, insertRule and
/// deleteRule; InsertRule returns long while DeleteRule takes an int index.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("CSSStyleSheet")]
[ComType(ExposureLevel.All)]
internal interface ICssStyleSheet : IStyleSheetRule
{
    [DomName("ownerRule")]
    [ParameterFlag]
    ICssParentRule OwnerRule { get; }

    [DomName("cssRules")]
    ICssRuleList CssRules { get; }

    [DomName("insertRule")]
    long InsertRule(string rule, int index);

    [DomName("deleteRule")]
    void DeleteRule(int index);
}

internal interface IPositionable : IShadingResource, IEventChannel, ITypedResource, IDisposable
{
    IGraphicsContext3 GetContext();
    void SetContext(IGraphicsContext3 context);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
}

/// <summary>
/// The constraint requires T to implement IHandledItem, so Handle always receives args typed to
/// such an item.
/// </summary>
internal interface IHandler2<T> where T : IHandledItem
{
    void Handle(HandlerArgs<T> args);
}

internal interface IActivatable
{
    bool GetActive();
    void SetActive(bool active);
}

/// <summary>
/// Here new hides ICloneable.Clone, which returns object. An implementing class must supply both
/// methods, so at least one has to be an explicit interface implementation, for example the object
/// form forwarding to the typed one.
/// </summary>
internal interface ICloneableOf<T> : ICloneable
{
    new T Clone();
}

/// <summary>
/// Adds get and set access to head and tail nodes on top of IIndexed2&lt;T&gt;; T must be a
/// reference type.
/// </summary>
internal interface IBoundCollection<T> : IIndexed2<T> where T : class
{
    HeadNode<T> GetHead();
    void SetHead(HeadNode<T> head);
    TailNode<T> GetTail();
    void SetTail(TailNode<T> tail);
}

/// <summary>
/// Create takes the same RenderTarget and IDocumentSession3 pair as IPainter2.Render, but returns a
/// runner instead of a rendered result.
/// </summary>
internal interface ITemplateFactory
{
    ICancellableRunner Create(RenderTarget target, IDocumentSession3 session);
}
