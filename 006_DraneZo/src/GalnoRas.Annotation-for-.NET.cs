/// <summary>
/// Every data-bearing member takes or returns plain object, so the compiler checks none of those
/// values' types. Resolve has four overloads (IIndexedItem alone; int with IIndexedItem; int,
/// IIndexedItem and string; int with string), and Combine has two, chosen by the static types of
/// the arguments.
/// </summary>
internal interface IMemory {
    object Resolve(IIndexedItem p0);
    object Unwrap(object p0);
    object Wrap(object p0);
    object Create();
    object Invoke(ISelectionProvider p0, IIndexedItem p1, IIndexedItem p2, bok p3);
    bool IsValid(object p0);
    void Assign(object p0, object p1);
    object Combine(object p0, object p1);
    object Evaluate(object p0);
    int GetHash(object p0);
    object Combine(IIndexedItem p0, object p1);
    object Resolve(int p0, IIndexedItem p1);
    object Resolve(int p0, IIndexedItem p1, string p2);
    object Resolve(int p0, string p1);
    int IndexOf(object p0);
    void SetLength(object p0, int p1);
    string ReadText(object p0);
    void WriteText(object p0, string p1);
    IIndexedItem Fetch(object p0);
    void Bind(object p0, IIndexedItem p1, IIndexedItem p2);
    int CountItems(object p0);
    int MeasureSize(object p0);
    object GetAt(object p0, int p1);
    void SetAt(object p0, int p1, object p2);
    object Extract(object p0, int p1);
    int GetCount(object p0);
    object Clone(object p0);
    void Merge(object p0, object p1);
    int Measure(object p0);
    void RemoveAt(object p0, int p1);
    void Replace(object p0, int p1, int p2, object p3);
}
/// <summary>
/// Both Layout overloads take an ITextSpan and a bool and return ytp. The second adds an ewj
/// argument, so callers without one use the two-argument form.
/// </summary>
internal interface ITextLayoutEngine {
    ytp Layout(ITextSpan p0, bool p1);
    ytp Layout(ITextSpan p0, bool p1, ewj p2);
}
internal interface IRenderable : bvs {
    IEventTarget Render(ReadContext p0);
}
internal interface IValueProvider {
    xgy GetValue();
}
/// <summary>
/// Count is a method rather than a property, so callers write Count(). Inheriting both the generic
/// and the non-generic IEnumerable lets foreach walk the items typed as IXmpMetadata3.
/// </summary>
internal interface IXmpMetadataCollection : System.Collections.Generic.IEnumerable<IXmpMetadata3>, System.Collections.IEnumerable {
    int Count();
    /// <summary>
    /// IndexerName sets this indexer's metadata name to Item. It has no setter, so items change
    /// only through Add, Remove and RemoveAt.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpMetadata3 this[int p0] {
        get;
    }
    IXmpMetadata3[] ToArray();
    void Add(IXmpMetadata3 p0);
    void Remove(IXmpMetadata3 p0);
    void RemoveAt(int p0);
}
/// <summary>
/// Handlers receive the sender as object and the payload as ContentBase, and any method with that
/// shape can be attached.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal delegate void ContentEventHandler(object p0, ContentBase p1);
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIUnknown)]
internal interface IContentHolder {
    ueb Content {
        get;
    }

}
internal interface IEncodingProvider {
    string GetName();
    System.Text.Encoding GetEncoding();
}
/// <summary>
/// Reset and Restore take no arguments and return nothing, so whatever Restore brings back must be
/// held by the implementer.
/// </summary>
internal interface IResettable {
    void Reset();
    void Restore();
}
/// <summary>
/// Load has two overloads, one reading from zhw and one from a raw byte array. TryParse returns
/// success as a bool and hands back an IDomNode through its out parameter, which must be assigned
/// even when it returns false. IsOpen and SetOpen form a get/set pair over one bool.
/// </summary>
internal interface IPacketSource {
    IPacketReader GetReader();
    PdfObjectType GetWriter();
    bool Load(zhw p0);
    bool Load(byte[] p0);
    bool Save(syb p0);
    bool TryParse(byte[] p0, zhw p1, out IDomNode p2);
    bool IsOpen();
    void SetOpen(bool p0);
}
/// <summary>
/// The enum is backed by a byte, so each value fits in one byte. default(OverflowMode) is 0, which
/// is Visible.
/// </summary>
internal enum OverflowMode : byte {
    Visible = 0,
    Hidden = 1,
    Scroll = 2,
    Auto = 3,
    PagedX = 4,
    PagedY = 5,
}
/// <summary>
/// Measure and Layout share their first seven parameters, and only Measure takes a trailing bool
/// input. Each returns two doubles, a coy array and a bool through out parameters, which every
/// implementation must assign before returning.
/// </summary>
internal interface ILineLayout {
    void Measure(IDocumentNode p0, ytp p1, double p2, out double p3, out double p4, out coy[] p5, out bool p6, bool p7);
    void Layout(IDocumentNode p0, ytp p1, double p2, out double p3, out double p4, out coy[] p5, out bool p6);
}
internal interface IResourceStream {
    azz GetResource();
    System.IO.Stream OpenStream();
    int GetLength();
    bool IsReadable();
}
internal interface IFlagHolder : dce {
    void SetFlag(bool p0);
    bool GetFlag();
    void ResetFlag();
}
internal interface ISelectorResult {
    bool Validate(string p0, string p1, string p2, sym p3, int p4, int p5);
}
/// <summary>
/// Given an IErrorContext and an untyped object, the delegate returns a StreamEntryBase.
/// </summary>
internal delegate StreamEntryBase StreamEntryFactory(IErrorContext p0, object p1);
/// <summary>
/// Because it inherits IDisposable, an implementer can be used in a using statement. GetState and
/// SetState exchange an asg value.
/// </summary>
[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface ElementKind2 : System.IDisposable {
    IGraphicsSurface GetDocument();
    asg GetState();
    void SetState(asg p0);
    bool IsCommitted();
}
/// <summary>
/// The ushort property is both readable and writable. The ScriptName attribute carries the
/// lower-camel name zoomAndPan alongside the C# name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IZoomAndPan {
    [ScriptName("zoomAndPan")]
    ushort ZoomAndPan {
        get;
        set;
    }

}
/// <summary>
/// The string argument is the only input, and the returned mpv is closed over the same T0.
/// </summary>
internal interface IFactory<T0> {
    mpv<T0> Create(string p0);
}
/// <summary>
/// The two Attach overloads differ only by a pair of int arguments placed before the ITextSource.
/// </summary>
internal interface ITextErrorSink : IErrorSink {
    void Attach(object p0, ITextSource p1);
    void Attach(object p0, int p1, int p2, ITextSource p3);
}
/// <summary>
/// Passwords are read and set as plain strings, with separate owner and user checks that each
/// return a bool. Encrypt and Decrypt each come in matching byte array, string and Stream
/// overloads, and every one pairs the data with an IDomNode.
/// </summary>
internal interface ISecurityHandler {
    string GetPassword();
    void SetPassword(string p0);
    bool CheckOwnerPassword(string p0);
    bool CheckUserPassword(string p0);
    dpq GetPermissions();
    DraneZo.CryptoAlgorithm GetAlgorithm();
    bool IsEnabled();
    void SetEnabled(bool p0);
    byte[] Encrypt(byte[] p0, IDomNode p1);
    string Encrypt(string p0, IDomNode p1);
    System.IO.Stream Encrypt(System.IO.Stream p0, IDomNode p1);
    byte[] Decrypt(byte[] p0, IDomNode p1);
    string Decrypt(string p0, IDomNode p1);
    System.IO.Stream Decrypt(System.IO.Stream p0, IDomNode p1);
}
/// <summary>
/// Items go in as ptf objects but are removed by a string. GetItem returns one ptf and GetItems
/// returns an array.
/// </summary>
internal interface ICatalogOwner : tuw {
    INamespaceResolver GetCatalog();
    kzj GetPages();
    ptf GetItem();
    ptf[] GetItems();
    bool IsEmpty();
    void AddItem(ptf p0);
    void RemoveItem(string p0);
}
internal interface IParameterResolver {
    fff Resolve(System.Collections.Generic.Dictionary<string, string> p0);
}
/// <summary>
/// Eight public int fields hold four corner points as X and Y pairs. With no constructor, a new
/// instance starts with every coordinate at 0, and any caller can change the fields.
/// </summary>
internal sealed class Quadrilateral {
    public int X1;
    public int Y1;
    public int X2;
    public int Y2;
    public int X3;
    public int Y3;
    public int X4;
    public int Y4;
}
internal delegate bool ProgressCallback(long p0, long p1, string p2);
/// <summary>
/// The first Copy overload takes two DrawFlag values plus an IExtendedNode, and the second takes a
/// pair of ITransformResult values. GetFontMapping returns a Dictionary, so each key font maps to
/// at most one other font.
/// </summary>
internal interface IFontSubstitution {
    void Copy(DrawFlag p0, DrawFlag p1, IExtendedNode p2);
    void Copy(ITransformResult p0, ITransformResult p1);
    System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMapping();
}
/// <summary>
/// Each of the four edges has its own double getter and setter, declared in the order top, right,
/// bottom, left.
/// </summary>
internal interface BoundingElement : IDomList, IDomNode, System.Collections.Generic.IEnumerable<IDomNode>, System.Collections.IEnumerable, IExtendedNode {
    double GetTop();
    void SetTop(double p0);
    double GetRight();
    void SetRight(double p0);
    double GetBottom();
    void SetBottom(double p0);
    double GetLeft();
    void SetLeft(double p0);
}
/// <summary>
/// Several accessors share return types: GetOrigin, GetPosition and GetOffset return
/// IntegerOperand, while GetWidth, GetHeight, GetScale, GetRotation and GetSkew return
/// IDomCollection.
/// </summary>
internal interface IShapeNode : IRange, IDomNode {
    IntegerOperand GetOrigin();
    BoundingElement GetMargins();
    IDomList GetBounds();
    IAttributeCollection2 GetStyle();
    IDomCollection GetWidth();
    IDomCollection GetHeight();
    IRunCollection GetTransform();
    IDomCollection GetScale();
    ITimedResource GetClip();
    IntegerOperand GetPosition();
    IntegerOperand GetOffset();
    IDomCollection GetRotation();
    IDomCollection GetSkew();
    IRange2 GetPath();
}
internal interface IReadOnlyFlag {
    bool IsReadOnly();
}
internal delegate FontResource FontResourceFactory(double p0, double p1, object[] p2, object p3);
/// <summary>
/// Conversions to int, uint, long, float and double sit beside a get/set pair for a double value.
/// Declaring ToString here adds no obligation, because the public object.ToString that every class
/// inherits already satisfies it.
/// </summary>
internal interface IntegerOperand : IDomNode {
    int ToInt();
    uint ToUInt();
    double ToDouble();
    long ToLong();
    float ToFloat();
    double GetDoubleValue();
    void SetDoubleValue(double p0);
    string ToString();
}
/// <summary>
/// GetCode returns one uint for a glyph while GetCodes returns a list, so one imw can be reached
/// from several codes. Contains, IndexOf and Remove all look up by code.
/// </summary>
internal interface IGlyphMap {
    imw GetGlyph(uint p0);
    uint GetCode(imw p0);
    System.Collections.Generic.List<uint> GetCodes(imw p0);
    System.Collections.Generic.List<uint> GetAllCodes();
    void Map(uint p0, imw p1);
    void Sort();
    void Compact();
    void Clear();
    bool Contains(uint p0);
    int IndexOf(uint p0);
    bool Remove(uint p0);
    int Count();
    void Optimize();
}
/// <summary>
/// SetValue and TrySetValue both take an index and a double and report the outcome as a bool.
/// HasValue tests a single index.
/// </summary>
internal interface INumberArray {
    int GetLength();
    int GetCapacity();
    double GetValue(int p0);
    bool SetValue(int p0, double p1);
    bool TrySetValue(int p0, double p1);
    bool HasValue(int p0);
    IDomNode[] GetItems();
}
/// <summary>
/// Members run from 0 to 12 with no gaps, and default(JsxNodeType) is Attribute.
/// </summary>
internal enum JsxNodeType : int {
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12,
}
internal interface IByteTransform {
    byte[] Transform(byte[] p0);
}
/// <summary>
/// Reading has two entry points, Read and Parse, each taking an XmlTextReader. Writing uses
/// BeginWrite, EndWrite and WriteElement, and only WriteElement takes a string.
/// </summary>
internal interface IXmlPersistable {
    void BeginWrite();
    void EndWrite();
    void Read(System.Xml.XmlTextReader p0);
    void Parse(System.Xml.XmlTextReader p0);
    void WriteElement(string p0);
}
/// <summary>
/// Every member only queries: four state checks plus GetElapsed, which returns a TimeSpan. Nothing
/// here starts or stops the timer.
/// </summary>
internal interface ITimer {
    bool IsRunning();
    bool IsPaused();
    aajr GetState();
    bool IsExpired();
    System.TimeSpan GetElapsed();
}
/// <summary>
/// Evaluate is internal abstract, so every concrete subclass must sit in this assembly and override
/// it to map a ColorSpaceInput to an IPageRenderer3.
/// </summary>
internal abstract class ColorSpaceEvaluator {
    internal abstract IPageRenderer3 Evaluate(ColorSpaceInput p0);
}
/// <summary>
/// GetCode maps a ColorSpaceInput and GetIndex maps an XPathNode, each to a 16-bit value.
/// GetChecksum returns 64 bits.
/// </summary>
internal interface ICodeIndex {
    ushort GetCode(ColorSpaceInput p0);
    ushort GetIndex(XPathNode p0);
    ulong GetChecksum();
}
/// <summary>
/// Save and Restore take no arguments, so any saved state lives inside the implementer. Transform
/// and Multiply each accept either one Matrix or an array of them, and the drawing calls use
/// System.Drawing types for geometry and color.
/// </summary>
internal interface CursorInfo {
    void Transform(System.Drawing.Drawing2D.Matrix p0, System.Drawing.SizeF p1, System.Drawing.RectangleF p2);
    void Transform(System.Drawing.Drawing2D.Matrix[] p0, System.Drawing.SizeF p1, System.Drawing.RectangleF p2);
    void Save();
    void Multiply(System.Drawing.Drawing2D.Matrix[] p0);
    void Multiply(System.Drawing.Drawing2D.Matrix p0);
    void Restore();
    void DrawText(string p0, string p1, int p2, string p3, int p4, System.Drawing.Color p5);
    void DrawTable(int p0, int p1, int p2, int p3, int[][] p4, string p5);
    void DrawRectangle(System.Drawing.Rectangle p0);
    void FillRectangle(System.Drawing.Rectangle p0, System.Drawing.Brush p1);
    void DrawBorder(System.Drawing.Rectangle p0, tjt p1, tjt p2, tjt p3, tjt p4);
    void DrawLine(System.Drawing.Point p0, System.Drawing.Point p1, int p2, System.Drawing.Color p3, znj p4);
    void DrawImage(string p0, System.Drawing.Rectangle p1);
    void DrawImage(System.Xml.XmlDocument p0, System.Drawing.Rectangle p1);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIUnknown)]
