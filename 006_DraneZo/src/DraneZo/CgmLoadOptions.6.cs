/*
 * Carries load settings for CGM input: both constructors set the load format to CGM, and the page
 * size is fixed at construction, zero by zero when none is given.
 */
using System.Drawing;

namespace DraneZo
{
    public sealed class CgmLoadOptions : LoadOptions
    {
        private SizeF pageSize;
        internal bool defaultEnabled = true;
        public CgmLoadOptions()
        {
            loadFormat = LoadFormat.CGM;
        }

        public CgmLoadOptions(SizeF pageSize)
        {
            loadFormat = LoadFormat.CGM;
            this.pageSize = pageSize;
        }

        /// <summary>
        /// Gets size of the output PDF page.
        /// </summary>
        public SizeF PageSize => pageSize;
    }
}
