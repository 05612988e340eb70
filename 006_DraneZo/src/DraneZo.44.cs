/// <summary>
/// Declares the shared contracts and plain data shapes the program codes against: interfaces for
/// document objects, content streams, pages, fonts, glyph and page writing, matrices, rendering,
/// loading and a script-facing browser surface, plus abstract base classes, enums with explicit
/// values, field-only classes, a delegate and static table holders. No method or property here has
/// a body, so behaviour comes from implementing and deriving types, and what is fixed is
/// signatures, return types and inheritance. IDocumentObject and INodeBase are bases for several
/// other interfaces here. Many builder, copy and transform members return the interface or class
/// type itself, so callers keep the returned value.
/// </summary>
internal interface IResourceCollection : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
    ITextBlock GetDictionary3();
    IDocumentObject GetParent();
    IFlagHolder GetFirstItem();
    IFlagHolder GetLastItem();
    bool IsEmpty();
    bool IsReadOnly2();
    IMathKernel GetMathKernel();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Standard)]
internal abstract class SecurityCheck {
    /// <summary>
    /// This is the only member, so a subclass supplies the whole check, and the bool result is all
    /// a caller receives, with no reason attached to a false answer.
    /// </summary>
    public abstract bool Validate(IBoundedElement2 element);
}
internal interface IColorBuilder {
    ITypedResource CreateBrush(System.Drawing.Color color, ITextRenderer2 renderer, float opacity);
    /// <summary>
    /// Because size is an out parameter, an implementation must assign it before every normal
    /// return, so the caller gets some SizeF even when the result is false; what that value means
    /// on false is left to the implementation.
    /// </summary>
    bool TryMeasure(out System.Drawing.SizeF size);
}
internal interface IValueConverter4 {
    ArgbColor ConvertTo(ColorSpec spec);
    ArgbColor ConvertFrom(ColorSpec spec);
}
/// <summary>
/// An abstract base whose members are all abstract. Scale, ApplyStyle, ScaleWithStyle, ApplyMatrix
/// and Clone each return a ScaledFont, so callers must keep the returned object; whether the
/// receiver itself changes is up to each subclass.
/// </summary>
internal abstract class ScaledFont : IFontMetrics {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetSize();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetWeight();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetStyleName();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFamily();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract string[] GetNames();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Collections.Generic.Dictionary<string, IColorSampler> GetFontTable();
    /// <summary>
    /// GetState and SetState are internal abstract, so only a class in the same assembly can
    /// override them, and only such a class can be a concrete ScaledFont.
    /// </summary>
    internal abstract BorderStyle2 GetState();
    internal abstract void SetState(BorderStyle2 state);
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Font GetFont();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Drawing2D.Matrix GetMatrix();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract float GetLineSpacing();
    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.FontStyle GetFontStyle();
    public abstract ScaledFont Scale(float size);
    public abstract ScaledFont ApplyStyle(System.Drawing.FontStyle style);
    public abstract ScaledFont ScaleWithStyle(float size, System.Drawing.FontStyle style);
    public abstract ScaledFont ApplyMatrix(System.Drawing.Drawing2D.Matrix matrix);
    public abstract float GetCharWidth(char character);
    public abstract System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char character, float x, float y);
    public abstract ScaledFont Clone();
}
/// <summary>
/// Only public mutable fields, with no constructor or checks: unset numbers read as 0 and unset
/// strings as null, so code reading a partly filled instance cannot tell a real zero from a missing
/// value.
/// </summary>
internal sealed class FontInfo {
    public int Index;
    public string Name;
    public string Style;
    public int Weight;
    public int Stretch;
    public int CapHeight;
    public int Ascent;
    public int Descent;
    public int LineGap;
    public int XHeight;
    public int UnitsPerEm;
    public int AverageWidth;
    public int MaxWidth;
    public int UnderlinePosition;
    public int UnderlineThickness;
    public int ItalicAngle;
    public int Offset;
    public int Length;
}
/// <summary>
/// Position and Length are long while Id and Flags are int, so values above int.MaxValue
/// (2,147,483,647) fit here, but an unchecked cast of such a value to int would wrap.
/// </summary>
internal class TableEntry {
    public int Id;
    public long Position;
    public int Flags;
    public long Length;
}
/// <summary>
/// Negate, Invert, Normalize and Copy return IScriptValue rather than void, so the caller should
/// use the returned value; ToInt16 can only yield -32,768 to 32,767, a narrower range than ToInt32.
/// </summary>
internal interface IScriptValue {
    short ToInt16();
    IScriptValue Negate();
    IScriptValue Invert();
    IScriptValue Normalize();
    int ToInt32();
    float ToSingle();
    string ToText();
    string ToDisplayString();
    IScriptValue Copy();
    bool ToBoolean();
    string Serialize();
}
internal abstract class TypeMapper {
    public abstract System.Type GetValueType();
    public abstract ConverterHandle<ISize> CreateConverter(ValueTypeInfo.Entry entry);
}
/// <summary>
/// Each member has an explicit value, so reordering the declarations does not change the numbers;
/// default(RenderingIntent2) is AbsoluteColorimetric, and any int can still be cast in, e.g.
/// (RenderingIntent2)7 is legal yet matches no member, so a switch over it needs a default case.
/// </summary>
internal enum RenderingIntent2 : int {
    AbsoluteColorimetric = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    Perceptual = 3,
}
internal interface IProvider {
    SourceInfo GetSource();
}
/// <summary>
/// Apply is internal abstract, so concrete subclasses must live in the same assembly as this class.
/// </summary>
internal abstract class StateApplier : StateApplierBase {
    internal abstract void Apply(ChildItem item);
}
/// <summary>
/// Keys are uint, covering 0 to 4,294,967,295 and never negative; IndexOf also returns uint, which
/// leaves no negative value for a not-found result, so how an absent entry is reported rests on the
/// implementation.
/// </summary>
internal interface IHandleTable {
    HandleEntry GetEntry(uint key);
    uint IndexOf(HandleEntry entry);
    System.Collections.Generic.List<uint> GetReferences(HandleEntry entry);
    System.Collections.Generic.List<uint> GetKeys();
    void SetEntry(uint key, HandleEntry entry);
    void Clear();
    void Compact();
    void Flush();
    bool Contains(uint key);
    int GetGeneration(uint key);
    bool IsLocked(uint key);
    int GetCount();
    void Trim();
}
internal interface IFontSubsetConfig {
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}
internal interface IDataReader2 {
    byte[] ReadBytes(DataNode node);
    object ReadValue(DataNode node);
    NumberValue ReadNumber(DataNode node, string name, double defaultValue);
    string ReadString(DataNode node, string name, double defaultValue);
}
/// <summary>
/// Extends IDisposable, so the owner should dispose it, for example in a using block; ILoader.Load
/// accepts a provider of this type as one of its sources.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Standard)]
internal interface IStreamProvider3 : System.IDisposable {
    System.IO.Stream OpenStream(string name, string mimeType);
    System.IO.Stream OpenStream(string name, string mimeType, int index);
    void SaveStream(System.IO.Stream stream);
}
internal sealed class Dimensions {
    internal int Index;
    internal int Length;
    internal int Capacity;
}
/// <summary>
/// Start and end arrive as long positions together with the matched text; the bool return is the
/// only feedback to the caller, and its meaning is set by the code that invokes the handler.
/// </summary>
internal delegate bool MatchHandler(long start, long end, string text);
/// <summary>
/// One Visit overload per node type. C# binds an overload from the declared type of the argument at
/// compile time, never from its runtime type, so a ShapeNode held in a variable of another type
/// does not reach Visit(ShapeNode) unless the call is made where its exact type is known.
/// </summary>
internal interface IVisitor5 {
    void Visit(ShapeNode node);
    void Visit(DocumentUnit node);
    void Visit(VectorNode node);
    void Visit(GroupNode node);
    void Visit(ImageNode node);
    void Visit(TextNode node);
    void Visit(ViewBoxNode node);
    void Visit(ObjectNode node);
    void Visit(NodeAcceptor node);
}
/// <summary>
/// Parent, next, previous and first and last child accessors return INamedObjectCollection rather
/// than IPageNode, so walking the tree yields that type, not page members.
/// </summary>
internal interface IPageNode : IChildProvider2, IDocumentObject {
    INumericValue GetFirstPart();
    IPropertyCollection GetMetadata();
    IItemList3 GetLayout4();
    INodeCollection GetResourceMap();
    INamedObjectCollection GetParentNode();
    INamedObjectCollection GetNextNode();
    IBranchNode GetCursor();
    INamedObjectCollection GetPreviousNode();
    ITimeTracker GetScope();
    INumericValue GetSecondPart();
    INumericValue GetThirdPart();
    INamedObjectCollection GetFirstChildNode();
    INamedObjectCollection GetLastChildNode();
    ITextBlock GetLabel();
}
internal interface IDocumentFactory {
    IFieldHolder CreateStyle();
    IContentBuilder CreatePath();
    IPathBuilder3 CreateBrushSet();
    ITransformMatrix CreateTextState();
    IDrawingContext2 CreateDrawingContext();
    IShapeBuilder CreateImage();
    IRangeFilter CreateLink();
    IHtmlBuilder CreateHtmlBuilder();
    /// <summary>
    /// With three CreateStyle overloads, CreateStyle(null) binds to the List overload because null
    /// cannot convert to bool, while CreateStyle() and CreateStyle(true) pick the other two.
    /// </summary>
    IFieldHolder CreateStyle(bool inherit);
    IFieldHolder CreateStyle(System.Collections.Generic.List<IContentStream> streams);
}
internal sealed class ValueHolder {
    public double Weight;
    public ValueOrigin Source;
}
internal interface IReadyState2 {
    bool HasPendingChanges();
}
internal interface INodeMapper {
    INodeMapper Duplicate();
    INodeMapper Merge(INodeMapper other);
    MappedNode FromXmlNode(System.Xml.XmlNode node);
}
internal interface ICounter {
    int GetXIndex();
    int GetYIndex();
    int GetZIndex();
}
/// <summary>
/// Holds one object reference, so a value type stored in Value is boxed, and reading it back needs
/// a cast that unboxes to the exact stored type.
/// </summary>
internal sealed class ObjectHolder {
    public object Value;
}
internal interface IPageWriter {
    /// <summary>
    /// glyphId is uint, so negative ids cannot be passed; later overloads add a Glyph2, then a
    /// placement, then an AffineTransform.
    /// </summary>
    void Write(IDocumentAccessor accessor, uint glyphId);
    void Write(IDocumentAccessor accessor, uint glyphId, AffineTransform transform);
    void Write(IDocumentAccessor accessor, Glyph2 glyph);
    void Write(IDocumentAccessor accessor, Glyph2 glyph, AffineTransform transform);
    void Write(IDocumentAccessor accessor, Glyph2 glyph, GlyphPlacement placement, AffineTransform transform);
    /// <summary>
    /// Same parameter list as the last Write overload, so only the method name selects between the
    /// two.
    /// </summary>
    void WriteAll(IDocumentAccessor accessor, Glyph2 glyph, GlyphPlacement placement, AffineTransform transform);
}
internal interface IRenderer2 {
    /// <summary>
    /// BeginScope returns an IDisposable and both Render overloads take an IDisposable scope first,
    /// so a caller can open one scope, pass it to several Render calls and dispose it afterwards,
    /// for example with using.
    /// </summary>
    System.IDisposable BeginScope();
    /// <summary>
    /// The CancellationToken lets a caller ask for a stop; how often an implementation checks it is
    /// not fixed by this signature.
    /// </summary>
    void Render(System.IDisposable scope, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, DocumentNode2[] nodes);
    void Render(System.IDisposable scope, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, ContainerElement[] containers, DocumentNode2[] nodes);
}
internal interface INode {
    INode GetFirstChild();
    void AddChild(INode child);
    INode GetLastChild();
    void RemoveChild(INode child);
    void Accept(IVisitor3 visitor);
}
internal interface IResolver5 {
    IRecordReader Resolve(ResolveRequest request);
}
internal interface ILoader {
    /// <summary>
    /// Each overload returns Either&lt;LoadError.Kind, DocumentModel&gt;, so a failure can come
    /// back as a LoadError.Kind value instead of a model; a model is also passed in, and whether it
    /// is filled in place or a different one is returned is left to implementations.
    /// </summary>
    Either<LoadError.Kind, DocumentModel> Load(DocumentModel model, IStreamProvider3 provider);
    Either<LoadError.Kind, DocumentModel> Load(DocumentModel model, string path);
    Either<LoadError.Kind, DocumentModel> Load(DocumentModel model, System.IO.Stream stream);
}
internal interface IDocumentSource4 : INodeBase, System.IDisposable {
    DocumentRoot GetDocument();
}
/// <summary>
/// Values 0 to 6 are explicit and Bmp is the default; Emf and Wmf are vector metafile formats,
/// unlike the raster formats before them.
/// </summary>
internal enum ImageKind2 : int {
    Bmp = 0,
    Jpeg = 1,
    Png = 2,
    Gif = 3,
    Tiff = 4,
    Emf = 5,
    Wmf = 6,
}
internal interface IPageConverter : IEncoder3, System.IDisposable {
    StyleSet LoadStyles(Url url);
}
internal interface IGraphicsContext3 {
    Holder<IBlob> GetClipPath();
    LineState GetLineState();
    PenState GetPen();
    TransformState GetTransform();
    FontState GetFontState();
    TextState GetTextState();
    ImageState GetImageState();
    RenderState GetRenderState();
    ColorState GetColorState();
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(float x, float y, bool relative);
    void Reset();
}
/// <summary>
/// Every property is a get-only string whose DomName gives its script-facing name from the HTML
/// Navigator interface, such as appCodeName or userAgent; with no setters, nothing can assign them
/// through this interface.
/// </summary>
[Exposed]
[Scriptable]
internal interface INavigatorInfo {
    [DomName("appCodeName")]
    string AppCodeName {
        get;
    }
    [DomName("appName")]
    string AppName {
        get;
    }
    [DomName("appVersion")]
    string AppVersion {
        get;
    }
    [DomName("platform")]
    string Platform {
        get;
    }
    [DomName("product")]
    string Product {
        get;
    }
    [DomName("userAgent")]
    string UserAgent {
        get;
    }
    [DomName("productSub")]
    string ProductSub {
        get;
    }
    [DomName("vendor")]
    string Vendor {
        get;
    }
    [DomName("vendorSub")]
    string VendorSub {
        get;
    }

}
internal interface IMetricsFactory {
    MetricsInfo CreateMetrics(MetricsRequest request);
}
internal abstract class ElementHandler2 {
    public abstract void ApplyOperation(ElementOperation operation);
}
internal interface ICharacterTable {
    /// <summary>
    /// Takes a single UTF-16 char, like ScaledFont.GetCharWidth, so a supplementary character
    /// cannot be looked up here as one value.
    /// </summary>
    int GetGlyphIndex(char character);
    void Save(System.IO.Stream stream, bool subset);
    void Save(System.IO.Stream stream, bool subset, bool compress);
    System.Collections.Generic.IDictionary<int, IGraphicsDrawer> GetGlyphs();
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> GetStringEntries();
    bool IsEmbedded();
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, object>> GetObjectEntries();
    int Lookup(int code, string name);
}
/// <summary>
/// Offset is long, so positions past 2,147,483,647 fit; Number and Generation are plain ints with
/// no range checks.
/// </summary>
internal sealed class XrefEntry {
    public int Generation;
    public int Number;
    public long Offset;
}
/// <summary>
/// Every drawing and state method returns IContentBuilder, so calls chain, e.g. b.MoveTo(0,
/// 0).LineTo(10, 0).Close(); it also extends IDocumentFactory, whose CreatePath returns
/// IContentBuilder, so a builder can create further builders.
/// </summary>
internal interface IContentBuilder : IDocumentFactory {
    IContentBuilder Save();
    IContentBuilder Restore();
    IContentBuilder LineTo(double x, double y);
    IContentBuilder MoveTo(double x, double y);
    IContentBuilder Close();
    IContentBuilder CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IContentBuilder DrawText(string text, double x, double y, FontDescriptorRef font);
    IContentBuilder DrawText(string text, double x, double y);
    IContentBuilder DrawText(string text, double x, double y, FontDescriptorRef font, double size);
    /// <summary>
    /// Has the same parameter list as the DrawText overload that takes a string font name, so the
    /// two are told apart only by method name.
    /// </summary>
    IContentBuilder DrawNamedText(string text, double x, double y, string fontName, double size);
    IContentBuilder DrawText(string text, double x, double y, string fontName, double size);
    IContentBuilder DrawText(string text, double x, double y, FontMetrics2 font, double size);
    IContentBuilder SetLineWidth(double width);
    IContentBuilder SetMiterLimit(double limit);
    IContentBuilder SetFlatness(double flatness);
    IContentBuilder SetDashPhase(double phase);
    IContentBuilder SetFont(string fontName, double size);
    IContentBuilder SetTextRendering(DraneZo.Text.TextRenderingMode mode);
    IContentBuilder SetCharacterSpacing(double spacing);
}
internal interface ITransaction {
    void BeginUpdate();
    void EndUpdate();
}
internal interface IStyleLookup {
    StyleEntry GetStyle(string name);
}
/// <summary>
/// Mirrors the CSSOM CSSImportRule: Href and Media are get-only, and StyleSheet carries Optional in
/// addition to its DomName.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSImportRule")]
[ApiVersion(ApiVersionKind.Standard)]
internal interface ICssImportRule : ICssRule {
    [DomName("href")]
    string Href {
        get;
    }
    [DomName("media")]
    IStringCollection Media {
        get;
    }
    [DomName("styleSheet")]
    [Optional]
    ICssStyleSheet StyleSheet {
        get;
    }

}
/// <summary>
/// Has no GetEnumerator and no Current property, so foreach cannot consume it; callers loop by
/// hand, e.g. while (c.MoveNext()) use(c.GetCurrent()).
/// </summary>
internal interface ICursor<T> {
    bool MoveNext();
    T GetCurrent();
    void Reset();
}
/// <summary>
/// Navigator2 and Console2 get their script names, navigator and console, from DomName rather than
/// from their C# names; History carries no DomName.
/// </summary>
internal interface IWindow2 : IWindow, IEventTarget, IConsoleHost, IDocumentHost, ITimerHost, IDocumentViewProvider, IDocumentHost2, System.IDisposable {
    IHistory History {
        get;
    }
    [DomName("navigator")]
    INavigator Navigator2 {
        get;
    }
    [DomName("console")]
    IConsole Console2 {
        get;
    }
    [DomName("postMessage")]
    void PostMessage(object message);
}
internal interface IServiceLookup {
    object GetService(System.Type serviceType);
}
/// <summary>
/// readonly fixes only the array reference, so elements of this shared static array can still be
/// written by code in the assembly, and any such write is seen by every reader.
/// </summary>
internal static class PrecomputedTables2 {
    public static readonly short[] Table;
}
/// <summary>
/// GetLongCount returns long, so it can report counts above int.MaxValue, which GetCount cannot.
/// </summary>
internal interface ICountable {
    int GetCount();
    long GetLongCount();
}
internal interface IRegionSet {
    void Add(IPathBuilder2 path);
    void Add(IRegionSet region);
    bool Contains(IRenderContext context);
    bool Overlaps(IRenderContext context);
    IRegionSet Clone();
}
internal interface ITextContext : INodeBase {
    IDocumentContext5 GetCanvas();
    IContentStream2 GetContent();
    void SetContent(IContentStream2 content);
    IItemList3 GetLayout();
    INamedObjectCollection GetParent();
    double GetScale();
    IObjectTable GetViewport();
    ITimedCueTrack GetFontState();
    INumericProperty GetNumbering();
    IContentStream2 GetDocument();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    bool IsLocked();
    bool IsSelected();
    void SetSelected(bool selected);
}
internal interface ISelectionState {
    int GetIndex();
    bool IsFocused();
    void SetFocused(bool focused);
    bool IsEditable();
    void SetEditable(bool editable);
    PdfObjectType GetSelection();
    void SetSelection(PdfObjectType selection);
    void AddItem(IXrefTable item);
    IXrefTable GetFirstItem();
    IXrefTable GetLastItem();
    IXrefTable GetItemAt(int index);
    void Clear();
    ISelectionState Clone();
    void CopyFrom(ISelectionState other);
}
internal interface IRenderSurface : IRenderable, IEditTarget, IRenderStyle, System.IDisposable {
    int GetWidth();
    void SetWidth(int width);
    Marker2 GetPen();
    void SetPen(Marker2 pen);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    int GetHeight();
    void SetHeight(int height);
    int GetDpi();
    void SetDpi(int dpi);
    Marker2 GetFill();
    void SetFill2(Marker2 fill);
}
internal interface ISequence {
    int GetLength();
    IMetricsProvider GetItems();
    IFormat Combine(IFormat[] formats, CallContext context);
    bool IsEmpty();
}
/// <summary>
/// Follows the HTML History API: Go takes a signed delta, so -1 steps back and 1 forward, and
/// PushState and ReplaceState each have an overload with and without a URL.
/// </summary>
internal interface IHistory {
    long GetLength();
    object GetState();
    void GoBack();
    void Go(int delta);
    void GoForward();
    void Refresh();
    void PushState(object state, string title);
    void PushState(object state, string title, string url);
    void ReplaceState(object state, string title);
    void ReplaceState(object state, string title, string url);
}
internal interface IActivityState : IActivityBase {
    int GetLevel();
    void SetLevel(int level);
    bool IsActive();
    void SetActive(bool active);
}
/// <summary>
/// IndexerName("Item") repeats the default indexer name, so the indexer keeps the name Item; the
/// list is also IEnumerable&lt;ResourceItem&gt;, so foreach works over it.
/// </summary>
internal interface IResourceList : System.Collections.Generic.IEnumerable<ResourceItem>, System.Collections.IEnumerable {
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ResourceItem this[int index] {
        get;
    }
    ResourceItem[] ToArray();
    void Add(ResourceItem item);
    void Remove(ResourceItem item);
    void RemoveAt(int index);
}
internal interface IDocumentObject {
    IContentStream2 GetOwner();
    void SetOwner(IContentStream2 owner);
    System.IO.Stream OpenStream();
    string GetTypeName();
    bool IsIndirect();
    bool IsDirty();
    bool IsReference();
    bool IsNull();
    bool IsArray();
    bool IsDictionary();
    bool IsString();
    bool IsNumber();
    bool IsBoolean();
    bool IsName();
    IBranchNode GetSettings();
    IDocumentNode GetAction();
    ITextBlock GetAttributes();
    INamedObjectCollection GetChildren();
    IItemList3 GetLayout();
    IValueHolder3 GetFontSet();
    IFlagHolder GetRect();
    IContentStream2 GetDocument();
    INamedValue2 GetColor();
    INumericValue GetSource();
    IDocumentObject Clone2();
    PdfObjectType GetCollection();
    bool IsAvailable();
    void SetAvailable(bool available);
    ISerializer GetSerializer();
    /// <summary>
    /// Redeclares ToString; the public ToString that every class inherits from object can satisfy
    /// it, so an implementer needs no extra method unless it wants custom text.
    /// </summary>
    string ToString();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSFontFaceRule")]
[ApiVersion(ApiVersionKind.Standard)]
internal interface ICssFontFaceRule : ICssRule {
    ICssStyleDeclaration2 Style {
        get;
    }

}
/// <summary>
/// Backed by byte, so each value takes one byte and defined values run 0 to 8; an unchecked cast of
/// a runtime int such as 261 keeps only the low byte and becomes 5, Number.
/// </summary>
internal enum ScriptValueKind : byte {
    Arguments = 0,
    Boolean = 1,
    Date = 2,
    Error = 3,
    Function = 4,
    Number = 5,
    Object = 6,
    RegExp = 7,
    String = 8,
}
internal interface IPointMeasure {
    /// <summary>
    /// Both arguments are ref, so the caller's point and size must be assigned before the call and
    /// may be overwritten by it.
    /// </summary>
    bool TryMeasure(ref System.Drawing.PointF point, ref System.Drawing.SizeF size);
}
/// <summary>
/// Data, Offset and Count are separate public fields with nothing linking them, so code using the
/// buffer must itself keep Offset + Count within Data.Length.
/// </summary>
internal sealed class ByteBuffer4 {
    public long Timestamp;
    public int Count;
    public byte[] Data;
    public int Offset;
}
internal interface IStreamWriter {
    void Write(System.IO.Stream stream);
    void WriteEntry(string name, string contentType, System.IO.Stream stream);
}
internal interface IFontFactory {
    FontDescriptor2 GetFont(string familyName, System.Drawing.FontStyle style, bool embed);
    FontDescriptor2 GetStyledFont(System.Drawing.FontStyle style);
    FontDescriptor2 GetDefaultFont();
}
/// <summary>
/// Any is 0, so an unset DisplayKind3 field or default(DisplayKind3) reads as Any.
/// </summary>
internal enum DisplayKind3 : int {
    Any = 0,
    Block = 1,
    Flow = 2,
}
/// <summary>
/// Every field is static readonly, so the arrays are shared process-wide and only their references
/// are fixed; nested ones such as byte[][][][] are jagged, so each inner array can differ in length
/// and needs its own bounds check.
/// </summary>
internal static class EncodingTables {
    public static readonly byte[] LookupTable01;
    public static readonly byte[] LookupTable02;
    public static readonly byte[] LookupTable03;
    public static readonly short[] LookupTable04;
    public static readonly short[] LookupTable05;
    public static readonly byte[][][][] LookupTable06;
    public static readonly sbyte[][] LookupTable07;
    public static readonly byte[][] LookupTable08;
    public static readonly byte[][][][] LookupTable09;
    public static readonly byte[] LookupTable10;
    public static readonly byte[] LookupTable11;
    public static readonly byte[] LookupTable12;
    public static readonly byte[] LookupTable13;
    public static readonly byte[] LookupTable14;
    public static readonly byte[] LookupTable15;
    public static readonly byte[][] LookupTable16;
    public static readonly sbyte[][] LookupTable17;
    public static readonly sbyte[][] LookupTable18;
    public static readonly byte[][][] LookupTable19;
    public static readonly sbyte[][] LookupTable20;
    public static readonly byte[] LookupTable21;
    public static readonly sbyte[][] LookupTable22;
    public static readonly sbyte[][] LookupTable23;
    public static readonly int[][] LookupTable24;
    public static readonly byte[][] LookupTable25;
    public static readonly byte[] LookupTable26;
    public static readonly byte[] LookupTable27;
    public static readonly byte[][] LookupTable28;
    public static readonly byte[][] LookupTable29;
    public static readonly byte[] LookupTable30;
    public static readonly int[] LookupTable31;
    public static readonly byte[] LookupTable32;
    public static readonly byte[] LookupTable33;
    public static readonly byte[] LookupTable34;
    public static readonly byte[] LookupTable35;
    public static readonly byte[] LookupTable36;
    public static readonly byte[] LookupTable37;
    public static readonly byte[][] LookupTable38;
    public static readonly byte[][] LookupTable39;
    public static readonly byte[][] LookupTable40;
    public static readonly int[] LookupTable41;
    public static readonly int[] LookupTable42;
    public static readonly int[] LookupTable43;
    public static readonly byte[] LookupTable44;
    public static readonly byte[] LookupTable45;
    public static readonly short[] LookupTable46;
    public static readonly byte[][] LookupTable47;
    public static readonly byte[] LookupTable48;
    public static readonly byte[] LookupTable49;
    public static readonly short[] LookupTable50;
    public static readonly short[] LookupTable51;
    public static readonly short[] LookupTable52;
    public static readonly short[][][] LookupTable53;
    public static readonly short[] LookupTable54;
    public static readonly byte[] LookupTable55;
    public static readonly byte[] LookupTable56;
    public static readonly byte[] LookupTable57;
    public static readonly byte[] LookupTable58;
    public static readonly byte[] LookupTable59;
    public static readonly byte[] LookupTable60;
    public static readonly short[][] LookupTable61;
    public static readonly byte[][] LookupTable62;
    public static readonly byte[] LookupTable63;
    public static readonly byte[][][] LookupTable64;
    public static readonly int[] LookupTable65;
    public static readonly int[] LookupTable66;
}
internal sealed class NamePair {
    public string First;
    public string Second;
}
internal interface IToggle4 {
    bool Evaluate();
}
/// <summary>
/// GetByteCount returns long where GetLength and GetPosition return int, so only GetByteCount can
/// report values above 2,147,483,647.
/// </summary>
internal interface IContentStream2 : IDocumentObject, INodeBase {
    IDocumentObject GetDictionary2();
    bool IsLoaded();
    void SetLoaded(bool loaded);
    FieldReference GetFilters();
    int GetLength();
    int GetPosition();
    IDocumentObject GetValue();
    void SetValue(IDocumentObject value);
    bool IsCompressed();
    void SetCompressed(bool compressed);
    bool IsModified();
    long GetByteCount();
}
/// <summary>
/// NoJump is 0, so default(SlideAdvance) is NoJump; the explicit values run up to PageNum at 7.
/// </summary>
internal enum SlideAdvance : int {
    NoJump = 0,
    NextPage = 1,
    PreviousPage = 2,
    FirstPage = 3,
    LastPage = 4,
    LastSlideViewed = 5,
    EndShow = 6,
    PageNum = 7,
}
internal interface IWebContext : ICellFormatter, IWebServices {
    ILocation GetFrame(HtmlWindow window);
    IHistory GetHistory(IWindow window);
    INavigator GetNavigator(IWindow window);
    IConsole GetConsole(System.IServiceProvider serviceProvider);
}
internal interface IAttributeSetter {
    void SetAttribute(string name, IScriptValue value, bool important);
    void SetAttributeList(string name, System.Collections.Generic.List<IScriptValue> values, bool important, CssValue value);
    void SetFlag(string name, bool value);
}
internal abstract class ValueSerializer {
    public abstract object Deserialize(SerializationReader reader, SerializationContext context);
}
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Standard)]
internal interface IMatrix2 {
    bool IsIdentity();
    void Invert();
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    float GetShearX();
    void SetShearX(float value);
    float GetShearY();
    void SetShearY(float value);
    float GetTranslateX();
    void SetTranslateX(float value);
    float GetTranslateY();
    void SetTranslateY(float value);
    float[] GetElements();
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);
    /// <summary>
    /// Returns nothing, so transformed points can only come back by changing the passed array in
    /// place, and every holder of that array sees the change.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] points);
    System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);
    /// <summary>
    /// Scale, Shear, Multiply, Rotate and RotateAround each have an overload without MatrixOrder;
    /// which order that overload applies is left to the implementation.
    /// </summary>
    void Scale(float scaleX, float scaleY, MatrixOrder order);
    void Scale(float scaleX, float scaleY);
    void Shear(float shearX, float shearY, MatrixOrder order);
    void Shear(float shearX, float shearY);
    void Multiply(IMatrix2 matrix, MatrixOrder order);
    void Multiply(IMatrix2 matrix);
    void Translate(float offsetX, float offsetY);
    void Rotate(float angle, MatrixOrder order);
    void Rotate(float angle);
    void RotateAround(float angle, System.Drawing.PointF center, MatrixOrder order);
    void RotateAround(float angle, System.Drawing.PointF center);
    void Reset();
    IMatrix2 Clone();
    bool IsInvertible();
}
/// <summary>
/// ItemWrapper is itself an ItemBase and holds another in Inner, so wrappers can nest; Inner stays
/// null until something assigns it.
/// </summary>
internal sealed class ItemWrapper : ItemBase {
    internal ItemBase Inner;
}
internal abstract class ConvertingBase<TResult, TSource> : ValueSource<TResult> {
    /// <summary>
    /// Protected abstract, so each subclass defines how a TSource becomes a TResult, and only this
    /// class and its subclasses can call it.
    /// </summary>
    protected abstract TResult Convert(TSource source);
}
internal interface IIntAccessor : ICounterSet {
    int GetCount2();
    void SetCount2(int count);
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetValueAt(int index);
    string GetRange(int start, int length);
}
