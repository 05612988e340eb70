using System.Drawing;

namespace DraneZo
{
    // <summary>
    // Represents the options for converting CGM to PDF.
    //</summary>
    public class CgmImportOptions : ImportOptions
    {
        /// <summary>
        /// Represents the PageSize option for converting CGM to PDF.
        /// </summary>
        private SizeF m_pageSize;

        /// <summary>
        /// Constructor of CgmImportOptions.
        /// </summary>
        public CgmImportOptions()
            : base(ImportFormat.Cgm)
        {
            // The default page is 2480 wide by 3508 high, so portrait, with the height about 1.41
            // times the width.
            m_pageSize = new SizeF(2480f, 3508f);
        }

        /// <summary>
        /// Gets or sets the page size for converting CGM to PDF.
        /// </summary>
        public SizeF PageSize { get { return m_pageSize; } set { m_pageSize = value; } }
    }
}
