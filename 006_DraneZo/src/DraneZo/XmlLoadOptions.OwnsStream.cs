using System.IO;

namespace DraneZo
{
	/// <summary>
	/// Represents Class that provides configurations of options, used while loading
	/// </summary>
	public partial class XmlLoadOptions : LoadOptions
	{
		internal XmlLoadSettings LoadSettings;

		private bool ownsStream;

		private Stream xslStream;

		/// <summary> 
		/// Initializes a new instance of the <see cref="T:DraneZo.XmlLoadOptions" /> class.
		/// </summary>
		/// <param name="xslFile">File path to data XSL template.</param>
		public XmlLoadOptions(string xslFile)
		{
			base.DocumentType = LoadFormat.XML;
			// This overload opens the file itself, so the options mark the stream as their own; a
			// missing or unreadable path throws here from the FileStream constructor.
			ownsStream = true;
			xslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.XmlLoadOptions" /> class.
        /// </summary>
        public XmlLoadOptions()
        {
            base.DocumentType = LoadFormat.XML;
            xslStream = null;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.XmlLoadOptions" /> class.
		/// </summary>
		/// <param name="xslStream">Xsl data template stream.</param>
		public XmlLoadOptions(Stream xslStream)
		{
			base.DocumentType = LoadFormat.XML;
			// A stream supplied by the caller is kept as given and is not marked as owned.
			this.xslStream = xslStream;
		}

		/// <summary>
		/// Gets a XSL data template stream.
		/// </summary>
		public Stream XslStream
		{
			get
			{
				return xslStream;
			}
		}
    }
}
