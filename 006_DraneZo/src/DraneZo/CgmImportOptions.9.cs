using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents import options for CGM files.
    /// </summary> 
    public class CgmImportOptions : ImportOptions
    {
        /// <summary>
        /// Always holds a value: the constructor sets the A4 default before any caller can read it.
        /// </summary>
        private SizeF vectorPageSize;
        /// <summary>
        /// Initializes a new instance of the <see cref="CgmImportOptions"/> class.
        /// </summary>
        public CgmImportOptions()
            : base(ImportFormat.Cgm)
        {
            // default page size A4
            this.vectorPageSize = new SizeF(2480, 3508);
        }

        /// <summary>
        /// Gets or sets the default size of the CGM pages. The default value is A4 (2480 x 3508)
        /// </summary>
        public SizeF PageSize
        {
            get
            {
                return this.vectorPageSize;
            }
            set
            {
                // Stored as given; zero or negative dimensions are not rejected.
                this.vectorPageSize = value;
            }
        }
    }
}
