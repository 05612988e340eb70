using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents a CGM import options that can be used during the PDF file
    /// conversion from CGM file.
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        /// <summary>
        /// Represents pdf file page size.
        /// </summary>
        private SizeF pageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="CgmImportOptions" /> class.
        /// </summary>
        public CgmImportOptions() : base(ImportFormat.Cgm)
        {
            // Default page size, kept until PageSize is assigned.
            this.pageSize = new SizeF (2480, 3508);
        }

        /// <summary>
        /// Gets or sets PDF file page size.
        /// </summary>
        /// <value> Default is 2480 by 3508.</value>
        public SizeF PageSize
        {
            get
            {
                return this.pageSize;
            }

            set
            {
                // Any value is stored, including zero or negative sizes.
                this.pageSize = value;
            }
        }
    }
}
