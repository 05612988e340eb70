namespace GalnoRas.Editor
{
    using GalnoRas.Editor.Formats;

    namespace Metadata
    {
        /// <summary>
        /// Provides document information
        /// </summary>
        public interface IDocumentInfo
        {
            /// <summary>
            /// Gets document pages count.
            /// </summary>
            /// <value>
            /// The pages count.
            /// </value>
            int PageCount { get; }

            /// <summary>
            /// Gets the size of the document in bytes.
            /// </summary>
            /// <value>
            /// The size of the document.
            /// </value>
            long Size { get; }

            /// <summary>
            /// Gets a value indicating whether the document is encrypted.
            /// </summary>
            /// <value>
            ///   <c>true</c> if document encrypted; otherwise, <c>false</c>.
            /// </value>
            bool IsEncrypted { get; }

            /// <summary>
            /// Gets document format
            /// </summary>
            IDocumentFormat Format { get; }
        }
    }
}
