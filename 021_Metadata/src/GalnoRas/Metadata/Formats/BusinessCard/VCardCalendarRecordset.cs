namespace GalnoRas.Metadata.Formats.BusinessCard
{
    using Common;
    using Exceptions;
#line 1 "Formats/BusinessCard/VCardCalendarRecordset.cs"
    /// <summary>
    /// Calendar tags
    /// </summary>
    public class VCardCalendarRecordset : VCardRecordset
    {
        /// <summary>
        /// Gets the busy time records.
        /// </summary>
        public VCardTextRecord[] BusyTimeRecords => this.GetTextRecords(BusyTimeTag);

        /// <summary>
        /// Gets the busy time.
        /// </summary>
        public string[] BusyTimeEntries => this.GetEntries(BusyTimeTag);

        /// <summary>
        /// Gets the calendar address records.
        /// </summary>
        public VCardTextRecord[] CalendarAddressRecords => this.GetTextRecords(CalendarAddressTag);

        /// <summary>
        /// Gets the calendar addresses.
        /// </summary>
        public string[] CalendarAddresses => this.GetEntries(CalendarAddressTag);

        /// <summary>
        /// Gets the calendar uri records.
        /// </summary>
        public VCardTextRecord[] CalendarUriRecords => this.GetTextRecords(CalendarUriTag);

        /// <summary>
        /// Gets the uri calendar entries.
        /// </summary>
        public string[] UriCalendarEntries => this.GetEntries(CalendarUriTag);
    }
}
