/*
 * Declares contracts and small data holders with no method bodies, so control and data flow depend
 * on the implementers. The contracts cover 2D affine matrices, text and graphics state, drawing
 * surfaces, document and tree nodes, object tables, binding resolution and serialization.
 * ITextBuilder and IGraphicsStateBuilder both derive from IGraphicsOperators, and
 * IGraphicsOperators hands out an ITextBuilder and an IGraphicsStateBuilder in turn, so a caller
 * can hop between builders in one fluent chain. The rest are enums, a delegate, four plain field
 * classes and a static class of readonly table fields.
 */
using System;

/// <summary>
/// Contract for a six-component affine matrix (scale X/Y, shear X/Y, translate X/Y), each with its
/// own getter and setter. Mutators such as Scale, Translate and Rotate return void, so they change
/// the receiver in place. The overloads that take an aawl order let the caller pick how the new
/// transform composes with the current one; the shorter overloads leave that choice to the
/// implementer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[spp((xhe)3)]
internal interface IMatrix
{
    /// <summary>
    /// A matrix whose scale/shear part has zero determinant (for example scale X of 0) has no
    /// inverse, so callers can test IsInvertible before calling Invert.
    /// </summary>
    bool IsInvertible();

    void Invert();

    float GetScaleX();

    void SetScaleX(float value);

    float GetShearY();

    void SetShearY(float value);

    float GetShearX();

    void SetShearX(float value);

    float GetScaleY();

    void SetScaleY(float value);

    float GetTranslateX();

    void SetTranslateX(float value);

    float GetTranslateY();

    void SetTranslateY(float value);

    float[] GetElements();

    /// <summary>
    /// PointF is a struct, so the transformed point comes back as a new value and the argument is
    /// left as the caller passed it.
    /// </summary>
    System.Drawing.PointF TransformPoint(System.Drawing.PointF point);

    /// <summary>
    /// Returns void, so the results can only reach the caller by being written back into the
    /// elements of the array passed in.
    /// </summary>
    void TransformPoints(System.Drawing.PointF[] points);

    /// <summary>
    /// After a rotation or shear the mapped rectangle is no longer axis-aligned, and a RectangleF
    /// cannot represent that shape exactly.
    /// </summary>
    System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle);

    void Scale(float scaleX, float scaleY, aawl order);

    void Scale(float scaleX, float scaleY);

    void Translate(float offsetX, float offsetY, aawl order);

    void Translate(float offsetX, float offsetY);

    void Multiply(IMatrix matrix, aawl order);

    void Multiply(IMatrix matrix);

    /// <summary>
    /// Unlike Scale, Translate, Multiply and Rotate, Shear has no overload taking an aawl order.
    /// </summary>
    void Shear(float shearX, float shearY);

    void Rotate(float angle, aawl order);

    void Rotate(float angle);

    /// <summary>
    /// Rotating about a point is equivalent to translating that point to the origin, rotating, and
    /// translating back. For example, rotating 180 degrees about (1, 1) maps (2, 1) to (0, 1).
    /// </summary>
    void RotateAt(float angle, System.Drawing.PointF point, aawl order);

    void RotateAt(float angle, System.Drawing.PointF point);

    void Reset();

    /// <summary>
    /// Because every mutator works in place, cloning is how a caller keeps a copy that later
    /// changes won't touch.
    /// </summary>
    IMatrix Clone();

    bool IsIdentity();
}

/// <summary>
/// Any class already has a public ToString from object, so the redeclared ToString member is
/// satisfied without extra code.
/// </summary>
internal interface ITextValue : IPdfElement
{
    string GetText();

    string GetDisplayText();

    void SetText(string value);

    string ToString();
}

/// <summary>
/// Compress has value 0, so an enum field that is never assigned reads as Compress.
/// </summary>
internal enum CompressionMode
{
    Compress = 0,

    Decompress = 1,
}

/// <summary>
/// Also enumerable as string-keyed IPdfElement pairs, alongside eleven numbered get/set pairs that
/// all take and return adt.
/// </summary>
internal interface IResourceMap : vip, apw, IPdfElement, IDocumentItem, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>
{
    adt GetEntry01();

    void SetEntry01(adt value);

    adt GetEntry02();

    void SetEntry02(adt value);

    adt GetEntry03();

    void SetEntry03(adt value);

    adt GetEntry04();

    void SetEntry04(adt value);

