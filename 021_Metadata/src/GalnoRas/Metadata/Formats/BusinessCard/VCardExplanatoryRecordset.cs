using System;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents explanatory recordset of the vCard.
    /// Groups explanatory records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardExplanatoryRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns CATEGORIES fields of this vCard.
        /// </summary>
        public VCardTextRecord[] CategoryRecords
        {
            // Each paired accessor in this class uses one key for both its record and string
            // views. Change both sides together.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280262)); }
        }

        /// <summary>
        /// Returns plain text entries of CATEGORIES fields of this vCard.
        /// </summary>
        public string[] Categories
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280262)); }
        }

        /// <summary>
        /// Returns NOTE fields of this vCard.
        /// </summary>
        public VCardTextRecord[] NoteRecords
        {
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280311)); }
        }

        /// <summary>
        /// Returns plain text entries of NOTE fields of this vCard.
        /// </summary>
        public string[] Notes
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280311)); }
        }

        /// <summary>
        /// Returns PRODID field of this vCard.
        /// </summary>
        public VCardTextRecord ProductIdentifierRecord
        {
            // This field comes back as one text record rather than an array, and it shares its key
            // with ProductIdentifier.
            get { return GetRecordFromTextRecord(StringTable.GetTagName(-510280298)); }
        }

        /// <summary>
        /// Returns plain text entry of PRODID field of this vCard.
        /// </summary>
        public string ProductIdentifier
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280298)); }
        }

        /// <summary>
        /// Returns plain REV field of this vCard.
        /// </summary>
        public DateTime? Revision
        {
            get
            {
                // The as-cast turns any record that is not a VCardDateTimeRecord into null instead
                // of throwing, so a text-typed value also gives a null Revision.
                var value = GetRecordFromRecord(StringTable.GetTagName(-510280351)) as VCardDateTimeRecord;

                // The cast to DateTime? gives both branches of the conditional one type. Without
                // it, null and DateTime have no common type.
                return value == null ? (DateTime?)null : value.Value;
            }
        }

        /// <summary>
        /// Returns SORT-STRING field of this vCard.
        /// </summary>
        public string SortString
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280337)); }
        }

        /// <summary>
        /// Returns SOUND fields of this vCard.
        /// </summary>
        public VCardRecord[] SoundRecords
        {
            // Entries come back as base VCardRecord, so they may be of any content type. No
            // plain-string view exists for this key.
            get { return GetRecords(StringTable.GetTagName(-510280323)); }
        }

        /// <summary>
        /// Returns UID field of this vCard.
        /// </summary>
        public VCardTextRecord UidRecord
        {
            // This key is shared with Uid.
            get { return GetRecordFromTextRecord(StringTable.GetTagName(-510280375)); }
        }

        /// <summary>
        /// Returns plain text entry of UID field of this vCard.
        /// </summary>
        public string Uid
        {
            get { return GetRecordAsString(StringTable.GetTagName(-510280375)); }
        }

        /// <summary>
        /// Returns PID fields of this vCard.
        /// </summary>
        public VCardTextRecord[] PidIdentifierRecords
        {
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280361)); }
        }

        /// <summary>
        /// Returns plain text entries of PID fields of this vCard.
        /// </summary>
        public string[] PidIdentifiers
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280361)); }
        }

        /// <summary>
        /// Returns URL fields of this vCard.
        /// </summary>
        public VCardTextRecord[] UrlRecords
        {
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280412)); }
        }

        /// <summary>
        /// Returns plain text entries of URL fields of this vCard.
        /// </summary>
        public string[] Urls
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280412)); }
        }

        /// <summary>
        /// Returns plain VERSION field of this vCard.
        /// </summary>
        public string Version
        {
            // Only a string view exists for this field.
            get { return GetRecordAsString(StringTable.GetTagName(-510280398)); }
        }
    }
}
