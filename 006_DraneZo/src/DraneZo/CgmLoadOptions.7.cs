using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Class containing load option used by <see cref="Document"></see> object.
    /// </summary>
    public sealed class CgmLoadOptions : LoadOptions
    {
        internal bool UseDefaultSize = true;

        /// <summary>
        /// Constructs default LoadOptions for CGM file format.
        /// It gets format of the input file from the file content.
        /// </summary>
        public CgmLoadOptions () : base()
        {
            // pageSize is not assigned here, so PageSize reads as an empty SizeF with zero width
            // and height.
            this.Format = LoadFormat.CGM;            
        }

        /// <summary>
        /// Constructs LoadOptions for CGM file format with default or custom page size.
        /// It gets format of the input file from the file content.
        /// </summary>
        public CgmLoadOptions(SizeF pageSize) : base()
        {
            this.Format = LoadFormat.CGM;
            // The size is kept as given; nothing here rejects zero or negative dimensions.
            this.pageSize = pageSize;
        }

        private SizeF pageSize;

        /// <summary>
        /// Gets the size of a page.
        /// The origin of coordinate system is in the bottom left corner of the page.
        /// Default value is size of A4 page in points. 
        /// </summary>
        public SizeF PageSize => this.pageSize;
    }
}