    adt GetEntry05();

    void SetEntry05(adt value);

    adt GetEntry06();

    void SetEntry06(adt value);

    adt GetEntry07();

    void SetEntry07(adt value);

    adt GetEntry08();

    void SetEntry08(adt value);

    adt GetEntry09();

    void SetEntry09(adt value);

    adt GetEntry10();

    void SetEntry10(adt value);

    adt GetEntry11();

    void SetEntry11(adt value);
}

/// <summary>
/// None of the Invoke overloads takes arguments for the delegate, so an implementation must supply
/// the T1..T3 values itself; each overload returns its result as object.
/// </summary>
internal abstract class ScriptInvoker
{
    public abstract object Invoke(System.Action action);

    public abstract object Invoke<T>(System.Action<T> action);

    public abstract object Invoke<T1, T2>(System.Action<T1, T2> action);

    public abstract object Invoke<T1, T2, T3>(System.Action<T1, T2, T3> action);

    public abstract object InvokeMember(object target, string name);

    public abstract bzt CreateWrapper(object target);
}

[rrg]
internal interface INavigator
{
    /// <summary>
    /// Each property carries a camel-case name string in fuv that differs from the C# name only in
    /// casing. All three properties are read-only.
    /// </summary>
    [fuv("plugins")]
    orl Plugins { get; }

    [fuv("mimeTypes")]
    IObjectList MimeTypes { get; }

    [fuv("javaEnabled")]
    bool JavaEnabled { get; }
}

internal interface IDocumentServices
{
    vsd GetStyles();

    efu GetIndex();

    mmx GetImages();

    tpz GetFonts();

    ukh<nlb> GetPages();

    glv GetLayers();
}

internal interface IObjectCreator
{
    zbq Create(rdc source);
}

/// <summary>
/// A mutable reference type, so every holder of the same instance sees edits to its four edges.
/// Nothing here keeps Left at or below Right, or Top at or below Bottom.
/// </summary>
internal sealed class FloatQuad
{
    internal float Left;

    internal float Top;

    internal float Right;

    internal float Bottom;
}

/// <summary>
/// Also derives from ICloneable and IDisposable, so a caller that takes a clone holds another
/// disposable object. Spacing, scaling, leading, rise and size are all doubles.
/// </summary>
internal interface ITextState : qig, pbs, System.ICloneable, System.IDisposable
{
    double GetCharSpacing();

    void SetCharSpacing(double value);

    double GetWordSpacing();

    void SetWordSpacing(double value);

    double GetHorizontalScale();

    void SetHorizontalScale(double value);

    cvy GetFont();

    void SetFont(cvy font);

    double GetFontSize();

    void SetFontSize(double value);

    DraneZo.Text.TextRenderingMode GetRenderingMode();

    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);

    double GetLeading();

    void SetLeading(double value);

    double GetRise();

    void SetRise(double value);

    ITransformMatrix GetFillColor();

    ITransformMatrix GetStrokeColor();

    object GetTag();

    void SetTag(object tag);

    ITransformMatrix Merge(ITransformMatrix matrix);
}

internal interface IPathRenderer : System.IDisposable
{
    void DrawPath(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}

/// <summary>
/// GetFlags returns int?, so an absent value can be told apart from a zero value.
/// </summary>
internal interface IFontDescriptor : ukf, uwm
{
    ow GetFontData();

    string GetFontName();

    apw GetCharset();

    ITextValue GetBaseFont();

    System.Nullable<int> GetFlags();

    string GetFontFamily();

    string GetStyleName();

    string GetFullName();

    string GetPostScriptName();

    wcg GetMetrics();

    string GetUniqueId();
}

[System.Runtime.InteropServices.ComVisible(true)]
[spp((xhe)1)]
internal abstract class SelectorBase
{
    public abstract bool Matches(IHandlerRegistry registry);

    public abstract jxy Select(IHandlerRegistry registry);
}

[System.Runtime.InteropServices.ComVisible(true)]
[spp((xhe)1)]
internal interface INameVersion
{
    string GetProductName();

    string GetVersion();
}

/// <summary>
/// Object numbers are uint, so negative numbers cannot be passed. Replace takes an old number and a
/// new number, and AddObject returns a tvm built from the nmb item it is given.
/// </summary>
internal interface IObjectTable
{
    uint IndexOf(tvm item);

    void Replace(uint oldNumber, uint newNumber);

