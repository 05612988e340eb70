/*
 * Disposable handle yielding style declarations and releasing caches and its document.
 */
using System;

#nullable disable
internal interface IResourceHandle : IDisposable
{
  void ReleaseAllCaches();

  ICssStyleDeclaration GetStyle();

  ICssStyleDeclaration GetStyle(string p0);

  void ReleaseDocument();
}
