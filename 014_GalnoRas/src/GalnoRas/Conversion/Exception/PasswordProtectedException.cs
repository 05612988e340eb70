namespace GalnoRas.Conversion.Exception
{
    /// <summary>
    /// Defines exception for situation when password protedted file is loaded and password is not specified.
    /// </summary>
    public class PasswordProtectedException : ConversionFaultBase
    {
        /// <summary>
        /// Describes the protected file that was opened without its password.
        /// </summary>
        private Domain.FileDescription fileDescription;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileDescription">File description</param>
        public PasswordProtectedException(Domain.FileDescription fileDescription)
        {
            // Stored unchanged; a null description is accepted and returned by the property.
            this.fileDescription = fileDescription;
        }
        /// <summary>
        /// Gets file description.
        /// </summary>
        public Domain.FileDescription FileDescription
        {
            // Read-only; this field is never reassigned after construction.
            get { return fileDescription; }
        }
    }
}