    tvm GetObject(uint number);

    tvm GetObjectOrNull(uint number);

    tvm AddObject(nmb item, uint number);
}

internal interface IConstraintChecker
{
    bool Matches(ITextRun run, tvm[] items, yza context, alk options);
}

internal interface IPageVisitor
{
    void Visit(DraneZo.Page page);
}

/// <summary>
/// Fourteen overloads take a string name: one for each of the seven target types, with either a wus
/// or a gsg owner. Four more take an IStreamOpener, and all four use a gsg owner. A literal null
/// third argument with a gsg owner and a yvk, wwc, bqd or ldi target matches both the string and
/// the IStreamOpener overloads, so the call fails to compile without a cast.
/// </summary>
internal interface IBindingResolver
{
    jyo Resolve(wus owner, yvk target, string name);

    jyo Resolve(gsg owner, yvk target, string name);

    jyo Resolve(gsg owner, yvk target, IStreamOpener opener);

    jyo Resolve(wus owner, fen target, string name);

    jyo Resolve(gsg owner, fen target, string name);

    jyo Resolve(wus owner, yfv target, string name);

    jyo Resolve(gsg owner, yfv target, string name);

    jyo Resolve(wus owner, wwc target, string name);

    jyo Resolve(gsg owner, wwc target, string name);

    jyo Resolve(gsg owner, wwc target, IStreamOpener opener);

    jyo Resolve(wus owner, bqd target, string name);

    jyo Resolve(gsg owner, bqd target, string name);

    jyo Resolve(gsg owner, bqd target, IStreamOpener opener);

    jyo Resolve(wus owner, dorvator target, string name);

    jyo Resolve(gsg owner, dorvator target, string name);

    jyo Resolve(wus owner, ldi target, string name);

    jyo Resolve(gsg owner, ldi target, string name);

    jyo Resolve(gsg owner, ldi target, IStreamOpener opener);
}

internal interface IImageSource
{
    bgf[] GetFrames(bth source);
}

internal interface INameProvider3
{
    string GetName();
}

/// <summary>
/// The Evaluate overloads compute a double from text or an ITextRun at a given size. Some also take
/// a start and length slice or return uet items through an out array. The seven-argument form
/// returns void and passes every result, including width, height and a truncated flag, through out
/// parameters.
/// </summary>
internal interface IDocumentNode2 : qdf, IPdfElement, IDocumentItem
{
    ITextValue GetTitle2();

    ITextValue GetSubject();

    ITextValue GetAuthor();

    jrl GetParent3();

    cvy GetFont();

    xrw GetStyle2();

    cvy GetFallbackFont();

    xrw GetFallbackStyle();

    bool IsVisible3();

    bool IsLocked2();

    bool IsSelected2();

    void SetSelected(bool value);

    bool IsEnabled2();

    bool IsReadOnly2();

    string GetKey();

    string GetDisplayName();

    string GetDescription();

    double Evaluate(string text, double size);

    double Evaluate(string text, double size, out uet[] items);

    double Evaluate(ITextRun run, double size);

    double Evaluate(ITextRun run, double size, out uet[] items);

    void Evaluate(ITextRun run, double size, out double width, out double height, out uet[] items, out bool truncated, bool measureOnly);

    double Evaluate(ITextRun run, int start, int length, double size);

    double Evaluate(ITextRun run, int start, int length, double size, out uet[] items);

    double Evaluate(ITextRun run, int start, int length, double size, out uet[] items, bool measureOnly);

    double GetCharWidth(char character, double size);

    double GetDefaultWidth();

    string FormatValue(ITextRun run, bool strict);

    string FormatValue(ITextRun run);

    double ToPixels(double value);

    double FromPixels(double value);

    double Normalize(double value);

    double Clamp(double value);

    /// <summary>
    /// Both TryParse forms report success as a bool. C# forces the out run to be assigned even when
    /// false is returned, so callers should read it only after a true result.
    /// </summary>
    bool TryParse(vul source, out ITextRun run, jts options);

    bool TryParse(string source, out ITextRun run, jts options);

    xoh GetRenderState();

    void Reset();

    void Flush();

    void Commit();

    bool IsDirty2();

    bool IsValid();

    bool IsComplete();

    bool IsEmpty2();
}

/// <summary>
/// SetParent and AddChild are separate calls, and nothing in the contract ties a child's parent
/// link to its place in the parent's children.
/// </summary>
internal interface ITreeNode2
{
    ITreeNode2 GetParent();

