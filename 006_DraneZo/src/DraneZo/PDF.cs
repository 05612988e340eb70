using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo
{
    /// <summary>
    /// Represents load options for the GARMENIX format.
    /// </summary>
    public class GarmenixLoadOptions : DraneZo.LoadOptions
    {
        internal bool enabled = true;

        /// <summary>
        /// Initializes new instance of the GarmenixLoadOptions class 
        /// </summary>
        public GarmenixLoadOptions()
        {
            // Fixes the inherited load format so these options always select GARMENIX.
            loadFormat = LoadFormat.GARMENIX;
        }
    }

    public class GarmenixSaveOptions : UnifiedSaveOptions
    {
        internal bool enabled = true;

        public GarmenixSaveOptions()
        {
            // Fixes the inherited save format so these options always select GARMENIX.
            saveFormat = SaveFormat.Garmenix;
        }
    }
}
