namespace DraneZo
{
    /// <summary>
    /// Represents file hyperlink
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        /// <summary>
        /// Holds the ExtendedBoolean default value until NewWindow is set.
        /// </summary>
        private ExtendedBoolean newWindow;

        private string path;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">Path to the file</param>
        public FileHyperlink(string path)
        {
            // The path is stored as given, with no check for null, existence or format.
            this.path = path;
        }

        /// <summary>
        /// Gets or sets value showing whether system is to open file in new window or not
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get
            {
                return this.newWindow;
            }

            set
            {
                this.newWindow = value;
            }
        }

        /// <summary>
        /// Gets or sets relative path to where file to open located
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
            }
        }
    }
}
