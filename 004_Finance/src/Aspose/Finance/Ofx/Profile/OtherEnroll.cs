/*
 * Carries a single optional message string. It is read from the matching child of a node and
 * written back inside an element named by the caller.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class OtherEnroll
    {
        private string message;

        public OtherEnroll()
        {
        }

        internal OtherEnroll(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // The last matching child wins, and other children are ignored.
                if (child.LocalName.Equals(StringTable2.fmp(1901563557)))
                {
                    message = child.InnerText;
                }
            }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        internal void WriteOtherEnroll(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // A null message leaves the element empty, while an empty string still writes the
            // child.
            if (message != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901563557), message);
            }
            writer.WriteEndElement();
        }
    }
}
