/*
 * Asynchronously produces one summary string for a DocumentCollection and accepts an optional,
 * nullable cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

interface IDocumentSummarizer
{
    Task<string> SummarizeAsync(DocumentCollection documents, CancellationToken? cancellationToken);
}
