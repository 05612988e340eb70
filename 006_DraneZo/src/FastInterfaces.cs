/// <summary>
/// Declares shared contracts and plain data holders that other parts of the program implement or
/// fill in. No member here carries logic, so all behaviour lives in implementing classes and
/// callers. Interfaces cover record writing, loading, shapes and bounds, streams, node trees,
/// collections and text formatting, while the abstract classes fix signatures that subclasses must
/// override. The small sealed classes expose only public fields, which stay zero or null until a
/// caller assigns them. IRecordWriter2 pairs each of four record types with one overload taking a
/// path and one taking an IStreamOpener.
/// </summary>
internal interface IRecordWriter2
{
    jyo Write(ens context, wwc record, string path);

    jyo Write(ens context, wwc record, IStreamOpener opener);

    jyo Write(ens context, jll record, string path);

    jyo Write(ens context, jll record, IStreamOpener opener);

    jyo Write(ens context, yvk record, string path);

    jyo Write(ens context, yvk record, IStreamOpener opener);

    jyo Write(ens context, bqd record, string path);

    jyo Write(ens context, bqd record, IStreamOpener opener);
}
/// <summary>
/// Every member is abstract, so a concrete subclass must supply counting, byte export, reading,
/// appending, inserting, truncating and indexed access itself.
/// </summary>
internal abstract class TextBuffer : krx
{
    /// <summary>
    /// SpecialName sets the specialname metadata flag, which reflection reports through
    /// MethodAttributes.SpecialName; callers still invoke GetCount as an ordinary method.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();

    public abstract byte[] ToBytes();

    public abstract string ReadText(int index);

    public abstract void AppendText(string text);

    public abstract void InsertText(string text, int index);

    public abstract void Truncate(int length);

    /// <summary>
    /// Both accessors are abstract, so every subclass must accept writes through the indexer as
    /// well as reads.
    /// </summary>
    public abstract string this[int index] { get; set; }
}
/// <summary>
/// IsVisible and SetVisible have the same signatures as in IBounded, so one public method on a
/// class implementing both interfaces satisfies each pair.
/// </summary>
internal interface IShape
{
    System.Drawing.PointF Locate(jlf anchor);

    double Locate(art target, bool exact);

    void Move(double dx, double dy);

    System.Drawing.PointF GetLocation();

    void SetLocation(System.Drawing.PointF location);

    zbc GetContent();

    [ars(true)]
    tml GetStyle();

    [ars(true)]
    njz RenderTo(INodeTransform transform, pbg renderer);

    double GetWidth();

    double GetHeight();

    bool IsVisible();

    void SetVisible(bool visible);
}
/// <summary>
/// Each bounds query has a parameterless form and a Matrix form. System.Drawing.Drawing2D.Matrix
/// implements IDisposable, so code passing or returning matrices has to agree on who disposes them.
/// </summary>
internal interface IBounded
{
    System.Drawing.RectangleF GetBounds();

    System.Drawing.RectangleF GetBounds(System.Drawing.Drawing2D.Matrix matrix);

    System.Drawing.RectangleF GetOuterBounds();

    System.Drawing.RectangleF GetOuterBounds(System.Drawing.Drawing2D.Matrix matrix);

    void Transform(System.Drawing.Drawing2D.Matrix matrix);

    System.Drawing.Drawing2D.Matrix GetTransform();

    System.Drawing.Drawing2D.Matrix GetInverseTransform();

    System.Drawing.Drawing2D.Matrix GetClipTransform();

    System.Drawing.RectangleF GetVisibleBounds();

    System.Drawing.RectangleF GetVisibleBounds(System.Drawing.Drawing2D.Matrix matrix);

    void SetVisible(bool visible);

    bool IsVisible();

    void SetClip(nhn clip);

    nhn GetClip();

    bool ContainsPoint(System.Drawing.PointF point);

