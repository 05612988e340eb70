/*
 * Disposable writer offering Save and Export, each blocking or as a cancellable task, all driven
 * by SaveOptions.
 */
using DraneZo;
using System;
using System.Threading;
using System.Threading.Tasks;
internal interface IDocumentWriter : IDisposable
{
    void Save(SaveOptions options);
    void Export(SaveOptions options);
    Task SaveAsync(SaveOptions options, CancellationToken cancellationToken);
    Task ExportAsync(SaveOptions options, CancellationToken cancellationToken);
}
