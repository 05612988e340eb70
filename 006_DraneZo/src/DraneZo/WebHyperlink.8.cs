/*
 * Holds a web address and writes it to XML as a single attribute under a fixed table name.
 */
using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Denotes Web-hyperlink.
    /// </summary>
    public sealed class WebHyperlink: Hyperlink
    {
        private string url;

        public WebHyperlink(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Gets or sets the URL of the hyperlink.
        /// </summary>
        public string Url
        {
            get => url;
            set => url = value;
        }

        internal override void WriteXml(XmlTextWriter tw)
        {
            tw.WriteAttributeString(StringTable.GetString(1814823003), Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            var attributeCount = reader.AttributeCount;
            // Every attribute is assigned to Url in turn, so the last attribute read is the one
            // kept, whatever its name.
            for (var i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                Url = Convert.ToString(reader.Value);
            }
        }
    }
}
