/// <summary>
/// Declares internal contracts (interfaces, enums, delegates, abstract base classes and two
/// public-field holder classes) that other code implements and consumes; no method here has a body,
/// so behaviour lives entirely in implementers. Several contracts hand each other's types around:
/// IXmpMetadataSource returns an INode2 root, IDocumentElement, IGraphicsState4 and IStreamDocument
/// each return an IDataDictionary, IFontLookup returns an IDistanceMeasure, and IObjectFactory
/// accepts an IStreamFactory. Many contracts derive from System.IDisposable, so whoever holds such
/// an object is expected to dispose it. No state is shared and no call order is imposed by the
/// declarations.
/// </summary>
internal interface IXmpMetadataSource {
    string GetTitle();

    string GetAuthor();

    /// <summary>
    /// The returned INode2 exposes GetParent and AppendChild, so callers can walk up from or build
    /// under this root.
    /// </summary>
    INode2 GetRootNode();

    string GetSubject();

    string GetKeywords();

    string GetCreator();

    string GetProducer();

    string GetCreationDate();

    string GetModificationDate();

    string GetLanguage();

    string GetDescription();

    void SetValue(string name, string value);

    /// <summary>
    /// Same as the two-argument overload plus an extra type string; callers choose the overload by
    /// whether they have a type to pass.
    /// </summary>
    void SetValue(string name, string value, string type);

    string GetElementValue(string elementName);

    string GetAttributeValue(string name);

    /// <summary>
    /// An XmlNamespaceManager is what System.Xml's SelectNodes and SelectSingleNode take to resolve
    /// prefixes in a query against nodes such as the one INode2.GetFieldType receives.
    /// </summary>
    System.Xml.XmlNamespaceManager GetNamespaceManager();
}

/// <summary>
/// Exposes page values as get/set method pairs rather than properties, and inherits IDisposable, so
/// holders must dispose it.
/// </summary>
internal interface IPageState : zmo, xoe, wsx, System.IDisposable
{
    int GetPageNumber();

    void SetPageNumber(int value);

    zmg GetContent();

    void SetContent(zmg value);

    bool IsVisible();

    void SetVisible(bool value);

    int GetLeftMargin();

    void SetLeftMargin(int value);

    int GetTopMargin();

    void SetTopMargin(int value);

    zmg GetResources();

    void SetResources(zmg value);
}

internal interface IPageResolver
{
    dqz ResolvePage(oep stream);
}

internal interface IStreamReader4 : System.IDisposable 
{
    /// <summary>
    /// Takes a byte array and returns a byte array; whether the same array is returned is left to
    /// the implementation.
    /// </summary>
    System.Byte[] ReadBytes(System.Byte[] bytes);

    joc GetSource();

    string GetStreamType();
}

internal interface INode2
{
    INode2 GetParent();

    /// <summary>
    /// Returns an INode2, so the result can be used directly for further appends or GetParent
    /// calls.
    /// </summary>
    INode2 AppendChild(INode2 type);

    /// <summary>
    /// Maps a System.Xml.XmlNode to a DraneZo.XmpFieldType value.
    /// </summary>
    DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode vordered);
}

[System.Runtime.InteropServices.ComVisible(true)]

[ExtensionKind(ElementKind.Declaration)]
internal abstract class MetadataNodeBase : qdq
{
    /// <summary>
    /// "abstract override" means qdq declares this method virtual or abstract and this class forces
    /// every concrete subclass to override it again.
    /// </summary>
    public abstract override void __n8ff7fcb31cd74b970756e0bc(vp metadata);
}
internal interface IColorSource
{
    IByteValue GetColor();

    float GetOpacity();

    void SetOpacity(float value);

    void DrawAt(IGraphicsPath font, float fontSize, float justifyWidth);
}

internal interface IBoundsProvider2
{
    IWriterSource GetBounds(hcb fontNormalizeFactor);

    IWriterSource GetClipBounds(hcb fontNormalizeFactor);
}


/// <summary>
/// The three overloads widen step by step: options only, then options plus update options, then a
/// zos, a file name and both option kinds.
/// </summary>
internal interface IPathFactory
{
    gik Create(ttd options);

    gik Create(ttd options, ozi updateOptions);

    gik Create(zos fs, string fileName, ttd options, ozi updateOptions);
}

