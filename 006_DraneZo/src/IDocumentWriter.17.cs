/*
 * A disposable writer with Write and WriteTo, each taking SaveOptions and each paired with a
 * cancellable async Task.
 */
using System;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentWriter : IDisposable
{
    void Write(SaveOptions options);
    void WriteTo(SaveOptions options);
    Task WriteAsync(SaveOptions options, System.Threading.CancellationToken cancellationToken);
    Task WriteToAsync(SaveOptions options, System.Threading.CancellationToken cancellationToken);
}
