/// <summary>
/// Declares the contracts, plain data holders and enumerations for a document rendering pipeline:
/// CSS style sheets and script-facing storage, text and JSON writers, glyph and font mapping,
/// PDF-style page content and object lookup, and canvas drawing. Apart from the public fields of
/// ByteCounters and NameValuePair and the static arrays of TableData, nothing here holds state or
/// runs code, so all behavior lives in implementing classes. Several contracts refer to one
/// another: IFloatArrayOps takes the ArrayPredicate delegate, IStyleSheetList enumerates
/// ICssStyleSheet items, IReadyStyleSheet extends ICssStyleSheet, and IPageCanvas2 extends
/// IGradient.
/// </summary>
internal interface IStyleSheetList : IStyleSheetList2, global::System.Collections.Generic.IEnumerable<ICssStyleSheet>, global::System.Collections.IEnumerable
{
    /// <summary>
    /// The interface extends both the generic and the non-generic IEnumerable, so an implementer
    /// must supply both GetEnumerator methods, and foreach over a list yields ICssStyleSheet items.
    /// </summary>
    bool HasSheets();
    void Add(ICssStyleSheet sheet);
    void Remove(ICssStyleSheet sheet);
}
internal interface ITextWriter
{
    void WriteFields(string first, string second, string third);
    void Flush();
    void WriteLine(string text);
    void WriteBlankLine();
    void Close();
    /// <summary>
    /// The buffer, offset and count form a slice of a larger array; for example, offset 4 and count
    /// 3 cover the characters at indices 4, 5 and 6.
    /// </summary>
    void WriteChars(char[] buffer, int offset, int count);
}
internal interface IGlyphIndexMap
{
    uint GetIndex(CharCode code);
    /// <summary>
    /// SetMapping takes plain uint values on both sides, while GetIndex and GetGlyph work in
    /// CharCode, so the two directions of the map are typed differently.
    /// </summary>
    void SetMapping(uint index, uint code);
    CharCode GetGlyph(uint index);
    CharCode GetAlternate(uint index);
    CharCode Lookup(GlyphTable table, uint index);
}
internal interface IPageContentWriter
{
    DateTimeValue GetPageInfo();
    FontHost GetGraphicsState();
    /// <summary>
    /// Save, Restore, BeginText, EndText and ClosePath each return an INumericRange rather than
    /// void, so every call hands a value back to the caller.
    /// </summary>
    INumericRange Save();
    INumericRange Restore();
    INumericRange BeginText();
    INumericRange EndText();
    INumericRange ClosePath();
    IObjectDictionary GetMatrix();
    IDocumentNode2 GetColorSpace();
    IntegerValue2 GetPen();
    IObjectDictionary GetBrush();
    IStyleSource2 GetFont();
    PdfArray GetPath();
    IntegerValue2 GetFill();
    IContainerNode GetClipRegion();
    void SetClipRegion(IContainerNode region);
    PdfArray GetTransform();
    void SetTransform(PdfArray transform);
    IObjectDictionary GetTextMatrix();
    IStyleSource2 GetStroke();
    IObjectDictionary GetLineStyle();
    IntegerValue2 GetAlignment();
    ContentObject GetImage();
    IntegerValue2 GetDash();
    IObjectDictionary GetShading();
    INamedValue GetLink();
    void SetLink(INamedValue link);
    INamedValue GetDestination();
    IObjectDictionary GetFillRule();
    IntegerValue2 GetOpacity();
    PdfArray GetTextState();
    /// <summary>
    /// The second Draw overload also takes an int index before the drawing context; MoveTo likewise
    /// comes as a two-double form and a PointValue form.
    /// </summary>
    void Draw(IDrawingContext context);
    void Draw(int index, IDrawingContext context);
    void MoveTo(double x, double y);
    void MoveTo(PointValue point);
    void BeginPath();
    void EndPath();
    void AddAnnotation(IDocumentNode node, string name, global::DraneZo.Rectangle rect, bool visible);
}
internal interface IReadyStyleSheet : ICssStyleSheet, IStyleSheet
{
    void SetSource(string source);
    /// <summary>
    /// IsReady has a public setter, so any holder of the interface can change the flag, not only
    /// the implementing class.
    /// </summary>
    bool IsReady { get; set; }
}
internal interface IValueHolder4 : ITimed
{
    int GetValue();
    void SetValue(int value);
    bool IsFlagged();
    void SetFlagged(bool flagged);
}
internal interface IContextVisitor
{
    /// <summary>
    /// TContext is inferred from the applier and the context together, so both must agree on one
    /// type; for example, an IStyleApplier3&lt;string&gt; requires a string context.
    /// </summary>
    void Visit<TContext>(ITypeInfoProvider typeInfo, IStyleApplier3<TContext> applier, TContext context);
}
/// <summary>
/// ComVisible(true) exposes this interface to COM clients, and because it extends IDisposable every
/// implementer must also provide Dispose.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal interface IGradient : IBrush, Point2, global::System.IDisposable
{
    IColorState[] GetStops();
    void SetStops(IColorState[] stops);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    float[] GetWeights();
    void SetWeights(float[] weights);
}
/// <summary>
/// AsyncGenerator is 3, which equals Async | Generator (1 | 2), so its value combines the other two
/// non-zero members even though the enum has no Flags attribute.
/// </summary>
internal enum FunctionKind
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
/// <summary>
/// TileFlipXY is 3, which equals TileFlipX | TileFlipY (1 | 2), and Tile is 0, so default(TileMode)
/// is Tile.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal enum TileMode
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4,
}
/// <summary>
/// NoVenture is 0, so an unassigned field of this type reads as NoVenture.
/// </summary>
internal enum LicenseState
{
    NoVenture = 0,
    Evaluation = 1,
    Licensed = 2,
}
/// <summary>
/// The interface is exposed to COM and extends IDisposable, so implementers must provide Dispose.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal interface ICanvas : global::System.IDisposable
{
    PenState GetPenState();
    BrushState GetBrushState();
    void BeginPage();
    void EndPage();
    void SetPen(Annotation3 pen);
    void Reset();
    void Resize(global::System.Drawing.SizeF size);
    void Flush();
    /// <summary>
    /// The bool result follows the Try pattern, reporting whether the region was drawn instead of
    /// signalling failure another way.
    /// </summary>
    bool TryDrawRegion(HtmlElement element, global::System.Drawing.RectangleF bounds);
    void DrawElement(HtmlElement element);
    void Clear();
    void MoveTo(global::System.Drawing.PointF point);
    void LineTo(global::System.Drawing.PointF point);
    void DrawRect(global::System.Drawing.RectangleF rect);
    /// <summary>
    /// The curve takes two control points and an end point, without a start point.
    /// </summary>
    void DrawCurve(global::System.Drawing.PointF control1, global::System.Drawing.PointF control2, global::System.Drawing.PointF end);
    void ClosePath();
    void DrawShape(ShapePath shape);
    void FillShape(ShapePath shape);
    void ClipShape(ShapePath shape);
    void StrokeText(string text, global::System.Drawing.PointF location);
    void DrawText(string text, global::System.Drawing.PointF location);
    void DrawBitmap(byte[] data, ImageData image, global::System.Drawing.RectangleF bounds);
    void EndDrawing();
}
/// <summary>
/// Numbering starts at 1, so default(InputType), which is 0, names no member, and a zeroed field
/// holds an unnamed value until it is set.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dispatch)]
internal enum InputType
{
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22,
}
internal interface IResourceProvider
{
    /// <summary>
    /// A SortedDictionary keyed by string with no comparer given uses
    /// Comparer&lt;string&gt;.Default, which compares culture-sensitively, so enumeration yields
    /// font entries in that key order.
    /// </summary>
    global::System.Collections.Generic.SortedDictionary<string, FontCatalog.FontEntry> GetFontResources();
    FontCache GetFontCache();
}
/// <summary>
/// Total is a long while Current and Limit are int, so only Total can go past int.MaxValue
/// (2,147,483,647).
/// </summary>
internal sealed class ByteCounters
{
    public int Current;
    public int Limit;
    public long Total;
}
internal interface IFlushable6
{
    void Flush();
}
internal interface IInitializable2
{
    void Initialize();
}
internal interface IReader
{
    void Reset();
    bool HasNext();
    bool CanRead();
    ReaderItem Read();
}
internal interface IResolver3
{
    FontFileInfo Resolve(IFontData font);
}
/// <summary>
/// Commit and Rollback sit beside the mutating methods, which lets an implementation treat a group
/// of changes as one unit.
/// </summary>
internal interface IDocumentBuilder
{
    void Insert(ILabelInfo label);
    void Commit();
    void Rollback();
    void SetAttribute(string name, string value);
    void AddNamespace(string prefix, string uri);
    void AddText(string text);
    /// <summary>
    /// The element name arrives split into local name, prefix and namespace URI, together with the
    /// name table to use.
    /// </summary>
    void AddElement(string localName, string prefix, string namespaceUri, INameTable2 nameTable);
    void AddEntry(string name, string publicId, string systemId);
    void AppendChars(char[] buffer, int offset, int count);
    void WriteChars(char[] buffer, int offset, int count);
    void RemoveElement(string name);
}
internal interface IDispatcher
{
    /// <summary>
    /// Each overload is chosen at compile time from the command's static type, so the argument's
    /// declared type decides which Dispatch runs.
    /// </summary>
    void Dispatch(TextCommand command, ICommandSink2 sink);
    void Dispatch(PathCommand command, ICommandSink2 sink);
    void Dispatch(ImageCommand command, ICommandSink2 sink);
    void Dispatch(ClipCommand command, ICommandSink2 sink);
    void Dispatch(StateCommand command, ICommandSink2 sink);
    void Dispatch(MarkCommand command, ICommandSink2 sink);
}
internal interface IConverter2
{
    ConvertedValue Convert(SourceValue value);
}
internal interface IFloatArrayOps
{
    /// <summary>
    /// ForEachArray receives an ArrayPredicate, declared in this file, which takes a whole float[]
    /// and returns a bool.
    /// </summary>
    void ForEachArray(float[] values, ArrayPredicate predicate);
    bool IsValid(float[] values);
    float Combine(float first, float second);
    float Scale(float factor);
    float GetMin();
    float GetMax();
    float GetAverage();
    float GetSum();
}
/// <summary>
/// The struct constraint limits T0 to non-nullable value types, so Nullable&lt;T&gt; cannot be used
/// as the key type.
/// </summary>
internal abstract class AttributeSinkBase<T0> : ObjectDescriptor where T0 : struct
{
    public abstract void Add(T0 key);
    /// <summary>
    /// The three Add overloads accept a key alone, a key with one name/value attribute, or a key
    /// with an array of them.
    /// </summary>
    public abstract void Add(T0 key, global::System.Collections.Generic.KeyValuePair<string, object> attribute);
    public abstract void Add(T0 key, global::System.Collections.Generic.KeyValuePair<string, object>[] attributes);
}
internal interface IGlyphComposer
{
    /// <summary>
    /// The three Compose overloads accept the glyph data as CharCode arrays, uint arrays or
    /// uint-keyed dictionaries, each followed by a name.
    /// </summary>
    CompositeFont Compose(CharCode[] first, CharCode[] second, string name);
    CompositeFont Compose(uint[] first, uint[] second, string name);
    CompositeFont Compose(global::System.Collections.Generic.IDictionary<uint, CharCode> first, global::System.Collections.Generic.IDictionary<uint, CharCode> second, string name);
}
internal interface ISelectorMatcher
{
    void Apply(ITextSearcher searcher);
    SelectorMatch Find(HtmlElement element);
    SelectorMatch FindAll(HtmlElement element);
    Node2.NodeKind GetNodeKind();
    StyleSheetHost GetRoot();
    StyleSheetHost GetChild(HtmlElement element);
}
internal interface IHasher
{
    /// <summary>
    /// arguments is declared without params, so callers must build an explicit object[] and cannot
    /// list values inline.
    /// </summary>
    byte[] Compute(byte[] data, object[] arguments);
}
internal interface ISourceProvider
{
    IQueryBuilder GetSource();
}
internal interface IValueResolver
{
    /// <summary>
    /// As with any out parameter, an implementation must assign value before returning; the
    /// fallback takes the same source and type arguments that TryResolve received.
    /// </summary>
    bool TryResolve(IHasSource source, global::System.Type type, global::System.Func<IHasSource, global::System.Type, object> fallback, out object value);
}
internal abstract class BindingBase2
{
    /// <summary>
    /// Bind has overloads for Action delegates with zero to three parameters, and each returns
    /// object, so callers cast the result themselves.
    /// </summary>
    public abstract object Bind(global::System.Action action);
    public abstract object Bind<T>(global::System.Action<T> action);
    public abstract object Bind<T1, T2>(global::System.Action<T1, T2> action);
    public abstract object Bind<T1, T2, T3>(global::System.Action<T1, T2, T3> action);
    public abstract object GetProperty(object target, string name);
    public abstract WrappedObject Wrap(object target);
}
internal interface IBufferFactory
{
    IChainableNode Create(BufferSpec spec);
    ByteBuffer GetBuffer(int size);
    ByteBuffer GetReader(int size);
    LookupTable GetTable(int index);
}
/// <summary>
/// ComVisible together with the ScriptName attributes gives script code names that match the Web
/// Storage interface, while the C# names can differ.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("Storage")]
[Flags2(DispatchKind.Dual)]
internal interface IWebStorage
{
    /// <summary>
    /// Length and the GetKey index are long rather than int.
    /// </summary>
    [ScriptName("length")]
    long Length { get; }
    [ScriptName("key")]
    string GetKey(long index);
    [ScriptName("getItem")]
    string GetItem(string key);
    [ScriptName("setItem")]
    void SetItem(string key, string value);
    [ScriptName("removeItem")]
    void RemoveItem(string key);
    /// <summary>
    /// ClearItems is exposed to script as "clear", so the C# and script names differ here.
    /// </summary>
    [ScriptName("clear")]
    void ClearItems();
}
/// <summary>
/// Enumerating an element node yields name-keyed pairs whose values are IDocumentNode2 instances.
/// </summary>
internal interface IElementNode : IObjectDictionary, IDocumentNode2, IDocumentNode, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, IDocumentNode2>>, global::System.Collections.IEnumerable
{
    ElementInfo GetInfo();
    IStateSet GetChildren4();
    INodeHost GetParent3();
    INumericRange GetStyle();
    IToggleable3 GetRules();
}
internal interface IPathFactory
{
    PathData ToPath(Node2 node);
    PathData ToOutline(Node2 node);
}
internal interface ISplitter
{
    string[] Split(string text, string separator);
}
internal interface IGraphicsHost : ITreeNode2, ITextContext, IDrawingContext, IDocumentNode2, IDocumentNode
{
    /// <summary>
    /// GetFont here returns a PdfArray, while IPageContentWriter.GetFont returns an IStyleSource2,
    /// so the same method name carries different result types on the two contracts.
    /// </summary>
    PdfArray GetFont();
    IObjectDictionary GetBrush();
    FontHost GetGraphicsState();
}
/// <summary>
/// Eighteen consecutive members, Kind0 through Kind17, with values 0 to 17.
/// </summary>
internal enum OperatorKind
{
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
    Kind7 = 7,
    Kind8 = 8,
    Kind9 = 9,
    Kind10 = 10,
    Kind11 = 11,
    Kind12 = 12,
    Kind13 = 13,
    Kind14 = 14,
    Kind15 = 15,
    Kind16 = 16,
    Kind17 = 17,
}
internal interface IChunker
{
    /// <summary>
    /// Chunking is asynchronous and takes a CancellationToken, and the result is a read-only list
    /// of chunks.
    /// </summary>
    global::System.Threading.Tasks.Task<global::System.Collections.Generic.IReadOnlyList<global::DraneZo.AI.DocumentChunk>> ChunkAsync(string text, string source, global::DraneZo.AI.ChunkingOptions options, global::System.Threading.CancellationToken cancellationToken);
}
internal interface IObjectResolver
{
    bool HasResource(ResourceKey key);
    PageTree GetPageTree();
    Catalog GetCatalog();
    Trailer GetTrailer();
    PdfObject GetDictionary();
    PdfObject GetArray();
    PdfStream GetStream();
    PdfName GetName();
    PdfNumber GetNumber();
    PdfString GetString();
    PdfObject GetObjectRef();
    PdfObject GetRawDictionary();
    ContentStream GetContents();
    DocumentInfo GetDocumentInfo();
    PdfObject GetIndirect();
    PdfObject GetBoolean();
    PdfObject GetNull();
    Vector3 GetXref();
    EncryptionInfo GetEncryption();
    void Register(RegisteredObject item);
    /// <summary>
    /// GetFactory is looked up by a runtime Type rather than a generic argument, so the type can be
    /// chosen at run time.
    /// </summary>
    ObjectFactory GetFactory(global::System.Type type);
}
internal interface IArrayProvider
{
    AssemblyReference[] GetItems(ResolveMode mode);
}
/// <summary>
/// Seven consecutive states, State0 through State6, with State0 as the default value.
/// </summary>
internal enum ParseState
{
    State0 = 0,
    State1 = 1,
    State2 = 2,
    State3 = 3,
    State4 = 4,
    State5 = 5,
    State6 = 6,
}
internal interface ILookup<T0> : IStringFormatter
{
    string FormatKey(T0 value, FormatOptions options);
}
internal interface IElementVisitor3
{
    /// <summary>
    /// Visit overloads are resolved from the element's static type at compile time, so the declared
    /// type of the argument selects the method.
    /// </summary>
    void Visit(ParagraphElement element);
    void Visit(TableElement element);
    void Visit(ImageElement element);
    void Visit(ListElement element);
    void Visit(LinkElement element);
    void Visit(HeadingElement element);
    void Visit(SpanElement element);
    void Visit(NoteElement element);
    void Visit(FigureElement element);
}
internal interface IRangeTest
{
    bool IsInRange(int start, int end);
}
internal interface IMerger
{
    /// <summary>
    /// Combine takes one target and an array of source objects and returns a single IScriptObject.
    /// </summary>
    IScriptObject Combine(IScriptObject target, IScriptObject[] sources);
}
internal abstract class JsonWriterBase
{
    public abstract void WriteNull();
    /// <summary>
    /// With both a long and a double overload, an int argument resolves to the long form, because
    /// int to long is the better conversion, while a float argument resolves to the double form.
    /// </summary>
    public abstract void WriteNumber(long value);
    public abstract void WriteNumber(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBoolean(bool value);
    public abstract void WriteStartObject();
    public abstract void WriteEndObject();
    public abstract void WriteStartArray();
    public abstract void WritePropertyName(string name);
    public abstract void WriteEndArray();
}
/// <summary>
/// Exposed to COM and disposable; the color comes back as a System.Drawing.Color value.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal interface IColorSource : Point2, global::System.IDisposable
{
    global::System.Drawing.Color GetColor();
}
/// <summary>
/// The ScriptName values mirror the names of the CSSOM CSSStyleSheet interface, so script code sees
/// ownerRule, cssRules, insertRule and deleteRule.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ScriptName("CSSStyleSheet")]
[Flags2(DispatchKind.Dual)]
internal interface ICssStyleSheet : IStyleSheet
{
    [ScriptName("ownerRule")]
    [MaybeNullResult]
    SourceLocation OwnerRule { get; }
    [ScriptName("cssRules")]
    ICSSRuleList CssRules { get; }
    /// <summary>
    /// InsertRule returns a long, while its index parameter and DeleteRule's index are int.
    /// </summary>
    [ScriptName("insertRule")]
    long InsertRule(string rule, int index);
    [ScriptName("deleteRule")]
    void DeleteRule(int index);
}
internal static class TableData
{
    /// <summary>
    /// Because the fields are readonly, the array references can be assigned only in a static
    /// initializer or constructor, but the elements of each array stay writable.
    /// </summary>
    public static readonly TableEntry[] Entries;
    internal static readonly int[] Offsets;
}
internal abstract class TextNodeBase : NodeBase
{
    public abstract TextRun GetTextRun();
    public abstract int GetLineCount();
    public abstract double GetLineWidth();
    public abstract string GetLabel();
}
internal interface IMatcher
{
    bool Matches(MatchTarget target);
}
internal interface ISupplier
{
    SuppliedValue Supply();
}
/// <summary>
/// The predicate receives a whole float array at once, not single values.
/// </summary>
internal delegate bool ArrayPredicate(float[] values);
internal interface IOutputDevice : IOperatorItem, IPageElements, IPageObject, IGraphicGroup
{
    IObjectDictionary GetTarget();
    IDrawingContext GetBounds();
}
internal sealed class NameValuePair
{
    /// <summary>
    /// Both fields are public and start as null until assigned.
    /// </summary>
    public string Name;
    public string Value;
}
/// <summary>
/// The class constraint limits T0 to reference types, so Contains compares object instances rather
/// than value-type copies.
/// </summary>
internal interface ICursor<T0> where T0 : class
{
    T0 GetCurrent();
    bool Contains(T0 item);
}
internal interface IGroupNode : INode
{
    IObjectDictionary GetParent2();
    global::System.Collections.Generic.List<INode> GetChildren3();
}
internal interface IResourceSet
{
    FontResource[] GetFonts();
    ImageResource[] GetImages();
}
internal interface ITextStyle
{
    string GetFontName();
    void SetFontName(string name);
    string GetFontFamily();
    void SetFontFamily(string family);
    string GetLanguage();
    void SetLanguage(string language);
    void SetAlignment(TextAlignment alignment);

