/*
 * Declares shared contracts with no method bodies: enums with explicitly numbered members,
 * interfaces for parsing, XPath lookup, pixel reading, compression, rendering, fonts, XML node
 * links and logging, plus one generic delegate. Because every value is written out, an enum's
 * integers stay fixed if its members are reordered. Behaviour lives entirely in implementing
 * types. The XPath contracts connect: a namespace resolver is built by the evaluator from a node
 * and then passed back into its expression calls. Interfaces that extend IDisposable hand their
 * callers the duty of disposing each implementation once finished with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Any is zero, so a field left at its default or default(ScalarStyle) reads as Any rather than as
/// one of the concrete quoting or block styles.
/// </summary>
internal enum ScalarStyle : int
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

/// <summary>
/// Numbering starts at 1 with no zero member, so default(ShadingType) is 0, a value with no name;
/// casting an out-of-range int such as 9 also yields an unnamed value without any error.
/// </summary>
internal enum ShadingType : int
{
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}

[ComVisible(true)]
[fxp((sgn)1)]
internal interface IIdentifiable
{
    string GetId();
    string GetLabel();
}

internal interface IEventSink
{
    void Initialize(IResolutionContext context);
    void Process(slx item);
}

internal interface IFlagsProvider
{
    bool IsVisible();
    bool IsTransparent();
    float GetOpacity();
}

/// <summary>
/// Solid is zero, so an unset FillKind falls back to Solid.
/// </summary>
internal enum FillKind : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}

internal interface IValueFormatter
{
    string Format(object value);
    bfn GetFormatOptions();
}

internal interface IRecordVisitor
{
    void Visit(sby record);
    void Visit(mk record);
    void Visit(ado record);
}

/// <summary>
/// Maps a prefix to its namespace URI; IXPathEvaluator accepts an instance when creating or
/// evaluating an expression, and its CreateNSResolver produces one from a node.
/// </summary>
[ComVisible(true)]
[pfp]
[oun("XPathNSResolver")]
[fxp((sgn)3)]
internal interface IXPathNSResolver
{
    [oun("lookupNamespaceURI")]
    string LookupNamespaceURI(string prefix);
}

internal interface IBitmapDataReader
{
    int GetCount();
    /// <summary>
    /// Both overloads take the same inputs and differ only in whether the four channel results are
    /// float or int, so the compiler picks one from the types of the out variables the caller
    /// passes.
    /// </summary>
    void ReadPixels(int x, int y, int width, int height, int stride, int offset, int bitsPerComponent, int[] data, out float c0, out float c1, out float c2, out float c3);
    void ReadPixels(int x, int y, int width, int height, int stride, int offset, int bitsPerComponent, int[] data, out int c0, out int c1, out int c2, out int c3);
}

internal interface IConnector
{
    void Connect(ixs source, rrr target);
}

internal interface ITokenParser
{
    /// <summary>
    /// Both methods share inputs and out parameters, and TryParseDocument only adds settings; C#
    /// requires implementations to assign node, location and error before any normal return, so
    /// callers receive values even when false comes back.
    /// </summary>
    bool TryParseNode(string text, gyv context, lad options, bool strict, bool preserveWhitespace, out kct node, out lqq location, out string error);
    bool TryParseDocument(string text, gyv context, lad options, bool strict, bool preserveWhitespace, lao settings, out kct node, out lqq location, out string error);
}

internal interface IContextProvider
{
    raf GetContext();
}

internal interface IOutputHost
{
    /// <summary>
    /// Outputs hands out the List itself, so callers can change its contents directly as well as
    /// through AddOutput.
    /// </summary>
    List<DraneZo.Plugins.IDataSource> Outputs { get; }

    void AddOutput(DraneZo.Plugins.IDataSource output);
}

internal interface ITreeNode
{
    ITreeNode Clone();
    void AddChild(ITreeNode child);
    ITreeNode GetParent();
    void SetParent(ITreeNode parent);
    void Accept(grn visitor);
}

/// <summary>
/// Adds positional access to a dictionary, so an entry can be read, replaced, inserted or removed
/// by int index as well as looked up by key.
/// </summary>
internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    /// <summary>
    /// IndexerName gives this positional indexer the metadata name EntryAt, keeping it apart from
    /// the Item name of the key indexer inherited from IDictionary.
    /// </summary>
    [IndexerName("EntryAt")]
    KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void Insert(int index, TKey key, TValue value);
    void RemoveAt(int index);
}

[ComVisible(true)]
[fxp((sgn)3)]
internal interface IColorSource : leu, IDisposable
{
    Color GetColor();
}

internal interface IItemCollection
{
    List<aafa> GetItems();
    void AddItem(aafa item);
}

[ComVisible(true)]
[pfp]
[oun("CSSCharsetRule")]
[fxp((sgn)3)]
internal interface ICSSCharsetRule : nss
{
    [oun("encoding")]
    string Encoding { get; set; }
}

internal interface IEventBinder
{
    void Bind(lhl element, pqi handler);
}

internal interface IRangeChecker
{
    bool IsInRange(int start, int end);
}

internal interface IValueSetter
{
    void SetIntValue(int value);
    void SetDoubleValue(int unitType, double value);
    void SetStringValue(string value);
    qaj GetStyle();
}

internal interface IDescribable
{
    string GetDescription();
}

[ComVisible(true)]
[pfp]
[pbm]
[fxp((sgn)3)]
internal interface IElementNavigation
{
    [oun("firstElementChild")]
    [mrg]
    lhl FirstElementChild { get; }

    [oun("lastElementChild")]
    [mrg]
    lhl LastElementChild { get; }

    [oun("previousElementSibling")]
    lhl PreviousElementSibling { get; }

    [oun("nextElementSibling")]
    lhl NextElementSibling { get; }

    [oun("childElementCount")]
    int ChildElementCount { get; }
}

internal interface ILogger
{
    void Log(string message);
    void Log(string message, Exception exception);
    void Log(Exception exception);
    void Warn(string message);
}

internal interface IContextCollection
{
    List<IContextProvider> GetContexts();
    void AddContext(IContextProvider context);
}

internal interface IFontMetrics
{
    string GetFontName();
    float GetAscent();
    float GetDescent();
    int GetUnitsPerEm();
    int GetCapHeight();
    int GetXHeight();
    bool IsSizeSupported(double size);
}

[ComVisible(true)]
[pbm]
[fxp((sgn)3)]
internal interface IXPathEvaluator
{
    [oun("createExpression")]
    sol CreateExpression(string expression, IXPathNSResolver resolver);

    [oun("createNSResolver")]
    IXPathNSResolver CreateNSResolver(lrq nodeResolver);

    [oun("evaluate")]
    yxe Evaluate(string expression, lrq contextNode, IXPathNSResolver resolver, knh type, object result);
}

internal interface IGenericProvider : bdy, hrc
{
    /// <summary>
    /// T selects what is asked for, yet the return type is object, so callers must cast the result
    /// themselves.
    /// </summary>
    object GetValue<T>();
    bool IsReady();
}

/// <summary>
/// A one-argument function type, like Func&lt;TInput, TOutput&gt; but a distinct delegate type, so
/// values of the two are not assignable to each other without wrapping.
/// </summary>
internal delegate TOutput Transformer<TInput, TOutput>(TInput input);

/// <summary>
/// Draws a System.Drawing GraphicsPath onto a Graphics; as an IDisposable, the owner should dispose
/// the renderer when done.
/// </summary>
internal interface IPathRenderer : IDisposable
{
    void Render(Graphics graphics, GraphicsPath path);
}

/// <summary>
/// Alias is zero, so an unset NodeKind reads as Alias.
/// </summary>
internal enum NodeKind : int
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}

/// <summary>
/// Async is 1 and Generator is 2, and AsyncGenerator equals 1 | 2 = 3, although the enum carries no
/// Flags attribute.
/// </summary>
internal enum FunctionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}

internal enum ScalarContext : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal interface IDocumentConverter
{
    asi Transform(psd source);
}

/// <summary>
/// The factories take CompressionMode from System.IO.Compression; all but one CreateDecompressor
/// overload also take a leaveOpen flag.
/// </summary>
internal interface ICompressionProvider
{
    IEntryCollection CreateStream();
    IEntryCollection CreateStream(Stream stream);
    spa CreateDeflater(Stream stream, CompressionMode mode, bool leaveOpen);
    pve CreateDecompressor(Stream stream, CompressionMode mode);
    pve CreateDecompressor(Stream stream, CompressionMode mode, bool leaveOpen);
    gvm CreateCompressor(Stream stream, CompressionMode mode, bool leaveOpen);
}

internal interface IRenderingSurface
{
    void DrawString(string text, uhc font, PointF location, float size);
    void DrawStringRun(string text, leu foreground, leu background);
    void DrawImage(byte[] data, nqw format, RectangleF bounds, dyh options);
    void Paint(wiw path);
    void Flush();
    void Apply(kfx state);
    void Restore();
    void SetFont(uhc font);
}

[ComVisible(true)]
[pfp]
[oun("CSSMarginRule")]
[fxp((sgn)3)]
internal interface ICSSMarginRule : nss
{
    [oun("name")]
    string Name { get; }

    [oun("style")]
    ICssStyleDeclaration2 Style { get; }
}

internal interface IFontFactory
{
    string GetString(string key);
    byte[] GetBytes(string key);
    /// <summary>
    /// Same signature as GetBytes; the two differ only by the tnz(true) attribute.
    /// </summary>
    [tnz(true)]
    byte[] GetBytesChecked(string key);
    mkt CreateFont(string familyName, float size, FontStyle style);
}

internal interface IErrorLoggerProvider
{
    ILogger GetLogger();
}

internal interface IVectorOps
{
    ytv Combine(ytv first, ytv second);
    void Accumulate(ytv first, ytv second, ytv result);
}

/// <summary>
/// Neighbour links come as getter and setter pairs, except the first child, which has only a getter
/// here.
/// </summary>
internal interface IXmlNode : jvg, aqr, kew
{
    lbp GetFirstChild();
    lbp GetLastChild();
    void SetLastChild(lbp node);
    aye GetParentNode();
    void SetParentNode(aye node);
    lbp GetNextSibling();
    void SetNextSibling(lbp node);
    lbp GetPreviousSibling();
    void SetPreviousSibling(lbp node);
    lbp GetOwnerDocument();
    void SetOwnerDocument(lbp node);
    lbp GetOwnerNode();
    void SetOwnerNode(lbp node);
    lbp GetRootNode();
    void SetRootNode(lbp node);
}

internal interface IStreamProvider : thx, IDisposable
{
    fwy GetReader();
}

internal interface ICellRange : qwg
{
    rky GetRow(int index);
    rky GetColumn(int index);
    IContentReference GetCells();
    string GetText(int row, int column);
    string GetText(rky start, rky end);
}

internal interface IRange
{
    int GetStart();
    int GetEnd();
}

/// <summary>
/// The new modifier makes GetValue through IValueProvider&lt;T&gt; return T, hiding any same-named
/// member reached through the base interfaces.
/// </summary>
internal interface IValueProvider<T> : IResettable, aagy
{
    new T GetValue();
}

/// <summary>
/// Besides the link accessors, the collection can be enumerated as name and aqr pairs.
/// </summary>
internal interface IXmlAttributeCollection : ihr, asu, aqr, kew, IEnumerable<KeyValuePair<string, aqr>>, System.Collections.IEnumerable
{
    lbp GetFirstAttribute();
    void SetFirstAttribute(lbp node);
    lbp GetOwnerNode();
    void SetOwnerNode(lbp node);
    lbp GetNextSibling();
    void SetNextSibling(lbp node);
    lbp GetAttributeNamespace();
    void SetAttributeNamespace(lbp node);
    lbp GetPreviousSibling();
    void SetPreviousSibling(lbp node);
    lbp GetChildNodeList();
    void SetChildNodeList(lbp node);
    lbp GetParentNodeRef();
    void SetParentNodeRef(lbp node);
    lbp GetLocalNode();
    void SetLocalNode(lbp node);
    lbp GetLastChild();
    void SetLastChild(lbp node);
    lbp GetEntityNode();
    void SetEntityNode(lbp node);
    lbp GetNamedNode();
    void SetNamedNode(lbp node);
}

internal interface IResolverFactory
{
    gcq CreateResolver(lrq node);
    gcq CreateEvaluator(lrq node);
}

internal interface IStyleSheetAccess : aqr
{
    yzv GetRules();
    yzv GetSheet();
}

/// <summary>
/// GetComponent addresses a value by row and column, while GetDistance takes two int indices.
/// </summary>
internal interface IVector
{
    string GetName();
    IVector Scale(float factor);
    float GetLength();
    float GetComponent(int row, int column);
    float GetDistance(int from, int to);
}
