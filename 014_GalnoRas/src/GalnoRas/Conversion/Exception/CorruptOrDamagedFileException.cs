/*
 * Conversion fault for a corrupt or damaged file, holding that file's description for code that
 * catches it.
 */
namespace GalnoRas.Conversion.Exception
{
    public class CorruptOrDamagedFileException : ConversionFaultBase
    {
        private Domain.FileDescription fileDescription;
        public CorruptOrDamagedFileException(Domain.FileDescription fileDescription)
        {
            this.fileDescription = fileDescription;
        }

        /// <summary>
        /// Read-only, and returns exactly the description passed to the constructor, null included,
        /// since nothing checks it.
        /// </summary>
        public Domain.FileDescription FileDescription
        {
            get { return fileDescription; }
        }
    }
}
