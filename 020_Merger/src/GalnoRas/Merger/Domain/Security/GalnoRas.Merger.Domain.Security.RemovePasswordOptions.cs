using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Security
{
    /// <summary>
    /// Options for RemovePassword API procedure
    /// </summary>
    public class RemovePasswordOptions : Options.Options
    {

        /// <summary>
        /// Instantiate RemovePasswordOptions object
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        public RemovePasswordOptions(FileFormat fileFormat, string password)
        {
            // Password here is the one used to open the document so that its protection can be
            // removed.
            this.FileFormat = fileFormat;
            this.Password = password;
        }
    }
}
