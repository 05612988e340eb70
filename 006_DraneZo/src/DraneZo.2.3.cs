internal interface IDimensionSource
{
    void Attach(IAnimation animation, IMeasurable2 target);
    void SetWidth(double value);
    void SetHeight(double value);
    void Detach(IAnimation animation);
    double Width();
    void SetDepth(double value);
    double Height();
    void SetOffset(double value);
    double Depth();
    void SetScale(double value);
    double Offset();
    void SetFactor(double value);
    double Scale();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Version1)]
internal interface IResourceProvider
{
    FontResourceCollection GetFonts();
    ImageResourceCollection GetImages();
    GraphicsStateCollection GetGraphicsStates();
    PatternResourceCollection GetPatterns();
    void Register(ActionHandlerBase handler);
    void Register(ResourceItem item);
}

internal interface IGraphicsDrawer
{
    void Draw(IPathBuilder4 path);
    void DrawWithWidth(IPathBuilder4 path, float width);
}

internal interface ITextMetrics2
{
    MetricValue GetAscent();
    MetricValue GetDescent();
    MetricBox GetBounds();
    MetricBox GetAdvance();
    MetricBox GetOrigin();
    MetricBox GetExtent();
    int GetGlyphCount();
    int GetLineCount();
    int GetCharCount();
    int GetWordCount();
}

internal interface IDocumentConverter
{
    void ConvertNodes(ConversionSource source, System.Collections.Generic.List<IDocumentNode5> results);
    IDocumentNode5 ConvertNode(ConversionSource source);
    StyleRule CreateRule(StyleContext context, RuleDefinition definition);
    StyleDeclaration CreateDeclaration(StyleContext context, DeclarationDefinition definition);
    ResolvedValue ResolveValue(StyleRule rule, ValueDefinition definition);
    ResolvedReference ResolveReference(StyleRule rule, ReferenceDefinition definition);
    StyleResult ApplyStyle(StyleRule rule, StyleTarget target, InlineStyleSource source);
    StyleResult ApplyStyle(StyleRule rule, StyleTarget target, SheetStyleSource source);
}

internal interface IXmlNodeAdapter
{
    System.Xml.XmlNode GetNode();
    void SetNode(System.Xml.XmlNode node);
    bool IsMatch(System.Xml.XmlNode node);
}

internal interface ITreeWalker2
{
    void Walk(ImageBrush brush, WalkContext context, WalkOptions options);
    ITreeWalker2 Clone();
}

internal delegate ScriptValue ResolveCallback(string name, ScriptValue current, ScriptValue[] arguments);

/// <summary>
/// Specifies whether the shadow root was opened or closed.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("ShadowRootMode")]
[ApiVersion(ApiVersionKind.Version3)]
internal enum ShadowRootMode : int
{
    /// <summary>
    /// The DomName strings are what script sees, and they are independent of the numeric values.
    /// Open is 0 and is therefore the default.
    /// </summary>
    [DomName("open")]
    Open = 0,
    [DomName("closed")]
    Closed = 1,
}

internal interface IGraphicsCanvas : IGradientFactory, System.IDisposable
{
    IBoundedElement DrawRegion(System.Drawing.RectangleF bounds, float angle, bool extend, GradientStop[] stops, ImageTileMode tileMode);
    IRenderContext2 LoadImage(byte[] data);
    IRenderContext2 LoadImageRange(byte[] data, int offset, int count);
    IRenderContext2 LoadImageFromStream(System.IO.Stream stream);
    IRenderContext2 LoadImageFromSource(IPageRenderer3 source);
    IRenderContext2 CreateBitmap(int width, int height);
    INumericSource CreateFont(byte[] data);
    System.Drawing.PointF[] GetPoints(object source);
}

