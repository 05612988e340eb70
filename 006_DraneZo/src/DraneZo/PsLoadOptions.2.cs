namespace DraneZo
{
    /// <summary>
    /// Provides the specific options for loading PS file.
    /// </summary>
    public sealed class PsLoadOptions : DraneZo.LoadOptions
    {
        /// <summary>
        /// Null until set. The setter keeps the caller's array itself, so later edits to that array
        /// are seen here.
        /// </summary>
        private string[] _fontsFolders;
        private bool _convertFontsToTTF = true;

        public PsLoadOptions() 
        {
            // Marks these options as PostScript input.
            this.FileSignature = LoadFormat.PS;
        }

        /// <summary>
        /// Gets a collection of fonts folders which need to be used during processing of PS message to load/recongize PS file.
        /// </summary>
        public string[] FontsFolders
        {
            get { return this._fontsFolders; }
            set { this._fontsFolders = value; }
        }

        /// <summary>
        /// Gets or sets the flag indicating if embedded PostScript fonts should be converted to embedded TrueType format.
        /// </summary>
        public bool ConvertFontsToTTF
        {
            get => _convertFontsToTTF;
            set => _convertFontsToTTF = value;
        }
    }
}
