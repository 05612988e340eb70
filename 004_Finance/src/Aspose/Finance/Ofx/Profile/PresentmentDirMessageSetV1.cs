/*
 * One version entry of the presentment directory message set. The base handles the shared part,
 * and this class adds an optional PresentmentDirProfile read from and written to the matching
 * child element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDirMessageSetV1 : AbstractMessageSetVersion
    {
        private PresentmentDirProfile presentmentDirProfile;

        public PresentmentDirMessageSetV1()
        {
        }

        /// <summary>
        /// The base constructor receives the same node first. Here only the profile child is picked
        /// out, and a repeated one replaces the earlier.
        /// </summary>
        internal PresentmentDirMessageSetV1(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901563465)))
                {
                    presentmentDirProfile = new PresentmentDirProfile(child);
                }
            }
        }

        public PresentmentDirProfile PresentmentDirProfile
        {
            get { return presentmentDirProfile; }
            set { presentmentDirProfile = value; }
        }

        internal void WritePresentmentDirVersion(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // WriteCore output always comes before the profile.
            WriteCore(writer);
            if (presentmentDirProfile != null)
            {
                presentmentDirProfile.WritePresentmentDirProfile(writer, StringTable2.fmp(1901563465));
            }
            writer.WriteEndElement();
        }
    }
}