/// <summary>
/// Sizes and indices are uint, so no negative value can reach an implementation. A caller holding
/// an int must range-check before converting, since an unchecked cast of -1 yields 4294967295.
/// </summary>
internal abstract class NamedValueStore
{
    public abstract bool ContainsKey(string key);
    public abstract NamedValueStore GetChild(string key);
    public abstract bool TryGetFlag(string key, bool defaultValue);
    public abstract bool IsEmpty();
    public abstract bool IsReadOnly();
    public abstract uint GetSize();
    public abstract void Resize(uint size);
    /// <summary>
    /// IndexerName fixes the metadata name of this indexer as Item for callers in other .NET
    /// languages.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract NamedValueStore this[uint index] {
        get;
    }
    public abstract object GetValue();
}

internal interface IIntBuffer
{
    int[] GetValues();
    void SetValues(int[] values);
}

internal interface IDocumentContext6
{
    DocumentResources GetResources();
    DocumentSettings GetSettings();
    System.Collections.Generic.List<PageInfo> GetPages();
    DocumentMetadata GetMetadata();
    DocumentState GetState();
    int GetRevision();
}

internal interface IPdfEncryptor
{
    INamedObjectCollection Encrypt(string userPassword, string ownerPassword, DraneZo.PdfPermission permissions, DraneZo.CryptoAlgorithm algorithm);
}

internal interface IQueryCompiler
{
    CompiledQuery Compile(QueryExpression expression);
}

internal interface IRuleCollection
{
    LayoutEngine GetRule(RuleKey key);
    OwnerReference GetRuleAt(int index);
    OwnerReference GetRuleAtOrDefault(int index);
    RuleSelector GetSelector(int index);
}

internal interface IConverter5
{
    ConversionResult Convert(ConversionInput input);
}

/// <summary>
/// Numbering starts at 1, so default(FontVariant) is 0 and matches neither member. A field that is
/// never set must be checked or assigned before use.
/// </summary>
internal enum FontVariant : int
{
    Normal = 1,
    SmallCaps = 2,
}

internal interface ILogWriter2
{
    void WriteLine(string message);
}

internal interface IBinaryBuffer
{
    System.IO.MemoryStream GetStream();
    System.Collections.Generic.List<int> GetIndices();
    bool IsDirty();
    void SetDirty(bool dirty);
}

internal interface IFormFieldLookup
{
    FieldEntry FindField(string name, FieldLookupOptions options);
    bool TryFindField(int index, string name, OpenTypeTableKind kind);
}

internal interface IIndexRange
{
    int GetStart();
    int GetEnd();
}

internal interface IContentWriter3 : IIndexSource, System.IDisposable
{
    IImageProvider GetWriter();
    double[] GetMatrix();
}

internal interface INameValueMap : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable
{
    ITextBlock GetNames();
    ValueMap GetValuesMap();
    IDocumentObject GetEntry();
}

internal interface IMetricLookup
{
    double GetMetric(string name);
}

internal interface IPathSegment : IMatrixValues
{
    SegmentKind GetKind();
    double GetX();
    double GetY();
    void SetY(double value);
    ControlPoint GetControl();
    /// <summary>
    /// An inherited or overridden object.ToString on the implementing class satisfies this member.
    /// </summary>
    string ToString();
}

internal interface IRandomAccessStream : INodeBase, System.IDisposable
{
    int GetPosition();
    System.Collections.Generic.List<ILayoutMetrics> GetSegments();
    INamedObjectCollection GetLength();
    IDocumentObject GetCurrent();
    int ReadBytes(byte[] buffer, int offset, int count, int position);
    IDocumentObject Seek(long offset, System.IO.SeekOrigin origin);
    System.IO.Stream GetReadStream();
    System.IO.Stream GetWriteStream();
}

internal interface IFrameSource : IDocPart
{
    IDocumentPageSet GetFrame();
}

