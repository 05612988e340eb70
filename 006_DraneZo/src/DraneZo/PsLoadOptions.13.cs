namespace DraneZo
{
    public sealed class PsLoadOptions : LoadOptions
    {
        /// <summary>
        /// Null by default. The array is stored and returned as is, not copied.
        /// </summary>
        private string[] fontsFolders;

        public PsLoadOptions()
        {
            // Every instance of these options loads as PS.
            hawa = Pdf.LoadFormat.PS;
        }

        /// <summary>
        /// Gets a value indicating the folders with fonts being included. Default value is null.
        /// </summary>
        public string[] FontsFolders
        {
            get
            {
                return fontsFolders;
            }

            set
            {
                fontsFolders = value;
            }
        }
    }
}
