/// <summary>
/// Declares the program's shared contracts: interfaces, a few abstract base classes, delegates,
/// enums and classes that only hold public fields. None of them has a method body, so every
/// behavior named here comes from implementers, and callers hold these types rather than concrete
/// classes. Many contracts pair a getter with a setter for one value. Two loaders each offer the
/// same request in three overloads, taking a stream factory, a string or an open stream. Several
/// enums rely on automatic numbering, so inserting or reordering a member shifts the value of every
/// member after it.
/// </summary>
internal interface IOrderedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable {
    /// <summary>
    /// This positional indexer sits beside the key indexer inherited from IDictionary, so an entry
    /// can be reached either by key or by its place in the order, and this form yields the whole
    /// key-value pair rather than only the value.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    System.Collections.Generic.KeyValuePair<T0, T1> this[int p0] { get; set; }
    /// <summary>
    /// Insert takes a position as well as the key and value, so the caller chooses where the entry
    /// lands instead of leaving placement to Add.
    /// </summary>
    void Insert(int p0, T0 p1, T1 p2);
    /// <summary>
    /// RemoveAt removes by position, beside Remove by key inherited from IDictionary.
    /// </summary>
    void RemoveAt(int p0);
}

internal interface IRefreshable
{
    void Refresh();
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IResourceLocator
{
    /// <summary>
    /// The result is an ICancellableRunner rather than the located resource itself, built from both
    /// the scope and the render target.
    /// </summary>
    ICancellableRunner Locate(IResourceScope p0, IRenderTarget p1);
}

internal interface IStringTransform
{
    /// <summary>
    /// A class can implement this together with IByteTransform, because the two Transform methods
    /// differ in parameter type.
    /// </summary>
    string Transform(string p0);
}

internal interface IValueConverter : IBindingResolver
{
    /// <summary>
    /// The input is typed as object, so an implementation receives whatever the caller holds,
    /// including null, and must decide how to handle it.
    /// </summary>
    BoundValue ResolveBinding(object p0);
}

internal interface ITextPainter
{
    void PaintChar(PageRenderOptions p0, char p1, int p2, DraneZo.Page p3, TextState p4);
    IPdfConversionSource GetConversionSource();
}

internal interface IByteTransform
{
    byte[] Transform(byte[] p0);
}

internal interface IStateHolder3 : IStateHolder
{
    int GetIndex();
    void SetIndex(int p0);
    bool GetFlag();
    void SetFlag(bool p0);
}

internal interface IDocumentProvider
{
    DocumentModel GetDocument();
}

/// <summary>
/// The result is a BoundValue, the same type IValueConverter.ResolveBinding returns, but this form
/// also receives a BindingContext.
/// </summary>
internal delegate BoundValue ConversionHandler(BindingContext p0, object p1);

internal interface IPathBuilder
{
    void Reserve(int p0);
    void CurveTo(float p0, float p1, float p2, float p3, float p4, float p5);
    void AddLine(float p0, float p1, float p2, float p3);
    void AddRectangle(float p0, float p1, float p2, float p3);
    void AddEllipse(float p0, float p1, float p2, float p3);
    /// <summary>
    /// AddPath takes another IPathBuilder, so paths built by separate builders can be combined into
    /// one.
    /// </summary>
    void AddPath(IPathBuilder p0);
    void MoveTo(float p0, float p1);
    void LineTo(float p0, float p1);
    void Transform(IMatrix p0);
    void CloseFigure();
    IPathBuilder Clone();
    float GetCurrentX();
    float GetCurrentY();
    PathFillMode GetFillMode();
    void SetFillMode(PathFillMode p0);
    IBoundingBox GetBounds();
    bool Contains(float p0, float p1);
    bool IsEmpty();
    bool IsClosed();
}

internal interface IImageSource2 : IDomNode2, IOperatorSource, IPdfPageContext, IPageAnnotations, INodeCollection2
{
    DraneZo.XImage GetImage();
}

/// <summary>
/// Callbacks for a walk over elements: a start and an end per element, a separate removal notice,
/// and an OnFinished that takes no argument.
/// </summary>
internal interface INodeObserver
{
    void OnNodeStart(IElementInfo p0, bool p1);
    void OnNodeEnd(IElementInfo p0);
    void OnNodeRemoved(IElementInfo p0);
    void OnFinished();
}

internal interface IFloatVector : IVectorBase
{
    /// <summary>
    /// The int indexer covers ordinary positions, and the long overload reaches positions past
    /// Int32.MaxValue (2,147,483,647); index 3,000,000,000, for example, only fits the long form.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[int p0] { get; set; }
    /// <summary>
    /// C# requires every indexer in one type to share a single IndexerName, so this long overload
    /// must carry the same "Item" as the int one.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[long p0] { get; set; }
}

internal interface IObjectFactory2
{
    IGroupNode2 CreateGroup(GroupKind p0);
    ObjectEntry CreateEntry(int p0);
    ObjectEntry GetEntry(int p0);
    ResolvedValue GetResolvedValue(int p0);
}

internal interface IInitializable3
{
    void Initialize();
}

internal interface IDualDataSource : IPdfObject
{
    ITextLabel GetFirst();
    ITextLabel GetSecond();
}

internal interface IByteSource
{
    /// <summary>
    /// The count is reported separately from the array, and nothing in this contract makes it equal
    /// GetBytes().Length, so a caller should not assume the two agree.
    /// </summary>
    int GetCount();
    byte[] GetBytes();
}

internal interface IFontContainer
{
    IGlyphMapper GetGlyphMapper();
    void SetGlyphMapper(IGlyphMapper p0);
    bool HasFonts();
    FontSource GetFontSource(IUrl p0);
    /// <summary>
    /// LoadFont returns a FontLoadTask, while GetFontSource and GetDefaultFontSource return a
    /// FontSource directly.
    /// </summary>
    FontLoadTask LoadFont(IUrl p0, IDocumentNode4 p1);
    FontSource GetDefaultFontSource();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IStringPair
{
    /// <summary>
    /// These share names and empty parameter lists with IDualDataSource's getters but return
    /// string, so a class implementing both interfaces needs explicit implementation for at least
    /// one pair.
    /// </summary>
    string GetFirst();
    string GetSecond();
}

internal interface IFactoryProvider
{
    IDisposableHandle CreateHandle();
}

/// <summary>
/// Besides its own getters, it is enumerable through the inherited IEnumerable, so a foreach over
/// it yields KeyValuePair&lt;string, IPdfObject&gt; items.
/// </summary>
internal interface IPropertyBag3 : IPageAttributes, BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    IDocumentNode5 GetNode();
    IPageAttributes GetAttributes();
    IPropertyBag3 GetParentBag();
    IPropertyBag3 GetRootBag();
    IPdfObject GetObject();
    BorderStyle2 GetStyle();
    BorderStyle2 GetDefaultStyle();
    INodeList3 GetChildren();
    INumericValue2 GetNumericValue();
}

internal interface ICollectionProvider
{
    IStateFlags GetStateFlags();
}

internal abstract class ValueSetterBase
{
    /// <summary>
    /// Because Apply is internal abstract, only classes in this assembly can derive from this base
    /// and override it.
    /// </summary>
    internal abstract void Apply(TargetObject p0, bool p1);
}

internal static class ColorTableHolder
{
    /// <summary>
    /// There is no initializer here, so the field stays null unless it is assigned during type
    /// initialization; readonly fixes the array reference after that, but the elements stay
    /// writable.
    /// </summary>
    internal static readonly int[] LookupTable;
}

internal interface IAttributeSource
{
    string GetName();
    bool Matches(IDocumentNode3 p0);
}

internal interface ICultureFormatter
{
    void SetCulture(System.Globalization.CultureInfo p0);
    /// <summary>
    /// None of the format methods takes a culture or pattern argument, so what SetCulture and
    /// SetPattern did earlier can only reach them through the implementer's state.
    /// </summary>
    FormattedValue FormatNumber(string p0, IStringLookup p1);
    void SetPattern(string p0);
    FormattedValue FormatDate(string p0, IStringLookup p1);
    FormattedValue FormatCurrency(string p0, IStringLookup p1);
    void Reset();
}

internal interface IConverterPair
{
    ConvertedNode ConvertTo(IDocumentNode4 p0);
    ConvertedNode ConvertFrom(IDocumentNode4 p0);
}

/// <summary>
/// The converters arrive as an IEnumerable, so an implementation that walks them twice may run
/// whatever produces them twice.
/// </summary>
internal delegate IContextVisitor ResolveHandler(IReflectionBinder p0, BindingTarget p1, System.Collections.Generic.IEnumerable<IConverter3> p2, int p3);

/// <summary>
/// The class constraint admits reference types only: ISettingsCollection&lt;string&gt; compiles,
/// ISettingsCollection&lt;int&gt; does not.
/// </summary>
internal interface ISettingsCollection<T0> : IReleasable<T0> where T0 : class
{
    bool GetEnabled();
    void SetEnabled(bool p0);
    bool GetVisible();
    void SetVisible(bool p0);
    bool GetReadOnly();
    void SetReadOnly(bool p0);
}

internal interface IImageRenderer : IValueInfo
{
    bool CanRender(IPropertyBag p0, System.Drawing.Image p1);
    /// <summary>
    /// The target is a System.Drawing.Rectangle, so its position and size are ints, unlike the
    /// RectangleF clip bounds in IGraphicsState2.
    /// </summary>
    void Render(IPropertyBag p0, System.Drawing.Image p1, System.Drawing.Rectangle p2);
}

internal interface ICharLookup
{
    void SetSource(CharSource p0);
    ITextMetrics3 GetMetrics(FontKey p0);
    /// <summary>
    /// The overload with a char narrows the metrics lookup to one character under the same FontKey.
    /// </summary>
    ITextMetrics3 GetMetrics(FontKey p0, char p1);
}

internal interface ITransformState
{
    /// <summary>
    /// Scale has a setter for each axis but rotation only a getter, so this contract offers no
    /// direct way to change rotation.
    /// </summary>
    void Apply(IStyleHolder p0, TransformOrigin p1);
    void SetScaleX(double p0);
    void SetScaleY(double p0);
    double GetScaleX();
    double GetScaleY();
    double GetRotation();
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IStyleSettings
{
    float GetFontSize();
    void SetFontSize(float p0);
    float GetLineHeight();
    void SetLineHeight(float p0);
    float GetOpacity();
    void SetOpacity(float p0);
    System.Drawing.Color GetColor();
    void SetColor(System.Drawing.Color p0);
    string GetFontFamily();
    void SetFontFamily(string p0);
    short GetFontWeight();
    void SetFontWeight(short p0);
    short GetFontStyle();
    void SetFontStyle(short p0);
    float GetLetterSpacing();
    void SetLetterSpacing(float p0);
    bool GetUnderline();
    void SetUnderline(bool p0);
    short GetTextAlign();
    void SetTextAlign(short p0);
    float GetWordSpacing();
    void SetWordSpacing(float p0);
    string GetLanguage();
    void SetLanguage(string p0);
    float GetTextIndent();
    void SetTextIndent(float p0);
    IResourceType GetForegroundResource();
    void SetForegroundResource(IResourceType p0);
    IFontInfo GetFontInfo();
    void SetFontInfo(IFontInfo p0);
    float GetStrokeWidth();
    void SetStrokeWidth(float p0);
    LineStyle GetLineStyle();
    void SetLineStyle(LineStyle p0);
    FillStyle GetFillStyle();
    void SetFillStyle(FillStyle p0);
    float GetMiterLimit();
    void SetMiterLimit(float p0);
    float[] GetDashPattern();
    void SetDashPattern(float[] p0);
    DashStyle GetDashStyle();
    void SetDashStyle(DashStyle p0);
    float GetDashOffset();
    void SetDashOffset(float p0);
    float GetRotation();
    void SetRotation(float p0);
    IResourceType GetBackgroundResource();
    void SetBackgroundResource(IResourceType p0);
    StyleSnapshot GetSnapshot();
    IPathContext2 GetTransformMatrix();
    void SetTransformMatrix(IPathContext2 p0);
    void MultiplyTransform(IPathContext2 p0);
}

internal interface IInvalidatable
{
    void Invalidate();
}

internal interface IShortVector : IVectorBase
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    short this[int p0] { get; set; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    short this[long p0] { get; set; }
}

internal interface IFinishable
{
    void Finish();
}

/// <summary>
/// Backed by byte and numbered from 0 in declaration order, so Int8 is 0, Float64 is 5, Uint8C is 7
/// and BigUint64 is 10. The names mirror the ECMAScript typed-array element types, but the order
/// differs from that list.
/// </summary>
internal enum ScalarType : byte
{
    Int8,
    Int16,
    Int32,
    BigInt64,
    Float32,
    Float64,
    Uint8,
    Uint8C,
    Uint16,
    Uint32,
    BigUint64,
}

internal abstract class ResourceHolderBase : ResourceHolderCore, IPageAnnotations, INodeCollection2, IPdfPageContext
{
    /// <summary>
    /// SpecialNameAttribute sets the metadata specialname flag that compilers otherwise put on
    /// accessors and operators, so tools reading metadata may treat this method unlike an ordinary
    /// one.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources GetResources();
}

internal interface IEntityVisitor2
{
    /// <summary>
    /// Overloads are chosen at compile time from the argument's static type, so an argument typed
    /// as a shared base would not select among them; adding a tenth overload forces every
    /// implementer to add it too.
    /// </summary>
    void Visit(Entity1 p0);
    void Visit(Entity2 p0);
    void Visit(Entity3 p0);
    void Visit(Entity4 p0);
    void Visit(Entity5 p0);
    void Visit(Entity6 p0);
    void Visit(Entity7 p0);
    void Visit(Entity8 p0);
    void Visit(Entity9 p0);
}

/// <summary>
/// A class with public mutable fields, so passing one hands over the same instance and a change
/// made through any reference is seen by all holders.
/// </summary>
internal sealed class SizeRecord2
{
    public int Flags;
    public int Offset;
    public int Length;
    public int Count;
    public int Stride;
    public int Padding;
    public int Index;
    public int Capacity;
}

internal interface ITransformer2
{
    /// <summary>
    /// Takes the same array and filter as IVectorOps2.Transform plus an IVectorOps2, so an
    /// implementer can pass both on to it.
    /// </summary>
    void Transform(float[] p0, ArrayFilter p1, IVectorOps2 p2);
}

internal sealed class FileHeader
{
    public int Version;
    public long Timestamp;
    public int Width;
    public int Height;
    public int Depth;
    public int Channels;
    public int Format;
}

[System.Runtime.InteropServices.ComVisible(true)]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level3)]
internal interface ISliceable
{
    /// <summary>
    /// Size and both slice positions are ulong, so a caller holding a signed value must convert it
    /// first, and a negative one cannot be expressed.
    /// </summary>
    [BindingAttribute("size")] ulong Size { get; }
    [BindingAttribute("type")] string Type { get; }
    [BindingAttribute("slice")] ISliceable Slice(ulong p0, ulong p1, string p2);
}

