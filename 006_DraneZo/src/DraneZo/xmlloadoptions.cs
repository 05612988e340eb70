using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Options to load xml file into Pdf document
    /// </summary>
    public partial class XmlLoadOptions : LoadOptions
    {
        internal XmlLoadState xmlLoadState;
        private bool _useXslStream;
        private Stream _xslStream;

        /// <summary>
        /// XmlLoadOptions constructor
        /// </summary>
        public XmlLoadOptions()
        {
            loadFormat = LoadFormat.XML;
            _xslStream = null;
        }

        /// <summary>
        /// XmlLoadOptions constructor
        /// </summary>
        /// <param name="xslFile">Template file</param>
        public XmlLoadOptions(string xslFile)
        {
            loadFormat = LoadFormat.XML;
            _useXslStream = true;
            // The file is opened for reading when the options are built, so a missing path throws
            // FileNotFoundException from this constructor.
            _xslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// XmlLoadOptions constructor
        /// </summary>
        /// <param name="xslStream">Template stream</param>
        public XmlLoadOptions(Stream xslStream)
        {
            loadFormat = LoadFormat.XML;
            // The caller's stream reference is kept as is; a null stream leaves XslStream
            // returning null.
            _xslStream = xslStream;
        }

        /// <summary>
        /// Gets template
        /// </summary>
        public Stream XslStream
        {
            get { return _xslStream; }
        }
    } 
}
