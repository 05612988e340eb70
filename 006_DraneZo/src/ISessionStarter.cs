/*
 * Disposable opener returning a handle for given font metrics and a deflate source.
 */
using System;

internal interface ISessionStarter : IDisposable {
  IHandle Open ( FontMetrics2 metrics, DeflateSource source ) ; 
}