/// <summary>
/// Values are keyed by uint; uint and System.UInt32 are the same C# type, so the mixed spellings
/// here change nothing.
/// </summary>
internal interface IBitmapIndex : IIndexMap
{
    string GetName(System.UInt32 prefixID);

    System.Collections.Generic.List<int> GetValues(uint prefixId);

    int GetIndexCount(uint prefixId);

    System.UInt32 GetIndexFromList(System.Collections.Generic.List<int> prefixIds);

    System.UInt32 GetIndexFromInt(int prefixId);

    System.Collections.Generic.List<uint> GetKeys(System.Collections.Generic.List<int> prefixIds);

    System.Collections.Generic.List<uint> GetKeys(int count);

    void SetValue(uint prefixId, int value);

    /// <summary>
    /// Overload choice follows the argument's static type: SetValue(id, 5) binds the int overload,
    /// SetValue(id, 5u) this one, SetValue(id, 5L) the long one and SetValue(id, 'A') the char one
    /// rather than converting the char to int.
    /// </summary>
    void SetValue(uint prefixId, System.UInt32 value);

    void SetValue(uint prefixId, char value);

    void SetValue(uint prefixId, long value);

    void SetValue(uint prefixId, System.Collections.Generic.List<int> values);

    /// <summary>
    /// A List&lt;int&gt; argument binds the List overload above and an int[] binds this one; there
    /// is no shared IEnumerable&lt;int&gt; overload.
    /// </summary>
    void SetValue(uint prefixId, int[] values);

    void AddValue(uint prefixId, int value);

    void AddValue(uint prefixId, System.Collections.Generic.List<int> values);
}

internal interface IMarkerHandler
{
    /// <summary>
    /// The int and string overloads let a marker be passed in either form; nothing here converts
    /// between them.
    /// </summary>
    void HandleMarker(int marker, fyb exceptionclExpManager);

    void HandleMarker(string marker, fyb exceptionclExpManager);
}


internal interface IPointSource2 : IBufferHolder, IMatrixHolder, IUsageHandle, System.IDisposable 
{
    IPathContext GetFillStyle();

    void SetFillStyle(IPathContext value);

    System.Drawing.PointF GetOrigin();

    void SetOrigin(System.Drawing.PointF value);
}

internal interface IDictionaryProvider
{
    /// <summary>
    /// SortedDictionary enumerates in key order using Comparer&lt;string&gt;.Default, which
    /// compares culture-sensitively, so iteration order is by that comparison, not by insertion.
    /// </summary>
    System.Collections.Generic.SortedDictionary<string, hni.hnm> GetEntries();

    djh GetDefault();
}

[nic]
internal interface ILanguageAware
{
    [ElementName("language")]
    string Language { get; }
}

/// <summary>
/// Explicit values make each member's number equal its format number; an int such as 3 can still be
/// cast to TableFormat without error, but Enum.IsDefined returns false for it.
/// </summary>
internal enum TableFormat
{
    Format0 = 0, 
    Format2 = 2, 
    Format4 = 4, 
    Format6 = 6, 
    Format8 = 8, 
    Format10 = 10, 
    Format12 = 12, 
    Format13 = 13, 
    Format14 = 14
}


internal interface IItemStore
{
    void SetItem(olj oxmp);

    olj GetItem();
}

internal interface IOffsetProvider
{
    System.Collections.Generic.List<System.Int64> GetOffsets();
}


internal interface IResourceProvider
{
    ohd GetSource();

    upa GetImageResource();

    wtg GetColorResource();

    flh GetPatternResource();

    duo<kzb> GetCollection();

    gcu GetExtraResource();
}


internal interface IAnnotationStore
{
    void AddAnnotation(qjk rdfValue);

    /// <summary>
    /// SetAnnotations and AddAnnotations take the same list type; AddAnnotation takes a single qjk
    /// instead.
    /// </summary>
    void SetAnnotations(System.Collections.Generic.List<IDocumentStream> value);

    void AddAnnotations(System.Collections.Generic.List<IDocumentStream> qualifiers);

    int GetAnnotationCount();

    /// <summary>
    /// Nothing in this contract ties the count set here to the lists passed to the methods above.
    /// </summary>
    void SetAnnotationCount(int value);
}

