/*
 * Factory methods for disposables: a shared no-op instance, a wrapper that runs an action, and a
 * new scope guard.
 */
#nullable disable
using System;

#nullable disable

internal static class Disposables
{
  public static IDisposable Empty() => (IDisposable) NullDisposable.Instance;

  public static IDisposable CreateScope(System.Action action)
  {
    // A null action is rejected here, before any wrapper is built.
    ArgumentGuard.ThrowIfNull((object) action, StringDecoder2.GetString(1580462849));
    return (IDisposable) new OneShotCallback(action);
  }

  public static ScopeGuard CreateContext() => new ScopeGuard();
}
