/*
 * Declares a disposable, COM-visible drawing surface with a state, a current path and Save and
 * Restore. Paths are built between BeginPath and EndPath with MoveTo, LineTo, CurveTo and
 * ClosePath, then stroked, filled or used as a clip through the ShapeData calls. Text, rectangles
 * and raw image bytes with ImageInfo are drawn directly.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IGraphicsSurface : System.IDisposable
{
    dyn GetState();
    oqp GetPath();
    void BeginPath();
    void EndPath();
    void SetClip(DrawCommand command);
    void Save();
    void SetSize(System.Drawing.SizeF size);
    void Restore();
    bool IntersectsWith(ColorSpaceInput input, System.Drawing.RectangleF bounds);
    void ClipTo(ColorSpaceInput input);
    void Clear();
    void MoveTo(System.Drawing.PointF point);
    void LineTo(System.Drawing.PointF point);
    void FillRect(System.Drawing.RectangleF bounds);
    /// <summary>
    /// Two control points come before the end point, in the usual cubic Bézier order.
    /// </summary>
    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
    void ClosePath();
    void StrokePath(ShapeData shape);
    void FillPath(ShapeData shape);
    void ClipPath(ShapeData shape);
    void DrawString(string text, System.Drawing.PointF location);
    void DrawText(string text, System.Drawing.PointF location);
    void DrawImage(byte[] data, ImageInfo info, System.Drawing.RectangleF bounds);
    void Finish();
}
