namespace DraneZo
{
    /// <summary>
    /// Class that allows setting different optional parameters that affect the conversion of a document from PS format to PDF
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null until set. The setter stores the array reference as given, without copying it.
        /// </summary>
        private string[] fontsFolders;
        /// <summary>
        /// Fonts are replaced by TTF alternatives unless this is turned off.
        /// </summary>
        private bool convertFontsToTTF = true;

        /// <summary>
        /// Initializes a new instance of <see cref="PsLoadOptions"/> class.
        /// </summary>
        public PsLoadOptions()
        {
            // The load format is always fixed to PS for these options.
            this.LoadFormat = LoadFormat.PS;
        }

        /// <summary>
        /// Gets or sets folders with fonts which are used by PS documents.
        /// </summary>
        public string[] FontsFolders
        {
            get => this.fontsFolders;
            set => this.fontsFolders = value;
        }

        /// <summary>
        /// Gets or sets <see cref="bool"/> property indicating whether it is necessary to replace fonts by alternative TTF-fonts.
        /// </summary>
        public bool ConvertFontsToTTF
        {
            get => this.convertFontsToTTF;
            set => this.convertFontsToTTF = value;
        }
    }
}
