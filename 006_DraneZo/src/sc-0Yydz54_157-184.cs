/*
 * Declares shared contracts for graphics state, document and resource access, scripting, archiving
 * and rendering, plus enums, delegates and two small classes that hold only fields. None of it
 * holds behaviour: both abstract classes leave every member abstract, so all work is done by the
 * implementing types. The types link only through their signatures. IFontStreamCursor hands out an
 * IObjectTable2, IArchiveWriter reads and writes this file's own CompressionLevel, and
 * IGraphicsState4 clones itself and multiplies against other IGraphicsState4 instances.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

/// <summary>
/// ComVisible(true) exposes this contract to COM callers. Translate, Scale, Multiply, RotateBy and
/// RotateAround each have two overloads, one of which takes an extra sni argument, while Rotate has
/// only its two-float form. Each float setting has a getter and setter pair, but GetDashPattern has
/// no setter.
/// </summary>
[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
interface IGraphicsState4
{
    bool IsVisible();

    void Reset();

    float GetOpacity();

    void SetOpacity(float p0);

    float GetLineWidth();

    void SetLineWidth(float p0);

    float GetMiterLimit();

    void SetMiterLimit(float p0);

    float GetDashOffset();

    void SetDashOffset(float p0);

    float GetFlatness();

    void SetFlatness(float p0);

    float GetSmoothness();

    void SetSmoothness(float p0);

    float[] GetDashPattern();

    System.Drawing.PointF TransformPoint(System.Drawing.PointF p0);

    /// <summary>
    /// Returns void, so any transformed output can only reach the caller by being written into the
    /// elements of the passed array.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] p0);

    System.Drawing.RectangleF TransformRect(System.Drawing.RectangleF p0);

    void Translate(float p0, float p1, sni p2);

    void Translate(float p0, float p1);

    void Scale(float p0, float p1, sni p2);

    void Scale(float p0, float p1);

    void Multiply(IGraphicsState4 p0, sni p1);

    void Multiply(IGraphicsState4 p0);

    void Rotate(float p0, float p1);

    void RotateBy(float p0, sni p1);

    void RotateBy(float p0);

    void RotateAround(float p0, System.Drawing.PointF p1, sni p2);

    void RotateAround(float p0, System.Drawing.PointF p1);

    void ResetTransform();

    IGraphicsState4 Clone();

    bool IsDirty();
}

interface ITextLookup
{
    /// <summary>
    /// The result pairs two values: Item1 is the string and Item2 is the ITokenList.
    /// </summary>
    System.Tuple<string, ITokenList> FindText(string p0, RenderContext2 p1);

    bool Matches(ITokenList p0, IOutlineItem p1);
}

interface IIntBuffer
{
    int[] GetValues();

    void SetValues(int[] p0);
}

interface IHandlerRegistry
{
    void Register(string p0, Action<ckv.ckw> p1);
}

interface IValueDescriptor
{
    int GetId();

    Type GetValueType();
}

interface ICounterSource
{
    int GetTotal();

    int GetCount();

    int GetIndex();
}

interface IObjectStore
{
    object Get(object p0);

    void Set(object p0, object p1);

    ITextProvider GetState();

    void SetState(ITextProvider p0);
}

interface ITypeResolver4
{
    /// <summary>
    /// Resolve returns the ecy that Bind takes as its second argument, so a caller that starts from
    /// two strings calls Resolve before Bind.
    /// </summary>
    ecy Resolve(string p0, string p1);

    jyc Bind(Canvas p0, ecy p1);
}

interface IScriptContext : IScriptEvaluator
{
    /// <summary>
    /// EnterScope and ExitScope both take a moi, and PushRegistry and PopRegistry both take a
    /// Registry2&lt;object&gt;, so the same object can be handed to each half of a pair.
    /// </summary>
    void EnterScope(moi p0, bool p1);

    void ExitScope(moi p0);

    void AddModule(apq p0);

    void AddLibrary(ilf p0);

    void SetGlobal(object p0);

    void AddGuard(guf p0);

    void RemoveGlobal(object p0);

    void Bind(object p0, Registry2<object> p1);

    void PushRegistry(Registry2<object> p0);

    void AddRoot(zry p0);

    void AddTask(otj p0);

    void AddQuery(qjf p0);

    void AddFilter(mff p0);

    /// <summary>
    /// This Invoke overload differs from the one further down only by its trailing bool.
    /// </summary>
    void Invoke(rfm p0, object p1, bool p2);

    void Clear();

    void PopRegistry(Registry2<object> p0);

    void SetVariable(string p0, object p1);

    void AddFunction(fpy p0);

    void RemoveFunction(fpy p0);

    void AddExtension(kxj p0);

    void AddValue(vsn p0);

    void RemoveValue(vsn p0);

    void Invoke(rfm p0, object p1);

    void Complete();
}

interface IPlainSpec : IDocumentContext6
{
    DraneZo.Operator GetOperator();

    bool IsFilled();

    bool IsStroked();

    bool IsClipped();

    bool IsHidden();

    string GetLabel();

    string GetText();
}

interface IFloatConverter
{
    civ Convert(float p0);
}

interface IHolder2
{
    IReadinessNotifier GetValue();

    void SetValue(IReadinessNotifier p0);
}

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
enum FillType
{
    /// <summary>
    /// Solid is 0, so default(FillType) and an unset field of this type read as Solid.
    /// </summary>
    Solid = 0,

    Texture = 1,

    LinearGradient = 2,
}

interface IFontStreamCursor : IStreamCursor
{
    object GetGlyphByCode(int p0);

    object GetCurrent();

    IGlyphSource GetGlyphSource();

    IObjectTable2 GetObjectTable();

    void SetCaching(bool p0);

    object GetGlyph(int p0);

    string GetName(object p0, object p1);

    void CopyRange(object p0, int p1, int p2, object p3);
}

interface IResourceProvider2
{
    bool Contains(yta p0);

    eew GetColorProvider();

    otp GetPatternProvider();

    uzj GetShadingProvider();

    jdj GetFontCache();

    jdj GetImageCache();

    rwj GetXObjectProvider();

    lhw GetLayoutProvider();

    nze GetTextProvider();

    rkd GetRenderProvider();

    jdj GetPathCache();

    jdj GetBrushCache();

    dqm GetDashProvider();

    lv GetLineProvider();

    jdj GetGlyphCache();

    jdj GetClipCache();

    jdj GetMaskCache();

    llr GetLinkProvider();

    ICurveInterpolator GetCurveInterpolator();

    void Register(ter p0);

    kwg Resolve(Type p0);
}

interface IFileResolver
{
    fjq OpenFile(string p0, DocumentNode p1);

    Element2 CreateFile(string p0, DocumentNode p1);

    IReadinessNotifier Load(Element2 p0);

    void Save(ICssStyleSheet p0, string p1);
}

interface IDocumentSummarizer
{
    /// <summary>
    /// The token is nullable, so the caller may pass null as well as a real token.
    /// </summary>
    System.Threading.Tasks.Task<string> SummarizeAsync(DraneZo.AI.DocumentCollection p0, Nullable<System.Threading.CancellationToken> p1);
}

interface IPathPainter : IDisposable
{
    void Paint(System.Drawing.Graphics p0, System.Drawing.Drawing2D.GraphicsPath p1);
}

interface IShapeTransform
{
    RenderContext GetContext();

    float GetScale();

    void SetScale(float p0);

    void Move(IPathDrawingContext p0, float p1, float p2);
}

/// <summary>
/// Both fields are public and mutable: Position starts at (0, 0) and Label starts as null until
/// assigned.
/// </summary>
sealed class PointLabel
{
    public System.Drawing.PointF Position;

    public string Label;
}

/// <summary>
/// Each ApiName string repeats the member name, and default(SvgUnitType) is SVG_UNIT_TYPE_UNKNOWN
/// because its value is 0.
/// </summary>
[ComVisible(true)]
[DomAttribute]
[ApiName("SVGUnitTypes")]
[ComponentVersion(AttributeTarget.All)]
enum SvgUnitType
{
    [ApiName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,

    [ApiName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,

    [ApiName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}

interface IIndexedCounter
{
    int GetCount();

    int GetAt(int p0);
}

interface IProviderLookup
{
    System.Collections.Generic.IEnumerable<IFieldDescriptor> GetAll(Type p0, object p1);

    IFieldDescriptor Get(Type p0, object p1, string p2, bool p3);
}

interface IElementFactory2
{
    yek Create(joc p0);

    yek Create(joc p0, ILogSink2 p1);

    yek Create(eqw p0, string p1, joc p2, ILogSink2 p3);
}

interface IValueSink2
{
    void Accept(object p0);
}

/// <summary>
/// Through the IEnumerable base, a foreach over this bag yields KeyValuePair&lt;string,
/// IPdfObject&gt; entries.
/// </summary>
interface IPropertyBag5 : IAttributeMap3, IPdfObject, IKeyedSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, IEnumerable
{
    kxk GetFonts();

    IGraphicsContext GetImages();

    IChildProvider GetColors();

    IBoxSpacing GetPaths();

    IToggleable GetNames();
}

interface IArchiveWriter : System.Collections.Generic.IEnumerable<ILabeled>, IEnumerable, IDisposable
{
    /// <summary>
    /// CompressionLevel here is the enum declared in this file, not a framework type, because no
    /// other namespace that declares one is imported.
    /// </summary>
    CompressionLevel GetOptions();

    void SetOptions(CompressionLevel p0);

    /// <summary>
    /// An entry can be supplied as a Stream or as a byte array, and Finish takes the output stream
    /// for the whole archive.
    /// </summary>
    ILabeled AddEntry(string p0, string p1, System.IO.Stream p2);

    ILabeled AddEntry(string p0, string p1, byte[] p2);

    void Finish(System.IO.Stream p0);
}

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
delegate void ListChangedHandler(System.Collections.Generic.IList<byo> p0, wmi p1);

interface IVisitor2
{
    void Visit(vgz p0);
}

interface INode : IPdfContentItem, IListNode, IPdfObject, IKeyedSource, ISegmentCollection
{
    bool HasChildren();

    INode GetParent5();

    INode GetFirstChild();

    INode[] GetChildArray();

    System.Collections.Generic.IList<INode> GetChildren();
}

enum EncryptionAlgorithm
{
    /// <summary>
    /// RC4_40 is 0, so it is the value an unset EncryptionAlgorithm holds.
    /// </summary>
    RC4_40 = 0,

    RC4_128 = 1,
}

interface ITextMeasurer2
{
    byte[] GetBytes(HtmlCanvasElement p0);

    object GetValue(HtmlCanvasElement p0);

    nyh Measure(HtmlCanvasElement p0, string p1, double p2);

    string Format(HtmlCanvasElement p0, string p1, double p2);
}

interface IUndoHistory
{
    /// <summary>
    /// The property has no setter, but the List it returns is mutable, so callers can still add or
    /// remove entries.
    /// </summary>
    System.Collections.Generic.List<string> Log {
        get;
    }

    void Recover();

    void TrimTop();

    void TrimBottom();
}

delegate RenderContext ShadingFunction(double p0, double p1, object[] p2, object p3);

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Type)]
interface IContentHolder
{
    qea Content {
        get;
    }

}

interface IDocumentSource2
{
    string GetName();

    gaw GetContent();

    IFormatOptions GetOptions();
}

interface IMatrixLike
{
    string GetName();

    IMatrixLike WithSize(float p0);

    float GetSize();

    float GetKerning(int p0, int p1);

    float GetWidth(int p0, int p1);
}

interface IIndexedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, IEnumerable
{
    /// <summary>
    /// This int indexer reads and writes a whole key/value pair by position, beside the key-based
    /// indexer inherited from IDictionary.
    /// </summary>
    System.Collections.Generic.KeyValuePair<T0, T1> this[int p0] {
        get;
        set;
    }

    void InsertEntry(int p0, T0 p1, T1 p2);

    void RemoveAt(int p0);
}

interface IObjectTable2
{
    object CreateObject(IRectangleSettings p0);

    object GetParentObject(object p0);

    object GetNextObject(object p0);

    object GetRoot();

    object CreateGlyphObject(IGlyphSource p0, IRectangleSettings p1, IRectangleSettings p2, ant p3);

    bool IsContainer(object p0);

    void AddChild(object p0, object p1);

    object Lookup(object p0, object p1);

    object GetValue(object p0);

    int GetKind(object p0);

    object Lookup(IRectangleSettings p0, object p1);

    object CreateObject(int p0, IRectangleSettings p1);

    object CreateObject(int p0, IRectangleSettings p1, string p2);

    object CreateObject(int p0, string p1);

    int GetFlags(object p0);

    void SetFlags(object p0, int p1);

    string GetName(object p0);

    void SetName(object p0, string p1);

    IRectangleSettings GetBounds(object p0);

    void SetBounds(object p0, IRectangleSettings p1, IRectangleSettings p2);

    int GetGeneration(object p0);

    int GetChildCount(object p0);

    object GetChild(object p0, int p1);

    void SetChild(object p0, int p1, object p2);

    object RemoveChild(object p0, int p1);

    int GetIndex(object p0);

    object CloneObject(object p0);

    void CopyTo(object p0, object p1);

    int GetId(object p0);

    void SetId(object p0, int p1);

    void CopyRange(object p0, int p1, int p2, object p3);
}

interface ITemplateCollection
{
    System.Collections.Generic.List<ILinkedNode> GetItems();

    void Add(ILinkedNode p0);

    void Remove(ILinkedNode p0);

    void Apply(eyi p0);
}

/// <summary>
/// Both members are abstract, so a subclass must supply Transform and Extract.
/// </summary>
abstract class TextTransformer
{
    public abstract string Transform(string p0, fkj p1);

    public abstract string Extract(SelectionInfo p0, SelectionInfo p1, bool p2);
}

interface IAsyncCopier
{
    System.Threading.Tasks.Task<long> CopyAsync(IEffect p0, IPdfObject p1);

    long Copy(IEffect p0, IPdfObject p1);

    /// <summary>
    /// The ref parameter lets an implementation replace the caller's IPdfObject reference, not just
    /// change the object it points to.
    /// </summary>
    void Resolve(ITextReader p0, ref IPdfObject p1);
}

interface IElementVisitor3
{
    void Visit(meo p0);

    void Visit(zih p0);

    void Visit(fun p0);

    void Visit(nef p0);

    void Visit(rif p0);

    void Visit(bnj p0);

    void Visit(mdz p0);

    void Visit(uaw p0);

    void Visit(bic p0);

    void Visit(jzs p0);

    void Visit(qlu p0);
}

interface IRenderer3
{
    void Render(rip p0);
}

interface IIndexedCollection : IPositioned
{
    /// <summary>
    /// With two indexers, an int argument binds to this overload and a long argument binds to the
    /// one below.
    /// </summary>
    int this[int p0] {
        get;
        set;
    }

    int this[long p0] {
        get;
        set;
    }
}

/// <summary>
/// Several names share one value: None and Level0 are 0, BestSpeed and Level1 are 1, Default and
/// Level6 are 6, and BestCompression and Level9 are 9. A switch can list only one name per value,
/// and ToString on a shared value may return either name.
/// </summary>
enum CompressionLevel
{
    None = 0,

    Level0 = 0,

    BestSpeed = 1,

    Level1 = 1,

    Level2 = 2,

    Level3 = 3,

    Level4 = 4,

    Level5 = 5,

    Default = 6,

    Level6 = 6,

    Level7 = 7,

    Level8 = 8,

    BestCompression = 9,

    Level9 = 9,
}

interface IMetadataSink
{
    void SetMetadata(object p0, string p1);
}

/// <summary>
/// This generic interface is a separate type from System.IObserver&lt;T&gt;, so implementing one
/// does not satisfy the other.
/// </summary>
interface IObserver<T0>
{
    void OnNext(T0 p0);

    void OnError(Exception p0);

    void OnCompleted();
}

interface INameHolder
{
    void SetName(string p0);

    string GetName();
}

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
delegate void StateChangedHandler(object p0, IEventArgs p1);

interface IFieldWriter
{
    void WriteField(string p0, IStyleValue p1, bool p2);
}

interface IKeyedValueFactory : IScriptEvaluator, IDataMap
{
    /// <summary>
    /// CreateMap has no parameters to infer its type arguments from, so each call must name K_c and
    /// V_c explicitly.
    /// </summary>
    object CreateMap<K_c, V_c>();

    object CreateList();
}

interface IConverterFactory2
{
    IPathSegmentHandler CreateHandler(ejk p0);

    IDocumentSource CreateWriter(ElementArgs p0);

    eux CreateBuffer(ElementArgs p0);

    IStreamSegment CreateConverter(FilterSpec p0, RequestContext p1);
}

interface IValueMeasure
{
    double Measure(IDurationParser p0);
}

enum ShadingType
{
    /// <summary>
    /// Numbering starts at 1, so default(ShadingType) is 0, which is not a named member.
    /// </summary>
    FunctionBased = 1,

    Axial = 2,

    Radial = 3,

    FeeFormGouraudShadedTriangleMesh = 4,

    LatticeFormGouraudShadedTriangleMesh = 5,

    CoonsPatchMesh = 6,

    TenzorproductPatchMesh = 7,
}

interface ITextStyle2
{
    int GetFontSize();

    void SetFontSize(int p0);

    int GetLeading();

    void SetLeading(int p0);

    System.Collections.Generic.List<ITextStyle2> GetSpans();

    void SetSpans(System.Collections.Generic.List<ITextStyle2> p0);

    int GetIndent();

    void SetIndent(int p0);

    int GetAlignment();

    void SetAlignment(int p0);

    ITextMeasurer GetBorder();

    void SetBorder(ITextMeasurer p0);

    float GetScale();

    void SetScale(float p0);

    float GetSpacing();

    void SetSpacing(float p0);
}

interface IEncodingCodec
{
    int GetLength(uint p0);

    string Encode(uint p0, int p1);

    string Encode(uint p0);

    uint Decode(string p0, int p1);

    int GetCode(string p0);

    uint Decode(string p0);
}

interface IIndexedList
{
    int GetCount();

    /// <summary>
    /// Items are read through a long index, yet GetCount returns an int and RemoveAt takes an int.
    /// </summary>
    IListNode this[long p0] {
        get;
    }

    int[] GetIndices();

    IListNode GetFirst();

    void Add(IListNode p0);

    void RemoveAt(int p0);

    void Clear();
}

[ComVisible(true)]
[DomAttribute]
[ApiName("SVGFilterPrimitiveStandardAttributes")]
[ComponentVersion(AttributeTarget.All)]
interface IFilterPrimitive
{
    [ApiName("x")]
    tbx X {
        get;
    }

    [ApiName("y")]
    tbx Y {
        get;
    }

    [ApiName("width")]
    tbx Width {
        get;
    }

    [ApiName("height")]
    tbx Height {
        get;
    }

    [ApiName("result")]
    ovg Result {
        get;
    }
}

enum ListStyle
{
    BulletList = 0,

    NumberedList = 1,
}

interface ISizeInfo2
{
    int GetWidth();

    int GetHeight();
}

/// <summary>
/// All three fields are public and mutable: First and Second start as null and Index starts at 0.
/// </summary>
sealed class StatePair
{
    public object First;

    public object Second;

    public int Index;
}

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
interface IDurationHolder
{
    System.TimeSpan GetDuration();

    void SetDuration(System.TimeSpan p0);
}

interface IVisitorAccept
{
    void Accept(qfi p0);
}

/// <summary>
/// Insert takes the string first and the position second, the reverse of List&lt;T&gt;.Insert, and
/// the abstract indexer both reads and replaces a string by position.
/// </summary>
abstract class ResourceStore : IByteSource
{
    public abstract int GetLength();

    public abstract byte[] GetBytes();

    public abstract string GetName(int p0);

    public abstract void Add(string p0);

    public abstract void Insert(string p0, int p1);

    public abstract void RemoveAt(int p0);

    public abstract string this[int p0] {
        get;
        set;
    }
}
