using System.IO;

namespace GalnoRas.Merger.Domain.Image
{
    /// <summary>
    /// Represents page as stream.
    /// </summary>
    public abstract class Page
    {
        private readonly int pageNumber;
        private Stream stream;
        /// <summary>
        /// Instantiates Page object with the page number.
        /// </summary>
        /// <param name="pageNumber">Page Number of page</param>
        protected Page(int pageNumber):this(pageNumber, null)
        {

        }
        /// <summary>
        /// Instantiates Page object with the page number and page stream.
        /// </summary>
        /// <param name="pageNumber">Page Number of page</param>
        /// <param name="stream">Page stream</param>
        protected Page(int pageNumber, Stream stream)
        {
            // A null stream is replaced by an empty MemoryStream, so DocumentStream is never null
            // right after construction, though the setter can still assign null later.
            this.pageNumber = pageNumber;
            if (stream != null)
            {
                DocumentStream = stream;
            }
            else
            {
                DocumentStream = new MemoryStream();
            }
        }
        /// <summary>
        /// PageNumber is read-only once set; only the stream can be replaced.
        /// </summary>
        public int PageNumber { get { return pageNumber; } }
        /// <summary>
        /// Document stream
        /// </summary>
        public Stream DocumentStream{ get{ return this.stream; }  set{ this.stream = value; }  }
    }
}
