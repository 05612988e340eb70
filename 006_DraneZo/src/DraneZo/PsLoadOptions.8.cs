namespace DraneZo
{
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null until set; the setter stores the caller's array itself, so later changes to that
        /// array show through.
        /// </summary>
        private string[] fontsFolders;
        private bool convertFontsToTtf = true;

        public PsLoadOptions()
        {
            // Marks these options as loading PostScript.
            this.herv = DraneZo.LoadFormat.PS;
        }
        
        /// <summary>
        /// Gets or sets a set of the fonts folders.
        /// </summary>
        public string[] FontsFolders
        {
            get { return this.fontsFolders; }
            set { this.fontsFolders = value; }
        }

        /// <summary>
        /// Convert fonts from [PS Type 1] to [TrueType]. Or register them as a [PS Type 1].
        /// </summary>
        public bool ConvertFontsToTTF
        {
            get { return this.convertFontsToTtf; }
            set { this.convertFontsToTtf = value; }
        }
    }
}
