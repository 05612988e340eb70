namespace DraneZo
{
    /// <summary>
    /// Used to specify loading options for DJVU files
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        /// <summary>
        /// Starts as true; nothing in this class changes it.
        /// </summary>
        internal bool defaultEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DjvuLoadOptions"/> class.
        /// </summary>
        public DjvuLoadOptions()
        {
            // Every instance sets the load format to DJVU.
            this.loadFormat = LoadFormat.DJVU;
        }
    }
}
