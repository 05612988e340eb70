/*
 * Queues name/value pairs until the module environment is set up, then defines each one in Scope
 * and records it as an export. Entries must be added before Scope exists, because AddPendingEntry
 * calls ThrowHelper2.ThrowInvalidOperation once Scope is non-null.
 */
using System.Collections.Generic;

internal sealed class DeferredEntryWriter : ModuleSymbol
{
    private List<KeyValuePair<string, ScriptValue2>> pendingEntries = new List<KeyValuePair<string, ScriptValue2>>();

    internal DeferredEntryWriter(Context6 context, ContextState state, BoolOption option, string name, bool flag) : base(context, state, option, name, flag)
    {
    }

    internal void AddPendingEntry(string name, ScriptValue2 value)
    {
        if (Scope != null)
        {
            ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579500401), null);
        }
        if (pendingEntries == null)
        {
            pendingEntries = new List<KeyValuePair<string, ScriptValue2>>();
        }
        pendingEntries.Add(new KeyValuePair<string, ScriptValue2>(name, value));
    }

    protected override void InitializeEnvironment()
    {
        // Scope is used only after the base initialization. The queue is cleared afterwards, so a
        // later call defines nothing twice.
        base.InitializeEnvironment();
        if (pendingEntries != null)
        {
            for (int index = 0; index < pendingEntries.Count; index++)
            {
                KeyValuePair<string, ScriptValue2> entry = pendingEntries[index];
                Scope.Define((CachedString)entry.Key, true, entry.Value);
                // The export key uses the entry name as both its first and its last argument.
                Exports.Add(new LookupKey(entry.Key, default(NamedSet?), null, entry.Key));
            }
            pendingEntries.Clear();
        }
    }
}