/// <summary>
/// The class constraint means only reference types can be the type argument; IFlagSet2&lt;int&gt;
/// does not compile.
/// </summary>
internal interface IFlagSet2<T0> : IDisposer<T0> where T0 : class
{
    bool IsFlagA();

    void SetFlagA(bool value);

    bool IsFlagB();

    void SetFlagB(bool value);

    bool IsFlagC();

    void SetFlagC(bool value);
}

internal interface IDocumentElement : INodeGroup, aafi
{
    ixn GetStyle();

    string GetTagName();

    /// <summary>
    /// Returns the IDataDictionary contract declared further down, keyed by string or ITextNode.
    /// </summary>
    IDataDictionary GetAttributes();

    ITextNode GetChildren7();

    /// <summary>
    /// Nullable, so null is a distinct result from index 0.
    /// </summary>
    int? GetIndex();

    string GetId();

    string GetClassName();

    string GetText();

    string GetHref();

    IDocumentInfo GetDocumentInfo();

    string GetTitleText();
}

/// <summary>
/// default(ListStyle) and an uninitialised field of this type are BulletList, because it has value
/// 0.
/// </summary>
internal enum ListStyle
{
    BulletList = 0, 
    NumberedList = 1
}


internal interface IListItem : IStreamSource
{
    string GetMarker();
}

internal interface ICharLookup
{
    char GetCharAt(string strClass);
}


internal interface IGlyphBuilder
{
    /// <summary>
    /// Returns the interface type, so a clone can be used wherever the original builder was.
    /// </summary>
    IGlyphBuilder Clone();

    ihw Build(System.Drawing.RectangleF bounds, IPointSource matrix, bool onlyBrowser);

    bool IsEmpty();
}

internal interface IMetricsProvider
{
    float GetAscent();

    float GetDescent();

    float GetLineGap();

    float GetLeading();
}


/// <summary>
/// Derives from IDisposable; CloseStream takes back a Stream obtained from one of the OpenStream
/// overloads.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ExtensionKind(ElementKind.Exposed)]
internal interface IStreamFactory : System.IDisposable 
{
    System.IO.Stream OpenStream(string name, string type);

    System.IO.Stream OpenStream(string name, string type, int index);

    void CloseStream(System.IO.Stream stream);
}

/// <summary>
/// The numbering puts Top in the low bit and Right in the next bit, e.g. TopRight = 1 + 2 = 3 and
/// BottomLeft = 0; any code using that layout needs the order kept.
/// </summary>
internal enum Corner
{
    BottomLeft = 0, 
    TopLeft = 1, 
    BottomRight = 2, 
    TopRight = 3
}

/// <summary>
/// All four coordinates are double get/set properties, each paired with a lowercase name through
/// ElementName.
/// </summary>
[ElementMarker]
[ElementName("DOMRect")]
internal interface IDomRect : oew
{
    [ElementName("x")]
    System.Double X { get; set; }

    [ElementName("y")]
    System.Double Y { get; set; }

    [ElementName("width")]
    System.Double Width { get; set; }

    [ElementName("height")]
    System.Double Height { get; set; }
}

internal interface IStyleState
{
    /// <summary>
    /// Returns an IStyleState; whether it is this instance or a new one is up to the
    /// implementation.
    /// </summary>
    IStyleState WithOpacity(float aaSize);

    int GetWeight();

    string GetFamily();

    float GetSizeA();

    void SetSizeA(float value);

    float GetSizeB();

    void SetSizeB(float value);

    float GetSizeC();

    void SetSizeC(float value);

    float GetSizeD();

    void SetSizeD(float value);

    float GetSizeE();

    void SetSizeE(float value);

    float GetSizeF();

    void SetSizeF(float value);

    float GetSizeG();

    void SetSizeG(float value);

    float GetSizeH();

    void SetSizeH(float value);

    bool IsEnabled();

    void SetEnabled(bool value);
}

internal interface IFontLookup
{
    /// <summary>
    /// The result's single Compute method takes an IDoubleParser and returns a double.
    /// </summary>
    IDistanceMeasure FindFont(string operatorName);
}

/// <summary>
/// long and System.Int64 are the same type, so any method taking two 64-bit integers and a string
/// and returning bool fits, e.g. (a, b, s) =&gt; a &lt; b.
/// </summary>
internal delegate bool MatchPredicate(long first, System.Int64 second, System.String text);

