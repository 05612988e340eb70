/*
 * Splits Markdown text into token-bounded chunks with HeaderChunker and numbers them per document.
 * ChunkAsync checks its arguments and returns an empty list for trivial input. Otherwise it loads
 * the text through MarkdownDocumentLoader, builds a chunker from the options and hands both to
 * ChunkDocument. ChunkDocument drains the chunker's async stream into DocumentChunk records.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;
using Microsoft.Extensions.DataIngestion;
using Microsoft.ML.Tokenizers;

internal sealed class DocumentChunker : IDocumentChunker
{
    /// <summary>The actual method that constructs header chunker with options</summary>
    private static HeaderChunker CreateHeaderChunker(ChunkingOptions options)
    {
        // Tokens are counted with the r50k_base encoding, so MaxChunkSize and OverlapSize are
        // token counts under that encoding.
        var tokenizer = TiktokenTokenizer.CreateForEncoding("r50k_base");
        var chunkerOptions = new IngestionChunkerOptions(tokenizer)
        {
            MaxTokensPerChunk = options.MaxChunkSize,
            OverlapTokens = options.OverlapSize
        };

        var chunker = new HeaderChunker(chunkerOptions);
        return chunker;
    }

    public async Task<IReadOnlyList<DocumentChunk>> ChunkAsync(
        string sourceText,
        string documentId, ChunkingOptions options, CancellationToken cancellationToken = default)
    {
        if (sourceText == null)
        {
            throw new ArgumentNullException(nameof(sourceText));
        }
        if (documentId == null)
        {
            throw new ArgumentNullException(nameof(documentId));
        }
        if (options == null)
        {
            throw new ArgumentNullException(nameof(options));
        }
        // Cancellation is checked once here, before any work; later checks rely on the token
        // passed to loading and chunking.
        cancellationToken.ThrowIfCancellationRequested();

        // Empty text, or text exactly equal to "emptydoc", yields an empty list without loading or
        // chunking anything.
        if (sourceText.Length == 0 || sourceText.Equals("emptydoc"))
        {
            var noChunk = new List<DocumentChunk>();
            return noChunk;
        }
        var ingestedDoc = new MarkdownDocumentLoader(sourceText, documentId);

        var document =
            await ingestedDoc.LoadAsync(cancellationToken).ConfigureAwait(false);

        var chunker = CreateHeaderChunker(options);
        var chunks = await ChunkDocument(chunker, document, documentId, cancellationToken).ConfigureAwait(false);

        return chunks;
    }

    private static async Task<List<DocumentChunk>> ChunkDocument(
        HeaderChunker chunker, IngestionDocument document, string source, CancellationToken cancellationToken)
    {

        var res = new List<DocumentChunk>();
        int counter = 0;
        // Enumerating by hand lets the finally block dispose the enumerator even when
        // MoveNextAsync throws or the token is cancelled.
        var asyncEnumerator = chunker.ProcessAsync(document, cancellationToken).GetAsyncEnumerator(cancellationToken);
        try
        {
            while (await asyncEnumerator.MoveNextAsync().ConfigureAwait(false))
            {
                var chunk = asyncEnumerator.Current;
                // Ids join the document id and a zero-based counter, so documentId "report" gives
                // "report#0", "report#1" and so on, in the order the chunker yields the chunks.
                var chunkId = $"{source}#{counter}";
                var documChunk = new DocumentChunk(chunkId, chunk.Content, counter, chunk.Context);
                res.Add(documChunk);
                counter++;
            }
        }
        finally
        {
            await asyncEnumerator.DisposeAsync().ConfigureAwait(false);
        }
        
        return res;
    }

}
