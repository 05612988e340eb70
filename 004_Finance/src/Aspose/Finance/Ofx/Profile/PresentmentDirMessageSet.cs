/*
 * Holds a list of PresentmentDirMessageSetV1 entries, one per matching child element, and writes
 * them back in list order inside an element named by the caller. Unlike the single-version
 * wrappers in this namespace, it keeps every repeated version child.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDirMessageSet : AbstractMessageSet
    {
        private List<PresentmentDirMessageSetV1> versions;

        public PresentmentDirMessageSet()
        {
        }

        internal PresentmentDirMessageSet(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901563475)))
                {
                    PresentmentDirMessageSetV1s.Add(new PresentmentDirMessageSetV1(child));
                }
            }
        }

        /// <summary>
        /// Allocates an empty list on first read, so it never returns null.
        /// </summary>
        public List<PresentmentDirMessageSetV1> PresentmentDirMessageSetV1s
        {
            get
            {
                if (versions == null)
                {
                    versions = new List<PresentmentDirMessageSetV1>();
                }
                return versions;
            }
            set { versions = value; }
        }

        internal void WritePresentmentDirElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The field is checked directly, so writing an object whose list was never touched
            // allocates nothing and emits an empty element.
            if (versions != null && versions.Count > 0)
            {
                foreach (PresentmentDirMessageSetV1 version in versions)
                {
                    version.WritePresentmentDirVersion(writer, StringTable2.fmp(1901563475));
                }
            }
            writer.WriteEndElement();
        }
    }
}
