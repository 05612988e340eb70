/*
 * Wraps at most one WireTransferMessageSetV1: the constructor builds it from a WIRETRNMSGSETV1
 * child, and the writer delegates to it inside a caller-named element.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx.Profile
{
	public class WireTransferMessageSet : AbstractMessageSet
    {
        private WireTransferMessageSetV1 m_WireTransferMessageSetV1;

        public WireTransferMessageSet()
        {
            
        }

        internal WireTransferMessageSet(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                // Each matching child replaces the previous one, so with duplicates the last wins;
                // other children are ignored.
                if (n.LocalName.Equals("WIRETRNMSGSETV1"))
                    m_WireTransferMessageSetV1 = new WireTransferMessageSetV1(n);
            }
		}

        public WireTransferMessageSetV1 WireTransferMessageSetV1
        {
            get { return m_WireTransferMessageSetV1; }
            set { m_WireTransferMessageSetV1 = value; }
        }

        internal void WriteWireTransferMessageSet(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // When no version object exists, an empty wrapper element is still written.
            if (m_WireTransferMessageSetV1 != null)
                m_WireTransferMessageSetV1.WriteWireTransferMessageSetV1(xmlWriter, "WIRETRNMSGSETV1");

            // Write an end tag
            xmlWriter.WriteEndElement();
        }
    }
}
