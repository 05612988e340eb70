/*
 * Carries the user id and changed-date text returned for a PIN change, taken from matching child
 * elements and written back as plain string elements. The date stays as raw text and is not parsed
 * or checked here. A null field is omitted on output.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class PinChangeResponse
    {
        private string userId;

        private string changedDate;

        public PinChangeResponse()
        {}

        internal PinChangeResponse(XmlNode node)
        {
            // Unknown children are ignored, and a repeated element overwrites the earlier value.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.UserId))
                {
                    userId = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.ChangedDate))
                {
                    changedDate = item.InnerText;
                }
            }
        }

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string ChangedDate
        {
            get { return changedDate; }
            set { changedDate = value; }
        }

        /// <summary>
        /// Output order is fixed as user id then date, whatever order the input had.
        /// </summary>
        internal void WritePinChangeResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            if (userId != null)
            {
                writer.WriteElementString(NameTable.UserId, userId);
            }
            if (changedDate != null)
            {
                writer.WriteElementString(NameTable.ChangedDate, changedDate);
            }
            writer.WriteEndElement();
        }
    }
}