    void SetParent(ITreeNode2 parent);

    ITreeNode2 GetFirstChild();

    void AddChild(ITreeNode2 child);

    /// <summary>
    /// Accept pairs with IElementVisitor2, whose seven Visit overloads are chosen by the static
    /// type of the element passed.
    /// </summary>
    void Accept(IElementVisitor2 visitor);
}

internal interface IContentNode : qdf, IPdfElement, IDocumentItem
{
    xqg GetContent2();

    ITextValue GetTitle3();

    IMarkupList GetResources();
}

internal interface IItemQuery
{
    System.Collections.Generic.IEnumerable<olz> FindItems(bzj filter);

    System.Collections.Generic.IEnumerable<olz> GetItems(izq filter);
}

/// <summary>
/// No member has value 0, so default(FillRule) and unassigned fields hold an unnamed value rather
/// than Alternate or Winding.
/// </summary>
internal enum FillRule
{
    Alternate = 1,

    Winding = 2,
}

/// <summary>
/// Holds arrays of one to four nesting levels of byte, sbyte, short and int. Because the fields are
/// readonly, the array references cannot be replaced after type initialization, but their elements
/// can still be written.
/// </summary>
internal static class CodecTables
{
    public static readonly byte[] Table01;

    public static readonly byte[] Table02;

    public static readonly byte[] Table03;

    public static readonly short[] Table04;

    public static readonly short[] Table05;

    public static readonly byte[][][][] Table06;

    public static readonly sbyte[][] Table07;

    public static readonly byte[][] Table08;

    public static readonly byte[][][][] Table09;

    public static readonly byte[] Table10;

    public static readonly byte[] Table11;

    public static readonly byte[] Table12;

    public static readonly byte[] Table13;

    public static readonly byte[] Table14;

    public static readonly byte[] Table15;

    public static readonly byte[][] Table16;

    public static readonly sbyte[][] Table17;

    public static readonly sbyte[][] Table18;

    public static readonly byte[][][] Table19;

    public static readonly sbyte[][] Table20;

    public static readonly byte[] Table21;

    public static readonly sbyte[][] Table22;

    public static readonly sbyte[][] Table23;

    public static readonly int[][] Table24;

    public static readonly byte[][] Table25;

    public static readonly byte[] Table26;

    public static readonly byte[] Table27;

    public static readonly byte[][] Table28;

    public static readonly byte[][] Table29;

    public static readonly byte[] Table30;

    public static readonly int[] Table31;

    public static readonly byte[] Table32;

    public static readonly byte[] Table33;

    public static readonly byte[] Table34;

    public static readonly byte[] Table35;

    public static readonly byte[] Table36;

    public static readonly byte[] Table37;

    public static readonly byte[][] Table38;

    public static readonly byte[][] Table39;

    public static readonly byte[][] Table40;

    public static readonly int[] Table41;

    public static readonly int[] Table42;

    public static readonly int[] Table43;

    public static readonly byte[] Table44;

    public static readonly byte[] Table45;

    public static readonly short[] Table46;

    public static readonly byte[][] Table47;

    public static readonly byte[] Table48;

    public static readonly byte[] Table49;

    public static readonly short[] Table50;

    public static readonly short[] Table51;

    public static readonly short[] Table52;

    public static readonly short[][][] Table53;

    public static readonly short[] Table54;

    public static readonly byte[] Table55;

    public static readonly byte[] Table56;

    public static readonly byte[] Table57;

    public static readonly byte[] Table58;

    public static readonly byte[] Table59;

    public static readonly byte[] Table60;

    public static readonly short[][] Table61;

    public static readonly byte[][] Table62;

    public static readonly byte[] Table63;

    public static readonly byte[][][] Table64;

    public static readonly int[] Table65;

    public static readonly int[] Table66;
}

internal interface IReleasable
{
    void Release();
}

/// <summary>
/// Offers the content either as an aky stream or as a byte array, with IsCompressed reported
/// separately.
/// </summary>
internal interface IDataSource
{
    string GetSourceName();

    bool IsCompressed();

    aky GetStream();