internal interface IFilterProvider
{
    FilterSet GetFilters();
    System.Func<object, System.Collections.Generic.IEnumerable<string>> GetKeySelector();
}

/// <summary>
/// The names follow the token kinds of the CSS Syntax tokenizer, including its match-operator
/// tokens and the CDO and CDC comment markers.
/// </summary>
internal enum TokenKind2 : int
{
    /// <summary>
    /// EOF is -1 and Whitespace is pinned to 1, so 0 names no member and default(TokenKind2)
    /// matches nothing. The rest count up from 1, giving String 2, Number 10, Ident 14 and
    /// IncludeMatch 32.
    /// </summary>
    EOF = -1,
    Whitespace = 1,
    String,
    BadString,
    Hash,
    Delimiter,
    SuffixMatch,
    LeftParenthesis,
    RightParenthesis,
    SubstringMatch,
    Number,
    Dimension,
    Percentage,
    Comma,
    Ident,
    Function,
    AtKeyword,
    Url,
    BadUrl,
    CDC,
    CDO,
    Comment,
    Column,
    Semicolon,
    Colon,
    LeftSquareBracket,
    RightSquareBracket,
    PrefixMatch,
    LeftCurlyBracket,
    RightCurlyBracket,
    UnicodeRange,
    DashMatch,
    IncludeMatch,
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal abstract class BinaryEncoderBase
{
    public abstract byte[] Encode(EncoderInput p0, uint p1);
}

internal interface IEnabledCheck
{
    bool IsEnabled();
}

internal interface IPathResolver
{
    IMetricsCalculator Resolve(string p0);
}

internal interface IElementProperties
{
    FontFormat GetFontFormat();
    string GetName();
    void SetName(string p0);
    ElementCategory GetCategory();
    string GetId();
    void SetId(string p0);
    string GetClassName();
    void SetClassName(string p0);
    ElementReference GetPreviousElement();
    ElementReference GetNextElement();
    int GetDepth();
    IMetricsReader GetMetricsReader();
    IIndexedNodes GetIndexedNodes();
    ISymbolCollection GetSymbols();
    IResult GetResult();
    IStreamWriter2 GetWriter();
    IResourceSet GetResourceSet(FontFormat p0);
}

internal interface IGeometryMeasure
{
    /// <summary>
    /// Both structs are passed by ref, so an implementation can change the caller's point and size
    /// in place, apart from its bool result.
    /// </summary>
    bool Measure(ref System.Drawing.PointF p0, ref System.Drawing.SizeF p1);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface ITextDumper
{
    void Dump(System.IO.TextWriter p0);
}

internal interface IElementWriter2
{
    /// <summary>
    /// Write reports a long count, while Read takes the object by ref, so it can fill in or replace
    /// the caller's variable, which must already be assigned, even if only to null.
    /// </summary>
    long Write(IByteWriter p0, IPdfObject p1);
    void Read(ITextReader p0, ref IPdfObject p1);
}

internal interface IAcceptor
{
    void Accept(IDocumentWriter2 p0);
}

internal interface IGraphicsState2
{
    void Initialize(IBoxModel p0);
    /// <summary>
    /// Save and Restore take and return nothing, so any saved state must be kept inside the
    /// implementer itself.
    /// </summary>
    void Save();
    void Restore();
    void Reset();
    void BeginText();
    void EndText();
    float GetLineWidth();
    void SetLineWidth(float p0);
    float GetMiterLimit();
    void SetMiterLimit(float p0);
    float GetFlatness();
    void SetFlatness(float p0);
    int GetClipMode();
    void SetClip(int p0, float p1, float p2, float p3, float p4);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF p0);
    /// <summary>
    /// Clip bounds use RectangleF, so they keep fractional coordinates that an int Rectangle would
    /// drop.
    /// </summary>
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF p0);
    float GetCharSpacing();
    void SetCharSpacing(float p0);
    float GetWordSpacing();
    void SetWordSpacing(float p0);
    int GetRenderMode();
    void SetRenderMode(int p0);
    int GetLineCap();
    void SetLineCap(int p0);
    int GetLineJoin();
    void SetLineJoin(int p0);
    int GetFillRule();
    void SetFillRule(int p0);
    float GetTextRise();
    void SetTextRise(float p0);
    void SetBlendMode(int p0);
    System.Drawing.PointF GetTextPosition();
    void SetTextPosition(System.Drawing.PointF p0);
    System.Drawing.PointF GetLinePosition();
    void SetLinePosition(System.Drawing.PointF p0);
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF p0);
    IBoxModel GetBoxModel();
    void SetBoxModel(IBoxModel p0);
    bool IntersectClip(ClipRegion p0, bool p1);
    GraphicsMode GetGraphicsMode();
    void SetGraphicsMode(GraphicsMode p0);
}

