/// <summary>
/// Declares contracts only: interfaces, abstract base classes, enums, delegates, and small
/// data-holding structs and classes, none with a method body. Behaviour comes from whatever types
/// implement or derive from them, so every caller works only through the signatures shown here.
/// Attributes such as DomName give members the names that script code sees, and ComVisible exposes
/// the marked interfaces to COM. The only state is in public fields of the data types, and no order
/// of calls is enforced anywhere.
/// </summary>
internal interface IGlyphData : IContentNode, PdfObject, IDocumentNode3
{
    GlyphKind GetKind();

    double[] GetPoints();

    double[] GetOffsets();

    int GetCount2();

    int GetFlags();

    /// <summary>
    /// Two Evaluate overloads share one name: one takes and returns arrays of doubles, the other a
    /// single double. The contract does not relate either result to GetPoints, GetOffsets or
    /// GetCount2.
    /// </summary>
    double[] Evaluate(double[] input);

    double Evaluate(double input);
}

internal interface ITextFormatter
{
    /// <summary>
    /// All five parameters are strings passed by position, so the compiler cannot catch arguments
    /// given in the wrong order; callers must keep first through fifth in sequence.
    /// </summary>
    ITextSource2 Format(
        string first,
        string second,
        string third,
        string fourth,
        string fifth);
}

