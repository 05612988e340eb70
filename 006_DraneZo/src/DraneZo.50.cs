/// <summary>
/// Declares internal contracts, enums and field-only data holders for drawing, sequential text
/// reading, PDF-style nodes, CSS object-model access and script values; none of these types holds
/// any executable logic. ILayoutPlacer and IGraphicsCanvas describe drawing with System.Drawing
/// types, ITextReader and IRecordWriter describe reading and writing in sequence, and the CSS and
/// DOM interfaces tag their members with ComVisible, DomName and RemoteAccess attributes.
/// Behaviour, call order and shared state all come from implementing classes, so a changed
/// signature must be matched in every implementer and caller. The enums fix numeric values that
/// stored or combined data relies on.
/// </summary>
internal interface ILayoutPlacer
{
    void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void ApplyTransform(System.Drawing.Drawing2D.Matrix[] matrices, System.Drawing.SizeF size, System.Drawing.RectangleF bounds);
    void Reset();
    void PushTransform(System.Drawing.Drawing2D.Matrix[] matrices);
    void PushTransform(System.Drawing.Drawing2D.Matrix matrix);
    void Clear();
    /// <summary>
    /// Font style and alignment are a plain string and int here, so the compiler can't reject an
    /// unexpected value; which values are accepted depends on the implementation.
    /// </summary>
    void DrawLabel(string text, string fontName, int fontSize, string style, int alignment, System.Drawing.Color color);
    void WriteGrid(int x, int y, int width, int height, int[][] cells, string caption);
    void SetClip(System.Drawing.Rectangle area);
    void FillRegion(System.Drawing.Rectangle area, System.Drawing.Brush brush);
    /// <summary>
    /// All four edges share the type xrq and go in left, top, right, bottom order, so swapped
    /// arguments still compile but hand each edge to the wrong side.
    /// </summary>
    void DrawBorder(System.Drawing.Rectangle area, xrq left, xrq top, xrq right, xrq bottom);
    void DrawLine(System.Drawing.Point start, System.Drawing.Point end, int width, System.Drawing.Color color, onw style);
    void DrawMarkup(string markup, System.Drawing.Rectangle area);
    void DrawMarkup(System.Xml.XmlDocument markup, System.Drawing.Rectangle area);
}

/// <summary>
/// Holds no state of its own, so making brushes, copying through Clone and releasing through
/// Dispose all depend on the subclass.
/// </summary>
internal abstract class BrushProvider : System.ICloneable, System.IDisposable
{
    /// <summary>
    /// Declared internal abstract, so only a subclass in this same assembly can override it, and
    /// any concrete subclass elsewhere is impossible.
    /// </summary>
    internal abstract System.Drawing.Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}

/// <summary>
/// The Flags attribute marks these values as bits to be OR-ed together, so one value can describe
/// several traits at once.
/// </summary>
[System.Flags]
internal enum JsValueFlags
{
    /// <summary>
    /// Empty has no bits set, so value.HasFlag(JsValueFlags.Empty) is true for every value; test
    /// for it with equality to zero.
    /// </summary>
    Empty = 0,
    /// <summary>
    /// Undefined (1) and Null (2) fall outside the Primitive mask: 252 &amp; 3 is 0, so a Primitive
    /// test alone won't match them.
    /// </summary>
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Integer = 32,
    Symbol = 64,
    BigInt = 128,
    Object = 256,
    PrivateName = 512,
    ObjectEnvironmentRecord = 1024,
    RequiresCloning = 2048,
    Module = 4096,
    PlainObject = 8192,
    Array = 16384,
    /// <summary>
    /// Mask of the primitive kinds: 4 + 8 + 16 + 32 + 64 + 128 = 252, that is Boolean | String |
    /// Number | Integer | Symbol | BigInt.
    /// </summary>
    Primitive = 252,
    /// <summary>
    /// Mask of the five highest flags: 1024 + 2048 + 4096 + 8192 + 16384 = 31744, so (value &amp;
    /// InternalFlags) != 0 shows any of them is set.
    /// </summary>
    InternalFlags = 31744,
}

