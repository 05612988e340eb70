using System.Drawing;

namespace DraneZo   
{
    /// <summary>
    /// Represents import options for CGM image format.
    /// </summary>
    public class CgmImportOptions : ImportOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CgmImportOptions"/> class.
        /// </summary>
        public CgmImportOptions() : base(ImportFormat.Cgm) => 
            this.PageSize = new SizeF(2480, 3508);

        /// <summary>
        /// The constructor always assigns this, so a new instance starts with a non-empty size; the
        /// setter replaces width and height together.
        /// </summary>
        private SizeF pageSize; 

        /// <summary>
        /// Gets or sets the size of a page.
        /// The origin of coordinate system is in the bottom left corner of the page.
        /// Default value is size of A4 page in points. 
        /// </summary>
        public SizeF PageSize 
        {
            get => this.pageSize;
            set => this.pageSize = value;
        }
    }
}
