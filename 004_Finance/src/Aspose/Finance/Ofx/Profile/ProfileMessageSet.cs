/*
 * Wraps at most one ProfileMessageSetV1. It is read from the matching child of a node and written
 * back inside an element named by the caller.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class ProfileMessageSet : AbstractMessageSet
    {
        private ProfileMessageSetV1 version;

        public ProfileMessageSet()
        {
        }

        internal ProfileMessageSet(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only the last matching child is kept, and other children are ignored.
                if (child.LocalName.Equals(StringTable2.fmp(1901563377)))
                {
                    version = new ProfileMessageSetV1(child);
                }
            }
        }

        public ProfileMessageSetV1 ProfileMessageSetV1
        {
            get { return version; }
            set { version = value; }
        }

        internal void WriteProfileElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Without a version the outer element is still written, empty.
            if (version != null)
            {
                version.WriteProfileVersion(writer, StringTable2.fmp(1901563377));
            }
            writer.WriteEndElement();
        }
    }
}