    bool IntersectsBounds(System.Drawing.RectangleF bounds);
}
/// <summary>
/// Start has the same signature as IRunnable.Start, so a class implementing both can serve the two
/// with one public method.
/// </summary>
internal interface ILifecycle
{
    void Start();

    void Finish();
}
/// <summary>
/// Amount defaults to 0 and Unit to the default of ywo; the class itself does not tie the two
/// fields together or check them.
/// </summary>
internal sealed class MeasuredValue
{
    public double Amount;

    public ywo Unit;
}
/// <summary>
/// The side is a plain int and the width a float; this contract puts no range on either.
/// </summary>
internal interface IBorderStyler
{
    void SetBorder(int side, System.Drawing.Color color, float width);
}
/// <summary>
/// Payload starts null and stores the array reference, so later changes to that array are visible
/// through this holder.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] Payload;
}
/// <summary>
/// abstract override redeclares the base Process as abstract, so every concrete subclass must
/// override it and cannot fall back on the base class version.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[spp(xhe.Public)]
internal abstract class ActionHandler : kxq
{
    public abstract override void Process(guy action);
}
/// <summary>
/// Extending IDisposable lets a scope sit in a using statement, which disposes it once the code
/// using GetContext has finished.
/// </summary>
internal interface IResourceScope : System.IDisposable
{
    ege GetContext();
}
internal interface ISettingsSnapshot
{
    /// <summary>
    /// Returning the interface type lets callers copy a snapshot without knowing its concrete
    /// class.
    /// </summary>
    ISettingsSnapshot Clone();

    string GetName();

    int GetCount();

    bool IsEnabled();

    cvy GetShading();

    double GetSize();

    bool IsAutoSized();

    System.Collections.Generic.Dictionary<int, uet> GetMappings();

    double GetWidth();

    double GetHeight();

    ITransformMatrix GetStart();

    ITransformMatrix GetEnd();

    hnv GetLineStyle();

    double GetWeight();

    double GetScale();

    wgd GetOptions();

    wuz GetEntry(int index);
}
/// <summary>
/// Implicit values run Center 0, LeftJustified 1, RightJustified 2, FullyJustified 3.
/// ParagraphAlignment orders similar names differently (Left 0, Center 1), so a numeric cast turns
/// ParagraphAlignment.Center into TextAlignment.LeftJustified.
/// </summary>
internal enum TextAlignment
{
    Center,
    LeftJustified,
    RightJustified,
    FullyJustified
}
/// <summary>
/// All three overloads take the same options and return the same generic result; they differ only
/// in whether input comes from an opener, a path or an open Stream.
/// </summary>
[spp(xhe.Internal)]
internal interface ILoader
{
    aauu<mvb.mvc, sro> Load(sro options, IStreamOpener opener);

    aauu<mvb.mvc, sro> Load(sro options, string path);

    aauu<mvb.mvc, sro> Load(sro options, System.IO.Stream stream);
}
internal interface IMethodInvoker
{
    object Invoke(object target, System.Reflection.MethodInfo method, object[] arguments);
}
internal interface IConverter
{
    rjf Convert(ond source);
}
internal interface IResolver
{
    xrw Resolve(qnp request);
}
internal interface IReadyCheck
{
    bool IsReady();
}
internal interface INodeFactory
{
    aaj CreateNode(string name, gtd document, bhk parent);

    bhk WrapNode(reu node);
}
/// <summary>
/// Length and position are long while GetProgress is a double. Seek takes System.IO.SeekOrigin, so
/// callers give the offset relative to the start, the current position or the end.
/// </summary>
internal interface IRandomAccessStream
{
    dmr GetInputStream();

    dmq GetOutputStream();

    bool CanSeek();

    long GetLength();

    long GetPosition();

    double GetProgress();

    bool IsClosed();

    void Seek(long offset, System.IO.SeekOrigin origin);

    void Flush();
}
internal interface IRunnable
{
    void Start();

    bool IsRunning();

    bool IsCompleted();