    byte[] GetData();
}

internal abstract class ShapeRenderer : sdf
{
    public abstract void Render(ggt shape, tgq context, IGraphicsSurface surface);
}

internal interface IAvailability
{
    bool IsAvailable();
}

/// <summary>
/// Enumerates ICSSStyleSheet items; IsReadOnly lets callers check before AddItem or RemoveItem,
/// whose behaviour on a read-only collection is left to the implementer.
/// </summary>
internal interface IItemCollection2 : ekw, System.Collections.Generic.IEnumerable<ICSSStyleSheet>
{
    bool IsReadOnly();

    void AddItem(ICSSStyleSheet item);

    void RemoveItem(ICSSStyleSheet item);
}

/// <summary>
/// Marking the members abstract override re-abstracts them, so every concrete subclass must
/// override GetIndexOf and ApplyTo again, even if pro implemented them.
/// </summary>
internal abstract class StyleBase : pro
{
    public abstract override int GetIndexOf(string name);

    public abstract override void ApplyTo(xqk target);
}

internal interface IPainter2
{
    void Paint(grg context);
}

internal interface IStrokeDrawer
{
    void Draw(nhe path, float width);

    void Draw(nhe path, pbg pen);
}

internal delegate void TypeHandler(object sender, System.Type type);

/// <summary>
/// An interface can only inherit interfaces, so PageNode is itself an interface here despite its
/// name.
/// </summary>
internal interface ICountedList : PageNode
{
    int GetCount();

    void Clear();

    void Compact();
}

internal interface IStyleSetter
{
    void Apply(IObjectFormatter formatter);

    void Remove(IObjectFormatter formatter);

    void Enable(IObjectFormatter formatter);

    void Disable(IObjectFormatter formatter);

    string GetFormat(int start, int length);
}

internal interface IDocumentCatalog : apw, IPdfElement, IDocumentItem, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfElement>>
{
    pgu GetCatalog();

    brm GetOutlines();

    IPageList GetNames();

    IPointHolder GetViewer();

    yur GetPageLabels();
}

internal interface IElementVisitor2
{
    void Visit(tea element);

    void Visit(skh element);

    void Visit(tzp element);

    void Visit(jnu element);

    void Visit(umi element);

    void Visit(ydq element);

    void Visit(joz element);
}

internal interface IPageNode : IDocumentNode2, qdf, IPdfElement, IDocumentItem
{
    IGlyphSource GetLayout2();

    adt GetResourceMap();

    IMarkupList GetContents();

    IMarkupList GetAnnotations();

    IMarkupList GetFormFields();

    cbr GetAction2();

    void SetAction(cbr action);

    IDocumentNode GetBehavior();

    void SetBehavior(IDocumentNode behavior);

    wmm GetMetadata();
}

internal interface IGraphicsFactory
{
    System.Drawing.RectangleF GetBounds(hrq shape);

    aqs CreateBrush(bie fill);

    nue DrawText(xt font, aqs brush, string text);
}

/// <summary>
/// Each setter returns the builder, so fill and stroke settings chain, for example
/// SetGrayFill(0.5).SetRgbStroke(1, 0, 0). Fill and stroke can each be set by brm color, IPageList
/// pattern, RGB, gray or CMYK components.
/// </summary>
internal interface IGraphicsStateBuilder : IGraphicsOperators
{
    IGraphicsStateBuilder SetFillColor(brm color);

    IGraphicsStateBuilder SetStrokeColor(brm color);

    IGraphicsStateBuilder SetFillPattern(IPageList pattern);

    IGraphicsStateBuilder SetStrokePattern(IPageList pattern);

    IGraphicsStateBuilder SetRgbFill(double red, double green, double blue);

    IGraphicsStateBuilder SetRgbStroke(double red, double green, double blue);

    IGraphicsStateBuilder SetGrayFill(double gray);

    IGraphicsStateBuilder SetGrayStroke(double gray);

    IGraphicsStateBuilder SetCmykFill(double cyan, double magenta, double yellow, double black);

    IGraphicsStateBuilder SetCmykStroke(double cyan, double magenta, double yellow, double black);
}

/// <summary>
/// Path calls (MoveTo, LineTo, CurveTo, AddRectangle, ClosePath) build up a shape consumed by Fill.
/// Save/Restore and BeginText/EndText come in pairs. Nothing in the signatures enforces these
/// pairings, so the implementer decides what an unmatched call does.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[spp((xhe)3)]
internal interface IGraphicsSurface : System.IDisposable
{
    jjy GetState();

    ifl GetClip();

