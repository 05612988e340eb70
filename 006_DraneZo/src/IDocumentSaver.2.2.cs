/*
 * Disposable saver offering Save and Save2, each in a synchronous form and an async form that also
 * takes a CancellationToken.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSaver : IDisposable
{
    void Save2(SaveOptions options);

    void Save(SaveOptions options);

    Task SaveAsync(SaveOptions options, CancellationToken cancellationToken);

    Task Save2Async(SaveOptions options, CancellationToken cancellationToken);
}
