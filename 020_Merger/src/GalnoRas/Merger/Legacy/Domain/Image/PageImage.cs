using System;
using System.IO;

namespace GalnoRas.Merger.Legacy.Domain.Image
{
    /// <summary>
    /// Represents specific of page image with PageNumber property.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class PageImage : Page
    {
        /// <summary>
        /// Initializes a new instance of PageImage class a specific page number.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        public PageImage(int pageNumber) : base(pageNumber)
        {

        }

        /// <summary>
        /// Initializes a new instance of PageImage class with a specific page number and a stream.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        public PageImage(int pageNumber, Stream stream) : base(pageNumber, stream)
        {
            if (stream != null)
            {
                stream.Position = 0;
            }
        }

    }
}
