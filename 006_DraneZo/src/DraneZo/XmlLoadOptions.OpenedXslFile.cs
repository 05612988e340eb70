using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Class is responcible for defining LoadOptions while converting XML to PDF
    /// </summary>
    public partial class XmlLoadOptions : LoadOptions
    {
        /// <summary>
        /// State of loading
        /// </summary>
        internal XmlLoadState loadState;

        private bool OpenedXslFile;

        /// <summary>
        /// Backing up field of the XSL stream
        /// </summary>
        private Stream xslStream;

        public XmlLoadOptions()
        {
            this.LoadFormat = LoadFormat.XML;
            this.xslStream = null;
        }

        /// <summary>
        /// The stylesheet file is opened here, so a missing or unreadable file throws from the
        /// constructor rather than during loading.
        /// </summary>
        public XmlLoadOptions(string xslFile)
        {
            this.LoadFormat = LoadFormat.XML;
            // Only this constructor sets the flag. The other constructors leave it false.
            this.OpenedXslFile = true;
            this.xslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// The caller's stream is kept as given. Null is accepted and leaves the same state as the
        /// parameterless constructor.
        /// </summary>
        public XmlLoadOptions(Stream xslStream)
        {
            this.LoadFormat = LoadFormat.XML;
            this.xslStream = xslStream;
        }

        public Stream XslStream
        {
            get { return xslStream; }
        }
    }
}
