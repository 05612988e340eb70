using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Security
{
    /// <summary>
    /// AddPassword API procedure Options
    /// </summary>
    public class AddPasswordOptions : Options.Options
    {
        /// <summary>
        /// Initialize AddPasswordOptions object
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        public AddPasswordOptions(FileFormat fileFormat, string password)
        {
            // This sets the properties directly rather than going through the base constructor
            // with the same two arguments; the result is the same.
            this.FileFormat = fileFormat;
            this.Password = password;
        }
    }
}
