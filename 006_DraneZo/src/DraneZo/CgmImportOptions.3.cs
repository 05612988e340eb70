using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Provides options that control how a CGM file is converted to a PDF document.
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        private SizeF pageSize;

        /// <summary>
        /// The constructor.
        /// </summary>
        public CgmImportOptions() : base(ImportFormat.Cgm)
        {
            // Width 2480 by height 3508 is portrait, with a ratio of 3508 / 2480 ≈ 1.414, the
            // A-series √2 proportion.
            this.pageSize = new SizeF(2480, 3508); // A4
        }

        /// <summary>
        /// Image page size. The default PageSize is (2480, 3508), an A4 size page.
        /// </summary>
        public SizeF PageSize
        {
            get { return this.pageSize; }
            set { this.pageSize = value; }
        }
    }
}
