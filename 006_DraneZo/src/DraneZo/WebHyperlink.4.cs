using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents hyperlink to web page.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        /// <summary>
        /// Creates a new instance of <see cref="WebHyperlink"/> class.
        /// </summary>
        /// <param name="url">The url that hyperlink directs to.</param>
        public WebHyperlink(string url)
        {
            // The url is stored without any check, so null or empty values are accepted.
            _url = url;
        }

        /// <summary>
        /// Gets the url of the <see cref="WebHyperlink"/>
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
            // Url is written as a single attribute of the current element.
            writer.WriteAttributeString(
                StringTable2.GetString2(-1499927812),
                Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Every attribute read is assigned to Url in turn, so the last one wins. With no
            // attributes, Url keeps its previous value.
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                this.Url = Convert.ToString(reader.Value);
            }
        }
    }
}
