using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// GetDocumentInfo procedure options
    /// </summary>
    public class DocumentInfoOptions : Options
    {
        /// <summary>
        /// Instantiate DocumentInfoOptions object.
        /// </summary>
        public DocumentInfoOptions() : this(null)
        {
        }
        /// <summary>
        /// Instantiate DocumentInfoOptions object with parameters.
        /// </summary>
        /// <param name="password">Document password</param>
        public DocumentInfoOptions(string password) : this(FileFormat.Undefined, password)
        {
        }
        /// <summary>
        /// Instantiate DocumentInfoOptions object with parameters.
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Document password</param>
        public DocumentInfoOptions(FileFormat fileFormat, string password) : base(fileFormat, password)
        { }
    }
}
