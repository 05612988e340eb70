/*
 * Declares internal interfaces, a callback delegate, enums, an abstract exception base and
 * field-only record classes, none with method bodies. A few types are built on each other:
 * INamedCollection and IXmpFieldCollection are each an entry of the kind they index,
 * IFlaggedXmpEntry extends IXmpEntry, and IAnnotationTarget, declared in GetLibraryUsage.cs,
 * extends IElementContainer. IImageData, IContentHolder and ICssCharsetRule carry
 * ComVisible(true), so they are visible to COM, and most of their members are given lowercase
 * script names through CssNameAttribute.
 */
using System;

/// <summary>
/// Any method that takes one T and returns nothing fits this delegate, so a lambda such as v =&gt;
/// list.Add(v) can be passed where a ValueCallback&lt;T&gt; is expected.
/// </summary>
internal delegate void ValueCallback<T>(T value);

internal interface IOperationSink
{
    void OnBegin(kzf operation, vrx state);

    void OnEnd(kzf operation, vrx state);

    void OnApply(kzf operation, vrx state);
}

[System.Runtime.InteropServices.ComVisible(true), DomAttribute, JsAccessAttribute((JsExposureKind)1)]
internal interface IImageData
{
    [CssNameAttribute("width")]
    ulong Width { get; }

    [CssNameAttribute("height")]
    ulong Height { get; }

    [CssNameAttribute("data")]
    ktr Data { get; }
}

internal interface IHandleProvider
{
    fah GetHandle();
}

internal interface IFvaProvider
{
    ColorSpace GetFva();
}

/// <summary>
/// IAnnotationTarget, the element type of GetItems and GetItemsOfType, itself extends this
/// interface, and GetChildren returns this interface's own base type, so containers can appear
/// among the children and items of other containers.
/// </summary>
internal interface IElementContainer : IDocumentContext3
{
    System.Collections.Generic.List<IDocumentContext3> GetChildren();

    System.Collections.Generic.List<IAnnotationTarget> GetItems();

    System.Collections.Generic.List<IAnnotationTarget> GetItemsOfType(anp kind);

    System.Collections.Generic.List<IComparableBase> GetFields();
}

/// <summary>
/// Being both an IXmpEntry and an IEnumerable&lt;IXmpEntry&gt;, a collection is itself an entry, so
/// collections can nest inside other collections; the string indexer fetches one entry by name.
/// </summary>
internal interface INamedCollection : IRuleCollection, System.Collections.Generic.IEnumerable<IXmpEntry>, System.Collections.IEnumerable, IXmlAccessor, IXmpEntry, yqc
{
    IXmpEntry this[string name] { get; }
}

internal interface IContentWriter : ytz
{
    void WriteSection(iga section);

    void WriteBlock(hlp block);

    void WriteElement(vwf element);

    void Flush();
}

internal interface IFontSubsettingSettings
{
    void SetStrategy(DraneZo.FontSubsetStrategy strategy);
}

/// <summary>
/// SetItems takes the same IStreamSession2 type that GetItems returns, so a value read from one
/// object can be handed back to this or another INamedValues.
/// </summary>
internal interface INamedValues : ISymbolMap, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    IStreamSession2 GetNames();

    IContentElement GetValues3();

    IStreamSession2 GetItems();

    void SetItems(IStreamSession2 items);
}

internal interface IGraphicsState
{
    mkd GetFillColor();

    bool HasFeature(IBinaryContent feature);

    void SetLineWidth(float width, bool scaled);

    void SetMiterLimit(float limit, bool scaled);

    void SaveState();

    void RestoreState();

    void BeginPath();

    void EndPath();

    void ClosePath();

    void Stroke();

    void Fill();

    void ClipPath();

    void BeginText();

    void EndText();

    void FillAndStroke();

    void SetFontSize(int size);

    void SetRenderMode(int mode);

    void SetVisible(bool visible);

    IFormatSettings GetMatrix();

    txq GetFont(bool stroking);

    void SetFont(txq font, bool stroking);

    System.Text.Encoding GetEncoding(bool stroking);

    void SetEncoding(System.Text.Encoding encoding, bool stroking);

    txq GetStrokeColor();

    void SetStrokeColor(txq color);

    txq GetFillPattern();

    void SetFillPattern(txq pattern);

    bool IsClipped();

    pwa GetShading();

    void SetShading(pwa shading);

    void SetCharSpacing(int spacing);

    void SetWordSpacing(int spacing);

    void PushClip();

    void PopClip();

    System.Collections.Generic.IDictionary<int, pwa> GetStateMap();

