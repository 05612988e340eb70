using System;
using System.IO;

namespace Aspose.Font.Sources
{
    /// <summary>
    /// Contains font file information.
    /// </summary>
    public class FontFileDefinition
    {
        private string fileName;

        private string fileExtension;

        private StreamSource streamSource;

        private long offset;

        private long fileSize;

        /// <param name="fileName">Font file name.</param>
        /// <param name="fileExtension">Real font file extension.</param>
        /// <param name="streamSource">The font file stream.</param>
        /// <param name="offset">The offset in the <see cref="T:System.IO.Stream" />.</param>
        /// <param name="fileSize">Font file size.</param>
        protected FontFileDefinition(string fileName, string fileExtension, StreamSource streamSource, long offset, long fileSize = -1L)
        {
            this.offset = offset;
            this.fileName = fileName?.ToLower();
            this.fileExtension = fileExtension?.ToLower();
            this.streamSource = streamSource;
            this.fileSize = ((fileSize == -1) ? streamSource?.GetStreamLength() ?? (-1) : fileSize);
        }

        /// <summary> Font file name. </summary>
        public string FileName => this.fileName;

        /// <summary> Real font file extension. </summary>
        public string FileExtension => this.fileExtension;

        /// <summary> The font file stream. </summary>
        public StreamSource StreamSource => this.streamSource;

        /// <summary> Offset in stream (in bytes) for each font in TTC file. </summary>
        public long Offset => this.offset;
    }
}