internal interface IShadingBuilder
{
    bool IsValid();
    void BuildStops(float start, float end, float step, float[] values);
    float[][][] BuildGrid(float x0, float y0, float x1, float y1, int columns, int rows, float[][][] values);
    float[][] BuildRow(float start, float end, float step, int count, float[][] first, float[][] second);
    float[] GetCoefficients(bool normalized);
    void SetColor(System.Drawing.Color color);
}

internal interface IPropertyBag
{
    bool HasProperty(string name);
    void SetProperty(string name, object value);
}

internal interface IMatrixValues
{
    double GetA();
    double GetB();
    double GetC();
    double GetD();
}

internal interface IComparisonSink
{
    void Report(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}

/// <summary>
/// Implements the native XPathEvaluator from the DOM Level 3 XPath specification.
/// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathEvaluator
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IXPathEvaluator2
{
    /// <summary>
    /// Creates a new XPathExpression object that can then be evaluated to find nodes in the source document.
    /// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathEvaluator-createExpression
    /// </summary>
    /// <param name="expression">
    /// The XPath expression string to be parsed into an expression.
    /// </param>
    /// <param name="resolver">
    /// The resolver that will be used to resolve namespaces in the XPath expression.
    /// </param>
    /// <returns>
    /// The created XPathExpression object.
    /// </returns>
    [DomName("createExpression")]
    IXPathEvaluator CreateExpression(string expression, XPathNSResolver resolver);
    /// <summary>
    /// Creates an XPathNSResolver that resolves namespaces as if they are declared on the provided node, as described in the definition of XPath namespace resolution.
    /// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathEvaluator-createNSResolver
    /// </summary>
    /// <param name="nodeResolver">
    /// The node to resolve namespace prefixes against.
    /// </param>
    [DomName("createNSResolver")]
    XPathNSResolver CreateNSResolver(ContentItem nodeResolver);
    /// <summary>
    /// Evaluates the XPath expression string and returns an XPathResult of the specified type.
    /// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathEvaluator-evaluate
    /// </summary>
    /// <param name="expression">
    /// The XPath expression string to be parsed and evaluated.
    /// </param>
    /// <param name="contextNode">
    /// The context node (sometimes referred to as context).
    /// </param>
    /// <param name="resolver">
    /// The resolver that will be used to resolve namespaces in the XPath expression.
    /// </param>
    /// <param name="type">
    /// The requested return type of the XPathEvaluator object.
    /// </param>
    /// <param name="result">
    /// Allows for evaluation of an XPathEvaluator object on a specific result from a previous XPath evaluation.
    /// </param>
    /// <returns>
    /// The XPathEvaluatorResult, which is the result of the evaluation of the XPath expression.
    /// </returns>
    [DomName("evaluate")]
    IXPathResult Evaluate(string expression, ContentItem contextNode, XPathNSResolver resolver, XPathResultType type, object result);
}

internal abstract class ResourceSetBase
{
    public abstract AsyncResult GetPrimary();
    public abstract AsyncResult GetSecondary();
}

internal interface ISvgElement
{
    ISvgElement GetParent();
    string GetTagName();
    int GetChildCount();
    bool IsVisible();
    IDocumentAccessor GetStyle();
    double GetOpacity();
    bool HasTransform();
    System.Collections.Generic.Dictionary<int, AttributeValue> GetAttributes();
    double GetX();
    double GetY();
    IAffineMatrix GetFirstChild();
    IAffineMatrix GetLastChild();
    BoxInfo GetBox();
    double GetWidth();
    double GetHeight();
    PathData GetPath();
    ChildElement GetChild(int index);
}

/// <summary>
/// Interface representing a DOMRect.
/// See https://www.w3.org/TR/geometry-1/#DOMRect
/// </summary>
[Exposed]
[DomName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    /// <summary>
    /// Gets or sets x-coordinate of this rect.
    /// </summary>
    [DomName("x")]
    double X { get; set; }
    /// <summary>
    /// Gets or sets y-coordinate of this rect.
    /// </summary>
    [DomName("y")]
    double Y { get; set; }
    /// <summary>
    /// Gets or sets width of this rect.
    /// </summary>
    [DomName("width")]
    double Width { get; set; }
    /// <summary>
    /// Gets or sets height of this rect.
    /// </summary>
    [DomName("height")]
    double Height { get; set; }
}

internal interface IIntCounter
{
    int GetCount();
    void SetCount(int count);
}

internal interface IShapeDrawer
{
    void Draw(ShapeGeometry shape, float width);
    void Draw(ShapeGeometry shape, ClipPath clip);
}

/// <summary>
/// Center is 0, so a field of this type that is never assigned reads as Center rather than as one
/// of the justified modes.
/// </summary>
internal enum TextAlignment5 : int
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}