    /// <summary>
    /// Stack&lt;T&gt; is last-in first-out, so the pwa pushed most recently is the first one Pop or
    /// Peek returns.
    /// </summary>
    System.Collections.Generic.Stack<pwa> GetStateStack();

    void SetDepth(int depth);

    int GetDepth();

    void SetAlpha(int alpha);

    bool IsDashed();

    void SetDashed(bool dashed);

    IMetrics GetDash();

    void SetDash(IMetrics dash);

    void SetJoinStyle(kbr style);

    int GetJoinStyle();

    void SetCapStyle(int style);

    ucn GetBlendMode();

    void SetBlendMode(ucn mode);

    IGraphicsState2 GetSoftMask();

    void SetSoftMask(IGraphicsState2 mask);

    IFontSettings GetTextMatrix();

    void SetTextMatrix(IFontSettings matrix);

    void SetRotation(int rotation);

    /// <summary>
    /// The array and a separate length are passed, so the number of meaningful bytes can be smaller
    /// than data.Length, e.g. 1500 image bytes held in a 4096-byte buffer.
    /// </summary>
    void SetInlineImage(byte[] data, int length, bool compressed);

    void SetSmoothing(bool smoothing);

    IGraphicsContext4 GetContext();

    void SetFlatness(int flatness);

    void SetOverprint(bool overprint);

    void SetTransform(aagb transform);

    hes GetHints();

    void SetHints(hes hints);

    boc GetPattern();

    IDrawingState GetDrawingState();

    byte[] GetPayload();

    void SetPayload(byte[] payload);

    void SetLayer(int layer);

    void SetKnockout(bool knockout);

    bool IsKnockout();

    hxs GetGroup();

    void SetIsolated(bool isolated);

    void SetAntialias(bool antialias);

    void SetTextRise(int rise);

    void ResetState();
}

internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}

/// <summary>
/// Any is 0, so a DisplayMode field never assigned reads as Any; in the same way TextAlignment
/// defaults to Left, ChoiceKind to None and ListStyle to BulletList.
/// </summary>
internal enum DisplayMode
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal interface IConverter
{
    qjg Convert(fzs source);
}

/// <summary>
/// Being abstract, it can't be created or thrown directly; each concrete subclass supplies
/// GetValue, which returns object, so callers must cast the result to the type they expect.
/// </summary>
internal abstract class DomException : System.SystemException
{
    public abstract object GetValue();
}

[System.Runtime.InteropServices.ComVisible(true), JsAccessAttribute((JsExposureKind)1)]
internal interface IContentHolder
{
    jak Content { get; }
}

/// <summary>
/// The class constraint limits T to reference types.
/// </summary>
internal interface IFlaggedCollection<T> : IDisposalHandler<T> where T : class
{
    bool GetIsReadOnly();

    void SetIsReadOnly(bool value);

    bool GetIsSealed();

    void SetIsSealed(bool value);

    bool GetIsFixed();

    void SetIsFixed(bool value);
}

/// <summary>
/// String, TextReader and INodeProvider2 inputs each have a generic overload returning T and a
/// variant taking a System.Type chosen at run time; only the reader and node inputs also have an
/// untyped overload returning object.
/// </summary>
internal interface IDeserializer
{
    T DeserializeText<T>(string text);

    T Deserialize<T>(System.IO.TextReader reader);

    object Deserialize(System.IO.TextReader reader);

    object DeserializeTextAs(string text, System.Type type);

    object DeserializeReaderAs(System.IO.TextReader reader, System.Type type);

    T DeserializeNode<T>(INodeProvider2 node);

    object DeserializeNode(INodeProvider2 node);

    object DeserializeNodeAs(INodeProvider2 node, System.Type type);
}

internal interface IStringSetter
{
    void SetFirst(string value);

    void SetSecond(string value);
}

internal interface IIdentified
{
    string GetIdentifier();
}

internal interface IErrorFactory
{
    hjd CreateError(string message);

    hjd WrapError(System.Exception exception, bool rethrow);

    IEventListener CreateListener(HttpSession session, tvd target, string code);

    IEventListener CreateObjectListener(HttpSession session, tvd target, object handler);
}

internal enum TextAlignment
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}

/// <summary>
/// BeginRender returns an IDisposable, the same type both Render overloads take as their session,
/// so a caller can pass that handle in and dispose it with using when rendering ends.
/// </summary>
internal interface IPageRenderer
{
    System.IDisposable BeginRender();

    void Render(System.IDisposable session, IGraphicsCanvas canvas, System.Threading.CancellationToken cancellationToken, LockTarget[] targets);

