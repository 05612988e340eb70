/*
 * Disposable resource carrying a location point and a drawing context that GetFont returns.
 */
using System;
using System.Drawing;

internal interface IPositioned : IStyleBuffer, IStateHolder2, ITypedResource, IDisposable
{
    IDrawingContext2 GetFont();

    void SetFont(IDrawingContext2 font);

    PointF GetLocation();

    void SetLocation(PointF location);
}
