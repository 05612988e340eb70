using System;
using System.Xml;

namespace DraneZo
{
    public sealed class WebHyperlink : Hyperlink
    {
        private string url;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHyperlink"/> class.
        /// </summary>
        /// <param name="url">The URL.</param>
        public WebHyperlink(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            // Only the URL is written, as a single attribute.
            writer.WriteAttributeString(StringTable.cpps(-1036972073), Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Every attribute overwrites Url whatever its name, so the last one wins. With no
            // attributes, Url keeps its value. The reader is left on the last attribute rather
            // than on the element.
            int attrCount = reader.AttributeCount;
            for (int i = 0; i < attrCount; i++)
            {
                reader.MoveToAttribute(i);
                Url = Convert.ToString(reader.Value);
            }
        }
    }
}
