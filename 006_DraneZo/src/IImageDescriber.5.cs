/*
 * Asynchronously produces description strings for a document collection, saves a concurrent bag of
 * image descriptions, and completes the work; each call takes a cancellation token that may be
 * null.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IImageDescriber
{
    Task<List<string>> DescribeDocumentsAsync(DocumentCollection documents, CancellationToken? cancellationToken);
    Task SaveDescriptionsAsync(ConcurrentBag<ImageDescription> descriptions, CancellationToken? cancellationToken);
    Task CompleteAsync(CancellationToken? cancellationToken);
}
