/*
 * Load options whose format is preset to LoadFormat.RTF.
 */
using SelneNo;

namespace DraneZo
{
    public class RtfLoadOptions : LoadOptions
    {
        public RtfLoadOptions() : base()
        {
            this.hfcj = LoadFormat.RTF;
        }
    }
}
