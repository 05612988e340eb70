/*
 * Disposable, COM-visible colour style with get and set pairs for a brush state and for a tile
 * mode named Pen.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level3)]
interface IShapeStyle : IColorBase, IDisposable {
    IGraphicsState4 GetBrush();

    void SetBrush(IGraphicsState4 brush);

    TileMode GetPen();

    void SetPen(TileMode pen);
}
