/*
 * Disposable saver with one synchronous Save and three asynchronous variants; two of the async
 * variants take a CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneZo;

internal interface IDocumentSaver2 : System.IDisposable
{
    void Save(SaveOptions p0);
    /// <summary>
    /// Unlike the other async members, this overload returns void, so callers cannot await it or
    /// observe its completion.
    /// </summary>
    void SaveAsync(SaveOptions p0);
    Task SaveAsync2(SaveOptions p0, CancellationToken p1);
    Task SaveAsync(SaveOptions p0, CancellationToken p1);
}
