/*
 * Wraps at most one InvestmentStatementMessageSetV1 and reads or writes it as the only recognized
 * child of the message set element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class InvestmentStatementMessageSet : AbstractMessageSet
    {
        private InvestmentStatementMessageSetV1 version;

        public InvestmentStatementMessageSet()
        {
        }

        internal InvestmentStatementMessageSet(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only one version is kept. If the node holds several matching children, each
                // replaces the previous one.
                if (child.LocalName.Equals(StringTable2.fmp(1901560023)))
                {
                    version = new InvestmentStatementMessageSetV1(child);
                }
            }
        }

        public InvestmentStatementMessageSetV1 InvestmentStatementMessageSetV1
        {
            get { return version; }
            set { version = value; }
        }

        internal void WriteInvestmentStatementElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // With no version, the writer still emits the outer element, just empty.
            if (version != null)
            {
                version.WriteInvestmentStatementVersion(writer, StringTable2.fmp(1901560023));
            }
            writer.WriteEndElement();
        }
    }
}