internal interface IRangeCollection2 : IItemSequence, IIndexedCollection4<Marker2>, System.Collections.Generic.IEnumerable<Marker2>, System.Collections.IEnumerable
{
    RangeMarker GetFirst3();
    void SetFirst(RangeMarker marker);
    RangeMarker GetLast3();
    void SetLast(RangeMarker marker);
    RangeMarker GetCurrent();
    void SetCurrent(RangeMarker marker);
    RangeMarker GetDefault();
    void SetDefault(RangeMarker marker);
    bool IsEmpty();
}

/// <summary>
/// Composite members are unions of the single bits: Location = X | Y (1 + 2 = 3), Size = Width |
/// Height (4 + 8 = 12), All = 15 covers all four. A new bit would be 16, and All must then grow to
/// 31. The byte base type caps the set at eight bits.
/// </summary>
[System.Flags]
internal enum BoundsFlags : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15,
}

internal interface IAttributeSet
{
    bool HasAttributes();
    string[] GetNames();
    void SetValues(string name, System.Collections.Generic.List<AttributeItem> values);
}

internal interface IChainResolver
{
    LayoutEngine ResolveFirst(PropertyKey2 key);
    LayoutEngine ResolveNext(PropertyKey2 key);
}

internal interface IOutputChannel : System.IDisposable
{
    System.IO.TextWriter GetWriter();
    void SetWriter(System.IO.TextWriter writer);
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetFileName();
    void SetFileName(string fileName);
    string GetEncoding();
    void SetEncoding(string encoding);
}

internal interface IFloatMetrics
{
    float GetAscent();
    float GetDescent();
    float GetLeading();
    float GetCapHeight();
}

/// <summary>
/// The type parameters run result first, then input, which is the reverse of Func&lt;TInput,
/// TResult&gt;. Swapping them at a use site changes the delegate's meaning.
/// </summary>
internal delegate TResult ValueConverter5<TResult, TInput>(TInput value);

internal interface IGlyphFilter : ISequenceMatcher
{
    bool Accepts(GlyphRun run);
    /// <summary>
    /// index is passed by ref, so the caller must initialize it and will see any change the
    /// implementer makes to it.
    /// </summary>
    bool Select(GlyphRun run, ref int index, int count);
}

internal interface IFlushable6
{
    void Flush();
}

internal interface IPageRenderer5
{
    void DrawText(string text, TextFont font, System.Drawing.PointF location, float size);
    void DrawLink(string target, ITypedResource source, ITypedResource destination);
    void DrawImage(byte[] data, FontMeasurement measurement, System.Drawing.RectangleF bounds, ImageOptions options);
    void DrawPath(PathGeometry path);
    void BeginPage();
    void ApplyClip(DocumentNode2 node);
    void EndPage();
    void SaveState();
    void SetFont(TextFont font);
}

