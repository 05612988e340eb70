/*
 * Declares the shared contracts of a document-processing codebase: interfaces, abstract bases,
 * delegates, enumerations and a few field-only classes. Their members take and return streams, XML
 * readers, reflection objects, cancellation tokens and System.Drawing bitmaps, paths and colors.
 * No member here has a body, so nothing runs in this file, and all behavior comes from the types
 * that implement or derive from these declarations. The classes hold public or internal fields
 * with no validation. Every enum numbers its members implicitly from zero except MarkerShape,
 * which starts at one.
 */
using DraneZo;
using DraneZo.Forms;
using System;

/// <summary>
/// Takes a target object, a reflected method and an argument array, the same triple
/// MethodInfo.Invoke takes, so a caller can route a reflective call through an implementation
/// instead of calling MethodInfo.Invoke itself.
/// </summary>
internal interface IMethodInvoker
{
    object Invoke(object p0, System.Reflection.MethodInfo p1, object[] p2);
}

/// <summary>
/// Write is overloaded for a string and for a Stream, so callers holding either form can pass it
/// without converting first.
/// </summary>
internal interface IContentWriter2
{
    IDocumentTree GetSource();
    void Write(string p0);
    void Write(System.IO.Stream p0);
}

/// <summary>
/// ToDictionary keys its result by string while ToMap keys by wsf, so the two views of the same
/// source differ in key type; GetCharAt covers positions beyond the five fixed character getters.
/// </summary>
internal interface IAttributeSource
{
    int GetIndex();
    char GetFirstChar();
    char GetSecondChar();
    char GetThirdChar();
    int Fill(wsf p0);
    int Fill(System.Collections.Generic.Dictionary<wsf, object> p0);
    int GetCount();
    int IndexOf(wsf p0);
    int Merge(System.Collections.Generic.Dictionary<wsf, object> p0);
    char GetFourthChar();
    char GetFifthChar();
    int GetLength();
    int GetOffset();
    void SetName(string p0);
    System.Collections.Generic.Dictionary<string, object> ToDictionary();
    System.Collections.Generic.IDictionary<wsf, object> ToMap();
    char GetCharAt(int p0);
    int GetEnd();
}

internal interface IDocumentContext3
{
    ohd GetPage();
    upa GetResources();
    duo<hbs> GetItems();
    xgc GetState();
    bool IsLoaded();
    bool IsDirty();
    bool IsReadOnly();
    bool IsValid();
    gcu GetOptions();
}

/// <summary>
/// A concrete subclass must implement SetBufferSize and also every abstract member of
/// System.IO.Stream: CanRead, CanSeek, CanWrite, Length, Position, Flush, Read, Seek, SetLength and
/// Write.
/// </summary>
internal abstract class StreamBase : System.IO.Stream
{
    public abstract void SetBufferSize(int p0);
}

internal interface IRecordFactory
{
    onn Create(byte p0, string p1, string p2, object p3, object p4, ydv p5);
}

/// <summary>
/// Mode is a bare int with a getter and a setter, so any limit on its range is up to
/// implementations.
/// </summary>
internal interface IRenderState3
{
    ywj GetTarget();
    int GetMode();
    void SetMode(int p0);
}

internal interface ITextContent : IPdfElement
{
    string GetText();
    string GetRawText();
    void SetText(string p0);
    /// <summary>
    /// Redeclaring ToString adds no real obligation, because any implementing class satisfies it
    /// with the public ToString it inherits from object.
    /// </summary>
    string ToString();
}

internal interface IShapeBuilder
{
    qvs Build(int p0, qvs p1, enw p2, AttributeReader p3);
}

/// <summary>
/// Implicit values run from Unknown = 0 to FileSelectorButton = 11, so a default-initialized field
/// or array slot reads as Unknown.
/// </summary>
internal enum LabelKind
{
    Unknown,
    FirstLine,
    FirstLetter,
    Selection,
    Before,
    After,
    TargetText,
    SpellingError,
    GrammarError,
    Placeholder,
    Marker,
    FileSelectorButton
}

