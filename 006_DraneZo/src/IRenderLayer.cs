/*
 * Disposable, renderable edit target whose active flag can be read and set.
 */
using System;
using System.IO.Compression;

internal interface IRenderLayer : IRenderable, IEditTarget, IRenderStyle, IDisposable
{
  bool IsActive();

  void SetActive(bool p0);
}
