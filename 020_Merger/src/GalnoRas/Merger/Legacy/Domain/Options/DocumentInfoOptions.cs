using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Defines options for getting document info.
    /// </summary>
    [System.Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class DocumentInfoOptions : Contracts.Options
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfoOptions"/> class.
        /// </summary>
        public DocumentInfoOptions() : this((string)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfoOptions"/> class.
        /// </summary>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        public DocumentInfoOptions(string password) : this(FileFormat.Undefined, password)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfoOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// File format of the source file.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        public DocumentInfoOptions(FileFormat fileFormat, string password)
            : base(fileFormat, password)
        {
        }
    }
}
