namespace DraneZo.AI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.AI;
    using Microsoft.Extensions.DataIngestion;
    using Microsoft.Extensions.VectorData;
    using DraneZo;

    /// <summary>
    /// Provides extensions for <see cref="Document"/>.
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// Splits a document into chunks.
        /// </summary>
        /// <param name="document">The Document.</param>
        /// <param name="options">The chunking options.</param>
        /// <param name="sourceId">Unique identifier of the document. If not provided, a random identifier is generated.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="markdownSaveOptions">Optional save options of the markdown. Default is a new one.</param>
        /// <returns>The chunks.</returns>
        /// <exception cref="ArgumentNullException">Document is null.</exception>
        public static async Task<IReadOnlyList<DocumentChunk>> GetChunksAsync(this DraneZo.Document document, ChunkingOptions options, string sourceId = null, MarkdownSaveOptions markdownSaveOptions = null, CancellationToken cancellationToken = default)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Options are validated before the markdown conversion, so invalid settings fail
            // before the whole document is rendered.
            options.Validate();
            string markdown = GetMarkdown(document, markdownSaveOptions);
            // When no source id is given, each call creates a new random id, so chunking the same
            // document twice yields ids that do not match.
            string id = GetSourceId(sourceId);
            return await CreateDocumentChunksAsync(markdown, id, options, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Splits a document into chunks and upserts every chunk, including their embeddings, to the provided vector collection.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="options">The chunking options.</param>
        /// <param name="sourceId">Unique identifier of the document.</param>
        /// <param name="embeddingGenerator">The embedding generator, to calculate chunks embeddings.</param>
        /// <param name="vectorCollection">The collection to add chunks (including their embeddings) to.</param>
        /// <param name="markdownSaveOptions">Optional save options of the markdown. Default is a new one.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The ingestion task.</returns>
        public static async Task IngestAsync(
            this DraneZo.Document document,
            ChunkingOptions options,
            string sourceId,
            IEmbeddingGenerator<string, Embedding<float>> embeddingGenerator,
            VectorStoreCollection<string, DocumentChunk> vectorCollection,
            MarkdownSaveOptions markdownSaveOptions = null,
            CancellationToken cancellationToken = default)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (embeddingGenerator == null)
            {
                throw new ArgumentNullException(nameof(embeddingGenerator));
            }

            if (vectorCollection == null)
            {
                throw new ArgumentNullException(nameof(vectorCollection));
            }

            var chunks = await document.GetChunksAsync(options, sourceId, markdownSaveOptions, cancellationToken).ConfigureAwait(false);

            // An empty document returns before the generator or the store is called, so no empty
            // batch is sent to either.
            if (chunks.Count == 0)
            {
                return;
            }

            await GenerateEmbeddingsAsync(chunks, embeddingGenerator, cancellationToken).ConfigureAwait(false);

            await vectorCollection.UpsertAsync(chunks, cancellationToken).ConfigureAwait(false);
        }

        private static string GetMarkdown(DraneZo.Document document, MarkdownSaveOptions markdownSaveOptions)
        {
            // Null options fall back to defaults, so callers may omit them.
            markdownSaveOptions ??= new MarkdownSaveOptions();

            using (MemoryStream ms = new MemoryStream())
            {
                document.Save(ms, markdownSaveOptions);
                // The saved markdown is read back as UTF-8, which assumes the markdown writer
                // emits UTF-8.
                var markdown = Encoding.UTF8.GetString(ms.ToArray());
                return markdown;
            }
        }

        private static async Task<IReadOnlyList<DocumentChunk>> CreateDocumentChunksAsync(string content, string sourceId, ChunkingOptions options, CancellationToken cancellationToken)
        {
            // The chunker relies on optional assemblies, which must be loaded before
            // DocumentChunker is created.
            OptionalDependencyLoader.EnsureLoaded();
            IDocumentChunker chunker = new DocumentChunker();
            return await chunker.ChunkAsync(content, sourceId, options, cancellationToken).ConfigureAwait(false);
        }

        private static async Task GenerateEmbeddingsAsync(
            IReadOnlyList<DocumentChunk> chunks,
            IEmbeddingGenerator<string, Embedding<float>> embeddingGenerator,
            CancellationToken cancellationToken)
        {
            // Contents are gathered in chunk order so that embedding i belongs to chunk i.
            var chunkContents = new List<string>(chunks.Count);
            foreach (var chunk in chunks)
            {
                chunkContents.Add(chunk.Content);
            }

            var embeddings = await embeddingGenerator.GenerateAsync(chunkContents, null, cancellationToken).ConfigureAwait(false);

            // A count mismatch would pair vectors with the wrong chunks, so it throws before any
            // embedding is assigned.
            if (embeddings.Count != chunks.Count)
            {
                throw new InvalidOperationException($"The number of generated embeddings ({embeddings.Count}) does not match the number of chunks ({chunks.Count}).");
            }

            for (int i = 0; i < chunks.Count; i++)
            {
                // Embeddings are written onto the same chunk instances that are upserted
                // afterwards; the vector length must match the dimensions given to
                // GetVectorDefinition.
                chunks[i].Embedding = embeddings[i].Vector;
            }
        }

        private static string GetSourceId(string sourceId)
        {
            return sourceId ?? Guid.NewGuid().ToString();
        }
    }
}
