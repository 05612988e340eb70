/*
 * Declares internal contracts and one delegate, with no method bodies, so behavior lives entirely
 * in implementers. The drawing contracts are built on System.Drawing types: GraphicsTarget is a
 * small surface, while RenderContext is a wide one whose outline calls take LinePen and whose fill
 * calls take Brush. The remaining interfaces cover block processing (ICipherState wraps a
 * BlockCipher2), value formatting, binary field multiplication, integer position stores and
 * numeric accumulation. ParsedPair is the only class, holding two strings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

/// <summary>
/// Getters and setters are paired as same-named overloads. Being IDisposable, it can be used in a
/// using statement.
/// </summary>
internal interface GraphicsTarget : IDisposable
{
    float DpiX();
    float DpiY();
    GraphicsUnit PageUnit();
    void PageUnit(GraphicsUnit unit);
    float PageScale();
    void PageScale(float scale);
    SmoothingMode SmoothingMode();
    void SmoothingMode(SmoothingMode mode);
    TextRenderingHint TextRenderingHint();
    void TextRenderingHint(TextRenderingHint hint);
    Region Clip();
    void Clip(Region region);
    void SetClip(RectangleF rect, CombineMode mode);
    void SetClip(GraphicsPath path, CombineMode mode);
    Matrix Transform();
    void Transform(Matrix matrix);
    void TranslateTransform(float dx, float dy);
    void ScaleTransform(float sx, float sy);
    void MultiplyTransform(Matrix matrix);
    void Clear(Color color);
    void DrawLine(Pen pen, PointF start, PointF end);
    void DrawPath(Pen pen, GraphicsPath path);
    void FillPath(Brush brush, GraphicsPath path);
    void FillRectangle(Brush brush, Rectangle rect);
    void DrawImage(Image image, float x, float y, float width, float height);
    void DrawString(string text, Font font, Brush brush, PointF point, StringFormat format);
    /// <summary>
    /// GraphicsState has no public constructor, so the value passed to Restore must come from
    /// SaveState or from a Graphics.Save call.
    /// </summary>
    GraphicsState SaveState();
    void Restore(GraphicsState state);
    /// <summary>
    /// Handle returns an IntPtr, and ReleaseHdc takes one back in the same form.
    /// </summary>
    IntPtr Handle();
    void ReleaseHdc(IntPtr hdc);
}

/// <summary>
/// Extends BlockCipher2 and also exposes another BlockCipher2 through Inner.
/// </summary>
internal interface ICipherState : BlockCipher2
{
    BlockCipher2 Inner();
    bool IsOpen();
    void Flush();
}

[InterfaceOnly]
internal interface FormatEntry
{
    /// <summary>
    /// Each Convert overload adds one argument to the previous one: first a TypeCode, then
    /// FormatFlags. All of them return ConvertedValue.
    /// </summary>
    ConvertedValue Convert(FormatContext dateFormat, object cellValue);
    ConvertedValue Convert(FormatContext dateFormat, TypeCode cellValueType, object cellValue);
    ConvertedValue Convert(FormatContext dateFormat, TypeCode cellValueType, object cellValue, FormatFlags flags);
    FormatFlags Flags();
    Aspose.Cells.NumberCategoryType Category();
    FormatContext2 Locale();
    bool Supports(ChartFormat format);
}

internal interface ITextFormat
{
    int ComputeAdjustedLength(string text, bool flag);
    int ComputeRemainingLength(string text, char separator);
    int ComputeRepeatCount(string text, string pattern);
    bool IsOverLimit(string text);
    int ClampToLimit(char[] chars);
    bool IsLimitReached();
}

/// <summary>
/// Both fields are public and mutable, and they are null until assigned.
/// </summary>
internal sealed class ParsedPair
{
    public string First;
    public string Second;
}

internal interface BinaryField
{
    int Degree();
    int Length();
    /// <summary>
    /// Operands are ulong arrays addressed by offsets, with z and zOffset naming the destination.
    /// The second overload takes a single input, and MultiplyRepeated adds an int count.
    /// </summary>
    void Multiply(ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset);
    void Multiply(ulong[] x, int xOffset, ulong[] z, int zOffset);
    void MultiplyRepeated(ulong[] x, int xOffset, int count, ulong[] z, int zOffset);
}

internal interface ObjectBase
{
    [BoolFlag(true)]
    void LayoutChild(StyledNode node, DrawingElement element, ref SizeF size, ref RectangleF bounds, ObjectBase parent);
}

internal interface StyleLookupBase
{
    FunctionWrapper Locate(string name);
}

internal interface FactoryBase2
{
    EncryptionResult Handle(ByteBuffer9 buffer, RandomSource3 random);
}

internal interface IPathInfo
{
    PathKind Settings();
    string Title();
    string Author();
}

internal interface IBinaryCodec
{
    string AlgorithmName();
    void Init(bool forEncryption, CipherParameters parameters);
    /// <summary>
    /// Wrap and TransformBlock both take an input slice and return a byte array instead of writing
    /// into a caller buffer.
    /// </summary>
    byte[] Wrap(byte[] input, int offset, int length);
    byte[] TransformBlock(byte[] input, int offset, int length);
}

/// <summary>
/// Most members return bool and take row and column ints. GetValues returns object, which callers
/// must cast.
/// </summary>
internal interface ArrayWriterBase
{
    void AllocateRows(int count);
    bool BeginRow(int row, int column);
    bool SetValueFromExpression(int index, FormulaValue2 value);
    bool SetValueFromEngine(int row, int column, int value);
    bool FillRow(int row, int column);
    bool ClearFlag(int row, int column);
    bool FillRange(int row, int column, int count);
    object GetValues();
}

/// <summary>
/// Every lookup is keyed by int. The Find, Locate and Contains families come in whole,
/// start-bounded and start-and-end-bounded forms.
/// </summary>
internal interface CellStore
{
    int GetSize();
    int FindPosition(int value);
    int LocateIndex(int value);
    int FindPositionInRange(int value, int start);
    int FindPositionWithin(int value, int start, int end);
    bool ContainsValue(int value);
    int LocateIndexInRange(int value, int start);
    int GetValueAt(int index);
    int GetNextValue(int index);
    int FindBoundary(int value, bool forward);
    IPositionCursor GetSegment();
    IPositionCursor FindSegment(int start, int end, bool forward);
    IPositionCursor LocateSegment(int start, int end, bool forward);
    void RemoveRange(int start, int count);
    int GetCountInRange(int start, int end);
    int ExtractRange(int start, int end);
    int GetOffsetInRange(int start, int end);
    int CountRange(int start, int end);
    void InsertRange(int start, int count);
    void InsertSpan(int start, int count);
    void InsertAt(int index);
    int GetCapacity();
    void RemoveAt(int index);
    bool ContainsRange(int start, int end);
    void Configure(IItemCollection items);
}

internal interface ISheetIndex
{
    int Count();
    int GetValueAt(int index);
    IAttemptTracker Sheet();
    int[] Columns();
    bool IsHidden();
}

/// <summary>
/// Outline methods take LinePen and fill methods take Brush. Most drawing calls have overloads for
/// int and float geometry, and the interface extends IDisposable.
/// </summary>
internal interface RenderContext : IDisposable
{
    Aspose.Cells.Rendering.ImageOrPrintOptions GetPrintOptions();
    AbstractTextRenderer GetContext();
    ITextMeasurer ActiveSettings();
    void ActiveSettings(ITextMeasurer measurer);
    [BoolFlag(true)]
    void BeginPage();
    [BoolFlag(true)]
    Bitmap RenderBitmap();
    void Annotate(RectangleF rect, string text);
    void Clear(Color color);
    [BoolFlag(true)]
    void EndPage();
    void DrawArc(LinePen pen, Rectangle rect, float startAngle, float sweepAngle);
    void DrawArc(LinePen pen, RectangleF rect, float startAngle, float sweepAngle);
    void DrawArc(LinePen pen, int x, int y, int width, int height, int startAngle, int sweepAngle);
    void DrawArc(LinePen pen, float x, float y, float width, float height, float startAngle, float sweepAngle);
    void DrawBezier(LinePen pen, Point pt1, Point pt2, Point pt3, Point pt4);
    void DrawBezier(LinePen pen, PointF pt1, PointF pt2, PointF pt3, PointF pt4);
    void DrawBezier(LinePen pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
    void DrawBeziers(LinePen pen, Point[] points);
    void DrawBeziers(LinePen pen, PointF[] points);
    void DrawClosedCurve(LinePen pen, Point[] points);
    void DrawClosedCurve(LinePen pen, PointF[] points);
    void DrawClosedCurve(LinePen pen, Point[] points, float tension, FillMode fillMode);
    void DrawClosedCurve(LinePen pen, PointF[] points, float tension, FillMode fillMode);
    void DrawCurve(LinePen pen, Point[] points);
    void DrawCurve(LinePen pen, PointF[] points);
    void DrawCurve(LinePen pen, Point[] points, float tension);
    void DrawCurve(LinePen pen, PointF[] points, float tension);
    void DrawCurve(LinePen pen, PointF[] points, int offset, int numberOfSegments);
    void DrawCurve(LinePen pen, Point[] points, int offset, int numberOfSegments, float tension);
    void DrawCurve(LinePen pen, PointF[] points, int offset, int numberOfSegments, float tension);
    void DrawEllipse(LinePen pen, Rectangle rect);
    void DrawEllipse(LinePen pen, RectangleF rect);
    void DrawEllipse(LinePen pen, int x, int y, int width, int height);
    void DrawEllipse(LinePen pen, float x, float y, float width, float height);
    void DrawImage(Image image, Point point);
    void DrawImage(Image image, PointF point);
    void DrawImage(Image image, Rectangle rect);
    void DrawImage(Image image, RectangleF rect);
    void DrawImage(Image image, int x, int y);
    void DrawImage(Image image, float x, float y);
    void DrawImage(Image image, int x, int y, int width, int height);
    void DrawImage(Image image, float x, float y, float width, float height);
    void DrawImage(Image image, Rectangle destRect, float srcX, float srcY, float srcWidth, float srcHeight, GraphicsUnit srcUnit);
    void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit);
    void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit);
    void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit);
    void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, ImageAttributes attributes);
    void DrawLine(LinePen pen, Point start, Point end);
    void DrawLine(LinePen pen, PointF start, PointF end);
    void DrawLine(LinePen pen, int x1, int y1, int x2, int y2);
    void DrawLine(LinePen pen, float x1, float y1, float x2, float y2);
    void DrawLines(LinePen pen, Point[] points);
    void DrawLines(LinePen pen, PointF[] points);
    void DrawPath(LinePen pen, GraphicsPath path);
    void DrawPie(LinePen pen, Rectangle rect, float startAngle, float sweepAngle);
    void DrawPie(LinePen pen, RectangleF rect, float startAngle, float sweepAngle);
    void DrawPie(LinePen pen, int x, int y, int width, int height, int startAngle, int sweepAngle);
    void DrawPie(LinePen pen, float x, float y, float width, float height, float startAngle, float sweepAngle);
    void DrawPolygon(LinePen pen, Point[] points);
    void DrawPolygon(LinePen pen, PointF[] points);
    void DrawRectangle(LinePen pen, Rectangle rect);
    void DrawRectangle(LinePen pen, int x, int y, int width, int height);
    void DrawRectangle(LinePen pen, float x, float y, float width, float height);
    void DrawRectangles(LinePen pen, Rectangle[] rects);
    void DrawRectangles(LinePen pen, RectangleF[] rects);
    void DrawString(string text, Font font, Brush brush, PointF point);
    void DrawString(string text, Font font, Brush brush, RectangleF layoutRect);
    void DrawString(string text, Font font, Brush brush, Rectangle layoutRect);
    void DrawString(string text, Font font, Brush brush, PointF point, StringFormat format);
    void DrawString(string text, Font font, Brush brush, RectangleF layoutRect, StringFormat format);
    void DrawString(string text, Font font, Brush brush, Rectangle layoutRect, StringFormat format);
    void DrawString(string text, Font font, Brush brush, float x, float y);
    void DrawString(string text, Font font, Brush brush, float x, float y, StringFormat format);
    void ExcludeClip(Rectangle rect);
    void ExcludeClip(Region region);
    void FillClosedCurve(Brush brush, Point[] points);
    void FillClosedCurve(Brush brush, PointF[] points);
    void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode);
    void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode);
    void FillClosedCurve(Brush brush, Point[] points, FillMode fillMode, float tension);
    void FillClosedCurve(Brush brush, PointF[] points, FillMode fillMode, float tension);
    void FillEllipse(Brush brush, Rectangle rect);
    void FillEllipse(Brush brush, RectangleF rect);
    void FillEllipse(Brush brush, int x, int y, int width, int height);
    void FillEllipse(Brush brush, float x, float y, float width, float height);
    void FillPath(Brush brush, GraphicsPath path);
    void FillPie(Brush brush, Rectangle rect, float startAngle, float sweepAngle);
    void FillPie(Brush brush, int x, int y, int width, int height, int startAngle, int sweepAngle);
    void FillPie(Brush brush, float x, float y, float width, float height, float startAngle, float sweepAngle);
    void FillPolygon(Brush brush, Point[] points);
    void FillPolygon(Brush brush, PointF[] points);
    void FillPolygon(Brush brush, Point[] points, FillMode fillMode);
    void FillPolygon(Brush brush, PointF[] points, FillMode fillMode);
    void FillRectangle(Brush brush, Rectangle rect);
    void FillRectangle(Brush brush, RectangleF rect);
    void FillRectangle(Brush brush, int x, int y, int width, int height);
    void FillRectangle(Brush brush, float x, float y, float width, float height);
    void FillRectangles(Brush brush, Rectangle[] rects);
    void FillRectangles(Brush brush, RectangleF[] rects);
    void FillRegion(Brush brush, Region region);
    void ResetState();
    void Flush(FlushIntention intention);
    Color GetNearestColor(Color color);
    void IntersectClip(Rectangle rect);
    void IntersectClip(RectangleF rect);
    void IntersectClip(Region region);
    bool IsVisible(Point point);
    bool IsVisible(PointF point);
    bool IsVisible(Rectangle rect);
    bool IsVisible(RectangleF rect);
    bool IsVisible(int x, int y);
    bool IsVisible(float x, float y);
    bool IsVisible(int x, int y, int width, int height);
    bool IsVisible(float x, float y, float width, float height);
    /// <summary>
    /// Returns one Region for each range defined by the StringFormat, in the System.Drawing manner.
    /// </summary>
    Region[] MeasureCharacterRanges2(string text, Font font, RectangleF layoutRect, StringFormat format);
    /// <summary>
    /// The measuring methods carry numeric suffixes, so each shape has its own name instead of
    /// sharing one overloaded name.
    /// </summary>
    SizeF MeasureString8(string text, Font font);
    SizeF MeasureString7(string text, Font font, SizeF layoutArea);
    SizeF MeasureString6(string text, Font font, int width);
    SizeF MeasureString5(string text, Font font, PointF origin, StringFormat format);
    SizeF MeasureString4(string text, Font font, SizeF layoutArea, StringFormat format);
    SizeF MeasureString3(string text, Font font, int width, StringFormat format);
    /// <summary>
    /// charactersFitted and linesFilled are out parameters, so every implementation must assign
    /// both before returning.
    /// </summary>
    SizeF MeasureString2(string text, Font font, SizeF layoutArea, StringFormat format, out int charactersFitted, out int linesFilled);
    void MultiplyTransform(Matrix matrix);
    void MultiplyTransform(Matrix matrix, MatrixOrder order);
    void Reset();
    /// <summary>
    /// Besides this parameterless Restore, RestoreState takes a GraphicsState of the kind that Save
    /// returns.
    /// </summary>
    void Restore();
    void RestoreState(GraphicsState state);
    void RotateTransform(float angle);
    void RotateTransform(float angle, MatrixOrder order);
    GraphicsState Save();
    void ScaleTransform(float sx, float sy);
    void ScaleTransform(float sx, float sy, MatrixOrder order);
    void SetClip(GraphicsPath path);
    /// <summary>
    /// One overload takes another RenderContext as the clip source.
    /// </summary>
    void SetClip(RenderContext context);
    void SetClip(Rectangle rect);
    void SetClip(RectangleF rect);
    void SetClip(GraphicsPath path, CombineMode mode);
    void SetClip(RenderContext context, CombineMode mode);
    void SetClip(Rectangle rect, CombineMode mode);
    void SetClip(RectangleF rect, CombineMode mode);
    void SetClip(Region region, CombineMode mode);
    void TranslateClip(int dx, int dy);
    void TranslateClip(float dx, float dy);
    void TranslateTransform(float dx, float dy);
    void TranslateTransform(float dx, float dy, MatrixOrder order);
    /// <summary>
    /// Some getters and setters differ in name: Unit and PageUnit, Origin and RenderingOrigin,
    /// Smoothing and SmoothingMode, TextHint and TextRenderingHint, Quality and CompositingQuality.
    /// </summary>
    Region Clip();
    void Clip(Region region);
    RectangleF Bounds();
    float OffsetX();
    float OffsetY();
    bool IsVisible();
    bool IsEmpty();
    GraphicsUnit Unit();
    void PageUnit(GraphicsUnit unit);
    float PageScale();
    void PageScale(float scale);
    Point Origin();
    void RenderingOrigin(Point origin);
    SmoothingMode Smoothing();
    void SmoothingMode(SmoothingMode mode);
    TextRenderingHint TextHint();
    void TextRenderingHint(TextRenderingHint hint);
    /// <summary>
    /// Unlike the plain setters, these take an extra bool alongside the mode.
    /// </summary>
    void ApplySmoothing(SmoothingMode mode, bool force);
    void ApplyTextHinting(TextRenderingHint hint, bool force);
    Matrix Transform();
    void Transform(Matrix matrix);
    RectangleF ClipBounds();
    CompositingQuality Quality();
    void CompositingQuality(CompositingQuality quality);
    int SaveCount();
    /// <summary>
    /// TextContrast has a setter here but no matching getter.
    /// </summary>
    void TextContrast(int contrast);
}

internal interface INumericAccumulator
{
    long[] Values();
    long[] Digits();
    int[] Indices();
    long[] Bytes();
    object Low();
    object Mid();
    object High();
    long[] Carry();
    object Result();
    /// <summary>
    /// Add accepts decimal or long, each optionally with a bool. Decimal and Long read a total back
    /// in those two types.
    /// </summary>
    void Add(decimal value);
    void Add(long value);
    void Add(long value, bool flag);
    void Add(decimal value, bool flag);
    decimal Decimal();
    long Long();
}

internal interface CellLink
{
    byte[] ReadBytes(int count);
}

internal interface CipherBase2
{
    Content CreateEncoder();
}

/// <summary>
/// CertificateSource.GetProcessor returns this type, which turns an input slice into a new byte
/// array.
/// </summary>
internal interface CipherProcessor
{
    byte[] Transform(byte[] input, int offset, int length);
}

internal interface IPackageReader
{
    ProtectionInfo Header();
    byte[] Payload();
    void Reset();
    bool IsComplete();
}

internal interface ReadOptions
{
    int Count();
    byte[] Data();
    /// <summary>
    /// Size is a long while Count is an int.
    /// </summary>
    long Size();
}

/// <summary>
/// A delegate type that takes one CallbackArgs and returns nothing. Invoking a null instance throws
/// NullReferenceException, and combined instances call every target in order.
/// </summary>
internal delegate void CallbackHandler(CallbackArgs args);
