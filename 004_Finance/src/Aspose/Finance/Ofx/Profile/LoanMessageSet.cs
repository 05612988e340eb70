/*
 * Wraps at most one LoanMessageSetV1. It reads the version from the matching child of the node and
 * writes it back inside an element whose name the caller supplies.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class LoanMessageSet : AbstractMessageSet
    {
        private LoanMessageSetV1 version;

        public LoanMessageSet()
        {
        }

        internal LoanMessageSet(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // A later matching child replaces an earlier one, and other children are ignored.
                if (child.LocalName.Equals(StringTable2.fmp(1901559991)))
                {
                    version = new LoanMessageSetV1(child);
                }
            }
        }

        public LoanMessageSetV1 LoanMessageSetV1
        {
            get { return version; }
            set { version = value; }
        }

        internal void WriteLoanElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // A null version still produces the outer element, with no content.
            if (version != null)
            {
                version.WriteLoanVersion(writer, StringTable2.fmp(1901559991));
            }
            writer.WriteEndElement();
        }
    }
}