internal interface IValueConverter2
{
    /// <summary>
    /// The caller supplies the wanted System.Type and gets back an object, so the result has to be
    /// cast to that type.
    /// </summary>
    object ConvertTo(System.Type targetType);
}

internal interface IItemContainer
{
    System.Collections.Generic.List<fcw> GetItems();
    void AddItem(fcw item);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IDomTreeWalker : System.IDisposable
{
    [DomName("root")]
    ChildNode Root
    {
        get;
    }

    [DomName("whatToShow")]
    long WhatToShow
    {
        get;
    }

    [DomName("filter")]
    INodeFilter Filter
    {
        get;
    }

}

internal interface IPageLoader
{
    string ResolveUrl(string url);
    /// <summary>
    /// Takes the general WebRequest, while ReadResponse is limited to HttpWebResponse, so a
    /// response from a non-HTTP scheme can't be passed to ReadResponse.
    /// </summary>
    void WriteRequest(System.Net.WebRequest request, System.IO.Stream stream);
    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream stream);
}

/// <summary>
/// Re-declares members inherited from vp as abstract overrides, so each concrete subclass must
/// supply its own Label, Apply, Lookup and ToString.
/// </summary>
internal abstract class BaseValueNode : vp
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract override string Label();
    public abstract override void Apply(DrawContext context);
    public abstract override int Lookup(string name);
    /// <summary>
    /// Being abstract here, ToString can't fall back to an inherited version; every concrete
    /// subclass has to write one.
    /// </summary>
    public abstract override string ToString();
}

internal interface IDistanceMetric<T>
{
    IDistanceMetric2<T> CreateSpace();
    /// <summary>
    /// Takes two mqb&lt;T&gt; values of the same T and returns the distance between them as a
    /// double.
    /// </summary>
    double Distance(mqb<T> first, mqb<T> second);
}

internal interface IGlyphMapper
{
    System.Drawing.RectangleF GetBounds(NodeKind69 kind);
    abli MapToShape(Element3 element);
    ILayerKey Compose(ftc source, abli shape, string name);
}

internal enum LineMode
{
    /// <summary>
    /// Block is 0, so an uninitialised LineMode field reads as Block.
    /// </summary>
    Block = 0,
    Line = 1,
}

