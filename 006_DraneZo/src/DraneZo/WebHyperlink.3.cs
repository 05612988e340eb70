using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Provides properties to work with web hyperlink action
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        /// <summary>
        /// Constructor for WebHyperlik
        /// </summary>
        /// <param name="url">URL string to bound hyperlink to</param>
        public WebHyperlink(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Get or set the URL of the bound web page
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            // The address is written as the "URL" attribute, which ReadXml reads back.
            writer.WriteAttributeString("URL", Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
	        // With no attributes, Url keeps its current value. Afterwards, the reader is left
	        // positioned on the last attribute.
	        int ac = reader.AttributeCount;
	        for(int i = 0; i < ac; i++)
			{
			    reader.MoveToAttribute(i);
                Url = System.Convert.ToString(reader.Value);
			}
		}
	}
}
