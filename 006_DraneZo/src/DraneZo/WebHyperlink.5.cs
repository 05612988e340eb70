namespace DraneZo
{
	/// <summary>
	///     Represents a web hyperlink.
	/// </summary>
	public sealed class WebHyperlink : Hyperlink
	{
		private string _url;

		/// <summary>
		///     Creates a web hyperlink object with specified url.
		/// </summary>
		/// <param name="url">Used for website address specification.</param>
		public WebHyperlink(string url)
		{
			_url = url;
		}

		/// <summary>Sets or gets the target of this link.</summary>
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

		/// <exclude />
		internal override void WriteXml(System.Xml.XmlTextWriter writer)
		{
			// Url is the only attribute written, and ReadXml reads it back.
			writer.WriteAttributeString(StringTable.GetString(516262807), Url);
		}

		/// <exclude />
		internal override void ReadXml(System.Xml.XmlReader reader)
		{
			int attributeCount = reader.AttributeCount;
			// Every attribute overwrites Url whatever its name, so the last one wins. An element
			// with no attributes leaves Url unchanged.
			for (int i = 0; i < attributeCount; i++)
			{
				reader.MoveToAttribute(i);
				Url = System.Convert.ToString(reader.Value);
			}
		}
	}
}
