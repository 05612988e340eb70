/*
 * Declares internal interfaces only, with no method bodies, that other parts of the program
 * implement and call: cursors reporting line, column and source name, CSSOM and DOM-facing
 * contracts, byte buffers, visitors, page layout, font lookup and replacement, content streams,
 * keyed stores, logging and resource access. Several interfaces marked ComVisible also tag members
 * with attributes carrying DOM-style strings such as "length" or "selectorText", keeping the C#
 * member and the script-facing name side by side. Many interfaces inherit others, so an
 * implementer must supply every inherited member too. Behavior, call order and shared state are
 * set by the implementing classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

/// <summary>
/// Mixes position control (Seek, Rewind, Advance, IsAtEnd), location reporting (GetLine, GetColumn,
/// GetSourceName) and editing (Insert, Remove, SetRange), so an implementer must support all three
/// groups; Advance returns an ICursor, which permits chained calls.
/// </summary>
internal interface ICursor
{
    int Position();
    /// <summary>
    /// Clone returns a new cursor, while CopyFrom and Assign take an existing one as input; the
    /// signatures alone do not show how the two copying members differ, so check the implementation
    /// before swapping one for the other.
    /// </summary>
    ICursor Clone();
    void CopyFrom(ICursor source);
    int Length();
    void Seek(int position);
    void Rewind();
    bool IsAtEnd();
    int GetIndex();
    string GetText();
    int GetLine();
    int GetColumn();
    ICursor Advance(int count);
    void Assign(ICursor other);
    void Insert(int index, ICursor cursor);
    object GetValue(int index);
    void SetRange(int start, int end, object value);
    int GetDepth();
    void Remove(int index);
    int GetMark();
    void SetMark(int mark);
    ICursor GetParent();
    string GetSourceName();
    /// <summary>
    /// Any public ToString, including the one every class inherits from object, satisfies this
    /// member, so it adds nothing an implementer must write.
    /// </summary>
    string ToString();
}

/// <summary>
/// Clone returns IStyleSheet itself, so a copy can be used anywhere the original sheet is accepted.
/// </summary>
[ComVisible(true)]
[gqn(frr.Cssom)]
internal interface IStyleSheet
{
    string Type { get; }
    bool Disabled { get; set; }
    hwp OwnerNode { get; }
    IStyleSheet Clone();
    string GetHref();
    string Title { get; }
    fik Media { get; }
}

internal interface IRuleHost
{
    rxa GetRules();
}

internal interface IByteBuffer
{
    byte ReadByte();
    void WriteByte(byte value);
    IByteBuffer Clone();
}

/// <summary>
/// Resolve receives the next IBindingResolver as an argument, a shape that lets implementations be
/// composed into a chain in which each one may handle the entry itself or pass it on.
/// </summary>
internal interface IBindingResolver
{
    object Resolve(IEntryHolder entry, Type type, yej context, IBindingResolver next);
}

/// <summary>
/// Adds First, Last, Next and Previous on top of plain enumeration, and an indexer keyed by dsz
/// rather than by int.
/// </summary>
internal interface ISequence<T> : IEnumerable<T>, IEnumerable
{
    T First();
    T Last();
    T Next();
    T Previous();
    T this[dsz key] { get; }
}

internal interface IContextProvider
{
    cxs GetContext();
}

internal interface IValueWriter
{
    void WriteInt(int value);
    /// <summary>
    /// WriteDouble is the only writer member that takes an index alongside its value; WriteInt and
    /// WriteString take the value alone.
    /// </summary>
    void WriteDouble(int index, double value);
    void WriteString(string value);
    hqn GetResult();
}

/// <summary>
/// One Visit overload per node type, seven in all; which overload runs is chosen at compile time
/// from the argument's static type, so a node held as a base type will not reach these overloads by
/// itself.
/// </summary>
internal interface IVisitor2
{
    void Visit(zsc node);
    void Visit(aapr node);
    void Visit(aaog node);
    void Visit(jpx node);
    void Visit(wwa node);
    void Visit(rq node);
    void Visit(xez node);
}

internal interface IScopeProvider
{
    uts GetScope();
    Func<object, IEnumerable<string>> GetNames();
}

/// <summary>
/// Extends tgc with a single settable encoding string.
/// </summary>
[ComVisible(true)]
[jns]
[pnk("CSSCharsetRule")]
[gqn(frr.Cssom)]
internal interface ICharsetRule : tgc
{
    [pnk("encoding")]
    string encoding { get; set; }
}

internal interface IBlockScope
{
    void Begin();
    void End();
}

internal interface IItemCollection
{
    hna GetFirst();
    List<hna> GetAll();
    bool HasItems();
}

internal interface ISink
{
    void Push(object item);
}

internal interface IDirtyTracker
{
    bool IsEnabled();
    void SetFlag(IFontDescriptor font, bool value);
    void Reset();
    Dictionary<int, aabm> GetTable();
    bool IsDirty();
    void SetDirty(bool dirty);
}

internal interface IPageLayouter
{
    /// <summary>
    /// Layout receives the items to place and a separate list of floats, plus an isFinal flag and
    /// the ztv box and kwc context.
    /// </summary>
    void Layout(kwc context, ztv box, List<qir> items, bool isFinal, List<wxl> floats);
    lxr GetBox();
    void BeginPass();
    void EndPass();
    void Flush();
}

internal interface IIndexLookup
{
    int GetCount();
    int Lookup(int index);
}

/// <summary>
/// Combines eight base interfaces, IDisposable among them, so every implementer must provide
/// Dispose; navigator, console and postMessage use lower-case member names that match their
/// attribute strings.
/// </summary>
internal interface IWindowHost : bli, ala, aua, nsf, fgo, fbe, dpm, IDisposable
{
    xkc History { get; }

    [pnk("navigator")]
    ltf navigator { get; }

    [pnk("console")]
    cri console { get; }

    [pnk("postMessage")]
    void postMessage(object message);
}

/// <summary>
/// Shares its bases and its Resolve, Lookup, Remove and GetStore members with IIntKeyedStore,
/// differing in string keys; Remove takes an int index rather than a key, the same type GetIndex
/// returns for a key.
/// </summary>
internal interface IKeyedStore : cxp, gmn
{
    object Resolve<T>();
    object Lookup<TKey, TValue>();
    int GetIndex(string key);
    void Remove(int index);
    bool Contains(string key);
    object GetStore();
}

internal interface IFlushable2
{
    void Flush();
}

internal interface IBoundedItem : hna
{
    gax GetBounds();
}

internal interface IDescriptor
{
    void Apply(ffs target);
    string GetName();
}

/// <summary>
/// Shares its whole base list with IElementContainer, so both enumerate as string-to-keh pairs;
/// this one adds getters for styles, math provider, events, links and root.
/// </summary>
internal interface IDocumentContainer : IKeyedCollection, keh, azm, IEnumerable<KeyValuePair<string, keh>>, IEnumerable
{
    aagr GetStyles();
    IMathProvider GetMathProvider();
    epv GetEvents();
    fzd GetLinks();
    dhw GetRoot();
}

/// <summary>
/// Each ToText overload has a nullable twin, so callers can pass char? or int? directly; how null
/// is rendered is left to the implementer.
/// </summary>
internal interface ITextConverter
{
    string ToText(char value);
    string ToText(char? value);
    string ToText(int value);
    string ToText(int? value);
    int ToCode(string text);
    int ToCode(char value);
    char ToChar(string text);
    string GetSymbol();
    string GetPrefix();
}

internal interface IReadyCheck
{
    bool IsReady();
}

internal interface IStringSlice
{
    int Length();
    char CharAt(int index);
    IStringSlice Substring(int start, int length);
}

internal interface ICursorValue
{
    int GetPosition();
    void SetPosition(int position);
    double GetValue();
}

internal interface IXmlNodeHolder
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool ContainsNode(XmlNode node);
}

internal interface IFontManager
{
    /// <summary>
    /// Uses the fully qualified DraneZo.Text.Font because the System.Drawing using directive also
    /// brings a Font type into scope, and the short name would be ambiguous.
    /// </summary>
    void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
    bool HasReplacements();
    aaai GetFontResources();
}

[ComVisible(true)]
[jns]
[pnk("CSSPageRule")]
[gqn(frr.Cssom)]
internal interface ICssPageRule : tgc
{
    [pnk("selectorText")]
    string selectorText { get; set; }

    [pnk("style")]
    lpl style { get; }
}

internal interface IFormHost : IDomNode, jwj, ask, nwt, IGroupNode
{
    DraneZo.XForm GetForm();
}

internal interface IResourceStore : wsp, ywr
{
    bool Exists(string path);
    /// <summary>
    /// Two Open overloads: one needs a vob.vof mode and returns a vob, the other takes only the
    /// path and returns a plain Stream.
    /// </summary>
    vob Open(string path, vob.vof mode);
    Stream Open(string path);
    void Copy(vob source, vob target);
    void Save(vob resource, Stream stream);
}

internal interface IFontTable
{
    uint[] GetWidths();
    IDictionary<int, string> GetNames();
}

internal interface IRenderVisitor
{
    void Visit(dul node);
    void Visit(ryo node);
    void Visit(fdp node);
    void Visit(nzg node);
    void Visit(yvn node);
}

internal interface IContentStream
{
    string GetText();
    void Write(sbu writer);
    void AddRange(jx[] operators);
    void Process(iuo processor);
    DraneZo.Operator GetOperator(int index);
    IContentStream Clone();
    azm GetResources();
    void SetResources(azm resources);
    void WriteTo(StringBuilder builder);
}

internal interface ITreeNode2
{
    ITreeNode2 GetFirstChild();
    void Append(ITreeNode2 child);
    ITreeNode2 GetParent();
    void Remove(ITreeNode2 child);
    void Attach(nxh node);
}

/// <summary>
/// Every member returns IPathBuilder2, so calls chain, e.g. SetLineWidth(2).Rotate(90).Close();
/// LineTo takes one double rather than an x and y pair.
/// </summary>
internal interface IPathBuilder2 : IOperatorSet
{
    IPathBuilder2 Close();
    IPathBuilder2 Fill();
    IPathBuilder2 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder2 LineTo(double value);
    IPathBuilder2 Append(pxy path);
    IPathBuilder2 SetPaint(yql paint);
    IPathBuilder2 SetLineWidth(double width);
    IPathBuilder2 SetDash(double[] pattern, double phase);
    IPathBuilder2 SetStroke(zlu stroke);
    IPathBuilder2 Rotate(double angle);
    IPathBuilder2 AppendText(string text);
}

internal interface ISpecFactory
{
    hvw Create(string name, abmv spec, INamespaceResolver resolver);
    INamespaceResolver Lookup(hwp node);
}

internal interface IItemList : dtp, IEnumerable<aafo>, IEnumerable
{
    bool IsEmpty();
    void Add(aafo item);
    void Remove(aafo item);
}

internal interface ILogWriter
{
    void WriteEntry(string first, string second, string third);
    void Flush();
    void Write(string text);
    void Close();
    void WriteLine();
    void Write(char[] buffer, int index, int count);
}

internal interface IStreamSource
{
    bool CanRead();
    bool CanWrite();
    bool IsOpen();
    bool IsClosed();
    object GetSource();
    string GetMimeType();
    Stream OpenStream();
}

internal interface ILineIterator
{
    vtn GetHeader();
    ydb GetFooter();
    bool HasMore();
    bool IsEnd();
    void Reset();
}

internal interface IStyleProvider
{
    cst GetStyle();
}

internal interface ILabelIndex
{
    bool HasEntries();
    string[] GetKeys();
    void AddEntries(string label, List<vri> entries);
}

/// <summary>
/// Same shape as IKeyedStore but keyed by int; adds IsValid, and names its key-to-position lookup
/// IndexOf instead of GetIndex.
/// </summary>
internal interface IIntKeyedStore : cxp, gmn
{
    object Resolve<T>();
    object Lookup<TKey, TValue>();
    int IndexOf(int key);
    bool Contains(int key);
    bool IsValid(int key);
    void Remove(int index);
    object GetStore();
}

internal interface IExpressionEvaluator
{
    uxw Evaluate(npm node);
    lqp Bind(npm node);
}

internal interface ILayoutCalculator
{
    /// <summary>
    /// Both methods hand back width, height, glyphs and an overflow flag through out parameters;
    /// ComputeGlyphs adds a trailing wrap input, the only argument placed after the outputs.
    /// </summary>
    void ComputeGlyphs(nul text, aaiu font, double size, out double width, out double height, out djo[] glyphs, out bool overflow, bool wrap);
    void ComputeLayout(nul text, aaiu font, double size, out double width, out double height, out djo[] glyphs, out bool overflow);
}

[pkn]
[pnk("GetSVGDocument")]
internal interface ISvgContainer
{
    [pnk("getSVGDocument")]
    qgp getSVGDocument();
}

internal interface IPropertyBag
{
    string GetName();
    fdv GetKind();
    void SetProperties(Dictionary<object, object> properties);
    void SetProperty(object key, object value);
    Dictionary<object, object> GetProperties();
    object GetProperty(object key);
}

internal interface IRenderContext
{
    wqs GetSettings();
    pxx GetDocument();
    wbt<fhx> GetPages();
    qcd GetOptions();
    bool IsReadOnly();
    bool IsModified();
    bool IsEmbedded();
    bool IsOptimized();
    abhg GetCache();
}

internal interface IRangeCursor
{
    ohw.ojd GetRange();
    jbn GetCursor();
    void SetCursor(jbn cursor);
}

internal interface IBorderSetter
{
    void SetBorder(int side, Color color, float width);
}

internal interface ILookup
{
    abgq FindStyle(string name);
}

/// <summary>
/// Positions are uint, so negative indices cannot be passed at all; Insert takes a wip item but
/// returns an iiw node.
/// </summary>
internal interface IIndexedList
{
    uint IndexOf(iiw node);
    void Swap(uint first, uint second);
    iiw RemoveAt(uint index);
    iiw GetNode(uint index);
    iiw Insert(wip item, uint index);
}

internal interface IFactoryBuilder
{
    lbk Create(ztv box, kwc context);
}

internal interface IBinaryValue
{
    bool IsEmpty();
    bool IsValid();
    string GetText();
    byte[] GetBytes();
    void SetBytes(byte[] data);
    int Find(string text);
    void Attach(aask owner);
    string ToString();
}

internal interface IScaleFactory
{
    omr Create(float scale);
}

internal interface IIndexStack
{
    void Reset();
    int Process(int value);
    int GetIndex();
    int GetCount();
    void SetIndex(int index);
    void SetIndex();
    void Push(int value);
    void Pop(int count);
    int GetSize();
    string GetLabel();
}

/// <summary>
/// Has two indexers, by string name and by int position; only the int one carries the "item"
/// attribute, and namedItem offers a name lookup as a method as well.
/// </summary>
[ComVisible(true)]
[jns]
[pnk("HTMLOptionsCollection")]
[gqn(frr.Dom)]
internal interface IOptionCollection : IEnumerable<ujd>, IEnumerable
{
    ujd this[string name] { get; }

    [pnk("item")]
    ujd this[int index] { get; }

    [pnk("length")]
    int length { get; }

    [pnk("namedItem")]
    ujd namedItem(string name);
}

internal interface IResolver
{
    ygq Resolve(npm node);
}

internal interface IItemProvider
{
    abjc GetItem(ecl source, int index);
}

internal interface IReadableItem : bqe, usz
{
    bool HasValue();
}

internal interface IElementContainer : IKeyedCollection, keh, azm, IEnumerable<KeyValuePair<string, keh>>, IEnumerable
{
    inx GetOwner();
    keh GetParent();
    dhw GetFirstChild();
    dhw GetLastChild();
    bool IsEmpty();
    bool IsRoot();
    IMathProvider GetDocument();
}

internal interface IMapper
{
    dzz Transform(ffz source, dzz target);
}

[ComVisible(true)]
[gqn(frr.Cssom)]
internal interface ITypedResource : IDisposable
{
    lqs Type { get; }
}

internal interface IRuleSet
{
    List<prv> GetRules();
    void AddRule(prv rule);
}

internal interface IDataGrid
{
    int GetWidth();
    int GetHeight();
    double GetValue(int index);
    bool TrySetValue(int index, double value);
    bool TrySetValue2(int index, double value);
    bool HasValue(int index);
    keh[] GetItems();
}

/// <summary>
/// Encode and Hash each have two overloads, and every one takes a trailing name string.
/// </summary>
internal interface IStringEncoder
{
    string Encode(byte[] data, fqd format, string name);
    string Encode(byte[] data, string name);
    string Hash(byte[] data, string name);
    string Hash(string text, string name);
}

internal interface IHandlerBinder
{
    void Bind(ujd element, pna handler);
}

internal interface ILogger
{
    void LogEvent(object sender, njf before, njf after);
    void LogError(object sender, string message, Exception exception);
    void LogChar(object sender, char value, string message);
    void LogWarning(object sender, string message);
    void LogInfo(object sender, string message);
}

internal interface IStyleSource
{
    cst GetStyle();
}

internal interface ITagNode : keh
{
    inx GetChildren();
    inx GetAttributes();
}

internal interface IAttribute : keh
{
    string GetValue();
    string GetLocalName();
    void SetValue(string value);
    string ToString();
}

/// <summary>
/// GetColorStops returns a pair: a jagged array of stops, and a one-element Tuple wrapping a second
/// jagged array of the same stop type; each stop pairs an (int, float, int) triple with an (ljd,
/// float, Color) triple.
/// </summary>
internal interface IGradientData : cie, unu, IDisposable
{
    Tuple<Tuple<Tuple<int, float, int>, Tuple<ljd, float, Color>>[][], Tuple<Tuple<Tuple<int, float, int>, Tuple<ljd, float, Color>>[][]>> GetColorStops();
    void SetColorStops(Tuple<Tuple<Tuple<int, float, int>, Tuple<ljd, float, Color>>[][], Tuple<Tuple<Tuple<int, float, int>, Tuple<ljd, float, Color>>[][]>> stops);
    List<unu> GetFilters();
    void SetFilters(List<unu> filters);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    float[] GetWeights();
    void SetWeights(float[] weights);
    float[] GetRanges();
    void SetRanges(float[] ranges);
    int GetCount();
    void SetCount(int count);
    int GetIndex();
    void SetIndex(int index);
    Tuple<int, ira> GetPair();
    void SetPair(Tuple<int, ira> pair);
}

/// <summary>
/// Eight overloads: four source types (xoa, psy, iot, jc), each resolvable either by a name string
/// or by an occ style, all returning yte.
/// </summary>
internal interface IFontResolver
{
    yte Resolve(vpy context, xoa source, string name);
    yte Resolve(vpy context, xoa source, occ style);
    yte Resolve(vpy context, psy source, string name);
    yte Resolve(vpy context, psy source, occ style);
    yte Resolve(vpy context, iot source, string name);
    yte Resolve(vpy context, iot source, occ style);
    yte Resolve(vpy context, jc source, string name);
    yte Resolve(vpy context, jc source, occ style);
}

internal interface IXmpNode : zgb, IXmlNodeHolder, xah, IEnumerable<zgb>, IEnumerable
{
    vzd GetNodes();
    void SetNodes(vzd nodes);
    DraneZo.XmpValue[] GetValues();
    void SetName(string name);
}

internal interface IMemoryReleaser
{
    void FreeMemory();
}

internal interface IEventHandler
{
    void HandleEvent(fnq e);
}