internal interface IRenderContext
{
    IResourceType GetResourceType();
}

internal interface IInterpolator
{
    double Interpolate(double p0, double p1, double p2);
}

internal delegate Value RuleEvaluator(string p0, Value p1, Value[] p2);

internal interface IObjectSource
{
    SourceObject GetSource();
}

internal interface IResourceNode : BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    ITextLabel GetLabel();
    IStyledNode GetStyledNode();
    IResourceNode GetParent();
    IResourceNode GetNext();
    ICompositeNode GetComposite();
    IMatrix2 GetMatrix();
}

[System.Runtime.InteropServices.ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("SVGFilterPrimitiveStandardAttributes")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ISvgFilterPrimitive
{
    /// <summary>
    /// These match the x, y, width, height and result members of the SVG DOM
    /// SVGFilterPrimitiveStandardAttributes interface: four animated lengths and one animated
    /// string, all read-only here.
    /// </summary>
    [BindingAttribute("x")] AnimatedLength X { get; }
    [BindingAttribute("y")] AnimatedLength Y { get; }
    [BindingAttribute("width")] AnimatedLength Width { get; }
    [BindingAttribute("height")] AnimatedLength Height { get; }
    [BindingAttribute("result")] AnimatedString Result { get; }
}

/// <summary>
/// Values run from -1 to 4 in the same order and numbering as
/// System.Drawing.Drawing2D.SmoothingMode, so Default is 0 and AntiAlias is 4.
/// </summary>
internal enum RenderQuality : int
{
    Invalid = -1,
    Default,
    HighSpeed,
    HighQuality,
    None,
    AntiAlias,
}

internal interface IPageFactory
{
    PageModel CreatePage(AdapterInput p0);
}

internal interface INamedObject : IPdfObject
{
    string GetNamespace();
    string GetName();
    void SetName(string p0);
    /// <summary>
    /// Redeclaring ToString lets it be called through this interface, and System.Object's public
    /// ToString already satisfies it, so implementers need not add one.
    /// </summary>
    string ToString();
}

internal interface IAnnotationGroup : IAnnotationBase
{
    IXmlNodeInfo GetNodeInfo();
    AnnotationKind GetKind();
    Annotation GetAnnotation();
    Annotation[] GetAnnotations();
    bool HasAnnotations();
    void AddAnnotation(Annotation p0);
    void SetName(string p0);
}

internal interface IContentStream2 : IContentStreamBase, System.IDisposable
{
    void AddDeclaration(StyleDeclaration p0);
    ICssStyleDeclaration GetStyle();
    void Begin();
    /// <summary>
    /// Begin has a plain form and one taking a PseudoTarget, and both share the single End.
    /// </summary>
    void Begin(PseudoTarget p0);
    void End();
}

internal interface IFileLister
{
    FileEntry[] ListFiles(FileFilter p0);
}

internal interface IObjectVisitor
{
    /// <summary>
    /// Every overload returns object, so a caller casts the result to the type it expects, and a
    /// wrong direct cast throws InvalidCastException at run time.
    /// </summary>
    object Rewrite(ProgramNode p0);
    object Rewrite(BlockNode p0);
    object Rewrite(StatementNode p0);
    object Rewrite(ExpressionNode p0);
    object Rewrite(QueryNode p0);
    object Rewrite(IdentifierNode p0);
    object Rewrite(TypeNode p0);
    object Rewrite(MemberNode p0);
    object Rewrite(CallNode p0);
    object Rewrite(OperatorNode p0);
    object Rewrite(ClauseNode p0);
    object Rewrite(ArgumentNode p0);
    object Rewrite(LiteralNode p0);
}

internal abstract class ProcessorBase
{
    public abstract void Process(ProcessorInput p0);
}

internal interface IVectorOps2
{
    void Transform(float[] p0, ArrayFilter p1);
    bool Validate(float[] p0);
    float Combine(float p0, float p1);
    float Apply(float p0);
    float GetMinimum();
    float GetMaximum();
    float GetScale();
    float GetOffset();
}

internal interface IDynamicObject : IIndexState
{
    object GetColumn(int p0);
    object GetValue();
    CallTarget GetCallTarget();
    IValueHeap GetHeap();
    void SetReadOnly(bool p0);
    object GetRow(int p0);
    string GetRangeName(object p0, object p1);
    void Splice(object p0, int p1, int p2, object p3);
}

internal interface IEnvelopeProvider
{
    ILogger GetLogger();
}

internal interface IErrorFactory
{
    IEvent CreateEvent(string p0);
    IEvent CreateErrorEvent(System.Exception p0, bool p1);
    /// <summary>
    /// These overloads differ only in the last parameter; a bare null picks the string form,
    /// because string is a more specific conversion than object.
    /// </summary>
    IEventListener CreateListener(IScriptOptions p0, ScriptSource p1, string p2);
    IEventListener CreateListener(IScriptOptions p0, ScriptSource p1, object p2);
}

internal interface ISignatureOptions
{
    DraneZo.DigestHashAlgorithm GetDigestHashAlgorithm();
    void SetDigestHashAlgorithm(DraneZo.DigestHashAlgorithm p0);
    string GetContactInfo();
    string GetLocation();
    bool GetShowProperties();
    DraneZo.Forms.SignHash GetCustomSignHash();
    void SetCustomSignHash(DraneZo.Forms.SignHash p0);
    /// <summary>
    /// The result nests byte arrays two levels deep, an IList of List&lt;byte[]&gt;.
    /// </summary>
    System.Collections.Generic.IList<System.Collections.Generic.List<byte[]>> GetRevocationData(System.IO.Stream p0, string p1, DraneZo.OcspSettings p2);
    /// <summary>
    /// Being an out parameter, the result must be assigned by every implementation before it
    /// returns, whatever the bool says.
    /// </summary>
    bool ValidateCertificate(byte[] p0, DraneZo.Security.ValidationOptions p1, out DraneZo.Security.ValidationResult p2);
    DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo();
}

internal interface IStreamSession : INodeContainer, INode2, System.IDisposable
{
    StreamReference GetInputStream();
    StreamReference GetOutputStream();
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IFontLoader
{
    /// <summary>
    /// A bare null second argument is ambiguous among these three reference-typed overloads and
    /// will not compile, so the caller must cast it; IResourceLoader has the same shape.
    /// </summary>
    LoadResult<FontLoadState.Status, FontRequest> Load(FontRequest p0, IStreamFactory p1);
    LoadResult<FontLoadState.Status, FontRequest> Load(FontRequest p0, string p1);
    LoadResult<FontLoadState.Status, FontRequest> Load(FontRequest p0, System.IO.Stream p1);
}

internal interface IIntArrayHolder
{
    int[] GetValues();
    void SetValues(int[] p0);
}

internal interface ITextLayout2 : IStringFilter
{
    LayoutInfo GetLayoutInfo();
    void Reset();
    string Transform(string p0, bool p1, bool p2);
    void Load(IDocumentNode5 p0, bool p1);
    char GetChar(int p0, bool p1);
    void Lookup(int p0, bool p1, ref LookupEntry p2);
    CharacterCode[] GetCodes(IDocumentNode5 p0);
    /// <summary>
    /// Each lookup comes in a form with and without a trailing bool.
    /// </summary>
    CharacterCode[] GetCodes(IDocumentNode5 p0, bool p1);
    CharacterCode GetCode(int p0);
    CharacterCode GetCode(int p0, bool p1);
}

internal interface IPositionReader
{
    /// <summary>
    /// The position is passed by ref, not out, so the caller must initialize it before the call and
    /// reads the same variable afterwards.
    /// </summary>
    bool TryReadPosition(PositionSource p0, ref int p1);
}

internal interface IIdentifierSource
{
    string GetIdentifier();
}

internal interface IExceptionHandler : IErrorHandler
{
    void OnIOError(object p0, System.IO.IOException p1);
    void OnError(object p0, int p1);
}

/// <summary>
/// Offset, Size and Checksum are unsigned 32-bit values, from 0 to 4,294,967,295, while Name
/// defaults to null until set.
/// </summary>
internal sealed class ObjectHeader
{
    public string Name;
    public uint Offset;
    public uint Size;
    public uint Checksum;
}

[ComponentFlags(SpecLevel.Level2)]
internal interface IResourceLoader
{
    LoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest p0, IStreamFactory p1);
    LoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest p0, string p1);
    LoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest p0, System.IO.Stream p1);
}