    urw GetState();
}
/// <summary>
/// The CreateShape overloads take either a template or a size with alignment, and the last adds an
/// extra options argument; Lookup takes several names at once plus an exact-match flag.
/// </summary>
internal interface IShapeFactory
{
    cpi CreateShape(trl template, ckw style);

    cpi CreateShape(float size, nwp alignment, ckw style);

    cpi CreateShape(float size, nwp alignment, ckw style, iz options);

    gfd GetDefaults();

    ysg Lookup(string[] names, bool exact);
}
/// <summary>
/// GetMatrix is internal abstract, so only subclasses in the same assembly can implement it.
/// </summary>
internal abstract class TransformSource
{
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
/// <summary>
/// The Handle overloads are chosen by the static type of the argument at the call site, so an
/// element held in a variable of a base type does not reach the more specific overload.
/// </summary>
internal interface IElementHandler
{
    void Handle(xjs element);

    void Handle(skf element);

    void Handle(ouu element);

    void Handle(joc element);

    void Handle(pgl element);
}
/// <summary>
/// Every operation takes the yss nodes it works on as arguments. CreateNode has four overloads: a
/// value alone, or an int kind with a value, a label or both.
/// </summary>
internal interface INodeTree
{
    yss CreateNode(vxk value);

    yss Duplicate(yss node);

    yss Invert(yss node);

    yss CreateEmpty();

    yss Combine(ITableLayout layout, vxk first, vxk second, ztl mode);

    bool Contains(yss node);

    void Exchange(yss first, yss second);

    yss Merge(yss first, yss second);

    yss Reverse(yss node);

    int GetLength(yss node);

    yss Prepend(vxk value, yss node);

    yss CreateNode(int kind, vxk value);

    yss CreateNode(int kind, vxk value, string label);

    yss CreateNode(int kind, string label);

    int IndexOf(yss node);

    void SetLength(yss node, int length);

    string Describe(yss node);

    void SetLabel(yss node, string label);

    vxk GetFirst(yss node);

    void Replace(yss node, vxk oldValue, vxk newValue);

    int GetDepth(yss node);

    int GetHeight(yss node);

    yss Take(yss node, int count);

    void InsertAt(yss node, int index, yss item);

    yss Drop(yss node, int count);

    int GetWidth(yss node);

    yss GetParent(yss node);

    void Link(yss first, yss second);

    int GetWeight(yss node);

    void SetWeight(yss node, int weight);

    /// <summary>
    /// The range is given as a start index and a count rather than start and end indices.
    /// </summary>
    void ReplaceRange(yss node, int start, int count, yss replacement);
}
/// <summary>
/// RC4_40 is 0 and RC4_128 is 1. EncryptionLevel declares the same names with the same values, but
/// it is a separate type, so converting between the two needs an explicit cast.
/// </summary>
internal enum KeyStrength
{
    RC4_40,
    RC4_128
}
/// <summary>
/// Positions and lengths here are int, so values above int.MaxValue cannot be expressed, unlike the
/// long positions of IRandomAccessStream.
/// </summary>
internal interface IStreamState
{
    void Reset();

    int Advance(int count);

    int GetPosition();

    int GetLength();

    void Seek(int position);

    void Seek();

    void SetLength(int length);

    void SetMode(int mode);

    int GetMode();

    string GetName();
}
/// <summary>
/// Members are mostly get and set pairs. GetTextStyle has no setter, and emphasis has both
/// SetEmphasis and ApplyEmphasis taking the same IMatrix.
/// </summary>
[spp(xhe.Internal)]
internal interface ITextFormat
{
    float GetLeftMargin();

    void SetLeftMargin(float value);

    float GetRightMargin();

    void SetRightMargin(float value);

    float GetTopMargin();

    void SetTopMargin(float value);

    System.Drawing.Color GetForeground();

    void SetForeground(System.Drawing.Color value);

    string GetFontName();

    void SetFontName(string value);

    short GetFontWeight();

    void SetFontWeight(short value);

    short GetTabSize();