/// <summary>
/// Through ICloneable, Clone returns object, so callers must cast the copy; the interface also
/// derives from IDisposable.
/// </summary>
internal interface IDocumentModel3 : IPathNode2, td, System.ICloneable, System.IDisposable 
{
    wxj GetSettings();

    fun GetLayout();

    void SetLayout(fun lineCap);

    BlendMode GetBrush();

    void SetBrush(BlendMode lineJoin);

    double GetScale();

    void SetScale(double miterLimit);

    mhi GetTransform();

    void SetTransform(mhi widthArray);

    qyo GetPattern();

    void SetPattern(qyo dashPattern);

    float[] GetDashArray();

    void SetDashArray(float[] customDashPattern);

    float GetDashPhase();

    void SetDashPhase(float customDashPatternPhase);

    float GetLineWidth();

    void SetLineWidth(float segLen);

    float GetMiterLimit();

    void SetMiterLimit(float value);

    float GetFlatness();

    void SetFlatness(float value);

    IClipChain GetCapStyle();

    void SetCapStyle(IClipChain textParameters);

    IGraphicsPath GetJoinStyle();

    void SetJoinStyle(IGraphicsPath font);

    IByteValue GetStrokeColor();

    void SetStrokeColor(IByteValue latinChar);

    IByteValue GetFillColor();

    void SetFillColor(IByteValue unicodeChar);

    IImageDataConverter GetStrokeStyle();

    void SetStrokeStyle(IImageDataConverter color);

    IImageDataConverter GetFillStyle();

    void SetFillStyle(IImageDataConverter strokingColorSpace);

    IStateProvider GetClipPath();

    void SetClipPath(IStateProvider nonStrokingColorSpace);

    bool IsClosed();

    void SetClosed(bool value);

    /// <summary>
    /// Declared here without parameters; which of the settable values it restores is not fixed by
    /// the contract.
    /// </summary>
    void Reset();
}

/// <summary>
/// A zero-initialised FillKind is Solid.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[ExtensionKind(ElementKind.Exposed)]
internal enum FillKind
{
    Solid = 0, 
    Texture = 1, 
    LinearGradient = 2
}


internal interface ITypeResolver2
{
    /// <summary>
    /// The ref parameter must be initialised by the caller (unlike out) and may be replaced; the
    /// bool result reports success.
    /// </summary>
    bool TryResolveType(ltx renderer, ref System.Type converter);
}

internal interface IEntryProvider
{
    System.Collections.Generic.List<IPageSource> GetEntries(wzu xfa);
}

internal interface IResettable4
{
    void Reset();

    void Flush();
}

/// <summary>
/// Takes object, so value-type arguments are boxed.
/// </summary>
internal interface IValueSink2
{
    void Accept(object document);
}


/// <summary>
/// Eight overloads cover four id types (kdf, wjz, oxw, hrg), each with either a file name or an
/// IStreamFactory.
/// </summary>
internal interface IObjectFactory
{
    /// <summary>
    /// Passing a null literal as the third argument does not compile, since string and
    /// IStreamFactory are equally good targets; a typed null such as (string)null is needed.
    /// </summary>
    lky Create(xms stream, kdf name, string fileName);

    lky Create(xms stream, kdf name, IStreamFactory writer);

    lky Create(xms stream, wjz id, string fileName);

    lky Create(xms stream, wjz id, IStreamFactory writer);

    lky Create(xms stream, oxw id, string fileName);

    lky Create(xms stream, oxw id, IStreamFactory writer);

    lky Create(xms stream, hrg id, string fileName);

    lky Create(xms stream, hrg id, IStreamFactory writer);
}

/// <summary>
/// Every handler takes sender first and IRangeInfo last; variants add a string selector, an int
/// index, an object payload or a bool.
/// </summary>
internal interface IEventSink3 : sji
{
    void OnEvent(object sender, IRangeInfo ea);

    void OnChange(object sender, IRangeInfo ea);

    void OnNamedEvent(object sender, string guiSelector, IRangeInfo ea);

    void OnNamedChange(object sender, string guiSelector, IRangeInfo ea);

    void OnClick(object sender, IRangeInfo ea);

    void OnFocus(object sender, IRangeInfo ea);

    void OnIndexedEvent(object sender, string guiSelector, int index, IRangeInfo ea);

