/*
 * Signals that a document needs a password and carries its file description. ConversionHandler's
 * document-info lookup catches it and returns the info flagged as password protected.
 */
using GalnoRas.Conversion.Domain;


namespace GalnoRas.Conversion.Exceptions
{
    public sealed class PasswordProtectedException : GalnoRasException
    {
        public PasswordProtectedException(FileDescription fileDescription)
            : base()
        {
            SetFileDescription(fileDescription);
        }

        private FileDescription fileDescription;

        public FileDescription FileDescription
        {
            get
            {
                return fileDescription;
            }
        }

        private void SetFileDescription(FileDescription value)
        {
            fileDescription = value;
        }
    }
}
