/*
 * Asynchronous contract that summarizes a document collection into a list of strings. It also
 * fills in descriptions for images held in a concurrent bag, and it flushes pending work; each
 * call takes an optional cancellation token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IDocumentSummarizer
{
    Task<List<string>> SummarizeDocuments(DocumentCollection documents, CancellationToken? cancellationToken);

    Task DescribeImages(ConcurrentBag<ImageDescription> images, CancellationToken? cancellationToken);

    Task FlushPending(CancellationToken? cancellationToken);
}