internal interface ITextWritable {
    void WriteTo(System.IO.TextWriter p0);
}
internal interface BufferBase {
    int GetSize();
    byte[] ToBytes();
}
/// <summary>
/// Inheriting IDisposable lets an implementer be disposed with a using statement. The Type property
/// is read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IMatrixBase : System.IDisposable {
    FillKind2 Type {
        get;
    }

}
/// <summary>
/// Six doubles come first, followed by a Func that maps a string to a System.Drawing.Color. That
/// leaves the caller to decide how each string becomes a color.
/// </summary>
[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IGradientFactory {
    ICanvasGradient Resolve(double p0, double p1, double p2, double p3, double p4, double p5, System.Func<string, System.Drawing.Color> p6);
}
internal interface IScaleProvider {
    mwx GetScale(float p0);
}
internal interface IOperatorInfo : IPageFactory2 {
    DraneZo.Operator GetOperator();
    bool IsInline();
    bool IsDeprecated();
    bool HasOperands();
    bool IsValid();
    string GetName();
    string GetDescription();
}
/// <summary>
/// The nine Visit overloads are chosen by each argument's compile-time type. An argument whose
/// static type converts to none of the nine types is a compile error.
/// </summary>
internal interface IGraphicsVisitor {
    void Visit(tew p0);
    void Visit(mjl p0);
    void Visit(fpl p0);
    void Visit(njq p0);
    void Visit(mvt p0);
    void Visit(kzw p0);
    void Visit(kaq p0);
    void Visit(nxj p0);
    void Visit(nxa p0);
}
internal interface IDistanceModel<T0> {
    IDistanceMetric<T0> GetSeries();
    double Distance(igp<T0> p0, igp<T0> p1);
}
internal interface IStringTransform {
    string Transform(string p0);
}
/// <summary>
/// Title, author and subject are string get/set pairs. The creation date goes through fmv, keywords
/// are read-only through kgc, and the encrypted flag is a bool get/set pair.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IDocumentInfo {
    string GetTitle();
    void SetTitle(string p0);
    string GetAuthor();
    void SetAuthor(string p0);
    string GetSubject();
    void SetSubject(string p0);
    fmv GetCreationDate();
    void SetCreationDate(fmv p0);
    kgc GetKeywords();
    bool IsEncrypted();
    void SetEncrypted(bool p0);
}
/// <summary>
/// The interface and its single method both carry ScriptName attributes, GetSVGDocument and
/// getSVGDocument respectively.
/// </summary>
[Stable]
[ScriptName("GetSVGDocument")]
internal interface ISvgDocumentHost {
    [ScriptName("getSVGDocument")]
    IFieldSource GetSvgDocument();
}
/// <summary>
/// Inheriting IDisposable lets the opener be disposed after use. Open takes a string and returns
/// vrp.
/// </summary>
internal interface IFileOpener : zxt, System.IDisposable {
    vrp Open(string p0);
}
/// <summary>
/// The two Load overloads share their second and third arguments and differ only in the source,
/// which is a Stream or a string.
/// </summary>
internal interface IDocumentLoader {
    uwj Load(System.IO.Stream p0, string p1, zyy p2);
    uwj Load(string p0, string p1, zyy p2);
}
/// <summary>
/// Compress takes two Streams and returns nothing, while Decompress takes one and returns a Stream.
/// Both also take an int and an object array.
/// </summary>
internal interface ICompressionFilter {
    xlu GetStream();
    void Compress(System.IO.Stream p0, System.IO.Stream p1, int p2, object[] p3);
    System.IO.Stream Decompress(System.IO.Stream p0, int p1, object[] p2);
    bool IsCompressed();
}
/// <summary>
/// Each value equals its format number, so an int holding a format casts straight across. An
/// unlisted number such as 1 still casts but matches no member. default(CmapFormat) is Format0.
/// </summary>
internal enum CmapFormat : int {
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14,
}
[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface ICanvasTransformFactory {
    ICanvasTransform Load(ICanvas p0, byte[] p1, string p2);
}
/// <summary>
/// Children come three ways: GetFirstChild returns one, GetChildren an array, and GetChildList an
/// IList.
/// </summary>
internal interface IOutlineItem : IPageState, IOutlineNode, IDomNode, IExtendedNode, eem {
    bool HasChildren();
    IOutlineItem GetParent();
    IOutlineItem GetFirstChild();
    IOutlineItem[] GetChildren();
    System.Collections.Generic.IList<IOutlineItem> GetChildList();
}
/// <summary>
/// Values rise with severity, from Low at 1 to Critical at 4, so numeric comparison orders them.
/// The default value 0 names no member.
/// </summary>
internal enum Severity : int {
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
internal interface IBaseNode : IContentItem {
    IDomCollection GetContainer();
    System.Collections.Generic.List<IContentItem> GetItems();
}
/// <summary>
/// Every property is read-only, and the symbol is fetched through a method rather than a property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSCounterStyleRule")]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ICssCounterStyleRule : ICssRule {
    string Name {
        get;
    }
    string CounterType {
        get;
    }
    string GetSymbol();
    string Prefix {
        get;
    }
    string Suffix {
        get;
    }
    string Fallback {
        get;
    }

}
/// <summary>
/// Disabled is the only writable property. The parent style sheet and the href come from methods,
/// not properties.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IStyleSheet {
    string Type {
        get;
    }
    bool Disabled {
        get;
        set;
    }
    XPathNode OwnerNode {
        get;
    }
    IStyleSheet GetParentStyleSheet();
    string GetHref();
    string Title {
        get;
    }
    IStringList Media {
        get;
    }

}
/// <summary>
/// One Create overload builds a toq from two strings. The other takes an IErrorContext and a toq
/// and returns a qxd.
/// </summary>
internal interface IElementFactory {
    toq Create(string p0, string p1);
    qxd Create(IErrorContext p0, toq p1);
}
/// <summary>
/// Settings arrive one INumericSetting per Add call, with Begin and End declared alongside.
/// </summary>
internal interface ISettingsBuilder {
    void Begin();
    void Add(INumericSetting p0);
    void End();
}
internal interface IBlockListener {
    void OnBegin(mcu p0);
    void OnEnd(mcu p0);
}
/// <summary>
/// default(StrokeAlignment) is 0, which is Center.
/// </summary>
internal enum StrokeAlignment : int {
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
/// <summary>
/// GetValue and SetValue expose a single float, and Interpolate takes an IGraphicsContext2 and two
/// floats.
/// </summary>
internal interface IAnimatedValue {
    FontResource GetFunction();
    float GetValue();
    void SetValue(float p0);
    void Interpolate(IGraphicsContext2 p0, float p1, float p2);
}
/// <summary>
/// Visit is abstract, so every concrete subclass must override it for jku.
/// </summary>
internal abstract class NodeVisitor {
    public abstract void Visit(jku p0);
}
/// <summary>
/// Values run from 0 to 6 without gaps, and default(BrushStyle) is HOLLOW.
/// </summary>
internal enum BrushStyle : int {
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}
/// <summary>
/// Input comes as a string, a TextReader or an IExpressionContext, and the target type is given
/// either as the generic T or as a System.Type. The TextReader and IExpressionContext forms also
/// allow giving neither and return object.
/// </summary>
internal interface IJsonDeserializer {
    T Deserialize<T>(string p0);
    T Deserialize<T>(System.IO.TextReader p0);
    object Deserialize(System.IO.TextReader p0);
    object Deserialize(string p0, System.Type p1);
    object Deserialize(System.IO.TextReader p0, System.Type p1);
    T Deserialize<T>(IExpressionContext p0);
    object Deserialize(IExpressionContext p0);
    object Deserialize(IExpressionContext p0, System.Type p1);
}
/// <summary>
/// Measure has eight overloads. Each takes a string or an ITextSpan, some add an int pair before
/// the double, and some return a coy array through an out parameter. One of them returns its two
/// doubles through out parameters instead of a result. Floor, Ceiling, Round and Truncate each map
/// one double to another, and Reset, Commit, Rollback and IsDirty sit together.
/// </summary>
internal interface DrawFlag : IOutlineNode, IDomNode, IExtendedNode {
    IRange2 GetKids();
    IRange2 GetParentNodes();
    IRange2 GetSiblings();
    dsf GetAction();
    IDocumentNode GetRect();
    ITransformResult GetTarget();
    IDocumentNode GetBox();
    ITransformResult GetDestination();
    bool IsVisible();
    bool IsLocked();
    bool IsHidden();
    void SetHidden(bool p0);
    bool IsRequired();
    bool IsReadOnly3();
    string GetName();
    string GetFieldValue();
    string GetDefaultValue();
    double Measure(string p0, double p1);
    double Measure(string p0, double p1, out coy[] p2);
    double Measure(ITextSpan p0, double p1);
    double Measure(ITextSpan p0, double p1, out coy[] p2);
    void Measure(ITextSpan p0, double p1, out double p2, out double p3, out coy[] p4, out bool p5, bool p6);
    double Measure(ITextSpan p0, int p1, int p2, double p3);
    double Measure(ITextSpan p0, int p1, int p2, double p3, out coy[] p4);
    double Measure(ITextSpan p0, int p1, int p2, double p3, out coy[] p4, bool p5);
    double Compute(char p0, double p1);
    double GetValue();
    string Format(ITextSpan p0, bool p1);
    string Format(ITextSpan p0);
    double Floor(double p0);
    double Ceiling(double p0);
    double Round(double p0);
    double Truncate(double p0);
    bool TryGetValue(jke p0, out ITextSpan p1, IReadOnlyFlag p2);
    bool TryGetValue(string p0, out ITextSpan p1, IReadOnlyFlag p2);
    ITextMeasurer GetMeasurer();
    void Reset();
    void Commit();
    void Rollback();
    bool IsDirty();
    bool IsValid();
    bool IsComb();
    bool IsMultiline();
}
/// <summary>
/// EOF is -1 and the other members run from 1 to 32 without gaps. As a result,
/// default(CssTokenType), which is 0, names no token.
/// </summary>
internal enum CssTokenType : int {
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
    IncludeMatch = 32,
}
/// <summary>
/// Write accepts either a Stream or an esa.
/// </summary>
internal interface IOutputWriter : IFlushable5 {
    void Write(System.IO.Stream p0);
    void Write(esa p0);
}
/// <summary>
/// default(TileMode) is None.
/// </summary>
internal enum TileMode : int {
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}
/// <summary>
/// default(Direction) is 0, which is RIGHT.
/// </summary>
internal enum Direction : int {
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
