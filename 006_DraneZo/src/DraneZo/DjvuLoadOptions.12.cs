namespace DraneZo
{
    /// <summary>
    /// The DJVU load options.
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool preserveImages = true;

        /// <summary>
        /// Ctor of DJVU load options.
        /// </summary>
        public DjvuLoadOptions()
        {
            // Ties these options to DjVu input; preserveImages defaults to true.
            this.PdfFileFormat = LoadFormat.DJVU;
        }
    }
}
