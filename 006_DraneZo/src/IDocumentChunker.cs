/*
 * Asynchronously splits text from a named source into a read-only list of chunks, given chunking
 * options and a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IDocumentChunker
{
	Task<IReadOnlyList<DraneZo.AI.DocumentChunk>> ChunkAsync(string text, string source, DraneZo.AI.ChunkingOptions options, CancellationToken cancellationToken);
}
