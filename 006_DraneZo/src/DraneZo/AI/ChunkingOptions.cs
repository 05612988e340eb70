namespace DraneZo.AI
{
    using System;

    /// <summary>
    /// Configuration options for chunking text documents.
    /// </summary>
    public sealed class ChunkingOptions
    {
        /// <summary>
        /// Minimum allowed chunk size in characters.
        /// </summary>
        public const int MinimumChunkSize = 50;

        /// <summary>
        /// Maximum allowed chunk size in characters.
        /// </summary>
        public const int MaximumChunkSize = 10000;

        /// <summary>
        /// Default maximum chunk size in characters.
        /// </summary>
        public const int DefaultMaxChunkSize = 1000;

        /// <summary>
        /// Default number of overlapping characters between consecutive chunks.
        /// </summary>
        public const int DefaultOverlapSize = 100;

        /// <summary>
        /// The defaults already satisfy Validate: an overlap of 100 is below a chunk size of 1000,
        /// leaving 900 new characters per chunk.
        /// </summary>
        private int _maxChunkSize = DefaultMaxChunkSize;
        private int _overlapSize = DefaultOverlapSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChunkingOptions"/> class with default values.
        /// </summary>
        public ChunkingOptions()
        {
        }

        /// <summary>
        /// Gets or sets the maximum number of characters per chunk.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value is outside the allowed range.</exception>
        public int MaxChunkSize
        {
            get => this._maxChunkSize;
            set
            {
                // Both bounds are inclusive, so 50 and 10000 are accepted.
                if (value < MinimumChunkSize || value > MaximumChunkSize)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(value),
                        value,
                        $"Chunk size must be between {MinimumChunkSize} and {MaximumChunkSize} characters.");
                }

                this._maxChunkSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of overlapping characters between consecutive chunks.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value is negative.</exception>
        public int OverlapSize
        {
            get => this._overlapSize;
            set
            {
                // Zero is allowed and means consecutive chunks share nothing. The upper bound
                // depends on MaxChunkSize, so Validate checks it instead.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        nameof(value),
                        value,
                        "Overlap size cannot be negative.");
                }

                this._overlapSize = value;
            }
        }

        /// <summary>
        /// Validates the relationship between <see cref="MaxChunkSize"/> and <see cref="OverlapSize"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when <see cref="OverlapSize"/> is not less than <see cref="MaxChunkSize"/>.</exception>
        public void Validate()
        {
            // This check lives outside the setters because the two properties can be set in either
            // order. Equal values are rejected as well: with both at 500 a chunk would add no new
            // text. Lowering MaxChunkSize to 50 while keeping the default overlap of 100 passes
            // both setters but fails here.
            if (this._overlapSize >= this._maxChunkSize)
            {
                throw new InvalidOperationException(
                    $"Overlap size ({this._overlapSize}) must be less than chunk size ({this._maxChunkSize}) " +
                    $"to ensure forward progress during chunking.");
            }
        }
    }
}
