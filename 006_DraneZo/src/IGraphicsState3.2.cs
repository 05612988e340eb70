/*
 * Disposable graphics state holding a replaceable text state and a floating-point current
 * position, each with a getter and a setter.
 */
using System.Drawing;
using System;

internal interface IGraphicsState3 : IModelBuffer, IDocumentSession2, ITypedObject, System.IDisposable
{
    IDrawingContext3 GetTextState();
    void SetTextState(IDrawingContext3 state);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
}
