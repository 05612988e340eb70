using DraneZo;
namespace DraneZo
{
    /// <summary>
    /// Represent options for loading RTF documents
    /// </summary>
    public class RtfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the RtfLoadOptions class
        /// </summary>
        public RtfLoadOptions()
        {
            // Fixes the load format to RTF so the base options know which reader applies.
            this.LoadFormat = LoadFormat.RTF; 
        }
    }
}
