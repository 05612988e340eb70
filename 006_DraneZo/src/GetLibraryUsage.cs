/*
 * Declares more internal interfaces, enums, a name-matching delegate, a struct, an abstract
 * operator base and field-only record classes, none with method bodies. IBrowserWindow,
 * ICanvasContext2D, IXPathResult and several others carry ComVisible(true), and most of their
 * members map to script names through CssNameAttribute, such as lineWidth or atob. Some types
 * build on each other: INodeMapView links to other views, IAnnotationTarget extends
 * IElementContainer, and IImageResource combines several bases.
 */
using System;

/// <summary>
/// GetParentView and GetNext both return INodeMapView, so views link upward and sideways to other
/// views of the same type.
/// </summary>
internal interface INodeMapView : INamedNodeMap2, ISymbolMap, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    ITextNode GetTextNode();

    INamedNodeMap2 GetNodeMap();

    INodeMapView GetParentView();

    INodeMapView GetNext();

    IPdfObject GetOwnerObject();

    ISymbolMap GetPrimaryMap();

    ISymbolMap GetSecondaryMap();

    ArrayOperand GetArray();

    INumericValue2 GetNumber();
}

[System.Runtime.InteropServices.ComVisible(true), DomAttribute, JsAccessAttribute((JsExposureKind)3)]
internal interface IBrowserWindow : IEventTarget, onh, nhe, ITimerHost, IDefaultViewHolder, IDocumentHolder, System.IDisposable
{
    [CssNameAttribute("window")]
    IBrowserWindow Window { get; }

    [CssNameAttribute("self")]
    IBrowserWindow Self { get; }

    [CssNameAttribute("document")]
    LockTarget Document2 { get; }

    [CssNameAttribute("name")]
    string Name { get; set; }

    [CssNameAttribute("location")]
    bgv Location { get; }

    [CssNameAttribute("top")]
    IBrowserWindow Top { get; }

    [CssNameAttribute("opener")]
    IBrowserWindow Opener { get; }

    [CssNameAttribute("parent")]
    IBrowserWindow Parent { get; }

    [CssNameAttribute("frameElement")]
    Element2 FrameElement { get; }

    [CssNameAttribute("alert")]
    void ShowAlert(string message);

    [CssNameAttribute("confirm")]
    bool ShowConfirm(string message);

    [CssNameAttribute("prompt")]
    string ShowPrompt(string message, string defaultText);

    /// <summary>
    /// The script names btoa and atob map to EncodeBase64 and DecodeBase64, both taking and
    /// returning strings.
    /// </summary>
    [CssNameAttribute("btoa")]
    string EncodeBase64(string data);

    [CssNameAttribute("atob")]
    string DecodeBase64(string data);

    [CssNameAttribute("localStorage")]
    IStorage LocalStorage { get; }

    [CssNameAttribute("matchMedia")]
    wkc MatchMedia(string query);
}

/// <summary>
/// Keys are typed object, so Dictionary lookups rest on each key's Equals and GetHashCode: a boxed
/// int 1 and a boxed long 1 are different keys, and a Dictionary throws ArgumentNullException for a
/// null key.
/// </summary>
internal interface IAttributeStore
{
    string GetName();

    FilterPolicy GetOwner();

    void SetAll(System.Collections.Generic.Dictionary<object, object> values);

    void SetValue(object key, object value);

    System.Collections.Generic.Dictionary<object, object> GetAll();

    object GetValue(object key);
}

/// <summary>
/// Public mutable int fields with no constructor, so every value starts at zero until set.
/// </summary>
internal sealed class GlyphMetricsRecord
{
    public int GlyphIndex;
    public int AdvanceWidth;
    public int AdvanceHeight;
    public int LeftSideBearing;
    public int TopSideBearing;
    public int XMin;
    public int YMin;
    public int XMax;
    public int YMax;
    public int ContourCount;
}

internal interface IDocumentContext2 : IResourceFactory
{
    string GetDocumentName();

    int GetPageCount();

    lgo GetResources();

    StyleDeclaration GetPseudoElementStyle(Element2 element, PseudoElementType pseudoType);

    StyleDeclaration MergeObjects(StyleDeclaration first, StyleDeclaration second);

    StyleDeclaration CreateNamedObject(LockTarget target, string name);

    StyleDeclaration CreateObject(Element2 element);

    CssValue2 ResolveFont(PropertyKey key);

    System.Collections.Generic.List<ICssFontFaceRule> GetAnnotations(IStyleSheetHost host);

    System.Collections.Generic.Dictionary<zcl, StyleDeclaration> GetObjectMap(LockTarget target);

    bool HasKey(zcl key);

    /// <summary>
    /// FindReference and FindNamedReference take the same string and Element2 arguments in opposite
    /// order; because the two types differ, mixing up the order fails to compile rather than
    /// passing the wrong values.
    /// </summary>
    ICssDeclaration FindReference(string name, Element2 element);