/// <summary>
/// Implementers must supply Convert from T0 to Dimension&lt;T1&gt; and also fulfil all three
/// inherited interfaces.
/// </summary>
internal interface IConverter2<T0, T1> : IPropertyAccessor, IKeyValueCollection, zhn
{
    Dimension<T1> Convert(T0 p0);
}

/// <summary>
/// Both fields are public and unchecked, and nothing here ties the length of Indices to that of
/// Entries. Each ushort index lies between 0 and 65535.
/// </summary>
internal sealed class MappingTable : jts
{
    public ushort[] Indices;
    public rty[] Entries;
}

/// <summary>
/// Data = 0, Get = 1 and Set = 2, so an unassigned value reads as Data.
/// </summary>
internal enum PropertyAccess
{
    Data,
    Get,
    Set
}

internal interface IEventSubscriber2
{
    void Subscribe(string p0, System.Action<xch.xcj> p1);
}

/// <summary>
/// Values run from Auto = 0 to Ccitt4 = 8, so a default value is Auto. Inserting a member shifts
/// every later number and changes any value already stored as an integer.
/// </summary>
internal enum CompressionKind
{
    Auto,
    None,
    Rle,
    Flate,
    LzwBaselinePredictor,
    LzwOptimizedPredictor,
    Jpeg,
    Ccitt3,
    Ccitt4
}

/// <summary>
/// The collection enumerates IRecordField items and is IDisposable, so callers should dispose it
/// when done, for example with a using block. Add accepts content either as a Stream or as a byte
/// array.
/// </summary>
internal interface IEntryCollection : System.Collections.Generic.IEnumerable<IRecordField>, System.Collections.IEnumerable, System.IDisposable
{
    oo GetEntry();
    void SetEntry(oo p0);
    IRecordField Add(string p0, string p1, System.IO.Stream p2);
    IRecordField Add(string p0, string p1, byte[] p2);
    void Write(System.IO.Stream p0);
}

/// <summary>
/// All fields are public and unchecked, so Depth and Parent stay consistent with each other only if
/// callers keep them so. A node with no assigned Parent holds null there.
/// </summary>
internal sealed class LayoutNode2
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Depth;
    public string Tag;
    public LayoutNode2 Parent;
}

internal interface INameProvider2
{
    string GetName();
}

internal interface IResourceResolver
{
    IViewport ResolveViewport(sth p0);
    IPayloadHolder ResolveFont(vkc p0);
    ITextEncoder ResolveEncoder(vkc p0);
    ICounter4 ResolveStyle(ztl p0, miz p1);
}

/// <summary>
/// The points and animatedPoints names match the members of the SVG DOM's SVGAnimatedPoints. Both
/// are exposed as getter-only properties, so callers cannot replace the lists through this
/// interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind(ElementKind.tYdVriP1ADUeo35lQ4M7rw)]
internal interface IPointList
{
    [ElementName("points")]
    sof Points { get; }

    [ElementName("animatedPoints")]
    sof AnimatedPoints { get; }
}

/// <summary>
/// Open hands back a tih for a string argument. The interface is also IDisposable, so the source
/// should be disposed once callers are done opening from it.
/// </summary>
internal interface IDisposableSource2 : IArchiveReader, System.IDisposable
{
    tih Open(string p0);
}

internal interface ICounter3
{
    int GetValue();
    void SetValue(int p0);
}

