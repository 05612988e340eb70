/*
 * One version entry of the presentment delivery message set. It adds an optional delivery profile
 * and an optional EmailProfile to what the base reads and writes.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDlvMessageSetV1 : AbstractMessageSetVersion
    {
        private PresentmentDlvProfile presentmentDlvProfile;
        private EmailProfile emailProfile;

        public PresentmentDlvMessageSetV1()
        {
        }

        /// <summary>
        /// After the base constructor has the node, the two child kinds are matched by local name.
        /// A repeat of either replaces the earlier object, and anything else is skipped.
        /// </summary>
        internal PresentmentDlvMessageSetV1(XmlNode node) : base(node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901563398)))
                {
                    presentmentDlvProfile = new PresentmentDlvProfile(child);
                }
                else if (name.Equals(StringTable2.fmp(1901560812)))
                {
                    emailProfile = new EmailProfile(child);
                }
            }
        }

        public PresentmentDlvProfile PresentmentDlvProfile
        {
            get { return presentmentDlvProfile; }
            set { presentmentDlvProfile = value; }
        }

        public EmailProfile EmailProfile
        {
            get { return emailProfile; }
            set { emailProfile = value; }
        }

        internal void WritePresentmentDlvVersion(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The write order is fixed: WriteCore output, then the delivery profile, then the
            // email profile, each child only when non-null.
            WriteCore(writer);
            if (presentmentDlvProfile != null)
            {
                presentmentDlvProfile.WritePresentmentDlvProfile(writer, StringTable2.fmp(1901563398));
            }
            if (emailProfile != null)
            {
                emailProfile.WriteEmailProfile(writer, StringTable2.fmp(1901560812));
            }
            writer.WriteEndElement();
        }
    }
}