[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IVectorShape
{
    ShapeBox GetBox();

    float[] GetValues();

    float GetScale();

    ShapeStyle GetStyle();

    /// <summary>
    /// The two booleans choose whether style and box go into the output. The contract sets no range
    /// for precision.
    /// </summary>
    string Serialize(bool includeStyle, bool includeBox, int precision);
}

internal interface IValueProvider
{
    object GetValue();
}

internal interface IStreamWriter : IRefreshable3
{
    /// <summary>
    /// The two Write overloads differ only in their target, a Stream or a DataBlock. Overload
    /// resolution picks one from the argument's static type.
    /// </summary>
    void Write(
        System.IO.Stream stream);

    void Write(
        DataBlock block);
}

internal abstract class StreamFilter2
{
    /// <summary>
    /// Subclasses must supply both members. The base class does not say whether Configure must run
    /// before Filter, or whether the returned stream wraps or replaces the input.
    /// </summary>
    internal abstract System.IO.Stream Filter(
        System.IO.Stream input);

    internal abstract void Configure(
        FilterSettings settings);
}

/// <summary>
/// Adds setters for x, y, width and height to the read-only rect interface it extends. The DomName
/// attributes fix the lowercase names visible to script.
/// </summary>
[DomObject, DomName("DOMRect")]
internal interface IDomRect : IDOMRectReadOnly
{
    [DomName("x")]
    double X
    {
        get;
        set;
    }

    [DomName("y")]
    double Y
    {
        get;
        set;
    }

    [DomName("width")]
    double Width
    {
        get;
        set;
    }

    [DomName("height")]
    double Height
    {
        get;
        set;
    }
}

internal interface IEventSink
{
    void Handle(
        IVisitorTarget target);
}

internal interface IStackingOrder<T0>
{
    /// <summary>
    /// Each of InsteadOf, Before and After names its anchor as a type argument constrained to T0. A
    /// type not assignable to T0 fails at compile time rather than at run time. OnTop and OnBottom
    /// take no anchor.
    /// </summary>
    void InsteadOf<TRegistrationType>() where TRegistrationType : T0;

    void Before<TRegistrationType>() where TRegistrationType : T0;

    void After<TRegistrationType>() where TRegistrationType : T0;

    void OnTop();

    void OnBottom();
}

/// <summary>
/// Combines many interfaces, including IDisposable, so an implementer must also provide Dispose.
/// History has no DomName attribute, unlike Navigator, Console and PostMessage.
/// </summary>
internal interface IWindowObject : IBrowserWindow, IEventTarget, IWindowTimers, IWindowEvents, ITimerService, IViewHost, IDocumentContainer, System.IDisposable
{
    IHistory History
    {
        get;
    }

    [DomName("navigator")]
    INavigator Navigator
    {
        get;
    }

    [DomName("console")]
    IConsole Console
    {
        get;
    }

    /// <summary>
    /// The message is typed as object, so any value, including null, passes the compiler.
    /// </summary>
    [DomName("postMessage")]
    void PostMessage(
        object message);
}


/// <summary>
/// A mutable value type with six public double fields, so assignment copies all six.
/// default(Matrix2D) leaves every field at zero, not at an identity matrix; code that needs
/// identity must set M11 and M22 itself.
/// </summary>
internal struct Matrix2D
{
    public double M11;
    public double M12;
    public double M21;
    public double M22;
    public double Dx;
    public double Dy;
}

[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface ICanvasState : IDocumentEntry, System.IDisposable
{
    /// <summary>
    /// Paint and clip each come as a get and set pair. The clip pair is typed as ImageTilingMode.
    /// </summary>
    CanvasPaint GetPaint();

    void SetPaint(
        CanvasPaint paint);

    ImageTilingMode GetClip();

    void SetClip(
        ImageTilingMode clip);
}

/// <summary>
/// Members run from 0 to 28 with no gaps, so a cast from any int in that range gives a named
/// member. default(VertexDataType) is ATTR_UBYTE.
/// </summary>
internal enum VertexDataType : int
{
    ATTR_UBYTE = 0,
    ATTR_UINT16 = 1,
    EMBEDDED_DATA = 2,
    EMBEDDED_DATA_BYTE = 3,
    REAL32 = 4,
    REAL32_ARRAY = 5,
    REAL32_BOX = 6,
    REAL32_XY = 7,
    SBYTE = 8,
    SINT16 = 9,
    SINT16_ARRAY = 10,
    SINT16_BOX = 11,
    SINT16_XY = 12,
    SINT32 = 13,
    SINT32_ARRAY = 14,
    SINT32_BOX = 15,
    SINT32_XY = 16,
    UBYTE = 17,
    UBYTE_ARRAY = 18,
    UBYTE_BOX = 19,
    UBYTE_XY = 20,
    UINT16 = 21,
    UINT16_ARRAY = 22,
    UINT16_BOX = 23,
    UINT16_XY = 24,
    UINT32 = 25,
    UINT32_ARRAY = 26,
    UINT32_BOX = 27,
    UINT32_XY = 28,
}

internal abstract class ResourceNamer
{
    /// <summary>
    /// Resolve returns a string from a name plus options. Combine joins two request-data values,
    /// and the bool chooses relative output.
    /// </summary>
    public abstract string Resolve(
        string name,
        ResolveOptions options);

    public abstract string Combine(
        RefreshRequestData first,
        RefreshRequestData second,
        bool relative);
}

/// <summary>
/// Each member's value equals the number in its name, so the values have gaps. A cast from 1 or 3
/// yields an unnamed value, for which Enum.IsDefined returns false.
/// </summary>
internal enum CmapFormat : int
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14,
}

internal interface IResettable2
{
    /// <summary>
    /// Reset and Release are separate members. The contract ties neither to the other and sets no
    /// order between them.
    /// </summary>
    void Reset();

    void Release();
}

internal interface IFloatIndexable : ICounter3
{
    /// <summary>
    /// C# requires every indexer in a type to share one IndexerName, so both the int and the long
    /// indexer are named Item. A call with an int literal binds to the int overload.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[int index] { get; set; }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[long index] { get; set; }
}

internal interface IPathTransformer
{
    Scope2 Transform(
        Options options,
        Scope2 scope);
}

internal interface IDimensionSource
{
    int GetCount();

    double GetRatio();

    int IndexOf(
        DimensionItem item);
}

internal interface IConstructorLocator
{
    /// <summary>
    /// Takes the arguments as object[] rather than as types, so an implementation can look only at
    /// their runtime values. A null element carries no type.
    /// </summary>
    System.Reflection.ConstructorInfo GetConstructor(
        System.Type type,
        object[] args);
}

internal interface IFilterRegistry
{
    /// <summary>
    /// AddFilter and RemoveFilter are a matching pair. Removal takes the same LogHandler delegate
    /// that was added.
    /// </summary>
    void AddFilter(
        LogHandler handler);

    void RemoveFilter(
        LogHandler handler);
}

internal interface IGraphicsState
{
    /// <summary>
    /// Line width and miter limit have setters, while flatness has only a getter, so callers cannot
    /// change flatness through this interface.
    /// </summary>
    void Apply(
        IShapeSettings settings,
        IMatrixTransform transform);

    void SetLineWidth(
        double width);

    void SetMiterLimit(
        double limit);

    double GetLineWidth();

    double GetMiterLimit();

    double GetFlatness();
}

internal interface IItemCollection
{
    /// <summary>
    /// GetItems returns a concrete List. The contract does not say whether changes to it reach the
    /// collection or whether callers must use Add.
    /// </summary>
    System.Collections.Generic.List<IDescriptorProvider> GetItems();

    void Add(
        IDescriptorProvider item);
}

internal interface IAnnotationBuilder
{
    void Build(
        AnnotationSource source,
        AnnotationTarget target,
        System.Collections.Generic.List<AnnotationItem> items);
}

/// <summary>
/// Values run 0 to 2, so default(ColorModel) is RGB.
/// </summary>
internal enum ColorModel : int
{
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}

internal interface IDimensionPair
{
    int GetWidth();

    int GetHeight();
}

internal interface IResourceProvider
{
    /// <summary>
    /// Six getters, each returning a different interface type. Callers should go by the return
    /// types.
    /// </summary>
    IRecordMapper GetColors();

    IChildCollector2 GetPatterns();

    IFontResolver GetShadings();

    IResolver3 GetXObjects();

    IFontList GetFontList();

    IFontMapper GetExtGStates();
}

internal interface IChildCollector
{
    void Accept(
        ChildNode node);

    void Visit(
        ChildNode node);
}

internal interface IGlyphMetrics
{
    bool IsEmpty();

    IDocumentLayer GetGlyph(
        int index);

    /// <summary>
    /// Returns an index paired with a layer in a Tuple instead of a bool with out parameters, so
    /// callers read Item1 and Item2.
    /// </summary>
    System.Tuple<int, IDocumentLayer> TryFindGlyph(
        float position);

    float GetAdvance(
        int index);

    float Measure(
        float value);
}

internal abstract class ResourceNode : IBindable<ResourceData>
{
    /// <summary>
    /// Subclasses receive a BindingSource of ResourceData through the single abstract Bind required
    /// by IBindable of ResourceData.
    /// </summary>
    public abstract void Bind(
        BindingSource<ResourceData> source);
}

internal interface IAiAssistant
{
    /// <summary>
    /// Every asynchronous member takes a nullable CancellationToken, so callers may pass null
    /// instead of CancellationToken.None. Each implementation decides what null means.
    /// </summary>
    System.Threading.Tasks.Task Ask(
        string question,
        DraneZo.AI.OpenAIContext context,
        System.Nullable<System.Threading.CancellationToken> cancellationToken);

    System.Threading.Tasks.Task Initialize(
        DraneZo.AI.OpenAIContext context,
        System.Nullable<System.Threading.CancellationToken> cancellationToken);

    /// <summary>
    /// Overloads Initialize to accept either a context object or a single string. Validate takes a
    /// string and returns a Task of bool.
    /// </summary>
    System.Threading.Tasks.Task Initialize(
        string value,
        System.Nullable<System.Threading.CancellationToken> cancellationToken);

    System.Threading.Tasks.Task<bool> Validate(
        string value,
        System.Nullable<System.Threading.CancellationToken> cancellationToken);

    DraneZo.AI.OpenAIContext GetContext();
}

[DomNoInterfaceObject, System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IDomEventFactory
{
    /// <summary>
    /// Exposed to script as createEvent. The event kind arrives as a string, and a DomObjectBase
    /// comes back.
    /// </summary>
    [DomName("createEvent")]
    DomObjectBase CreateEvent(
        string eventType);
}

internal interface IStreamContainer : IDocumentNode3, System.IDisposable
{
    int GetLength();

    System.Collections.Generic.List<ILongValueStore> GetEntries();

    IAttributeMap4 GetAttributes();

    PdfObject Clone5();

    /// <summary>
    /// Unlike Stream.Read, this takes an extra position argument alongside buffer, offset and
    /// count. The returned int is typed the same way as a count of bytes.
    /// </summary>
    int Read(
        byte[] buffer,
        int offset,
        int count,
        int position);

    /// <summary>
    /// Seek uses the standard SeekOrigin values but returns a PdfObject rather than a new position.
    /// </summary>
    PdfObject Seek(
        long offset,
        System.IO.SeekOrigin origin);

    System.IO.Stream GetStream();

    System.IO.Stream GetReadStream();
}

[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IConfigurable
{
    /// <summary>
    /// Returns IConfigurable, so calls can be chained. The delegate receives an ILoggerScope.
    /// </summary>
    IConfigurable Configure(
        System.Action<ILoggerScope> configure);
}

internal interface IDocumentSummarizer
{
    /// <summary>
    /// Takes a whole document collection and a nullable cancellation token, and yields one string.
    /// </summary>
    System.Threading.Tasks.Task<string> Summarize(
        DraneZo.AI.DocumentCollection documents,
        System.Nullable<System.Threading.CancellationToken> cancellationToken);
}

[System.Runtime.InteropServices.ComVisible(true), DomObject, DomNoInterfaceObject, ApiExposure(ApiExposureLevel.Public)]
internal interface ISvgFitted
{
    /// <summary>
    /// Both members are get-only, so script sees viewBox and preserveAspectRatio as read-only on
    /// the interface.
    /// </summary>
    [DomName("viewBox")]
    IAnimatedRect ViewBox
    {
        get;
    }

    [DomName("preserveAspectRatio")]
    IAnimatedAspectRatio PreserveAspectRatio
    {
        get;
    }
}

internal interface IKeyHandler
{
    TokenResult Translate(
        Token token);
}

internal interface IUriResolverHost
{
    /// <summary>
    /// A get and set pair for the resolver. OpenStream opens a stream from a path string together
    /// with a System.Uri.
    /// </summary>
    Aspose.Foundation.UriResolver.UriResolver GetResolver();

    void SetResolver(
        Aspose.Foundation.UriResolver.UriResolver resolver);

    System.IO.Stream OpenStream(
        string path,
        System.Uri baseUri);
}

[ApiExposure(ApiExposureLevel.Internal)]
internal interface IColorResolver2
{
    /// <summary>
    /// Four double components are passed with a lookup delegate that turns a string into a
    /// System.Drawing.Color. The interface does not say which component means what.
    /// </summary>
    IGradientStop CreateColor(
        double component1,
        double component2,
        double component3,
        double component4,
        System.Func<string, System.Drawing.Color> colorLookup);
}

/// <summary>
/// Values run 0 to 7 without gaps. default(SlideAdvance) is NoJump.
/// </summary>
internal enum SlideAdvance : int
{
    NoJump = 0,
    NextPage = 1,
    PreviousPage = 2,
    FirstPage = 3,
    LastPage = 4,
    LastSlideViewed = 5,
    EndShow = 6,
    PageNum = 7,
}

internal interface IPageState
{
    PenInfo GetPen();

    DrawStyle GetStyle();

    bool IsVisible();

    void SetVisible(
        bool visible);
}

internal interface IColorBrushFactory
{
    IDocumentEntry CreatePattern(
        System.Drawing.Color color,
        IDocumentContext2 context,
        float opacity);

    /// <summary>
    /// Uses the Try pattern: the bool result reports success, and size is assigned through out in
    /// every case, as C# requires.
    /// </summary>
    bool TryGetSize(
        out System.Drawing.SizeF size);
}

internal interface INameList
{
    string[] GetNames();

    string GetName();
}

internal interface IDrawTarget
{
    void Draw(
        DrawContext context,
        float width);

    void Draw(
        DrawContext context,
        DrawStyle style);
}

internal interface ICounter2
{
    /// <summary>
    /// Index and level each have a getter and a setter. The contract sets no range for either.
    /// </summary>
    int GetIndex();

    void SetIndex(
        int index);

    int GetLevel();

    void SetLevel(
        int level);
}

/// <summary>
/// Enumerating yields KeyValuePair items with string keys and PdfObject values, so foreach gives
/// access to both parts without extra lookups.
/// </summary>
internal interface IAttributeMap3 : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    IEntryMap GetEntries();

    EntryIndex GetMap();

    PdfObject GetValue();
}

internal interface ILayoutHolder
{
    LayoutInfo GetLayout();
}

/// <summary>
/// Values run 0 to 4, so default(HashAlgorithmType) is Sha1.
/// </summary>
internal enum HashAlgorithmType : int
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}

[System.Runtime.InteropServices.ComVisible(true), DomObject, DomNoInterfaceObject, ApiExposure(ApiExposureLevel.Public)]
internal interface ISiblingNavigation
{
    /// <summary>
    /// Both sibling properties are get-only and typed as Context.
    /// </summary>
    [DomName("previousElementSibling")]
    Context PreviousElementSibling
    {
        get;
    }

    [DomName("nextElementSibling")]
    Context NextElementSibling
    {
        get;
    }
}

internal interface ITextWriter : System.IDisposable, IStreamReader
{
    /// <summary>
    /// Inherits IStreamReader and IDisposable and declares ReadByte beside its write members.
    /// WriteAsync2 and WriteAsync both take a single string and differ only by name.
    /// </summary>
    byte ReadByte();

    void Write(
        string text);

    void Write(
        byte value);

    void Write(
        byte[] buffer);

    void Write(
        char value);

    void Write(
        char[] buffer);

    void Write(
        byte[] buffer,
        int offset,
        int count);

    void WriteLine(
        string text);

    System.Threading.Tasks.Task WriteAsync2(
        string text);

    System.Threading.Tasks.Task WriteAsync(
        string text);

    System.Threading.Tasks.Task WriteAsync(
        byte[] buffer);

    System.Threading.Tasks.Task WriteAsync(
        char[] buffer);

    System.Threading.Tasks.Task WriteAsync(
        byte[] buffer,
        int offset,
        int count);
}

internal interface IBoundsProvider
{
    System.Drawing.RectangleF GetBounds();

    /// <summary>
    /// Each bounds and clip query has a plain overload and one taking a Matrix. GetTransform,
    /// GetInverse and GetElements all return a Matrix.
    /// </summary>
    System.Drawing.RectangleF GetBounds(
        System.Drawing.Drawing2D.Matrix transform);

    System.Drawing.RectangleF GetClipBounds();

    System.Drawing.RectangleF GetClipBounds(
        System.Drawing.Drawing2D.Matrix transform);

    void SetTransform(
        System.Drawing.Drawing2D.Matrix transform);

    System.Drawing.Drawing2D.Matrix GetTransform();

    System.Drawing.Drawing2D.Matrix GetInverse();

    System.Drawing.Drawing2D.Matrix GetElements();

    System.Drawing.RectangleF GetVisibleClipBounds();

    System.Drawing.RectangleF GetVisibleClipBounds(
        System.Drawing.Drawing2D.Matrix transform);

    void SetAntiAlias(
        bool antiAlias);

    bool IsAntiAlias();

    void SetFill(
        FillInfo fill);

    FillInfo GetFill();

    bool IsVisible(
        System.Drawing.PointF point);

    bool IsVisible(
        System.Drawing.RectangleF rect);
}

internal interface ICollectionLike : IPropertyAccessor, ITypeAccessor
{
    /// <summary>
    /// The generic Create and CreateMap methods return object, so callers must cast the result.
    /// Lookup by name comes through IndexOf and Contains.
    /// </summary>
    object Create<T>();

    object CreateMap<TKey, TValue>();

    int IndexOf(
        string name);

    void Resize(
        int size);

    bool Contains(
        string name);

    object Get();
}

internal abstract class ValueNode
{
    public abstract bool Matches(
        string pattern);

    public abstract ValueNode GetChild(
        string name);

    public abstract bool CheckFlag(
        string name,
        bool defaultValue);

    public abstract bool IsEmpty();

    public abstract bool IsRoot();

    /// <summary>
    /// Length and index are uint, so negative values cannot be passed. A length of zero is the
    /// lowest possible value.
    /// </summary>
    public abstract uint GetLength();

    public abstract void SetLength(
        uint length);

    /// <summary>
    /// The uint indexer is named Item and is get-only, so children cannot be replaced through it.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract ValueNode this[uint index] { get; }

    public abstract object ToObject();
}

internal abstract class ShapeRenderer
{
    /// <summary>
    /// Protected and abstract, so only subclasses call or override it. A nullable float for opacity
    /// lets null stand apart from an explicit 0.
    /// </summary>
    protected abstract void DrawPolygon(
        System.Drawing.PointF[] points,
        PenInfo pen,
        float width,
        float height,
        int mode,
        System.Nullable<float> opacity);

    protected abstract string GetLabel();
}

internal interface IVisitor2
{
    /// <summary>
    /// One Visit overload per node type. Since these are overloads, not virtual dispatch on the
    /// argument, the compiler picks one from the static type of the node passed.
    /// </summary>
    void Visit(
        RuleNode node);

    void Visit(
        MatchNode node);

    void Visit(
        ActionNode node);

    void Visit(
        NameNode node);

    void Visit(
        SequenceNode node);
}

internal interface IIndexBuffer
{
    int[] GetIndices();

    void SetIndices(
        int[] indices);
}

[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IImageData : ICanvasState, IDocumentEntry, System.IDisposable
{
    byte[] GetData();

    float GetScale();

    void SetScale(
        float scale);

    System.Drawing.RectangleF GetBounds();

    System.Drawing.Color[] GetColors();
}

internal interface IIdentifiable
{
    string GetName();
}

internal interface ICollectionFactory : IPropertyAccessor, ITypeAccessor
{
    object Create<T>();
}

[ApiExposure(ApiExposureLevel.Internal)]
internal interface IRenderer
{
    /// <summary>
    /// The two Render overloads differ only in the third parameter, a RenderTarget or an
    /// IDocumentContext2. Both take a cancellation token that is not nullable.
    /// </summary>
    void Render(
        IDataReader reader,
        System.Threading.CancellationToken cancellationToken,
        RenderTarget target,
        ElementNode[] elements);

    void Render(
        IDataReader reader,
        System.Threading.CancellationToken cancellationToken,
        IDocumentContext2 context,
        ElementNode[] elements);
}

internal interface IDocumentContext4
{
    DocumentSettings GetSettings();

    void SetSettings(
        IGraphicsContext3 settings);

    string GetIdentifier();

    /// <summary>
    /// Open and Close both take an OpenRequest. GetCount and GetItem(int) allow indexed iteration,
    /// with no index range stated.
    /// </summary>
    DocumentSession Open(
        OpenRequest request);

    void Close(
        OpenRequest request);

    int GetCount();

    DocumentItem GetItem(
        int index);
}

internal abstract class StreamReaderBase : DomObjectBase
{
    /// <summary>
    /// All three properties are abstract and get-only, so subclasses supply them and callers cannot
    /// set them.
    /// </summary>
    public abstract ITextSource2 Input
    {
        get;
    }

    public abstract int Position
    {
        get;
    }

    public abstract int TotalSize
    {
        get;
    }
}

internal abstract class FontFace : IFontInfo2
{
    /// <summary>
    /// SpecialName marks a member as special to tools and compilers. Here it sits on many of the
    /// public getter-style methods.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetWeight();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetAscent();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFontPath();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFontFamily();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract string[] GetFontNames();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Collections.Generic.Dictionary<string, FontEntry> GetFontMap();

    internal abstract FontEncoding GetEncoding();

    internal abstract void SetEncoding(
        FontEncoding encoding);

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Font GetFont();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.Drawing2D.Matrix GetTransform();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract float GetPointSize();

    [System.Runtime.CompilerServices.SpecialName]
    public abstract System.Drawing.FontStyle GetStyle();

    /// <summary>
    /// Four WithFont overloads return a FontFace for a size, a style, both, or a transform. The
    /// contract does not say whether the result is the same instance.
    /// </summary>
    public abstract FontFace WithFont(
        float size);

    public abstract FontFace WithFont(
        System.Drawing.FontStyle style);

    public abstract FontFace WithFont(
        float size,
        System.Drawing.FontStyle style);

    public abstract FontFace WithFont(
        System.Drawing.Drawing2D.Matrix transform);

    public abstract float GetCharWidth(
        char character);

    public abstract System.Drawing.Drawing2D.GraphicsPath GetCharPath(
        char character,
        float x,
        float y);

    public abstract FontFace Clone();
}

/// <summary>
/// Five public string fields. default(LocaleNames) leaves all five null.
/// </summary>
internal struct LocaleNames
{
    public string Primary;
    public string Secondary;
    public string Tertiary;
    public string Quaternary;
    public string Quinary;
}

internal interface IResourceScope2 : System.IDisposable
{
    void Flush();

    ICssStyleDeclaration GetWriter();

    ICssStyleDeclaration GetWriter(
        string name);

    void Close();
}

internal interface IContentNode2 : INode
{
    IAttributeMap4 GetAttributes();

    System.Collections.Generic.List<INode> GetChildren();
}

internal interface IRenderCommand
{
    void Execute(
        RenderScene scene,
        RenderLayer[] layers,
        IPdfGraphicsContext context,
        System.Threading.CancellationToken cancellationToken);
}

internal interface IFormatter2<T> : IValueFormatter
{
    string Format(
        T value,
        FormatOptions options);
}

[System.Runtime.InteropServices.ComVisible(true), DomObject, DomName("SVGUnitTypes"), ApiExposure(ApiExposureLevel.Public)]
internal enum SvgUnitType : int
{
    [DomName("SVG_UNIT_TYPE_UNKNOWN")]
    SVG_UNIT_TYPE_UNKNOWN = 0,
    [DomName("SVG_UNIT_TYPE_USERSPACEONUSE")]
    SVG_UNIT_TYPE_USERSPACEONUSE = 1,
    [DomName("SVG_UNIT_TYPE_OBJECTBOUNDINGBOX")]
    SVG_UNIT_TYPE_OBJECTBOUNDINGBOX = 2,
}

internal interface IPropertyResolver
{
    void Initialize(
        ResolverContext context);

    StyleDeclaration Resolve(
        Context context,
        StyleDeclaration declaration);
}

internal interface IRendererProvider
{
    IValidator GetRenderer();
}

internal interface IReleasable
{
    void Release();

    void Flush();
}

internal interface IEnabledState
{
    bool IsEnabled();
}

internal interface IJournal
{
    System.Collections.Generic.List<string> Log
    {
        get;
    }

    void Recover();

    void TrimTop();

    void TrimBottom();
}

internal interface IFontDescriptor : IFillSettings
{
    BrushInfo GetFill();

    void SetFill(
        BrushInfo fill);

    StrokeInfo GetStroke();

    FontData GetFontData();

    void SetFontData(
        FontData fontData);

    bool GetVisible();

    void SetVisible(
        bool visible);

    ClipRegion GetClip();

    void SetClip(
        ClipRegion clip);

    IFontDescriptor Clone();
}

/// <summary>
/// A sealed reference type with public int fields, so every holder of a reference sees changes to
/// these fields. The class relates no Min field to its Max.
/// </summary>
internal sealed class GlyphBox
{
    public int MinX;
    public int MinY;
    public int MaxX;
    public int MaxY;
    public int AdvanceX;
    public int AdvanceY;
}

internal enum FontSimulation : int
{
    /// <summary>
    /// ItalicSimulation is 1 and BoldSimulation is 2, so BoldItalicSimulation, 3, equals their
    /// bitwise OR (1 | 2 = 3).
    /// </summary>
    None = 0,
    ItalicSimulation = 1,
    BoldSimulation = 2,
    BoldItalicSimulation = 3,
}

internal interface IGlyphMapper
{
    /// <summary>
    /// Each of the four members takes different inputs and returns a different interface type. The
    /// contract sets no order among them.
    /// </summary>
    IDrawingTarget CreateTarget(
        TargetOptions options);

    IFontSource Compile(
        GlyphProgram program,
        GlyphOptions options);

    IEncodingSource GetEncoding(
        GlyphProgram program);

    IClockSource Transform(
        LayoutNode node,
        LayoutOptions options);
}

internal interface IAttributeSource
{
    AttributeSet GetAttributes();
}

[ApiExposure(ApiExposureLevel.Internal)]
internal interface IStreamSource2 : System.IDisposable
{
    StreamFormat GetFormat();

    int GetPageCount();

    int GetFlags();

    float GetOffsetX();

    float GetOffsetY();
}

internal interface IValueConverter
{
    /// <summary>
    /// Four ways to read a ValueSource. GetRecord and GetText also take a format string and a
    /// double scale.
    /// </summary>
    byte[] GetBytes(
        ValueSource source);

    object GetObject(
        ValueSource source);

    RecordValue GetRecord(
        ValueSource source,
        string format,
        double scale);

    string GetText(
        ValueSource source,
        string format,
        double scale);
}

[DomObject, DomNoInterfaceObject, ApiExposure(ApiExposureLevel.Public), System.Runtime.InteropServices.ComVisible(true)]
internal interface ISvgConditional
{
    /// <summary>
    /// All three lists are get-only, exposed to script as requiredFeatures, requiredExtensions and
    /// systemLanguage.
    /// </summary>
    [DomName("requiredFeatures")]
    IAnimatedStringList RequiredFeatures
    {
        get;
    }

    [DomName("requiredExtensions")]
    IAnimatedStringList RequiredExtensions
    {
        get;
    }

    [DomName("systemLanguage")]
    IAnimatedStringList SystemLanguage
    {
        get;
    }
}

internal interface IMatrixTransform
{
    /// <summary>
    /// Measure maps a MeasureInput to a double, and Transform maps a PointValue to a new
    /// PointValue.
    /// </summary>
    double Measure(
        MeasureInput input);

    PointValue Transform(
        PointValue point);
}

internal struct RecordHeader
{
    /// <summary>
    /// Two ushort fields and a uint, 2 + 2 + 4 = 8 bytes. A struct's default sequential layout puts
    /// the uint at a 4-byte boundary with no padding.
    /// </summary>
    public ushort Tag;
    public ushort Version;
    public uint Length;
}

internal interface ILookupResolver
{
    /// <summary>
    /// Returns a Tuple pairing a string with an IStringList. Match checks a list against a font
    /// descriptor.
    /// </summary>
    System.Tuple<string, IStringList> Resolve(
        string name,
        BrowserWindow window);

    bool Match(
        IStringList list,
        IFontDescriptor descriptor);
}

[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IPipeSource : System.IDisposable
{
    /// <summary>
    /// Open takes an HttpRequest and returns an HttpResponse. As IDisposable, the source needs
    /// Dispose when done.
    /// </summary>
    HttpResponse Open(
        HttpRequest request);
}

internal interface IPdfDocumentHost
{
    /// <summary>
    /// Read-only queries over a PDF document: format, pages, outline, metadata, annotations,
    /// resources, encryption and signature state.
    /// </summary>
    DraneZo.PdfFormat GetFormat();

    DraneZo.Document GetDocument();

    bool IsEncrypted();

    bool HasSignature();

    IContentWriter GetImages();

    DraneZo.PdfFormatConversionOptions GetConversionOptions();

    PageCollection GetPages();

    OutlineCollection GetOutline();

    MetadataInfo GetMetadata();

    AnnotationCollection GetAnnotations();

    ResourceCollection GetResources();
}

internal delegate bool CharPredicate(
    string text,
    char character);

internal enum SampleType : int
{
    /// <summary>
    /// Ordered differently from VertexDataType, where UBYTE is 17, so casting between the two enums
    /// through int would change the meaning.
    /// </summary>
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}

internal sealed class ScaleRange
{
    /// <summary>
    /// Two public int fields on a reference type. Nothing in the class relates Min to Max.
    /// </summary>
    public int Min;
    public int Max;
}

internal abstract class FilterBase
{
    public abstract bool Decode(
        RefreshRequestData data);
}

internal enum ColorSpaceType : int
{
    /// <summary>
    /// Each value is a distinct power of two, from 1 to 4096, so members can be combined and tested
    /// bitwise without overlap. No member is zero, so default(ColorSpaceType) matches no named
    /// value.
    /// </summary>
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

internal interface ICompositeStream : PdfObject
{
    IEntryMap GetAttributes();

    IEntryMap GetFilters();
}

[DomObject, DomName("CSSCharsetRule"), ApiExposure(ApiExposureLevel.Public), System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssCharsetRule : CssRule
{
    /// <summary>
    /// Exposed to script as encoding, with a getter and a setter.
    /// </summary>
    [DomName("encoding")]
    string Encoding
    {
        get;
        set;
    }
}

[DomNoInterfaceObject, ApiExposure(ApiExposureLevel.Public), System.Runtime.InteropServices.ComVisible(true)]
internal interface IBlob
{
    [DomName("size")]
    ulong Size
    {
        get;
    }

    [DomName("type")]
    string Type
    {
        get;
    }

    [DomName("slice")]
    IBlob Slice(
        ulong start,
        ulong end,
        string contentType);
}

internal interface IDictionaryNode : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    IEntryMap GetMap();

    PdfObject GetValue();

    IFlagHolder3 GetKeys();

    IFlagHolder3 GetValues();

    bool ContainsKey();

    bool IsEmpty();

    /// <summary>
    /// This GetEnumerator returns IImageDecoder. The interface also inherits IEnumerable of
    /// KeyValuePair.
    /// </summary>
    IImageDecoder GetEnumerator();
}

internal delegate void ChangeHandler(
    object sender,
    ChangeEventArgs e);

internal enum TextAlignment : int
{
    /// <summary>
    /// Center is 0, so default(TextAlignment) is Center.
    /// </summary>
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}

internal interface INamedNode : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    IEntryMap GetEntries();

    IDictionaryNode2 GetName2();

    IMetadataRecord GetKeys();
}

internal interface IArrayHolder
{
    int GetRowCount();

    int GetColumnCount();

    double GetValue(
        int index);

    /// <summary>
    /// TrySet and TryAdd report through their bool result instead of throwing. HasIndex lets
    /// callers check an index first.
    /// </summary>
    bool TrySet(
        int index,
        double value);

    bool TryAdd(
        int index,
        double value);

    bool HasIndex(
        int index);

    PdfObject[] GetItems();
}

internal interface IContainerNode : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    IStreamStore GetStore();

    IContentNode GetRoot();

    IStreamStore GetTarget();

    void SetTarget(
        IStreamStore target);
}

/// <summary>
/// Gives the loader a context, an opaque state object and a name, and expects an ObjectReference
/// back.
/// </summary>
internal delegate ObjectReference ResourceLoader(
    ResourceContext context,
    object state,
    string name);

internal interface IImageDecoder
{
    ColorSpaceInfo GetColorSpace();

    ColorSpaceType GetColorSpaceType();

    int GetBitsPerComponent();

    IEntryMap GetAttributes();

    IChildCollection GetFilter();

    PdfObject GetDefaultDecode();

    /// <summary>
    /// Decode, Encode and Convert each have a double[] form and a ushort[] form. The caller passes
    /// in the output array, so the caller allocates it; the contract states no sizes.
    /// </summary>
    void Decode(
        double[] input,
        double[] output);

    void Decode(
        ushort[] input,
        byte[] output);

    void Encode(
        double[] input,
        double[] output);

    void Encode(
        ushort[] input,
        byte[] output);

    void Convert(
        double[] input,
        byte[] output);

    void Convert(
        ushort[] input,
        byte[] output);
}

internal enum ImageOrigin : int
{
    /// <summary>
    /// BottomLeft is 0, so default(ImageOrigin) is BottomLeft.
    /// </summary>
    BottomLeft = 0,
    TopLeft = 1,
    BottomRight = 2,
    TopRight = 3,
}


[System.Runtime.InteropServices.ComVisible(true), ApiExposure(ApiExposureLevel.Public)]
internal interface IDurationSource
{
    /// <summary>
    /// Duration comes as a TimeSpan get and set pair.
    /// </summary>
    System.TimeSpan GetDuration();

    void SetDuration(
        System.TimeSpan duration);
}

internal interface IPositionedDrawable : IDrawable, ISizeProvider
{
    /// <summary>
    /// Adds a Draw that takes a surface, a location and a size on top of IDrawable and
    /// ISizeProvider.
    /// </summary>
    void Draw(
        DrawingSurface surface,
        System.Drawing.PointF location,
        System.Drawing.SizeF size);
}
