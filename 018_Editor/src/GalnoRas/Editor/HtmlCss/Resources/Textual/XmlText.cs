/*
 * XML text resource that adds a parsed XmlDocument view on top of the text handling inherited from
 * TextResourceBase.
 */
using System.Text;
using System.Xml;

namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
    public sealed class XmlText : TextResourceBase
    {
        private XmlDocument _xmlDoc;

        private static readonly TextType myType = TextType.Xml;


        internal XmlText(string name, string textualContent, Encoding originalEncoding) : base(name, textualContent, originalEncoding)
        {
        }

        internal XmlText(string name, System.IO.Stream binaryContent, Encoding originalEncoding) : base(name, binaryContent, originalEncoding)
        {
        }

        
        public XmlDocument ParsedDocument
        {
            get
            {
                // The document is parsed once from TextContent and cached. LoadXml throws
                // XmlException on malformed text, and because the field is set only after a
                // successful load, a failed parse is retried on the next access.
                if (_xmlDoc == null)
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(TextContent);
                    _xmlDoc = doc;
                }

                return _xmlDoc;
            }
        }

        public override TextType Type => myType;
    }
}
