namespace DraneZo
{
    /// <summary>
    /// Represents load options for a PS format.
    /// </summary>
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null until assigned. No validation is done on the array or its entries.
        /// </summary>
        private string[] fontsFolders;

        /// <summary>
        /// Initializes a new instance of the <see cref="PsLoadOptions"/> class.
        /// </summary>
        public PsLoadOptions()
        {
            // Marks these options as loading PostScript input.
            hbeg = LoadFormat.PS;
        }

        /// <summary>
        /// Gets or sets the array of folders with fonts.
        /// </summary>
        public string[] FontsFolders
        {
            get => fontsFolders;
            set => fontsFolders = value;
        }
    }
}
