/*
 * A hyperlink that holds a URL and writes it to, or reads it from, XML as a single attribute.
 */
using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represent  hyperlink to web
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        /// <summary>
        /// Initialize a new instance of WebHyperlink
        /// </summary>
        public WebHyperlink(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Gets  or sets url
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
            // Writes only the URL attribute; no other state is emitted.
            writer.WriteAttributeString(ResourceStrings.GetText(-924571037), Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Every attribute is assigned to Url in turn regardless of its name, so the last one
            // wins. With two attributes, Url ends up holding the second one's value.
            int attrCount = reader.AttributeCount;
            for (int i = 0; i < attrCount; i++)
            {
                reader.MoveToAttribute(i);
                Url = Convert.ToString(reader.Value);
            }
        }
    }
}