/// <summary>
/// Visit and VisitNode each have overloads that differ only by a trailing bool. EndVisit and Reset
/// are separate members, so ending a visit and resetting the sink are distinct calls.
/// </summary>
internal interface IVisualSink : IPropertyAccessor
{
    void Visit(rio p0, bool p1);
    void Visit(rio p0);
    void VisitGroup(gxr p0);
    void VisitText(zzv p0);
    void VisitObject(object p0);
    void VisitImage(avb p0);
    void VisitValue(object p0);
    void VisitList(object p0, ItemList<object> p1);
    void VisitItems(ItemList<object> p0);
    void VisitPath(ndi p0);
    void VisitShape(mod p0);
    void VisitLine(kdl p0);
    void VisitRect(ndz p0);
    void VisitNode(ekh p0, object p1, bool p2);
    void EndVisit();
    void VisitRange(ItemList<object> p0);
    void VisitNamed(string p0, object p1);
    void VisitFrame(jwr p0);
    void VisitMarker(jwr p0);
    void VisitSpan(BoundedLabel p0);
    void VisitLink(hbu p0);
    void VisitAnchor(hbu p0);
    void VisitChild(ekh p0, object p1);
    void Reset();
}

internal interface IAddressSource
{
    string GetStreet();
    string GetCity();
    string GetPostCode();
    ozs GetCountry();
}

/// <summary>
/// Enumerating yields string-keyed IPdfElement pairs, so a node can be walked like a dictionary
/// while also offering sibling, first and last navigation.
/// </summary>
internal interface IMutableNode : ocu, IDataDictionary, IPdfElement, IDrawableNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable
{
    ITextSource GetKind();
    ocu GetParent4();
    IMutableNode GetNextSibling();
    IMutableNode GetPreviousSibling();
    IPdfElement GetContent();
    IDataDictionary GetFirst();
    IDataDictionary GetLast();
    IValueList GetChildren6();
    INumericValue2 GetIndex();
}

internal interface IStreamWriter3
{
    void Write(wva p0, System.IO.Stream p1);
    void Write(wva p0, string p1);
}

internal interface IDocumentModel2 : INodeContainer, IPdfElement, IDrawableNode
{
    ITextNode GetRoot();
    ITextNode GetBody();
    void SetBody(ITextNode p0);
    string GetId();
    ITextSource GetKind();
    ITextNode GetHeader();
    INumericValue2 GetWidth();
    uac GetStyle2();
    INumericList GetFormat();
    INumericValue2 GetMargin();
    INumericValue2 GetPadding();
    INumericValue2 GetBorder2();
    INumericValue2 GetOffset();
    INumericValue2 GetSpacing();
    INumericValue2 GetHeight();
    INumericValue2 GetDepth2();
    INumericValue2 GetAngle();
    INumericValue2 GetScale();
    INumericValue2 GetShear();
    INumericValue2 GetRotation();
    IPropertyBag GetPrimary();
    IPropertyBag GetSecondary();
    IPropertyBag GetTertiary();
    ncv GetCursor();
    void SetCursor(ncv p0);
    IDataDictionary GetAnchor();
    ITextNode GetTarget();
    IDataDictionary GetSource();
    wgz GetTransform();
    void SetTransform(wgz p0);
    bool IsVisible();
}

/// <summary>
/// Data keeps the array reference it is given, so writes made through any other reference to that
/// array also appear here.
/// </summary>
internal sealed class ByteEntry
{
    public tgm Owner;
    public byte[] Data;
}

/// <summary>
/// This is an abstract class despite its prefix, so implementers must derive from it and cannot
/// also derive from another class. Its length is a uint, so it can never be negative.
/// </summary>
internal abstract class IValueNode
{
    public abstract bool IsMatch(string p0);
    public abstract IValueNode Select(string p0);
    public abstract bool Test(string p0, bool p1);
    public abstract bool IsEmpty();
    public abstract bool IsNull();
    public abstract uint GetLength();
    public abstract void SetLength(uint p0);

    /// <summary>
    /// IndexerName gives the compiled indexer the property name Child for reflection and other .NET
    /// languages. C# callers still write node[i] with a uint index.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Child")]
    public abstract IValueNode this[uint p0] { get; }

    public abstract object GetValue();
}

/// <summary>
/// Measure takes a pair of rfh&lt;T0&gt; values and returns a double, while IMetricProvider's
/// Measure takes a single hdx&lt;T0&gt;.
/// </summary>
internal interface IDistanceMetric<T0>
{
    pha<T0> GetModel();
    double Measure(rfh<T0> p0, rfh<T0> p1);
}

