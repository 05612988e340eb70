/*
 * Declares shared contracts with no executable logic: interfaces, enums, delegates, abstract
 * classes whose members are all abstract, and three field-only classes with no constructors. The
 * types link mainly through their signatures. IValueResolver and IPainter both take an
 * IResolutionContext. IScriptHost hands out a ScriptRuntime whose Wrap result is the jlk type that
 * IScriptHost.Evaluate accepts. ResourceHostBase implements IResourceProvider, which IPageResource
 * also extends. IRenderer2 expects the session from BeginRender to be passed into each Render
 * call. Several interfaces are COM-visible and tag members with camel-case strings matching DOM,
 * CSSOM and canvas names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Resolves a value for a requested Type, with a fallback delegate that receives the same context
/// and type. A resolver that cannot answer can therefore pass the work on instead of failing.
/// </summary>
internal interface IValueResolver
{
    /// <summary>
    /// Follows the Try pattern. The language requires value to be assigned on every return, so
    /// callers should read it only when the method returns true.
    /// </summary>
    bool TryResolve(IResolutionContext context, Type type, Func<IResolutionContext, Type, object> fallback, out object value);
}

/// <summary>
/// Offers fourteen Create overloads in two groups of seven. The first group takes a name and
/// returns ybi; the second omits the name and returns hhi&lt;uwj&gt;. Within each group, the source
/// is uwj, jzg or string, with an optional zoy context, and a baseUri is offered only for string
/// sources.
/// </summary>
internal interface IElementFactory2
{
    ybi Create(uwj source, jvy options, zyy settings, string name);

    ybi Create(jzg source, jvy options, zyy settings, string name);

    ybi Create(jzg source, zoy context, jvy options, zyy settings, string name);

    ybi Create(string source, jvy options, zyy settings, string name);

    ybi Create(string source, zoy context, jvy options, zyy settings, string name);

    ybi Create(string source, string baseUri, jvy options, zyy settings, string name);

    ybi Create(string source, string baseUri, zoy context, jvy options, zyy settings, string name);

    hhi<uwj> Create(uwj source, jvy options, zyy settings);

    hhi<uwj> Create(jzg source, jvy options, zyy settings);

    hhi<uwj> Create(jzg source, zoy context, jvy options, zyy settings);

    hhi<uwj> Create(string source, jvy options, zyy settings);

    hhi<uwj> Create(string source, zoy context, jvy options, zyy settings);

    hhi<uwj> Create(string source, string baseUri, jvy options, zyy settings);

    hhi<uwj> Create(string source, string baseUri, zoy context, jvy options, zyy settings);
}

internal interface IConverter
{
    swd Convert(xql value);
}

internal interface IItemCollection3
{
    List<dyt> GetItems();

    void AddItem(dyt item);

    void RemoveItem(dyt item);

    void Accept(IElementVisitor visitor);
}

internal interface IVisitor
{
    void Visit(ysa node);
}

internal interface IBoundsSettable : vqq
{
    void SetBounds(int x, int y, int width, int height);

    void SetPosition(int x, int y, int z);
}

/// <summary>
/// The same object is both the page sequence and its cursor, because it extends
/// IEnumerable&lt;Page&gt; and IEnumerator&lt;Page&gt;. Two loops over one instance would share
/// MoveNext state unless GetEnumerator returns a fresh object. Because it extends
/// IEnumerator&lt;T&gt;, it is also IDisposable.
/// </summary>
internal interface IPageCollection : IEnumerable<DraneZo.Page>, IEnumerable, IEnumerator<DraneZo.Page>, IEnumerator, IDisposable
{
    int GetPageCount();

    int GetPageIndex();

    void SetPrintRange(DraneZo.Printing.PrintRange range, int fromPage, int toPage);
}

internal interface INamedValueMap : asu, aqr, kew, IEnumerable<KeyValuePair<string, aqr>>, IEnumerable
{
    yzv GetStyle();

    qtx GetOwner();

    aqr GetDefault();
}

internal interface IServiceSource
{
    qlw GetService();
}

/// <summary>
/// Has no constructor or initializers, so both fields are null until a caller assigns them.
/// </summary>
internal sealed class EntryTable
{
    public jor[] Entries;

    /// <summary>
    /// Maps names to int values. Those ints line up with positions in Entries only if whoever fills
    /// the two fields keeps them in step, since nothing here links them.
    /// </summary>
    public Dictionary<string, int> IndexByName;
}

internal interface IHandler
{
    void Handle(object value);
}

/// <summary>
/// Holds plain mutable fields that all start at zero. Length is the only long; the rest are int.
/// </summary>
internal sealed class MetricsBlock
{
    public int Version;

    public long Length;

    public int RowCount;

    public int ColumnCount;

    public int Flags;

    public int Stride;

    public int Format;
}

/// <summary>
/// T is contravariant (in), so a consumer of wnr can be used wherever a consumer of a type derived
/// from wnr is expected.
/// </summary>
internal interface IBatchConsumer<in T> where T : wnr
{
    void Consume(T[] items);
}

/// <summary>
/// Declares a wide graphics-element contract. The Add methods return agp, so results can be chained
/// into InsertAfter, Group, Combine or Remove. Style lookups go by string name through
/// ApplyNamedStyle, GetNamedStyle and GetStyles.
/// </summary>
internal interface IGraphicsElement
{
    string GetFontName();

    void SetFontName(string value);

    string GetFontFamily();

    void SetFontFamily(string value);

    string GetText();

    void SetText(string value);

    void SetBrush(gsz brush);

    agp AddShape(float x1, float y1, float x2, float y2, float x3, float y3, anf style);

    agp AddLine(float length, anf style, bool relative);

    agp AddCurve(float x, float y, anf style, bool relative);

    agp AddLabel(float x, float y, string text, anf style);

    void ApplyNamedStyle(string name, anf style);

    /// <summary>
    /// Has two overloads: one places text at an explicit x and y, the other takes only the text and
    /// a format.
    /// </summary>
    agp AddText(string text, float x, float y, to format);

    agp AddText(string text, to format);

    /// <summary>
    /// Takes a single radius here, while the next overload takes separate width and height.
    /// </summary>
    agp AddEllipse(float x, float y, float radius);

    agp AddEllipse(float x, float y, float width, float height);

    void SetTransform(kmp.kmq transform);

    void SetClip(yof clip);

    void AddRange(List<agp> elements);

    agp InsertAfter(vjo position, agp element);

    agp Group(IList<agp> elements);

    agp Combine(IList<agp> elements);

    agp FindElement(string name);

    void Remove(agp element);

    anf GetNamedStyle(string name);

    IDictionary<string, anf> GetStyles();

    kmp GetMatrix();

    kmp.kmq GetTransformData();

    ymz GetColor();

    int GetLayer();

    void SetLayer(int layer);

    List<agp> GetElements();

    ijw GetFont();

    int GetFontSize();

    aaez GetAlignment();

    float GetLineSpacing();

    FontStyle GetStyleFlags();

    void ClearFormatting();

    bool IsVisible();

    void SetVisible(bool value);

    bool IsLocked();

    void SetLocked(bool value);

    bool IsHidden();

    void SetHidden(bool value);

    bool IsEnabled();

    void SetEnabled(bool value);

    bool IsSelected();

    void SetSelected(bool value);

    bool IsEditable();

    void SetEditable(bool value);

    bool IsReadOnly();

    bool IsDirty();

    void SetDirty(bool value);

    void Invalidate();

    void SetSuspended(bool value);

    void Update();

    void Refresh();

    void Resize(float width, float height, bool keepAspectRatio);

    gsz GetBrush();

    kmp GetOrigin();

    void BeginUpdate();

    void EndUpdate();

    gsz GetFill();

    void SetFill(gsz fill);

    void SetWrapText(bool value);

    anf GetStroke();

    void SetStroke(anf stroke);

    void SetLevel(int level, bool recursive);

    void Flatten();

    void Commit();

    bool CanUndo();

    void AddListener(aaex listener);

    void RemoveListener(aaex listener);

    IList<agp> GetChildren();

    void Clear();

    float GetOpacity();

    void SetOpacity(float value);

    float GetScaleX();

    float GetScaleY();

    void SetScaleY(float value);

    float GetRotation();

    void SetRotation(float value);

    float GetMeasure(string name);

    void SetMeasure(string name, float value);

    bool IsAutoSize();

    void SetAutoSize(bool value);

    ymz GetShadowColor();

    void SetShadowColor(ymz color);

    ymz GetBackColor();

    void SetBackColor(ymz color);

    SizeF GetSize();

    void SetSize(SizeF size);

    ymz GetForeColor();

    bool IsAntialiased();

    void SetAntialiased(bool value);

    FontStyle GetFontStyle();

    void SetFontStyle(FontStyle style);

    /// <summary>
    /// The Apply methods carry a recursive flag, unlike the matching Set methods such as
    /// SetFontSize, which take only the value.
    /// </summary>
    void ApplyFont(string fontName, bool recursive);

    void ApplyFontSize(float size, bool recursive);

    void SetFontSize(float size);

    void ApplyFontStyle(FontStyle style, bool recursive);

    void SetLanguage(string language);

    void ResetLayout();

    void SetWordWrap(bool value);

    void Attach(agp element);

    void Detach();

    void Close();

    void Release();

    rqs GetContext();

    bool IsLoaded();

    void SetLoaded(bool value);

    void ApplyLineSpacing(float spacing, bool recursive);

    void SetLeading(float value);

    void Reload();

    float GetWidth();

    float GetHeight();

    float GetDepth();

    void SetStyleSource(ewy source);

    ro GetBorder();

    void SetBorder(ro border);

    bool IsTransparent();

    bool HasColor(ymz color);

    bool IsMultiline();

    void SetMultiline(bool value);

    omr GetBounds();

    omr GetContentBounds();

    bool IsVertical();

    void SetVertical(bool value);

    bool IsRightToLeft();

    void SetRightToLeft(bool value);

    void Lock();

    void Unlock();

    List<agp> FindElements(string name, ymz color);

    wli GetFormat();

    void SetFormat(wli format);
}

internal sealed class ResourceEntry
{
    public tkd Owner;

    public byte[] Data;
}

/// <summary>
/// Declares GetResources as public abstract, which implicitly satisfies
/// IResourceProvider.GetResources, so each concrete subclass must supply it.
/// </summary>
internal abstract class ResourceHostBase : nvw, IResourceProvider, bmr, kkd
{
    public abstract DraneZo.Resources GetResources();
}

internal interface IValueHolder
{
    object GetValue();

    /// <summary>
    /// Every class already has Equals(object) from System.Object, so an implementer meets this
    /// member even without declaring its own.
    /// </summary>
    bool Equals(object other);
}

/// <summary>
/// Exposes OwnerElement as get-only, so callers cannot replace it through this interface.
/// </summary>
[ComVisible(true)]
[pfp]
[pbm]
[fxp(sgn.All)]
internal interface IAttr
{
    [oun("ownerElement")]
    lhl OwnerElement { get; }
}

/// <summary>
/// Regular is 2, so default(TextScript) and an uninitialized field are Subscript, not Regular.
/// </summary>
internal enum TextScript
{
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}

/// <summary>
/// Automatic is 0, so it is the default value.
/// </summary>
internal enum VerticalAlignment
{
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}

internal enum ColorSpace
{
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}

/// <summary>
/// Offers most operations as an overload with a ucy order argument and a shorter overload without
/// one. Multiply and Clone work in terms of this same interface, so transforms compose and copy
/// without knowing the concrete type.
/// </summary>
[ComVisible(true)]
[fxp(sgn.All)]
internal interface ITransformState
{
    bool IsIdentity();

    void ResetTransform();

    float GetScale();

    void SetScale(float value);

    float GetRotationAngle();

    void SetRotationAngle(float value);

    float GetTranslateX();

    void SetTranslateX(float value);

    float GetTranslateY();

    void SetTranslateY(float value);

    float GetShearX();

    void SetShearX(float value);

    float GetShearY();

    void SetShearY(float value);

    float[] GetElements();

    PointF TransformPoint(PointF point);

    void TransformPoints(PointF[] points);

    RectangleF TransformRect(RectangleF rect);

    void Translate(float dx, float dy, ucy order);

    void Translate(float dx, float dy);

    void Scale(float sx, float sy, ucy order);

    void Scale(float sx, float sy);

    void Multiply(ITransformState other, ucy order);

    void Multiply(ITransformState other);

    void Skew(float sx, float sy);

    void Rotate(float angle, ucy order);

    void Rotate(float angle);

    void RotateAt(float angle, PointF center, ucy order);

    void RotateAt(float angle, PointF center);

    /// <summary>
    /// IsInvertible lets a caller test first, but the interface does not tie the two calls
    /// together.
    /// </summary>
    void Invert();

    ITransformState Clone();

    bool IsInvertible();
}

internal interface IContextProvider2
{
    evu GetContext();
}

[ComVisible(true)]
[pbm]
[fxp(sgn.All)]
internal interface IDocumentLookup
{
    [oun("getElementById")]
    [mrg]
    lhl GetElementById(string id);
}

/// <summary>
/// Solid is 0 and is therefore the default fill mode.
/// </summary>
[ComVisible(true)]
[fxp(sgn.All)]
internal enum FillMode
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}

/// <summary>
/// Constrains T to mxe, so the resolver accepts any mxe and returns jvp of a type derived from mxe.
/// </summary>
internal delegate jvp<T> ElementResolver<T>(mxe element) where T : mxe;

/// <summary>
/// Evaluate accepts either raw script text or a jlk. A jlk is what ScriptRuntime.Wrap produces, and
/// GetRuntime returns that runtime.
/// </summary>
internal interface IScriptHost
{
    ScriptRuntime GetRuntime();

    void SetVariable(string name, object value);

    jlk GetMember(string name, etp scope);

    void Invoke(object target, object thisObject, object[] arguments);

    object Evaluate(jlk script, etp scope);

    object Evaluate(string script, etp scope);

    alr GetGlobals();

    alr GetObject(string name);

    string Escape(string value);

    string Unescape(string value);

    njc<T> GetWrapper<T>();
}

internal interface IReadyCheck : kwc, tuw
{
    bool IsReady();
}

internal interface ISourceInfo
{
    fna GetSource();

    string GetSourceName();
}

/// <summary>
/// Pairs most lookups as an overload with a twx kind and one keyed by string alone. GetEntryByKey
/// takes a dsc key instead of a string.
/// </summary>
internal interface IEntryStore
{
    mfg<string, List<KeyValuePair<string, string>>> GetAllEntries();

    void SetEntry(string key, lqq entry);

    bool HasEntry(string key, twx kind);

    bool HasEntry(string key);

    lqq GetEntry(string key, twx kind);

    lqq GetEntry(string key);

    lqq FindEntry(string key);

    lqq LookupEntry(string key);

    lqq GetEntryByKey(dsc key);

    kmh GetOptions(string key);
}

internal interface IMatcher
{
    bool Matches(dtt value);
}

/// <summary>
/// The indexer is an int-indexed view whose size is reported by Length, matching the length and
/// item names given to oun.
/// </summary>
[ComVisible(true)]
[pfp]
[oun("CSSValueList")]
[fxp(sgn.All)]
internal interface ICssValueList
{
    [oun("length")]
    int Length { get; }

    [oun("item")]
    abq this[int index] { get; }
}

internal interface IAcceptor
{
    void Accept(lft visitor);
}

internal interface IActivity
{
    bool IsActive();
}

internal interface ITokenMap : kpo, IEnumerable<saz>, IEnumerable, goz, saz, iht
{
    saz this[string name] { get; }
}

internal delegate void PpiEventHandler(object sender, ppi e);

internal interface IReaderBase
{
    /// <summary>
    /// Position is passed by ref, so any change the implementation makes is visible to the caller
    /// after the call, for example advancing it past consumed input.
    /// </summary>
    bool TryRead(lm reader, ref int position);
}

internal interface IStreamAccess
{
    nmk GetInputStream();

    elu GetOutputStream();

    bool CanRead();

    long GetPosition();

    long GetLength();

    double GetDuration();

    bool CanSeek();

    /// <summary>
    /// The offset is measured from the SeekOrigin given: Begin, Current or End.
    /// </summary>
    void Seek(long offset, SeekOrigin origin);

    void Flush();
}

/// <summary>
/// Tile is 0 and is the default. TileFlipXY is 3, the sum of the single-axis flip values, although
/// the enum is not marked Flags.
/// </summary>
[ComVisible(true)]
[fxp(sgn.All)]
internal enum WrapMode
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4,
}

/// <summary>
/// Start is 0, so an unset SegmentKind reads as Start.
/// </summary>
internal enum SegmentKind
{
    Start = 0,
    Line = 1,
    Curve = 2,
    Close = 3,
}

internal interface IRenderer2
{
    /// <summary>
    /// Returns an IDisposable that each Render overload takes as its first argument. A caller
    /// obtains it once, passes it to every call, and disposes it afterwards.
    /// </summary>
    IDisposable BeginRender();

    void Render(IDisposable session, dbp target, CancellationToken cancellationToken, lhl[] elements);

    /// <summary>
    /// Differs from the first overload only by the force flag. The element arrays are not params,
    /// so callers must pass an array.
    /// </summary>
    void Render(IDisposable session, dbp target, bool force, CancellationToken cancellationToken, lhl[] elements);

    void Render(IDisposable session, dbp target, CancellationToken cancellationToken, kfx[] items);
}

/// <summary>
/// Each method returns IStyleBuilder, so calls can be chained.
/// </summary>
internal interface IStyleBuilder : zrt
{
    IStyleBuilder WithStyle(yzv style);

    IStyleBuilder Copy();

    IStyleBuilder WithValue(yzv value);

    IStyleBuilder WithStyleOwner(yzv style, asu owner);
}

/// <summary>
/// Has Invoke overloads for zero to three generic action parameters, and each returns object.
/// </summary>
internal abstract class ScriptRuntime
{
    public abstract object Invoke(Action action);

    public abstract object Invoke<T>(Action<T> action);

    public abstract object Invoke<T1, T2>(Action<T1, T2> action);

    public abstract object Invoke<T1, T2, T3>(Action<T1, T2, T3> action);

    public abstract object GetProperty(object target, string name);

    public abstract jlk Wrap(object value);
}

internal interface IFontDescriptor
{
    string GetFamilyName();

    string GetStyleName();

    string GetFullName();

    int GetCount();

    /// <summary>
    /// Offers positional access alongside GetCount, with GetFace looking up by name instead.
    /// </summary>
    hpi this[int index] { get; }

    hpi GetFace(string name);
}

/// <summary>
/// Marked Flags with distinct bits, so values combine. A value of 3 means both flags are set, and 0
/// means neither.
/// </summary>
[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}

internal interface IShapeInfo : ryk
{
    bool IsEmpty();

    oiw GetPreview();

    /// <summary>
    /// Returns a ushort, so the value lies between 0 and 65535.
    /// </summary>
    ushort GetLayerIndex();

    kk GetMetadata();

    RectangleF GetBoundsFor(rvx target);
}

internal interface IColorSource2 : ILayer
{
    vvf GetColorSpace();
}

internal abstract class MatrixPair
{
    public abstract fdm GetForwardMatrix();

    public abstract fdm GetInverseMatrix();
}

internal interface IPainter
{
    void Paint(IResolutionContext context, Type type, ywf target);

    void Draw(slx source, dfp destination);
}

internal interface IFileSink
{
    void WriteHeader(string text);

    void WriteFooter(string text);
}

internal interface IResourceProvider : bmr, kkd
{
    DraneZo.Resources GetResources();
}

internal abstract class FontInfoBase
{
    public abstract string GetFamilyName();

    public abstract string GetStyleName();

    public abstract string GetFullName();

    public abstract bool IsBold();
}

internal interface IBrushSource
{
    leu GetBrush();
}

internal interface IHasFlag
{
    bool IsFlagged();
}

internal interface IPaintFactory
{
    wmu CreatePaint(bool stroke, fma source);
}

internal interface IAttributeMap : IEnumerable<KeyValuePair<string, jat>>, IEnumerable
{
    jat AddAttribute(string name, jat value);

    void RemoveAttribute(string name);

    jat GetAttribute(string name);

    bool TryGetAttribute(string name, out jat value);

    int GetAttributeCount();

    IEnumerable<jat> GetAttributeValues();
}

/// <summary>
/// Uses the same method names, given to oun, as the HTML canvas path API. Each overload pair shares
/// one script name.
/// </summary>
[ComVisible(true)]
[pfp]
[pbm]
[fxp(sgn.Script)]
internal interface ICanvasPath
{
    [oun("closePath")]
    void ClosePath();

    [oun("moveTo")]
    void MoveTo(double x, double y);

    [oun("lineTo")]
    void LineTo(double x, double y);

    [oun("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);

    [oun("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

    [oun("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [oun("rect")]
    void Rect(double x, double y, double width, double height);

    [oun("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    /// <summary>
    /// Adds an anticlockwise flag to the previous Arc overload. Both are exposed as "arc", and the
    /// Ellipse pair follows the same pattern.
    /// </summary>
    [oun("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    [oun("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [oun("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}

internal interface ISignatureHandler
{
    DraneZo.DigestHashAlgorithm GetHashAlgorithm();

    void SetHashAlgorithm(DraneZo.DigestHashAlgorithm algorithm);

    string GetSignerName();

    string GetLocation();

    bool IsTimestamped();

    DraneZo.Forms.SignHash GetSignHash();

    void SetSignHash(DraneZo.Forms.SignHash signHash);

    IList<List<byte[]>> GetRevocationData(Stream stream, string password, DraneZo.OcspSettings settings);

    /// <summary>
    /// Returns its detailed outcome through the out parameter alongside the bool.
    /// </summary>
    bool Validate(byte[] data, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult result);

    DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}

internal interface IEntryContainer
{
    /// <summary>
    /// A SortedDictionary enumerates in the order of its comparer, so entries come out sorted by
    /// key, not in insertion order.
    /// </summary>
    SortedDictionary<string, pcj.pcm> GetEntries();

    rbr GetHeader();
}

/// <summary>
/// Values are explicit and skip 8 through 16. Casting an integer in that gap yields an unnamed
/// value rather than any member.
/// </summary>
internal enum BlipType
{
    MsoblipError = 0,
    MsoblipUnknown = 1,
    MsoblipEmf = 2,
    MsoblipWmf = 3,
    MsoblipPict = 4,
    MsoblipJpeg = 5,
    MsoblipPng = 6,
    MsoblipDib = 7,
    MsoblipTiff = 17,
    MsoblipCmykjpeg = 18,
}

internal enum ProfileTagKind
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

/// <summary>
/// Extends IResourceProvider, so anything passed as an IPageResource also provides GetResources.
/// </summary>
internal interface IPageResource : lfh, kkd, IResourceProvider, bmr
{
    asu GetOwner();

    jvg GetDocumentContent();
}

internal interface IResolutionContext
{
    yne GetScope();

    bool IsResolved();
}

[ComVisible(true)]
[fxp(sgn.All)]
internal interface ITimeoutSetting
{
    TimeSpan GetTimeout();

    void SetTimeout(TimeSpan timeout);
}

internal interface IFactoryProvider
{
    hup GetHeaderFactory();

    now GetNodeFactory();

    IFontFactory GetStyleFactory();

    bea GetTableFactory();

    jje GetImageFactory();

    zah GetFontFactory();
}

/// <summary>
/// Answers Contains both by name and by point, and Merge combines it with another set of the same
/// interface.
/// </summary>
internal interface ISelectionSet
{
    void Reset();

    bool Contains(string name);

    bool Contains(float x, float y);

    void Flush();

    void Merge(ISelectionSet other);

    int GetCount();
}

internal interface IStyleEngine
{
    /// <summary>
    /// Takes a caller-supplied list instead of returning one, whereas ResolveStyle returns a single
    /// aow.
    /// </summary>
    void ResolveStyles(gvp element, List<aow> styles);

    aow ResolveStyle(gvp element);

    wpj CreateRuleContext(ubg source, pvy options);

    bgl CreateContext(ubg source, bvu options);

    aox ApplyRule(wpj context, bhy rule);

    yuv ApplyValue(wpj context, shp value);

    mqb ApplyEffect(wpj context, ous target, hcf effect);

    mqb ApplyEffect(wpj context, ous target, uok effect);
}

internal interface INumberFormatter
{
    string FormatNumber(int value);

    /// <summary>
    /// The one-argument overload leaves case unspecified; this overload lets the caller choose it.
    /// </summary>
    string FormatNumber(int value, bool upperCase);
}

internal interface ILayoutHost : kew
{
    aaje GetLayout();

    jcb GetOutline();
}

/// <summary>
/// GetRatio and GetLimit each come with and without a ves context argument.
/// </summary>
internal interface IRangeSettings
{
    double GetRatio();

    double GetRatio(ves context);

    int GetPrecision();

    bool IsRounded();

    int GetLimit();

    int GetLimit(ves context);

    void SetPrecision(int value);

    int GetMaximum();
}

internal interface IStringMap
{
    bool ContainsKey(string key);

    void Put(string key, object value);
}

internal interface IDocumentContext
{
    ffx GetInfo();

    vva GetLayout();

    List<sha> GetSegments();

    rge GetTheme();

    wcr GetSettings();

    int GetVersion();
}

[ComVisible(true)]
[pfp]
[pbm]
[fxp(sgn.All)]
internal interface IStyleWindow : tgi
{
    [oun("getComputedStyle")]
    ICssStyleDeclaration2 GetComputedStyle(lhl element);

    /// <summary>
    /// Mirrors the CSSOM getComputedStyle call with a pseudo-element argument, and both overloads
    /// share the script name given to oun.
    /// </summary>
    [oun("getComputedStyle")]
    ICssStyleDeclaration2 GetComputedStyle(lhl element, string pseudoElement);
}