    /// <summary>
    /// Parameter order is x, y, width, height, indent, spacing, then format, so the four leading
    /// floats form the block's rectangle.
    /// </summary>
    TextItem AddTextBlock(float x, float y, float width, float height, float indent, float spacing, TextFormat format);
    TextItem AddTextLine(float y, TextFormat format, bool wrap);
    TextItem AddTextBox(float x, float y, TextFormat format, bool wrap);
    TextItem AddLabel(float x, float y, string text, TextFormat format);
    void SetFont(string name, TextFormat format);
    TextItem AddPositionedText(string text, float x, float y, IResultFactory factory);
    TextItem AddSpan(string text, IResultFactory factory);
    /// <summary>
    /// AddShape comes in a single-size form and a separate width-and-height form.
    /// </summary>
    TextItem AddShape(float x, float y, float size);
    TextItem AddShape(float x, float y, float width, float height);
    void SetBorder(LayoutInfo.LayoutMode mode);
    void SetRenderer(Renderer renderer);
    void SetItems(global::System.Collections.Generic.List<TextItem> items);
    TextItem InsertAt(InsertPosition position, TextItem item);
    TextItem AddRange(global::System.Collections.Generic.IList<TextItem> items);
    TextItem InsertRange(global::System.Collections.Generic.IList<TextItem> items);
    TextItem FindByName(string name);
    void Remove(TextItem item);
    TextFormat GetStyle(string name);
    global::System.Collections.Generic.IDictionary<string, TextFormat> GetStyles();

