/*
 * Disposable, COM-visible drawing surface that receives page, element, transform and path
 * commands. It covers page setup, a Save and Restore pair, transform set and reset, element output
 * bracketed by BeginElement and EndElement, path building with move, line, curve, rectangle and
 * close calls, and path fill, stroke and clip with a brush. Text and image drawing and a final
 * Finish call complete the set.
 */
using System;
using System.Drawing;
namespace DraneZo
{
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface IDrawingContext : System.IDisposable
    {
        aec GetTransform();
        ViewOptions GetClipRegion();
        void Save();
        void Restore();
        void SetTransform(ElementInfo transform);
        void ResetTransform();
        void SetPageSize(SizeF size);
        void BeginPage();
        /// <summary>
        /// BeginElement takes the element and its bounds and returns a bool that callers can check.
        /// </summary>
        bool BeginElement(AttributeContext element, RectangleF bounds);
        void DrawElement(AttributeContext element);
        void EndElement();
        void MoveTo(PointF point);
        void LineTo(PointF point);
        void AddRectangle(RectangleF rectangle);
        void CurveTo(PointF control1, PointF control2, PointF end);
        void ClosePath();
        void FillPath(Brush2 brush);
        void StrokePath(Brush2 brush);
        void ClipPath(Brush2 brush);
        void DrawString(string text, PointF location);
        void DrawText(string text, PointF location);
        /// <summary>
        /// Images arrive as raw bytes plus a format reference and a destination rectangle.
        /// </summary>
        void DrawImage(byte[] data, ImageFormatRef format, RectangleF bounds);
        void Finish();
    }
}
