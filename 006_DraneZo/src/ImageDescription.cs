/*
 * Declares two asynchronous image-description contracts over a DocumentCollection. Each takes a
 * nullable CancellationToken?, so callers may pass null instead of a token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IImageDescriber
{
    Task<List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
}

internal interface IImageDescriptionService
{
    Task<List<string>> GetDescriptionsAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
    Task CollectDescriptionsAsync(ConcurrentBag<DraneZo.AI.ImageDescription> descriptions, CancellationToken? cancellationToken);
    Task ResetAsync(CancellationToken? cancellationToken);
}
