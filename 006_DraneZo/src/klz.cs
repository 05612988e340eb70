/*
 * Declares contracts for reading positioned streams, providing fonts, visiting documents, writing
 * cells and objects, holding graphics state, running message threads, and describing color spaces.
 * It also declares two abstract base classes and a plain ColumnBounds record of eight ints.
 * IVisitorHost.Accept takes an IVisitor2, so a host passes itself to a visitor through that
 * interface. Most interfaces expose getter and setter pairs or overloads that differ by one
 * optional argument. None of them fixes a call order or shared state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Positions, lengths and counts are all int, so a reader addressed through this contract cannot
/// point past int.MaxValue. Flush comes with and without a count.
/// </summary>
internal interface IStreamReader
{
    void Reset();
    int ReadAt(int position);
    int GetPosition();
    int GetLength();
    void Flush(int count);
    void Flush();
    void Seek(int position);
    void SetLimit(int limit);
    int ReadCount();
    string ReadString();
}

/// <summary>
/// ComputeScale turns a width and height into a double, and Render takes an index and a double
/// scale for a RenderTarget.
/// </summary>
internal abstract class ShapeRenderer
{
    public abstract double ComputeScale(double width, double height);
    public abstract void Render(RenderTarget target, int index, double scale);
}

internal interface IValueFormatter
{
    string Format(object value);
    StyleInfo GetStyle();
}

internal interface IFontProvider
{
    string EncodeText(string text);
    byte[] LoadFontData(string fontName);
    /// <summary>
    /// ReadFontFile is the only member marked HostOnly(true). The other members take names or text,
    /// not file paths.
    /// </summary>
    [HostOnly(true)]
    byte[] ReadFontFile(string path);
    FontInstance CreateFont(string familyName, float size, FontStyle style);
}

internal interface IVisitorHost
{
    void Accept(IVisitor2 visitor);
}

/// <summary>
/// ApplyStyle is overloaded by node type, ModuleNode or StyleNode, and AddItem and RemoveItem both
/// take an Item.
/// </summary>
internal interface IVisitor2
{
    string GetTitle();
    void Save(Stream stream);
    void Close();
    DocumentInfo GetInfo();
    void SetBorder(FontContext context);
    bool IsOpen();
    void SetCulture(CultureInfo culture);
    void SetFormat(INamedCounter counter);
    void AddItem(Item item);
    void ApplyStyle(ModuleNode node);
    void ApplyStyle(StyleNode node);
    void RemoveItem(Item item);
}

internal interface ITransformable
{
    IByteCursor GetCursor();
    float GetRotation();
    void SetRotation(float angle);
    void Translate(IPathRenderer renderer, float offsetX, float offsetY);
}

internal interface IElementBinder
{
    void BindValue(IReadyState state, Type type, TypeFactory factory);
    void BindTarget(IRegistrar registrar, BindingTarget target);
}

internal interface ICellWriter : LogBase
{
    /// <summary>
    /// WriteCellAt adds explicit row and column ints to what WriteCell takes. Both require an
    /// IVersionInfo.
    /// </summary>
    void WriteCell(object value, IVersionInfo version);
    void WriteCellAt(object value, int row, int column, IVersionInfo version);
}

internal interface IResettable2
{
    void Reset();
}

internal interface IGlyphMetrics
{
    GlyphSize MeasureGlyph(float size);
}

/// <summary>
/// IndexOf and CountOf each accept either one CharKey or a whole Dictionary&lt;CharKey, object&gt;.
/// ToDictionary keys by string, while ToKeyedMap keys by CharKey.
/// </summary>
internal interface IPropertyMap2
{
    int GetFlags();
    char GetFirstChar();
    char GetLastChar();
    char GetDefaultChar();
    int IndexOf(CharKey key);
    int IndexOf(Dictionary<CharKey, object> map);
    int GetSize();
    int CountOf(CharKey key);
    int CountOf(Dictionary<CharKey, object> map);
    char GetMinChar();
    char GetMaxChar();
    int GetCapacity();
    int GetOffset();
    void SetName(string name);
    Dictionary<string, object> ToDictionary();
    IDictionary<CharKey, object> ToKeyedMap();
    char GetCharAt(int index);
    int GetIndex();
}

/// <summary>
/// There are two indexers. An int argument such as buffer[5] binds to the int one, and buffer[5L]
/// binds to the long one. CopyFrom can read a whole stream or a range given by offset and length,
/// and ReadInto returns an int for the same kind of range.
/// </summary>
internal interface IByteBuffer : IBuffer
{
    byte this[int index]
    {
        get;
        set;
    }

    byte this[long index]
    {
        get;
        set;
    }

    void CopyFrom(Stream stream);
    void CopyFrom(Stream stream, long offset, long length);
    int ReadInto(Stream stream, long offset, long length);
}

internal interface IByteSource : IByteSourceBase, IDisposable
{
    int[] GetIndices();
}

/// <summary>
/// Modes and styles (fill, stroke, dash, cap, alignment, blend) are passed as raw ints.
/// GetBlendMode has no matching setter. SetGradient takes a kind plus two points given as four
/// floats.
/// </summary>
internal interface IGraphicsState
{
    void SetClip(IGraphicsState2 clip);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void Stroke();
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetOpacity();
    void SetOpacity(float opacity);
    int GetBlendMode();
    void SetGradient(int kind, float x1, float y1, float x2, float y2);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetScaleX();
    void SetScaleX(float scale);
    float GetScaleY();
    void SetScaleY(float scale);
    int GetFillMode();
    void SetFillMode(int mode);
    int GetStrokeMode();
    void SetStrokeMode(int mode);
    int GetDashStyle();
    void SetDashStyle(int style);
    int GetCapStyle();
    void SetCapStyle(int style);
    float GetFontSize();
    void SetFontSize(float size);
    void SetAlignment(int alignment);
    PointF GetShadowOffset();
    void SetShadowOffset(PointF offset);
    PointF GetTranslation();
    void SetTranslation(PointF translation);
    PointF GetAnchor();
    void SetAnchor(PointF anchor);
    IGraphicsState2 GetClip();
    void ApplyClip(IGraphicsState2 clip);
    bool TryApply(Shape2 shape, bool force);
    FillPattern GetPattern();
    void SetPattern(FillPattern pattern);
}

internal interface IEventDispatcher
{
    void AddHandler(Action<object> handler);
    void RemoveHandler(Action<object> handler);
}

internal interface IDisposalState
{
    bool IsDisposed();
}

internal interface IThreadRunner
{
    /// <summary>
    /// Each CancellationToken is nullable, so callers may pass null instead of
    /// CancellationToken.None. CancelRunAsync takes no run id, unlike WaitForRunAsync.
    /// </summary>
    Task<string> CreateRunAsync(List<DraneZo.AI.ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken);
    Task WaitForRunAsync(string runId, CancellationToken? cancellationToken);
    Task CancelRunAsync(CancellationToken? cancellationToken);
}

internal interface IColorSpace
{
    string GetName();
    string GetAlternateName();
    string GetFamilyName();
    string GetProfileName();
    string GetTypeName();
    ICharCollection GetComponents();
    BaseColorSpace GetBaseSpace();
    int GetComponentCount();
    LookupTable GetLookup();
    Extent GetRange();
    int GetWidth();
    int GetHeight();
    int GetDepth();
    int GetRowCount();
    int GetColumnCount();
    int GetBitsPerSample();
    int GetStride();
    int GetPixelCount();
    int GetLineCount();
    int GetPageCount();
    int GetTableCount();
    int GetSpacing();
    int GetPadding();
    int GetMargin();
    int GetIndent();
    int GetLevel();
    float GetScale();
    bool IsVisible();
    bool IsLocked();
    bool IsEmbedded();
    IStreamSource2 GetFilter();
    bool IsCompressed();
    byte[] GetData();
    short GetWeight();
    short GetStretch();
    short GetStyleValue();
    /// <summary>
    /// The measuring methods take the size as a float. MeasureTextRange limits the text by start
    /// and length.
    /// </summary>
    float MeasureText(string text, float size);
    float MeasureTextRange(string text, int start, int length, float size);
    float MeasureChar(char character, float size);
    float ScaleIndex(int index, float size);
    float Interpolate(float start, float end);
    bool IsKnownName(string name);
    /// <summary>
    /// CreateBorder has one overload with both inner and outer flags and one with inner only.
    /// </summary>
    Border CreateBorder(bool inner, bool outer);
    Border CreateBorder(bool inner);
    IStrokeStyle GetEntry(int index);
}

internal interface IAnnotationSet
{
    bool IsEmpty();
    void SetVisible(IPdfPage page, bool visible);
    void Clear();
    /// <summary>
    /// Annotations are keyed by int, and IsModified and SetModified expose a changed flag separate
    /// from the collection.
    /// </summary>
    Dictionary<int, Annotation> GetAnnotations();
    bool IsModified();
    void SetModified(bool modified);
}

internal interface IPageContent
{
    IList<IDocumentNode> GetElements();
    ColorSpaceKind GetResources();
}

/// <summary>
/// Collapse, Expand, Normalize and Trim each return an IDocumentRange, so they can be chained. The
/// type also brings in ICloneable and IDisposable.
/// </summary>
internal interface IDocumentRange : IRange, ICloneable, IDisposable
{
    bool IsReadOnly();
    bool IsValid();
    IDocumentRange Collapse();
    IDocumentRange Expand();
    IDocumentRange Normalize();
    IDocumentRange Trim();
}

internal interface IMessageSink
{
    void Write(string message);
}

internal interface IObjectWriter
{
    /// <summary>
    /// WriteTo targets either a TextWriter or an IRegistrar, each with an optional Type argument.
    /// Format returns the text as a string instead of writing it.
    /// </summary>
    void WriteTo(TextWriter writer, object value);
    string Format(object value);
    void WriteTo(TextWriter writer, object value, Type type);
    void WriteTo(IRegistrar registrar, object value);
    void WriteTo(IRegistrar registrar, object value, Type type);
}

/// <summary>
/// Eight public int fields that all default to 0. Nothing here checks that a start is at or below
/// its end or that a padding is non-negative.
/// </summary>
internal sealed class ColumnBounds
{
    public int ColumnStart;
    public int ColumnEnd;
    public int RowStart;
    public int RowEnd;
    public int PaddingLeft;
    public int PaddingRight;
    public int PaddingTop;
    public int PaddingBottom;
}

internal interface IPosition
{
    int GetX();
    int GetY();
}

internal interface IFormatter
{
    string Format(object value, FormatProvider provider);
}

internal interface IDiffRenderer
{
    void Render(List<DraneZo.Comparison.Diff.DiffOperation> operations);
}

[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Level1)]
internal interface ICanvasContext
{
    /// <summary>
    /// Line width, miter limit and dash offset are doubles, while cap, join, font and the two text
    /// settings are strings. Each carries the camelCase name given in its SvgElement attribute.
    /// </summary>
    [SvgElement("lineWidth")]
    double LineWidth
    {
        get;
        set;
    }

    [SvgElement("lineCap")]
    string LineCap
    {
        get;
        set;
    }

    [SvgElement("lineJoin")]
    string LineJoin
    {
        get;
        set;
    }

    [SvgElement("miterLimit")]
    double MiterLimit
    {
        get;
        set;
    }

    /// <summary>
    /// The dash pattern is set and read as a double array, not as a property.
    /// </summary>
    [SvgElement("setLineDash")]
    void SetLineDash(double[] segments);

    [SvgElement("getLineDash")]
    double[] GetLineDash();

    [SvgElement("lineDashOffset")]
    double LineDashOffset
    {
        get;
        set;
    }

    [SvgElement("font")]
    string Font
    {
        get;
        set;
    }

    [SvgElement("textAlign")]
    string TextAlign
    {
        get;
        set;
    }

    [SvgElement("textBaseline")]
    string TextBaseline
    {
        get;
        set;
    }
}

/// <summary>
/// Its members match ITextSink, but it is a separate type, so an ITextSink cannot be passed where
/// an ITextWriter2 is required unless a class implements both.
/// </summary>
internal interface ITextWriter2
{
    void WriteLine(string text);
    void WriteText(string text);
}

internal abstract class RenderStep
{
    /// <summary>
    /// Execute takes a DocumentContext and returns a bool result to its caller.
    /// </summary>
    public abstract bool Execute(DocumentContext context);
}

internal interface IPageVisitor
{
    void Visit(PageNode page);
}
