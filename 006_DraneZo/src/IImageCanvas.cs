/*
 * Disposable drawing surface that reports its size, scale, brush, pen and palette, and can clear,
 * blit from another canvas, fill areas, draw shapes and convert itself to a payload.
 */
using System;
using System.Drawing;

internal interface IImageCanvas : IDisposable
{
    int GetWidth();

    int GetHeight();

    float GetScaleX();

    float GetScaleY();

    Header2 GetBrush();

    Color[] GetPalette();

    ImageBytes GetPen();

    void Clear(Color color);

    void Blit(Rectangle destination, Rectangle source, IImageCanvas canvas);

    void FillArea(Rectangle area, ISessionScope scope);

    void DrawShape(rii shape);

    IBinaryPayload ToPayload(bool first, bool second);
}
