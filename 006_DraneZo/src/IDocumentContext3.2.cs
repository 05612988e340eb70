/*
 * Disposable drawing context whose size sink and PointF origin can be read and replaced.
 */
using System;
using System.Drawing;

#nullable disable
internal interface IDocumentContext3 : IStreamBuffer, IShapeStyle, IColorBase, IDisposable
{
  IGraphicsSink GetSize();

  void SetSize(IGraphicsSink p0);

  PointF GetOrigin();

  void SetOrigin(
    PointF p0);
}
