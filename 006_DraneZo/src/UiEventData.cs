/// <summary>
/// Marks a scriptable event named UIEvent. UiEventFields stores the target and timestamp in the
/// base indexer, each under its own resource-named key. UiEventFlags adds one boolean setter per
/// flag on top of those.
/// </summary>
[EventName("UIEvent")]
[Scriptable]
internal class UiEventData : EventDataBase {
    internal class UiEventFields : global::EventDataBase.EventFieldsBase {
        public void SetTarget(global::EventTarget target) {
            base[ResourceStrings.GetString(1901698079)] = target;
        }
        /// <summary>
        /// The timestamp is stored as a long, so readers of this key get a long value.
        /// </summary>
        public void SetTimeStamp(long timeStamp) {
            base[ResourceStrings.GetString(1901744955)] = timeStamp;
        }
    }
    /// <summary>
    /// Inherits SetTarget and SetTimeStamp, so a single flags object fills the target, timestamp
    /// and all boolean flags through the same indexer.
    /// </summary>
    internal class UiEventFlags : global::UiEventData.UiEventFields {
        public void SetBubbles(bool value) {
            base[ResourceStrings.GetString(1901966320)] = value;
        }
        public void SetCancelable(bool value) {
            base[ResourceStrings.GetString(1901966334)] = value;
        }
        public void SetAltKey(bool value) {
            base[ResourceStrings.GetString(1901966285)] = value;
        }
        public void SetCtrlKey(bool value) {
            base[ResourceStrings.GetString(1901966298)] = value;
        }
        public void SetShiftKey(bool value) {
            base[ResourceStrings.GetString(1901913002)] = value;
        }
        public void SetMetaKey(bool value) {
            base[ResourceStrings.GetString(1901912961)] = value;
        }
        public void SetRepeat(bool value) {
            base[ResourceStrings.GetString(1901912984)] = value;
        }
        public void SetIsTrusted(bool value) {
            base[ResourceStrings.GetString(1901912937)] = value;
        }
        public void SetDefaultPrevented(bool value) {
            base[ResourceStrings.GetString(1901912958)] = value;
        }
        public void SetComposed(bool value) {
            base[ResourceStrings.GetString(1901912914)] = value;
        }
        public void SetRelatedFlag(bool value) {
            base[ResourceStrings.GetString(1901912872)] = value;
        }
        public void SetPassive(bool value) {
            base[ResourceStrings.GetString(1901912833)] = value;
        }
        public void SetCaptured(bool value) {
            base[ResourceStrings.GetString(1901912853)] = value;
        }
        public void SetHandled(bool value) {
            base[ResourceStrings.GetString(1901912810)] = value;
        }
    }
}
