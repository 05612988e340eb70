/*
 * Asynchronously describes the images in a document collection, with an optional cancellation
 * token.
 */
using DraneZo.AI;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IImageDescriber
{
    Task<List<ImageDescriptionResult>> DescribeImagesAsync(DocumentCollection documents, CancellationToken? cancellationToken);
}
