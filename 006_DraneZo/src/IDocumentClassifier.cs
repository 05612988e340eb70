/*
 * Returns a string for a document collection as a task; the cancellation token is nullable, so
 * callers may pass none.
 */
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentClassifier
{
    Task<string> ClassifyAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
}