    void SetTabSize(short value);

    float GetSpaceBefore();

    void SetSpaceBefore(float value);

    bool IsBold();

    void SetBold(bool value);

    short GetIndentLevel();

    void SetIndentLevel(short value);

    float GetSpaceAfter();

    void SetSpaceAfter(float value);

    string GetHeadingText();

    void SetHeadingText(string value);

    float GetLineHeight();

    void SetLineHeight(float value);

    pzu GetBorder();

    void SetBorder(pzu value);

    bvu GetShading();

    void SetShading(bvu value);

    float GetOpacity();

    void SetOpacity(float value);

    nwp GetAlignment();

    void SetAlignment(nwp value);

    ddp GetPadding();

    void SetPadding(ddp value);

    float GetBottomMargin();

    void SetBottomMargin(float value);

    float[] GetTabStops();

    void SetTabStops(float[] value);

    nwg GetFrame();

    void SetFrame(nwg value);

    float GetIndent();

    void SetIndent(float value);

    float GetSpacing();

    void SetSpacing(float value);

    pzu GetOutline();

    void SetOutline(pzu value);

    egh GetTextStyle();

    IMatrix GetEmphasis();

    void SetEmphasis(IMatrix value);

    void ApplyEmphasis(IMatrix value);
}
internal interface IItemSource
{
    kxx GetItem();

    System.Collections.Generic.List<kxx> GetItems();

    bool HasItems();
}
/// <summary>
/// The fuv strings give the camel-case names NodeFilter and acceptNode, and AcceptNode answers with
/// a short rather than a bool.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[fuv("NodeFilter")]
[cpd]
[spp(xhe.Script)]
internal interface INodeFilter
{
    [fuv("acceptNode")]
    short AcceptNode(reu node);
}
/// <summary>
/// Every property is get-only and carries an fuv attribute holding its camel-case name.
/// </summary>
[rrg]
[cpd]
internal interface INavigatorInfo
{
    [fuv("appCodeName")]
    string AppCodeName { get; }

    [fuv("appName")]
    string AppName { get; }

    [fuv("appVersion")]
    string AppVersion { get; }

    [fuv("platform")]
    string Platform { get; }

    [fuv("product")]
    string Product { get; }

    [fuv("userAgent")]
    string UserAgent { get; }

    [fuv("productSub")]
    string ProductSub { get; }

    [fuv("vendor")]
    string Vendor { get; }

    [fuv("vendorSub")]
    string VendorSub { get; }
}
internal interface IVersionedType
{
    int GetVersion();

    System.Type GetTargetType();
}
/// <summary>
/// With uint backing and explicit values, reordering members leaves the stored numbers unchanged.
/// Unknown is 0, so an unassigned field reads as Unknown, and a cast can still produce a uint that
/// matches no member.
/// </summary>
internal enum PlatformId : uint
{
    Unknown = 0u,
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u
}
internal interface IShapeBinder
{
    void Bind(IShape shape, pin target);
}
/// <summary>
/// Takes the candidate name first and the pattern second; swapping the arguments still compiles,
/// because both are strings.
/// </summary>
internal delegate bool NameMatcher(string name, string pattern);
internal interface IActivatable2
{
    acn GetSource();

    pbg GetRenderer();

    bool IsActive();

    void SetActive(bool active);
}
/// <summary>
/// Pdf15 is 0, so a field never assigned reads as Pdf15.
/// </summary>
internal enum PdfStandard
{
    Pdf15,
    PdfA1a,
    PdfA1b
}
internal interface ITextSource
{
    string GetText();

    void Load(System.IO.Stream stream);

    void Load(string path);
}
/// <summary>
/// Insert has one overload without a target and three more, each taking a target of a different
/// type.
/// </summary>
internal interface IRecordCollection
{
    void Insert(jkm record);

    void Insert(jkm record, cvy target);

    void Insert(jkm record, qdf target);

    void Insert(jkm record, vip target);

