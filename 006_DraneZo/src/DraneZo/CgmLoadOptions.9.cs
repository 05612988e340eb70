using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Only the SizeF constructor sets a page size; with the parameterless one, PageSize reads as
    /// default(SizeF), 0 x 0.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        private SizeF cgmPageSize = default(SizeF);
        internal bool isPageSizeSet = true;

        /// <summary>
        /// Constructs CgmLoadOptions with default page size
        /// </summary>
        public CgmLoadOptions()
        {
            base.FileFormat = LoadFormat.CGM;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmLoadOptions"/> class.
        /// </summary>
        /// <param name="pageSize">The CGM page size.</param>
        public CgmLoadOptions(SizeF pageSize)
        {
            base.FileFormat = LoadFormat.CGM;
            // Stored without validation, so zero or negative sizes pass through.
            cgmPageSize = pageSize;
        }

        /// <summary>
        /// Gets page size
        /// </summary>
        /// <value>The size of the page.</value>
        public SizeF PageSize { get { return cgmPageSize; } }
    }
}
