using DraneZo.Devices;

namespace DraneZo
{
#pragma warning disable CS0114 // Member hides inherited member; missing override keyword
    /// <summary>
    /// Specifies the options that can be used for loading the documents in Djvu format
    /// </summary>
    public class DjvuLoadOptions : LoadOptions
    {
        /// <summary>
        /// Defaults to true; nothing here changes it.
        /// </summary>
        internal bool preferColor = true;
        
        /// <summary>
        /// Initializes a new instance of the DjvuLoadOptions class.
        /// </summary>
        public DjvuLoadOptions()
        {
            // Marks these options as DJVU so loading uses that format.
            this._format = LoadFormat.DJVU;
        }
    }
#pragma warning restore CS0114 // Member hides inherited member; missing override keyword
}
