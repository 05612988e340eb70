using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Base class for all options which represent common part of the options
    /// </summary>
    public abstract class Options
    {
        /// <summary>
        /// Initialize options
        /// </summary>
        protected Options()
        {
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        protected Options(FileFormat fileFormat, string password)
        {
            // Password may be null, which is what callers pass when a document is not protected.
            FileFormat = fileFormat;
            Password = password;
        }

        /// <summary>
        /// File format
        /// </summary>
        public FileFormat FileFormat { get; set; }

        /// <summary>
        /// Document password
        /// </summary>
        public string Password { get; set; }
    }
}
