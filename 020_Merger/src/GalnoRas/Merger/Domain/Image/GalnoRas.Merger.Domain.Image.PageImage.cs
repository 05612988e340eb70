using System.IO;

namespace GalnoRas.Merger.Domain.Image
{
    /// <summary>
    /// Represents page as image.
    /// </summary>
    public class PageImage : Page
    {
        /// <summary>
        /// Instantiates PageImage object with page number.
        /// </summary>
        /// <param name="pageNumber">Page number for page image.</param>
        public PageImage(int pageNumber) : base(pageNumber)
        {
        }
        /// <summary>
        /// Instantiates PageImage object with page number and page stream.
        /// </summary>
        /// <param name="pageNumber">Page number for page image.</param>
        /// <param name="stream">Page stream</param>
        public PageImage(int pageNumber, Stream stream) : base(pageNumber, stream)
        {
            // A supplied stream is rewound to position 0 so that readers start at the beginning;
            // this assumes the stream can seek, and one that cannot will throw here.
            if (stream != null)
            {
                stream.Position = 0;
            }
        }
    }
}
