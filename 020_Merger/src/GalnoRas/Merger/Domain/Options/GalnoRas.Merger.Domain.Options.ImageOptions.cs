using GalnoRas.Merger.Domain.Format;
using System.Collections.Generic;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Represents image rendering options.
    /// </summary>
    public class ImageOptions : PagedOptions
    {
        /// <summary>
		/// Creates instance of ImageOptions with options for all pages in original document.
		/// </summary>
        public ImageOptions() : this(new List<int>()){}

        /// <summary>
        /// Creates instance of ImageOptions with options for the specified pages in original document.
		/// </summary>
        /// <param name="pageNumbers">Page Numbers of original document to convert.</param>
        public ImageOptions(List<int> pageNumbers) : this(pageNumbers, FileFormat.Undefined, null){}
        
        /// <summary>
		/// Creates instance of ImageOptions with options for the specified pages in original document.
		/// </summary>
		/// <param name="pageNumbers">Page Numbers of original document to convert.</param>
		/// <param name="format">Format of original file.</param>
		/// <param name="password">Password to open original file.</param>
		public ImageOptions(List<int> pageNumbers, FileFormat format, string password) : base(format, password, pageNumbers)
        {
            // Every constructor ends here, so Resolution defaults to 300 unless changed afterward.
            this.Resolution = 300;
        }
        /// <summary>
        /// Rendering image's resolution.
        /// </summary>
        public int Resolution { get; set; }

    }
}
