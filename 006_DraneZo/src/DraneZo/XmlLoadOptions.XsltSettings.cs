/*
 * Each constructor sets LoadFormat to XML and differs only in where XslStream comes from. The
 * file-path overload opens its own read-only FileStream, which throws if the file does not exist,
 * and it is the only constructor that sets hasData. The stream overload stores the caller's stream
 * as given.
 */
using System.IO;


namespace DraneZo
{
    /// <summary>
    /// Load options for XML files (using optional XSL.)
    /// </summary> 
    public partial class XmlLoadOptions : LoadOptions
    {
        internal XsltSettings xsltSettings;
        private bool hasData;

        /// <summary>
        /// Constructs LoadOptions
        /// </summary>
        public XmlLoadOptions()
        {
            this.LoadFormat = LoadFormat.XML;
            this.XslStream = null;
        }

        public XmlLoadOptions(string xslFile)
        {
            this.LoadFormat = LoadFormat.XML;
            this.hasData = true;
            this.XslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        public XmlLoadOptions(Stream xslStream)
        {
            this.LoadFormat = LoadFormat.XML;
            this.XslStream = xslStream;
        }

        public Stream XslStream { get; private set; }
    }
}
