/*
 * Writer base over a struct type that inherits encryption settings. It writes a value alone, with
 * one key-value entry, or with an array of entries.
 */
using System.Collections.Generic;

internal abstract class ValueWriterBase<T0> : EncryptionSettingsBase where T0: struct
{
    public abstract void WriteValue(T0 value);
    public abstract void WriteEntry(T0 value, KeyValuePair<string, object> entry);
    public abstract void WriteEntries(T0 value, KeyValuePair<string, object>[] entries);
}