    ICssDeclaration FindNamedReference(Element2 element, string name);

    string EscapeName(string name);
}

/// <summary>
/// GetFirstNode, GetLastNode and FindNode return LinkedListNode&lt;IGlyphInfo2&gt;, whose Next and
/// Previous properties let a caller step through entries from a found node.
/// </summary>
internal interface ILinkedEntryList : gtf, zfv, System.Collections.Generic.IEnumerable<IGlyphInfo2>, System.Collections.IEnumerable
{
    IGlyphInfo2 GetFirst();

    IGlyphInfo2 GetLast();

    System.Collections.Generic.LinkedListNode<IGlyphInfo2> GetFirstNode();

    IGlyphInfo2 RemoveFirst();

    System.Collections.Generic.LinkedListNode<IGlyphInfo2> GetLastNode();

    IGlyphInfo2 RemoveLast();

    void Clear();

    IGlyphInfo2 GetCurrent();

    ILinkedEntryList Reverse();

    void SortEntries();

    System.Collections.Generic.LinkedListNode<IGlyphInfo2> FindNode(IGlyphInfo2 entry);
}

internal interface IDisplayNamed
{
    string GetDisplayName();
}

/// <summary>
/// None is 0, so an unassigned CompressionFilter reads as None; likewise an unassigned PromiseState
/// reads as Pending.
/// </summary>
internal enum CompressionFilter
{
    None = 0,
    RunLength = 1,
    Lzw = 2,
    Flate = 3,
}

[System.Runtime.InteropServices.ComVisible(true), ComVisibleAttribute, DomAttribute, JsAccessAttribute((JsExposureKind)1)]
internal interface ICanvasContext2D
{
    [CssNameAttribute("lineWidth")]
    double LineWidth { get; set; }

    [CssNameAttribute("lineCap")]
    string LineCap { get; set; }

    [CssNameAttribute("lineJoin")]
    string LineJoin { get; set; }

    [CssNameAttribute("miterLimit")]
    double MiterLimit { get; set; }

    [CssNameAttribute("setLineDash")]
    void SetLineDash(double[] segments);

    [CssNameAttribute("getLineDash")]
    double[] GetLineDash();

    [CssNameAttribute("lineDashOffset")]
    double LineDashOffset { get; set; }

    [CssNameAttribute("font")]
    string Font { get; set; }

    [CssNameAttribute("textAlign")]
    string TextAlign { get; set; }

    [CssNameAttribute("textBaseline")]
    string TextBaseline { get; set; }
}

/// <summary>
/// Offset is the only long field, so a position such as 3,000,000,000 fits there but would exceed
/// the int maximum of 2,147,483,647 in DataOffset.
/// </summary>
internal sealed class StreamHeaderRecord
{
    public int Version;
    public long Offset;
    public int HeaderLength;
    public int Flags;
    public int EntryCount;
    public int DataOffset;
    public int Checksum;
}

/// <summary>
/// The returned ConstructorInfo can be called through ConstructorInfo.Invoke with the same
/// arguments array to create an instance of type.
/// </summary>
internal interface IConstructorLocator
{
    System.Reflection.ConstructorInfo FindConstructor(System.Type type, object[] arguments);
}

[System.Runtime.InteropServices.ComVisible(true), JsAccessAttribute((JsExposureKind)3)]
internal interface ISheetHolder
{
    INode Sheet { get; }
}

internal interface IXmlElementFactory : odq
{
    mhd CreateElement(HttpSession session);
}

/// <summary>
/// Being a struct, assignment copies all four ints, and default(BoxInsets) has every side at zero.
/// </summary>
internal struct BoxInsets
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

[System.Runtime.InteropServices.ComVisible(true), ComVisibleAttribute, CssNameAttribute("CSSKeyframeRule"), JsAccessAttribute((JsExposureKind)3)]
internal interface ICssKeyframeRule : ICSSRule
{
    string KeyText { get; }

    ICssDeclaration Style { get; }
}

internal interface ISignatureVerifier : System.IDisposable
{
    bool VerifySignature(byte[] data, byte[] signature);

    DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

    int GetDigestLength();
}

/// <summary>
/// The six Visit overloads differ only in node type, so the compiler picks one from the argument's
/// static type, not its run-time type.
/// </summary>
internal interface IVisitor
{
    void Visit(wei node, IEventHandler handler);

    void Visit(sjc node, IEventHandler handler);

    void Visit(znd node, IEventHandler handler);

    void Visit(vpg node, IEventHandler handler);

    void Visit(cbh node, IEventHandler handler);

    void Visit(rcg node, IEventHandler handler);
}

/// <summary>
/// The int and long indexers are chosen by argument type, e.g. this[5] binds to the int indexer and
/// this[5L] to the long one; IShortIndexer follows the same pattern.
/// </summary>
internal interface IIntIndexer : ISizeInfo
{
    int this[int index] { get; set; }

