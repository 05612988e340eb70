/*
 * Contract for connecting, attaching, transferring, updating and detaching tng items, plus a
 * disposable scope opened around an IDocumentSink.
 */
#nullable disable
using System;

namespace DraneZo;

internal interface IScopeProvider
{
  void Connect(tng arg0, tng arg1);

  void Attach(tng arg0);

  void Transfer(tng arg0, tng arg1, qxe arg2, bool arg3);

  void Update(tng arg0, qxe arg1);

  void Detach(tng arg0);

  IDisposable BeginScope(IDocumentSink arg0);
}