    void Render(System.IDisposable session, IGraphicsCanvas canvas, System.Threading.CancellationToken cancellationToken, Element2[] elements, LockTarget[] targets);
}

[System.Runtime.InteropServices.ComVisible(true), ComVisibleAttribute, CssNameAttribute("CSSCharsetRule"), JsAccessAttribute((JsExposureKind)3)]
internal interface ICssCharsetRule : ICSSRule
{
    [CssNameAttribute("encoding")]
    string Encoding { get; set; }
}

internal interface IRecordReader
{
    System.Collections.Generic.List<Group> ReadRecords(System.IO.Stream stream, int count);
}

internal interface IElementVisitor
{
    void Visit(IVisitor3 visitor);
}

internal enum ChoiceKind
{
    None = 0,
    Single = 1,
    Multiple = 2,
}

/// <summary>
/// Matches IXmpEntry member for member, with sp and fly in place of the XmpField types and
/// IUrlAccessor as the parent type; AddField takes a whole field while RemoveField finds one by
/// name.
/// </summary>
internal interface IXmpNode : gqa
{
    IUrlAccessor GetParent();

    fly GetFieldType();

    sp GetField();

    sp[] GetFields();

    bool HasFields();

    void AddField(sp field);

    void RemoveField(string name);
}

internal interface IDictionaryProperties
{
    object this[string key] { get; set; }

    rhc GetDocumentInfo();

    void SetDocumentInfo(rhc info);

    ool GetMetadata();

    fgh GetCatalog();

    xym GetAction();

    void SetAction(xym action);

    xbn GetPermissions();
}

internal interface IByteSearch
{
    bool Contains(byte value);

    bool ContainsAt(byte[] buffer, int offset);

    bool ContainsChar(char value);

    bool ContainsCharAt(char[] buffer, int offset);

    bool MatchesAt(byte[] buffer, int offset);

    int GetLength();

    void Replace(byte[] oldValue, byte[] newValue);
}

/// <summary>
/// GetParent returns IXmlAccessor, which INamedCollection also extends.
/// </summary>
internal interface IXmpEntry : yqc
{
    IXmlAccessor GetParent();

    DraneZo.XmpFieldType GetFieldType();

    DraneZo.XmpField GetField();

    DraneZo.XmpField[] GetFields();

    bool HasFields();

    void AddField(DraneZo.XmpField field);

    void RemoveField(string name);
}

internal interface IListItemProvider
{
    System.Collections.Generic.List<IMatrixTransform> GetListItems(pia source);
}

internal enum ListStyle
{
    BulletList = 0,
    NumberedList = 1,
}

internal interface IPathArray : juz, System.IDisposable
{
    IScalarSource GetPath();

    double[] GetValues();
}

/// <summary>
/// Filter returns the same IPathSource type it takes, so its calls can be chained; the other three
/// return IByteCursor and take a ContentContext, and FilterWithContext also takes a hub owner.
/// </summary>
internal interface IFilterTransform
{
    IPathSource Filter(IPathSource source, ColorSpace colorSpace);

    IByteCursor FilterWithOptions(IPathSource source, ColorSpace colorSpace, ContentContext context);

    IByteCursor FilterWithContext(hub owner, IPathSource source, ColorSpace colorSpace, ContentContext context);

    IByteCursor Reduce(IPathSource source, ColorSpace colorSpace, ContentContext context);

    void Reset();
}

internal interface IMeasureProvider
{
    string GetUnit();

    /// <summary>
    /// Returning an IMeasureProvider lets scaling calls be chained, e.g. Scale(2f).Scale(0.5f).
    /// </summary>
    IMeasureProvider Scale(float factor);

    float GetAngle();

    float GetWidth(int start, int end);

    float GetHeight(int start, int end);
}

internal interface IStringTransform
{
    string Transform(string value);
}

internal interface IValueConverter : IPolygonRenderer
{
    zgx ConvertValue(object value);
}

internal interface IDocumentSummarizer
{
    /// <summary>
    /// The token is Nullable&lt;CancellationToken&gt;, so a caller may pass null, which is a
    /// different value from CancellationToken.None.
    /// </summary>
    System.Threading.Tasks.Task<string> SummarizeAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}

internal interface IRenderState : IWatchable, ITreeWalker2, IMarker, System.IDisposable
{
    int GetLineCount();

    void SetLineCount(int count);

    ChannelId GetStyle();

    void SetStyle(ChannelId style);

    bool IsEnabled2();

    void SetEnabled(bool enabled);

    int GetOffset();

    void SetOffset(int offset);

    int GetLevel();

    void SetLevel(int level);

    ChannelId GetTheme();

    void SetTheme(ChannelId theme);
}