    void OnBlur(object sender, IRangeInfo ea);

    void OnNamedBlur(object sender, string guiSelector, IRangeInfo ea);

    void OnIndexedBlur(object sender, string guiSelector, int index, IRangeInfo ea);

    void OnDetailedEvent(object sender, string guiSelector, object data, int index, IRangeInfo ea);

    void OnFlaggedEvent(object sender, string guiSelector, bool check, IRangeInfo ea);
}

internal interface IStreamParser
{
    knv Parse(System.IO.Stream stream);
}

internal interface IMatchTest
{
    bool Matches(mae fontType);
}

/// <summary>
/// The generic parameter flows through to the xbe&lt;T0&gt; the lookup returns.
/// </summary>
internal interface INamedLookup<T0>
{
    xbe<T0> GetMember(string contents);
}

internal interface IScriptHost
{
    CallbackBridge GetGlobals();

    void SetGlobal(string class_name, object document_properties);

    geo GetMember(string class_name, mky document_interface);

    void InvokeMethod(object ex, object sender, object[] e);

    /// <summary>
    /// Chosen over the string overload below when a geo is already at hand.
    /// </summary>
    object InvokeMember(geo document_collection, mky document_interface);

    object InvokeMember(string class_name, mky document_interface);

    IValueNode GetScope();

    IValueNode GetScopeByName(string codePage);

    string GetTypeName(string encoding_name);

    string GetFullName(string clr_type);

    /// <summary>
    /// T cannot be inferred because there are no parameters, so callers must write
    /// CreateInstance&lt;SomeType&gt;().
    /// </summary>
    IEventSink<T> CreateInstance<T>();
}

/// <summary>
/// Enumerates key/value pairs keyed by string, but Get, Set, Add, Remove and ContainsKey also
/// accept an ITextNode key.
/// </summary>
internal interface IDataDictionary : IPdfElement, IDrawableNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable
{
    System.Collections.Generic.ICollection<IPdfElement> GetValues();

    System.Collections.Generic.Dictionary<string, IPdfElement>.KeyCollection GetKeys();

    bool IsEmpty3();

    /// <summary>
    /// "new" hides the inherited GetEnumerator: called through an IDataDictionary reference it
    /// returns IPropertyBag, while through IEnumerable&lt;...&gt; the inherited method runs.
    /// </summary>
    new IPropertyBag GetEnumerator();

    IPdfElement Get(string key);

    IPdfElement Get(ITextNode key);

    IPdfElement Get(ITextNode key, IPdfElement defaultValue, bool resolve);

    /// <summary>
    /// Adds a default value and a resolve flag to the plain lookup; the ITextNode form above
    /// mirrors it.
    /// </summary>
    IPdfElement Get(string key, IPdfElement defaultValue, bool resolve);

    void Set(string key, IPdfElement value);

    void Set(ITextNode key, IPdfElement value);

    bool ContainsKey(string key);

    bool ContainsKey(ITextNode key);

    void Add(ITextNode key, IPdfElement value);

    void Add(string key, IPdfElement value);

    void Remove(string key);

    void Remove(ITextNode key);

    /// <summary>
    /// A string[] argument binds this overload exactly; other sequences such as List&lt;string&gt;
    /// bind the IEnumerable overload below.
    /// </summary>
    IPdfElement GetFirst(string[] keys);

    IPdfElement GetFirst(System.Collections.Generic.IEnumerable<string> keys);

    /// <summary>
    /// Returns a list of string lists rather than a single value.
    /// </summary>
    System.Collections.Generic.List<System.Collections.Generic.List<string>> GetPaths(string key);
}

internal interface IIndexMap2 : thz
{
    int[] GetIndices();
}

internal enum FillPattern
{
    HOLLOW = 0, 
    SOLID = 1, 
    PATTERN = 2, 
    HATCH = 3, 
    EMPTY = 4, 
    GEOMETRIC_PATTERN = 5, 
    INTERPOLATED = 6
}
internal interface IBorderStyle
{
    void SetWidth(double wrapval);

    void SetRadius(double graph_container_wrapper);

    /// <summary>
    /// The setters return nothing; GetSegment is the only way to read state back.
    /// </summary>
    void SetDashed(bool fSmallerUpper);

    SegmentElement GetSegment();
}

