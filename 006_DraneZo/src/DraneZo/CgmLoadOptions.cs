using System.Drawing;

namespace DraneZo
{

    /// <summary>
    /// Represents options for loading a CGM file.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        /// <summary>
        /// Stays 0 x 0 under the parameterless constructor and cannot change after construction.
        /// </summary>
        private SizeF pageSize;

        internal bool autoPageSize = true;

        /// <summary>
        /// Creates default instance of CGM Load Options.
        /// </summary>
        public CgmLoadOptions()
        {
            hipm = LoadFormat.CGM;
        }

        /// <summary>
        /// Create instance of CgmLoadOptions with specific page size.
        /// </summary>
        /// <param name="pageSize">Size of PDF page.</param>
        public CgmLoadOptions(SizeF pageSize)
        {
            // Repeated here because this constructor does not chain to the parameterless one.
            hipm = LoadFormat.CGM;
            this.pageSize = pageSize;
        }

        /// <summary>
        /// Gets page size for a resulting PDF file.
        /// </summary>
        public SizeF PageSize => pageSize;
    }
}
