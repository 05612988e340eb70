/*
 * Writes the revision headers part from a RevisionLogCollection. The headers root carries the
 * collection's flags, followed by one header element per revision log, taken in enumeration order.
 * Each header holds its id, time, relationship id and user. It also holds optional revision id
 * bounds, a sheet id map and a reviewed list.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using Aspose.Cells.Revisions;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;

    #endregion Using Directive

    internal class ExpRevisionHeader : EntryWriter {
        [CXXRawPointerMember]
        private DataExpWhole expData;
        internal ExpRevisionHeader(DataExpWhole expData, RevisionLogCollection logs) {
            this.expData = expData;
            this.logs = logs;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteStartElement("headers");
            writer.WriteAttributeString("xmlns", expData.SchemasHelper.SpreadsheetmlMain);
            writer.WriteAttributeString("xmlns:r", expData.SchemasHelper.Relationships);
            writer.WriteAttributeString("guid", OpenXMLUtil.GuidToString(logs.m_Guid));
            // Each flag is written only when it differs from the value assumed when absent. For
            // example, shared appears only as "0" and exclusive only as "1".
            if (!logs.m_Shared)
                writer.WriteAttributeString("shared", "0");
            if (logs.m_Exclusive) {
                writer.WriteAttributeString("exclusive", "1");
            }
            if (!logs.m_History) {
                writer.WriteAttributeString("history", "0");
            }
            if (!logs.m_TrackRevisions) {
                writer.WriteAttributeString("trackRevisions", "0");
            }
            if (!logs.m_KeepChangeHistory) {
                writer.WriteAttributeString("keepChangeHistory", "0");
            }
            if (logs.m_protected) {
                writer.WriteAttributeString("protected", "1");
            }
            // preserveHistory is omitted when it equals 30. Any other value, 0 included, is
            // written.
            if (logs.m_PreserveHistory != 30) {
                writer.WriteAttributeString("preserveHistory", OpenXMLUtil.CvtToString(logs.m_PreserveHistory));
            }
            if (logs.m_DiskRevisions) {
                writer.WriteAttributeString("diskRevisions", "1");
            }
            // revisionId is omitted when 0, and version is omitted when 1.
            if (logs.m_RevisionId != 0)
                writer.WriteAttributeString("revisionId", OpenXMLUtil.CvtToString(logs.m_RevisionId));
            if (logs.m_Version != 1)
                writer.WriteAttributeString("version", OpenXMLUtil.CvtToString(logs.m_Version));

            // Each log contributes exactly one header, read from its _Header.
            foreach (RevisionLog log in logs) {
                RevisionHeader header = log._Header;
                WriteHeader(writer, header);
            }

            writer.WriteEndElement();
            writer.Flush();
        }

        private void WriteHeader(XmlTextWriter writer, RevisionHeader header) {
            writer.WriteStartElement("header");
            writer.WriteAttributeString("guid", OpenXMLUtil.GuidToString(header.m_Guid));
            // The time is formatted with the invariant culture as year-month-day, a literal T, and
            // 24-hour time to whole seconds. It carries no fraction and no zone offset.
            writer.WriteAttributeString("dateTime", header.m_DateTime.ToString("yyyy-MM-dd\\THH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("r:id", header.RId);
            writer.WriteAttributeString("maxSheetId", OpenXMLUtil.CvtToString(header.m_MaxTabId));
            writer.WriteAttributeString("userName", header.m_UserName);
            // A zero minimum or maximum revision id is treated as unset and left out.
            if (header.m_MinRevisionId != 0)
                writer.WriteAttributeString("minRId", OpenXMLUtil.CvtToString(header.m_MinRevisionId));
            if (header.m_MaxRevisionId != 0)
                writer.WriteAttributeString("maxRId", OpenXMLUtil.CvtToString(header.m_MaxRevisionId));

            // sheetIdMap is written whenever the array exists, even an empty one, which gives
            // count 0. reviewedList, below, needs at least one entry.
            if (header.m_TabIdMap != null) {
                writer.WriteStartElement("sheetIdMap");
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(header.m_TabIdMap.Length));
                foreach (int tabId in header.m_TabIdMap) {
                    writer.WriteStartElement("sheetId");
                    writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(tabId));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // Each reviewed entry's rId is the integer revision id.
            if (header.m_ReviewedList != null && header.m_ReviewedList.Length != 0) {
                writer.WriteStartElement("reviewedList");
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(header.m_ReviewedList.Length));
                foreach (int review in header.m_ReviewedList) {
                    writer.WriteStartElement("reviewed");
                    writer.WriteAttributeString("rId", OpenXMLUtil.CvtToString(review));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Priority 91 sorts this part after default writers (50) and before RelEntryWriter (99).
        /// </summary>
        internal override int WritePriority {
            get {
                return 91;
            }
        }

        private RevisionLogCollection logs;
    }
}
