/*
 * Disposable saver that exposes its native document and handle and saves to a path, to a stream,
 * or with options alone; each of the three forms has an async version that takes a
 * CancellationToken.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentSaver : System.IDisposable
{
  IDataStreamSource GetNativeDocument();

  IAnnotationHost GetNativeHandle();

  void Save(string path, DraneZo.SaveOptions options);

  void Save(Stream stream, DraneZo.SaveOptions options);

  void Save(DraneZo.SaveOptions options);

  Task SaveAsync(string path, DraneZo.SaveOptions options, CancellationToken cancellationToken);

  Task SaveAsync(Stream stream, DraneZo.SaveOptions options, CancellationToken cancellationToken);

  Task SaveAsync(DraneZo.SaveOptions options, CancellationToken cancellationToken);
}
