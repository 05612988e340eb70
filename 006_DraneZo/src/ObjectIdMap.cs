/*
 * Implements a script-visible map object whose entries live in an insertion-ordered dictionary
 * keyed by script values under a custom equality comparer. Lookups on the size key are answered
 * from the entry count, and other keys fall back to the array-object base. The iteration helpers
 * hand the map to enumerators built by the context's mapping source.
 */
using System;
using System.Collections.Generic;

internal sealed class ObjectIdMap : ArrayObject
{
    private readonly ContextState context;
    internal readonly InsertionOrderedDictionary<ScriptValue2, ScriptValue2> entries;

    public ObjectIdMap(Context6 owner, ContextState state) : base(owner)
    {
        this.context = state;
        this.entries = new InsertionOrderedDictionary<ScriptValue2, ScriptValue2>((IEqualityComparer<ScriptValue2>)NodeEqualityComparer2.Instance);
    }

    public override ValueDescriptor Lookup(ScriptValue2 key)
    {
        if (((ScriptValue2)BindFlags.Size).Equals(key))
        {
            // The size is computed on every lookup as a read-only value, so it follows Clear,
            // RemoveKey and SetValue without extra bookkeeping.
            return new ValueDescriptor((ScriptValue2)this.entries.Count, BindingFlags2.ReadOnlyAccessor);
        }
        else
        {
            return base.Lookup(key);
        }
    }

    protected override bool TryLookup(ScriptValue2 key, out ValueDescriptor descriptor)
    {
        if (((ScriptValue2)BindFlags.Size).Equals(key))
        {
            // Mirrors Lookup so that both lookup paths report the same size.
            descriptor = new ValueDescriptor((ScriptValue2)this.entries.Count, BindingFlags2.ReadOnlyAccessor);
            return true;
        }
        return base.TryLookup(key, out descriptor);
    }

    internal void Clear()
    {
        this.entries.Clear();
    }

    internal bool HasKey(ScriptValue2 key)
    {
        return this.entries.ContainsKey(key);
    }

    internal bool RemoveKey(ScriptValue2 key)
    {
        return this.entries.Remove(key);
    }

    internal void SetValue(ScriptValue2 key, ScriptValue2 value)
    {
        if (key is CachedNumber number && number.IsWhole())
        {
            key = CachedNumber.Zero;
        }

        this.entries[key] = value;
    }

    internal void ForEachEntry(IColorMixer mixer, ScriptValue2 thisArgument)
    {
        // The callback receives the value, the key and the map itself, in that order. One rented
        // three-slot array is reused for every entry and then returned to the pool.
        ScriptValue2[] arguments = AppHost.ValuePool.Rent(3);
        arguments[2] = this;
        for (var i = 0; i < this.entries.Count; i++)
        {
            arguments[0] = this.entries[i];
            arguments[1] = this.entries.GetKeyAt(i);
            mixer.Mix(thisArgument, arguments);
        }
        AppHost.ValuePool.Return(arguments);
    }

    internal ScriptValue2 FindValue(ScriptValue2 key)
    {
        if (this.entries.TryGetValue(key, out ScriptValue2 value))
        {
            return value;
        }
        else
        {
            // A missing key yields Undefined rather than throwing; HasKey tells a missing key
            // apart from one stored with Undefined.
            return ScriptValue2.Undefined;
        }
    }

    internal ArrayObject GetLeftFilter()
    {
        return this.context.GetConfig().GetMappingSource().CreateEntryEnumerator(this);
    }

    internal ArrayObject GetRightFilter()
    {
        return this.context.GetConfig().GetMappingSource().CreateKeyEnumerator(this);
    }

    internal ArrayObject GetInnerFilter()
    {
        return this.context.GetConfig().GetMappingSource().CreateValueEnumerator(this);
    }
}
