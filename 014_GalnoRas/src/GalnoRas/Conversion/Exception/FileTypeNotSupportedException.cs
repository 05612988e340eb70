namespace GalnoRas.Conversion.Exception
{
    /// <summary>
    /// Defines exception for situation when file type is not supported by the product.
    /// </summary>
    public class FileTypeNotSupportedException : ConversionFaultBase
    {
        /// <summary>
        /// Holds the description of the rejected file so callers can see which document failed.
        /// </summary>
        private Domain.FileDescription fileDescription;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileDescription">File description</param>
        public FileTypeNotSupportedException(Domain.FileDescription fileDescription)
        {
            // Stored as given; no null check is made, so callers may receive null.
            this.fileDescription = fileDescription;
        }
        /// <summary>
        /// Gets file description.
        /// </summary>
        public Domain.FileDescription FileDescription
        {
            get { return fileDescription; }
        }
    }
}
