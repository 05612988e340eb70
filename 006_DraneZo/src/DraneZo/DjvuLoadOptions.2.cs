using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Class representing options for loading Djvu documents
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        internal bool enableLayers = true;

        /// <summary>
        /// Initializes an instance of the class <see cref="DjvuLoadOptions">DjvuLoadOptions</see>
        /// </summary>
        public DjvuLoadOptions() : base() 
        { 
            // Fixes the load format to DJVU for every instance; layers stay enabled by default.
            this.loadFormat = LoadFormat.DJVU; 
        }
    }
}
