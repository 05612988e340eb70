/// <summary>
/// Declares internal contracts, value enums, plain field holders and delegates used across the
/// library, with no method bodies or behaviour of their own. The interfaces fix signatures only:
/// saving and writing documents, text formatting and export, PDF element and node trees, streams,
/// fonts, visitors and subscriptions. The sealed classes and the struct are bare public fields with
/// nothing to keep them consistent, so any rule about their values lives in the code that fills
/// them. No state is shared between these types, and no order of calls is set here.
/// </summary>
internal interface IDocumentSaver3 : System.IDisposable {
    IStreamDocument GetMetadata();
    IGraphicsState4 GetPages();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
/// <summary>
/// Pairs each plain char and int overload with a Nullable one, so a caller holding int? binds to
/// the nullable overload; what text a null yields is left to implementers.
/// </summary>
internal interface ITextFormatter {
    string FormatValue(char value);
    string FormatValue(System.Nullable<char> value);
    string FormatValue(int value);
    string FormatValue(System.Nullable<int> value);
    int IndexOf(string value);
    int IndexOf(char value);
    char GetCharAt(string value);
    string GetText();
    string GetFormat();
}
/// <summary>
/// Members run from 1 to 7 with no 0, so default(ShadingType) holds 0 and matches no named member;
/// code that never assigns a field of this type sees that unnamed value.
/// </summary>
internal enum ShadingType : int {
    FunctionBased = 1,
    Axial = 2,
    Radial = 3,
    FeeFormGouraudShadedTriangleMesh = 4,
    LatticeFormGouraudShadedTriangleMesh = 5,
    CoonsPatchMesh = 6,
    TenzorproductPatchMesh = 7,
}
/// <summary>
/// ElementName gives each member the lowercase name it is exposed under, separate from the C#
/// member name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[nic]
[ExtensionKind(ElementKind.Interface)]
internal interface IImageData2 {
    /// <summary>
    /// Width and Height are ulong and get-only, so neither can be negative or set through this
    /// interface.
    /// </summary>
    [ElementName("width")]
    ulong Width {
        get;
    }
    [ElementName("height")]
    ulong Height {
        get;
    }
    [ElementName("data")]
    dqa Data {
        get;
    }
}
/// <summary>
/// Every value is a getter method paired with a SetX method rather than a property.
/// </summary>
internal interface IShapeNode {
    int Index();
    void SetIndex(int value);
    int Depth();
    void SetDepth(int value);
    /// <summary>
    /// Children hands back a List, which callers can change in place, while SetChildren replaces
    /// the whole list.
    /// </summary>
    System.Collections.Generic.List<IShapeNode> Children();
    void SetChildren(System.Collections.Generic.List<IShapeNode> value);
    int Order();
    void SetOrder(int value);
    int Weight();
    void SetWeight(int value);
    ITextMetrics2 Style();
    void SetStyle(ITextMetrics2 value);
    float Scale();
    void SetScale(float value);
    float Opacity();
    void SetOpacity(float value);
}
/// <summary>
/// Slice takes a start and an end position, not a length.
/// </summary>
internal interface ITextSequence {
    int Length();
    char CharAt(int index);
    ITextSequence Slice(int start, int end);
}
/// <summary>
/// None is 0, so an unassigned ResourceCategory reads as None; the other names match the PDF
/// resource dictionary categories.
/// </summary>
internal enum ResourceCategory : int {
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4,
}
internal interface IPdfElement {
    INodeContainer GetParent2();
    void SetParent(INodeContainer parent);
    System.IO.Stream GetStream();
    string GetName();
    bool IsReadOnly();
    bool IsLocked();
    bool IsVisible();
    bool IsEmpty();
    bool IsDirty();
    bool IsHidden();
    bool IsEnabled();
    bool IsDeleted();
    bool IsSelected();
    bool IsExpanded();
    IPropertyBag GetColor();
    ITextSource GetText();
    ITextNode GetMatrix();
    IDataDictionary GetAttributes();
    IValueList GetResources();
    IObjectValueHolder GetActions();
    IBoolValueHolder GetBorder();
    INodeContainer GetOwner();
    ITextContent GetLinks();
    INumericValue2 GetFonts();
    IPdfElement GetReference();
    PdfObjectType GetFilters();
    IAsyncReader GetTags();
    string ToString();
}
/// <summary>
/// ExportText returns the result as a string, while WriteText sends it to a TextWriter. Each has
/// the same five shapes: source alone, with a provider, with a flag, with both, or with a tby
/// options object.
/// </summary>
internal interface ITextExporter2 {
    string ExportText(lvq source);
    string ExportText(lvq source, ILongProvider provider);
    string ExportText(lvq source, bool flag);
    string ExportText(lvq source, ILongProvider provider, bool flag);
    string ExportText(lvq source, tby options);
    void WriteText(lvq source, System.IO.TextWriter writer);
    void WriteText(lvq source, System.IO.TextWriter writer, ILongProvider provider);
    void WriteText(lvq source, System.IO.TextWriter writer, bool flag);
    void WriteText(lvq source, System.IO.TextWriter writer, ILongProvider provider, bool flag);
    void WriteText(lvq source, System.IO.TextWriter writer, tby options);
}
/// <summary>
/// Holds a source rectangle and a target rectangle as four ints each. As a sealed class it is
/// shared by reference, unlike the RectangleBox struct, which is copied on assignment.
/// </summary>
internal sealed class ViewportBox {
    public int SourceX;
    public int SourceY;
    public int SourceWidth;
    public int SourceHeight;
    public int TargetX;
    public int TargetY;
    public int TargetWidth;
    public int TargetHeight;
}
internal delegate bool CharPredicate(string text, char value);
internal interface IDocumentTextExtractor {
    /// <summary>
    /// The token is Nullable, so passing null is a separate case at the type level from passing
    /// CancellationToken.None.
    /// </summary>
    System.Threading.Tasks.Task<string> ExtractTextAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
/// <summary>
/// Four margin sides and four padding sides are kept apart, and no field ties one to the other.
/// </summary>
internal sealed class MarginBox {
    public int MarginLeft;
    public int MarginTop;
    public int MarginRight;
    public int MarginBottom;
    public int PaddingLeft;
    public int PaddingTop;
    public int PaddingRight;
    public int PaddingBottom;
}
/// <summary>
/// Capacity and size are read separately. TryInsert, TrySetValue and Remove report success as a
/// bool rather than through the signature throwing.
/// </summary>
internal interface ISampleTable {
    int GetCapacity();
    int GetSize();
    double GetValue(int index);
    bool TryInsert(int index, double value);
    bool TrySetValue(int index, double value);
    bool Remove(int index);
    IPdfElement[] GetElements();
}
/// <summary>
/// Through IEnumerable of KeyValuePair, a foreach over this node yields string keys paired with
/// IPdfElement values.
/// </summary>
internal interface IDocumentNode3 : IDataDictionary, IPdfElement, IDrawableNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable {
    ITextNode GetDictionary();
    IPdfElement GetItem();
    IBoolValueHolder GetFirstChild();
    IBoolValueHolder GetLastChild();
    bool HasChildren();
    bool IsRoot();
    IImageDataConverter GetIterator();
}
/// <summary>
/// Save and Write each have a blocking form and a Task-returning form that takes a
/// CancellationToken; the type is also IDisposable.
/// </summary>
internal interface ISaveable : System.IDisposable {
    void Save(DraneZo.SaveOptions options);
    void Write(DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task WriteAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
internal interface IValueFormatter {
    string ToLocalizedString(System.Globalization.CultureInfo culture);
    bool CanParse(string value);
}
/// <summary>
/// MatrixTrc is 0, so a default ColorLutType reads as MatrixTrc, not as Unknown.
/// </summary>
internal enum ColorLutType : int {
    MatrixTrc = 0,
    Lut3D = 1,
    Lut4D = 2,
    LutNd = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}
/// <summary>
/// As a struct, assignment copies all four ints, and default(RectangleBox) has every field at 0.
/// </summary>
internal struct RectangleBox {
    public int Left;
    public int Top;
    public int Width;
    public int Height;
}
internal interface IEventHandlerRegistry {
    void AddHandler(hwp handler);
    void RemoveHandler(hwp handler);
    void Dispatch(hwp handler);
}
/// <summary>
/// A mixin exposed under the name ChildNode with one member, remove.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementName("ChildNode")]
[nic]
[ExtensionKind(ElementKind.Mixin)]
internal interface IRemovable {
    [ElementName("remove")]
    void Remove();
}
/// <summary>
/// None is 0; the stream, document, sequence and mapping events come in start and end pairs.
/// </summary>
internal enum ParserEventType : int {
    None = 0,
    StreamStart = 1,
    StreamEnd = 2,
    DocumentStart = 3,
    DocumentEnd = 4,
    Alias = 5,
    Scalar = 6,
    SequenceStart = 7,
    SequenceEnd = 8,
    MappingStart = 9,
    MappingEnd = 10,
    Comment = 11,
}
/// <summary>
/// One Visit overload per node type. Overload choice happens at compile time from the argument's
/// static type, so a node held as a base type does not reach its specific overload.
/// </summary>
internal interface IVisitor5 {
    void Visit(jcz node);
    void Visit(pnm node);
    void Visit(zzq node);
    void Visit(coo node);
    void Visit(xcr node);
    void Visit(acv node);
    void Visit(uew node);
    void Visit(aalr node);
    void Visit(lmb node);
    void Visit(fbv node);
    void Visit(aaem node);
    void Visit(njc node);
    void Visit(fsg node);
    void Visit(NodeContainer node);
    void Visit(lju node);
    void Visit(zbd node);
    void Visit(jgs node);
    void Visit(smz node);
    void Visit(hsr node);
    void Visit(nhf node);
    void Visit(lvf node);
    void Visit(wqo node);
    void Visit(wcc node);
    void Visit(ksp node);
    void Visit(isg node);
    void Visit(uzp node);
    void Visit(dvt node);
    void Visit(abl node);
    void Visit(dlg node);
    void Visit(mni node);
    void Visit(oen node);
    void Visit(hyh node);
    void Visit(fix node);
    void Visit(mnn node);
    void Visit(fln node);
    void Visit(yni node);
}
internal interface IDoubleParser {
    double ParseDouble(string value);
}
/// <summary>
/// Nine consecutive values from Stage0 = 0 to Stage8 = 8.
/// </summary>
internal enum Stage : int {
    Stage0 = 0,
    Stage1 = 1,
    Stage2 = 2,
    Stage3 = 3,
    Stage4 = 4,
    Stage5 = 5,
    Stage6 = 6,
    Stage7 = 7,
    Stage8 = 8,
}
/// <summary>
/// GetCount and GetItem(int) together give indexed access to the items.
/// </summary>
internal interface IFontProgram {
    pzm GetCmap();
    void Attach(IGraphicsContext3 context);
    string GetName();
    Axis GetMetrics(IDataSource source);
    void SetMetrics(IDataSource source);
    int GetCount();
    mod GetItem(int index);
}
/// <summary>
/// Source and View are public mutable fields with no checks.
/// </summary>
internal abstract class ElementBase2 : ozf {
    public cln Source;
    public ViewContext View;
}
/// <summary>
/// Seek takes a System.IO.SeekOrigin, so offsets count from the start, the current position or the
/// end, while Position and Length are long.
/// </summary>
internal interface IRandomAccessStream {
    pqx GetReader();
    IBufferHolder2 GetWriter();
    bool IsClosed();
    long Position();
    long Length();
    double GetRatio();
    bool CanSeek();
    void Seek(long offset, System.IO.SeekOrigin origin);
    void Close();
}
/// <summary>
/// Mixes int and long fields as public mutable values, and nothing checks one field against
/// another.
/// </summary>
internal sealed class TableHeader {
    public int Version;
    public long Size;
    public int Flags;
    public long Offset;
    public long Checksum;
    public long DataOffset;
    public long Length;
    public long Stride;
    public long Capacity;
    public int Count;
    public int Reserved;
    public int Alignment;
    public int Padding;
}
/// <summary>
/// The two Emit overloads differ only in their last parameter type, cle or zvt.
/// </summary>
internal interface IResolver4 {
    void Collect(IVisitor3 visitor, System.Collections.Generic.List<INodeTree3> results);
    INodeTree3 Resolve(IVisitor3 visitor);
    sxv CreateSymbol(jip source, frf info);
    ulg CreateReference(jip source, meh info);
    jwy CreateScope(sxv symbol, bbi info);
    nkl CreateBinding(sxv symbol, qjy info);
    aalo Emit(sxv symbol, zay target, cle info);
    aalo Emit(sxv symbol, zay target, zvt info);
}
/// <summary>
/// Subscribe returns an IDisposable; under the usual observer convention, disposing it ends the
/// subscription.
/// </summary>
internal interface ISubscriber<T> {
    System.IDisposable Subscribe(IObserver<T> observer);
}
internal interface IDocumentTree : IDrawableNode {
    oqp GetRoot();
    INumericTextNode GetMetadata();
}
/// <summary>
/// Each Description repeats its member's name, so a lookup by description gives the same text as
/// ToString.
/// </summary>
[bpj]
internal enum TokenKind2 : int {
    [System.ComponentModel.Description("StartTag")]
    StartTag = 0,
    [System.ComponentModel.Description("EndTag")]
    EndTag = 1,
    [System.ComponentModel.Description("Character")]
    Character = 2,
    [System.ComponentModel.Description("Comment")]
    Comment = 3,
    [System.ComponentModel.Description("Doctype")]
    Doctype = 4,
    [System.ComponentModel.Description("Attribute")]
    Attribute = 5,
    [System.ComponentModel.Description("EOF")]
    EOF = 6,
}
internal interface ISelector {
    BinaryBase Select(HandleBase[] candidates, HandleBase current);
}
/// <summary>
/// NON_JOINING is 0, so an unassigned JoiningType reads as non-joining.
/// </summary>
internal enum JoiningType : int {
    NON_JOINING = 0,
    JOIN_CAUSING = 1,
    DUAL_JOINING = 2,
    LEFT_JOINING = 3,
    RIGHT_JOINING = 4,
    TRANSPARENT = 5,
}
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind(ElementKind.Mixin)]
internal interface IPageAnnotations {
    lio GetAnnotations();
    void SetAnnotations(lio annotations);
    owg GetActions();
    void SetActions(owg actions);
}
internal interface IEqualityChecker {
    bool IsSame(int first, int second);
}
/// <summary>
/// GetChildren and GetChild each come with and without a bool flag.
/// </summary>
internal interface ITextNormalizer : ITextNormalizer2 {
    hze GetOwner();
    void Reset();
    string Normalize(string text, bool first, bool second);
    void Apply(ITextSource source, bool flag);
    char GetFlag(int index, bool flag);
    /// <summary>
    /// Result is passed by ref, so the callee can write into the caller's own variable.
    /// </summary>
    void Lookup(int index, bool flag, ref wvh result);
    cze[] GetChildren(ITextSource source);
    cze[] GetChildren(ITextSource source, bool flag);
    cze GetChild(int index);
    cze GetChild(int index, bool flag);
}
/// <summary>
/// WithFlag and WithItems return IScopeNode, the same type GetStyle returns.
/// </summary>
internal interface IOptionsBuilder {
    IScopeNode GetStyle();
    IPathBuilder5 GetLayout();
    IPathBuilder6 GetTheme();
    IPathBuilder3 GetSettings();
    IPathBuilder4 GetFormat();
    ITextBuilder GetTextBuilder();
    IChunkWriter GetScope();
    IBuilder GetContext();
    IScopeNode WithFlag(bool flag);
    IScopeNode WithItems(System.Collections.Generic.List<IDocumentStream> items);
}
/// <summary>
/// Under the System.IO.Compression convention, leaveOpen says whether disposing the wrapper also
/// closes the stream passed in. One CreateDecompressor overload has no such parameter.
/// </summary>
internal interface IStreamFactory2 {
    IEntryCollection CreateStream();
    IEntryCollection CreateStream(System.IO.Stream stream);
    uop CreateCompressor(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    xfl CreateDecompressor(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    xfl CreateDecompressor(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    StreamBase CreateWrappedStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
internal interface ITimeZoneHolder {
    System.Collections.Generic.IList<gp> GetItems();
    System.TimeZoneInfo GetTimeZone();
    void SetTimeZone(System.TimeZoneInfo timeZone);
    void Attach(mky item);
}
/// <summary>
/// GetPage returns a single qje, and GetPages returns them all as an array.
/// </summary>
internal interface IPdfDocumentContext : INodeWrapper {
    IXmlSettings GetCatalog();
    pbv GetInfo();
    qje GetPage();
    qje[] GetPages();
    bool IsEncrypted();
    void AddPage(qje page);
    void SetPassword(string password);
}
/// <summary>
/// The constraint TResult : TSource means every result is also a TSource, so a mapper can keep the
/// type or narrow it but never widen it.
/// </summary>
internal delegate TResult TypeMapper<TSource, TResult>(TSource source) where TResult : TSource;
internal abstract class AcceptorBase : cdf {
    public abstract bool Accepts(onn item);
}
/// <summary>
/// Follows the sender plus argument shape of .NET event handlers.
/// </summary>
internal delegate void StatusChangedHandler(object sender, ghk e);
/// <summary>
/// GetResources4, IsEmpty4 and GetOwner2 sit beside IPdfElement's GetResources, IsEmpty and
/// GetOwner, which this interface also inherits, so an implementer supplies both sets.
/// </summary>
internal interface IPdfNode : INodeContainer, IPdfElement, IDrawableNode {
    IPdfNode[] GetChildren8();
    IValueList GetResources4();
    fvy[] GetItems();
    bool IsEmpty4();
    bool IsRoot();
    bool IsLeaf();
    IPdfNode GetParent5();
    IPdfNode GetOwner2();
    /// <summary>
    /// Takes the element to replace and the one to put in its place, in that order.
    /// </summary>
    void Replace(IPdfElement oldElement, IPdfElement newElement);
    System.Collections.Generic.List<fvy> FindAll(IPdfElement element);
    void RemoveChild(IPdfElement element);
}
internal interface IContentWriter3 {
    ITextNode GetContent();
    IDataDictionary GetPage();
    IDataDictionary GetResources();
    IDataDictionary GetFonts();
    void WriteNode(ITextNode node, nhv info);
    void WriteText(IValueList values, IImageDataConverter converter);
    void WriteNumbers(IValueList values, double[] numbers);
    void WriteNames(string[] names);
    void WriteItems(IValueList values, xpy[] items);
}
/// <summary>
/// CreateMetrics builds either from a page context or from a size and font, and the longer overload
/// adds gdw options.
/// </summary>
internal interface IShapeFactory2 {
    ITextMetrics2 CreateMetrics(IPageContext context, ITextMetrics metrics);
    ITextMetrics2 CreateMetrics(float size, qyk font, ITextMetrics metrics);
    ITextMetrics2 CreateMetrics(float size, qyk font, ITextMetrics metrics, gdw options);
    IDecoder GetContext();
    owf CreateTable(string[] names, bool flag);
}
/// <summary>
/// Scale returns IMeasurable2, so calls can be chained; GetKerning and GetAdvance each take a pair
/// of ints.
/// </summary>
internal interface IMeasurable2 {
    string GetName();
    IMeasurable2 Scale(float factor);
    float GetWidth();
    float GetKerning(int first, int second);
    float GetAdvance(int first, int second);
}
/// <summary>
/// Data is a reference field, so it stays null until something assigns it.
/// </summary>
internal sealed class ByteBuffer3 {
    public byte[] Data;
}
internal delegate bool Filter2<T>(T item);
