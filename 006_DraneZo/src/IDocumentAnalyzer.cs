/*
 * Asynchronous document analysis contract with three methods. One initializes, one analyzes a
 * document collection into a list of strings, and one adds image descriptions to a concurrent bag.
 * Each takes an optional cancellation token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentAnalyzer
{
    Task<List<string>> AnalyzeAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
    Task DescribeImagesAsync(ConcurrentBag<DraneZo.AI.ImageDescription> descriptions, CancellationToken? cancellationToken);
    Task InitializeAsync(CancellationToken? cancellationToken);
}
