/*
 * Each constructor sets hgbv to LoadFormat.XML and can attach an XSL stream, either opened here
 * from a file path or passed in by the caller.
 */
using System.IO;

namespace DraneZo
{
	public partial class XmlLoadOptions : LoadOptions
	{
		public XmlLoadOptions()
		{
			this.hgbv = LoadFormat.XML;
			this.xslStream = null;
		}

		public XmlLoadOptions(string xslFile)
		{
			this.hgbv = LoadFormat.XML;
			// Only this constructor sets ownsXslStream, because only here is the stream opened
			// from a path; a stream passed in leaves it false.
			this.ownsXslStream = true;
			this.xslStream = new FileStream(xslFile, FileMode.Open, FileAccess.Read);
		}

		public XmlLoadOptions(Stream xslStream)
		{
			this.hgbv = LoadFormat.XML;
			this.xslStream = xslStream;
		}

		public Stream XslStream
		{
			get
			{
				return this.xslStream;
			}
		}

		internal XmlLoadOptions.abym extraOptions;

		private bool ownsXslStream;

		private Stream xslStream;
	}
}
