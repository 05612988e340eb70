/*
 * Adapts a ValueStore to the ResolverBase lookup interface, so key checks, reads, writes and key
 * listing all go to the store. Reads go through ResolveValue, which can log an undefined-name
 * diagnostic when the store returns its Missing sentinel. It then converts the entry with
 * ValueStore.ToDataNode, with the proxy passed along.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ValueProxy : ResolverBase
{
    private readonly ValueStore valueStore;

    /// <summary>
    /// Decides whether GetOwner exposes the store itself or Undefined.
    /// </summary>
    private readonly bool ownsStore;

    public ValueProxy(HostContext context, ValueStore store, bool ownsStore) : base(context)
    {
        this.valueStore = store;
        this.ownsStore = ownsStore;
    }

    public override bool ContainsKey(string name)
    {
        return this.valueStore.ContainsKey(name);
    }

    internal override bool TryGetValue(string name, bool reportMissing, out ResultCell cell)
    {
        // Reports presence only; the cell handed back is a fresh ResultCell whether or not the key
        // exists.
        if (this.valueStore.ContainsKey(name))
        {
            cell = new ResultCell();
            return true;
        }
        else
        {
            cell = new ResultCell();
            return false;
        }
    }

    internal override DataNode GetValue(string name, bool reportMissing, ResultCell cell)
    {
        return this.ResolveValue(name, reportMissing);
    }

    public override void SetValue(string name, DataNode value, bool writable)
    {
        if (writable)
        {
            // Replaces the entry outright with Writable or ReadOnly flags, while UpdateValue lets
            // the store apply the change.
            this.valueStore.SetEntry(name, new ValueEntry(value, EntryFlags.Writable));
        }
        else
        {
            this.valueStore.SetEntry(name, new ValueEntry(value, EntryFlags.ReadOnly));
        }
    }

    public override void UpdateValue(string name, DataNode value, bool writable)
    {
        this.valueStore.Update(name, value, writable);
    }

    public override DataNode ResolveValue(string name, bool reportMissing)
    {
        ValueEntry entry = this.valueStore.GetEntry(name);
        // Compares by reference against the shared Missing entry. A missing name is still
        // converted and returned after logging.
        if (reportMissing && (object)entry == (object)ValueEntry.Missing)
        {
            DiagnosticLog.ReportUndefined(this.Context, name);
        }
        return ValueStore.ToDataNode(entry, this);
    }

    public override bool HasOwnKey(string name)
    {
        return this.valueStore.HasKey(name, false);
    }

    public override DataNode GetOwner()
    {
        if (this.ownsStore)
        {
            return this.valueStore;
        }
        else
        {
            return DataNode.Undefined;
        }
    }

    public override string[] GetKeys()
    {
        if (this.valueStore != null)
        {
            IEnumerable<string> keys = from entry in this.valueStore.GetEntries()
                                       select entry.Key;
            return keys.ToArray();
        }
        return EmptyArrays.Empty<string>();
    }

    public override bool Equals(DataNode other)
    {
        // True only when other is this proxy's own store object, not another proxy over the same
        // store.
        return (object)this.valueStore == (object)other;
    }

    internal override void ClearState()
    {
    }
}
