namespace DraneZo
{
    /// <summary>
    /// Load options for DJVU documents
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        /// <summary>
        /// Defaults to true. Being internal, it cannot be set from outside the assembly.
        /// </summary>
        internal bool ExtractTextFromImageLayer = true;
        /// <summary>
        /// Load options for DJVU documents
        /// </summary>
        public DjvuLoadOptions()
            : base()
        {
            // Makes the base options load the document as DJVU.
            LoadFormat = LoadFormat.DJVU;
        }        
    }    
}
