/*
 * Disposable node combining the event source and span collection contracts with a label and an
 * enabled flag.
 */
using System;

internal interface IExtendedNode : IEventSource, ISpanCollection, IDocumentNode5, IDisposable
{
  string GetLabel();

  bool IsEnabled();

  void SetEnabled(bool enabled);
}
