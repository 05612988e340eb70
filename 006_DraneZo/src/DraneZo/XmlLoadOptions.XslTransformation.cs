using DraneZo.Forms;
using DraneZo.Facades;
using System.IO;
using Aspose.Foundation.UriResolver;

namespace DraneZo
{
	/// <summary>
	/// Class XmlLoadOptions.
	/// </summary>
	public partial class XmlLoadOptions : LoadOptions
	{
		internal XmlParseState m_convertOption;
		private bool m_needXslTransformation;
        private Stream m_xslFileStream;

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlLoadOptions"/> class.
		/// </summary>
		public XmlLoadOptions()
			: base()
		{
			this.m_formatType = LoadFormat.XML;
            // A null stream means no stylesheet is applied.
            m_xslFileStream = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlLoadOptions"/> class.
		/// </summary>
		/// <param name="xslFile">The XSL file.</param>
		public XmlLoadOptions(string xslFile)
			: base()
		{
			this.m_formatType = LoadFormat.XML;
			this.m_needXslTransformation = true;
            // The file is opened at once, so a missing file throws here. The stream stays open
            // behind XslStream, and this class never closes it.
            this.m_xslFileStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlLoadOptions"/> class.
        /// </summary>
        /// <param name="xslStream">The XSL stream.</param>
        public XmlLoadOptions(Stream xslStream)
            : base()
        {
            this.m_formatType = LoadFormat.XML;
            // The caller's stream is kept as given, not copied.
            this.m_xslFileStream = xslStream;
        }

		/// <summary>
		/// Gets the XSL stream.
		/// </summary>
		/// <value></value>
		public Stream XslStream
		{
			get { return this.m_xslFileStream; }
		}
	}
}
