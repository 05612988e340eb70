/*
 * Declares the contracts that the drawing, document, text-output and configuration code is written
 * against. Every type here is an interface, so nothing in this file holds state or runs logic.
 * Callers can rely on the signatures alone: parameter order, ref and out passing, nullable values
 * and return types. Several contracts are built from others. IWindowState combines four base
 * interfaces, IValueProvider2 extends IConfigReader, and both IDiagnosticSink and IFormattedSink
 * extend ITypeResolver.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Threading;

/// <summary>
/// Error has three overloads, so a caller can log a message, a message with its exception, or an
/// exception alone. Warning takes only a message.
/// </summary>
internal interface ILogger
{
    void Error(string message);

    void Error(string message, Exception exception);

    void Error(Exception exception);

    void Warning(string message);
}

internal interface IUploadService
{
    /// <summary>
    /// Items arrive as one array together with a canvas and a CancellationToken. The call returns
    /// nothing, so the caller gets no per-item status from it. The token lets the caller ask a long
    /// send to stop.
    /// </summary>
    void Send(RequestOptions options, UploadItem[] items, IGraphicsCanvas2 canvas, CancellationToken cancellationToken);
}

internal interface IBoundsNormalizer
{
    /// <summary>
    /// Location and size are passed by ref, so the caller's own variables may be overwritten. Read
    /// them again after the call instead of reusing earlier copies.
    /// </summary>
    bool Rotate(ref PointF location, ref SizeF size);
}

/// <summary>
/// Pairs a getter and setter for the transform with a getter and setter for a
/// System.Drawing.Drawing2D WrapMode. WrapMode decides how a pattern repeats past its bounds:
/// tiled, flipped or clamped.
/// </summary>
internal interface IPatternBrush : IControllerProvider
{
    TransformSource GetTransform();

    void SetTransform(TransformSource transform);

    WrapMode GetWrapMode();

    void SetWrapMode(WrapMode wrapMode);
}

internal interface ISceneWriter
{
    void DrawLine(Config from, Config to);

    void Select(Config config);

    void Connect(Config from, Config to, Document3 document, bool closed);

    void Draw(Config config, Document3 document);

    void Move(Config config);

    /// <summary>
    /// Returns an IDisposable, so the drawing calls that belong to one link can sit inside a using
    /// block. The returned object is the caller's to dispose.
    /// </summary>
    IDisposable BeginLink(ILinkPainter painter);
}

internal interface ITextSink
{
    void Append(string text);

    void AppendLine(string text);
}

/// <summary>
/// Readiness and closure are two separate queries, so all four true/false combinations are
/// expressible. Check both rather than treating one as the negation of the other.
/// </summary>
internal interface ISessionHost
{
    Session GetSession();

    SessionChannel GetChannel();

    bool IsReady();

    bool IsClosed();
}

/// <summary>
/// Layers and tags are handed out as IReadOnlyList, so a caller cannot add or remove entries
/// through the returned reference. Changes go through the matching setter as a whole list.
/// </summary>
internal interface IDocumentOptions
{
    IReadOnlyList<LayerInfo> GetLayers();

    void SetLayers(IReadOnlyList<LayerInfo> layers);

    IReadOnlyList<TagInfo> GetTags();

    void SetTags(IReadOnlyList<TagInfo> tags);
}

internal interface IMeasure : IUnit
{
    /// <summary>
    /// Validation is separate from Convert, so callers can test a value first. Convert itself has
    /// no way to report failure.
    /// </summary>
    bool IsValid(double value);

    double Convert(double value);
}

/// <summary>
/// The Apply overload is picked at compile time by argument type: a StyleRule, a StyleSheetEntry or
/// the nested StyleGroup.Entry.
/// </summary>
internal interface IStyleApplier2
{
    void Apply(StyleRule rule);

    void Apply(StyleSheetEntry entry);

    void Apply(StyleGroup.Entry entry);
}

internal interface IBlobProcessor
{
    /// <summary>
    /// Maps one byte array to another. The object[] arguments are untyped, so each implementation
    /// fixes what it expects in them and in what order.
    /// </summary>
    byte[] Process(byte[] data, object[] arguments);
}

internal interface INamedFilter
{
    string GetName();

    bool Matches(IContentNode node);
}

/// <summary>
/// Its members line up with PDF content-stream operators. A path is built with MoveTo and ClosePath
/// and then painted with Stroke or Fill. The line width is set before the path is stroked.
/// </summary>
internal interface IPdfContentWriter
{
    void MoveTo(float x, float y);

    void ClosePath();

    void CurveTo(float x, float y, float z);

    void Stroke();

    void Fill();

    void SetLineWidth(float width);

    void ShowText(FontInfo font, string text, float size, FontStyle style, PathData path, float spacing, string language);

    /// <summary>
    /// Differs from ShowText in its sixth argument: an actualText string where ShowText takes a
    /// float spacing. Both carry a language string.
    /// </summary>
    void ShowTextRun(FontInfo font, string text, float size, FontStyle style, PathData path, string actualText, string language);

    void DrawImage(float x, float y, ImageInfo image, string name);
}

internal interface IEncodingInfo
{
    string GetName();

    Encoding GetEncoding();
}

internal interface IBrushOptions
{
    BrushBase GetBrush();

    void SetBrush(BrushBase brush);

    /// <summary>
    /// Opacity and offset are float?, so null is a third value distinct from 0. Callers must handle
    /// null before doing arithmetic with the result.
    /// </summary>
    float? GetOpacity();

    void SetOpacity(float? opacity);

    float? GetOffset();

    void SetOffset(float? offset);
}

internal interface IStrokeInfo
{
    bool IsVisible();

    bool IsEnabled();

    IStyleMap GetPen();
}

/// <summary>
/// Extends IDisposable, so whoever owns the window state must dispose it. Width and height are
/// plain ints, while frame and bounds are Quantity values.
/// </summary>
internal interface IWindowState : IWindowBase, ITreeBuilder, IToggleSink, IDisposable
{
    int GetLevel();

    void SetLevel(int level);

    Quantity GetFrame();

    void SetFrame(Quantity frame);

    bool IsLocked();

    void SetLocked(bool locked);

    int GetWidth();

    void SetWidth(int width);

    int GetHeight();

    void SetHeight(int height);

    Quantity GetBounds();

    void SetBounds(Quantity bounds);
}

internal interface IMarginLayout : ILayoutItem
{
    /// <summary>
    /// Arguments run left, top, right, bottom. This is not the top-first order of CSS shorthand, so
    /// swapping them silently misplaces the content.
    /// </summary>
    void SetMargins(int left, int top, int right, int bottom);

    void SetPadding(int horizontal, int vertical, int spacing);
}

internal interface IScalable
{
    float GetScale();
}

internal interface IValueProvider2 : IConfigReader, IReadyNotifier2
{
    /// <summary>
    /// Although generic, Get&lt;T&gt; returns object, so the caller still has to cast the result.
    /// </summary>
    object Get<T>();

    bool IsEmpty();

    object GetDefault();
}

internal interface IBinaryProvider
{
    byte[] GetBytes();
}

/// <summary>
/// Report can take a start-to-end position range, a message with its exception, or a single
/// character with a message. Both trace methods take only a message.
/// </summary>
internal interface IDiagnosticSink : ITypeResolver
{
    void Report(object source, SourcePosition start, SourcePosition end);

    void Report(object source, string message, Exception exception);

    void Report(object source, char character, string message);

    void Trace2(object source, string message);

    void Trace(object source, string message);
}

internal interface IFontOptions
{
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}

internal interface IMeasurable<T>
{
    IDistanceMetric<T> GetSource();

    double Measure(MeasureInput<T> input);
}

internal interface IRegionMap
{
    void AddPoint(string name, PointF point);

    void AddRegion(int page, RectangleF region);

    /// <summary>
    /// Keyed by page number, with a List of rectangles per page, so several regions can be held for
    /// one page.
    /// </summary>
    IDictionary<int, List<RectangleF>> GetRegions();
}

internal interface IBufferStream : IDisposable
{
    void Write(byte[] data);

    void Write(ushort[] data);

    /// <summary>
    /// The number of bytes read comes back through the out parameter, not as a return value.
    /// </summary>
    void Read(byte[] buffer, out int count);

    void Flush();

    void Seek(int position);

    bool IsOpen();

    bool CanRead();
}

internal interface ITimer
{
    void Start();

    long GetDuration();

    IClock GetClock();
}

internal interface IIndexedProvider
{
    JoiningType GetJoiningType(int index);
}

/// <summary>
/// Every lookup goes by name plus index. The overloads differ in how a missing value is handled: a
/// required flag, a default value, or an array of allowed values. They also differ in whether
/// inherit and resolve flags are passed.
/// </summary>
internal interface IConfigReader
{
    object GetObject(string name, int index, bool required, bool inherit);

    double GetDouble(string name, int index, bool required);

    object GetObject(string name, int index, object defaultValue);

    double GetDouble(string name, int index, double defaultValue);

    double GetDouble(string name, int index, double defaultValue, bool inherit);

    object GetObject(string name, int index, object defaultValue, bool inherit);

    object GetObject(string name, int index, bool required, bool inherit, bool resolve);

    double GetDouble(string name, int index, bool required, bool inherit);

    object GetObject(string name, int index, object[] allowedValues);

    void Bind(IDescriptionWriter<string> writer);
}

/// <summary>
/// Inherits the framework IServiceProvider and IDisposable, so the scope must be disposed by
/// whoever created it.
/// </summary>
internal interface IServiceScope2 : IServiceProvider, IDisposable
{
    ScopeContainer GetContainer();
}

internal interface IFormattedSink : ITypeResolver
{
    void Emit(object value, IDimensions2 dimensions);

    /// <summary>
    /// Adds start and length to the first overload, so a sub-range of the value can be emitted.
    /// </summary>
    void Emit(object value, int start, int length, IDimensions2 dimensions);
}

/// <summary>
/// Begin and End are not tied to an IDisposable, so pairing them, including on exception paths, is
/// left to the caller.
/// </summary>
internal interface IScopeControl
{
    void Begin();

    void End();
}