/// <summary>
/// Enumeration defining different color spaces for images.
/// </summary>
internal enum ColorSpaceKind : int
{
    /// <summary>
    /// Device-dependent gray color space using a single component for shades of gray.
    /// </summary>
    DeviceGray = 1,
    /// <summary>
    /// Device-dependent RGB color space using three components for Red, Green, and Blue.
    /// </summary>
    DeviceRGB = 2,
    /// <summary>
    /// Device-dependent CMYK color space using four components for Cyan, Magenta, Yellow, and Black.
    /// </summary>
    DeviceCMYK = 4,
    /// <summary>
    /// Device-independent gray color space using a single component to represent absolute luminance.
    /// </summary>
    CalGray = 16,
    /// <summary>
    /// Device-independent RGB color space using three components for a calibrated RGB representation.
    /// </summary>
    CalRGB = 32,
    /// <summary>
    /// Device-independent CIE L*a*b* color space.
    /// </summary>
    Lab = 64,
    /// <summary>
    /// ICC-based color space defined by an ICC profile, using the specified number of color components.
    /// </summary>
    ICCBased = 128,
    /// <summary>
    /// Indexed color space where each pixel is an index into a color table.
    /// </summary>
    Indexed = 256,
    /// <summary>
    /// Pattern color space used for drawing non-solid colors (uses an underlying color space).
    /// </summary>
    Pattern = 512,
    /// <summary>
    /// Separation color space used for spot colors, with a custom transformation function.
    /// </summary>
    Separation = 1024,
    /// <summary>
    /// DeviceN color space for multi-component separations, similar to Separation but with multiple components (e.g., for Hexachrome or Pantone sets).
    /// </summary>
    DeviceN = 2048,
    /// <summary>
    /// Unknown or undefined color space.
    /// Used to indicate that the color space couldn't be determined.
    /// </summary>
    Unknown = 4096,
}

internal interface IPaintState
{
    IWriterContext GetPen();
    bool IsVisible();
    IFontWriter GetBrush();
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetLineWidth();
    PaintColor GetColor();
    void SetColor(PaintColor color);
    ColorSpaceInfo GetColorSpace();
    StrokeStyle GetStrokeStyle();
    void SetStrokeStyle(StrokeStyle style);
    FillStyle GetFillStyle();
    void SetFillStyle(FillStyle style);
    char GetOperator();
    void SetOperator(char value);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF point);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    void Reset();
    void SetDash(bool enabled, float[] pattern);
    void SetDash(float[] pattern);
    void SetBlendMode(string mode);
    void Translate(float x, float y);
    IBitmapSource GetBitmap(bool create);
    void SetBitmap(IBitmapSource bitmap, bool owned);
    void Flush();
    void Close();
    void BeginPath();
    void ClosePath();
    void Stroke();
    void Fill();
    void Clip(char rule);
    void EndPath();
    void Paint(bool fill, PaintOptions options);
    void ArcTo(float x, float y, bool largeArc, bool sweep);
    void RotateAt(float angle, float x, float y, bool relative);
    void LineTo(float x, float y);
    void CurveTo(float x1, float y1, float x2, float y2, bool relative);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, bool relative);
    void DrawPolyline(float[] points, bool close);
    void DrawPolygon(float[] points, bool fill);
    void SetLineStyle(float width, int cap, bool round);
    void ShowGlyph(int glyph, float x, float y);
    void DrawPixels(int width, int height, int bitsPerComponent, byte[] data);
    void Scale(float scaleX, float scaleY);
    void SetSize(int width, int height);
    TextRendererBase GetTextRenderer();
    TextState GetTextState();
    void SetTextState(TextState state);
    void PushLayer(LayerInfo layer);
    void PopLayer(LayerInfo layer);
    int GetZoom();
    void SetZoom(int zoom);
    void SetMatrix(float[] matrix);
    bool GetAntiAlias();
    void SetAntiAlias(bool value);
    bool GetOverprint();
    void SetOverprint(bool value);
    bool GetKnockout();
    void SetKnockout(bool value);
    bool GetStrokeAdjust();
    void SetStrokeAdjust(bool value);
    bool GetTextKnockout();
    void SetTextKnockout(bool value);
    bool GetSoftMask();
    void SetSoftMask(bool value);
    int GetRenderingMode();
    void SetRenderingMode(int mode);
    bool GetClipping();
    void SetClipping(bool value);
    float GetCharSpacing();
    void SetCharSpacing(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    float GetHorizontalScale();
    void SetHorizontalScale(float value);
    float GetTextRise();
    void SetTextRise(float value);
}