    void Save();

    void Restore();

    void DrawImage(gtd image);

    void BeginText();

    void SetPageSize(System.Drawing.SizeF size);

    void EndText();

    bool IsRegionVisible(bie fill, System.Drawing.RectangleF bounds);

    void SetFill(bie fill);

    void ClosePath();

    void MoveTo(System.Drawing.PointF point);

    void LineTo(System.Drawing.PointF point);

    void AddRectangle(System.Drawing.RectangleF rectangle);

    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);

    void Fill();

    void SetFont(nli font);

    void SetPen(nli pen);

    void SetBrush(nli brush);

    void DrawString(string text, System.Drawing.PointF location);

    void DrawTextRun(string text, System.Drawing.PointF location);

    void DrawImageData(byte[] data, ror format, System.Drawing.RectangleF bounds);

    void EndFrame();
}

/// <summary>
/// Positions, lengths, lines and columns are int. SeekTo returns an int instead of void, and
/// ReadText takes a start and length.
/// </summary>
internal interface IStreamReader : System.IDisposable, INameProvider3
{
    int GetLength();

    int GetRemaining();

    int GetLine();

    int GetColumn();

    void Flush();

    int GetPosition();

    int SeekTo(int position);

    string ReadText(int start, int length);
}

internal interface INodeTree2
{
    bool HasChildren();

    zfw GetRoot();

    void SetRoot(zfw root);

    dkt GetDocument();

    ags GetAttributes();

    zfw GetFirstChild();

    zfw AppendChild(zfw child);

    void Build(nin builder, dkt document, zfw[] nodes);
}

internal enum SizeMode
{
    Unset = 0,

    Fixed = 1,

    Auto = 2
}

/// <summary>
/// TryGetValue takes value by ref, not out, so the callee need not assign it, and on a false result
/// the caller's prior value can remain.
/// </summary>
internal interface ICryptoService
{
    rst CreateSession();

    string Encode(byte[] data, txg options, string key);

    string Decode(byte[] data, txg options, string key);

    bool TryGetValue(string name, ref string value);

    void SetValue(string name, string value);

    string ComputeHash(System.IO.Stream stream, string algorithm);

    void WriteHash(System.IO.Stream stream, string algorithm);

    string FormatRange(int start, int length);

    string ComputeChecksum(System.IO.Stream stream, string algorithm);

    string GetSignature();
}

internal interface IGenericList<T0> : System.Collections.Generic.IEnumerable<T0>
{
    void Add(T0 item);

    T0 Take();
}

/// <summary>
/// The fuv strings match the CSSOM CSSMarginRule interface and its name and style attributes; both
/// properties are read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[fuv("CSSMarginRule")]
[spp((xhe)3)]
internal interface ICssMarginRule : mv
{
    [fuv("name")]
    string Name { get; }

    [fuv("style")]
    mch Style { get; }
}

internal abstract class MatrixMath
{
    /// <summary>
    /// Takes four points as separate floats and returns the four edges through out parameters, so a
    /// call needs no array or struct for its inputs or results.
    /// </summary>
    public abstract void ComputeBounds(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float left, out float top, out float right, out float bottom);

    public abstract System.Numerics.Vector4 Multiply(System.Numerics.Vector4 left, System.Numerics.Vector4 right);
}

/// <summary>
/// Every call returns the builder for chaining. SetMatrix takes the six affine components a through
/// f. ShowTextNamed and the ShowText form with a string font name have identical parameter lists,
/// so callers choose between them by name only. A null font argument in the five-argument ShowText
/// matches the gbt, string and IDocumentNode2 overloads at once, so it needs a cast to compile.
/// </summary>
internal interface ITextBuilder : IGraphicsOperators
{
    ITextBuilder BeginText();

    ITextBuilder EndText();

    ITextBuilder MoveTo(double x, double y);

    ITextBuilder SetTextPosition(double x, double y);

    ITextBuilder NewLine();

    ITextBuilder SetMatrix(double a, double b, double c, double d, double e, double f);

    ITextBuilder ShowText(string text, double x, double y, gbt font);

    ITextBuilder ShowText(string text, double x, double y);

    ITextBuilder ShowText(string text, double x, double y, gbt font, double fontSize);

    ITextBuilder ShowTextNamed(string text, double x, double y, string fontName, double fontSize);

    ITextBuilder ShowText(string text, double x, double y, string fontName, double fontSize);