    LayoutInfo GetLayout();
    LayoutInfo.LayoutMode GetLayoutMode();
    Region GetBounds();
    int GetCount();
    void SetCount(int count);
    global::System.Collections.Generic.List<TextItem> GetChildren();
    Spacing GetSpacing();
    int GetDepth();
    TextMetrics GetMetrics();
    float GetFontSize();
    /// <summary>
    /// System.Drawing.FontStyle is a flags enum (Regular 0, Bold 1, Italic 2, Underline 4,
    /// Strikeout 8), so a returned style can carry several bits; for example, Bold | Italic is 3.
    /// </summary>
    global::System.Drawing.FontStyle GetFontStyle();
    void Reset();

    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsSelected();
    void SetSelected(bool selected);
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsBold();
    void SetBold(bool bold);
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    void Commit();
    void SetStrikeout(bool strikeout);

    void Begin();
    void End();
    void MoveTo(float x, float y, bool relative);
    TextAlignment GetFill();

    LayoutInfo GetOutline();
    void Apply();
    void Normalize();
    TextAlignment GetEffect();
    void SetEffect(TextAlignment effect);
    void SetEnabledFlag(bool enabled);

    TextFormat GetBorder();
    void SetOutline(TextFormat format);

    void SetIndex(int index, bool notify);
    void Clear();
    void Close();

