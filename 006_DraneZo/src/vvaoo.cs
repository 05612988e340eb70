/*
 * Declares internal interfaces, enumerations, delegates, an abstract stream filter, a tokenizer
 * base and two small field holders, used for node trees, styling, drawing, streams, logging and
 * object resolution. No method bodies appear here, so the only rules these types fix are call
 * shapes, overload sets and enum numbering. Several signatures link types to one another:
 * IStructureBuilder.CreateNode returns an hyf that its fragment, cell and style factories accept,
 * and IObjectResolver receives another resolver. One enum is a bit-flag set, and one enum starts
 * at 1 instead of 0.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DraneZo;

/// <summary>
/// Inherits enumeration over string-keyed IPdfObject pairs, so an implementer can be walked in a
/// foreach as key/value entries while also answering the typed getters; listing the non-generic
/// IEnumerable is redundant, because IEnumerable&lt;T&gt; already inherits it.
/// </summary>
internal interface INodeTree3 : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INumericValue GetSchema();
    INumericValue GetRootNode();
    INumericValue GetParentNode();
    INumericValue GetChildNodes();
    IObjectList GetNodeText();
    INamedValue GetNodeKind();
    IToggleable3 GetNodeValue();
    INumericValue GetSourceNode();
    IObjectList GetNodeName();
    IMatrixData GetNodeAttributes();
    /// <summary>
    /// Getters typed IPdfObject hand back only the base object contract, so a caller needing a
    /// narrower type has to test or cast the result.
    /// </summary>
    IPdfObject GetFirstAttribute();
    IMatrixData GetNodeMatrix();
    IPdfObject GetFirstChild();
    IPdfObject GetPreviousSibling();
    IPdfObject GetNextSibling();
    IPdfObject GetLastChild();
    INumericValue GetNamespace();
    INumericValue GetPrefix();
    IToggleable3 GetHasChildren();
    IPdfObject GetOwnerDocument();
    IPdfObject GetContainer();
    INumericValue GetBaseUri();
    INumericValue GetLocalName();
    IToggleable3 GetInnerText();
    IToggleable3 GetOuterText();
    /// <summary>
    /// Takes no arguments and returns nothing, so it can only change the implementer's own state.
    /// </summary>
    void Normalize();
}

internal interface ISectionList
{
    /// <summary>
    /// Returns a mutable List&lt;T&gt;, so a caller can add or remove entries directly without
    /// going through AddItem, unless the implementer returns a copy.
    /// </summary>
    List<IResultProvider> GetItems();

    void AddItem(IResultProvider p0);
}

internal interface IExpressionOperator
{
    /// <summary>
    /// Builds a tnd from two operands, while Apply takes three and returns void, so any outcome of
    /// Apply shows up only through its arguments or the implementer's state.
    /// </summary>
    tnd Evaluate(tnd p0, tnd p1);

    void Apply(tnd p0, tnd p1, tnd p2);
}

/// <summary>
/// Members take the implicit values 0, 1 and 2, so default(SelectionScope) and uninitialised fields
/// read as None.
/// </summary>
internal enum SelectionScope
{
    None,
    Small,
    All,
}

internal interface IOwnedValueStore
{
    /// <summary>
    /// Keys and values are typed object, so value-type arguments are boxed on each call, and
    /// callers must cast what GetValue returns.
    /// </summary>
    object GetValue(object p0);

    void SetValue(object p0, object p1);

    IDefaultsProvider GetOwner();

    void SetOwner(IDefaultsProvider p0);
}

/// <summary>
/// Values are distinct powers of two, so they combine bitwise: Bold | Underline = 1 | 4 = 5. Test a
/// flag with (value &amp; Bold) != 0, because HasFlag(Regular) is true for every value, Regular
/// being 0. Without [Flags], ToString on 5 prints "5", not the member names.
/// </summary>
internal enum FontStyles2
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}

internal interface ILengthProvider2 : INodeFilter
{
    long GetLength();
}

/// <summary>
/// Extends IDisposable, so an instance can sit in a using block, which disposes it even when a
/// write throws.
/// </summary>
internal interface IBinaryBufferWriter : IDisposable
{
    void Write(byte[] p0);

    void Write(ushort[] p0);

    /// <summary>
    /// The second parameter is out, so every implementation must assign it before returning
    /// normally.
    /// </summary>
    void Read(byte[] p0, out int p1);

    void Flush();

    /// <summary>
    /// Takes an int, so positions above int.MaxValue (2,147,483,647) cannot be reached through this
    /// call, although ILengthProvider2.GetLength reports a long.
    /// </summary>
    void Seek(int p0);

    bool CanRead();

    bool CanWrite();
}

internal interface IPdfDocumentExporter
{
    /// <summary>
    /// Export and Import take the same three parameters, so a caller can switch direction without
    /// rebuilding its arguments.
    /// </summary>
    void Export(Document p0, ndw p1, string p2);

    void Import(Document p0, ndw p1, string p2);
}

internal interface IShapeFactory3
{
    /// <summary>
    /// Six doubles plus a callback that maps a string to a Color; the caller supplies the colour
    /// lookup, so a shape built by this factory carries no knowledge of how colour names resolve.
    /// </summary>
    ucm CreateShape(double p0, double p1, double p2, double p3, double p4, double p5, Func<string, Color> p6);
}

internal interface IXmlNodeValidator
{
    System.Xml.XmlNode GetNode();

    void SetNode(System.Xml.XmlNode p0);

    bool IsValid(System.Xml.XmlNode p0);
}

internal interface IStyledContainer
{
    /// <summary>
    /// IndexerName changes the indexer's metadata name from the default Item to StyleValue; C#
    /// callers still use bracket syntax, and only reflection or other languages see the new name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("StyleValue")]
    object this[string p0]
    {
        get;
        set;
    }

    hpl GetStyle();

    void SetStyle(hpl p0);

    ResourceScope GetTextSettings();

    ghc GetLayoutInfo();

    vfl GetStyleSet();

    void SetStyleSet(vfl p0);

    twu GetResources();
}

internal interface IRangeState
{
    bool IsReadOnly();

    bool IsComplete();

    IDictionaryNode GetContainer();

    /// <summary>
    /// May return null, so read HasValue before Value; reading Value on an empty
    /// Nullable&lt;int&gt; throws InvalidOperationException.
    /// </summary>
    Nullable<int> GetIndex();
}

internal interface IElementConverter
{
    ahw Convert(fhb p0);
}

/// <summary>
/// Delegate that takes a name, one tnd and an array of tnd, and yields a tnd; a null array argument
/// is allowed by the signature, so callees must be prepared for it.
/// </summary>
internal delegate tnd ValueFunction(string p0, tnd p1, tnd[] p2);

internal interface IResourceProvider4
{
    ILogWriter GetLogWriter();
}

internal interface IMeasureParser
{
    double ParseMeasure(string p0);
}

internal interface IDirtyState
{
    bool IsDirty();
}

internal interface IElementFactory2
{
    /// <summary>
    /// The eight overloads form a grid: the first argument is always byb, the second is one of mam,
    /// zlm, laq or cyu, and the third is either a string or an IStreamOpener2. A literal null as
    /// the third argument is ambiguous between string and IStreamOpener2 and will not compile
    /// without a cast.
    /// </summary>
    jzn Create(byb p0, mam p1, string p2);
    jzn Create(byb p0, mam p1, IStreamOpener2 p2);
    jzn Create(byb p0, zlm p1, string p2);
    jzn Create(byb p0, zlm p1, IStreamOpener2 p2);
    jzn Create(byb p0, laq p1, string p2);
    jzn Create(byb p0, laq p1, IStreamOpener2 p2);
    jzn Create(byb p0, cyu p1, string p2);
    jzn Create(byb p0, cyu p1, IStreamOpener2 p2);
}

internal interface IElementBuilder
{
    /// <summary>
    /// The seven overloads returning jzn each end with a string; the seven returning upi&lt;kev&gt;
    /// repeat the same leading parameters without that trailing string. For example, (kev, tha,
    /// xwi, string) pairs with (kev, tha, xwi).
    /// </summary>
    jzn Build(kev p0, tha p1, xwi p2, string p3);
    jzn Build(ResourceContext p0, tha p1, xwi p2, string p3);
    jzn Build(ResourceContext p0, afq p1, tha p2, xwi p3, string p4);
    jzn Build(string p0, tha p1, xwi p2, string p3);
    jzn Build(string p0, afq p1, tha p2, xwi p3, string p4);
    jzn Build(string p0, string p1, tha p2, xwi p3, string p4);
    jzn Build(string p0, string p1, afq p2, tha p3, xwi p4, string p5);
    upi<kev> Build(kev p0, tha p1, xwi p2);
    upi<kev> Build(ResourceContext p0, tha p1, xwi p2);
    upi<kev> Build(ResourceContext p0, afq p1, tha p2, xwi p3);
    upi<kev> Build(string p0, tha p1, xwi p2);
    upi<kev> Build(string p0, afq p1, tha p2, xwi p3);
    upi<kev> Build(string p0, string p1, tha p2, xwi p3);
    upi<kev> Build(string p0, string p1, afq p2, tha p3, xwi p4);
}

internal interface IResourceLookup2
{
    ymj Lookup(string p0);
}

/// <summary>
/// Values run contiguously from 0 to 6, so the default is HOLLOW, not EMPTY, which is 4.
/// </summary>
internal enum FillStyle2
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}

internal interface IContainerFactory<T0>
{
    IOptionalValue<T0> CreateContainer();
}

internal interface IAnnotationSet
{
    bool IsEmpty();
    string[] GetNames();
    /// <summary>
    /// Writes results into a caller-owned List&lt;nxh&gt; instead of returning one, so the caller
    /// decides allocation and reuse of the list.
    /// </summary>
    void Collect(string p0, List<nxh> p1);
}

internal interface IChildCollection
{
    IList<IPdfObject> GetChildren();
    ColorSpaceKind GetContent();
}

/// <summary>
/// Being a struct, assignment copies both fields, but Separators is an array reference, so copies
/// share the same array elements. default(DelimiterSet) holds '\0' and a null array.
/// </summary>
internal struct DelimiterSet
{
    public char Separator;
    public char[] Separators;
}

/// <summary>
/// Implicit values run from 0 (NormalVertical) to 6 (ContinuousVertical), so NormalVertical is the
/// default.
/// </summary>
internal enum VerticalPosition
{
    NormalVertical,
    Top,
    Cap,
    Half,
    Base,
    Bottom,
    ContinuousVertical,
}

internal interface IRenderSource
{
    psx GetRenderer();
}

/// <summary>
/// ComVisible(true) marks the interface for COM exposure; it also inherits IDisposable, so holders
/// must dispose it.
/// </summary>
[ComVisible(true), Provider(ProviderKind.ComInterface)]
internal interface IColorSource : IResourceHandle, IDisposable
{
    Color GetColor();
}

internal interface ILayoutFactory
{
    ctf CreateLayout(jgd p0);
}

internal interface IInterpolator
{
    double Interpolate(double p0, double p1, double p2);
}

/// <summary>
/// Sealed class with one public field that stays null until assigned; passing the payload shares
/// the same byte array, so writes through any reference are seen by all holders.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] Data;
}

internal interface IObjectSerializer2
{
    void Serialize(tbd p0, Type p1, TypeFactory p2);
    void Register(IEventSink p0, TypeHandler p1);
}

/// <summary>
/// Offers two add/remove pairs for IValueConverter (Add/Remove and Attach/Detach) next to a
/// formatter that takes two ints.
/// </summary>
internal interface ITextFormatter3
{
    void Add(IValueConverter p0);

    void Remove(IValueConverter p0);

    void Attach(IValueConverter p0);

    void Detach(IValueConverter p0);

    string FormatOffset(int p0, int p1);
}

/// <summary>
/// Starts at 1, so default(FillMode) is 0, which matches no named member; uninitialised fields must
/// be set before being compared against Alternate or Winding.
/// </summary>
internal enum FillMode
{
    Alternate = 1,
    Winding = 2,
}

internal interface IGeometryFactory
{
    gxx CreatePath(jgd p0);

    mef CreateGeometry(jgd p0);
}

internal interface IGraphicsContext2
{
    vyy GetTransform();

    void SetTransform(vyy p0);

    bool IsCurrentPathEmpty();

    /// <summary>
    /// Returns object, so callers must cast to whatever native type the implementer wraps.
    /// </summary>
    object GetNativeContext();

    /// <summary>
    /// The target is another IGraphicsContext2, while the second argument is the separate
    /// IGraphicsContext interface, the same type SetBrush takes.
    /// </summary>
    void CopyTo(IGraphicsContext2 p0, IGraphicsContext p1);

    void SaveState();

    /// <summary>
    /// SaveState and RestoreState take no arguments, so any saved state has to be kept inside the
    /// implementer.
    /// </summary>
    void RestoreState();

    void SetBrush(IGraphicsContext p0);

    void DrawRectangle(float p0, float p1, float p2, float p3);

    void DrawCurve(float p0, float p1, float p2, float p3, float p4, float p5);

    void DrawArc(float p0, float p1, float p2, float p3, float p4);

    void DrawLine(float p0, float p1, float p2, float p3);

    void DrawEllipse(float p0, float p1, float p2, float p3, float p4);

    /// <summary>
    /// Differs from the five-float overload only by a trailing bool; DrawBezier has the same split
    /// between seven floats and seven floats plus a bool.
    /// </summary>
    void DrawEllipse(float p0, float p1, float p2, float p3, float p4, bool p5);

    void DrawBezier(float p0, float p1, float p2, float p3, float p4, float p5, float p6);

    void DrawBezier(float p0, float p1, float p2, float p3, float p4, float p5, float p6, bool p7);
}

internal interface ISegmentVisitor
{
    void Visit(pzs p0);
}

/// <summary>
/// Both members are abstract, so every concrete subclass must implement Wrap and Process; elc is
/// applied to each.
/// </summary>
internal abstract class StreamFilter
{
    /// <summary>
    /// Receives a Stream and returns a Stream, so a subclass can return the input itself or a
    /// wrapper around it.
    /// </summary>
    [elc(true)]
    internal abstract System.IO.Stream Wrap(System.IO.Stream p0);

    [elc(true)]
    internal abstract void Process(elz p0);
}

/// <summary>
/// Inherits IDisposable, so each loader must be disposed; there are two LoadFromBytes overloads, a
/// whole-array form and one that also takes two ints.
/// </summary>
internal interface IImageLoader : IGraphicsSurface, System.IDisposable
{
    IRectangleBox CreateBox(RectangleF p0, float p1, bool p2, IBorderStyle[] p3, WrapMode p4);

    IColorPattern LoadFromBytes(byte[] p0);

    IColorPattern LoadFromBytes(byte[] p0, int p1, int p2);

    IColorPattern LoadFromStream(System.IO.Stream p0);

    IColorPattern LoadFromSource(IPdfPage p0);

    IColorPattern CreateBitmap(int p0, int p1);

    IBitmapSource DecodeImage(byte[] p0);

    /// <summary>
    /// Takes object, so any argument type compiles and the implementer has to check the runtime
    /// type.
    /// </summary>
    PointF[] GetPoints(object p0);
}

internal interface IStreamCursor
{
    System.IO.Stream GetStream();

    int GetPosition();

    void Rewind();

    void Release();
}

/// <summary>
/// abstract override re-declares members that upv already marks virtual, abstract or override,
/// forcing every concrete subclass to provide ResolveIndex and ProcessItem again.
/// </summary>
internal abstract class TokenizerBase : upv
{
    public abstract override int ResolveIndex(string p0);
    public abstract override void ProcessItem(IGraphicsState3 p0);
}

/// <summary>
/// ICloneable.Clone returns object, so a copy obtained through this interface must be cast back
/// before GetValue is usable with its T0 type.
/// </summary>
internal interface IValueHolder2<T0> : ICloneable
{
    T0 GetValue();
}

internal interface IElementCollection2
{
    List<ILinkedNode> GetItems();

    void AddItem(ILinkedNode p0);

    void RemoveItem(ILinkedNode p0);

    void Subscribe(IEventSink3 p0);
}

/// <summary>
/// Has the same shape as System.Action&lt;T&gt;, but the two delegate types do not convert to each
/// other; an Action&lt;T&gt; has to be wrapped, for example with new
/// ActionCallback&lt;T&gt;(action.Invoke).
/// </summary>
internal delegate void ActionCallback<T0>(T0 p0);

internal abstract class TextSource : rwm
{
    internal abstract string GetText();
}

/// <summary>
/// Overload resolution picks by the argument's static type: a FileNotFoundException argument
/// selects the first Log rather than the Exception overload. Log2 has the same parameter list as
/// Log(object, string), so it needs its own name. A literal null second argument is ambiguous among
/// Log(object, string), Log(object, Exception) and Log(object, IVersionInfo).
/// </summary>
internal interface ILogSink3 : qhe
{
    void Log(object p0, string p1, System.IO.FileNotFoundException p2, IVersionInfo p3);

    void LogFailure(object p0, string p1, Exception p2, IVersionInfo p3);

    void LogIOError(object p0, string p1, System.IO.IOException p2, IVersionInfo p3);

    void Log(object p0, Exception p1);

    void Log(object p0, string p1, Exception p2, IVersionInfo p3);

    void Log(object p0, IVersionInfo p1);

    void Log(object p0, System.Xml.XmlDocument p1, string p2, Exception p3);

    void Log(object p0, System.Xml.XmlDocument p1, string p2);

    void Log2(object p0, string p1);

    void Log(object p0);

    void Log(object p0, string p1);
}

internal interface IStructureBuilder
{
    /// <summary>
    /// Fills a caller-supplied List&lt;IOutlineNode&gt; rather than returning one.
    /// </summary>
    void Populate(eex p0, List<IOutlineNode> p1);

    IOutlineNode GetItem(eex p0);

    /// <summary>
    /// The hyf returned here has the type CreateFragment, CreateCell and both CreateStyle overloads
    /// take first, so one node can feed those later calls.
    /// </summary>
    hyf CreateNode(aaga p0, cxe p1);

    uup CreateElement(aaga p0, vrv p1);

    xpp CreateFragment(hyf p0, mza p1);

    hwv CreateCell(hyf p0, fqe p1);

    aapd CreateStyle(hyf p0, dyo p1, kcj p2);

    /// <summary>
    /// Differs from the previous CreateStyle only by its third argument, ytg instead of kcj.
    /// </summary>
    aapd CreateStyle(hyf p0, dyo p1, ytg p2);
}

/// <summary>
/// Explicit values run contiguously from X = 0 to LineHeightCorrection = 42, 43 members, so
/// (int)value always indexes an array of length 43 for any named member.
/// </summary>
internal enum StyleProperty
{
    X = 0,
    Y = 1,
    LeftMargin = 2,
    FirstLineLeftMargin = 3,
    RightMargin = 4,
    TopMargin = 5,
    BottomMargin = 6,
    Width = 7,
    Height = 8,
    FontFace = 9,
    FontSize = 10,
    FontStyle = 11,
    HorizontalAlignment = 12,
    VerticalAlignment = 13,
    LineInterval = 14,
    TabPosition = 15,
    ListNumberPosition = 16,
    ListTextPosition = 17,
    ListLevel = 18,
    ListStartAt = 19,
    ListStyleName = 20,
    ListNumberFormat = 21,
    Color = 22,
    CellSpacing = 23,
    Font = 24,
    ZId = 25,
    TabsPositions = 26,
    FirstLineHeight = 27,
    Superscript = 28,
    WordSpacing = 29,
    LetterSpacing = 30,
    ElementID = 31,
    Invisible = 32,
    YScale = 33,
    LayerId = 34,
    LayerAngle = 35,
    OverflowHeight = 36,
    ShiftY = 37,
    CorrectionY = 38,
    BaseLine = 39,
    Highlight = 40,
    Right = 41,
    LineHeightCorrection = 42,
}

/// <summary>
/// Any is 0 and therefore the default.
/// </summary>
internal enum LayoutMode
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal interface IObjectResolver
{
    /// <summary>
    /// The last parameter is another IObjectResolver, so an implementer can hand part of the work
    /// to a second resolver, or to itself.
    /// </summary>
    object Resolve(tbd p0, Type p1, xtc p2, IObjectResolver p3);
}

internal interface ITextMetrics3
{
    char GetSymbol();
    pkl GetStyle();
    wpy GetBrush();
    double GetScale();
    int GetLine();
    int GetColumn();
}

internal interface IScoreCalculator
{
    int ComputeScore(int p0, cfq p1);
}

internal interface IInitializable2
{
    void Initialize();
}

/// <summary>
/// Every property is a read/write string tagged with a camelCase SerialName; all property names
/// carry a trailing 2 except CssFloat.
/// </summary>
[ComVisible(true), Exclude, yov, Provider(ProviderKind.ComInterface)]
internal interface ICssStyleDeclaration
{
    [SerialName("azimuth")]
    string Azimuth2 {
        get;
        set;
    }

    [SerialName("background")]
    string Background2 {
        get;
        set;
    }

    [SerialName("backgroundAttachment")]
    string BackgroundAttachment2 {
        get;
        set;
    }

    [SerialName("backgroundColor")]
    string BackgroundColor2 {
        get;
        set;
    }

    [SerialName("backgroundImage")]
    string BackgroundImage2 {
        get;
        set;
    }

    [SerialName("backgroundPosition")]
    string BackgroundPosition2 {
        get;
        set;
    }

    [SerialName("backgroundRepeat")]
    string BackgroundRepeat2 {
        get;
        set;
    }

    [SerialName("border")]
    string Border2 {
        get;
        set;
    }

    [SerialName("borderCollapse")]
    string BorderCollapse2 {
        get;
        set;
    }

    [SerialName("borderColor")]
    string BorderColor2 {
        get;
        set;
    }

    [SerialName("borderSpacing")]
    string BorderSpacing2 {
        get;
        set;
    }

    [SerialName("borderStyle")]
    string BorderStyle2 {
        get;
        set;
    }

    [SerialName("borderTop")]
    string BorderTop2 {
        get;
        set;
    }

    [SerialName("borderRight")]
    string BorderRight2 {
        get;
        set;
    }

    [SerialName("borderBottom")]
    string BorderBottom2 {
        get;
        set;
    }

    [SerialName("borderLeft")]
    string BorderLeft2 {
        get;
        set;
    }

    [SerialName("borderTopColor")]
    string BorderTopColor2 {
        get;
        set;
    }

    [SerialName("borderRightColor")]
    string BorderRightColor2 {
        get;
        set;
    }

    [SerialName("borderBottomColor")]
    string BorderBottomColor2 {
        get;
        set;
    }

    [SerialName("borderLeftColor")]
    string BorderLeftColor2 {
        get;
        set;
    }

    [SerialName("borderTopStyle")]
    string BorderTopStyle2 {
        get;
        set;
    }

    [SerialName("borderRightStyle")]
    string BorderRightStyle2 {
        get;
        set;
    }

    [SerialName("borderBottomStyle")]
    string BorderBottomStyle2 {
        get;
        set;
    }

    [SerialName("borderLeftStyle")]
    string BorderLeftStyle2 {
        get;
        set;
    }

    [SerialName("borderTopWidth")]
    string BorderTopWidth2 {
        get;
        set;
    }

    [SerialName("borderRightWidth")]
    string BorderRightWidth2 {
        get;
        set;
    }

    [SerialName("borderBottomWidth")]
    string BorderBottomWidth2 {
        get;
        set;
    }

    [SerialName("borderLeftWidth")]
    string BorderLeftWidth2 {
        get;
        set;
    }

    [SerialName("borderWidth")]
    string BorderWidth2 {
        get;
        set;
    }

    [SerialName("bottom")]
    string Bottom2 {
        get;
        set;
    }

    [SerialName("captionSide")]
    string CaptionSide2 {
        get;
        set;
    }

    [SerialName("clear")]
    string Clear2 {
        get;
        set;
    }

    [SerialName("clip")]
    string Clip2 {
        get;
        set;
    }

    [SerialName("color")]
    string Color2 {
        get;
        set;
    }

    [SerialName("content")]
    string Content2 {
        get;
        set;
    }

    [SerialName("counterIncrement")]
    string CounterIncrement2 {
        get;
        set;
    }

    [SerialName("counterReset")]
    string CounterReset2 {
        get;
        set;
    }

    [SerialName("cue")]
    string Cue2 {
        get;
        set;
    }

    [SerialName("cueAfter")]
    string CueAfter2 {
        get;
        set;
    }

    [SerialName("cueBefore")]
    string CueBefore2 {
        get;
        set;
    }

    [SerialName("cursor")]
    string Cursor2 {
        get;
        set;
    }

    [SerialName("direction")]
    string Direction2 {
        get;
        set;
    }

    [SerialName("display")]
    string Display2 {
        get;
        set;
    }

    [SerialName("elevation")]
    string Elevation2 {
        get;
        set;
    }

    [SerialName("emptyCells")]
    string EmptyCells2 {
        get;
        set;
    }

    /// <summary>
    /// Uses the name cssFloat, which the CSS Object Model gives the float property because float is
    /// a reserved word in scripts.
    /// </summary>
    [SerialName("cssFloat")]
    string CssFloat {
        get;
        set;
    }

    [SerialName("font")]
    string Font2 {
        get;
        set;
    }

    [SerialName("fontFamily")]
    string FontFamily2 {
        get;
        set;
    }

    [SerialName("fontSize")]
    string FontSize2 {
        get;
        set;
    }

    [SerialName("fontSizeAdjust")]
    string FontSizeAdjust2 {
        get;
        set;
    }

    [SerialName("fontStretch")]
    string FontStretch2 {
        get;
        set;
    }

    [SerialName("fontStyle")]
    string FontStyle2 {
        get;
        set;
    }

    [SerialName("fontVariant")]
    string FontVariant2 {
        get;
        set;
    }

    [SerialName("fontWeight")]
    string FontWeight2 {
        get;
        set;
    }

    [SerialName("height")]
    string Height2 {
        get;
        set;
    }

    [SerialName("left")]
    string Left2 {
        get;
        set;
    }

    [SerialName("letterSpacing")]
    string LetterSpacing2 {
        get;
        set;
    }

    [SerialName("lineHeight")]
    string LineHeight2 {
        get;
        set;
    }

    [SerialName("listStyle")]
    string ListStyle2 {
        get;
        set;
    }

    [SerialName("listStyleImage")]
    string ListStyleImage2 {
        get;
        set;
    }

    [SerialName("listStylePosition")]
    string ListStylePosition2 {
        get;
        set;
    }

    [SerialName("listStyleType")]
    string ListStyleType2 {
        get;
        set;
    }

    [SerialName("margin")]
    string Margin2 {
        get;
        set;
    }

    [SerialName("marginTop")]
    string MarginTop2 {
        get;
        set;
    }

    [SerialName("marginRight")]
    string MarginRight2 {
        get;
        set;
    }

    [SerialName("marginBottom")]
    string MarginBottom2 {
        get;
        set;
    }

    [SerialName("marginLeft")]
    string MarginLeft2 {
        get;
        set;
    }

    [SerialName("markerOffset")]
    string MarkerOffset2 {
        get;
        set;
    }

    [SerialName("marks")]
    string Marks2 {
        get;
        set;
    }

    [SerialName("maxHeight")]
    string MaxHeight2 {
        get;
        set;
    }

    [SerialName("maxWidth")]
    string MaxWidth2 {
        get;
        set;
    }

    [SerialName("minHeight")]
    string MinHeight2 {
        get;
        set;
    }

    [SerialName("minWidth")]
    string MinWidth2 {
        get;
        set;
    }

    [SerialName("orphans")]
    string Orphans2 {
        get;
        set;
    }

    [SerialName("outline")]
    string Outline2 {
        get;
        set;
    }

    [SerialName("outlineColor")]
    string OutlineColor2 {
        get;
        set;
    }

    [SerialName("outlineStyle")]
    string OutlineStyle2 {
        get;
        set;
    }

    [SerialName("outlineWidth")]
    string OutlineWidth2 {
        get;
        set;
    }

    [SerialName("overflow")]
    string Overflow2 {
        get;
        set;
    }

    [SerialName("padding")]
    string Padding2 {
        get;
        set;
    }

    [SerialName("paddingTop")]
    string PaddingTop2 {
        get;
        set;
    }

    [SerialName("paddingRight")]
    string PaddingRight2 {
        get;
        set;
    }

    [SerialName("paddingBottom")]
    string PaddingBottom2 {
        get;
        set;
    }

    [SerialName("paddingLeft")]
    string PaddingLeft2 {
        get;
        set;
    }

    [SerialName("page")]
    string Page2 {
        get;
        set;
    }

    [SerialName("pageBreakAfter")]
    string PageBreakAfter2 {
        get;
        set;
    }

    [SerialName("pageBreakBefore")]
    string PageBreakBefore2 {
        get;
        set;
    }

    [SerialName("pageBreakInside")]
    string PageBreakInside2 {
        get;
        set;
    }

    [SerialName("pause")]
    string Pause2 {
        get;
        set;
    }

    [SerialName("pauseAfter")]
    string PauseAfter2 {
        get;
        set;
    }

    [SerialName("pauseBefore")]
    string PauseBefore2 {
        get;
        set;
    }

    [SerialName("pitch")]
    string Pitch2 {
        get;
        set;
    }

    [SerialName("pitchRange")]
    string PitchRange2 {
        get;
        set;
    }

    [SerialName("playDuring")]
    string PlayDuring2 {
        get;
        set;
    }

    [SerialName("position")]
    string Position2 {
        get;
        set;
    }

    [SerialName("quotes")]
    string Quotes2 {
        get;
        set;
    }

    [SerialName("richness")]
    string Richness2 {
        get;
        set;
    }

    [SerialName("right")]
    string Right2 {
        get;
        set;
    }

    [SerialName("size")]
    string Size2 {
        get;
        set;
    }

    [SerialName("speak")]
    string Speak2 {
        get;
        set;
    }

    [SerialName("speakHeader")]
    string SpeakHeader2 {
        get;
        set;
    }

    [SerialName("speakNumeral")]
    string SpeakNumeral2 {
        get;
        set;
    }

    [SerialName("speakPunctuation")]
    string SpeakPunctuation2 {
        get;
        set;
    }

    [SerialName("speechRate")]
    string SpeechRate2 {
        get;
        set;
    }

    [SerialName("stress")]
    string Stress2 {
        get;
        set;
    }

    [SerialName("tableLayout")]
    string TableLayout2 {
        get;
        set;
    }

    [SerialName("textAlign")]
    string TextAlign2 {
        get;
        set;
    }

    [SerialName("textDecoration")]
    string TextDecoration2 {
        get;
        set;
    }

    [SerialName("textIndent")]
    string TextIndent2 {
        get;
        set;
    }

    [SerialName("textShadow")]
    string TextShadow2 {
        get;
        set;
    }

    [SerialName("textTransform")]
    string TextTransform2 {
        get;
        set;
    }

    [SerialName("top")]
    string Top2 {
        get;
        set;
    }

    [SerialName("unicodeBidi")]
    string UnicodeBidi2 {
        get;
        set;
    }

    [SerialName("verticalAlign")]
    string VerticalAlign2 {
        get;
        set;
    }

    [SerialName("visibility")]
    string Visibility2 {
        get;
        set;
    }

    [SerialName("voiceFamily")]
    string VoiceFamily2 {
        get;
        set;
    }

    [SerialName("volume")]
    string Volume2 {
        get;
        set;
    }

    [SerialName("whiteSpace")]
    string WhiteSpace2 {
        get;
        set;
    }

    [SerialName("widows")]
    string Widows2 {
        get;
        set;
    }

    [SerialName("width")]
    string Width2 {
        get;
        set;
    }

    [SerialName("wordSpacing")]
    string WordSpacing2 {
        get;
        set;
    }

    [SerialName("zIndex")]
    string ZIndex2 {
        get;
        set;
    }
}

internal interface IFilter
{
    string GetName();
    /// <summary>
    /// Takes an IStyledElement and answers with a bool, so an implementer sees one element at a
    /// time.
    /// </summary>
    bool Accepts(IStyledElement p0);
}

internal interface IBufferProvider
{
    buf GetBuffer();
}

internal interface IEnableState
{
    bool GetFlag();
    void SetFlag(bool p0);
}

internal interface IStateHolder2
{
    /// <summary>
    /// SetState and GetState exchange an ssq, while GetContext returns a separate ryn that has no
    /// setter here.
    /// </summary>
    void SetState(ssq p0);
    ssq GetState();
    ryn GetContext();
}
