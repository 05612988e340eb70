using System;
using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain.Options.Contracts
{
    /// <summary>
    /// Base class for options classes.
    /// </summary>
    /// <seealso cref="JoinOptions"/>
    /// <seealso cref="ImageOptions"/>
    /// <seealso cref="OrientationOptions"/>
    /// <seealso cref="PageSplitOptions"/>
    /// <seealso cref="RangeOptions"/>
    /// <seealso cref="RemovePagesOptions"/>
    /// <seealso cref="MoveOptions"/>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public abstract class Options
    {
        private FileFormat fileFormat;
        private string password;

        /// <summary>
        /// Initializes a new instance of Options class.
        /// </summary>
        protected Options()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of Options class from fileFormat and password.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password.</param>
        protected Options(FileFormat fileFormat, string password)
        {
            FileFormat = fileFormat;
            Password = password;
        }

        /// <summary>
        /// Gets or sets the file format.
        /// </summary>
        public FileFormat FileFormat
        {
            get { return fileFormat; }
            set { fileFormat = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
    }
}
