namespace DraneZo
{
    /// <summary>
    /// Represents options to control how documents in PS format are loaded.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stays null until assigned. The setter stores the array reference it is given.
        /// </summary>
        private string[] _fontsFolders;
        /// <summary>
        /// True by default, so fonts are converted unless the caller turns this off.
        /// </summary>
        private bool _convertFontsToTtf = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PsLoadOptions"/> class.
        /// </summary>
        public PsLoadOptions() : base()
        {
            LoadFormat = LoadFormat.PS;
        }

        /// <summary>
        /// Gets or sets the font search folders.
        /// </summary>
        public string[] FontsFolders { get => _fontsFolders; set => _fontsFolders = value; }

        /// <summary>
        /// Gets or sets a value indicating whether each font that does not already exist in TTF format must be converted to TTF.
        /// </summary>
        public bool ConvertFontsToTTF { get => _convertFontsToTtf; set => _convertFontsToTtf = value; }
    }
}