/// <summary>
/// One instance is both the sequence and its cursor, exposing GetEnumerator as well as MoveNext and
/// Current; Dispose comes through IEnumerator&lt;Page&gt;.
/// </summary>
internal interface IPageCollection : System.Collections.Generic.IEnumerable<DraneZo.Page>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<DraneZo.Page>, System.IDisposable, System.Collections.IEnumerator
{
    int GetFromPage();
    int GetToPage();
    /// <summary>
    /// The range is given as a PrintRange with two ints and read back through GetFromPage and
    /// GetToPage.
    /// </summary>
    void SetRange(DraneZo.Printing.PrintRange p0, int p1, int p2);
}

internal interface IReflectionBinder
{
    System.Collections.Generic.IEnumerable<IMetadataProvider> GetMembers(System.Type p0, object p1);
    IMetadataProvider GetMember(System.Type p0, object p1, string p2, bool p3);
}

internal interface ICharSequence
{
    int GetLength();
    char CharAt(int p0);
    ICharSequence SubSequence(int p0, int p1);
}

/// <summary>
/// T0 is contravariant, so an IDistanceMeasure&lt;object&gt; can be used wherever an
/// IDistanceMeasure&lt;string&gt; is expected.
/// </summary>
internal interface IDistanceMeasure<in T0>
{
    double Distance(T0 p0, T0 p1);
}

