namespace DraneZo
{
    /// <summary>
    /// Save options for Garmenix format
    /// </summary>
    public class GarmenixSaveOptions : DraneZo.UnifiedSaveOptions
    {
        internal bool AllowGarmenixFormat = true;

        /// <summary>
        /// Initialize GarmenixSaveOptions
        /// </summary>
        public GarmenixSaveOptions() 
        {
            // Every instance gets SaveFormat.Garmenix at construction, so callers need not set the
            // format.
            hivw = SaveFormat.Garmenix;
        }
    }
}
