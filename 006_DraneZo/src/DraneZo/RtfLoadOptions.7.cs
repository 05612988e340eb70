namespace DraneZo
{
    /// <summary>
    /// Specifies the load options for loading <see cref="Document"/> from a Rich Text Format (RTF) file.
    /// </summary>
    public class RtfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtfLoadOptions"/> class.
        /// </summary>
        public RtfLoadOptions()
        {
            // This fixes the format read by the base loader, so RTF input is never parsed as
            // another format.
            _loadFormat = LoadFormat.RTF;
        }
    }
}
