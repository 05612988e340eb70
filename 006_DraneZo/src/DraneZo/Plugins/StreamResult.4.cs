using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a result of operation that is contained as System.IO.Stream.
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        private Stream result;

        /// <summary>
        /// Internal, so only the library creates stream results.
        /// </summary>
        internal StreamResult(Stream result)
        {
            // The stream is held as given and is neither copied nor rewound, so a caller reads
            // from its current position.
            this.result = result;
        }

        /// <summary>
        /// Gets a value indicating whether the result is a string.
        /// </summary>
        public bool IsString => false;

        /// <summary>
        /// Gets a value indicating whether the result is a file.
        /// </summary>
        public bool IsFile => false;

        /// <summary>
        /// Gets a value indicating whether the result is a System.IO.Stream object.
        /// </summary>
        public bool IsStream => true;

        /// <summary>
        /// Gets the data of the result.
        /// </summary>
        public object Data => this.result;

        /// <summary>
        /// Converts the result to a path to a file that contains the result.
        /// </summary>
        /// <returns>Path to file. If the result is not a file, will return null.</returns>
        public string ToFile()
        {
            // IsFile is always false, so this always returns null.
            if (this.IsFile)
            {
                return this.Data as string;
            }

            return null;
        }

        /// <summary>
        /// Converts the result to an System.IO.Stream object.
        /// </summary>
        /// <returns><see cref="Stream"/> object. If the result is not a <see cref="Stream"/> object, will return null.</returns>
        public Stream ToStream()
        {
            return this.Data as Stream;
        }
    }
}
