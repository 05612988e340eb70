/*
 * Declares a drawing surface that builds paths from rectangles, ellipses, arcs, curves and lines,
 * then fills, clips, hit-tests or paints them, and also draws images and text. Because it extends
 * IDisposable, whoever obtains one should dispose it once drawing ends. Shape coordinates are
 * double, while lines, clipping and hit tests take float.
 */
using System;
using System.Drawing;

[ComponentVersion(AttributeTarget.Internal)]
internal interface IGraphicsContext3 : IDisposable
{
    IStyleProperties GetState();

    void DrawRectangle(double x, double y, double width, double height, double radius);

    /// <summary>
    /// Same arguments as DrawRectangle, plus a filled flag.
    /// </summary>
    void DrawRectangleFilled(double x, double y, double width, double height, double radius, bool filled);

    void DrawEllipse(double x, double y, double radiusX, double radiusY, double rotation);

    void ClosePath();

    void DrawCurve(double x1, double y1, double x2, double y2, double x3, double y3);

    void DrawLine(float x1, float y1, float x2, float y2);

    void SetFillColor(IGraphicsState state);

    /// <summary>
    /// Each Space variant takes an extra IGraphicsSink ahead of its other arguments.
    /// </summary>
    void SetFillColorSpace(IGraphicsSink sink, IGraphicsState state);

    void Fill();

    void DrawImage(byte[] data, acx format, RectangleF bounds);

    void DrawArc(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    /// <summary>
    /// Adds a counterClockwise flag to the seven-argument arc.
    /// </summary>
    void DrawArc(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);

    void SetStrokeColor(IGraphicsState state);

    void SetStrokeColorSpace(IGraphicsSink sink, IGraphicsState state);

    void ClipRectangle(float x, float y, float width, float height);

    RectangleF GetClipBounds();

    /// <summary>
    /// Returns the same tuple type that ShowText accepts, so a measurement can be handed on with
    /// start and count selecting part of it.
    /// </summary>
    Tuple<int, int, rbi> MeasureText(float x, float y, float width, float height);

    bool IsPointInStroke(float x, float y, IGraphicsState state);

    bool IsPointInStrokeSpace(IGraphicsSink sink, float x, float y, IGraphicsState state);

    bool IsPointInPath(float x, float y);

    bool IsPointInPathSpace(IGraphicsSink sink, float x, float y);

    float GetStringWidth(string text);

    void ShowText(Tuple<int, int, rbi> measurement, int start, int count);

    void ClearRectangle(double x, double y, double width, double height);

    void SetTextBox(float x, float y, float width, float height);

    void BeginText();

    void EndText();

    void PaintShading();

    void PaintShadingSpace(IGraphicsSink sink);

    /// <summary>
    /// Takes only the four linear components m11, m12, m21 and m22, with no offset arguments.
    /// </summary>
    void TransformMatrix(float m11, float m12, float m21, float m22);
}
