namespace DraneZo
{
    /// <summary>
    /// Activation of the hyperlink opens the specified existing file in the system.
    /// </summary>
    public sealed class FileHyperlink : Hyperlink
    {
        /// <summary>
        /// Creates hyperlink to the file.
        /// </summary>
        /// <param name="path">Exact path to the file in the local file system.</param>
        public FileHyperlink(string path)
        {
            // The path is stored as given. It is not checked for existence or resolved here.
            _path = path;
        }

        /// <summary>
        /// Gets or sets the flag indicating whether to open a new window to open a file, if this flag is set, the file will be opened in the same window where the PDF document is open.
        /// 
        /// If the setting value is not specified, it is taken from the settings of the used PDF viewer.
        /// </summary>
        public ExtendedBoolean NewWindow
        {
            get
            {
                return _newWindow;
            }
            set
            {
                _newWindow = value;
            }
        }


        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        /// <summary>
        /// Holds default(ExtendedBoolean) until NewWindow is set.
        /// </summary>
        private ExtendedBoolean _newWindow;
        private string _path;
    }
}
