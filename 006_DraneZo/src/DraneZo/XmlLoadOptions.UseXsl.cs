/*
 * Sets up XML loading with an optional XSL source: each constructor sets the load format to XML,
 * and the XSL stream is left null, opened read-only from a file path, or taken from the caller.
 */
using System.IO;

namespace DraneZo
{
	public partial class XmlLoadOptions : LoadOptions
	{
		internal XmlLoadState loadState;
		private bool useXls = false;
		/// <summary>
		/// XSL stream
		/// </summary>
		private Stream m_xsl_stream = null;

        public XmlLoadOptions()
        {
            LoadFormat = LoadFormat.XML;
            m_xsl_stream = null;
        }

        public XmlLoadOptions(string xslFile)
        {
            LoadFormat = LoadFormat.XML;
            useXls = true;
            m_xsl_stream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        public XmlLoadOptions(Stream xslStream)
        {
            LoadFormat = LoadFormat.XML;
            m_xsl_stream = xslStream;
        }
        /// <summary>
        /// Null when the parameterless constructor was used.
        /// </summary>
        public Stream XslStream { get { return m_xsl_stream; } }
	}
}
