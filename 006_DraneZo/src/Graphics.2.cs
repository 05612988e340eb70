/*
 * Contracts for drawing: a painter for text, images and connectors with state save and restore,
 * and readers for path geometry, line style and matrix values. Further contracts cover bounds
 * edges, a disposable bitmap surface, a cloneable and disposable graphics state built from getter
 * and setter pairs, and a builder for path outlines. HandleEntry bundles a GraphicsState with a
 * weight and an offset, and point and rectangle types come from System.Drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsPainter
{
    void DrawText(string text, PaintBrush brush, PointF location, float size);
    void DrawConnector(string name, IDisposableHandle start, IDisposableHandle end);
    void DrawImage(byte[] data, PixelFormatInfo format, RectangleF bounds, ImageDrawOptions options);
    void SetClip(ClipRegion region);
    void Save();
    void Transform(LockTarget target);
    void Restore();
    void Fill(PaintBrush brush);
}

/// <summary>
/// Most accessors take an int index into the segments. GetSubPath takes a start and a count, and
/// GetDistance takes two indices.
/// </summary>
internal interface IPathGeometry
{
    PointF GetOrigin();
    float[] GetDashPattern();
    PathSegment GetSegment(int index);
    GraphicsPath GetPath(int index);
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    GraphicsPath GetOutline();
    PointF GetStartPoint();
    PointF GetEndPoint();
    void SetStartPoint(PointF point);
    void Offset(float dx, float dy, bool relative);
    bool IsSegmentClosed(int index);
    PathStyle GetStyle();
    float GetWidth(int index);
    GraphicsPath GetSubPath(int start, int count);
    int GetLength(int index);
    int GetTotalCount();
    int GetDistance(int from, int to);
}

internal interface ILineStyle
{
    void SetMiterLimit(double limit);
    void SetLineWidth(double width);
    void SetClosed(bool closed);
    IndexedItem GetDashStyle();
}

internal interface IMatrixTransform
{
    TransformMatrix GetMatrix();
    double GetScaleX();
    void SetScaleX(double value);
    double GetScaleY();
    TranslationVector GetTranslation();
    IPointProvider GetOrigin();
    double GetSkew();
    void SetSkew(double value);
    /// <summary>
    /// Declaring ToString here adds no real duty, since every class already inherits a public
    /// ToString from object that satisfies it.
    /// </summary>
    string ToString();
}

internal interface IBoundsProvider2
{
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
}

/// <summary>
/// Extends IDisposable, so whoever holds a surface is responsible for disposing it, typically with
/// a using block.
/// </summary>
internal interface IBitmapSurface : IDisposable
{
    int GetWidth();
    int GetHeight();
    float GetDpiX();
    float GetDpiY();
    PaletteData GetPalette();
    Color[] GetColorTable();
    PixelFormatInfo GetPixelFormat();
    void Clear(Color color);
    void Blit(Rectangle source, Rectangle destination, IBitmapSurface target);
    void DrawRectangle(Rectangle rectangle, IDisposableHandle pen);
    void ApplyFilter(ImageFilter filter);
    ISecurityToken CreateTransform(bool flipX, bool flipY);
}

/// <summary>
/// Besides its own getter and setter pairs, it inherits ICloneable and IDisposable, so a state can
/// be copied with Clone and must be disposed by its holder.
/// </summary>
internal interface IGraphicsState4 : ICursor2, IPositionedObject, ICloneable, IDisposable
{
    IMatrixTransform2 GetBrush();
    PenInfo GetPen();
    void SetPen(PenInfo pen);
    BlendMode GetTransform();
    void SetTransform(BlendMode transform);
    double GetOpacity();
    void SetOpacity(double opacity);
    LineCapCode GetFill();
    void SetFill(LineCapCode fill);
    LineJoinCode GetStroke();
    void SetStroke(LineJoinCode stroke);
    float[] GetDashArray();
    void SetDashArray(float[] dashArray);
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    float GetSmoothness();
    void SetSmoothness(float smoothness);
    IAnnotationHost GetBlendMode();
    void SetBlendMode(IAnnotationHost blendMode);
    IGraphicsContext7 GetFont();
    void SetFont(IGraphicsContext7 font);
    IByteCursor GetCharSpacing();
    void SetCharSpacing(IByteCursor spacing);
    IByteCursor GetWordSpacing();
    void SetWordSpacing(IByteCursor spacing);
    ColorSpace GetHorizontalScale();
    void SetHorizontalScale(ColorSpace scale);
    ColorSpace GetVerticalScale();
    void SetVerticalScale(ColorSpace scale);
    IResettable GetRenderMode();
    void SetRenderMode(IResettable mode);
    bool IsClipped();
    void SetClipped(bool clipped);
    void ResetState();
}

/// <summary>
/// QuadTo takes one control point and CubicTo takes two, each followed by the end point, matching
/// quadratic and cubic Bezier segments.
/// </summary>
internal interface IPathBuilder5
{
    void ClosePath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void QuadTo(PointF control, PointF end);
    void CubicTo(PointF control1, PointF control2, PointF end);
}

/// <summary>
/// Value type, so assigning or storing an entry copies all three fields, and changing a copy leaves
/// the original unchanged.
/// </summary>
internal struct HandleEntry
{
    internal GraphicsState State;
    internal float Weight;
    internal int Offset;
}