internal interface IResourceDescriptor
{
    bool IsCompressed();
    bool IsEncrypted();
    bool IsEmbedded();
    bool IsReadOnly();
    object GetTag();
    string GetName();
    System.IO.Stream GetStream();
}

internal interface IAccessControl
{
    bool CanRead();
    bool CanWrite();
    void Lock(string key);
    void Unlock(string key);
}

/// <summary>
/// This is a value type holding an array reference. Copying an entry copies only the reference, so
/// copies share one Indices array, and a default entry has Indices set to null and Offset set to 0.
/// </summary>
internal struct IndexEntry2
{
    public int[] Indices;
    public long Offset;
}

internal interface ITextLayout3
{
    IFontInfo GetAlignment();
    FontMetrics3 GetMetrics();
    bool IsBold();
    bool IsItalic();
    LayoutDirection GetDirection();
    float GetSpacing();
    string GetFamily();
    float GetFontSize();
    void SetFontSize(float size);
    float GetLineHeight();
    float GetWordSpacing();
    float GetCharSpacing();
    float GetScaleX();
    float GetScaleY();
    float GetRise();
    float GetLeading();
    /// <summary>
    /// Nullable results keep an unset width apart from a width of zero. Callers must test HasValue
    /// rather than compare with 0.
    /// </summary>
    System.Nullable<float> GetMinWidth();
    System.Nullable<float> GetMaxWidth();
    float GetBaseline();
    float MeasureChar(char character);
    float MeasureText(string text);
    float MeasureText(string text, int start, int length);
    System.Drawing.SizeF MeasureSize(string text);
    float MeasureKerning(ushort left, ushort right);
    float MeasureGap(int start, int end);
    System.Collections.Generic.List<IBookmarkNode> LayoutRuns(System.Collections.Generic.List<IBookmarkNode> runs);
}

internal interface IDataMapper
{
    DataRecord Map(DataRecord record);
}

internal interface INode3
{
    int GetDepth();
    INode3 GetParent();
    void SetParent(INode3 parent);
    int GetIndex();
    void SetIndex(int index);
    void Detach();
    bool IsLeaf();
    int GetId();
    string GetLabel();
    int GetChildCount();
    int GetLastIndex();
    INode3 GetChild(int index);
    void AddChild(INode3 child);
    void InsertChild(int index, INode3 child);
    INode3 RemoveChild(int index);
    void SetValue(int row, int column, object value);
    int GetWeight();
    void SetWeight(int weight);
    int GetPriority();
    void SetPriority(int priority);
    INode3 GetNextSibling();
    string GetPath();
    /// <summary>
    /// The public ToString inherited from object already satisfies this member, so implementers
    /// need not write it. Declaring it here only makes it visible through the interface.
    /// </summary>
    string ToString();
}

internal delegate bool RangeCheck(long start, long end, string name);

/// <summary>
/// The constraint lets a factory return a type more derived than TBase while callers still treat
/// the result as TBase.
/// </summary>
internal delegate TResult Factory<TArgument, TBase, TResult>(TBase source, TArgument argument) where TResult : TBase;

