namespace DraneZo
{
    /// <summary>
    /// Load options for CorelDraw files
    /// </summary>
    public class CdrLoadOptions : LoadOptions
    {
        internal bool Flag = true;
        /// <summary>
        /// Constructor
        /// </summary>
        public CdrLoadOptions()
        {
            // Records CDR as the format these options load.
            herv = LoadFormat.CDR;
        }
    }
}