    ITextBuilder ShowText(string text, double x, double y, IDocumentNode2 font, double fontSize);

    ITextBuilder SetCharSpacing(double value);

    ITextBuilder SetWordSpacing(double value);

    ITextBuilder SetHorizontalScaling(double value);

    ITextBuilder SetLeading(double value);

    ITextBuilder SetFont(string fontName, double fontSize);

    ITextBuilder SetRenderingMode(DraneZo.Text.TextRenderingMode mode);

    ITextBuilder SetRise(double value);
}

/// <summary>
/// Shared base of ITextBuilder and IGraphicsStateBuilder; its getters let a chain switch to another
/// builder mid-expression. SetClosed and AddOperators return uuy, the same type GetPathBuilder
/// returns.
/// </summary>
internal interface IGraphicsOperators
{
    uuy GetPathBuilder();

    ITextBuilder GetTextBuilder();

    uhk GetImageBuilder();

    IGraphicsStateBuilder GetColorBuilder();

    tfr GetFontBuilder();

    cqp GetStateBuilder();

    ull GetMatrixBuilder();

    ues GetShadingBuilder();

    uuy SetClosed(bool closed);

    uuy AddOperators(System.Collections.Generic.List<xpq> operators);
}

internal interface IActivatable
{
    bool GetIsActive();

    void SetIsActive(bool value);

    dpb GetTarget();

    void SetTarget(dpb target);

    object GetOwner();
}

[spp((xhe)2)]
internal interface IEncodedPayload
{
    byte[] GetPayload();

    byte[] GetSignature();

    bool IsSigned();

    zmj GetSettings();

    int GetFormatVersion();
}

/// <summary>
/// Values run 0 to 6 without gaps, and NormalVertical is the default for unassigned fields.
/// </summary>
internal enum VerticalAlignment
{
    NormalVertical = 0,

    Top = 1,

    Cap = 2,

    Half = 3,

    Base = 4,

    Bottom = 5,

    ContinuousVertical = 6
}

[spp((xhe)2)]
internal interface IStyleFactory
{
    dhm CreateStyle(string name, System.Drawing.Color color);
}

/// <summary>
/// A class rather than a struct, so passing it shares one set of eight mutable int fields instead
/// of copying them.
/// </summary>
internal sealed class SlotBuffer
{
    public int Slot1;

    public int Slot2;

    public int Slot3;

    public int Slot4;

    public int Slot5;

    public int Slot6;

    public int Slot7;

    public int Slot8;
}

internal enum ImageKind
{
    Default = 0,

    Picture = 1,

    Photo = 2,

    Graph = 3,

    Last = 4
}

/// <summary>
/// BinaryReader and BinaryWriter store no field names, so ReadFrom must read values in exactly the
/// order and types WriteTo wrote them, or later fields are misread.
/// </summary>
internal interface IBinarySerializable
{
    void ReadFrom(System.IO.BinaryReader reader);

    void WriteTo(System.IO.BinaryWriter writer);
}

internal interface IContentLoader
{
    mbu GetContent();

    void Load(string path);

    void Load(System.IO.Stream stream);
}

internal interface IHandler
{
    void Handle(object item);
}

/// <summary>
/// Key and Value are object, so value types stored here are boxed.
/// </summary>
internal sealed class KeyValueEntry
{
    public object Key;

    public object Value;

    public int Index;
}

/// <summary>
/// Listed from highest to lowest, but comparisons use the numbers, so Critical (4) compares greater
/// than Low (1). No member has value 0, so default(Priority) is unnamed.
/// </summary>
internal enum Priority
{
    Critical = 4,

    High = 3,

    Medium = 2,

    Low = 1,
}

internal abstract class ResourceContainer : kfp, jv, ukf, uwm
{
    public abstract DraneZo.Resources GetResources();
}

[System.Runtime.InteropServices.ComVisible(true)]
[cpd]
[rrg]
[spp((xhe)3)]
internal interface IViewSettings
{
    [fuv("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

/// <summary>
/// Insert takes the value before the index, the reverse of List&lt;T&gt;.Insert(index, item), so
/// calls ported from List must swap their arguments.
/// </summary>
internal interface IStringTable
{
    string GetLabel(int index);

    void Insert(string value, int index);

    void Add(string value);

    void Remove(int index);

    string this[int index] { get; set; }

    byte[] GetBytes();
}