/// <summary>
/// Represents the result of an XPath evaluation.
/// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathResult
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
internal interface IXPathResult
{
    /// <summary>
    /// Returns the result type.
    /// See https://www.w3.org/TR/DOM-Level-3-XPath/xpath.html#XPathResult-resultType
    /// </summary>
    [DomName("resultType")]
    XPathResultType ResultType { get; }
    /// <summary>
    /// Returns the double of this result. If a conversion is required, this should be done as if a call to number() is performed with the node-set as an argument.
    /// If an error occurs, the NaN property representing not a number is returned.
    /// </summary>
    [DomName("numberValue")]
    double NumberValue { get; }
    /// <summary>
    /// Returns the string of this result. If a conversion is required, this should be done as if a call to string() is performed with the node-set as an argument.
    /// Otherwise returns an empty string, if this result has another type.
    /// </summary>
    [DomName("stringValue")]
    string StringValue { get; }
    /// <summary>
    /// Returns the Boolean of this result. If a conversion is required, this should be done as if a call to boolean() is performed with the node-set as an argument.
    /// Otherwise false.
    /// </summary>
    [DomName("booleanValue")]
    bool BooleanValue { get; }
    /// <summary>
    /// Returns the first node from this node-set. The value is null, if no first single node exists.
    /// </summary>
    [DomName("singleNodeValue")]
    [Optional]
    ContentItem SingleNodeValue { get; }
    /// <summary>
    /// Returns true if this result is an iterator which is invalidated.
    /// </summary>
    [DomName("invalidIteratorState")]
    bool InvalidIteratorState { get; }
    /// <summary>
    /// Returns the number of nodes in the resulting snapshot node-set.
    /// </summary>
    [DomName("snapshotLength")]
    int SnapshotLength { get; }
    /// <summary>
    /// Returns the next node from this iterator if the result is an iterator. Otherwise null.
    /// </summary>
    [DomName("iterateNext")]
    ContentItem IterateNext();
    /// <summary>
    /// Returns a specified XPath node item in the node-set snapshot.
    /// The item computation observes the resolved iterator-sensitivity of the XPath expression: The item is only valid until the next mutation (if the iterator is sensitive); if the iterator is insensitive, the item will still be valid after document mutations.
    /// </summary>
    [DomName("snapshotItem")]
    [Optional]
    ContentItem SnapshotItem(int index);
}

internal interface IContentSource2
{
    IMathKernel GetContent();
}

/// <summary>
/// Alias is 0, so a default-initialized NodeKind4 reads as Alias.
/// </summary>
internal enum NodeKind4 : int
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}

internal interface IArcBuilder
{
    bool HasArcs();
    ArcSegment AddArc(Glyph2 glyph, double angle);
    ArcSegment AddReverseArc(Glyph2 glyph, double angle);
}

internal abstract class ImageSourceBase
{
    [RequiresMarker(true)]
    public abstract System.IO.Stream GetStream();
    public abstract int GetLength();
    public abstract bool IsSeekable();
}

/// <summary>
/// All six fields are zero in default(AffineMatrix3), so any code that needs a working matrix must
/// set every field itself.
/// </summary>
internal struct AffineMatrix3
{
    public double A;
    public double B;
    public double C;
    public double D;
    public double E;
    public double F;
}

internal interface ITextMeasure2
{
    string GetFamily();
    ITextMeasure2 Scale(float factor);
    float GetSize();
    float MeasureRange(int start, int end);
    float MeasureOffset(int start, int end);
}

internal interface ISegmentSet
{
    bool IsEmpty();
    IResourceHolder GetSegment(int index);
    System.Tuple<int, IResourceHolder> FindSegment(float position);
    float GetOffset(int index);
    float GetPosition(float offset);
}

internal abstract class ValueFunction
{
    public abstract bool Supports(Unit unit);
    public abstract double Interpolate(double value, Unit fromUnit, Unit toUnit);
}

internal interface INodeFactory2
{
    NodeElement Create(object source);
}

/// <summary>
/// This type is not System.IObserver&lt;T&gt; and declares no variance on T. An
/// IObserver&lt;Base&gt; therefore cannot be used where an IObserver&lt;Derived&gt; is expected,
/// and code must name this type explicitly when System is also imported.
/// </summary>
internal interface IObserver<T>
{
    void OnNext(T value);
    void OnError(System.Exception error);
    void OnCompleted();
}

