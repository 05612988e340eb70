using DraneZo.Optimization;

namespace DraneZo
{
    /// <summary>
    /// Djvu load options.
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        /// <summary>
        /// Lenient mode is on by default for DjVu input.
        /// </summary>
        internal bool useLenientMode = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DjvuLoadOptions">DJVU load options.</see> class.
        /// </summary>
        public DjvuLoadOptions() 
        {
            // Marks the format so the input loads as DjVu.
            this.loadFormat = LoadFormat.DJVU;
        }
    }
}
