namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents geographical recordset of the vCard.
    /// Groups geographical records in a type-strict way according to RFC 6350.
    /// </summary>
    public class VCardGeographicalRecordset : VCardRecordset
    {
        /// <summary>
        /// Returns TZ fields of this vCard.
        /// </summary>
        public VCardTextRecord[] TimeZoneRecords
        {
            // TimeZoneRecords and TimeZones read one key. Keep both in step, or the record and
            // text views will report different fields.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280176)); }
        }

        /// <summary>
        /// Returns plain text entries of TZ fields of this vCard.
        /// </summary>
        public string[] TimeZones
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280176)); }
        }

        /// <summary>
        /// Returns GEO fields of this vCard.
        /// </summary>
        public VCardTextRecord[] GeographicPositionRecords
        {
            // The record view and the string view of this field share one key, so change them
            // together.
            get { return GetRecordsAsTextRecords(StringTable.GetTagName(-510280161)); }
        }

        /// <summary>
        /// Returns plain text entries of GEO fields of this vCard.
        /// </summary>
        public string[] GeographicPositions
        {
            get { return GetRecordsAsStrings(StringTable.GetTagName(-510280161)); }
        }
    }
}
