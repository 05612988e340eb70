/*
 * Carries a user id and a new password for a PIN change, taken from the text of matching child
 * elements and written back as simple string elements. Either value may be null, and a null value
 * is left out of the output rather than written empty.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class PinChangeRequest
    {
        private string userId;

        private string newUserPassword;

        public PinChangeRequest()
        {}

        internal PinChangeRequest(XmlNode node)
        {
            // Only each child's text is kept. A repeated element replaces the earlier value, and
            // other children are ignored.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.UserId))
                {
                    userId = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.NewUserPassword))
                {
                    newUserPassword = item.InnerText;
                }
            }
        }

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string NewUserPassword
        {
            get { return newUserPassword; }
            set { newUserPassword = value; }
        }

        /// <summary>
        /// Writes the user id before the new password, whatever order the input had.
        /// </summary>
        internal void WritePinChangeRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            if (userId != null)
            {
                writer.WriteElementString(NameTable.UserId, userId);
            }
            if (newUserPassword != null)
            {
                writer.WriteElementString(NameTable.NewUserPassword, newUserPassword);
            }
            writer.WriteEndElement();
        }
    }
}
