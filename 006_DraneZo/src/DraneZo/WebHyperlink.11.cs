using System;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Describes web hyperlinks. For example, website, email address, FTP server URL.
	/// </summary>
	public sealed class WebHyperlink : Hyperlink
	{
		/// <summary>
		/// URL to web resource.
		/// </summary>
		private string _url;

		public WebHyperlink(string url)
		{
			_url = url;
		}

		/// <summary>
		/// Gets or sets URL to web resource.
		/// For example, website, email address, FTP server URL.
		/// </summary>
		public string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}

		internal override void WriteXml(XmlTextWriter writer)
		{
			// Url is the only value written; a hyperlink is restored from this one attribute.
			writer.WriteAttributeString(StringDecoder.cnxq(-1297715161), Url);
		}

		internal override void ReadXml(XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			// Every attribute is read into Url regardless of its name, so the last one wins; with
			// no attributes Url keeps its value.
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				Url = Convert.ToString(reader.Value);
			}
		}
	}
}
