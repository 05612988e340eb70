namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents communication identification recordset of the vCard.
    /// Groups communication records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardCommunicationRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns TELEPHONE fields of this vCard.
        /// </summary>
        public VCardTextRecord[] TelephoneRecords
        {
            // Each record accessor and its plain-text companion below look up the same tag key. If
            // you change one key, change the other, or the two views will read different fields.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280103)); }
        }

        /// <summary>
        /// Returns plain text entries of TELEPHONE fields of this vCard.
        /// </summary>
        public string[] Telephones
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280103)); }
        }

        /// <summary>
        /// Returns EMAIL fields of this vCard.
        /// </summary>
        public VCardTextRecord[] EmailRecords
        {
            // This record view and the Emails string view share one key and must stay in step.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280153)); }
        }

        /// <summary>
        /// Returns plain text entries of EMAIL fields of this vCard.
        /// </summary>
        public string[] Emails
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280153)); }
        }

        /// <summary>
        /// Returns MAILER field of this vCard.
        /// </summary>
        public string Mailer
        {
            // Only a single string view exists here, with no record-typed companion.
            get { return GetRecordAsString(StringTable.GetTagName(-510280141)); }
        }

        /// <summary>
        /// Returns IMPP fields of this vCard.
        /// </summary>
        public VCardTextRecord[] ImppRecords
        {
            // This key is shared with ImppEntries.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280130)); }
        }

        /// <summary>
        /// Returns plain text entries of IMPP fields of this vCard.
        /// </summary>
        public string[] ImppEntries
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280130)); }
        }

        /// <summary>
        /// Returns LANGUAGE fields of this vCard.
        /// </summary>
        public VCardTextRecord[] LanguageRecords
        {
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280181)); }
        }

        /// <summary>
        /// Returns plain text entries of LANGUAGE fields of this vCard.
        /// </summary>
        public string[] Languages
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280181)); }
        }
    }
}