internal interface IFlagPair
{
    bool IsFirstFlag();

    bool IsSecondFlag();

    float GetRatio();
}

[System.Runtime.InteropServices.ComVisible(true)]

[ExtensionKind(ElementKind.Exposed)]
internal interface ITimeStamp
{
    System.TimeSpan GetTime();

    void SetTime(System.TimeSpan value);
}


/// <summary>
/// Every method returns IPathBuilder5, so calls chain, e.g. b.Start().MoveTo(0, 0).LineTo(10, 0).
/// </summary>
internal interface IPathBuilder5 : IOptionsBuilder
{
    IPathBuilder5 Start();

    IPathBuilder5 Invert();

    IPathBuilder5 MoveTo(double left, double top);

    IPathBuilder5 LineTo(double x, double y);

    IPathBuilder5 MoveTo();

    IPathBuilder5 CurveTo(System.Double x1, System.Double y1, System.Double x2, System.Double y2, System.Double x3, System.Double y3);

    IPathBuilder5 AddText(string text, double x, double y, tld font);

    IPathBuilder5 AddText(string text, double x, double y);

    IPathBuilder5 AddText(string text, double x, double y, tld font, double fontSize);

    /// <summary>
    /// Its parameter list matches the string-font AddText overload below; C# overloads cannot
    /// differ only in parameter names, hence the separate method name.
    /// </summary>
    IPathBuilder5 AddNamedText(string text, double x, double y, string fontStyle, double fontSize);

    IPathBuilder5 AddText(string text, double x, double y, string fontName, double fontSize);

    IPathBuilder5 AddText(string text, double x, double y, xpv fontStyle, double fontSize);

    IPathBuilder5 SetX(double lineSpace);

    IPathBuilder5 SetY(double charSpace);

    IPathBuilder5 SetWidth(System.Double width);

    IPathBuilder5 SetHeight(System.Double height);

    IPathBuilder5 SetFontSize(string fontName, double fontSize);

    IPathBuilder5 SetRenderingMode(DraneZo.Text.TextRenderingMode renderingMode);

    IPathBuilder5 SetLeading(System.Double leading);
}

internal delegate int IntArrayHandler(int index, int[] values, int valuesRowIndex);

/// <summary>
/// Public mutable fields with no constructor; value types stored in First or Second are boxed.
/// </summary>
internal sealed class PairHolder
{
    public object First;

    public object Second;

    public int Index;
}


internal interface IDistanceMeasure
{
    double Compute(IDoubleParser stack);
}

/// <summary>
/// Derives from IDisposable, so the reader must be disposed once entries are opened.
/// </summary>
internal interface IArchiveReader : System.IDisposable 
{
    tih OpenEntry(string fontname, bool vertical);
}

internal interface IFieldReader : ISelector
{
    BinaryBase ReadField(object value);
}

internal interface IInterpolator
{
    double Compute(double x, double y, double angle);
}

internal interface IFontInfo
{
    System.Collections.Generic.Dictionary<string, xlb> GetGlyphTable();

    string[] GetFamilyNames();

    string GetPostScriptName();

    int GetFontId();

    string GetStyleName();

    int GetWeightClass();

    /// <summary>
    /// System.Drawing.Font and Matrix are disposable GDI+ objects; who disposes the returned ones
    /// is not stated by this contract.
    /// </summary>
    System.Drawing.Font GetFont();

    float GetFontSize();

    System.Drawing.FontStyle GetFontStyle();

    System.Drawing.Drawing2D.Matrix GetTransformMatrix();

    FontBase Clone();

    /// <summary>
    /// The four Derive overloads change size, style, both, or apply a Matrix, each returning a
    /// FontBase.
    /// </summary>
    FontBase Derive(float size);

    FontBase Derive(float size, System.Drawing.FontStyle style);

    FontBase Derive(System.Drawing.FontStyle style);

    FontBase Derive(System.Drawing.Drawing2D.Matrix whatever);

    float GetCharWidth(System.Char c);

    System.Drawing.Drawing2D.GraphicsPath GetCharPath(System.Char c, System.Single x, System.Single y);
}

[System.Runtime.InteropServices.ComVisible(true)]

[ExtensionKind(ElementKind.Exposed)]
internal interface IQueryBuilder2
{
    /// <summary>
    /// Returns the builder itself type-wise, so Where calls can be chained.
    /// </summary>
    IQueryBuilder2 Where(System.Action<ILoggerScope> value);
}

