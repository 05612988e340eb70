using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents Hyperlink, that point to website URI.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        /// <summary>
        /// This is not validated. It may hold null or any string.
        /// </summary>
        private string _url;
        /// <summary>
        /// Initializes new instance of website URL link.
        /// </summary>
        /// <param name="url">Page address (URI)</param>
        public WebHyperlink(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Gets or sets the website URI, which current <see cref="Hyperlink"/> points to.
        /// </summary>
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
            }
        }
        internal override void WriteXml(XmlTextWriter writer)
        {
            // Only the URL is serialized. Any other hyperlink state is not written.
            writer.WriteAttributeString(@"url", Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            var count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                // Every attribute overwrites Url whatever its name, so the value of the last
                // attribute read is the one kept. With no attributes, Url is unchanged.
                Url = System.Convert.ToString(reader.Value);
            }
        }
    }
}