    int this[long index] { get; set; }
}

/// <summary>
/// Abstract with a single abstract Execute, so the base can't be created and each subclass supplies
/// its own handling of a cws context.
/// </summary>
internal abstract class ContentOperatorBase
{
    public abstract void Execute(cws context);
}

/// <summary>
/// Open and Close are declared alongside Dispose from IDisposable; GetDeclaration has a
/// parameterless overload and one taking a name.
/// </summary>
internal interface IStreamSession : System.IDisposable
{
    void Open();

    ICssDeclaration GetDeclaration();

    ICssDeclaration GetDeclaration(string name);

    void Close();
}

[System.Runtime.InteropServices.ComVisible(true), DomAttribute, JsAccessAttribute((JsExposureKind)3)]
internal interface IXPathResult
{
    [CssNameAttribute("resultType")]
    yox ResultType { get; }

    [CssNameAttribute("numberValue")]
    double NumberValue { get; }

    [CssNameAttribute("stringValue")]
    string StringValue { get; }

    [CssNameAttribute("booleanValue")]
    bool BooleanValue { get; }

    [CssNameAttribute("singleNodeValue"), xso]
    DomNode SingleNodeValue { get; }

    [CssNameAttribute("invalidIteratorState")]
    bool InvalidIteratorState { get; }

    [CssNameAttribute("snapshotLength")]
    int SnapshotLength { get; }

    /// <summary>
    /// SnapshotItem takes an int index, and SnapshotLength gives the number of items in the
    /// snapshot.
    /// </summary>
    [CssNameAttribute("iterateNext")]
    DomNode IterateNext();

    [CssNameAttribute("snapshotItem"), xso]
    DomNode SnapshotItem(int index);
}

internal interface IImageResource : IPdfElement, IOperatorInfo, IDocumentContext3, IComparableBase, IElementContainer
{
    DraneZo.XImage GetXImage();
}

internal interface IIntArrayHolder : juz, System.IDisposable
{
    int[] GetIntArray();
}

internal interface IFontMetricsProvider
{
    byte[] GetFontBytes(egd font);

    object GetFontObject(egd font);

    umq GetGlyph(egd font, string text, double size);

    string GetGlyphName(egd font, string text, double size);
}

internal interface IAnnotationTarget : IElementContainer, IDocumentContext3
{
    anp GetAnnotationType();

    string GetAnnotationText();

    ISymbolMap GetPage2();

    INamedValue2 GetRect();

    /// <summary>
    /// Nullable&lt;int&gt;, so null is a distinct value from 0, letting a target report no flags at
    /// all rather than flags with no bits set.
    /// </summary>
    System.Nullable<int> GetFlags();

    string GetTitle();

    string GetSubject();

    string GetAuthor();

    string GetContents2();

    zql GetBorder();

    string GetDestination();
}

internal enum PromiseState
{
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2,
}

internal interface IFlagHolder
{
    bool GetIsVisible();

    void SetIsVisible(bool value);

    bool GetIsLocked();

    void SetIsLocked(bool value);

    bool GetIsEnabled();

    void SetIsEnabled(bool value);
}

internal interface IStreamWriter2
{
    void Save(System.IO.Stream output);

    void WriteEntry(string name, string contentType, System.IO.Stream content);
}

internal interface IShortIndexer : ISizeInfo
{
    short this[int index] { get; set; }

    short this[long index] { get; set; }
}

internal interface ITextPositionSource
{
    /// <summary>
    /// Each tuple pairs a PointF position with its text; Tuple is read-only, so the two parts are
    /// read through Item1 and Item2.
    /// </summary>
    System.Collections.Generic.IEnumerable<System.Tuple<System.Drawing.PointF, string>> GetPositionedText();
}

internal sealed class TableCellRecord
{
    public int Row;
    public int Column;
    public int RowSpan;
    public int ColumnSpan;
    public int Width;
    public int Height;
}

internal interface IValueHolder
{
    object GetValue();
}

/// <summary>
/// Any method of this shape fits, e.g. (n, p) =&gt; n.StartsWith(p).
/// </summary>
internal delegate bool NameMatcher(string name, string pattern);

/// <summary>
/// CleanupAsync is overloaded to take either an OpenAIContext or a name, and each Task-returning
/// method takes a nullable token, so null may be passed.
/// </summary>
internal interface IOpenAIClient2
{
    System.Threading.Tasks.Task RunAsync(string name, DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> cancellationToken);

    System.Threading.Tasks.Task CleanupAsync(DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> cancellationToken);

    System.Threading.Tasks.Task CleanupAsync(string name, System.Nullable<System.Threading.CancellationToken> cancellationToken);

    System.Threading.Tasks.Task<bool> IsAvailableAsync(string name, System.Nullable<System.Threading.CancellationToken> cancellationToken);

    DraneZo.AI.OpenAIContext GetContext();
}

internal interface IDataSource2
{
    jqj GetData();
}
