/*
 * Rendering starts with BeginRender. Its IDisposable session is passed to every Render overload,
 * and each overload draws Node or yud items to an IGraphicsContext3 under a cancellation token;
 * one of them adds a clip flag.
 */
using System;
using System.Threading;

#nullable disable
internal interface IRenderer4
{
  IDisposable BeginRender();

  void Render(IDisposable session, IGraphicsContext3 context, CancellationToken cancellationToken, Node[] nodes);

  void Render(IDisposable session, IGraphicsContext3 context, bool clip, CancellationToken cancellationToken, Node[] nodes);

  void Render(IDisposable session, IGraphicsContext3 context, CancellationToken cancellationToken, yud[] items);
}
