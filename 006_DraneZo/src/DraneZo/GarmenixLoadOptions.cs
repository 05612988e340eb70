namespace DraneZo
{
    /// <summary>
    /// Load options for Garmenix format
    /// </summary>
    public class GarmenixLoadOptions : LoadOptions
    {
        internal bool AllowGarmenixFormat = true;
        public GarmenixLoadOptions()
        {
            // Every instance gets LoadFormat.GARMENIX at construction, so callers need not set the
            // format.
            hgvs = LoadFormat.GARMENIX;
        }
    }
}
