using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents a hyperlink that points to a remote <see href="http://en.wikipedia.org/wiki/URI_scheme">URL</see>.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        private string url;

        /// <summary>
        /// Initializes a new WebHyperlink instance.
        /// </summary>
        /// <param name="url">The remote <see href="http://en.wikipedia.org/wiki/URI_scheme">URL</see>.</param>
        public WebHyperlink(String url)
        {
            // The URL is stored as given, with no check for null or format.
            this.url = url;
        }

        /// <summary>
        /// Gets or sets the remote <see href="http://en.wikipedia.org/wiki/URI_scheme">URL</see>.
        /// </summary>
        public String Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// The URL is written as a single attribute. ReadXml reads it back.
        /// </summary>
        internal override void WriteXml(XmlTextWriter w)
        {
            w.WriteAttributeString(ResourceStrings.gsqx(644038877), Url);
        }

        internal override void ReadXml(System.Xml.XmlReader r)
        {
            // Every attribute is assigned to Url, so the last one wins. With no attributes, Url
            // keeps its previous value.
            int count = r.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                r.MoveToAttribute(i);
                Url = Convert.ToString(r.Value);
            }
        }
    }
}
