/*
 * Writes the revision users part: a users root whose count equals the collection size, then one
 * userInfo per user in enumeration order. Each userInfo carries the user's guid, name, id and
 * time.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using Aspose.Cells;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Revisions;

    #endregion Using Directive

    internal class ExpRevisionUser : EntryWriter {
        [CXXRawPointerMember]
        private DataExpWhole expData;
        internal ExpRevisionUser(DataExpWhole expData, RevisionUserCollection users) {
            this.expData = expData;
            this.users = users;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteStartElement("users");//root element of the revision users part
            writer.WriteAttributeString("xmlns", expData.SchemasHelper.SpreadsheetmlMain);
            writer.WriteAttributeString("xmlns:r", expData.SchemasHelper.Relationships);
            // The count comes from users.Count, so it matches the number of userInfo elements the
            // loop writes.
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(users.Count));
            foreach (RevisionUser user in users) {
                writer.WriteStartElement("userInfo");
                writer.WriteAttributeString("guid", OpenXMLUtil.GuidToString(user.m_Guid));
                writer.WriteAttributeString("name", user.m_Name);
                writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(user.m_Id));
                // The same invariant format as the revision headers: date, literal T, and time to
                // whole seconds.
                writer.WriteAttributeString("dateTime", user.m_DateTime.ToString("yyyy-MM-dd\\THH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.Flush();
        }

        /// <summary>
        /// Shares priority 91 with the headers writer, so the two compare as equal.
        /// </summary>
        internal override int WritePriority {
            get {
                return 91;
            }
        }

        private RevisionUserCollection users;
    }
}
