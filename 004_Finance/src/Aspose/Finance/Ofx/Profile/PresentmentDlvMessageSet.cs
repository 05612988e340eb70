/*
 * Holds every PresentmentDlvMessageSetV1 found among a node's matching children, in document
 * order. It writes each one back under the same element name, inside an element named by the
 * caller.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDlvMessageSet : AbstractMessageSet
    {
        private List<PresentmentDlvMessageSetV1> versions;

        public PresentmentDlvMessageSet()
        {
        }

        internal PresentmentDlvMessageSet(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Each matching child adds a new entry rather than replacing one, and other
                // children are ignored.
                if (child.LocalName.Equals(StringTable2.fmp(1901563408)))
                {
                    PresentmentDlvMessageSetV1s.Add(new PresentmentDlvMessageSetV1(child));
                }
            }
        }

        /// <summary>
        /// Lazily allocated on read. Setting null is allowed, and the next read returns a fresh
        /// empty list.
        /// </summary>
        public List<PresentmentDlvMessageSetV1> PresentmentDlvMessageSetV1s
        {
            get
            {
                if (versions == null)
                {
                    versions = new List<PresentmentDlvMessageSetV1>();
                }
                return versions;
            }
            set { versions = value; }
        }

        internal void WritePresentmentDlvElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Reading the field rather than the property keeps writing from creating a list. No
            // entries means an empty outer element.
            if (versions != null && versions.Count > 0)
            {
                foreach (PresentmentDlvMessageSetV1 version in versions)
                {
                    version.WritePresentmentDlvVersion(writer, StringTable2.fmp(1901563408));
                }
            }
            writer.WriteEndElement();
        }
    }
}