internal interface IFormatDescriptor
{
    void SetResolver(IAttributeResolver p0);
    FormatResult FormatStart(ElementNode p0);
    FormatResult FormatEnd(ElementNode p0);
    /// <summary>
    /// The mode type is nested inside IDocumentNode4, so it is named through that interface.
    /// </summary>
    IDocumentNode4.NodeMode GetMode();
    IStateHolder4 GetState();
    IStateHolder4 GetState(ElementNode p0);
}

internal interface IOffsetList
{
    System.Collections.Generic.List<long> GetOffsets();
}

internal abstract class LazyCollectionSource
{
    /// <summary>
    /// Internal abstract again: only subclasses in this assembly can supply the items.
    /// </summary>
    internal abstract LazyList<IValueHolder2> GetItems();
}

/// <summary>
/// Start, Length and End are separate public fields, and nothing here keeps End equal to Start plus
/// Length, so readers should not assume it.
/// </summary>
internal sealed class ObjectInfo
{
    public int Kind;
    public long Start;
    public int Mode;
    public int Level;
    public int Flags;
    public long Length;
    public long End;
}

internal interface IStreamProcessor
{
    StreamFormat GetFormat();
    void Process(System.IO.Stream p0, System.IO.Stream p1, int p2, object[] p3);
    System.IO.Stream Wrap(System.IO.Stream p0, int p1, object[] p2);
    bool IsSupported();
}

/// <summary>
/// Unlike Func&lt;T0, T1&gt;, this delegate declares no in or out variance, so a
/// ValueMapper&lt;object, string&gt; cannot be assigned to a ValueMapper&lt;string, object&gt;.
/// </summary>
internal delegate T1 ValueMapper<T0, T1>(T0 p0);

/// <summary>
/// The names follow CSS pseudo-elements. Unknown is 0, which is also the default, and the rest
/// count up to FileSelectorButton at 11.
/// </summary>
internal enum PseudoTarget : int
{
    Unknown = 0,
    FirstLine,
    FirstLetter,
    Selection,
    Before,
    After,
    TargetText,
    SpellingError,
    GrammarError,
    Placeholder,
    Marker,
    FileSelectorButton,
}

internal interface IDataSession : INodeContainer, INode2, System.IDisposable
{
    System.Collections.Generic.List<DataRecord> GetRecords();
    /// <summary>
    /// SetRecords takes a whole List&lt;DataRecord&gt;, so this contract swaps the record list as
    /// one object rather than editing items one by one.
    /// </summary>
    void SetRecords(System.Collections.Generic.List<DataRecord> p0);
    DataSchema GetSchema();
    DataOptions GetOptions();
    void SetOptions(DataOptions p0);
}
