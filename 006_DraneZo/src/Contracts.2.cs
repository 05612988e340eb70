/*
 * Declares internal interfaces for signing and verification, stream and chunk reading, expression
 * resolution, styling and graphics state, script-facing browser objects, logging and error
 * reporting, and page rendering. None of the members has a body, so all behavior comes from the
 * implementing types. The signatures still fix some things: which values have getter and setter
 * pairs, which calls report success through a bool instead of throwing, and which arguments go by
 * ref or out. Several interfaces carry ComVisible, ApiName and ComponentVersion attributes, and
 * the ApiName strings match the names of standard browser DOM members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The digest algorithm and the sign hash each have a getter and a setter, so callers can read back
/// what they set. Signer name, reason and the embedded-timestamp flag are read-only in this
/// contract.
/// </summary>
internal interface ISignatureHandler
{
    DraneZo.DigestHashAlgorithm GetDigestAlgorithm();

    void SetDigestAlgorithm(DraneZo.DigestHashAlgorithm algorithm);

    string GetSignerName();

    string GetReason();

    bool IsEmbeddedTimestamp();

    DraneZo.Forms.SignHash GetSignHash();

    void SetSignHash(DraneZo.Forms.SignHash signHash);

    /// <summary>
    /// The result nests byte arrays two levels deep, so each outer entry can hold several encoded
    /// responses. The OCSP settings object is passed through from the caller.
    /// </summary>
    IList<List<byte[]>> FetchOcspResponses(System.IO.Stream stream, string name, DraneZo.OcspSettings settings);

    /// <summary>
    /// Success comes back through the return value and details through the out parameter. C#
    /// requires an implementation to assign that out value on every path, including when it returns
    /// false.
    /// </summary>
    bool Verify(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

    DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo();
}

internal interface IChunkReader
{
    /// <summary>
    /// The caller supplies both the chunk index and the stream, so the reader does not need to keep
    /// a stream of its own. Failure is reported through the bool.
    /// </summary>
    bool ReadChunk(int index, System.IO.Stream stream);
}

[ComponentVersion((AttributeTarget)2)]
internal interface IConverter4
{
    IAsyncJob Convert(IResourceScope scope, IPageContext context);
}

internal interface IBoundsState
{
    bool IsLocked();

    bool IsVisible();

    float GetOpacity();
}

/// <summary>
/// The interface inherits IDisposable, so holders of a session should dispose it when they are
/// finished with it.
/// </summary>
internal interface IEditorSession : IInfoNode, IElementNode, IDisposable
{
    PropertyValue GetPrimaryBlock();

    PropertyValue GetSecondaryBlock();
}

/// <summary>
/// ComVisible exposes the interface to COM. The ApiName values match the DOM ChildNode interface
/// and its remove method.
/// </summary>
[ComVisible(true)]
[ApiName("ChildNode")]
[Definition]
[ComponentVersion((AttributeTarget)3)]
internal interface IChildNode
{
    [ApiName("remove")]
    void Remove();
}

internal interface IContentCollections : IGroupedNode, ITreeNode
{
    LookupMap<string, string> GetStringMap();

    LookupMap<int, IChildContainer> GetNodeMap();

    LookupMap<string, IFormModel> GetTemplateMap();

    List<IFormModel> GetTemplates();

    List<aago> GetExtensions();

    /// <summary>
    /// FindTemplate looks a template up from a list node rather than from a key, unlike the
    /// string-keyed map that GetTemplateMap returns.
    /// </summary>
    IFormModel FindTemplate(IListNode node);
}

internal interface IParser
{
    /// <summary>
    /// position is passed by ref, so an implementation can move it past what it consumed. The
    /// contract does not promise that position is left unchanged when the call returns false.
    /// </summary>
    bool TryParse(SearchQuery query, ref int position);
}

internal interface IStreamHolder
{
    System.IO.Stream GetStream();

    void SetStream(System.IO.Stream stream);
}

/// <summary>
/// The X and Y scales are read separately, so the two axes can carry different factors.
/// </summary>
internal interface IScaleFactors
{
    float GetScaleX();

    float GetScaleY();
}

internal interface IChildContainer
{
    ITreeNode GetFirstChild();

    List<ITreeNode> GetChildren();

    /// <summary>
    /// HasChildren lets callers test for children without calling GetChildren.
    /// </summary>
    bool HasChildren();
}

internal interface IConstructorResolver
{
    /// <summary>
    /// The arguments arrive as an object array, so the constructor has to be matched against
    /// runtime values. What is returned when no constructor fits is up to the implementation.
    /// </summary>
    System.Reflection.ConstructorInfo ResolveConstructor(Type type, object[] arguments);
}

internal interface IHandlerRegistry2
{
    void RegisterHandler(boa handler);

    void UnregisterHandler(boa handler);
}

/// <summary>
/// Every overload takes an iae context and tgs options. The overloads that take a name return a
/// ResolvedValue, and those without one return wry&lt;Route&gt;. The input is a Route, a
/// SelectionInfo or a string expression. Only string inputs can add a prefix, and only
/// SelectionInfo and string inputs can add a zey scope.
/// </summary>
internal interface IExpressionResolver
{
    ResolvedValue Resolve(Route route, iae context, tgs options, string name);

    ResolvedValue Resolve(SelectionInfo selection, iae context, tgs options, string name);

    ResolvedValue Resolve(SelectionInfo selection, zey scope, iae context, tgs options, string name);

    ResolvedValue Resolve(string expression, iae context, tgs options, string name);

    ResolvedValue Resolve(string expression, zey scope, iae context, tgs options, string name);

    ResolvedValue Resolve(string expression, string prefix, iae context, tgs options, string name);

    ResolvedValue Resolve(string expression, string prefix, zey scope, iae context, tgs options, string name);

    wry<Route> Resolve(Route route, iae context, tgs options);

    wry<Route> Resolve(SelectionInfo selection, iae context, tgs options);

    wry<Route> Resolve(SelectionInfo selection, zey scope, iae context, tgs options);

    wry<Route> Resolve(string expression, iae context, tgs options);

    wry<Route> Resolve(string expression, zey scope, iae context, tgs options);

    wry<Route> Resolve(string expression, string prefix, iae context, tgs options);

    wry<Route> Resolve(string expression, string prefix, zey scope, iae context, tgs options);
}

internal interface IDurationParser
{
    double ParseDuration(string text);
}

internal interface IAttachable2
{
    void Attach(ByteBuffer3 buffer);
}

internal interface IDetachable
{
    void Detach(IOutputSink sink);
}

internal interface IValueProvider3
{
    object GetValue();
}

internal interface IFormatter2
{
    object Format(object value, Type targetType, IFormatProvider provider);

    /// <summary>
    /// TryFormat takes the same arguments as Format but reports failure through its bool. It must
    /// assign result on every path, while Format has no such failure channel.
    /// </summary>
    bool TryFormat(object value, Type targetType, IFormatProvider provider, out object result);
}

/// <summary>
/// Go by the return types, because they differ from the method names. CreateWriter yields an
/// IPartFactory, CreateCache an IResourceLoader, CreateBuffer an IElementFactory and CreateContext
/// an IExporterFactory.
/// </summary>
internal interface IResourceFactory3
{
    IPartFactory CreateWriter();

    IItemProvider CreateProvider();

    IResourceLoader CreateCache();

    IElementFactory CreateBuffer();

    eve CreateEvaluator();

    IExporterFactory CreateContext();
}

internal interface IResettable
{
    void Reset();
}

/// <summary>
/// The interface extends IDocumentContext6, and GetSubPaths returns a list of IDocumentContext6, so
/// containers can nest. GetSegmentsFiltered differs from GetSegments only by taking a uhx filter.
/// </summary>
internal interface IPathContainer : IDocumentContext6
{
    List<IDocumentContext6> GetSubPaths();

    List<IFormField> GetSegments();

    List<IFormField> GetSegmentsFiltered(uhx filter);

    List<IPdfResourceHost> GetPaths();
}

/// <summary>
/// Besides two colors and four per-channel kof values, the interface reports input count, output
/// count, grid points and precision as plain ints.
/// </summary>
internal interface IColorInfo
{
    dfw GetPrimaryColor();

    dfw GetSecondaryColor();

    kof GetRedValue();

    kof GetGreenValue();

    kof GetBlueValue();

    kof GetAlphaValue();

    int GetInputCount();

    int GetOutputCount();

    int GetGridPoints();

    int GetPrecision();
}

internal interface IBinaryPayload2
{
    byte[] GetBytes();

    void SetBytes(byte[] bytes);

    /// <summary>
    /// GetEncoding returns a PdfObjectKind alongside the raw bytes. Whether GetBytes hands out the
    /// stored array or a copy is up to the implementation.
    /// </summary>
    PdfObjectKind GetEncoding();
}

/// <summary>
/// WriteRequest pairs a System.Net WebRequest with a stream, and ReadResponse pairs an
/// HttpWebResponse with a stream. ReadResponseText works from an address string alone.
/// </summary>
internal interface IWebTransport
{
    string ReadResponseText(string address);

    void WriteRequest(System.Net.WebRequest request, System.IO.Stream stream);

    void ReadResponse(System.Net.HttpWebResponse response, System.IO.Stream stream);
}

internal interface IResolverFactory
{
    ukv CreateResolver(hgz source);
}

/// <summary>
/// Peek looks ahead by an offset and Advance moves by a count, so lookahead and consumption are
/// separate calls. The char return type has no reserved end marker, so IsAtEnd is the only end
/// signal in this contract.
/// </summary>
internal interface ICharStream
{
    bool IsAtEnd();

    char Peek(int offset);

    void Advance(int count);
}

/// <summary>
/// The reader inherits IDisposable, so it should be disposed after reading.
/// </summary>
internal interface IDocumentReader2 : IResolver, IDisposable
{
    efx ReadSelection(SelectionInfo selection);
}

/// <summary>
/// All four margins and the padding share the yhm type, while rules and font info have their own
/// types.
/// </summary>
internal interface IStyleSheet3
{
    ecf GetRules();

    yhm GetTopMargin();

    yhm GetBottomMargin();

    yhm GetLeftMargin();

    yhm GetRightMargin();

    yhm GetPadding();

    bjn GetFontInfo();
}

internal interface INumericComparer<T>
{
    ScoreSequence<T> GetCollection();

    /// <summary>
    /// Distance returns a double between two ifa&lt;T&gt; values rather than an ordering sign, so
    /// it gives a magnitude of separation, not just which value comes first.
    /// </summary>
    double Distance(ifa<T> first, ifa<T> second);
}

internal interface IRenderTarget
{
    void Draw(rhh item);
}

internal interface ILogWriter2
{
    void WriteInfo(string message);

    void WriteError(string message);
}

internal interface IFontResolver2
{
    string GetFontName(IFontFamily font);

    bool IsEmbedded(IFontFamily font);

    /// <summary>
    /// GetGlyphMap works on a whole FontCollection and returns int keys with string values, while
    /// the other members work on a single IFontFamily.
    /// </summary>
    Dictionary<int, string> GetGlyphMap(DraneZo.Text.FontCollection fonts);

    /// <summary>
    /// Besides the operator collection and the text-show operator, the call takes an int index and
    /// the font.
    /// </summary>
    void ApplyTextOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textOperator, int index, IFontFamily font);
}

internal interface IPageContent2 : INodeContainer, IFontFamily, IListNode, IPdfObject, IKeyedSource
{
    INodeList3 GetResources();

    IAttributeMap3 GetAnnotations();

    IPropertyMap2 GetContents();
}

internal interface IFlushable3
{
    void Flush();
}

internal interface IClosable
{
    void Close();
}

/// <summary>
/// The three flags are independent, and each has its own getter and setter.
/// </summary>
internal interface IFlagSet
{
    bool IsEnabled();

    void SetEnabled(bool value);

    bool IsVisibleFlag();

    void SetVisibleFlag(bool value);

    bool IsLocked();

    void SetLocked(bool value);
}

/// <summary>
/// The interface inherits IDisposable through its base list, alongside the read-only getter and
/// setter.
/// </summary>
internal interface IReadOnlyFlag : IDocumentLog, IInfoNode, IElementNode, IDisposable
{
    bool IsReadOnly();

    void SetReadOnly2(bool value);
}

[ComponentVersion((AttributeTarget)2)]
internal interface IColorMapper
{
    /// <summary>
    /// The four coordinates are the start point (x0, y0) and end point (x1, y1), as for a canvas
    /// linear gradient. The callback turns a string into a System.Drawing.Color, which lets the
    /// implementation resolve color strings as it needs them.
    /// </summary>
    ICanvasGradient MapColor(double x0, double y0, double x1, double y1, Func<string, System.Drawing.Color> colorLookup);
}

internal interface IHasNodes
{
    nxr GetNodes();
}

/// <summary>
/// Location, navigator and screen are each looked up per window or source, and CreateServices
/// builds from an IServiceProvider.
/// </summary>
internal interface IHostEnvironment : IFactory4, FactoryBase
{
    vsa GetLocation(wxm source);

    ICursor GetNavigator(IBrowserWindow2 window);

    hiu GetScreen(IBrowserWindow2 window);

    eco CreateServices(IServiceProvider provider);
}

internal interface IStreamWriter
{
    void WriteTriple(string first, string second, string third);

    void WriteNewLine();

    void WriteText(string text);

    void WriteBreak();

    void Flush();

    /// <summary>
    /// WriteChars takes a buffer, a start index and a count, the same shape as
    /// TextWriter.Write(char[], int, int).
    /// </summary>
    void WriteChars(char[] buffer, int index, int count);
}

internal interface IValueHolder3
{
    object GetValue();
}

/// <summary>
/// The ApiName values match the DOM XPathNSResolver interface, whose lookupNamespaceURI maps a
/// namespace prefix to a namespace URI.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("XPathNSResolver")]
[ComponentVersion((AttributeTarget)3)]
internal interface IPrefixResolver
{
    [ApiName("lookupNamespaceURI")]
    string LookupNamespaceUri(string prefix);
}

internal interface IBitOperations
{
    /// <summary>
    /// ShiftLeft takes only the value, so the shift amount is fixed inside the implementation.
    /// </summary>
    int ShiftLeft(int value);

    int Combine(int first, int second);
}

internal interface INamed
{
    string GetName();
}

internal interface IPathFilter
{
    bool Accept(IStringSegment segment, IPaintMode[] modes, IRequest request, amd state);
}

/// <summary>
/// Apply changes one Color32, and Next returns another link, so links can be walked in order. How
/// the end of the chain is marked is not fixed by this contract.
/// </summary>
internal interface IChainable
{
    Color32 Apply(Color32 color);

    IChainable Next();
}

internal interface IAccessorPair
{
    sak GetAccessor(DocumentNode node);

    sak GetMutator(DocumentNode node);
}

internal interface INamedItem
{
    string GetItemName();
}

/// <summary>
/// LogMessageWithError takes both text and an exception, while LogError takes only the exception.
/// </summary>
internal interface ILogger
{
    void LogMessage(string message);

    void LogMessageWithError(string message, Exception exception);

    void LogError(Exception exception);

    void LogWarning(string message);
}

internal interface IFieldSource : IScriptEvaluator, IDataMap
{
    /// <summary>
    /// GetField&lt;T&gt; returns object, not T, so callers still have to cast the result.
    /// </summary>
    object GetField<T>();

    bool HasField();

    object GetFieldValue();
}

/// <summary>
/// All of these properties are read-only, and their ApiName values match the DOM Navigator
/// properties such as appCodeName, userAgent and vendor.
/// </summary>
[Dom]
[Definition]
internal interface IClientInfo
{
    [ApiName("appCodeName")]
    string AppCodeName { get; }

    [ApiName("appName")]
    string AppName { get; }

    [ApiName("appVersion")]
    string AppVersion { get; }

    [ApiName("platform")]
    string Platform { get; }

    [ApiName("product")]
    string Product { get; }

    [ApiName("userAgent")]
    string UserAgent { get; }

    [ApiName("productSub")]
    string ProductSub { get; }

    [ApiName("vendor")]
    string Vendor { get; }

    [ApiName("vendorSub")]
    string VendorSub { get; }
}

internal interface IFileInfo
{
    string GetFileName();

    bool Exists();

    xwf GetFileStatus();

    byte[] GetFileBytes();
}

/// <summary>
/// points and animatedPoints match the SVG animated point-list properties. Both are read-only here.
/// </summary>
[ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion((AttributeTarget)3)]
internal interface IAnimatable
{
    [ApiName("points")]
    bjt Points { get; }

    [ApiName("animatedPoints")]
    bjt AnimatedPoints { get; }
}

internal interface IDataSource3 : FieldValue
{
    List<Element2> LoadItems(List<yze> items);

    /// <summary>
    /// The obh constraint means only obh-derived types can be requested by name.
    /// </summary>
    TValue LoadValue<TValue>(string name) where TValue : obh;
}

internal interface IPartFactory
{
    List<pzs> CreateParts(List<INumericValue> values, IMeasurable measurable);
}

[ComVisible(true)]
[ComponentVersion((AttributeTarget)1)]
internal interface IElementCollection2
{
    dkg Elements { get; }
}

/// <summary>
/// onLine matches navigator.onLine in the DOM and is read-only.
/// </summary>
[Definition]
internal interface IOnlineStatus
{
    [ApiName("onLine")]
    bool OnLine { get; }
}

/// <summary>
/// Every method takes the source object first. The methods differ by the exception type they
/// accept, whether they take an IOperatorSink or an XmlDocument, and whether a message is required,
/// so choose the one that matches the failure that was caught.
/// </summary>
internal interface IErrorReporter : IBaseWriter
{
    void ReportFileNotFound(object source, string path, System.IO.FileNotFoundException exception, IOperatorSink sink);

    void ReportFailure(object source, string message, Exception exception, IOperatorSink sink);

    void ReportIoError(object source, string path, System.IO.IOException exception, IOperatorSink sink);

    void ReportException(object source, Exception exception);

    void ReportWarning(object source, string message, Exception exception, IOperatorSink sink);

    void ReportContext(object source, IOperatorSink sink);

    void ReportXmlError(object source, System.Xml.XmlDocument document, string message, Exception exception);

    void ReportXmlWarning(object source, System.Xml.XmlDocument document, string message);

    void ReportMessage(object source, string message);

    void ReportSource(object source);

    void ReportLabel(object source, string label);
}

/// <summary>
/// ApplyStyle applies a tem style on its own, or to page content, a list node or a property
/// collection. ResolveStyle returns an IPropertyCollection, which is the type the last ApplyStyle
/// overload accepts.
/// </summary>
internal interface IStyleApplier
{
    void ApplyStyle(tem style);

    void ApplyStyle(tem style, IPageContent content);

    void ApplyStyle(tem style, IListNode node);

    void ApplyStyle(tem style, IPropertyCollection properties);

    IPropertyCollection ResolveStyle(IFontFamily font, IPageContent content);

    int GetStyleCount();
}

/// <summary>
/// Begin and End form a pair, and IGraphicsState5.Apply takes an object of this type.
/// </summary>
internal interface IStateTransition
{
    void Begin();

    void End();
}

/// <summary>
/// Width, border, hidden, title, items, action and style each have a getter and a setter. Both Add
/// methods return IDocumentElement2, so their results can be used for further calls.
/// </summary>
internal interface IDocumentElement2 : IElementNode, IDisposable
{
    float GetWidth();

    void SetWidth(float width);

    kk.kl GetBorder2();

    void SetBorder(kk.kl border);

    bool IsHidden();

    void SetHidden2(bool hidden);

    string GetTitle2();

    void SetTitle(string title);

    IList<xtv> GetItems3();

    void SetItems2(IList<xtv> items);

    yz GetAction();

    void SetAction(yz action);

    ITextMeasurer GetStyle();

    void SetStyle(ITextMeasurer style);

    IDocumentElement2 AddChildByName(string name);

    IDocumentElement2 AddChildren(List<xtv> items);
}

/// <summary>
/// Writer, stream, path and name are four separate output settings, each with a getter and a
/// setter. The sink is IDisposable.
/// </summary>
internal interface IOutputSink2 : IDisposable
{
    System.IO.TextWriter GetWriter();

    void SetWriter(System.IO.TextWriter writer);

    System.IO.Stream GetOutputStream();

    void SetOutputStream(System.IO.Stream stream);

    string GetOutputPath();

    void SetOutputPath(string path);

    string GetOutputName();

    void SetOutputName(string name);
}

internal interface IItemProvider2
{
    IList<IComInfo> GetItems(nxf source, bool recursive);
}

internal interface IDocumentContext4
{
    SourceRoot GetContextName();

    HeaderInfo GetContextRoot();

    ForExpression GetContextScope();

    aaib GetContextState();

    ItemCollection<dsh> GetContextHandlers();

    Options GetContextOptions();
}

/// <summary>
/// The int and long indexers read and write the same float elements, so callers holding 64-bit
/// offsets do not need to cast down.
/// </summary>
internal interface IVectorAccess : IPositioned
{
    float this[int index] { get; set; }

    float this[long index] { get; set; }
}

internal interface IWindowProvider
{
    /// <summary>
    /// GetWindow returns an ILogger, so callers receive the logging contract declared above, not a
    /// window type.
    /// </summary>
    ILogger GetWindow();
}

internal interface IIoErrorReporter : IBaseWriter
{
    void ReportIoError(object source, System.IO.IOException exception);

    void ReportErrorCode(object source, int code);
}

internal interface INamedObject
{
    string GetObjectName();
}

/// <summary>
/// The shape matches the DOM Storage interface, with length, key by index, getItem, setItem,
/// removeItem and clear. Here the size and index are longs.
/// </summary>
internal interface IStorage
{
    long GetSize();

    string ReadAt(long index);

    string GetItem(string key);

    void SetItem(string key, string value);

    void DeleteKey(string key);

    void Clear();
}

/// <summary>
/// This is the script-facing window. The ApiName values match DOM window members, and WindowName is
/// the only property with a setter.
/// </summary>
[ComVisible(true)]
[Definition]
[ComponentVersion((AttributeTarget)3)]
internal interface IBrowserWindow2 : IEventTarget, hxe, aaax, ITimerService, IDocumentWindow, IWindowBase, IDisposable
{
    [ApiName("window")]
    IBrowserWindow2 ParentWindow { get; }

    [ApiName("self")]
    IBrowserWindow2 SelfWindow { get; }

    [ApiName("document")]
    Document4 Document2 { get; }

    [ApiName("name")]
    string WindowName { get; set; }

    [ApiName("location")]
    vsa Location { get; }

    [ApiName("top")]
    IBrowserWindow2 TopWindow { get; }

    [ApiName("opener")]
    IBrowserWindow2 OpenerWindow { get; }

    [ApiName("parent")]
    IBrowserWindow2 ParentFrame { get; }

    [ApiName("frameElement")]
    Element2 FrameElement { get; }

    [ApiName("alert")]
    void Alert(string message);

    [ApiName("confirm")]
    bool Confirm(string message);

    [ApiName("prompt")]
    string Prompt(string message, string defaultValue);

    /// <summary>
    /// In the DOM, btoa encodes a string of Latin-1 range characters as Base64, and atob decodes it
    /// back.
    /// </summary>
    [ApiName("btoa")]
    string EncodeBase64(string text);

    [ApiName("atob")]
    string DecodeBase64(string text);

    [ApiName("localStorage")]
    IWebStorage LocalStorage { get; }

    [ApiName("matchMedia")]
    cas MatchMedia(string query);
}

internal interface ICultureFormatter
{
    string FormatCulture(System.Globalization.CultureInfo culture);

    bool IsValidFormat(string format);
}

internal interface IInterpolator
{
    double Interpolate(double start, double end, double fraction);
}

/// <summary>
/// The method names form begin and end pairs: Save/Restore, PushState/PopState,
/// PushTransform/PopTransform, BeginPath/EndPath and BeginLayer/EndLayer. MoveTo, LineTo, CurveTo
/// and ArcTo take no coordinates, while Translate, Scale, Rotate and the transform calls do.
/// GetStateStack and SetStateStack expose the IMatrixTransform stack directly, so a caller can
/// replace the whole stack.
/// </summary>
internal interface IGraphicsState5 : IEventSink, IDisposable
{
    bool IsClipped();

    void SetClipped(bool clipped);

    IRequestChannel GetFillPaint();

    void SetFillPaint(IRequestChannel paint);

    IImageSurface GetStrokePaint();

    bool IsStrokeEnabled();

    int GetSaveDepth();

    int GetRestoreDepth();

    void BeginPath();

    void MoveTo();

    void FillPath();

    Stack<IMatrixTransform> GetStateStack();

    void SetStateStack(Stack<IMatrixTransform> stack);

    ITextState GetTransform();

    abj GetFont();

    IPathDrawingContext GetBrush();

    IStore GetStore();

    IMapStore GetClipRegion();

    void Save();

    void Restore();

    void EndPath();

    void LineTo();

    void CurveTo();

    void ArcTo();

    void ClosePolygon();

    void StrokePath();

    void ResetPath();

    void ApplyClip();

    void ClearClip();

    void SetAntialias(bool enabled);

    void BeginLayer();

    void EndLayer();

    void PushState();

    void PopState();

    /// <summary>
    /// The six coefficients match the layout of a PDF cm matrix [a b c d e f], and Transform below
    /// takes the same six.
    /// </summary>
    void ConcatTransform(float a, float b, float c, float d, float e, float f);

    void PushTransform();

    void PopTransform();

    void SetFill(yi fill);

    void SetBrush(yi brush);

    /// <summary>
    /// SetPen is the only one of the yi setters that also takes a RenderContext.
    /// </summary>
    void SetPen(yi pen, RenderContext context);

    void SetRegion(yi region);

    void FillRegion();

    void StrokeRegion();

    void Translate(float x, float y);

    void Transform(float a, float b, float c, float d, float e, float f);

    void Scale(float x, float y);

    /// <summary>
    /// The angle comes with three further floats, and the signature does not say whether it is in
    /// degrees or radians.
    /// </summary>
    void Rotate(float angle, float x, float y, float z);

    void DrawImage(IFontDescriptor image, LayoutBox box);

    void SetOrigin(float x, float y);

    void SetTextRun(IImageSurface surface);

    void DrawText(IImageSurface surface, RenderContext context);

    void Apply(IStateTransition transition);

    void SetCaption(string caption);

    void Reset();
}

/// <summary>
/// Accessors for image-like properties such as sizes, strides, palette, pixel and mask data, and a
/// decoder sit alongside three render methods. Those methods return System.Drawing.Bitmap, which
/// implements IDisposable.
/// </summary>
internal interface IRenderContext4 : IOpenable, IPdfObject
{
    PdfIntegerValue GetFirstSize();

    PdfIntegerValue GetSecondSize();

    IGraphicsContext GetFormat();

    PdfIntegerValue GetThirdSize();

    INamedNode GetPalette();

    IToggleable GetPixelData();

    IPdfObject GetParentContext();

    INodeList3 GetWidthValue();

    INodeList3 GetHeightValue();

    IToggleable GetMaskData();

    INodeList3 GetLengthValue();

    IPropertyCollection GetTransparency();

    PdfIntegerValue GetRowStride();

    INamedNode GetName();

    PdfIntegerValue GetColumnStride();

    IStringSegment GetPageHandle();

    IAttributeMap3 GetResourceMap();

    IAttributeMap3 GetOffsetHandle();

    /// <summary>
    /// The signature does not fix whether pageNumber counts from zero or from one.
    /// </summary>
    System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool transparent);

    System.Drawing.Bitmap RenderStream(int pageNumber, System.IO.Stream stream);

    bool IsInline();

    aamc GetDecoder();

    bool IsMask();

    IPdfObject GetRootContext();

    System.Drawing.Bitmap RenderBitmap();

    bool HasResource(string name);
}
