/*
 * Sets the load format to XML and can attach an XSL stream, either opened here from a file path or
 * passed in by the caller; ownsXslStream records which of the two applies.
 */
using System.IO;

namespace DraneZo
{
    public partial class XmlLoadOptions : LoadOptions
    {
        internal XmlLoadState loadState;
        /// <summary>
        /// True only when the constructor opened the stream itself from a path; a stream passed in
        /// by the caller leaves it false.
        /// </summary>
        private bool ownsXslStream;
        private Stream xslStream;

        public XmlLoadOptions()
        {
            LoadFormat = LoadFormat.XML;
            xslStream = null;
        }

        public XmlLoadOptions(string xslFile)
        {
            LoadFormat = LoadFormat.XML;
            ownsXslStream = true;
            xslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        public XmlLoadOptions(Stream xslStream)
        {
            LoadFormat = LoadFormat.XML;
            this.xslStream = xslStream;
        }

        public Stream XslStream { get => xslStream; }
    }
}
