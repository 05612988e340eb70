/*
 * Asynchronous describer with a preparation step: DescribeAsync returns string descriptions for
 * documents and DescribeImagesAsync handles a concurrent bag of image descriptions; cancellation
 * tokens are optional.
 */
using DraneZo.AI;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
internal interface IDocumentDescriber
{
    Task<List<string>> DescribeAsync(DocumentCollection documents, CancellationToken? cancellationToken);
    Task DescribeImagesAsync(ConcurrentBag<ImageDescription> images, CancellationToken? cancellationToken);
    Task PrepareAsync(CancellationToken? cancellationToken);
}
