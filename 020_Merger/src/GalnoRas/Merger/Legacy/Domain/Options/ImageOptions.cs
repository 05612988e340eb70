using System;
using System.Collections.Generic;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.ConvertToImages method when converting document to images.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class ImageOptions : PagedOptions
    {
        private int resolution;        
        
        /// <summary>
        /// Initializes a new instance of ImageOptions class.
        /// </summary>
        public ImageOptions()
            : this(new List<int>())
        {

        }

        /// <summary>
        /// Initializes a new instance of ImageOptions class with specific page numbers.
        /// </summary>
        /// <param name="pageNumbers">The list of page numbers.</param>
        public ImageOptions(List<int> pageNumbers)
            : this(pageNumbers, FileFormat.Undefined, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of ImageOptions class with specific page numbers, document format and document password.
        /// </summary>
        /// <param name="pageNumbers">The list of page numbers.</param>
        /// <param name="format">The document format.</param>
        /// <param name="password">the document password.</param>
        public ImageOptions(List<int> pageNumbers, FileFormat format, string password) : base(format, password, pageNumbers)
        {
            Resolution = 300;
        }

        /// <summary>
        /// Gets or sets the resolution of created images.
        /// </summary>
        public int Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }
    }
}
