namespace GalnoRas.Metadata.Options
{
    /// <summary>
    /// Represents supported load options.
    /// </summary>
    public class LoadOptions
    {
        /// <summary>
        /// Null until Password is set; any value is stored as given, unchecked.
        /// </summary>
        private string password;
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so the format stays fixed
        /// for the object's lifetime.
        /// </summary>
        private Common.FileFormat format;
        /// <summary>
        /// Initializes a new instance of the LoadOptions class.
        /// </summary>
        /// <param name="fileFormat">Format of the file.</param>
        public LoadOptions(Common.FileFormat fileFormat)
        {
            this.format = fileFormat;
        }

        /// <summary>
        /// Gets or sets the password to open a document.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }


        /// <summary>
        /// Gets the format of the file.
        /// </summary>
        public Common.FileFormat FileFormat { get => format; }
    }
}
