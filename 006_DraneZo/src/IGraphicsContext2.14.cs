/*
 * COM-visible, disposable drawing surface contract. It covers state and transform access, Save and
 * Restore, clip setup and clearing, page size, and path building with MoveTo, LineTo, CurveTo,
 * AddRect and ClosePath. It also selects general, stroke and fill brushes and draws text, strings
 * and encoded image bytes into a rectangle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Full)]
internal interface IGraphicsContext2 : IDisposable
{
    djb GetState();
    Layer GetTransform();

    void Save();

    void Restore();

    void Transform(ElementSpec matrix);

    void ResetClip();

    void SetPageSize(SizeF newSize);

    void ClearClip();

    bool Clip(DomElement clip, RectangleF rectangleF);

    void DrawPath(DomElement clip);

    void EndLayer();

    void MoveTo(PointF point);

    void LineTo(PointF point);

    void AddRect(RectangleF rectangle);

    void CurveTo(PointF point1, PointF point2, PointF point3);

    void ClosePath();

    void SetBrush(FillMode brush);

    void SetStrokeBrush(FillMode brush);

    void SetFillBrush(FillMode brush);

    void DrawText(string str, PointF point);

    void DrawString(string str, PointF point);

    void DrawImage(byte[] imageByte, xmb format, RectangleF rect);

    /// <summary>
    /// The new modifier hides IDisposable.Dispose on this interface; one public Dispose in an
    /// implementing class satisfies both.
    /// </summary>
    new void Dispose();
}