internal interface IVisitorSink2 : System.IDisposable
{
    void Subscribe(pxc handler);
}

internal delegate bool VersionPredicate(string i_version, string canvas_version);

/// <summary>
/// Most getters return unshown types; GetHandler selects by a System.Type argument.
/// </summary>
internal interface IDocumentVisitor
{
    bool VisitPage(oiw data_definition_wrapper);

    oge GetPageSettings();

    wgj GetImages();

    sgj GetForms();

    pvp GetLeftEdge();

    pvp GetRightEdge();

    jhm GetFormFields();

    phr GetBookmarks();

    hts GetAnnotations();

    gru GetLinks();

    pvp GetTopEdge();

    pvp GetBottomEdge();

    iwt GetLayers();

    krt GetTextRuns();

    pvp GetOriginX();

    pvp GetOriginY();

    pvp GetRotation();

    ValueWrapper GetMetadata();

    tud GetOutline();

    void Accept(bym value);

    owc GetHandler(System.Type cl);
}

[System.Runtime.InteropServices.ComVisible(true)]

[ElementMarker]
[ElementName("CSSPageRule")]
[ExtensionKind(ElementKind.Exposed)]
internal interface ICssRule2 : ICssRule
{
    [ElementName("selectorText")]
    string SelectorText { get; set; }

    [ElementName("style")]
    ICssStyleDeclaration Style { get; }
}

/// <summary>
/// Fifteen contiguous values from 0 to 14; an int outside that range still casts without error.
/// </summary>
internal enum CacheKind
{
    ColorSpaces = 0, 
    Caches = 1, 
    PredefinedCMaps = 2, 
    NewTtfFonts = 3, 
    SavedNewTtfFonts = 4, 
    PreSavedNewTtfFonts = 5, 
    Encoding = 6, 
    XObject = 7, 
    FontEncodedStreams = 8, 
    Ifonts = 9, 
    StandardIFont = 10, 
    Ipdffonts = 11, 
    ParsedContents = 12, 
    CommandParameter = 13, 
    NotResolvedNewTtfFonts = 14
}
internal interface IResourceReleaser
{
    void Release();
}

internal enum LineJoin
{
    Miter = 0, 
    Bevel = 1, 
    Round = 2
}

internal interface IShapeGeometry
{
    bool IsClosedShape();

    ldn GetFillPaint();

    lyv GetStrokePaint();

    uint GetColorValue();

    void SetColorValue(uint value);

    double GetX();

    void SetX(double value);

    double GetY();

    void SetY(double value);

    double GetWidth();

    void SetWidth(double value);

    double GetHeight();

    void SetHeight(double value);

    double GetArea();

    double GetAngle();

    double GetDistance(cze first, cze second);

    double GetPointDistance(cze point);

    ldn GetPointAt(cze point);

    double Scale(double x);

    double Translate(double x);

    double Rotate(double x);

    double Skew(double x);

    double Normalize(double x);

    double Apply(string func, double d);
}

internal interface IResourceCollection
{
    string[] GetNames();

    xdh GetResource();
}

/// <summary>
/// IsStroked and IsTransparent have setters, while IsFilled and IsClipped are read-only in this
/// contract.
/// </summary>
internal interface IGraphicsState4 : IDrawableNode
{
    IPageContent GetContent();

    INodeContainer GetPenState();

    void SetPenState(INodeContainer value);

    IValueList GetFontState();

    IDataDictionary GetDictionary();

    double GetMiterValue();

    IResourceTable2 GetBlendMode();

    IPageRoot GetRoot();

    INumericTextNode GetNumberNode();

    INodeContainer GetCurrentPen();

    bool IsStroked();

    void SetStroked(bool value);

    bool IsFilled();

    bool IsClipped();

    bool IsTransparent();

    void SetTransparent(bool value);
}

/// <summary>
/// Verify compares two byte arrays and returns the outcome as bool; the verifier derives from
/// IDisposable.
/// </summary>
internal interface ISignatureVerifier : System.IDisposable 
{
    bool Verify(byte[] signedHashValue, byte[] expectedHashValue);

    DraneZo.Security.SignatureAlgorithmType GetAlgorithm();

