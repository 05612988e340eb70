namespace DraneZo
{
    /// <summary>
    /// Represents load option for PS documents.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        private string[] _FontsFolders;

        /// <summary>
        /// True by default, so conversion happens unless the caller opts out.
        /// </summary>
        private bool _ConvertFontsToTTF = true;

        /// <summary>
        /// Gets or sets the additional folders with fonts.
        /// </summary>
        public string[] FontsFolders
        {
            get => this._FontsFolders;
            set
            {
                // The array is stored by reference, so later edits to its elements by the caller
                // are seen here.
                this._FontsFolders = value;
            }
        }


        /// <summary>
        /// Gets or sets the  flag, which set flag for converting Type1-fonts in PDF to TrueType. Defaults to true.
        /// </summary>
        public bool ConvertFontsToTTF
        {
            get => this._ConvertFontsToTTF;
            set
            {
                this._ConvertFontsToTTF = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.PsLoadOptions"/>class. 
        /// </summary>
        public PsLoadOptions()
            : base()
        {
            // Runs after the base constructor, so this sets the format to PostScript regardless of
            // what the base assigned.
            this.LoadFormat = LoadFormat.PS;
        }
    }
}
