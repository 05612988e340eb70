/// <summary>
/// Marks a scriptable event named ErrorEvent. Its nested field set writes message, source, line,
/// column and detail into the base indexer, each under its own resource-named key.
/// </summary>
[Scriptable]
[EventName("ErrorEvent")]
internal class ErrorEventData : EventDataBase {
    internal sealed class ErrorEventFields : global::EventDataBase.EventFieldsBase {
        public void SetMessage(string message) {
            base[ResourceStrings.GetString(1901741200)] = message;
        }
        public void SetSource(string source) {
            base[ResourceStrings.GetString(1901740345)] = source;
        }
        /// <summary>
        /// Line and column are stored as unsigned values, so readers of these keys get uint rather
        /// than int.
        /// </summary>
        public void SetLine(uint line) {
            base[ResourceStrings.GetString(1901740296)] = line;
        }
        public void SetColumn(uint column) {
            base[ResourceStrings.GetString(1901740309)] = column;
        }
        public void SetDetail(object detail) {
            base[ResourceStrings.GetString(1901746407)] = detail;
        }
    }
}
