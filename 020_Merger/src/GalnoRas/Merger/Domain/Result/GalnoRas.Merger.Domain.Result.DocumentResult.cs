using System.IO;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// DocumentResult, which represents operation result for a single document
    /// </summary>
    public class DocumentResult 
    {
        // Document stream
        private Stream stream;
        // Document format
        private FileFormat fileFormat;

        /// <summary>
        /// Initialization of a DocumentResult instance.
        /// </summary>
        /// <param name="stream">document as a stream</param>
        /// <param name="fileFormat">document format</param>
        public DocumentResult(Stream stream, FileFormat fileFormat)
        {
            Stream = stream;
            FileFormat = fileFormat;
        }

        /// <summary>
        /// Document stream
        /// </summary>
        public Stream Stream
        {
            get { return stream; }
            set { stream = value; }
        }

        /// <summary>
        /// Document format
        /// </summary>
        public FileFormat FileFormat
        {
            get { return fileFormat; }
            set { fileFormat = value; }
        }
        /// <summary>
        /// The field is named PageOffset but is read and written as the page count.
        /// </summary>
        private int PageOffset;
        internal int getPageCount()
        {
            return PageOffset;
        }
        internal void setPageCount(int value)
        {
            PageOffset = value;
        }
    }
}