/// <summary>
/// VoidAction and VoidHandler share a signature but are distinct delegate types, so an instance of
/// one cannot be assigned to the other without wrapping it.
/// </summary>
internal delegate void VoidAction();

internal interface IStyleApplier3
{
    [smb(true)]
    hpq Apply(IPointSource p0);
    IStyleApplier3 Clone();
}

internal interface IBoundsHolder2
{
    void Reset();
    bool Contains(string p0);
    bool Contains(float p0, float p1);
    void Clear();
    void CopyFrom(IBoundsHolder2 p0);
    int GetCount();
}

/// <summary>
/// An Action has no token parameter of its own, so honoring the CancellationToken passed alongside
/// it is up to the implementation of Run.
/// </summary>
[ExtensionKind(ElementKind.HD4YTbvh4tTcEr1m_kqFcA)]
internal interface ICancellable : System.IDisposable
{
    void Run(System.Threading.CancellationToken p0, System.Action p1);
}

internal delegate bool FloatPredicate(float[] p0);

/// <summary>
/// Values run Init = 0, Current = 1, Set = 2, Push = 3, Pop = 4.
/// </summary>
internal enum StateOperation
{
    Init,
    Current,
    Set,
    Push,
    Pop
}

internal interface IShapeFactory
{
    IUsageHandle Create(System.Drawing.Color p0, IRenderNode p1, float p2);
    /// <summary>
    /// C# requires an implementation to assign the out SizeF on every return path, so callers
    /// always receive a value even when the call returns false.
    /// </summary>
    bool TryGetSize(out System.Drawing.SizeF p0);
}