    bool IsOpen();
    void Add(Listener listener);
    void Remove(Listener listener);
    global::System.Collections.Generic.IList<TextItem> GetItems();

    void Measure();
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    float GetMargin();
    void SetMargin(float margin);
    float GetPadding();
    void SetPadding(float padding);
    float GetMetric(string name);
    void SetMetric(string name, float value);

    bool IsFixed();
    void SetFixed(bool isFixed);

    Region GetOrigin();
    void SetOrigin(Region origin);
    Region GetTarget();
    void SetTarget(Region target);

    global::System.Drawing.SizeF GetSize();
    void SetSize(global::System.Drawing.SizeF size);

    Region GetCenter();

    bool IsWrapped();
    void SetWrapped(bool wrapped);

    /// <summary>
    /// Weight is also typed as FontStyle, so it shares the same bit layout as GetFontStyle.
    /// </summary>
    global::System.Drawing.FontStyle GetFontWeight();
    void SetFontWeight(global::System.Drawing.FontStyle weight);

    void SetText(string text, bool append);

    void SetFontSize(float size, bool scale);

    void SetOpacity(float opacity);

    /// <summary>
    /// The enabled argument accompanies the style value in the same call.
    /// </summary>
    void SetFontStyle(global::System.Drawing.FontStyle style, bool enabled);

