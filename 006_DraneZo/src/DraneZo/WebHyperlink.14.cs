/*
 * A hyperlink that holds a URL, writes it as a single XML attribute and reads it back from the
 * attributes of an XML element.
 */
namespace DraneZo
{
    using System;
    using System.Xml;

    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        public WebHyperlink(string url)
        {
            _url = url;
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteAttributeString(StringTable.GetString(-1309732935), Url);
        }

        internal override void ReadXml(XmlReader reader)
        {
            int attributeCount = reader.AttributeCount;
            // Every attribute's value is assigned to Url whatever its name, so the last attribute
            // wins; with no attributes Url keeps its value.
            for (int i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                Url = Convert.ToString(reader.Value);
            }
        }
    }
}
