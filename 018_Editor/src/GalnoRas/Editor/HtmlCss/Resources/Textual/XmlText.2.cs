namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
	using System.IO;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// Xml document file (<i>*.xml</i>).
	/// </summary>
	public sealed class XmlText : TextResourceBase
	{
		private static readonly TextType TYPE = TextType.Xml;

		private XmlDocument parsedDocument;


		internal XmlText(string name, string textualContent, Encoding originalEncoding) : base(name, textualContent, originalEncoding)
		{
		}

		internal XmlText(string name, Stream binaryContent, Encoding originalEncoding) : base(name, binaryContent, originalEncoding)
		{
		}

		/// <summary>
		/// Gets <see cref="System.Xml.XmlDocument" /> instance which contains whole XML resource.
		/// </summary>
		/// <value>
		///   New class instance by the first access.<br />
		///   Same (cached) class instance for later accesses.
		/// </value>
		/// <exception cref="System.Xml.XmlException">
		///   Xml is not well-formed.
		/// </exception>
		public XmlDocument ParsedDocument
		{
			get
			{
				if (this.parsedDocument == null)
				{
					XmlDocument document = new XmlDocument();
					// With a null resolver, external DTDs and entities are not fetched while
					// parsing.
					document.XmlResolver = null;
					// Parses on first access and caches the result. Malformed XML throws
					// XmlException here, and the next access tries again.
					document.LoadXml(this.TextContent);
					this.parsedDocument = document;
				}
				return this.parsedDocument;
			}
		}

		/// <inheritdoc/>
		public override TextType Type => TYPE;
	}
}
