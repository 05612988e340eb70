/*
 * Keeps a per-instance map from a wrapped value to the SymbolWrapper holding it, created lazily on
 * the first Add, so lookups before any Add report a miss. Entries are keyed by each wrapper's
 * inner value, and Contains succeeds only for a SymbolWrapper whose inner value is registered.
 * Thirteen static preset wrappers are built from string table lookups when the class is
 * initialized.
 */
using System.Collections.Generic;

internal sealed class EntryRegistry
{
    private Dictionary<Value2, SymbolWrapper> entries;

    public static readonly SymbolWrapper PresetEntry01 = new SymbolWrapper(StringTable5.Lookup(-843797146));

    public static readonly SymbolWrapper PresetEntry02 = new SymbolWrapper(StringTable5.Lookup(-843797125));

    public static readonly SymbolWrapper PresetEntry03 = new SymbolWrapper(StringTable5.Lookup(-843797230));

    public static readonly SymbolWrapper PresetEntry04 = new SymbolWrapper(StringTable5.Lookup(-843797198));

    public static readonly SymbolWrapper PresetEntry05 = new SymbolWrapper(StringTable5.Lookup(-843797044));

    public static readonly SymbolWrapper PresetEntry06 = new SymbolWrapper(StringTable5.Lookup(-843797031));

    public static readonly SymbolWrapper PresetEntry07 = new SymbolWrapper(StringTable5.Lookup(-843797005));

    public static readonly SymbolWrapper PresetEntry08 = new SymbolWrapper(StringTable5.Lookup(-843797106));

    public static readonly SymbolWrapper PresetEntry09 = new SymbolWrapper(StringTable5.Lookup(-843797094));

    public static readonly SymbolWrapper PresetEntry10 = new SymbolWrapper(StringTable5.Lookup(-843797067));

    public static readonly SymbolWrapper PresetEntry11 = new SymbolWrapper(StringTable5.Lookup(-843796926));

    public static readonly SymbolWrapper PresetEntry12 = new SymbolWrapper(StringTable5.Lookup(-843796903));

    public static readonly SymbolWrapper PresetEntry13 = new SymbolWrapper(StringTable5.Lookup(-843796880));

    internal bool TryGetEntry(Value2 a, out SymbolWrapper b)
    {
        // Assigning null first gives the out parameter a value on the early return, when nothing
        // has been added yet.
        b = null;
        if (this.entries == null)
            return false;
        return this.entries.TryGetValue(a, out b);
    }

    internal void Add(SymbolWrapper a)
    {
        if (entries == null)
            entries = new Dictionary<Value2, SymbolWrapper>();
        // Keying by the inner value means a second wrapper with an equal inner value replaces the
        // first instead of throwing.
        entries[a.inner] = a;
    }

    /// <summary>
    /// Wraps the value without registering it, so TryGetEntry and Contains find it only after it is
    /// passed to Add.
    /// </summary>
    internal static SymbolWrapper Create(Value2 a)
    {
        Value2 b = a;
        return new SymbolWrapper(b);
    }

    internal bool Contains(Value2 a)
    {
        SymbolWrapper b;
        // A plain value that is not a SymbolWrapper returns false even if it equals a registered
        // key, because the lookup uses the wrapper's inner value.
        if (!((b = a as SymbolWrapper) != null))
            return false;
        if (entries != null)
            return entries.ContainsKey(b.inner);
        return false;
    }
}
