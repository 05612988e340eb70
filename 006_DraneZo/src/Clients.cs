/*
 * Declares the contracts for the AI services: a document client that summarizes a
 * DocumentCollection into a list of strings and saves image descriptions, an image describer, an
 * OpenAI client set up from an API key and an OpenAIContext, and a key provider. Every
 * asynchronous member takes a nullable CancellationToken, so callers may pass null instead of a
 * token.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentAiClient
{
    Task<List<string>> SummarizeAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
    /// <summary>
    /// ConcurrentBag allows several threads to add descriptions at the same time before the whole
    /// bag is handed over in this one call.
    /// </summary>
    Task SaveDescriptionsAsync(ConcurrentBag<DraneZo.AI.ImageDescription> descriptions, CancellationToken? cancellationToken);
    Task InitializeAsync(CancellationToken? cancellationToken);
}

internal interface IImageDescriber
{
    Task<List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents, CancellationToken? cancellationToken);
}

internal interface IOpenAIClient
{
    Task ConfigureAsync(string apiKey, DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);
    Task InitializeAsync(DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);
    Task ConnectAsync(string apiKey, CancellationToken? cancellationToken);
    Task<bool> ValidateKeyAsync(string apiKey, CancellationToken? cancellationToken);
    DraneZo.AI.OpenAIContext GetContext();
}

internal interface IKeyProvider
{
    KeyConfig GetConfig();
    string GetKey();
    bool IsInitialized();
}
