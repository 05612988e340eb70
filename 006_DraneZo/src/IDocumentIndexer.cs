/*
 * Declares three asynchronous steps, each with an optional cancellation token: indexing a
 * DocumentCollection into a list of strings, handling image descriptions held in a thread-safe
 * ConcurrentBag, and flushing.
 */
using DraneZo.AI;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;

internal interface IDocumentIndexer
{
	Task<List<string>> IndexDocumentsAsync(DocumentCollection documents, CancellationToken? cancellationToken);
	Task DescribeImagesAsync(ConcurrentBag<ImageDescription> descriptions, CancellationToken? cancellationToken);
	Task FlushAsync(CancellationToken? cancellationToken);
}
