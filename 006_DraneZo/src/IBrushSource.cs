/*
 * Disposable DocumentContext that also hands out a PageCacheStore.
 */
using System;

#nullable disable
internal interface IBrushSource : DocumentContext, IDisposable
{
  PageCacheStore GetPageCache();
}
