/*
 * Disposable resource whose ready flag can be read and set.
 */
using System;
using System.IO.Compression;

internal interface IReadyResource : IReadyStateProvider, IRenderStyle, IDisposable
{
  bool IsReady();

  void SetReady(bool p0);
}
