using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents hyperlink to a web resource.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHyperlink"/> class.
        /// </summary>
        /// <param name="url">URL of the external resource.</param>
        public WebHyperlink(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Gets or sets URL.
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

        /// <inheritdoc />
        internal override void WriteXml(XmlTextWriter xmlWrite)
        {
            xmlWrite.WriteAttributeString("webUrl", Url);
        }

        /// <inheritdoc />
        internal override void ReadXml(XmlReader reader)
        {
            int count = reader.AttributeCount;
            int value = 0;
            // Every attribute is assigned to Url in turn, so the last one wins whatever its name.
            // With no attributes Url is unchanged, and the reader is left on the last attribute.
            while (value < count)
            {
                reader.MoveToAttribute(value);
                Url = Convert.ToString(reader.Value);
                value++;
            }
        }
    }
}
