using System;
using System.IO;

namespace GalnoRas.Merger.Legacy.Domain.Image
{
    /// <summary>
    /// Represents a visual element of a document page.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public abstract class Page
    {
        private readonly int pageNumber;
        private Stream documentStream;

        /// <summary>
        /// Initializes a new instance of page class with a specific page number.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        protected Page(int pageNumber) : this(pageNumber, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of page class with a specific page number and a stream.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="stream">The stream.</param>
        protected Page(int pageNumber, Stream stream)
        {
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
        /// Gets a page number in a document.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
        }

        /// <summary>
        /// Gets a stream containing visual element of a document page.
        /// </summary>
        public Stream DocumentStream
        {
            get
            {
                return documentStream;
            }

            set
            {
                documentStream = value;
            }
        }
    }
}
