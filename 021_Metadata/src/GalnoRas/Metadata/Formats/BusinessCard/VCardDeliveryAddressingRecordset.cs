namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents delivery addresing recordset of the vCard.
    /// Groups addresing records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardDeliveryAddressingRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns ADR fields of this vCard.
        /// </summary>
        public VCardTextRecord[] AddressRecords
        {
            // AddressRecords and Addresses share this key, so change them together.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280121)); }
        }

        /// <summary>
        /// Returns plain text entries of ADR fields of this vCard.
        /// </summary>
        public string[] Addresses
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280121)); }
        }

        /// <summary>
        /// Returns LABEL fields of this vCard.
        /// </summary>
        public VCardTextRecord[] LabelRecords
        {
            // LabelRecords and Labels share this key. The two must stay identical or the record
            // and string views will disagree.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280115)); }
        }

        /// <summary>
        /// Returns plain text entries of LABEL fields of this vCard.
        /// </summary>
        public string[] Labels
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280115)); }
        }
    }
}