    vip Resolve(IDocumentNode2 node, cvy target);

    int GetCount();
}
internal interface IMetadataProvider
{
    oua GetSchema();

    uwe GetMapping();
}
/// <summary>
/// Being both enumerable and disposable, a collection can be walked with foreach and released with
/// using. Add accepts content as a Stream or as a byte array.
/// </summary>
internal interface IEntryCollection : System.Collections.Generic.IEnumerable<fqx>, System.Collections.IEnumerable, System.IDisposable
{
    lim GetConfig();

    void SetConfig(lim config);

    fqx Add(string name, string comment, System.IO.Stream content);

    fqx Add(string name, string comment, byte[] content);

    void Save(System.IO.Stream stream);
}
/// <summary>
/// Implicit values match the names: Zero 0, One 1, Two 2, Three 3.
/// </summary>
internal enum ChoiceKind
{
    Zero,
    One,
    Two,
    Three
}
internal interface IHandlerFactory
{
    cty CreateHandler(uto source);

    cty CreateHandler(uto source, mgw options);

    cty CreateHandler(pcu context, string name, uto source, mgw options);
}
[System.Runtime.InteropServices.ComVisible(true)]
[rrg]
[spp(xhe.Script)]
[cpd]
internal interface ILinkElement
{
    [fuv("href")]
    ktp Href { get; }
}
/// <summary>
/// All three properties are get-only and abstract; Position and TotalSize are int.
/// </summary>
internal abstract class ParserBase : zva
{
    public abstract ybh Input { get; }

    public abstract int Position { get; }

    public abstract int TotalSize { get; }
}
/// <summary>
/// ToString is redeclared here, but the public ToString inherited from object already satisfies it,
/// so an implementer without an override returns the type name.
/// </summary>
internal interface IPositionable : dju
{
    eaa GetSource();

    double GetX();

    double GetY();

    void SetOffset(double offset);

    oxb GetPoint();

    string ToString();
}
internal interface IDrawingContext
{
    bwv GetTheme();

    void DrawText(zuh font, double x, double y, string text, double width, double height);

    void AddShape(IPathBuilder path);

    void AddElement(bbs element);

    hfk GetCurrentPath();
}
/// <summary>
/// Implicit values are RIGHT 0, LEFT 1, Up 2, DOWN 3.
/// </summary>
internal enum Direction
{
    RIGHT,
    LEFT,
    Up,
    DOWN
}
/// <summary>
/// A markup list is itself an IPdfElement and enumerates IPdfElement, so one list can be added to
/// another and lists can nest. ToList and GetSnapshot share a return type.
/// </summary>
internal interface IMarkupList : IPdfElement, System.Collections.Generic.IEnumerable<IPdfElement>, System.Collections.IEnumerable, IDocumentItem
{
    IPdfElement this[int index] { get; set; }

    int GetCount();

    void Add(IPdfElement element);

    void AddRange(IPdfElement[] elements);

    void Insert(IPdfElement element, int index);

    void Remove(IPdfElement element);

    void RemoveAt(int index);

    void Clear();

    int IndexOf(IPdfElement element);

    System.Collections.Generic.List<IPdfElement> ToList();

    System.Collections.Generic.List<IPdfElement> GetSnapshot();

    void SetItems(System.Collections.Generic.List<IPdfElement> items);
}
/// <summary>
/// The in modifier makes T contravariant: an IBatchProcessor&lt;ake&gt; can be assigned where an
/// IBatchProcessor of a type derived from ake is expected.
/// </summary>
internal interface IBatchProcessor<in T> where T : ake
{
    void ProcessBatch(T[] items);
}
internal enum EncryptionLevel
{
    RC4_40,
    RC4_128
}
internal interface IEntryTable
{
    vpg GetOptions();

    void SetEntry(zxc key, tfp entry);

    bool Contains(zxc key);

    tfp GetEntry(zxc key);
}
internal sealed class EncodedBlob
{
    public byte[] Data;
}
internal interface IValueProvider2
{
    object GetValue();

