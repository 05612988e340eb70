/*
 * Declares interfaces and enums for a document and DOM layer. These cover document openers, name
 * tables, value readers and converters, a node iterator, an option collection and a graphics
 * canvas, plus fixed-value enums for sample types, input types, image chunk ids, colour spaces and
 * blend modes. No interface has a body, so call order and shared state are left to implementers.
 * The enums pin integer values that can be stored or compared as plain ints.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal interface INamed2
{
    string GetName();
}

[JsAccess(JsExposureKind.Members)]
internal interface IDocumentOpener
{
    /// <summary>
    /// The three overloads differ only in where the document comes from. All return the same
    /// ReaderResult pairing a LoadStatus with a DocumentContext.
    /// </summary>
    ReaderResult<DocumentLoader.LoadStatus, DocumentContext> Open(DocumentContext context, ResourceLocator locator);
    ReaderResult<DocumentLoader.LoadStatus, DocumentContext> Open(DocumentContext context, string path);
    ReaderResult<DocumentLoader.LoadStatus, DocumentContext> Open(DocumentContext context, Stream stream);
}

internal interface INameTable
{
    /// <summary>
    /// Lookups run both ways, from uint code to string name and from name back to code. Each
    /// direction has a variant with an extra int index and one without.
    /// </summary>
    int GetIndex(uint code);
    string GetName(uint code, int index);
    string GetName(uint code);
    uint GetCode(string name, int index);
    int GetIndex(string name);
    uint GetCode(string name);
}

internal interface IObjectReader
{
    /// <summary>
    /// A Try-pattern reader: the bool reports success, and the out value must be assigned on every
    /// path, even when the read fails.
    /// </summary>
    bool TryRead(ReadContext context, object source, out ObjectValue value);
}

internal interface IValueConverter3
{
    IOperatorCollector Convert(ConversionInput input);
    IOperatorCollector ConvertBack(ConversionInput input);
}

internal interface IDocumentHost2 : IBinder, IHostService
{
    IRenderContext CreateContext(ContextOptions options);
    IDiagnosticLogger CreateReader(IBrowserWindow window);
    IWriterService CreateWriter(IBrowserWindow window);
    IServiceBinding BindServices(IServiceProvider provider);
}

/// <summary>
/// Extends IDisposable as well as offering Detach, so callers holding one can release it with a
/// using block.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("NodeIterator")]
[JsAccess(JsExposureKind.All)]
internal interface INodeIterator2 : INodeIterator, IDisposable
{
    [CssName("referenceNode")]
    DomNode ReferenceNode
    {
        get;
    }

    [CssName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode
    {
        get;
    }

    [CssName("nextNode")]
    DomNode NextNode();

    [CssName("previousNode")]
    DomNode PreviousNode();

    [CssName("detach")]
    void Detach();
}

/// <summary>
/// UBYTE is 0, so default(SampleType) and any zero-initialised field read as UBYTE.
/// </summary>
internal enum SampleType : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}

/// <summary>
/// Numbering starts at 1, so default(InputType), which is 0, matches no named member and needs its
/// own case when switched on.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Type)]
internal enum InputType : int
{
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22,
}

/// <summary>
/// Values are whole 32-bit ints, not bit flags, so a read value must equal one member exactly; any
/// other int falls outside the enum.
/// </summary>
internal enum WebPChunkType : int
{
    Lossy = 1448097824,
    Lossless = 1448097868,
    Extended = 1448097880,
    Anim = 1095649613,
    Anmf = 1095650630,
    Alph = 1095520328,
    Xmp = 1481461792,
    Exif = 1163413830,
    Iccp = 1229144912,
}

internal interface IItemHolder
{
    List<ITaskSource> GetItems();
    void AddItem(ITaskSource item);
}

internal interface IResourceProvider2
{
    IStyleCache GetResource();
}

/// <summary>
/// T is contravariant, so an IDistanceMeasure&lt;object&gt; can be used wherever an
/// IDistanceMeasure&lt;string&gt; is expected.
/// </summary>
internal interface IDistanceMeasure<in T>
{
    double Measure(T first, T second);
}

/// <summary>
/// The struct constraint admits only non-nullable value types for T. The overloads take no
/// attribute, a single pair, or an array of pairs.
/// </summary>
internal abstract class AttributeWriter<T> : IUriParts where T : struct
{
    public abstract void Write(T value);
    public abstract void Write(T value, KeyValuePair<string, object> attribute);
    public abstract void Write(T value, KeyValuePair<string, object>[] attributes);
}

internal interface IBinaryContent
{
    bool IsEmpty();
    bool IsValid();
    string GetText();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    int Parse(string text);
    void Accept(IGraphicsState state);
    /// <summary>
    /// Redeclaring ToString adds no burden, because every class already inherits a public
    /// object.ToString that satisfies it.
    /// </summary>
    string ToString();
}

/// <summary>
/// Each value is a distinct power of two, from 1 up to 4096 for Unknown. Members therefore never
/// share bits, although the enum carries no Flags attribute.
/// </summary>
internal enum ColorSpace2 : int
{
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 16,
    CalRGB = 32,
    Lab = 64,
    ICCBased = 128,
    Indexed = 256,
    Pattern = 512,
    Separation = 1024,
    DeviceN = 2048,
    Unknown = 4096,
}

internal interface IDescriptor : IOwnedObject, IDescriptorBase
{
    /// <summary>
    /// T has no constraint and the result is typed object, so callers must cast the returned value
    /// themselves.
    /// </summary>
    object Create<T>();
    bool IsReadOnly();
    string GetDisplayName();
}

internal interface IEntryCollection
{
    void AddEntry(EntryData entry);
    List<IRangeValue> GetEntries();
}

internal interface IElementSelector : IPageRenderer2
{
    List<Element2> SelectElements(List<SelectorItem> selectors);
    /// <summary>
    /// The constraint ensures any resolved TValue implements IService.
    /// </summary>
    TValue ResolveService<TValue>(string name) where TValue : IService;
}

internal interface IReaderSource2
{
    TextReader GetReader();
}

/// <summary>
/// Values run 0 to 7 in order with no gaps, so the numeric value equals the number in each name.
/// </summary>
internal enum OptionIndex : int
{
    Index0 = 0,
    Index1 = 1,
    Index2 = 2,
    Index3 = 3,
    Index4 = 4,
    Index5 = 5,
    Index6 = 6,
    Index7 = 7,
}

internal interface IXmlWriter
{
    void WriteNode(IErrorContext context);
    void Flush();
    void Close();
    void WriteAttribute(string name, string value);
    void WriteAttributeRaw(string name, string value);
    void WriteText(string text);
    void WriteElement(string prefix, string localName, string namespaceUri, IStringTable table);
    void WriteStartElement(string prefix, string localName, string namespaceUri);
    /// <summary>
    /// WriteChars and WriteRaw each take a slice of buffer, described by a start index and a count
    /// of characters.
    /// </summary>
    void WriteChars(char[] buffer, int index, int count);
    void WriteRaw(char[] buffer, int index, int count);
    void WriteComment(string text);
}

internal interface IItemCollection3 : IOwnedObject
{
    int GetCount();
    void AppendEntry(string name, string prefix, string namespaceUri, ColorValue value);
    ItemEntry GetItemAt(int index);
    QueryResult<object> Query(bool deep);
}

internal interface IDeferredOperations
{
    void Perform();
    void Cancel();
}

/// <summary>
/// None is 0 and therefore the default for an unset field.
/// </summary>
internal enum ScopeKind : int
{
    None = 0,
    Small = 1,
    All = 2,
}

internal interface IOptionProvider2
{
    OptionSet GetOptions();
    IPolicy GetPolicy();
}

internal interface IBlock
{
    void Begin();
    void End();
}

/// <summary>
/// Values run 0 to 15 without gaps, so any member fits in four bits; Normal, being 0, is the
/// default.
/// </summary>
internal enum BlendMode : int
{
    Normal = 0,
    Multiply = 1,
    Screen = 2,
    Overlay = 3,
    Darken = 4,
    Lighten = 5,
    ColorDodge = 6,
    ColorBurn = 7,
    HardLight = 8,
    SoftLight = 9,
    Difference = 10,
    Exclusion = 11,
    Hue = 12,
    Saturation = 13,
    Color = 14,
    Luminosity = 15,
}

internal interface IRefreshable2
{
    void Refresh();
}

/// <summary>
/// ITreeWalker2 already extends IMarker and IDisposable, so listing them here adds no members.
/// </summary>
internal interface IGridLayout : ITreeWalker2, IMarker, IDisposable, IItemSource
{
    int GetWidth3();
    void SetWidth(int width);
    int GetHeight();
    void SetHeight(int height);
    void SetChildren(IEnumerable<IRenderState> children);
}

internal interface IAttributeMap : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INamedValue2 GetFirstItem();
    INamedNodeCollection GetLastItem();
    IMetadataRecord GetNextItem();
}

internal interface IMemoryCleaner
{
    void FreeMemory();
}

/// <summary>
/// Offers both a string indexer and an int indexer, plus NamedItem, so an element can be reached by
/// name or by position.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("HTMLOptionsCollection")]
[JsAccess(JsExposureKind.Type)]
internal interface IOptionCollection : IEnumerable<Element2>, System.Collections.IEnumerable
{
    Element2 this[string name]
    {
        get;
    }

    [CssName("item")]
    Element2 this[int index]
    {
        get;
    }

    [CssName("length")]
    int Length
    {
        get;
    }

    [CssName("namedItem")]
    Element2 NamedItem(string name);
}

/// <summary>
/// Begin and End bracket work on the canvas. AppendPolygon and AppendCurveSegment each have a
/// second overload that adds a trailing closed flag.
/// </summary>
[JsAccess(JsExposureKind.Members)]
internal interface IGraphicsCanvas4
{
    RenderQuality GetState();
    void SetState(RenderQuality state);
    bool IsClipped();
    object Clone();
    void Compose(IGraphicsCanvas4 other, IGraphicsMatrix matrix);
    void End();
    void Begin();
    void Apply(IGraphicsMatrix matrix);
    void AppendRectangle(float x, float y, float width, float height);
    void AppendCurve(float x1, float y1, float x2, float y2, float x3, float y3);
    void AppendArc(float x, float y, float radius, float startAngle, float sweepAngle);
    void AppendEllipse(float x, float y, float width, float height);
    void AppendPolygon(float x, float y, float width, float height, float angle);
    void AppendPolygon(float x, float y, float width, float height, float angle, bool closed);
    void AppendCurveSegment(float x, float y, float width, float height, float startAngle, float sweepAngle, float rotation);
    void AppendCurveSegment(float x, float y, float width, float height, float startAngle, float sweepAngle, float rotation, bool closed);
}
