using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents options for loading XML files.
    /// </summary>
    public partial class XmlLoadOptions : LoadOptions
    {
        internal XmlLoadState xmlLoadState;
        /// <summary>
        /// True only when this object opened the stream itself from a file path, so the stream
        /// belongs here rather than to the caller.
        /// </summary>
        private bool isFileName = false;
        private Stream stream = null;

        /// <summary>
        /// Initializes a new instance without a transformation.
        /// </summary>
        public XmlLoadOptions()
        {
            fileType = LoadFormat.XML;
            stream = null;
        }

        /// <summary>
        /// Constructor with transform file parameter.
        /// </summary>
        /// <param name="xslFile">Path of the XSL file.</param>
        public XmlLoadOptions(string xslFile)
        {
            fileType = LoadFormat.XML;
            isFileName = true;
            // The file is opened here, so a missing or unreadable path throws at construction, not
            // at load time.
            stream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Constructor with transform stream parameter.
        /// </summary>
        /// <param name="xslStream">A Stream object holding the XSL transformation.</param>
        public XmlLoadOptions(Stream xslStream)
        {
            fileType = LoadFormat.XML;
            stream = xslStream;
        }

        /// <summary>
        /// Gets associated xslt stream if exists
        /// </summary>
        public Stream XslStream
        {
            // Null when no transformation was given.
            get { return stream; }
        }
    }
}
