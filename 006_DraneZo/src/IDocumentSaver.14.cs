/*
 * Disposable saver that writes to a path, a stream or a default target, each in a synchronous form
 * and a cancellable asynchronous form, and exposes its options and render state.
 */
using DraneZo;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;


internal interface IDocumentSaver : IDisposable
{
  IStreamSource2 GetOptions();
  IGraphicsState4 GetRenderState();
  void Save(string p0, SaveOptions p1);
  void Save(Stream p0, SaveOptions p1);
  void Save(SaveOptions p0);
  Task SaveAsync(string p0, SaveOptions p1, CancellationToken p2);
  Task SaveAsync(Stream p0, SaveOptions p1, CancellationToken p2);
  Task SaveAsync(SaveOptions p0, CancellationToken p1);
}
