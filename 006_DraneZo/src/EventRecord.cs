/*
 * Dictionary of values for the script type named Event. Each setter stores its boolean under a
 * fixed string-table key and replaces any earlier value, while isActive is kept in a field rather
 * than as an entry.
 */
using System.Collections.Generic;

[ScriptType]
[ScriptName("Event")]
internal partial class EventRecord : EventBase
{
    internal partial class EventDictionary : Dictionary<string, object>
    {
        public void SetFlagFirst(bool value)
        {
            this[StringTable.Get(243479220)] = value;
        }

        public void SetFlagSecond(bool value)
        {
            this[StringTable.Get(243479366)] = value;
        }

        internal bool GetIsActive()
        {
            return isActive;
        }

        internal void SetIsActive(bool value)
        {
            isActive = value;
        }
    }
}