internal interface IFlagHolder : IDocumentObject
{
    bool GetFlag();
    void SetFlag(bool value);
}

internal sealed class GlyphTable2 : OpenTypeTable
{
    public ushort[] Codes;
    public GlyphTableEntry[] Entries;
}

internal interface INamedValue2 : IDocumentObject
{
    string GetName();
    string GetValue();
    void SetValue(string value);
    /// <summary>
    /// An inherited or overridden object.ToString on the implementing class satisfies this member.
    /// </summary>
    string ToString();
}

internal interface ITextFormatter2
{
    /// <summary>
    /// All three out values must be assigned on every return path, including when the method
    /// returns false. Callers should not rely on them unless the result is true.
    /// </summary>
    bool TryFormat(DraneZo.Text.MarkupParagraph paragraph, out int lineCount, out double height, out DraneZo.Text.FontStyles styles);
    void SetValues(System.Collections.Generic.IReadOnlyCollection<INumericValue3> values);
}

internal interface IIndexCalculator
{
    int Calculate(int index, IndexContext context);
}

internal interface IInputSource
{
    InputPosition GetPosition();
    PairedSourceBase GetSource();
    bool IsPressed();
    bool IsReleased();
    void Reset();
}

internal interface IBindingSink
{
    void Bind(IPathHandler handler, object target, System.Type type);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("HTMLOptionsCollection")]
[ApiVersion(ApiVersionKind.Version1)]
internal interface IOptionCollection : System.Collections.Generic.IEnumerable<ContainerElement>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    ContainerElement this[string name] { get; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    ContainerElement this[int index] { get; }
    [DomName("length")]
    int Length { get; }
    [DomName("namedItem")]
    ContainerElement NamedItem(string name);
}

/// <summary>
/// Members are listed from most to least urgent, but the numbers rise with urgency. Comparisons
/// such as p &gt; Priority.Medium therefore follow the numbers, not the listing order. Zero is not
/// a member, so default(Priority) is below Low and matches no name.
/// </summary>
internal enum Priority : int
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}

internal interface IElementResolver
{
    ResolvedElement ResolveElement(PropertyKey2 key);
    ResolvedElementList ResolveAll(PropertyKey2 key);
}

internal interface IFinalizable
{
    void Finalize();
}

internal interface ISourceRegion
{
    RegionInfo GetRegion();
    SourceDocument GetSource();
    bool IsValid();
    bool IsEmpty();
}

/// <summary>
/// None of these flags is zero, so default(ImageAttributes) means no attribute is set, and its
/// ToString gives "0" rather than a name. The ulong base type leaves room for 64 bits.
/// </summary>
[System.Flags]
internal enum ImageAttributes : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}

internal interface IFactory2<T>
{
    ICursor<T> Create();
}

internal interface IBinaryPayload
{
    byte[] GetData();
    void SetData(byte[] data);
    PdfObjectType GetHeader();
    IDocumentObject GetTrailer();
}

internal interface ITypeResolver3
{
    /// <summary>
    /// The type is passed by ref, not out, so the caller must assign it before the call. The
    /// implementer can read that value, and may leave it unchanged when returning false.
    /// </summary>
    bool TryResolve(TypeReference reference, ref System.Type type);
}

internal abstract class TextBufferBase : IByteBuffer
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int Length();
    public abstract byte[] Data();
    public abstract string GetLine(int index);
    public abstract void Append(string text);
    public abstract void Insert(string text, int index);
    public abstract void RemoveAt(int index);
    /// <summary>
    /// IndexerName sets the metadata name of this indexer to Item, which is the name that callers
    /// in other .NET languages use.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int index] {
        get; set;
    }

}

/// <summary>
/// Solid is 0, so a default-initialized BrushKind reads as Solid.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Version3)]
internal enum BrushKind : int
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
