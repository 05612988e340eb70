/*
 * Asynchronously produces a list of image description results for a document collection. The
 * cancellation token is nullable, so callers may pass none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
internal interface IImageDescriber {
    Task<List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<CancellationToken> cancellationToken);
}
