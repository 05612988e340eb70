using System;
using System.IO;

namespace Aspose.Font.Sources
{
    /// <summary>
    /// StreamSource using byte[] as source.
    /// </summary>
    public class ByteContentStreamSource : StreamSource
    {
        private byte[] fileContent;

        /// <summary>
        /// Creates instance of streams source containing the specified byte[].
        /// </summary>
        /// <param name="fileContent">Byte array with data.</param>
        public ByteContentStreamSource(byte[] fileContent)
        {
            // The array is kept by reference; later changes by the caller change what streams
            // return.
            this.fileContent = fileContent;
        }

        /// <summary>
        /// Returns a data stream.
        /// </summary>
        /// <returns>Data stream.</returns>
        public override Stream GetFontStream()
        {
            // Each call gives a new stream over the same array, starting at position zero.
            return new MemoryStream(this.fileContent);
        }

        internal override long getLength()
        {
            // Reports the array length without opening a stream.
            return this.fileContent.Length;
        }

        internal byte[] GetContent()
        {
            return this.fileContent;
        }

        public override object Clone()
        {
            // The clone shares the same byte array.
            return new ByteContentStreamSource(fileContent);
        }
    }
}
