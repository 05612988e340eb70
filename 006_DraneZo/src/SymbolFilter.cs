/*
 * Exposes names stored in an ArrayObject as a DataValueBase scope. When hideBuiltins is set, it
 * hides names flagged in a builtins table kept in the same store under NameRegistry3.Builtin13.
 * ContainsName, ContainsKey and TryGetEntry combine HasKey with IsBuiltin, so a flagged name reads
 * as absent. Writes, lookups and deletes go straight to the store without that filter, and SetFlag
 * always throws.
 */
using System;
using System.Collections.Generic;

#pragma warning disable CS9113 // Параметр не прочитан.

internal sealed class SymbolFilter : DataValueBase
{
    internal readonly ArrayObject store;

    private readonly bool useCache;

    private readonly bool hideBuiltins;

    public SymbolFilter(Context6 context, ArrayObject root, bool useCache, bool hideBuiltins)
        : base(context)
        => (store, this.useCache, this.hideBuiltins) = (root, useCache, hideBuiltins);

    internal override bool ContainsName(
        CachedString fragment)
    {
        var name = new InternedText(fragment.Value);

		if (!HasKey(name))
        {
            return false;
        }

        // With hideBuiltins false any present name counts; with it true, only names IsBuiltin does
        // not flag.
        return false == hideBuiltins || !IsBuiltin(name);
	}

	internal override bool ContainsKey(
        DataValueBase.KeyEntry entry)
	{
        if (!HasKey(entry.Reference))
        {
            return false;
        }

        return false == hideBuiltins || !IsBuiltin(entry.Reference);
    }

    private bool HasKey(ScriptValue2 key) => store.__ncf08ab43de7e412ee79116da(key);

	internal override bool TryGetEntry(
		DataValueBase.KeyEntry entry,
		bool flag,
		out TextState3 state,
		out ScriptValue2 value)
    {
        // The state output is always default, found or not.
        state = default;
        if (!HasKey(entry.Reference))
        {
            value = null;
            return false;
        }

        if (hideBuiltins && IsBuiltin(entry.Reference))
        {
            value = null;
            return false;
        }

        value = store.dpxl((ScriptValue2)entry.Reference);
        return true;
	}

    private bool IsBuiltin(ScriptValue2 key)
    {
        // A missing table, or one that is not an ArrayObject, makes every name non-builtin, so
        // nothing is hidden.
        var builtins = store.dpxl((ScriptValue2)NameRegistry3.Builtin13) as ArrayObject;
        return builtins is not null && Checks.gaon(builtins.dpxl(key));
    }

    internal override void AssignName(
		CachedString fragment,
		bool failOnError = false)
        => store.fknk((ScriptValue2)fragment.Value,
			new ValueDescriptor(ScriptValue2.dpwy, failOnError ? (BindingFlags2)533 : (BindingFlags2)549));

	internal override void SetFlag(
		CachedString fragment,
		bool failOnError = true)
		=> ThrowHelper2.ThrowInvalidOperation(StringDecoder2.GetString(1579514637), null);

	internal override void Bind(
		CachedString fragment,
		ScriptValue2 value)
        => SetValue(fragment, value, false);

	internal override void SetValue(
		CachedString fragment,
		ScriptValue2 value,
		bool mustExist)
	{
		var name = new InternedText((string)fragment);

		// The existence check reads the raw store, so a hidden builtin still counts as existing.
		if (mustExist && !store.__ncf08ab43de7e412ee79116da(name))
        {
            ThrowHelper2.ThrowWithSuffix(Context3.fiuc(), (string)fragment);
        }

		store.fkng((ScriptValue2)name, value);
	}

	internal override void SetValue(
		DataValueBase.KeyEntry entry,
		ScriptValue2 value,
		bool mustExist)
	{
		if (mustExist && !store.__ncf08ab43de7e412ee79116da(entry.Reference))
		{
			ThrowHelper2.ThrowWithSuffix(Context3.fiuc(), (string)entry.Name);
		}

		store.fkng((ScriptValue2)entry.Reference, value);
	}

	internal override ScriptValue2 Lookup(
		CachedString fragment,
		bool required)
    {
		// The single & evaluates the lookup every time; it throws only when the name is absent and
		// required, otherwise whatever fknf wrote out is returned.
		if (
            !store.fknf((ScriptValue2)fragment.Value, out var value) 
            & required)
        {
            ThrowHelper2.ThrowWithSuffix(Context3.fiuc(), fragment.Value);
        }

        return value;
	}

	internal override bool Delete(
		CachedString fragment)
        => store.__n155dbc7e984e94610add201b((ScriptValue2)fragment.Value);

    internal override bool IsEmpty() => false;

	internal override bool IsReadOnly() => false;

	internal override ScriptValue2 GetNext()
        => false == hideBuiltins ? ScriptValue2.dpwy : store;

	internal override bool HasChildren()
        => store.fkmf is not null && store.fkmf.dehw() > 0;

    internal override string[] GetNames()
    {
        if (store is null)
        {
            return Array.Empty<string>();
        }

        // Capacity comes from the fkmf count, or 0 when fkmf is null.
        var result = new List<string>(store.fkmf?.dehw() ?? 0);

        foreach (var child in store.__n2af6b30bdeaef36e65c53ce0())
        {
            result.Add(child.Key.ToString());
        }

        return result.ToArray();
    }

    public override bool Equals(ScriptValue2? other)
		=> object.ReferenceEquals(store, other);
}
