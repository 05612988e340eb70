/*
 * Passes two flags and a stream to a delegate that DelegateCache resolves, and returns that
 * delegate's IDisposable.
 */
using System;
using System.IO;

internal static class
 StreamHelpers
{
 public static IDisposable
  CreateStreamDisposable(bool mgp, bool mgq, Stream mgr)
 {
  return DelegateCache<Func<bool, bool, Stream, IDisposable>>.Resolve
    <short>()(
   mgp, mgq, mgr);
 }

}
