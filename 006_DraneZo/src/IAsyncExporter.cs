/*
 * Asynchronous export of document collections and image descriptions, plus a flush; every method
 * takes a nullable cancellation token, so callers may pass null.
 */
using System;
internal interface IAsyncExporter
{
    System.Threading.Tasks.Task<System.Collections.Generic.List<string>> ExportDocumentsAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    /// <summary>
    /// Descriptions arrive in a ConcurrentBag, which defines no enumeration order.
    /// </summary>
    System.Threading.Tasks.Task ExportImagesAsync(System.Collections.Concurrent.ConcurrentBag<DraneZo.AI.ImageDescription> descriptions, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task FlushAsync(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