/// <summary>
/// GetPath, GetOutline and GetSubPath return GraphicsPath objects, which are IDisposable and hold
/// GDI+ handles until disposed.
/// </summary>
internal interface IPathGeometry
{
    System.Drawing.PointF GetCenter();
    float[] GetCoordinates();
    ccu GetSegment(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetPath(int p0);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.Drawing2D.GraphicsPath GetOutline();
    System.Drawing.PointF GetStartPoint();
    System.Drawing.PointF GetEndPoint();
    void SetOrigin(System.Drawing.PointF p0);
    void Translate(float p0, float p1, bool p2);
    bool IsClosed(int p0);
    qcn GetIterator();
    float GetWeight(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetSubPath(int p0, int p1);
    int GetPointCount(int p0);
    int GetPathCount();
    int GetPointIndex(int p0, int p1);
}

internal interface IFontSource4
{
    IFloatProvider GetFont();
    float GetSize();
    /// <summary>
    /// OpenStream returns a Stream, which the caller should dispose once reading is finished.
    /// </summary>
    System.IO.Stream OpenStream(string p0);
}

/// <summary>
/// DOT = 1, so PLUS = 2, ASTERISK = 3, CIRCLE = 4 and CROSS = 5. The default value 0 matches no
/// named member.
/// </summary>
internal enum MarkerShape
{
    DOT = 1,
    PLUS,
    ASTERISK,
    CIRCLE,
    CROSS
}

/// <summary>
/// Fifteen members, each equal to its suffix: Value0 = 0 through Value14 = 14.
/// </summary>
internal enum Slot
{
    Value0,
    Value1,
    Value2,
    Value3,
    Value4,
    Value5,
    Value6,
    Value7,
    Value8,
    Value9,
    Value10,
    Value11,
    Value12,
    Value13,
    Value14
}

internal interface IQueryBuilder
{
    bool Matches(wpp p0, lyh<object> p1);
    /// <summary>
    /// Append returns the builder type, so calls can be chained.
    /// </summary>
    IQueryBuilder Append(wpp p0, object p1);
}

internal interface IDelayable
{
    /// <summary>
    /// A short argument limits the delay value to the range -32768 to 32767.
    /// </summary>
    void Delay(short p0);
}

internal interface IMetricProvider<T0>
{
    pha<T0> GetModel();
    double Measure(hdx<T0> p0);
}

/// <summary>
/// The fields are internal and start at 0 until assigned.
/// </summary>
internal sealed class Triplet
{
    internal int X;
    internal int Y;
    internal int Z;
}

internal interface IByteSource
{
    byte[] ReadBytes(wva p0);
}

internal interface IRenderer4
{
    void Render(hze p0);
    void Render(hze p0, ITextStyle p1);
    void Render(hze p0, INodeContainer p1);
    void Render(hze p0, IPropertyBag p1);
    IPropertyBag Create(xpv p0, ITextStyle p1);
    int GetDepth();
}

internal interface ISizedSource : ojo
{
    int GetWidth();
    int GetHeight();
}

internal interface IKeyedStore
{
    bool ContainsKey(string p0);
    void Set(string p0, object p1);
}

internal interface IPairIndex
{
    wop GetIndex();
    void Add(fwr p0, frv p1);
    bool Contains(fwr p0);
    frv Get(fwr p0);
}

/// <summary>
/// RenderPage, RenderToStream and RenderThumbnail each return a System.Drawing.Bitmap. A Bitmap is
/// IDisposable, so whoever ends up holding one should dispose it.
/// </summary>
internal interface IPageSource3 : aahh, IPdfElement
{
    INumericValue2 GetWidth();
    INumericValue2 GetHeight();
    IImageDataConverter GetBox();
    INumericValue2 GetRotation();
    ITextNode GetResources3();
    IBoolValueHolder GetContents();
    IPdfElement GetParent();
    IValueList GetAnnotations();
    IValueList GetForms();
    IBoolValueHolder GetHiddenFlag();
    IValueList GetLinks2();
    IPropertyBag GetAction();
    INumericValue2 GetUserUnit();
    ITextNode GetMediaBox();
    INumericValue2 GetTrimBox();
    ITextSource GetFont();
    IDataDictionary GetImage();
    IDataDictionary GetPattern();
    System.Drawing.Bitmap RenderPage(DraneZo.Document p0, int p1, bool p2);
    System.Drawing.Bitmap RenderToStream(int p0, System.IO.Stream p1);
    bool IsEncrypted();
    thz GetSecurity();
    bool HasPassword();
    IPdfElement GetRootNode();
    System.Drawing.Bitmap RenderThumbnail();
    bool HasField(string p0);
}

internal interface IFontSubsetOption
{
    void SetStrategy(DraneZo.FontSubsetStrategy p0);
}

[ExtensionKind(ElementKind.HD4YTbvh4tTcEr1m_kqFcA)]
internal interface IGradientFactory
{
    IGradientStop Create(double p0, double p1, double p2, double p3, double p4, double p5, System.Func<string, System.Drawing.Color> p6);
}

internal interface IResettable3
{
    void Reset();
}

internal interface IStringValue
{
    bool IsNull();
    bool IsEmpty();
    string GetText();
    byte[] GetBytes();
    void SetBytes(byte[] p0);
    int IndexOf(string p0);
    void Append(ILayoutState p0);
    string ToString();
}

/// <summary>
/// The struct constraint restricts T0 to non-nullable value types, so Nullable&lt;T&gt; cannot be
/// used. Handle accepts no pair, one key-value pair or an array of pairs.
/// </summary>
internal abstract class ValueHandlerBase<T0> : XmlNodeBase where T0 : struct
{
    public abstract void Handle(T0 p0);
    public abstract void Handle(T0 p0, System.Collections.Generic.KeyValuePair<string, object> p1);
    public abstract void Handle(T0 p0, System.Collections.Generic.KeyValuePair<string, object>[] p1);
}

/// <summary>
/// Every builder step returns IPathBuilder3, so moves, lines, curves, arcs and pies can be chained
/// in one expression.
/// </summary>
internal interface IPathBuilder3 : IOptionsBuilder
{
    IPathBuilder3 MoveTo(IImageDataConverter p0);
    IPathBuilder3 LineTo(IImageDataConverter p0);
    IPathBuilder3 MoveToModel(IContainerModel p0);
    IPathBuilder3 LineToModel(IContainerModel p0);
    IPathBuilder3 CurveTo(double p0, double p1, double p2);
    IPathBuilder3 CurveBy(double p0, double p1, double p2);
    IPathBuilder3 ArcTo(double p0);
    IPathBuilder3 ArcBy(double p0);
    IPathBuilder3 AddArc(double p0, double p1, double p2, double p3);
    IPathBuilder3 AddPie(double p0, double p1, double p2, double p3);
}

internal interface IPageContent2
{
    xpv[] GetElements();
    DraneZo.Text.Font[] GetFonts();
}

/// <summary>
/// foreach over this interface yields KeyValuePair&lt;string, IPdfElement&gt; through the inherited
/// enumerators. GetEnumerator2 is a separate member that returns an IAnnotationRecord.
/// </summary>
internal interface IPageCollection2 : IDataDictionary, IPdfElement, IDrawableNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable
{
    ITextNode GetPage();
    IDictionaryNode GetDictionary();
    IPageCollection2 GetNext();
    IPageCollection2 GetPrevious();
    IAnnotationRecord GetEnumerator2();
    INumericList GetSize();
}

[ElementMarker]
[ElementName("DOMRectList")]
internal interface IDomRectList
{
    /// <summary>
    /// The length and item names match the DOM DOMRectList interface, and the index is a uint, so
    /// it is never negative.
    /// </summary>
    [ElementName("length")]
    uint Length { get; }

    [ElementName("item")]
    IDomRect GetItem(uint p0);
}

internal delegate void VoidHandler();

internal interface IPageLayout
{
    ynd GetLayout();
    ixg GetColumns();
    /// <summary>
    /// GetBlocks returns a List, which callers can modify unless an implementation hands out a
    /// copy.
    /// </summary>
    System.Collections.Generic.List<whl> GetBlocks();
    ParentRef GetOptions();
    vyu GetMargins();
    int GetIndex();
}

internal interface ISerializer2
{
    void Serialize(System.IO.TextWriter p0, object p1);
    /// <summary>
    /// Unlike the other overloads, this one returns the serialized text as a string instead of
    /// writing it to a TextWriter or IVisitorSink.
    /// </summary>
    string Serialize(object p0);
    void Serialize(System.IO.TextWriter p0, object p1, System.Type p2);
    void Serialize(IVisitorSink p0, object p1);
    void Serialize(IVisitorSink p0, object p1, System.Type p2);
}

internal interface IMarkupParser
{
    /// <summary>
    /// Every implementation must assign all three out values on every return path, whether it
    /// returns true or false.
    /// </summary>
    bool TryParse(DraneZo.Text.MarkupParagraph p0, out int p1, out double p2, out DraneZo.Text.FontStyles p3);
}

internal interface IFormatResolver
{
    zkd Resolve(psh p0);
}

internal interface IPrinter2
{
    void Print(yse p0);
}

/// <summary>
/// The class constraint limits T0 to reference types.
/// </summary>
internal interface ICountedStore<T0> where T0 : class
{
    int GetCount();
    void SetCount(int p0);
    void Clear();
}

/// <summary>
/// Each ElementName string matches a member name of the DOM XPathResult interface. IterateNext is a
/// method rather than a property, while SnapshotItem takes an int position.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[nic]
[ExtensionKind(ElementKind.tYdVriP1ADUeo35lQ4M7rw)]
internal interface IXPathResult
{
    [ElementName("resultType")]
    mgu ResultType { get; }

    [ElementName("numberValue")]
    double NumberValue { get; }

    [ElementName("stringValue")]
    string StringValue { get; }

    [ElementName("booleanValue")]
    bool BooleanValue { get; }

    [ElementName("singleNodeValue")]
    [yuu]
    lvq SingleNodeValue { get; }

    [ElementName("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [ElementName("snapshotLength")]
    int SnapshotLength { get; }

    [ElementName("iterateNext")]
    lvq IterateNext();

    [ElementName("snapshotItem")]
    [yuu]
    lvq SnapshotItem(int p0);
}

internal interface IFlushable3
{
    void Flush();
}

internal interface IPageRenderer2
{
    jjm Render(ITextStyle p0, DraneZo.Page p1);
}

/// <summary>
/// SetBounds takes four ints and SetRect takes three, so the two calls are not interchangeable.
/// </summary>
internal interface IRectangleSink : ydn
{
    void SetBounds(int p0, int p1, int p2, int p3);
    void SetRect(int p0, int p1, int p2);
}

internal interface INamed2
{
    string GetName();
}

/// <summary>
/// Var = 0, Let = 1, Const = 2, matching the three JavaScript declaration keywords.
/// </summary>
internal enum DeclarationKind
{
    Var,
    Let,
    Const
}

internal interface IScopeNode : IOptionsBuilder
{
    IResourceMap GetScope2();
    IPdfElement GetParent();
    System.Collections.Generic.List<IDocumentStream> GetChildren();
    void SetParent(IPdfElement p0);
    void SetScope(IResourceMap p0);
}

internal interface IFormNode : xpv, INodeContainer, IPdfElement, IDrawableNode
{
    IResourceSource2 GetField();
    INumericValue2 GetStyle3();
    IValueList GetValue2();
    IValueList GetDefault();
    IValueList GetAction();
    upk GetBorder();
    void SetBorder(upk p0);
    IElementNode GetColor();
    void SetColor(IElementNode p0);
    tzc GetFlags();
}

/// <summary>
/// ReadInto fills an array the caller supplies, and ReadPair returns a byte while reporting two
/// ints through out parameters. The reader is IDisposable.
/// </summary>
internal interface IStreamReader3 : System.IDisposable
{
    int GetWidth();
    int GetHeight();
    IImageDataConverter GetBox();
    void ReadInto(ushort[] p0);
    byte ReadPair(out int p0, out int p1);
    void Advance();
    void Rewind();
    void Skip();
    bool IsAtEnd();
}

internal interface IRunnable
{
    void Start();
    void Stop();
}

internal interface IKeyFormatter<T0> : aadb
{
    string Format(T0 p0, FilterContext p1);
}

/// <summary>
/// The predicate receives two longs and a string and returns a bool.
/// </summary>
internal delegate bool LongStringPredicate(long p0, long p1, string p2);

internal interface ITextSplitter
{
    string GetText();
    char Replace(char p0);
    string[] Split();
    char[] ToCharArray();
}

internal interface ILinkedComparer
{
    IRangeList Compare(IMetadata2 p0, IMetadata2 p1);
    /// <summary>
    /// Taking LinkedListNode arguments gives an implementation each item's Previous and Next
    /// neighbors as well as its Value.
    /// </summary>
    IRangeList Compare(System.Collections.Generic.LinkedListNode<IMetadata2> p0, System.Collections.Generic.LinkedListNode<IMetadata2> p1);
}

internal interface IResourceScope2 : IDrawableNode, System.IDisposable
{
    jxp GetResource();
}

/// <summary>
/// The 96 members take implicit positions 0 to 95, so, for example, PaletteDepth is 0, PenWidth is
/// 47 and CharBoldValue is 95. Inserting or reordering members shifts every later number.
/// </summary>
internal enum PrinterCommand
{
    PaletteDepth,
    ColorSpace,
    NullBrush,
    NullPen,
    PaletteData,
    PatternSelectID,
    GrayLevel,
    RGBColor,
    PatternOrigin,
    NewDestinationSize,
    PrimaryArray,
    PrimaryDepth,
    AllObjectTypes,
    TextObjects,
    VectorObjects,
    RasterObjects,
    DeviceMatrix,
    DitherMatrixDataType,
    DitherOrigin,
    MediaDestination,
    MediaSize,
    MediaSource,
    MediaType,
    Orientation,
    PageAngle,
    PageOrigin,
    PageScale,
    ROP3,
    TxMode,
    CustomMediaSize,
    CustomMediaSizeUnits,
    PageCopies,
    DitherMatrixSize,
    DitherMatrixDepth,
    SimplexPageMode,
    DuplexPageMode,
    DuplexPageSide,
    ArcDirection,
    BoundingBox,
    DashOffset,
    EllipseDimension,
    EndPoint,
    FillMode,
    LineCapStyle,
    LineJoinStyle,
    MiterLength,
    LineDashStyle,
    PenWidth,
    Point,
    NumberOfPoints,
    SolidLine,
    StartPoint,
    PointType,
    ControlPoint1,
    ControlPoint2,
    ClipRegion,
    ClipMode,
    ColorDepth,
    BlockHeight,
    ColorMapping,
    CompressMode,
    DestinationBox,
    DestinationSize,
    PatternPersistence,
    PatternDefineID,
    SourceHeight,
    SourceWidth,
    StartLine,
    PadBytesMultiple,
    BlockByteLength,
    NumberOfScanLines,
    ColorTreatment,
    CommentData,
    DataOrg,
    Measure,
    SourceType,
    UnitsPerMeasure,
    StreamName,
    StreamDataLength,
    ErrorReport,
    CharAngle,
    CharCode,
    CharDataSize,
    CharScale,
    CharShear,
    CharSize,
    FontHeaderLength,
    FontName,
    FontFormat,
    SymbolSet,
    TextData,
    CharSubModeArray,
    WritingMode,
    XSpacingData,
    YSpacingData,
    CharBoldValue
}

/// <summary>
/// None = 0, Small = 1, All = 2, so a default value means None.
/// </summary>
internal enum ExpansionLevel
{
    None,
    Small,
    All
}

internal interface IConstructorResolver
{
    /// <summary>
    /// Resolve picks a ConstructorInfo from a type and an object array.
    /// </summary>
    System.Reflection.ConstructorInfo Resolve(System.Type p0, object[] p1);
}

internal interface IXmlReader
{
    void Read();
    void Reset();
    void ReadElement(System.Xml.XmlTextReader p0);
    void ReadAll(System.Xml.XmlTextReader p0);
    void ReadFile(string p0);
}

internal interface IReportBuilder
{
    void Build(System.Collections.Generic.List<qfd> p0, loy p1);
    void Add(kcu p0);
    void Finish();
    void Reset();
}

internal interface IFinishable
{
    void Finish();
}

[ExtensionKind(ElementKind.HD4YTbvh4tTcEr1m_kqFcA)]
internal interface IGlyphMapper
{
    /// <summary>
    /// All three overloads return the same dab result and differ only in where the input comes
    /// from: an IStreamFactory, a string or a Stream.
    /// </summary>
    dab<zmw.zmx, qcf> Map(qcf p0, IStreamFactory p1);
    dab<zmw.zmx, qcf> Map(qcf p0, string p1);
    dab<zmw.zmx, qcf> Map(qcf p0, System.IO.Stream p1);
}

internal interface IStreamSaver
{
    void Save(System.IO.Stream p0);
    void Save(string p0);
    void Save(System.IO.Stream p0, qfh p1);
}

internal interface IBrushApplier
{
    void Apply(ysf p0, IPointSource p1, utv p2);
    IBrushApplier Clone();
}

/// <summary>
/// Keyed lookup and positional access are combined here: Insert and RemoveAt work by position,
/// while the inherited IDictionary members work by key.
/// </summary>
internal interface IIndexedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName gives this positional indexer the compiled name Entry for reflection and other
    /// languages.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    System.Collections.Generic.KeyValuePair<T0, T1> this[int p0] { get; set; }

    void Insert(int p0, T0 p1, T1 p2);
    void RemoveAt(int p0);
}

/// <summary>
/// Both reader and writer come from one object that is also IDisposable.
/// </summary>
internal interface IDisposableStream : xoe, wsx, System.IDisposable
{
    zmg GetReader();
    zmg GetWriter();
}

internal interface IIndexedSource2
{
    JoiningType GetItem(int p0);
}