    int GetHashSize();
}

internal interface ITokenSource
{
    ebq NextToken(IBoxSequence rhaContext);
}

/// <summary>
/// An internal abstract member can only be overridden by a class in the same assembly or a friend
/// assembly.
/// </summary>
internal abstract class ChartRendererBase
{
    internal abstract IPageFactory CreateRenderer(IElement element);
}

internal interface IGlyphSearch
{
    bool HasGlyph();

    IPageContainer GetGlyphAt(int seed);

    /// <summary>
    /// Returns an int together with an IPageContainer in a Tuple rather than through out
    /// parameters.
    /// </summary>
    System.Tuple<int, IPageContainer> FindGlyph(float startingPageIndex);

    float GetGlyphWidth(int pageNumber);

    float GetGlyphScale(float top_pos);
}

internal enum EncryptionKind
{
    RC4_40 = 0, 
    RC4_128 = 1
}
/// <summary>
/// Two public mutable fields, no constructor; an unset Amount is 0.0 and Point is null.
/// </summary>
internal sealed class MeasuredValue
{
    public double Amount;

    public ldn Point;
}


internal interface IStreamDocument : IDrawableNode, System.IDisposable 
{
    int GetLength();

    System.Collections.Generic.List<IReference> GetSegments();

    IDataDictionary GetIndexTable();

    IPdfElement Seek();

    int ReadBlock(byte[] buffer, int offset, int count, int pagenum);

    /// <summary>
    /// SeekOrigin is System.IO's Begin, Current or End, so position is relative to that origin.
    /// </summary>
    IPdfElement Seek(long position, System.IO.SeekOrigin seekOrigin);

    System.IO.Stream GetReadStream();

    System.IO.Stream GetWriteStream();
}

/// <summary>
/// The two VisitPair overloads differ in the first argument (IValueHolder2 or IAttributeReader) and
/// both return bool.
/// </summary>
internal interface IRecordVisitor<T0>
{
    bool CanVisit(IValueHolder2 path, T0 info);

    bool VisitPair(IValueHolder2 path, IValueHolder2 path2, T0 info);

    bool VisitPair(IAttributeReader tag, IValueHolder2 path, T0 info);

    void VisitField(IValueHolder2 path, T0 info);

    void VisitTyped(IValueHolder2 path, System.Type t0, System.Type t1, T0 info);

    void VisitValue(IValueHolder2 path, T0 info);

    void VisitTypedValue(IValueHolder2 path, System.Type t, T0 info);

    void VisitEnd(IValueHolder2 path, T0 t);
}

internal abstract class ShapeRendererBase
{
    /// <summary>
    /// The nullable offset lets callers pass null as well as a number.
    /// </summary>
    protected abstract void DrawShape(System.Drawing.PointF[] points, sef contentOperation, float turnLengthLimit, float turnHeightLimit, int roundingDigitsCount, float? offset);

    protected abstract string GetShapeName();
}

/// <summary>
/// CreateWriter returns an IDisposable of the same static type Render takes as its writer, so a
/// caller can obtain one there and pass it to any Render overload.
/// </summary>
internal interface IRenderer5
{
    System.IDisposable CreateWriter();

    void Render(System.IDisposable writer, IGraphicsContext2 renderable, System.Threading.CancellationToken cancellationToken, IElement[] pageNumbers);

    /// <summary>
    /// Same as the first overload with an extra bool before the cancellation token; the third
    /// overload takes NodeSource[] instead of IElement[].
    /// </summary>
    void Render(System.IDisposable writer, IGraphicsContext2 renderable, bool zeroLast, System.Threading.CancellationToken cancellationToken, IElement[] pageNumbers);

    void Render(System.IDisposable writer, IGraphicsContext2 renderable, System.Threading.CancellationToken cancellationToken, NodeSource[] boundaries);
}

internal interface IHandlerBase
{
    object GetHandlerValue();

    void SetHandler(IHandler option);
}

/// <summary>
/// IsReadOnly is reported by the implementation; the contract does not say what Add or Remove do
/// when it is true.
/// </summary>
internal interface IItemCollection3 : ppk, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool IsReadOnly();

    void Add(ICssStyleSheet value);

    void Remove(ICssStyleSheet value);
}
internal interface IPairSource
{
    xch GetSource();

    ham GetTarget();
}
