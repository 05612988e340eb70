using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents a file hyperlink.
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        /// <summary>
        /// Gets or sets a value indicating whether new window.
        /// </summary>
        /// <value>The new window.</value>
        public ExtendedBoolean NewWindow { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get; set; }

        /// <summary>
        /// Initializes a new instance of the FileHyperlink class.
        /// </summary>
        /// <param name="path">Path to the file that should be opened.</param>
        public FileHyperlink(string path)
        {
            // The path is stored as given, with no checking or resolving. NewWindow keeps its
            // default value.
            this.Path = path;
        }
    }
}
