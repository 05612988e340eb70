/*
 * Declares internal contracts only: interfaces, delegates, enums, two abstract bases with empty
 * internal constructors, and four plain field holders, with no executable logic. Behavior lives in
 * the implementing types, which must follow the signatures here. Several interfaces carry
 * ComVisible, Exposed, Css, DomName and RemoteAccess attributes, and DomName maps each member to a
 * DOM-style name such as createExpression or lineWidth. The enums fix numeric values that callers
 * may store or compare: TokenType starts at -1 for EOF, CmapFormat values equal their format
 * numbers, and ShapeParts combines bit flags. Parallel overload families run over the same four
 * source types in IFormatterFactory, IFormatterProvider and IFormatterSelector.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Net;
using System.Xml;
using DraneZo.Text;
/// <summary>
/// The two AddItem overloads are chosen at compile time by the argument's static type, one for
/// IVisitorNodeBase and one for aaaj. IDocumentTree extends this contract with root, selection,
/// item list and history accessors.
/// </summary>
[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IDocumentSource
{
    clf GetFontCollection();

    zmj GetStyleSheet();

    jmi GetScriptContext();

    uur GetPageSettings();

    void AddItem(IVisitorNodeBase node);

    void AddItem(aaaj item);

}

internal interface INamedResource
{
    string GetName();
}

/// <summary>
/// Because it inherits System.IDisposable, an implementer can be scoped with a using block around
/// its use of GetReader.
/// </summary>
internal interface IDisposableSource : System.IDisposable, irh
{
    INativeImage GetReader();
}

/// <summary>
/// The contract has separate getters for the three components and the length, and nothing in it
/// ties GetLength to GetX, GetY and GetZ.
/// </summary>
internal interface IVector3
{
    double GetX();

    double GetY();


    double GetZ();
    double GetLength();
}

/// <summary>
/// This delegate is declared in the global namespace, so unqualified references to StringComparer
/// from global-namespace code resolve to it before System.StringComparer brought in by using
/// System.
/// </summary>
internal delegate bool StringComparer(string first, string second);

internal delegate int IndexedCallback(int index, int[] values, int count);

/// <summary>
/// The height, width and visibility members are set-only here, so a caller cannot read back what it
/// set through this interface.
/// </summary>
internal interface IPaintSettings
{
    void SetHeight(System.Double value);

    void SetWidth(System.Double value);

    void SetVisible(System.Boolean visible);
    uyt GetBrush();
}
internal interface IDocumentModel
{
    agv GetPages();
    yje GetMetadata();
    List<IKeyRef> GetAnnotations();
    mti GetOutline();
    xsc GetForms();
    int GetPageCount();
}
/// <summary>
/// The eight overloads cover four source types (syj, dmm, xvc and abac), each taking either a
/// string name or an IStreamOpener. IFormatterProvider repeats the same signatures under the name
/// Create.
/// </summary>
internal interface IFormatterFactory
{
    gqv CreateFormatter(abfi owner, syj source, string name);

    gqv CreateFormatter(abfi owner, syj source, IStreamOpener opener);


    gqv CreateFormatter(abfi owner, dmm source, string name);

    gqv CreateFormatter(abfi owner, dmm source, IStreamOpener opener);


    gqv CreateFormatter(abfi owner, xvc source, string name);

    gqv CreateFormatter(abfi owner, xvc source, IStreamOpener opener);


    gqv CreateFormatter(abfi owner, abac source, string name);

    gqv CreateFormatter(abfi owner, abac source, IStreamOpener opener);
}
/// <summary>
/// HasXmlNode takes the node to test as an argument, and the contract does not say whether the
/// comparison is by reference.
/// </summary>
internal interface IXmlNodeHolder
{
    XmlNode GetXmlNode();

    void SetXmlNode(XmlNode node);

    bool HasXmlNode(XmlNode node);
}
/// <summary>
/// Only the stream overload also accepts an ofz options value, and the path overload takes none.
/// </summary>
internal interface IStreamLoader
{
    void LoadFromStream(Stream stream);

    void LoadFromPath(string path);


    void LoadFromStream(Stream stream, ofz options);
}
/// <summary>
/// Every writer method takes the IByteWriter to write into as its first argument. TryGetValue
/// returns Nullable&lt;PdfOperand&gt;, and Nullable&lt;T&gt; requires a value type, so PdfOperand
/// is a struct and a missing value comes back as null rather than a default operand.
/// </summary>
internal interface IPropertyWriter
{
    void SetValue(IByteWriter writer, PdfOperand value, IDocumentNode node);

    void SetValues(IByteWriter writer, PdfOperand[] values, IDocumentNode node);


    void SetFlag(IByteWriter writer, System.Boolean value);

    void SetValues(IByteWriter writer, Dictionary<System.String, PdfOperand> values, IDocumentNode node);


    void SetInt(IByteWriter writer, System.Int32 value);

    void SetText(IByteWriter writer, System.String value);


    void Reset(IByteWriter writer);


    void SetNumber(IByteWriter writer, System.Double value);


    void SetTyped(IByteWriter writer, vsn value, IDocumentNode node);


    System.Nullable<PdfOperand> TryGetValue(ITextReader reader);
}
/// <summary>
/// Attach, Detach and Raise all take the same (mcc, bpf) pair, so an implementer identifies a
/// subscription by that pair.
/// </summary>
internal interface IEventRouter2
{
    void Attach(mcc target, bpf handler);

    void Detach(mcc target, bpf handler);


    void Raise(mcc target, bpf handler);
}
/// <summary>
/// The six Visit overloads differ only in the element type, so the compiler picks one from the
/// static type at the call site; each call also receives the IVisitable being visited.
/// </summary>
internal interface IVisitor5
{
    void Visit(wcd element, IVisitable visitable);


    void Visit(isw element, IVisitable visitable);

    void Visit(abod element, IVisitable visitable);


    void Visit(dqu element, IVisitable visitable);

    void Visit(nnd element, IVisitable visitable);

    void Visit(ncg element, IVisitable visitable);
}
/// <summary>
/// The internal constructor limits derivation to this assembly and to assemblies granted access to
/// its internals. Subclasses must implement both Apply, which maps an input Stream to an output
/// Stream, and Configure.
/// </summary>
internal abstract class FilterBase2
{
    internal FilterBase2()
    {
    }

    [tuh(true)]
    internal abstract Stream Apply(Stream input);

    [tuh(true)]
    internal abstract void Configure(jqd settings);
}
internal interface IReadableSource : ITypedResource, System.IDisposable
{
    string ReadAll();
}
internal interface IResolver4
{
    nlp Resolve(string name);
}
/// <summary>
/// Format receives a StringBuilder and returns a string, and the contract does not say whether the
/// builder is changed.
/// </summary>
internal interface ITextFormatter2
{
    string Format(System.Text.StringBuilder builder);
}
/// <summary>
/// The four values pair Any or All with On or Off, numbered 0 to 3.
/// </summary>
internal enum MatchMode
{
    AnyOn = 0,
    AllOn = 1,
    AnyOff = 2,
    AllOff = 3
}
/// <summary>
/// IPageContext is inherited both directly and through IStyledNodeGroup, and C# merges these into
/// one base interface. GetIndex returns Nullable&lt;int&gt;, so an implementer can report that
/// there is no index as null.
/// </summary>
internal interface IStyledNode : IStyledNodeGroup, IPageContext
{
    zj GetAttribute();
    string GetName();
    IMutableDictionary GetDictionary();
    IStringValue GetStringValue();

    System.Nullable<int> GetIndex();

    string GetPrefix();

    string GetNamespace();

    string GetSelector();
    string GetPseudoClass();
    IMetadataSource GetMetadata();
    string GetValueText();
}
/// <summary>
/// An entry is addressed either by index or by name, and both overloads take the same puz values.
/// </summary>
internal interface IValueUpdater
{
    void Update(int index, puz values);


    void Update(string name, puz values);
}
/// <summary>
/// LineTo, QuadraticTo and CubicTo receive no start point, so each segment starts from state the
/// implementer keeps from earlier calls. QuadraticTo takes one control point and CubicTo takes two
/// before the end point.
/// </summary>
internal interface IPathSink
{
    void ClosePath();


    void MoveTo(System.Drawing.PointF point);


    void LineTo(System.Drawing.PointF point);


    void QuadraticTo(System.Drawing.PointF control, System.Drawing.PointF end);


    void CubicTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
}
/// <summary>
/// One GetNodes overload takes a zj value, the same type IStyledNode.GetAttribute returns.
/// </summary>
internal interface IStyledNodeGroup : IPageContext
{
    List<IPageContext> GetChildren();
    List<IStyledNode> GetNodes();
    List<IStyledNode> GetNodes(zj attribute);
    List<IResourcesHolder> GetResourceHolders();
}
/// <summary>
/// IsActive and SetActive form a read/write pair, and the inherited System.IDisposable lets a using
/// block scope the state.
/// </summary>
internal interface IScopedState : IEnabledBase, IDocumentScope, IGraphicsState4, System.IDisposable
{
    string GetId();

    System.Boolean IsActive();

    void SetActive(System.Boolean active);
}
/// <summary>
/// DomName maps the three methods to createExpression, createNSResolver and evaluate. Evaluate
/// takes the expression as a string together with a context node, resolver, aaik type and result
/// object.
/// </summary>
[ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IXPathEvaluator
{
    [DomName("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNamespaceResolver resolver);

    [DomName("createNSResolver")]
    IXPathNamespaceResolver CreateNSResolver(ChildNode node);

    [DomName("evaluate")]
    IXPathResult Evaluate(string expression, ChildNode contextNode, IXPathNamespaceResolver resolver, aaik type, object result);
}
/// <summary>
/// GetProgress computes a double from an esq timing value, and Transform maps one IVector3 to
/// another.
/// </summary>
internal interface ITransitionCurve
{
    double GetProgress(esq timing);

    IVector3 Transform(IVector3 vector);
}
/// <summary>
/// There is no constructor, so a new instance holds zero in all three long fields until they are
/// assigned.
/// </summary>
internal sealed class LongTriple
{
    public System.Int64 First;
    public System.Int64 Second;
    public System.Int64 Third;
}
/// <summary>
/// GetMetrics returns IVectorMetrics, which itself extends IPdfNode, so the metrics can also be
/// treated as a node.
/// </summary>
internal interface IMetricNode : IMutableNode, IPdfNode, IDocumentNode
{
    ITextSource GetTextSource();

    ITextSource GetAlternateSource();

    IVectorMetrics GetMetrics();
}
/// <summary>
/// GetMagnitude is a separate member from the inherited GetLength. The redeclared ToString is
/// satisfied implicitly by the public ToString every class inherits from object.
/// </summary>
internal interface IMeasuredVector : IVector3
{
    fbm GetWidth();

    double GetMagnitude();

    double GetHeight();

    void SetHeight(System.Double height);

    chl GetUnit();

    string ToString();
}
/// <summary>
/// TryParse follows the Try pattern: it returns false on failure and writes a long to the out
/// parameter, which ToTimeSpan can then convert. The contract does not state the unit of that long.
/// </summary>
internal interface IClock
{
    System.DateTimeOffset GetNow();

    System.TimeZoneInfo GetTimeZone();

    bool TryParse(string text, out System.Int64 value);


    TimeSpan ToTimeSpan(System.Int64 value);


}
internal interface IFormatterProvider
{
    gqv Create(abfi owner, syj source, string name);


    gqv Create(abfi owner, syj source, IStreamOpener opener);

    gqv Create(abfi owner, dmm source, string name);


    gqv Create(abfi owner, dmm source, IStreamOpener opener);


    gqv Create(abfi owner, xvc source, string name);


    gqv Create(abfi owner, xvc source, IStreamOpener opener);


    gqv Create(abfi owner, abac source, string name);


    gqv Create(abfi owner, abac source, IStreamOpener opener);
}
/// <summary>
/// With no explicit values, Compress is 0 and Decompress is 1. This type is separate from
/// System.IO.Compression.CompressionMode, which this file does not import.
/// </summary>
internal enum CompressionMode
{
    Compress,
    Decompress
}
/// <summary>
/// Push takes object, so value-type arguments are boxed on each call.
/// </summary>
internal interface IValueSink2
{
    void Push(object value);
}
internal interface INameProvider
{
    void SetName(string name);


    string GetName();
}
/// <summary>
/// GetZIndex returns ushort, limiting the index to 0 through 65535. GetBounds needs an
/// IPageRenderer3 to compute the rectangle.
/// </summary>
internal interface IRenderable : IPageRenderer
{
    System.Boolean IsVisible();

    aapy GetFill();

    System.UInt16 GetZIndex();

    aapf GetStroke();


    System.Drawing.RectangleF GetBounds(IPageRenderer3 renderer);

}
/// <summary>
/// Run receives both a CancellationToken and the Action to run, and the runner is disposable.
/// </summary>
internal interface IAsyncRunner : System.IDisposable
{
    void Run(System.Threading.CancellationToken cancellationToken, System.Action action);
}
/// <summary>
/// DomName exposes this as SVGAnimatedPathData, and it has two read-only properties of the same ymo
/// type, pathSegList and animatedPathSegList.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("SVGAnimatedPathData")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ISvgPathData
{
    [DomName("pathSegList")]
    ymo PathSegList { get; }

    [DomName("animatedPathSegList")]
    ymo AnimatedPathSegList { get; }

}
internal interface IFontFactory2
{
    IScalarValue CreateFont(byte kind, string name, string family, object source, object options, aap settings);
}
internal delegate void LogHandler(string message);
/// <summary>
/// The members have no explicit values, so they are numbered 0 (Normal) through 15 (Luminosity) in
/// declared order, and reordering them would change stored numeric values.
/// </summary>
internal enum BlendMode
{
    Normal,
    Multiply,
    Screen,
    Overlay,
    Darken,
    Lighten,
    ColorDodge,
    ColorBurn,
    HardLight,
    SoftLight,
    Difference,
    Exclusion,
    Hue,
    Saturation,
    Color,
    Luminosity
}
internal interface IErrorReporter
{
    void Report(System.String message);
}
internal interface IBufferedReader : IStrokeStyle2, IGraphicsState4, System.IDisposable
{
    System.Boolean IsOpen();

    void SetOpen(System.Boolean open);
}
/// <summary>
/// Ascent and descent are float while width and height are int. Fits takes a double width to test
/// against.
/// </summary>
internal interface ITextMetrics
{
    System.String GetFontName();

    System.Single GetAscent();

    System.Single GetDescent();

    System.Int32 GetWidth();

    System.Int32 GetHeight();

    System.Int32 GetLineCount();

    System.Boolean Fits(System.Double width);
}
/// <summary>
/// Image, path, shape, text and group visits all take the same mzm type, so the method name rather
/// than overload resolution selects the handling. Links and fields share pqx.
/// </summary>
internal interface IContentVisitor : IRenderSurface
{
    void VisitDocument(knf document);

    void VisitImage(mzm element);


    void VisitPath(mzm element);


    void VisitShape(mzm element);

    void VisitText(mzm element);


    void VisitGroup(mzm element);


    void VisitLink(pqx field);

    void VisitField(pqx field);

}
/// <summary>
/// Clone takes a FontFormat, the same type GetParent returns. Start and end markers share the xlu
/// type.
/// </summary>
internal interface IDocumentNode3
{
    FontFormat GetParent();

    System.String GetTag();

    void SetTag(string tag);

    eun GetChildren();

    System.String GetId();

    void SetId(string id);

    string GetTitle();

    void SetTitle(System.String title);

    xlu GetStartMarker();

    xlu GetEndMarker();

    System.Int32 GetIndex();

    fic GetOwner();

    IItemIndex GetBody();
    IResourceLocator GetStyle();

    FontFileInfo GetLocation();

    IStreamLoader GetStreamLoader();

    dpl Clone(FontFormat format);
}
/// <summary>
/// The underlying type is byte, and the combined members are unions of the single bits: Location is
/// X|Y = 1|2 = 3, Size is Width|Height = 4|8 = 12, and All is 3|12 = 15. For example, the value 5
/// means X|Width, and (value &amp; Size) != 0 tests for either size part.
/// </summary>
[Flags()]
internal enum ShapeParts : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15
}
/// <summary>
/// The same metric is offered as int, uint, double, long and float, next to a readable and writable
/// scale.
/// </summary>
internal interface IVectorMetrics : IPdfNode
{
    System.Int32 GetIntValue();

    System.UInt32 GetUIntValue();

    System.Double GetDoubleValue();

    System.Int64 GetLongValue();

    System.Single GetFloatValue();

    System.Double GetScale();

    void SetScale(double scale);

    string ToString();
}
/// <summary>
/// The flag has get, set and reset operations, and the contract does not say what value ResetFlag
/// restores.
/// </summary>
internal interface IFlagHolder2 : xlh
{
    void SetFlag(bool value);

    bool GetFlag();

    void ResetFlag();
}
internal interface IWriterProvider
{
    TextWriter GetWriter();
}
internal interface ITransformer
{
    ume Transform(iyb source, ume target);
}
internal interface IEntityLookup : IPageRenderer
{
    List<Element3> FindAll(List<Atom> atoms);

    TValue Find<TValue>(string name) where TValue : hnv;
}
/// <summary>
/// Indexes is null until assigned, and nothing here ties Count to Indexes.Length.
/// </summary>
internal sealed class TableHeader
{
    public int Version;

    public int Format;

    public System.Int64 Offset;

    public int Count;

    public int[] Indexes;
}
/// <summary>
/// GetParent3 and SetParent form a pair over IPdfNode, alongside lock and enable flags and a long
/// id.
/// </summary>
internal interface IMutableNode : IPdfNode, IDocumentNode
{
    IPdfNode GetParent3();

    bool IsLocked2();

    void SetLocked(System.Boolean locked);

    fnx GetKind();

    int GetRowCount();

    int GetColumnCount();

    IPdfNode GetScale();

    void SetParent(IPdfNode parent);


    bool IsEnabled2();

    void SetEnabled(System.Boolean enabled);

    bool IsEmpty3();

    System.Int64 GetId();
}
internal interface IExceptionMapper
{
    object MapException(int code, System.Exception exception);
}
internal interface IStreamWriter : IDisposeHook
{
    void WriteTo(Stream stream);

    void Configure(tnw options);
}
internal interface IStreamOpener2
{
    Stream OpenStream(string path);
    bool IsAvailable();
}
/// <summary>
/// GetLength returns a long, so lengths are not limited to the int range.
/// </summary>
internal interface IStreamSource3
{
    void Reset();

    System.Int64 GetLength();

    dpl GetReader();
}
/// <summary>
/// Lookup has a second overload that adds an int index to the hkn key.
/// </summary>
internal interface ISymbolTable
{
    void Add(ICssDocument document);

    ITextStyle Lookup(hkn key);
    ITextStyle Lookup(hkn key, System.Int32 index);
}
internal interface IFontSource2
{
    PdfOperand[] GetFontList();
}
/// <summary>
/// The explicit values equal the format numbers, with gaps. Casting a number read from data gives a
/// named member only for these nine values; any other int still casts without error, so
/// Enum.IsDefined is needed to detect it.
/// </summary>
internal enum CmapFormat
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14
}
internal interface IGlyphSink : IXmlLoader
{
    void WriteGlyph(System.Int32 glyphId, byte[] data);
}
/// <summary>
/// The gradient value is a pair of jagged arrays. Each element pairs an (int, float, int) tuple
/// with a (pdx, float, Color) tuple and is read through Item1 and Item2. Each getter has a matching
/// setter.
/// </summary>
internal interface IColorPalette : IDocumentScope, IGraphicsState4, System.IDisposable
{
    System.Tuple<System.Tuple<System.Tuple<System.Int32, System.Single, System.Int32>, System.Tuple<pdx, System.Single, System.Drawing.Color>>[][], System.Tuple<System.Tuple<System.Int32, System.Single, System.Int32>, System.Tuple<pdx, System.Single, System.Drawing.Color>>[][]> GetGradients();

    void SetGradients(System.Tuple<System.Tuple<System.Tuple<System.Int32, System.Single, System.Int32>, System.Tuple<pdx, System.Single, System.Drawing.Color>>[][], System.Tuple<System.Tuple<System.Int32, System.Single, System.Int32>, System.Tuple<pdx, System.Single, System.Drawing.Color>>[][]> gradients);


    List<IGraphicsState4> GetLayers();

    void SetLayers(List<IGraphicsState4> layers);

    Single[] GetWeights();

    void SetWeights(Single[] weights);

    Single[] GetOffsets();

    void SetOffsets(Single[] offsets);

    Single[] GetStops();

    void SetStops(Single[] stops);

    System.Int32 GetSpread();

    void SetSpread(Int32 spread);

    System.Int32 GetCount();

    void SetCount(Int32 count);

    System.Tuple<System.Int32, aahn> GetSelection();

    void SetSelection(System.Tuple<System.Int32, aahn> selection);
}
/// <summary>
/// DomName maps each member to the canvas-style name shown. The line dash is passed and returned as
/// a double[] of segment lengths.
/// </summary>
[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read)]
internal interface ICanvasContext
{
    [DomName("lineWidth")]
    System.Double LineWidth { get; set; }

    [DomName("lineCap")]
    string LineCap { get; set; }

    [DomName("lineJoin")]
    string LineJoin { get; set; }

    [DomName("miterLimit")]
    System.Double MiterLimit { get; set; }

    [DomName("setLineDash")]
    void SetLineDash(double[] segments);

    [DomName("getLineDash")]
    double[] GetLineDash();

    [DomName("lineDashOffset")]
    System.Double LineDashOffset { get; set; }

    [DomName("font")]
    string Font { get; set; }

    [DomName("textAlign")]
    string TextAlign { get; set; }

    [DomName("textBaseline")]
    string TextBaseline { get; set; }

}
internal interface IDrawTarget
{
    void Draw(IEntryResolver resolver);
}
/// <summary>
/// The values are fixed at Any = 0, Block = 1 and Flow = 2.
/// </summary>
internal enum ParseMode
{
    Any = 0,
    Block = 1,
    Flow = 2
}
/// <summary>
/// Root, selection and the LinkedList history all use aaaj, while GetItems lists IVisitorNodeBase
/// values, the same type one AddItem overload accepts.
/// </summary>
[ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IDocumentTree : IDocumentSource
{
    aaaj GetRoot();

    void SetRoot(aaaj root);

    aaaj GetSelected();

    void SetSelected(aaaj selected);

    List<IVisitorNodeBase> GetItems();
    System.Collections.Generic.LinkedList<aaaj> GetHistory();
    System.Boolean Contains(string name);
}
[Css]
internal interface ILanguageInfo
{
    [DomName("language")]
    string Language { get; }

}
/// <summary>
/// Content can be returned as a string or written either to a Stream or to a file path.
/// </summary>
internal interface IContentWriter
{
    string GetContent();


    void WriteContent(System.IO.Stream stream);


    void WriteContent(string path);
}
internal interface IRunResolver
{
    pzw[] Resolve(aatr position);
}
/// <summary>
/// Subclasses implement ApplyHeaders, which receives both the WebRequest and the header collection
/// to apply to it.
/// </summary>
internal abstract class RequestHeaderProvider
{
    public abstract void ApplyHeaders(WebRequest request, Aspose.Foundation.UriResolver.RequestHeaderCollection headers);
}
/// <summary>
/// WriteRequest takes the request body as a stream, and ReadResponse copies from a HttpWebResponse
/// into the output stream.
/// </summary>
internal interface IHttpHandler
{
    string GetHeader(string name);

    void WriteRequest(WebRequest request, System.IO.Stream content);

    void ReadResponse(HttpWebResponse response, System.IO.Stream output);
}
/// <summary>
/// GetEnumerator takes a bool parameter, so foreach will not use it, because foreach needs a
/// parameterless GetEnumerator.
/// </summary>
internal interface IXmlEvaluator : IValueReader
{
    System.Int32 GetCount();

    void Register(string prefix, string namespaceUri, string location, byc handler);

    bna GetItem(System.Int32 index);

    plj<object> GetEnumerator(System.Boolean reverse);


}
internal delegate void ProgressCallback();
/// <summary>
/// T is constrained to njn, and Process receives an mjc&lt;T&gt; wrapper rather than T itself.
/// </summary>
internal interface IItemProcessor<T> where T : njn
{
    void Process(mjc<T> item);


}
internal interface IFontCollection
{
    IPageElement[] GetFonts();
    DraneZo.Text.Font[] GetPdfFonts();
}
/// <summary>
/// IsReady is readable and writable, separate from Initialize, which takes a string.
/// </summary>
internal interface IReadyState : ICssStyleSheet, IStyleSheet
{
    void Initialize(System.String value);

    System.Boolean IsReady
    {
        get;
        set;
    }
}
internal delegate bool StringPredicate(string first, string second);
/// <summary>
/// Value starts at 0 and Owner starts as null until assigned.
/// </summary>
internal sealed class PointInfo
{
    public double Value;

    public ohe Owner;
}
internal interface INodeInfo
{
    string GetTitle();

    string GetName();

    FontFileInfo GetLocation();
}
/// <summary>
/// IndexerName makes the indexer compile under the name Record instead of Item, which other .NET
/// languages see, while C# callers still write list[index].
/// </summary>
internal interface IItemList4
{
    void SetReadOnly(System.Boolean readOnly);

    int GetCount();

    [System.Runtime.CompilerServices.IndexerName("Record")]
    IRecordTable this[int index]
    {
        get;
    }

    IRecordTable FindByName(string name);
}
internal interface ICallbackRegistry
{
    void AddCallback(Action<System.Object> callback);

    void RemoveCallback(Action<System.Object> callback);

}
internal abstract class ValueReader
{
    public abstract object Read(kvd source, obt options);
}
/// <summary>
/// Seek takes a SeekOrigin, so the offset is relative to the beginning, the current position or the
/// end. CanSeek and CanRead are exposed next to it for callers to check.
/// </summary>
internal interface IFileStream
{
    IParagraphSettings GetSettings();
    INodeBase GetNode();

    bool CanRead();

    System.Int64 GetLength();

    long GetPosition();

    System.Double GetSpeed();

    bool CanSeek();

    void Seek(long offset, SeekOrigin origin);

    void Flush();
}
/// <summary>
/// First and Last are two int fields beside a Values array, and nothing here relates Values.Length
/// to them.
/// </summary>
internal sealed class TableEntry2 : RangeRecord
{
    public int First;

    public int Last;

    public int[] Values;
}
internal interface IDiffReporter
{
    void Report(List<DraneZo.Comparison.DiffOperation> operations);
}
internal interface IStateMachine
{
    void Start();

    void Stop();

}
/// <summary>
/// Each method returns IStyleBuilder, so calls chain. A call with any float argument, such as
/// SetRect("a", 1, 2, 3f, 4), can only bind to the float overload because int converts implicitly
/// to float but not the reverse.
/// </summary>
internal interface IStyleBuilder : IDocumentBuilder
{
    IStyleBuilder WithName(string name);

    IStyleBuilder SetRect(string name, Int32 x, Int32 y, Int32 width, Int32 height);

    IStyleBuilder SetRect(string name, System.Single x, System.Single y, System.Single width, System.Single height);
}
/// <summary>
/// The range bounds are long and come with a text argument, and the delegate returns whether the
/// range passes.
/// </summary>
internal delegate bool RangePredicate(System.Int64 start, System.Int64 end, string text);
/// <summary>
/// No member has the value 0, so default(TokenType) is an unnamed value distinct from EOF, which is
/// -1.
/// </summary>
internal enum TokenType
{
    EOF = -1,
    Whitespace = 1,
    String = 2,
    BadString = 3,
    Hash = 4,
    Delimiter = 5,
    SuffixMatch = 6,
    LeftParenthesis = 7,
    RightParenthesis = 8,
    SubstringMatch = 9,
    Number = 10,
    Dimension = 11,
    Percentage = 12,
    Comma = 13,
    Ident = 14,
    Function = 15,
    AtKeyword = 16,
    Url = 17,
    BadUrl = 18,
    CDC = 19,
    CDO = 20,
    Comment = 21,
    Column = 22,
    Semicolon = 23,
    Colon = 24,
    LeftSquareBracket = 25,
    RightSquareBracket = 26,
    PrefixMatch = 27,
    LeftCurlyBracket = 28,
    RightCurlyBracket = 29,
    UnicodeRange = 30,
    DashMatch = 31,
    IncludeMatch = 32
}
internal interface IContainer : IDocumentNode
{
    waw GetFirst();
    IMeasuredText GetSecond();
}
/// <summary>
/// Both conversions take the same sdh source and return different types, uqn and deh.
/// </summary>
internal interface IConverter4
{
    uqn ConvertTo(sdh source);
    deh ConvertFrom(sdh source);
}
/// <summary>
/// InsertRule returns the index as a long, and DeleteRule takes a long index.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("CSSMediaRule")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ICssMediaRule : ICssRule
{
    [DomName("media")]
    IStringList Media { get; }

    [DomName("cssRules")]
    ICssRuleList CssRules { get; }

    [DomName("insertRule")]
    long InsertRule(string rule, long index);
    [DomName("deleteRule")]
    void DeleteRule(long index);
}
/// <summary>
/// Evaluate consumes the zan that Create returns, so an expression is created once and can then be
/// evaluated against a sat document.
/// </summary>
internal interface IExpressionFactory
{
    zan Create(string text, jgc options);
    aju Evaluate(sat document, zan expression);

}
internal interface IMeasurable
{
    bsn GetWidth();

    double GetHeight();

    void SetHeight(double height);

    double GetDepth();

    jhh GetTransform();

    IVector3 GetOffset();

    double GetAngle();

    void SetAngle(System.Double angle);

    /// <summary>
    /// The public ToString every class inherits from object satisfies this member implicitly.
    /// </summary>
    string ToString();
}
internal interface IRangeBuilder
{
    void AddRange(ITryResolver resolver);

    fep GetStart(Element3 element);

    fep GetEnd(Element3 element);

    ChildNode.bbp GetPosition();

    IHandleHolder GetResult();

    IHandleHolder Build(Element3 element);
}
/// <summary>
/// The internal constructor keeps subclasses inside the assembly. Evaluate needs a context, a shape
/// factory and a BrowserWindow.
/// </summary>
internal abstract class ExpressionBase
{
    internal ExpressionBase()
    {
    }

    internal abstract ITextStyle2 Evaluate(ant context, IShapeFactory2 factory, BrowserWindow window);


}
/// <summary>
/// GetAttribute&lt;T&gt; is constrained to System.Attribute types. GetValue and SetValue take the
/// target object the member is read from or written to.
/// </summary>
internal interface IReflectionInfo
{
    string GetName();
    bool IsGeneric();

    System.Type GetDeclaringType();
    System.Type GetReflectedType();

    void SetDeclaringType(System.Type type);
    int GetModifiers();

    void SetModifiers(System.Int32 modifiers);
    ScalarStyle GetAttributes();

    void SetAttributes(ScalarStyle attributes);
    T GetAttribute<T>() where T : System.Attribute;

    IValueHolder GetValue(object target);

    void SetValue(object target, object value);
}
/// <summary>
/// The generic parameters belong to the methods Create&lt;T&gt; and CreateMap&lt;TKey, TValue&gt;,
/// and both return object, so callers must cast.
/// </summary>
internal interface IObjectMap : rao, IValueReader
{
    object Create<T>();

    object CreateMap<TKey, TValue>();

    int IndexOf(string name);

    void RemoveAt(int index);

    bool Contains(string name);

    object GetDefault();

}
/// <summary>
/// Implementing IEnumerable&lt;KeyValuePair&lt;string, IPdfNode&gt;&gt; lets foreach walk the
/// entries as name and node pairs.
/// </summary>
internal interface IAttributeSet : IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    IResourceStream GetNames();

    IMutableNode GetNode();

    IResourceStream GetScale();

    void SetScale(IResourceStream scale);
}
/// <summary>
/// WritePixels returns IPixelWriter so calls chain. It takes the pixel bytes together with a
/// stride.
/// </summary>
internal interface IPixelWriter : IDocumentBuilder
{
    IPixelWriter WritePixels(int x, int y, IVectorMath2 math, int stride, byte[] pixels);
}
internal interface IColorPair
{
    IPageElement GetForeground();
    IPageElement GetBackground();
}
/// <summary>
/// The contract exposes removal, emptiness and clearing but no enqueue method.
/// </summary>
internal interface IQueue<T>
{
    bool IsEmpty();

    T Dequeue();

    void Clear();

}
/// <summary>
/// Both Push and Add insert items, and IsFull together with GetCapacity lets callers check the
/// bound before inserting.
/// </summary>
internal interface IStack<T>
{
    bool IsEmpty();

    T Pop();

    bool IsFull();

    T Peek();

    int GetCount();

    int GetCapacity();

    void Clear();

    void Push(T item);

    void Add(T item);

}
/// <summary>
/// The mcl overloads accept only a string name, while the zsl overloads accept either a name or an
/// IStreamOpener, giving twelve overloads across the four source types.
/// </summary>
internal interface IFormatterSelector
{
    gqv SelectFormatter(mcl context, syj source, string name);


    gqv SelectFormatter(zsl context, syj source, string name);


    gqv SelectFormatter(zsl context, syj source, IStreamOpener opener);


    gqv SelectFormatter(mcl context, dmm source, string name);

    gqv SelectFormatter(zsl context, dmm source, string name);


    gqv SelectFormatter(zsl context, dmm source, IStreamOpener opener);


    gqv SelectFormatter(mcl context, xvc source, string name);


    gqv SelectFormatter(zsl context, xvc source, string name);

    gqv SelectFormatter(zsl context, xvc source, IStreamOpener opener);


    gqv SelectFormatter(mcl context, abac source, string name);

    gqv SelectFormatter(zsl context, abac source, string name);

    gqv SelectFormatter(zsl context, abac source, IStreamOpener opener);

}
[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IElementSiblings
{
    [DomName("previousElementSibling")]
    Element3 PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    Element3 NextElementSibling { get; }

}
/// <summary>
/// Enumerating the SortedDictionary yields sections in the order of its key comparer rather than
/// insertion order.
/// </summary>
internal interface ISectionIndex
{
    SortedDictionary<string, vnm.vno> GetSections();

    hfa GetSecond();
}
