namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents general recordset of the vCard.
    /// Groups general records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardGeneralRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns SOURCE fields of this vCard.
        /// </summary>
        public VCardTextRecord[] SourceRecords
        {
            // SourceRecords and Sources read one key and must stay in step.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510279952)); }
        }

        /// <summary>
        /// Returns plain text entries of SOURCE fields of this vCard.
        /// </summary>
        public string[] Sources
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510279952)); }
        }

        /// <summary>
        /// Returns plain NAME field of this vCard.
        /// </summary>
        public string NameOfSource
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510279997)); }
        }

        /// <summary>
        /// Returns plain KIND field of this vCard.
        /// </summary>
        public string Kind
        {
            // When the lookup gives null, another entry from the tag table is returned instead. An
            // empty string is returned unchanged, because ?? replaces only null.
            get { return GetRecordAsString(StringTable.GetTagName(-510279992)) ?? StringTable.GetTagName(-510287135); }
        }

        /// <summary>
        /// Returns XML fields of this vCard.
        /// </summary>
        public VCardTextRecord[] XmlRecords
        {
            // XmlRecords and XmlEntries share this key.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510279979)); }
        }

        /// <summary>
        /// Returns plain text entries of XML fields of this vCard.
        /// </summary>
        public string[] XmlEntries
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510279979)); }
        }
    }
}