[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IGraphicsCanvas : System.IDisposable
{
    IColorResource CreateSolidBrush(System.Drawing.Color color);
    IViewport2 DrawShapes(System.Drawing.RectangleF bounds, IColorSetting[] settings);
    ITransformMatrix CreateMatrix(ITransformMatrix source);
    /// <summary>
    /// The six floats follow the element layout of System.Drawing.Drawing2D.Matrix, a 2x2 linear
    /// part and a translation; the identity is (1, 0, 0, 1, 0, 0), and (2, 0, 0, 2, 10, 5) scales
    /// by 2 and then moves by 10 across and 5 down.
    /// </summary>
    ITransformMatrix CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    ITransformMatrix CreateMatrix();
    IColorSetting CreatePen(System.Drawing.Color color, float width);
}

/// <summary>
/// Joins five node interfaces into one, so an INode can be passed wherever any of them is expected.
/// </summary>
internal interface INode : IPdfDocumentNode, IMutableNode, IPdfNode, IDocumentNode, IStorageTable
{
    bool IsEmpty4();
    INode Copy();
    INode Normalize();
    INode[] ToArray();
    System.Collections.Generic.IList<INode> ToList();
}

internal interface IDocumentContext
{
    jpx GetKind();
    MemberKind GetStyle();
    dpq GetDisplay();
    bool IsReady();
    msv GetScope();
    auj GetResources();
}

internal interface IRecordWriter
{
    long GetPosition();
    object GetValue();
    void Skip();
    void Skip(int count);
    void Begin();
    void End();
    void WriteAttribute(object value, string name);
    /// <summary>
    /// The extra format string is the only difference from the two-argument overload; how it is
    /// used is left to the implementer.
    /// </summary>
    void WriteAttribute(object value, string name, string format);
    void WriteElement(object value, string name);
    void WriteElement(object value, string name, string format);
}

internal interface IStreamSource
{
    System.IO.Stream OpenStream();
    /// <summary>
    /// The length comes back as an int, so no more than int.MaxValue (2,147,483,647) can be
    /// reported.
    /// </summary>
    int GetLength();
    void Lock();
    void Unlock();
}

internal interface IFlagReader
{
    bool HasValue();
    object GetObject();
    void Reset();
}

[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ITextReader : System.IDisposable, IFileStream
{
    char ReadChar();
    /// <summary>
    /// Follows the buffer, offset, count pattern: the data goes into buffer starting at offset, and
    /// the int returned gives the count actually read, which may be lower than count.
    /// </summary>
    int ReadBlock(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    string ReadUntil(string start, string end, bool inclusive);
    string ReadUntil(string[] starts, string[] ends, bool inclusive);
    string ReadUntil(char start, char end, bool inclusive);
    string ReadUntil();
    string Peek(int count);
    byte[] ReadByteArray(int count);
    char Peek();
    byte PeekByte();
    bool ReadFlag(string token, bool consume);
    void Flush2();
    void SkipWhitespace();
    void Rewind();
    void SkipLine();
    System.IO.Stream GetBaseStream();
    IPdfNode GetNext();
    /// <summary>
    /// Signals the end of the stream through the out flag as well as through the returned string,
    /// so callers test the flag rather than the text.
    /// </summary>
    string ReadLine(out bool endOfStream);
    long GetPosition2();
    /// <summary>
    /// Takes a long position, the same width GetPosition2 returns, so a value read earlier can be
    /// passed straight back.
    /// </summary>
    void SetPosition(long position);
    IMetadataHolder GetState();
    /// <summary>
    /// Together with GetState this trades an IMetadataHolder with the reader; what the holder
    /// records is fixed by the implementation.
    /// </summary>
    void SetState(IMetadataHolder state);
}

internal interface IColorConverter
{
    olf ToColor(tvw source);
}

internal interface ICryptoFactory
{
    /// <summary>
    /// Takes separate user and owner passwords plus permission and algorithm enums, and returns the
    /// encryption settings as an IMutableDictionary.
    /// </summary>
    IMutableDictionary CreateEncryptor(string userPassword, string ownerPassword, DraneZo.PdfPermission permissions, DraneZo.CryptoAlgorithm algorithm);
}

internal interface IPageInfo
{
    int GetWidth();
    int GetHeight();
    string GetName();
    string GetTitle();
}

internal interface IRenderSink : IValueReader
{
    void RemoveRule(sfi rule);
    void AddRule(sfi rule);
    void AddFont(iqi font);
    void AddImage(olr image);
    void AddObject(object value);
    void AddPath(yua path);
    void RemoveObject(object value);
    void AddEntry(object key, jdb<object> entries);
    void AddEntries(jdb<object> entries);
    void AddText(gox text);
    void AddItem(oxg item);
    void AddGroup(lfc group);
    void AddMask(hut mask);
    void AddBinding(hqc binding, object value, bool replace);
    void Commit();
    void SetEntries(jdb<object> entries);
    void SetProperty(string name, object value);
    void AddFilter(moh filter);
    void RemoveFilter(moh filter);
    void AddShape(fvu shape);
    void AddPattern(bsq pattern);
    void RemovePattern(bsq pattern);
    void SetBinding(hqc binding, object value);
    void Flush();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSKeyframesRule")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ICssKeyframesRule : ICssRule
{
    string Name
    {
        get;
    }

    ICssRuleList CSSRules
    {
        get;
    }

    void AppendRule(string rule);
    void DeleteRule(string selector);
    aom FindRule(string selector);
}

/// <summary>
/// A value type, so assignment and passing as an argument copy all three fields, and changing a
/// copy leaves the original as it was.
/// </summary>
internal struct VersionStamp
{
    /// <summary>
    /// Major and Minor are ushort, each from 0 to 65535.
    /// </summary>
    public ushort Major;
    public ushort Minor;
    /// <summary>
    /// Unsigned 32-bit, so the length runs from 0 to 4,294,967,295 and can never be negative.
    /// </summary>
    public uint Length;
}

internal interface ITransformStep
{
    dzv Apply(int index, dzv value, nkc context, ume options);
}

internal interface IDataInputs
{
    /// <summary>
    /// The property has only a getter, yet it returns a List, so callers can still add to or clear
    /// the inputs directly as well as through AddInput.
    /// </summary>
    System.Collections.Generic.List<DraneZo.LowCode.IDataSource> Inputs
    {
        get;
    }

    void AddInput(DraneZo.LowCode.IDataSource input);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSRule")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ICssRule
{
    [DomName("type")]
    short Type
    {
        get;
    }

    [DomName("cssText")]
    string CssText
    {
        get;
        set;
    }

    [DomName("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet
    {
        get;
    }

    [DomName("parentRule")]
    ICssRule ParentRule
    {
        get;
    }

}

internal interface ICounter
{
    int GetCount();
    void SetCount(int count);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSStyleSheet")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ICssStyleSheet : IStyleSheet
{
    [DomName("ownerRule")]
    [NullableMarker]
    ICssRule OwnerRule
    {
        get;
    }

    [DomName("cssRules")]
    ICssRuleList CssRules
    {
        get;
    }

    /// <summary>
    /// Returns a long index, whereas DeleteRule takes an int.
    /// </summary>
    [DomName("insertRule")]
    long InsertRule(string rule, int index);
    [DomName("deleteRule")]
    void DeleteRule(int index);
}

internal interface IStyleSet
{
    arr GetPoints();
    void SetStroke(IDrawingContext2 context);
    string GetName();
    byc GetFill(IContextProvider2 provider);
    void Prepare(IContextProvider2 provider);
    int GetCount();
    oxg GetItem(int index);
}

internal interface IProvider
{
    ifa GetSource();
}

internal enum OriginCorner
{
    /// <summary>
    /// BottomLeft is 0, so default(OriginCorner) and any field left unassigned mean the bottom-left
    /// corner.
    /// </summary>
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3,
}

internal interface IBitmapPainter
{
    void Paint(int x, int y, iyb data);
}

internal enum MarkupFormat
{
    /// <summary>
    /// Xhtml is 0 and so is the default.
    /// </summary>
    Xhtml = 0,
    Html5 = 1,
}

internal interface IAnimationSource
{
    vpj GetTimeline();
    void Start();
    void Stop();
    void SetLooping(bool looping);
}

internal enum ProfileType
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}

internal interface ILabelSetter
{
    void SetTitle(string title);
    void SetDescription(string description);
}

internal interface IQueryProvider2
{
    System.Collections.Generic.IEnumerable<ItemRef> Query(tyf query);
    System.Collections.Generic.IEnumerable<ItemRef> QueryAll(AttributeNode node);
}

internal interface IMapSerializer
{
    void Serialize(xvi writer, System.Collections.IDictionary keys, System.Collections.IDictionary values);
}

/// <summary>
/// Fields are public and mutable with no constructor, so nothing ties Length to Data's size; the
/// code that fills the object sets both.
/// </summary>
internal sealed class FrameData
{
    public long Offset;
    public int Version;
    public byte[] Data;
    public int Length;
}

internal interface IDocumentFactory
{
    FontDescriptor Create(ContentSource source);
}

internal interface IAttributeBag
{
    /// <summary>
    /// Gets and sets values by string name.
    /// </summary>
    object this[string name]
    {
        get;
        set;
    }
    jkv GetSettings();
    void SetSettings(jkv settings);
    wir GetCache();
    onj GetContext();
    ObjectCache GetOwner();
    void SetOwner(ObjectCache owner);
    qft GetHandle();
}

internal interface IFilter
{
    bool Matches(kvq item);
}

internal interface IIndexedStore
{
    void Set(int index, dzv value, bool overwrite);
    dzv Get(int index);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSValueList")]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface ICssValueList
{
    [DomName("length")]
    int Length
    {
        get;
    }

    /// <summary>
    /// Indexed by int position, with Length giving the number of items.
    /// </summary>
    [DomName("item")]
    CssValue this[int index]
    {
        get;
    }

}

internal interface IPairSource
{
    JsType GetKind();
    Token GetSecond();
}

internal interface INamed
{
    string GetName();
}

/// <summary>
/// Each named value is one bit with Regular at 0, so styles combine by OR: Bold | Italic is 3 and
/// Bold | Underline is 5.
/// </summary>
internal enum TextStyleFlags
{
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}

internal interface IEntryLookup
{
    abmd GetKind();
    uye GetMetadata();
}

internal interface IResolver2 : nvp
{
    IBrowserWindow Resolve(BrowserWindow window);
}

/// <summary>
/// Based on ulong, so there is room for 64 bit flags; combinations add, e.g. Transparency | Matte
/// is 3.
/// </summary>
[System.Flags]
internal enum ImageAttributes : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}

internal interface IMetaStore
{
    long[] GetLongArray();
    long[] GetLongList();
    int[] GetIntArray();
    object GetValue();
    object GetRaw();
    void SetDecimal(decimal value);
    void SetLong(long value);
    /// <summary>
    /// A second form of SetLong that adds an overwrite flag; SetDecimal comes in the same pair.
    /// </summary>
    void SetLong(long value, bool overwrite);
    void SetDecimal(decimal value, bool overwrite);
    decimal GetDecimal();
    long GetLong();
}

internal interface IConfigurable
{
    void Configure(aalg settings);
}

internal interface IIndexBuffer : irh, System.IDisposable
{
    int[] GetIndices();
}

[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal abstract class CanHandleBase
{
    public abstract bool CanHandle(IFormFieldHost host);
}

internal interface IExportable
{
    ITypedResource Export();
}

internal interface INodeTree
{
    IPdfNode GetRoot();
    INodeTree GetParent();
    IMutableNode GetFirstChild();
    ISchemaProvider GetKind();
    System.Collections.Generic.List<INodeTree> GetChildren();
    IMutableNode GetLastChild();
}

internal interface IIndexList
{
    System.Collections.Generic.List<long> GetIndices();
}

internal interface ILinkMap : IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    ILinkedNode GetHeader();
    ILinkedNode GetFooter();
    ILinkedNode GetBody();
    ILinkedNode GetTitle();
    ILinkedNode GetIcon();
    ILinkedNode GetLabel();
    ILinkedNode GetNote();
    ILinkedNode GetBadge();
    ILinkedNode GetHint();
    ILinkedNode GetTag2();
    void Remove(string key);
}

internal interface IContextSource
{
    vsn GetContext();
}

internal interface IHandler<T>
{
    /// <summary>
    /// Accept takes a typed T, while Reject takes any object as its reason.
    /// </summary>
    void Accept(T value);
    void Reject(object reason);
}

internal sealed class Envelope
{
    public qiq Owner;
    public byte[] Data;
}

internal enum PromiseState
{
    /// <summary>
    /// Pending is 0, so a newly made PromiseState defaults to pending.
    /// </summary>
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2,
}

internal interface IPixelMap : ICursorState
{
    IColorChannels GetRow(int index);
    IColorChannels GetColumn(int index);
    IDocumentInfo GetBounds();
    string GetRange(int start, int end);
    string GetRange(IColorChannels start, IColorChannels end);
}

internal interface IFloatVector : ICounter3
{
    float this[int index]
    {
        get;
        set;
    }

    /// <summary>
    /// Alongside the int indexer, a long indexer lets callers address positions past int.MaxValue.
    /// </summary>
    float this[long index]
    {
        get;
        set;
    }

}

internal interface ISegmentList
{
    System.Collections.Generic.List<IFontSource3> GetSegments();
    void AddSegment(IFontSource3 segment);
}

internal interface IVectorMath
{
    vad Add(vad first, vad second);
    void Scale(vad source, vad factor, vad result);
}

internal interface IPathNode : IListMarker
{
    void Link(IPathNode node);
    IPathNode GetNext();
    void Detach();
    rnf GetShape();
    bool IsClosed();
    void SetClosed(bool closed);
    abes Transform(abes value);
    void Split(abes value);
    int GetIndex();
    int GetDepth();
    bool IsEmpty();
    bool IsValid();
    void Apply(ICursor<IKeyRef> cursor, ResponseArgs args);
    bool Contains(int index);
    System.Collections.Generic.List<IPathNode> GetChildren();
    bool IsLeaf();
    void AddChild(IPathNode child);
    void SetChildren(System.Collections.Generic.List<IPathNode> children);
    System.Collections.Generic.List<IContextState> Collect(ResponseArgs args, int depth);
    System.Collections.Generic.List<IContextState> Filter(System.Collections.Generic.List<IContextState> states, int depth);
    int GetCount();
    int GetLevel();
    bool IsRoot();
    bool HasChildren();
    bool IsSelected();
    iyb GetData();
    IKeyRef ResolveKey(IKeyRef key);
    void Clear();
    bool IsHidden();
    bool IsLocked();
    bool IsVisible();
    /// <summary>
    /// This Collect form threads a Stack&lt;IPathNode&gt; path, a key and a parent on top of the
    /// two-argument form's arguments.
    /// </summary>
    System.Collections.Generic.List<IContextState> Collect(ResponseArgs args, int depth, System.Collections.Generic.Stack<IPathNode> path, IKeyRef key, IPathNode parent);
}

internal enum ResourceKind
{
    /// <summary>
    /// None is 0, so an unset ResourceKind means no resource kind.
    /// </summary>
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4,
}

internal interface IBinaryCipher
{
    /// <summary>
    /// Works on a byte array with extra arguments passed as object[], so their number and types
    /// aren't checked at compile time.
    /// </summary>
    byte[] Transform(byte[] data, object[] arguments);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IDocumentHolder
{
    [DomName("document")]
    IDefaultViewHolder Document
    {
        get;
    }

}

internal interface IBuildState
{
    eap Build(bool first, bool second, bool third, bool fourth);
    void Reset();
    bool IsEnabled();
    bool IsActive();
    bool IsBusy();
    void Attach(gwy target);
    bool Validate(System.Collections.Generic.Dictionary<string, iyb> values);
    bool IsComplete();
    bool HasErrors();
}

[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal abstract class SelectorBase
{
    public abstract bool Matches(IDocumentSource source);
    public abstract aags Select(IDocumentSource source);
}

internal enum LengthUnit
{
    /// <summary>
    /// Pt is 0 and becomes the default unit, while None sits last at 9 and is not the default.
    /// </summary>
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9,
}

internal interface IFontInfo
{
    System.Collections.Generic.Dictionary<string, IPointSource> GetGlyphMap();
    string[] GetFamilies();
    string GetFamily();
    int GetWeight();
    string GetStyleName();
    int GetFlags();
    System.Drawing.Font GetFont();
    float GetLineSpacing();
    System.Drawing.FontStyle GetFontStyle();
    System.Drawing.Drawing2D.Matrix GetMatrix();
    TextStyleBase GetVariant();
    TextStyleBase Derive(float size);
    /// <summary>
    /// Each Derive overload returns a TextStyleBase built from a new size, style or matrix, or from
    /// a size and a style together.
    /// </summary>
    TextStyleBase Derive(float size, System.Drawing.FontStyle style);
    TextStyleBase Derive(System.Drawing.FontStyle style);
    TextStyleBase Derive(System.Drawing.Drawing2D.Matrix matrix);
    float GetCharWidth(char character);
    System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char character, float x, float y);
}

internal interface IIntVector : ICounter3
{
    int this[int index]
    {
        get;
        set;
    }

    int this[long index]
    {
        get;
        set;
    }

}

internal interface ISerializer
{
    byte[] Encode(ymb value);
    object Decode(ymb value);
    rgn Read(ymb value, string name, double scale);
    string Write(ymb value, string name, double scale);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IConditionalAttrs
{
    [DomName("requiredFeatures")]
    xxu RequiredFeatures
    {
        get;
    }

    [DomName("requiredExtensions")]
    xxu RequiredExtensions
    {
        get;
    }

    [DomName("systemLanguage")]
    xxu SystemLanguage
    {
        get;
    }

}

internal interface IBucketMap : rao, IValueReader
{
    /// <summary>
    /// Generic methods return object, so callers cast to the bucket or map type they asked for.
    /// </summary>
    object CreateBucket<T>();
    object CreateMap<TKey, TValue>();
    int GetSlot(int key);
    bool Contains(int key);
    bool IsFull(int key);
    void Resize(int size);
    object GetValue();
}

internal interface ITextDocument
{
    /// <summary>
    /// The text is passed by ref, so the implementation may replace the caller's string variable as
    /// well as returning the pieces.
    /// </summary>
    System.Collections.Generic.List<string> Split(ref string text, pmq.pms mode);
    void SetLines(System.Collections.Generic.List<string> lines);
    string Join(string first, string second);
    void Update();
    void Insert(string text, gtv position);
    string Replace(string oldValue, string newValue);
    string ReplaceAll(string oldValue, string newValue);
    string GetText();
    void SetText(string text);
    adm GetOptions();
    void SetOptions(adm options);
    bool IsDirty();
    void SetDirty(bool dirty);
    void SetReadOnly(bool readOnly);
    bool IsReadOnly();
    void SetVisible(bool visible);
    void SetEnabled(bool enabled);
    void SetSelected(bool selected);
    void Apply(voh change);
    void Refresh();
    System.Collections.Generic.IList<scz> GetItems();
    void AddItem(scz item);
    string GetName();
    IExpressionEvaluator GetCollection();
    void SetPairs(string key, System.Collections.Generic.List<string> values);
    bool IsOpen();
    void SetOpen(bool open);
    bool IsNew();
    void SetNew(bool isNew);
    System.DateTime GetTimestamp();
    void SetTimestamp(System.DateTime timestamp);
    vsl GetHistory();
}

internal interface ISurface
{
    ISurface Duplicate();
    grn Render(System.Drawing.RectangleF bounds, xfh options, bool clip);
    bool IsReady();
}

internal interface IPropertyList : IStyleSheetCollection, IXmlNodeHolder2, IStyleSheetArray, System.Collections.Generic.IEnumerable<IStyleSheetCollection>, System.Collections.IEnumerable
{
    xak GetHead();
    void SetHead(xak head);
    qzf[] GetItems();
    void AddName(string name);
}

internal interface IMetricSource
{
    ybp GetLayout();
    ValueParser.AnchorPosition GetSpacing();
    float GetAscent();
    float GetDescent();
    float GetLineGap();
    float GetCapHeight();
    float GetXHeight();
    float GetStemWidth();
    float GetItalicAngle();
    float GetUnitsPerEm();
    int GetGlyphCount();
}

internal sealed class Chunk
{
    /// <summary>
    /// A public mutable byte array with no length field, so its size is Payload.Length.
    /// </summary>
    public byte[] Payload;
}
