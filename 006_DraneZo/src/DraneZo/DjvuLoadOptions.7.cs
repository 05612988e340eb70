namespace DraneZo
{
    /// <summary>
    /// Represents DJVU load options
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        /// <summary>
        /// Partial loading is allowed by default.
        /// </summary>
        internal bool allowPartialLoad = true;

        /// <summary>
        /// Initializes a new instance of the DjvuLoadOptions class
        /// </summary>
        public DjvuLoadOptions()
        {
            // Marks these options for DjVu input.
            LoadFormat = LoadFormat.DJVU;
        }
    }
}
