/*
 * BeginRender yields an IDisposable; both Render overloads take an IDisposable, a canvas, a
 * cancellation token and documents.
 */
using System;
using System.Threading;

#nullable disable
internal interface IRenderer
{
  IDisposable BeginRender();

  void Render(IDisposable p0, IGraphicsCanvas2 p1, CancellationToken p2, Document3[] p3);

  void Render(IDisposable p0, IGraphicsCanvas2 p1, CancellationToken p2, Element2[] p3, Document3[] p4);
}
