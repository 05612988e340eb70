namespace DraneZo.AI
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Extensions.VectorData;

    /// <summary>
    /// Represents a small portion of a larger document, ready for chat completions.
    /// </summary>
    public sealed class DocumentChunk
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentChunk"/> class.
        /// </summary>
        /// <param name="id">Unique chunk identifier.</param>
        /// <param name="content">Chunk text content.</param>
        /// <param name="index">Incremental chunk index within the source document.</param>
        /// <param name="context">Chunk context history.</param>
        public DocumentChunk(string id, string content, int index, string context)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }

            // Zero is allowed, so the first chunk of a document has index 0; only negative values
            // are rejected.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, "Index cannot be negative.");
            }

            this.Id = id;
            this.Content = content;
            this.Index = index;
            // Context is not null-checked, so a chunk may carry a null context even though it is
            // stored as an indexed data field.
            this.Context = context;
            // Metadata always starts empty and has no setter, so callers add entries to this
            // dictionary rather than replacing it.
            this.Metadata = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the unique identifier of the chunk.
        /// </summary>
        [VectorStoreKey]
        public string Id { get; }

        /// <summary>
        /// Gets the textual content of the chunk.
        /// </summary>
        [VectorStoreData]
        public string Content { get; }

        /// <summary>
        /// Gets the incremental index of the chunk within the source document.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Gets the context of the chunk.
        /// </summary>
        [VectorStoreData]
        public string Context { get; }

        /// <summary>
        /// Gets or sets embeddings for the chunk content.
        /// </summary>
        public ReadOnlyMemory<float>? Embedding { get; set; }

        /// <summary>
        /// Gets additional metadata that can be stored alongside the chunk.
        /// </summary>
        [VectorStoreData]
        public IDictionary<string, string> Metadata { get; }

        /// <summary>
        /// Returns a collection to handle the Vector DB to store <see cref="DocumentChunk" />.
        /// </summary>
        /// <param name="dimensions">Define the dimensions of the vector.</param>
        /// <returns>The Vector Collection Definition.</returns>
        public static VectorStoreCollectionDefinition GetVectorDefinition(int dimensions)
        {
            // Zero or negative dimensions are rejected before building the definition, because the
            // vector property needs a positive length to match the embedding size.
            if (dimensions <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(dimensions), dimensions, "Dimensions must be greater than 0");
            }

            // Property names here must match the DocumentChunk property names, because the store
            // maps records to and from the class by these names; Index has no entry and is not
            // stored.
            return new VectorStoreCollectionDefinition
            {
                Properties = new List<VectorStoreProperty>
                {
                    new VectorStoreKeyProperty("Id", typeof(string)),
                    new VectorStoreDataProperty("Content", typeof(string))
                    {
                        IsFullTextIndexed = true
                    },
                    new VectorStoreDataProperty("Context", typeof(string))
                    {
                        IsIndexed = true
                    },
                    new VectorStoreDataProperty("Metadata", typeof(IDictionary<string, string>)),
                    new VectorStoreVectorProperty("Embedding", typeof(ReadOnlyMemory<float>), dimensions)
                }
            };
        }
    }
}
