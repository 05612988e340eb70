namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents identification recordset of the vCard.
    /// Groups identification records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardIdentificationRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns FN fields of this vCard.
        /// </summary>
        public VCardTextRecord[] FormattedNameRecords
        {
            // Each record accessor in this class shares its key with the string view that follows
            // it.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280019)); }
        }

        /// <summary>
        /// Returns plain text entries of FN fields of this vCard.
        /// </summary>
        public string[] FormattedNames
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280019)); }
        }

        /// <summary>
        /// Returns plain N field of this vCard.
        /// </summary>
        public VCardTextRecord NameRecord
        {
            // A single text record is returned here, not an array, under the same key as Name.
            get { return GetRecordFromTextRecord(StringTable.GetTagName(-510280012)); }
        }

        /// <summary>
        /// Returns plain text entry of N field of this vCard.
        /// </summary>
        public string Name
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280012)); }
        }

        /// <summary>
        /// Returns NICKNAME fields of this vCard.
        /// </summary>
        public VCardTextRecord[] NicknameRecords
        {
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280004)); }
        }

        /// <summary>
        /// Returns plain text entries of NICKNAME fields of this vCard.
        /// </summary>
        public string[] Nicknames
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280004)); }
        }

        /// <summary>
        /// Returns PHOTO fields of this vCard.
        /// </summary>
        public VCardRecord[] PhotoRecords
        {
            // Photos come back as base VCardRecord rather than text records. Callers should check
            // ContentType before casting.
            get { return GetRecords(StringTable.GetTagName(-510280051)); }
        }

        /// <summary>
        /// Returns plain text entries of PHOTO fields of this vCard.
        /// </summary>
        public string[] UriPhotos
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280051)); }
        }

        /// <summary>
        /// Returns BDAY fields of this vCard.
        /// </summary>
        public VCardRecord[] BirthdateRecords
        {
            // Birthdates come back as base VCardRecord, not text, so the value may be typed.
            // TextBirthdates reads the same key as strings.
            get { return GetRecords(StringTable.GetTagName(-510280039)); }
        }

        /// <summary>
        /// Returns plain text entries of BDAY fields of this vCard.
        /// </summary>
        public string[] TextBirthdates
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280039)); }
        }

        /// <summary>
        /// Returns plain ANNIVERSARY field of this vCard.
        /// </summary>
        public VCardRecord AnniversaryRecord
        {
            // A single base record is returned, so it may be a date-time or text record.
            // TextAnniversary uses the same key.
            get { return GetRecordFromRecord(StringTable.GetTagName(-510280090)); }
        }

        /// <summary>
        /// Returns plain text entry of ANNIVERSARY field of this vCard.
        /// </summary>
        public string TextAnniversary
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280090)); }
        }

        /// <summary>
        /// Returns plain GENDER field of this vCard.
        /// </summary>
        public VCardTextRecord GenderRecord
        {
            // GenderRecord and Gender share this key and must be changed together.
            get { return GetRecordFromTextRecord(StringTable.GetTagName(-510280076)); }
        }

        /// <summary>
        /// Returns plain text entry of GENDER field of this vCard.
        /// </summary>
        public string Gender
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280076)); }
        }
    }
}