internal interface IStreamConverter
{
    drp Convert(oxp source, fja options, System.IO.TextWriter writer, System.IServiceProvider services);
}

internal interface ITextEscaper
{
    string Escape(string text);

    string EscapeWithOptions(string text, bool escapeQuotes, bool escapeNonAscii);

    char EscapeChar(char value);

    char EscapeCharWithOptions(char value);

    /// <summary>
    /// The builder is passed by ref, so the callee can replace the caller's gbk variable, and if
    /// gbk is a struct its changes reach the caller rather than a copy.
    /// </summary>
    void EscapeTo(char value, ref gbk builder);
}

/// <summary>
/// As with INamedCollection, the collection is itself an IXmpNode and enumerates IXmpNode, so
/// collections nest; the indexer picks a child by name.
/// </summary>
internal interface IXmpFieldCollection : IIndexedCollection4, System.Collections.Generic.IEnumerable<IXmpNode>, System.Collections.IEnumerable, IUrlAccessor, IXmpNode, gqa
{
    IXmpNode this[string name] { get; }
}

internal interface IDocumentEventSink
{
    System.Collections.Generic.List<ITreeNavigator> GetPendingItems();

    void AddPending(ITreeNavigator item);

    void RemovePending(ITreeNavigator item);

    void Visit(grv node);
}

[System.Runtime.InteropServices.ComVisible(true), JsAccessAttribute((JsExposureKind)3)]
internal interface IBoundedObject : gsv, IResourceHolder, IDisposableHandle, System.IDisposable
{
    /// <summary>
    /// RectangleF is a struct, so GetBounds hands back a copy; changing that copy has no effect on
    /// the object until it is passed to SetBounds.
    /// </summary>
    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF bounds);

    float GetOpacity();

    void SetOpacity(float opacity);
}

internal interface IToggleState : IWatchable, ITreeWalker2, IMarker, System.IDisposable
{
    bool GetIsActive();

    void SetIsActive(bool active);
}

internal interface IFlaggedXmpEntry : IXmpEntry, yqc
{
    bool GetIsFlagged();
}

internal interface IFontInfo
{
    /// <summary>
    /// Returning another IFontInfo lets fonts be linked parent to child.
    /// </summary>
    IFontInfo GetParentFont();

    string GetFontName();

    int GetFlags();

    bool IsSymbolic();

    IExtendedObject GetFontFile();

    double GetItalicAngle();

    bool IsFixedPitch();

    /// <summary>
    /// Dictionary keys are unique, so each int code maps to at most one kkm; the indexer throws
    /// KeyNotFoundException for a missing code while TryGetValue returns false.
    /// </summary>
    System.Collections.Generic.Dictionary<int, kkm> GetWidths();

    double GetAscent();

    double GetDescent();

    IMatrixTransform2 GetFontBBox();

    IMatrixTransform2 GetFontMatrix();

    qqx GetEncoding();

    double GetCapHeight();

    double GetStemV();

    gfa GetCharSet();

    IGlyphInfo GetGlyph(int code);
}

internal interface IWidthMeasure
{
    double MeasureWidth(string text);
}

internal interface ITransformState
{
    bool IsIdentity();

    zne GetMatrix();

    cyy GetClip();

    uint GetFlags();

    void SetFlags(uint flags);

    double GetScaleX();

    void SetScaleX(double value);

    double GetScaleY();

    void SetScaleY(double value);

    double GetSkewX();

    void SetSkewX(double value);

    double GetSkewY();

    void SetSkewY(double value);

    double GetTranslateX();

    double GetTranslateY();

    double Distance(Measurement first, Measurement second);

    double DistanceTo(Measurement point);

    zne Transform(Measurement point);

    double Sin(double value);

    double Cos(double value);

    double Tan(double value);

    double Sqrt(double value);

    double Abs(double value);

    double SetNumber(string name, double value);
}

/// <summary>
/// Public mutable fields with no constructor, so Offsets and Codes stay null and the numeric fields
/// stay zero until assigned.
/// </summary>
internal sealed class CmapTable
{
    public int Version;
    public long Length;
    public int Format;
    public System.Collections.Generic.List<int> Offsets;
    public int[] Codes;
    public long Checksum;
    public long Reserved;
}

/// <summary>
/// Adds platform and encoding ids and a glyph index array to RangeInfo; GlyphIndexes is null until
/// assigned.
/// </summary>
internal sealed class CmapSubtable : RangeInfo
{
    public int PlatformId;
    public int EncodingId;
    public int[] GlyphIndexes;
}

internal interface IResourceLocator
{
    ckf LocateResource(apw request);
}
