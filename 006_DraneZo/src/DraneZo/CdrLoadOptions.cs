namespace DraneZo
{
    /// <summary>
    /// Load options for CDR
    /// </summary>
    public class CdrLoadOptions : LoadOptions
    {
        internal bool ForceLoad = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CdrLoadOptions" /> class.
        /// </summary>
        public CdrLoadOptions()
        {
            // Every instance reports CDR as its load format. ForceLoad starts as true.
            this.LoadFormat = DraneZo.LoadFormat.CDR;
        }
    }
}
