/*
 * Holds a web address for a hyperlink. It writes the address as one XML attribute and reads it
 * back from the reader's attributes.
 */
using System.Xml;

namespace DraneZo
{
    public sealed class WebHyperlink : Hyperlink
    {
        private string m_url;

        public WebHyperlink(string url)
        {
            m_url = url;
        }

        public string Url
        {
            get { return m_url; }
            set { m_url = value; }
        }

        internal override void Export(System.Xml.XmlTextWriter writer)
        {
            writer.WriteAttributeString(StringTable5.Lookup(-845021021), Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            // Every attribute is assigned to Url in turn, so the last one wins whatever its name.
            // With no attributes, Url is left unchanged.
            int i = reader.AttributeCount;
            for (int j = 0; j < i; j++)
            {
                reader.MoveToAttribute(j);
                Url = System.Convert.ToString(reader.Value);
            }
        }
    }
}
