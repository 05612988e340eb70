/// <summary>
/// Summarizes a document collection to a string asynchronously; the token is nullable, so callers
/// may pass null instead of a token.
/// </summary>
internal interface IDocumentSummarizer
{
    System.Threading.Tasks.Task<string> SummarizeAsync(DraneZo.AI.DocumentCollection documents, System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
