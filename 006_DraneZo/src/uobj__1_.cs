/// <summary>
/// Declares the contracts and plain data shapes that the rest of the program's rendering, styling,
/// scripting and stream code is written against. No member here has a body. Enums fix numeric
/// codes, abstract classes and interfaces fix the signatures that implementers must supply, and the
/// sealed classes are bags of public fields. Because nothing runs here, the order of calls and any
/// shared state are set by the implementing classes, not by these declarations. Changing a
/// signature breaks every implementer and caller at compile time, while renumbering an enum member
/// silently changes the value stored for it.
/// </summary>
internal enum LinkState
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5
}
/// <summary>
/// Clone and Dispose are abstract, so each subclass decides how deep a copy goes and what it
/// releases. Clone returns object, as ICloneable requires, so callers must cast the result back to
/// PaintSource.
/// </summary>
internal abstract class PaintSource : System.ICloneable, System.IDisposable
{
    /// <summary>
    /// System.Drawing.Brush implements IDisposable and wraps a native GDI+ handle, so whichever
    /// code keeps a brush returned here has that handle to release.
    /// </summary>
    internal abstract System.Drawing.Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
/// <summary>
/// Extends both the generic and the non-generic IEnumerable, so an implementer must provide both
/// GetEnumerator methods. foreach and LINQ then work over it directly.
/// </summary>
internal interface IItemSequence<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    T GetFirstItem();
    T GetLastItem();
    /// <summary>
    /// Next and Previous take no argument naming a current item, so any position they move from
    /// must be held inside the implementing object.
    /// </summary>
    T GetNextItem();
    T GetPreviousItem();
    T this[guf key] { get; }
}
internal interface IResourceGroups
{
    Dependency[] GetDependencies();
    MenuEntry[] GetImageList();
}
internal interface ISampleFiller
{
    /// <summary>
    /// The samples array is passed by reference as any array is, and the method returns void, so
    /// results reach the caller only by writing into that array or through the other arguments.
    /// </summary>
    void FillSamples(float[] samples, ValuesPredicate predicate, IMatrixOps matrixOps);
}
internal interface IBlockSink : System.IDisposable
{
    void WriteBlock(IStyleApplier applier);
}
/// <summary>
/// Each member's Description text is the CSS unit suffix, and it can be read back through
/// reflection on System.ComponentModel.DescriptionAttribute. The text keeps its case, so "Hz" and
/// "kHz" differ from the all-lowercase suffixes, and a case-sensitive lookup must match it exactly.
/// </summary>
[cco]
internal enum CssUnit
{
    [System.ComponentModel.Description("")]
    Number = 0,
    [System.ComponentModel.Description("%")]
    Percent = 1,
    /// <summary>
    /// Em and Ex are relative lengths in CSS, scaled by the current font, so they cannot be turned
    /// into absolute units without font metrics.
    /// </summary>
    [System.ComponentModel.Description("em")]
    Ems = 2,
    [System.ComponentModel.Description("ex")]
    Exs = 3,
    /// <summary>
    /// Px through Pc are CSS absolute lengths with fixed ratios: 1in = 2.54cm = 25.4mm = 72pt = 6pc
    /// = 96px. For example, 12pt works out to 12 × 96 / 72 = 16px.
    /// </summary>
    [System.ComponentModel.Description("px")]
    Px = 4,
    [System.ComponentModel.Description("cm")]
    Cm = 5,
    [System.ComponentModel.Description("mm")]
    Mm = 6,
    [System.ComponentModel.Description("in")]
    In = 7,
    [System.ComponentModel.Description("pt")]
    Pt = 8,
    [System.ComponentModel.Description("pc")]
    Pc = 9,
    /// <summary>
    /// Deg, Rad and Grad are CSS angles, where 360deg = 2π rad = 400grad. So 90deg corresponds to
    /// 100grad.
    /// </summary>
    [System.ComponentModel.Description("deg")]
    Deg = 10,
    [System.ComponentModel.Description("rad")]
    Rad = 11,
    [System.ComponentModel.Description("grad")]
    Grad = 12,
    /// <summary>
    /// Ms and S are CSS times, with 1s = 1000ms, and Hz and Khz are frequencies, with 1kHz =
    /// 1000Hz.
    /// </summary>
    [System.ComponentModel.Description("ms")]
    Ms = 13,
    [System.ComponentModel.Description("s")]
    S = 14,
    [System.ComponentModel.Description("Hz")]
    Hz = 15,
    [System.ComponentModel.Description("kHz")]
    Khz = 16,
    /// <summary>
    /// Dpi, Dpcm and Dppx are CSS resolutions. 1dppx equals 96dpi, and 1dpi equals 1/2.54 dpcm, so
    /// 96dpi is about 37.8dpcm.
    /// </summary>
    [System.ComponentModel.Description("dpi")]
    Dpi = 17,
    [System.ComponentModel.Description("dpcm")]
    Dpcm = 18,
    [System.ComponentModel.Description("dppx")]
    Dppx = 19
}
/// <summary>
/// Clone returns IPathPart rather than object, so callers get a typed copy without a cast. The two
/// Append overloads accept either a builder or another part.
/// </summary>
internal interface IPathPart
{
    void Append(IPathBuilder6 builder);
    void Append(IPathPart part);
    bool IsValid(ICanvasContext context);
    bool IsApplicable(ICanvasContext context);
    IPathPart Clone();
}
/// <summary>
/// Returns object, so each caller must cast the converted value to the type it expects.
/// </summary>
internal delegate object ListItemConverter(ListItem item);
internal interface IByteParser
{
    xvv Parse(byte[] data);
    byte[] Process(byte[] data);
}
internal interface IBlockWriter
{
    void WriteBlock(IVisitor2 visitor);
}
internal interface ITextSource2
{
    void Initialize(bsg source);
    string GetText();
}
internal interface ITypedSequence<T> : IStyleProvider2
{
    IValueProvider<T> GetEnumerator();
}
internal interface IWidthMeasurer
{
    double MeasureWidth(ITextMeasurer measurer);
}
/// <summary>
/// All four fields are public and mutable, and they start at 0 and null. Nothing here ties Length
/// to Data.Length, so a reader of Data should rely on Length only when its writer set both fields
/// together.
/// </summary>
internal sealed class DataChunk
{
    /// <summary>
    /// Position is a long while Length is an int, so a chunk's offset can pass 2 GB even though a
    /// single chunk's length cannot.
    /// </summary>
    public long Position;
    public int Length;
    public byte[] Data;
    public int Flags;
}
internal interface IRenderSession2
{
    bool IsActive();
    IOperatorWriter this[string name] { get; }
    string GetTitle();
    bool IsReadOnly();
    void SetReadOnly(bool value);
    bool IsCached();
    void SetCached(bool value);
    DraneZo.RenderingOptions GetRenderingOptions();
    void SetRenderingOptions(DraneZo.RenderingOptions options);
    bool IsFlattened();
    void SetFlattened(bool value);
    bool IsAntialiased();
    void SetAntialiased(bool value);
    ICanvasContext Render(IPdfDocument document, AnnotationHost host, IKeyedStore store);
    /// <summary>
    /// C# requires every implementation to assign matrixBuilder before it returns normally, so the
    /// caller always receives a value from a call that completes.
    /// </summary>
    ICanvasContext Render(IPdfDocument document, AnnotationHost host, IKeyedStore store, out MatrixBuilder matrixBuilder);
    ICanvasContext Render(IPdfDocument document, INode2 node, INodeList2 nodes, IKeyedStore store, IMatrix matrix);
    ICanvasContext Render(System.Collections.Generic.List<IOperatorWriter> operators, MatrixBuilder matrixBuilder);
    System.Collections.Generic.List<IOperatorWriter> CollectItems(INode2 node, IDocumentContext context);
    ICanvasContext Render(IPdfDocument document, INode2 node, INodeList2 nodes, MatrixBuilder matrixBuilder);
    ICanvasContext Render(IPdfDocument document, AnnotationHost host, MatrixBuilder matrixBuilder);
}
internal interface ICompositeLayer : FontProgramRef, IFontInfo2, INode2, IDocumentContext
{
    ILayerComposite GetChildLayer();
    INumberValue GetStyleSheet();
    IItemCollection2 GetPrimaryPath();
    IItemCollection2 GetSecondaryPath();
    IItemCollection2 GetClipPath2();
    uon GetFormatSettings();
    void SetFormatSettings(uon settings);
    INodeContainer GetTransform2();
    void SetTransform(INodeContainer transform);
    slc GetLayerData();
}
internal interface IScalarSource2
{
    float GetLineWidth();
    char GetSeparator();
    float GetSpacing();
}
internal delegate void RenderCallback();
internal interface IDocumentContext3
{
    orc GetPageTree();
    rhp GetFontCache();
    System.Collections.Generic.List<rkr> GetAnnotations();
    aapk GetOutlines();
    Session GetDestinations();
    int GetPageCount();
}
internal abstract class ExpressionContext : DateResult
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract CallbackRegistry GetGlobals();
    public abstract void SetGlobal(string name, object value);
    public abstract void Visit(CssObjectBase target);
    public abstract void LoadVariables(System.Collections.Generic.Dictionary<string, Scripting> variables);
    public abstract qfz GetFunction(string name, DateInput input);
    public abstract qfz CreateElement(string name, aaaf element, DateInput input);
    public abstract object Evaluate(qfz expression, DateInput input);
    public abstract object Evaluate(string expression, DateInput input);
    public abstract AttributeList GetContext();
    /// <summary>
    /// Because arguments is a params array, Invoke(t, m, 1, 2) packs 1 and 2 into a new array. A
    /// lone null argument binds as a null array, not as an array holding one null.
    /// </summary>
    public abstract void Invoke(object target, object method, params object[] arguments);
    public abstract string Escape(string text);
    public abstract string Unescape(string text);
    public abstract IHandler<T> GetHandler<T>();
    public abstract AttributeList GetObject(string name);
}
internal interface IEventSink3
{
    void HandleOpen(wql args);
    void HandleClose(nbb args);
    void HandleError(bpt args);
    void HandleMessage(jbw args);
}
internal interface INamedItem
{
    string GetName();
}
internal interface IDocumentProvider : vkz
{
    IPageNode GetDocument();
}
internal interface IStyleContext : IDomContainer, INodeTree
{
    jej GetLayout();
    string GetFontFamily();
    string GetColorName();
    LookupTable2<string, LookupTable2<string, INode2>> GetNestedLookup();
    string GetKeyName();
    string GetValueName();
    string GetPrefix();
    string GetSuffix();
    string GetDisplayText();
    string GetDefaultValue();
    string GetStyleId();
    string GetClassName();
    LookupTable2<string, INode2> GetLookup(string name);
}
internal interface IChainable
{
    ConvertedValue Apply(ConvertedValue value);
    IChainable Duplicate();
}
internal interface IValueSource2<T> : qgb
{
    T GetValue(DateInput input, string name);
}
internal interface IResourceScope : System.IDisposable
{
    IGraphicsContext GetContext();
    wbw GetState();
    void SetState(wbw state);
    bool IsComplete();
    System.Collections.Generic.Stack<IStyledElement> GetStack();
}
/// <summary>
/// The eight fields are independent ints. Nothing makes Width equal Right minus Left, or Height
/// equal Bottom minus Top, so code that needs both forms must keep them in step itself.
/// </summary>
internal sealed class BoxMetrics2
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int OffsetX;
    public int OffsetY;
}
internal interface IStreamChannel
{
    IFormattingState GetReader();
    IDataBlock GetDataBlock();
    bool CanRead();
    long GetLength();
    long GetPosition();
    double GetTimestamp();
    bool IsEndOfStream();
    /// <summary>
    /// Under System.IO's meaning of SeekOrigin, offset counts from the start, the current position
    /// or the end. For example, Seek(-4, SeekOrigin.End) names the position four bytes before the
    /// end.
    /// </summary>
    void Seek(long offset, System.IO.SeekOrigin origin);
    void Flush();
}
internal interface IDocumentMetadata : System.IDisposable
{
    System.IO.TextReader GetReader();
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetCreator();
    void SetCreator(string creator);
    string GetProducer();
    void SetProducer(string producer);
    bool IsOptimized();
    void SetOptimized(bool optimized);
}
internal interface IRenderer3
{
    System.IDisposable BeginRender();
    cga CreateRenderContext(DomElement element, ale options);
    /// <summary>
    /// A null area means no rectangle was supplied. A default CancellationToken can never be
    /// cancelled. The elements array is a plain parameter, not params, so callers must build the
    /// array themselves.
    /// </summary>
    void Render(System.IDisposable session, IGraphicsContext graphics, bool clip, cga context, System.Nullable<System.Drawing.RectangleF> area, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable session, IGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable session, IGraphicsContext graphics, bool clip, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable session, IGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, NamespaceScope[] scopes);
}
internal interface IDictionaryMerger
{
    void Merge(StreamContext context, System.Collections.IDictionary source, System.Collections.IDictionary target);
}
internal interface IElementCollection2 : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    INamedValue GetEntries();
    IPdfNameMap GetChildren();
    IMetadata GetParent9();
}
internal interface ILayerComposite : IFontInfo2, INode2, IDocumentContext
{
    IPdfAction GetInnerLayer();
    IPdfAction GetOuterLayer();
    INumberValue GetFilterStyle();
}
/// <summary>
/// The struct constraint allows only non-nullable value types for T. For example,
/// ValueAccumulator&lt;int&gt; compiles, but ValueAccumulator&lt;int?&gt; and
/// ValueAccumulator&lt;string&gt; do not.
/// </summary>
internal abstract class ValueAccumulator<T> : ITextProvider where T : struct
{
    public abstract void Add(T value);
    public abstract void Add(T value, System.Collections.Generic.KeyValuePair<string, object> property);
    public abstract void Add(T value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
internal interface ITitled
{
    string GetTitle();
}
internal interface IWriterOptions
{
    void SetEnabled(bool enabled);
    void SetOption(string name, string value);
    void SetLevel(int level);
    void SetName(string name);
    void Reset();
    void SetCompressed(bool compressed);
    void Commit();
}
internal interface IKeyedStore2
{
    void Store(int key, bwv value);
    void Store(string key, bwv value);
}
internal interface IImageSource3 : System.IDisposable
{
    double GetScale();
    void SetScale(double scale);
    int GetWidth();
    int GetHeight();
    bool IsLoaded();
    /// <summary>
    /// System.Drawing.Bitmap is IDisposable, so the code that keeps a returned bitmap has its
    /// native handle to account for.
    /// </summary>
    System.Drawing.Bitmap GetBitmap();
    IDataProcessor GetMetrics();
}
internal interface ILogger
{
    void Log(string message);
    void Log(string message, System.Exception exception);
    void Log(System.Exception exception);
    void Warn(string message);
}
internal interface IResourceHolder : iha, glw
{
    DraneZo.Resources GetResources();
}
internal interface IBitmapCanvas : System.IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetOffsetX();
    float GetOffsetY();
    ros GetPalette();
    System.Drawing.Color[] GetColors();
    TileBuffer GetPixelFormat();
    void SetBackground(System.Drawing.Color color);
    /// <summary>
    /// Rectangle is a struct, so source and destination arrive as copies, and changes made to them
    /// inside Blit are not seen by the caller.
    /// </summary>
    void Blit(System.Drawing.Rectangle source, System.Drawing.Rectangle destination, IBitmapCanvas target);
    void Fill(System.Drawing.Rectangle area, IResolvedType fill);
    void Draw(skt item);
    IBinaryData CreateMask(bool inverted, bool alpha);
}
internal interface IHasResultSet
{
    qob GetResultSet();
}
internal interface INamedValue2 : INode2
{
    string GetKey();
    string GetValue();
    void SetValue(string value);
    /// <summary>
    /// Every object already has a public ToString. An implementing class therefore satisfies this
    /// member with its own override or with the one inherited from object.
    /// </summary>
    string ToString();
}
internal interface ITableWriter
{
    PatternElement GetCell(wce cell);
    /// <summary>
    /// The index is a uint, so it cannot be negative, and a negative int from a caller needs an
    /// explicit cast that wraps it to a large value.
    /// </summary>
    void WriteCell(PatternElement element, uint index);
    void WriteCell(PatternElement element, uint index, string text);
}
internal interface ISizeSettings
{
    void SetWidth(double width);
    void SetHeight(double height);
    void SetBordered(bool bordered);
    bow GetOptions();
}
internal sealed class ItemGroup
{
    public ContentContext[] Items;
    public TextBuilder2 Owner;
    public int Count;
    public Span[] Children;
}
internal interface IStyleApplier3
{
    void Apply(yfv style);
}
internal interface IIndexedFinder
{
    /// <summary>
    /// Because index is passed by ref, the caller must assign it before the call. The
    /// implementation can both read that starting value and overwrite it, with the bool reporting
    /// whether a match was found.
    /// </summary>
    bool TryFind(bwv item, ref int index);
}
internal interface IPathRewriter
{
    bool IsValid();
    ICharSource Rewrite(ICharSource source, string oldValue, string newValue);
    /// <summary>
    /// ranges is jagged: each inner int array is one range and may have its own length, and nothing
    /// here fixes how many ints a range holds.
    /// </summary>
    ICharSource RewriteRanges(ICharSource source, int[][] ranges, string oldValue, string newValue);
}
internal interface IFlag : INode2
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
/// <summary>
/// Duplicate returns object, so callers cast it back to the state type. CopyFrom works the other
/// way, overwriting this state from another instance rather than making a new one.
/// </summary>
internal interface IRenderState2
{
    void Begin();
    void End();
    bool IsActive();
    void Pause();
    void Resume();
    void Stop();
    object Duplicate();
    void CopyFrom(IRenderState2 source);
    cya GetFillBrush();
    void SetFillBrush(cya brush);
    cya GetStrokeBrush();
    void SetStrokeBrush(cya brush);
    clc GetFont();
    void SetFont(clc font);
    BorderStyle GetClip();
    void SetClip(BorderStyle clip);
    jso GetPen();
    void SetPen(jso pen);
    brb GetMatrix();
    void SetMatrix(brb matrix);
    float GetOpacity();
    void SetOpacity(float opacity);
    wqt GetBlendMode();
    void SetBlendMode(wqt blendMode);
    float GetLineWidth();
    void SetLineWidth(float width);
    sfp GetLineCap();
    void SetLineCap(sfp lineCap);
    int GetDashOffset();
    void SetDashOffset(int offset);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    aayl GetTextAlignment();
    void SetTextAlignment(aayl alignment);
    ebr GetCompositing();
    void SetCompositing(ebr compositing);
    int GetZIndex();
    void SetZIndex(int zIndex);
    bool IsVisible();
    void SetVisible(bool visible);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    System.Collections.Generic.IDictionary<int, bqp> GetSlots();
    void SetSlots(System.Collections.Generic.IDictionary<int, bqp> slots);
    ryi GetSlotAt(int index);
    bool IsClipped();
    void SetClipped(bool clipped);
    int GetIndex();
    void SetIndex(int index);
    scw GetShadow();
    void SetShadow(scw shadow);
    void Flush();
    BorderStyle GetSecondaryClip();
    void SetSecondaryClip(BorderStyle clip);
    BrushHandle2 GetFilter();
    void SetFilter(BrushHandle2 filter);
    float GetScaleX();
    void SetScaleX(float scale);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    iix GetPadding();
    void SetPadding(iix padding);
    float GetRotation();
    void SetRotation(float rotation);
    fzw GetSkew();
    void SetSkew(fzw skew);
    zic GetEffect();
    void SetEffect(zic effect);
    System.Drawing.PointF GetTranslation();
    bool IsSmooth();
    /// <summary>
    /// BitVector32 is a 32-bit struct, so the flags are copied in, and later changes to the
    /// caller's variable do not reach the state.
    /// </summary>
    void SetFlags(System.Collections.Specialized.BitVector32 flags);
    void SetTranslation(System.Drawing.PointF translation);
    xsr GetStrokeStyle();
    void SetStrokeStyle(xsr style);
    vuw GetCursor();
    void SetCursor(vuw cursor);
    abqp GetBounds();
    void SetBounds(abqp bounds);
    abqp GetViewport();
    void SetViewport(abqp viewport);
    abqp GetContentArea();
    void SetContentArea(abqp area);
}
internal interface IFinishable
{
    void Finish();
}
internal interface IChildSource
{
    System.Collections.Generic.IList<INode2> GetChildren();
    ColorSpaceKind GetOwner();
}
internal interface IDataProcessor
{
    inx GetInput();
    ColorSpaceKind GetOwner();
    int GetLength();
    INamedValue GetEntries();
    IChildSource GetSource();
    INode2 GetParent();
    double[] Combine(double[] first, double[] second);
    byte[] Combine(byte[] first, byte[] second);
    double[] Blend(double[] first, double[] second);
    byte[] Blend(byte[] first, byte[] second);
    byte[] Multiply(double[] first, byte[] second);
    byte[] Multiply(byte[] first, byte[] second);
    /// <summary>
    /// The int count travels with separate source and target arrays. How it relates to their
    /// lengths is left to each implementation.
    /// </summary>
    byte[] Convolve(byte[] source, byte[] target, int count);
    byte[] Convolve(double[] source, byte[] target, int count);
    double[] Filter(double[] source, double[] target, int count);
    byte[] Filter(byte[] source, byte[] target, int count);
    double[] Resample(double[] source, double[] target, int count);
    byte[] Resample(byte[] source, byte[] target, int count);
}
internal interface ITimer
{
    void Tick();
    long GetTicks();
    FontLoader GetState();
}
/// <summary>
/// The underlying type is byte, so each value takes one byte when stored. The nine members run from
/// 0 to 8 in alphabetical order of their names.
/// </summary>
internal enum JsType : byte
{
    Arguments = 0,
    Boolean = 1,
    Date = 2,
    Error = 3,
    Function = 4,
    Number = 5,
    Object = 6,
    RegExp = 7,
    String = 8
}
internal abstract class StringTable4 : IBufferSource
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();
    public abstract byte[] GetBytes();
    public abstract string GetStringAt(int index);
    public abstract void Append(string text);
    public abstract void Insert(string text, int index);
    public abstract void Truncate(int length);
    /// <summary>
    /// The indexer has an abstract setter as well as a getter, so subclasses must support replacing
    /// an entry in place, alongside Append, Insert and Truncate.
    /// </summary>
    public abstract string this[int index] { get; set; }
}
internal interface IIntArrayHolder
{
    int[] GetValues();
    void SetValues(int[] values);
}
internal interface IPayloadSource : ziz
{
    IWindow GetPayload(DateInput input);
}
internal interface IRegistryHolder
{
    /// <summary>
    /// A SortedDictionary enumerates its keys in the order of the comparer it was built with.
    /// Without one, it uses Comparer&lt;string&gt;.Default, which is culture-sensitive.
    /// </summary>
    System.Collections.Generic.SortedDictionary<string, ujm.ujo> GetRegistry();
    cmp GetComparer();
}
internal interface IReportWriter
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    System.Xml.XmlTextWriter GetXmlWriter();
    void SetXmlWriter(System.Xml.XmlTextWriter writer);
    object[] GetArguments();
    void SetArguments(object[] arguments);
    bool IsFinished();
    bool IsClosed();
}
internal interface IByteCell
{
    byte GetValue();
    void SetValue(byte value);
    IByteCell Duplicate();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Referenced)]
internal interface IFactory2 : System.IDisposable
{
    ThemeSettings Create(PageLayout2 layout);
}
/// <summary>
/// Inheriting IStreamChannel means every writer also exposes Seek, GetPosition and GetLength, so a
/// write and a seek can be mixed on one object.
/// </summary>
internal interface IStreamWriter3 : System.IDisposable, IStreamChannel
{
    byte ReadByte();
    void Write(string text);
    void Write(byte value);
    void Write(byte[] buffer);
    /// <summary>
    /// The char overloads sit beside the byte overloads. How a char becomes bytes in the stream is
    /// left to the implementation.
    /// </summary>
    void Write(char value);
    void Write(char[] buffer);
    /// <summary>
    /// By System.IO.Stream's convention, the call (buffer, 2, 3) names buffer[2], buffer[3] and
    /// buffer[4], and offset plus count must not exceed buffer.Length.
    /// </summary>
    void Write(byte[] buffer, int offset, int count);
}
internal interface IReleasable
{
    void Release();
}