    void SetTitle(string title);

    void Rotate();
    void SetRotated(bool rotated);
    void AppendItem(TextItem item);
    void Pack();
    void Unpack();
    void Validate();

    FormatKind GetFormat();

    bool IsValid();
    void SetValid(bool valid);
    void SetWeight(float weight, bool scale);
    void SetStretch(float stretch);
    void Rebuild();

    float GetTop();
    float GetBottom();
    float GetBaseline();

    void SetRendering(RenderingOptions options);

    TextDecoration GetDecoration();
    void SetDecoration(TextDecoration decoration);

    bool IsBalanced();
    bool Includes(Region region);

    bool IsClosed();
    void SetClosed(bool closed);

    Slot GetSlot();
    Slot GetAltSlot();

    bool IsDirty();
    void SetDirty(bool dirty);

    bool IsReadOnly();
    void SetReadOnly(bool readOnly);

    void Collapse();
    void Expand();

    global::System.Collections.Generic.List<TextItem> FindAll(string name, Region region);

    WrapPolicy GetPolicy();
    void SetPolicy(WrapPolicy policy);
}
internal interface IHolder<T0>
{
    IResultSource<T0> GetValue();
}
/// <summary>
/// Extends IGradient, so an implementer must also provide the stop, offset and weight accessors and
/// Dispose, along with mode and origin.
/// </summary>
internal interface IPageCanvas2 : IGradient, IBrush, Point2, global::System.IDisposable
{
    IPaintTarget GetMode();
    void SetMode(IPaintTarget mode);
    global::System.Drawing.PointF GetOrigin();
    void SetOrigin(global::System.Drawing.PointF origin);
}
/// <summary>
/// Compress is 0, so default(CompressionMode2) is Compress.
/// </summary>
internal enum CompressionMode2
{
    Compress = 0,
    Decompress = 1,
}
internal interface IImageDescriptor : IProxyLink, ISceneElement, global::System.IDisposable
{
    int GetWidth();
    int GetHeight();
    DecodeFilter[] GetFilters();
    DecodeFilter[] GetDecodeFilters();
    float GetXResolution();
    float GetYResolution();
    ImageTile[] GetTiles();
    ImageMask GetMaskStart();
    ImageMask GetMaskEnd();
    bool IsImageMask();
}
internal interface ILabelInfo
{
    int GetCode();
    int GetLevel();
    string GetName();
    string GetValue();
}
/// <summary>
/// Each value is a distinct single bit, so members can be OR-combined without overlap; for example,
/// DeviceRGB | DeviceCMYK is 6, which names no member. No member is 0, so a default value matches
/// none of them.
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
internal interface ITokenProvider
{
    TokenSource GetTokens();
}
internal interface IFontEncoder
{
    string Encode(ITextContext context);
    bool HasGlyph(ITextContext context);
    /// <summary>
    /// The font map is keyed by int with string values.
    /// </summary>
    global::System.Collections.Generic.Dictionary<int, string> GetFontMap(global::DraneZo.Text.FontCollection fonts);
    void ApplyOperator(global::DraneZo.OperatorCollection operators, global::DraneZo.Operators.TextShowOperator textOperator, int index, ITextContext context);
}
internal enum TextScript
{
    /// <summary>
    /// Subscript is 0, so default(TextScript) and any unassigned field read as Subscript, not
    /// Regular.
    /// </summary>
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
internal interface IPoolProvider
{
    ByteBuffer GetPool();
}
/// <summary>
/// MatrixTrc through Monochrome run from 0 to 6 consecutively, while Unknown stands far apart from
/// them.
/// </summary>
internal enum ProfileTagKind
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}
