namespace DraneZo
{
    /// <summary>
    /// Represent class for processing text file.
    /// </summary>
    public class TxtLoadOptions : LoadOptions
    {
        /// <summary>
        /// Fixes the load format to TXT, so these options always describe a plain-text source.
        /// </summary>
        public TxtLoadOptions() :
            base(LoadFormat.TXT)
        {
        }
    }
}
