using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
#nullable disable
/// <summary>
/// Extends IDisposable, so each save overload and the two getters share one disposable owner.
/// </summary>
internal interface ISaveableDocument : IDisposable
{
  IStreamReader2 GetReader();

  IElementInfo GetElementInfo();

  /// <summary>
  /// Saves the document to the specified file (path).
  /// </summary>
  void Save(string p0, DraneZo.SaveOptions p1);

  /// <summary>Saves document into the specified stream.</summary>
  void Save(Stream p0, DraneZo.SaveOptions p1);

  /// <summary>
  /// Saves the document to the right place, suggested by <see cref="P:DraneZo.Document.OriginalPath" />.
  /// </summary>
  void Save(DraneZo.SaveOptions p0);

  /// <summary>
  /// Each async overload mirrors a synchronous Save and adds a CancellationToken; pass
  /// CancellationToken.None when cancellation is not wanted.
  /// </summary>
  Task SaveAsync(
    string p0,
    DraneZo.SaveOptions p1,
    CancellationToken p2);

  Task SaveAsync(
    Stream p0,
    DraneZo.SaveOptions p1,
    CancellationToken p2);

  Task SaveAsync(
    DraneZo.SaveOptions p0,
    CancellationToken p1);
}