    System.Type GetValueType();

    System.Type GetElementType();

    aajm GetMetadata();
}
/// <summary>
/// Resolve&lt;T&gt; still returns object, so callers cast the result themselves.
/// </summary>
internal interface IResolvableValue : bbb, axh
{
    object Resolve<T>();

    bool IsValid();

    string GetDescription();
}
internal interface ITranslator
{
    ead Translate(ryl source);
}
internal interface IStyleFactory2
{
    pzu CreateStyle(System.Drawing.Color color, lfm lineStyle, float width);

    bool TryGetSize(out System.Drawing.SizeF size);
}
/// <summary>
/// NoTag is 0, so an unassigned field reads as NoTag.
/// </summary>
internal enum TagKind
{
    NoTag,
    LigTag,
    ListTag,
    ExtTag
}
internal interface IItemList<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    void AddItem(T item);

    void RemoveItem(T item);
}
internal interface INodeBuilder
{
    thc Build(ryl source);

    thc Translate(ryl source);
}
/// <summary>
/// Each With method returns the builder, so calls can chain. The new() constraint requires each
/// type argument to have a public parameterless constructor.
/// </summary>
[spp(xhe.Public)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IComponentBuilder
{
    IComponentBuilder WithPlugin<T>() where T : ola, new();

    IComponentBuilder WithRenderer<T>() where T : SelectorBase, new();

    IComponentBuilder WithFilter<T>() where T : ixj, new();
}
/// <summary>
/// Offset is long while Length and Index are int; all fields start at zero or null.
/// </summary>
internal sealed class ByteChunk
{
    public long Offset;

    public int Length;

    public byte[] Data;

    public int Index;
}
internal sealed class NameValuePair
{
    public string Name;

    public string Value;
}
internal interface IKeyedList : System.Collections.Generic.IEnumerable<evf>, System.Collections.IEnumerable
{
    int GetCount();

    evf this[int index] { get; }

    evf[] ToArray();

    void Add(evf item);

    void Remove(evf item);

    void RemoveAt(int index);
}
internal enum ParagraphAlignment
{
    Left,
    Center,
    Right,
    Justified
}
internal interface IExpressionEvaluator
{
    bou Evaluate(aasz expression);

    bou Apply(aasz expression);
}
internal interface INameProvider
{
    string[] GetNames();

    string GetPrefix();
}
/// <summary>
/// TryGet follows the try pattern: it reports presence through the bool and leaves the value in the
/// out parameter.
/// </summary>
internal interface INamedStore : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, pnr>>, System.Collections.IEnumerable
{
    pnr Set(string name, pnr value);

    void Remove(string name);

    pnr Get(string name);

    bool TryGet(string name, out pnr value);

    int GetCount();

    System.Collections.Generic.IEnumerable<pnr> GetValues();
}
/// <summary>
/// Paint takes either a uint color or a brush. Render has the same parameters as the longest Paint
/// overload.
/// </summary>
internal interface IPainter
{
    void Paint(cvy target, uint color);

    void Paint(cvy target, uint color, jmx options);

    void Paint(cvy target, tvm brush);

    void Paint(cvy target, tvm brush, jmx options);

    void Paint(cvy target, tvm brush, zwd area, jmx options);

    void Render(cvy target, tvm brush, zwd area, jmx options);
}
internal interface IPdfDocumentContext
{
    DraneZo.Document GetDocument();

    void SetDocument(DraneZo.Document document);

    System.Xml.XmlTextWriter GetWriter();

    void SetWriter(System.Xml.XmlTextWriter writer);

    object[] GetArguments();

    void SetArguments(object[] arguments);

    bool IsSaved();

    bool IsLocked();
}
internal interface IElementContext : dpf
{
    string GetPath();

    int GetId();

    hif GetOwner();

    ulc AddChild(bie element, vvg options);

    ulc Combine(ulc first, ulc second);

    ulc Select(gtd document, string selector);

    ulc Resolve(bie element);

    nop Compile(jkv source);

    System.Collections.Generic.List<lda> GetEntries(bxm source);

    System.Collections.Generic.Dictionary<ytm, ulc> GetIndex(gtd document);

    bool HasEntry(ytm key);

    mch Lookup(string name, bie element);

    mch FindChild(bie element, string name);

    string Normalize(string value);
}
internal interface IDocumentItem
{
    IDocumentItem Duplicate();

    smi GetSettings();

    string GetTitle();

    nl GetParent();

    apw GetLayout();

    axp GetMetadata();
}
/// <summary>
/// Hashtable is non-generic, so values come back as object and must be cast.
/// </summary>
internal sealed class HashtableHolder
{
    public System.Collections.Hashtable Table;
}
internal interface IPageLayout
{
    int GetLeft();

    void SetLeft(int value);

    int GetTop();

    void SetTop(int value);

    int GetRight();

    void SetRight(int value);

    int GetBottom();

    void SetBottom(int value);

    int GetIndex();

    void SetIndex(int value);

    string GetLabel();

    void SetLabel(string value);
}
/// <summary>
/// Log has only a getter, but it hands out the List itself, so callers can still add or remove
/// entries through it.
/// </summary>
internal interface ILogTrimmer
{
    System.Collections.Generic.List<string> Log { get; }

    void Recover();

    void TrimTop();

    void TrimBottom();
}
internal sealed class GridCell
{
    public int Row;

    public int Column;
}
internal interface IDocumentInfo
{
    string GetKeywords();

    string GetSubject();

    jsp GetOwner();
}
internal interface IDiagnosticLog : ppl
{
    void LogWithContext(object source, jlq before, jlq after);

    void LogError(object source, string message, System.Exception exception);

    void LogFormat(object source, char kind, string message);

    void LogInfo(object source, string message);

    void LogWarning(object source, string message);
}
[spp(xhe.Public)]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IHandlerRegistry
{
    kzv GetContext();

    pjx GetSettings();

    jot GetFormatter();

    kxq GetRoot();

    void Register(ActionHandler handler);

    void Register(grm handler);
}
/// <summary>
/// With both int and long indexers, series[3] binds to the int indexer and series[3L] to the long
/// one.
/// </summary>
internal interface IFloatSeries : gmj
{
    float this[int index] { get; set; }

    float this[long index] { get; set; }
}
/// <summary>
/// The indexer takes a long, while GetCount and RemoveAt use int.
/// </summary>
internal interface ISparseList
{
    int GetCount();

    qdf this[long index] { get; }

    int[] GetOffsets();

    qdf GetCurrent();

    void Add(qdf item);

    void RemoveAt(int index);

    void Clear();
}
internal interface IPdfElement
{
    qdf GetOwner();

    void SetOwner(qdf owner);

    System.IO.Stream GetStream();

    string GetName();

    bool IsEmpty();

    bool IsHidden();

    bool IsLocked();

    bool HasItems();

    bool IsReadOnly();

    bool IsSelected();

    bool IsVisible();

    bool IsDirty();

    bool IsEnabled();

    bool IsModified();

    vip GetContainer();

    ITextRun GetRenderer();

    ITextValue GetTextValue();

    apw GetStyle();

    IMarkupList GetChildren();

    tl GetMarkup();

    yur GetLink();

    qdf GetParentNode();

    aahh GetFont();

    adt GetAttributes();

    IPdfElement Copy();

    wrb GetContent();

    tsh GetAction();

    string ToString();
}
internal interface IResettable
{
    bool IsValid();

    object GetValue();

    void Reset();
}
/// <summary>
/// Key and Value are object, so value types stored here are boxed; Index starts at 0.
/// </summary>
internal sealed class KeyValueEntry2
{
    public object Key;

    public object Value;

    public int Index;
}
internal interface IElementTransformer
{
    yqn Transform(int index, yqn element, ume context, nu options);
}
