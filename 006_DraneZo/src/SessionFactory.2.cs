/*
 * Creates a session by invoking the delegate that TypeRegistry.Get<int> returns for this
 * three-argument signature.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class SessionFactory
{
  public static IDisposable CreateSession(
    List<DocumentContext> contexts,
    Stream stream,
    IRenderContext renderContext)
  {
    return TypeRegistry<Func<List<DocumentContext>, Stream, IRenderContext, IDisposable>>.Get<int>().Invoke(contexts, stream, renderContext);
  }
}
