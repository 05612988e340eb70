/*
 * Maps cached names to TextState3 entries, each holding an optional value (its Font) plus flags
 * for embedding, hiding and whether it can be written. The map is created on the first write and
 * dropped again by Clear, and every reader treats a missing map as "no names". Assign updates only
 * entries whose IsVertical flag is set. For an unknown name, strict mode reports it and non-strict
 * mode adds it as a local entry. Delete removes only embedded entries, and reads of a name with no
 * value are reported through ReportMissing.
 */
using System;
using System.Collections.Generic;

internal class KeyedRegistry2 : DataValueBase
{
    /// <summary>
    /// Stays null until AddLocal, AddShared, AssignName, SetFlag, Bind or an unstrict Assign
    /// creates it.
    /// </summary>
    internal TieredMap<TextState3> entries;

    /// <summary>
    /// Fixed at construction.
    /// </summary>
    internal readonly bool isLocal;

    public KeyedRegistry2(Context6 context, bool isLocal = false)
        : base(context)
    {
        this.isLocal = isLocal;
    }

    internal sealed override bool ContainsKey(DataValueBase.KeyEntry key)
    {
        return ContainsName(key.Name);
    }

    internal sealed override bool ContainsName(CachedString name)
    {
        if (entries != null)
        {
            return entries.ContainsKey(name);
        }

        return false;
    }

    /// <summary>
    /// Returns whether the name exists, but sets value to null when the entry has no font, so a
    /// found name can still yield a null value. The flag argument is not read.
    /// </summary>
    internal override bool TryGetEntry(DataValueBase.KeyEntry key, bool flag, out TextState3 entry, out ScriptValue2 value)
    {
        entry = default(TextState3);
        bool found = entries != null && entries.TryGetValue(key.Name, out entry);
        ScriptValue2 result;

        if (!found || !entry.HasFont())
        {
            result = null;
        }
        else
        {
            result = entry.Font;
        }

        value = result;

        return found;
    }

    /// <summary>
    /// Overwrites any existing entry; unlike AddShared it sets the third constructor flag and never
    /// sets hidden.
    /// </summary>
    internal void AddLocal(CachedString name, bool embedded, ScriptValue2 value)
    {
        if (entries == null)
        {
            entries = new TieredMap<TextState3>();
        }

        entries[name] = new TextState3(value, embedded, true, false);
    }

    internal void AddShared(CachedString name, bool hidden, ScriptValue2 value)
    {
        if (entries == null)
        {
            entries = new TieredMap<TextState3>();
        }

        entries[name] = new TextState3(value, false, false, hidden);
    }

    /// <summary>
    /// Reserves a name without a value; Lookup then reports it as missing until Bind or Assign
    /// stores one.
    /// </summary>
    internal sealed override void AssignName(CachedString name, bool embedded = false)
    {
        if (entries == null)
        {
            entries = new TieredMap<TextState3>();
        }

        entries[name] = new TextState3(null, embedded, true, false);
    }

    internal sealed override void SetFlag(CachedString name, bool hidden = true)
    {
        if (entries == null)
        {
            entries = new TieredMap<TextState3>();
        }

        entries[name] = new TextState3(null, false, false, hidden);
    }

    internal sealed override void Bind(CachedString name, ScriptValue2 value)
    {
        if (entries == null)
        {
            entries = new TieredMap<TextState3>();
        }

        // Combines the stored entry with the value through MergeEntry, which swaps the value and
        // keeps the entry's flags.
        entries.UpdateWithState<ScriptValue2>(name, new Func<TextState3, ScriptValue2, TextState3>(MergeEntry), value);
    }

    internal static TextState3 MergeEntry(TextState3 entry, ScriptValue2 value)
    {
        return entry.WithFont(value);
    }

    internal sealed override void Assign(DataValueBase.KeyEntry key, ScriptValue2 value, bool strict)
    {
        Assign(key.Name, value, strict);
    }

    internal sealed override void Assign(CachedString name, ScriptValue2 value, bool strict)
    {
        TextState3 entry;

        // Unknown name: in strict mode it is reported with the name, and in every case it is then
        // added as an embedded local entry, so Delete can later remove it.
        if (entries == null || !entries.TryGetValue(name, out entry))
        {
            if (strict)
            {
                ThrowHelper2.ThrowWithSuffix(Scope.GetCurrentNode(), (string)name);
            }

            AddLocal(name, true, value);
            return;
        }

        // Hidden entries are always handled as strict, so a write they do not allow is reported.
        if (entry.IsHidden)
        {
            strict = true;
        }

        // An entry that has never received a value is reported before any write.
        if (!entry.HasFont())
        {
            ReportMissing((string)name);
        }

        // Only entries with IsVertical set are overwritten; for others the write is dropped, or
        // reported when strict.
        if (entry.IsVertical)
        {
            entries[name] = entry.WithFont(value);
            return;
        }

        if (strict)
        {
            ThrowHelper2.ThrowNotAllowed(Scope.GetCurrentNode(), StringDecoder2.GetString(1579515572));
        }
    }

    /// <summary>
    /// Returns the stored value, or reports the name as missing and returns null when it is absent
    /// or has no value.
    /// </summary>
    internal override ScriptValue2 Lookup(CachedString name, bool flag)
    {
        TextState3 entry;

        if (entries != null && entries.TryGetValue(name, out entry) && entry.HasFont())
        {
            return entry.Font;
        }

        ReportMissing((string)name);
        return null;
    }

    /// <summary>
    /// Kept out of line so that building the error message stays out of the lookup and assign
    /// paths.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReportMissing(string name)
    {
        ThrowHelper2.ThrowNodeError(Scope.GetCurrentNode(), string.Format(StringDecoder2.GetString(1579514221), name));
    }

    /// <summary>
    /// Returns true when the name is absent or was removed, and false for an entry that is not
    /// embedded, which stays in place.
    /// </summary>
    internal sealed override bool Delete(CachedString name)
    {
        TextState3 entry;

        if (entries == null || !entries.TryGetValue(name, out entry))
        {
            return true;
        }

        if (!entry.IsEmbedded)
        {
            return false;
        }

        entries.Remove(name);
        return true;
    }

    internal override bool IsEmpty()
    {
        return false;
    }

    internal override bool IsReadOnly()
    {
        return false;
    }

    internal sealed override ScriptValue2 GetNext()
    {
        return ScriptValue2.Undefined;
    }

    internal sealed override bool HasEntries()
    {
        if (entries == null)
        {
            return false;
        }

        return entries.GetCount() > 0;
    }

    /// <summary>
    /// Names come out in the map's enumeration order; with no map the result is an empty array.
    /// </summary>
    internal sealed override string[] GetNames()
    {
        if (entries == null)
        {
            return System.Array.Empty<string>();
        }

        string[] names = new string[entries.GetCount()];
        int index = 0;

        foreach (KeyValuePair<CachedString, TextState3> pair in (IEnumerable<KeyValuePair<CachedString, TextState3>>)entries)
        {
            names[index++] = (string)pair.Key;
        }

        return names;
    }

    internal override ScriptValue2 GetPrevious()
    {
        return ScriptValue2.Undefined;
    }

    /// <summary>
    /// Drops every entry at once; the next write creates a new map.
    /// </summary>
    public void Clear()
    {
        entries = null;
    }
}
