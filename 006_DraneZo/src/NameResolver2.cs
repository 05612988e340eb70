/// <summary>
/// Wraps a DataValueBase source together with an owner and a resolved flag that are fixed at
/// construction. When the source is a SymbolFilter its store becomes the scope, and otherwise the
/// scope is null. GetNames copies the source's names into a list on the first call and returns that
/// same list afterwards, so later changes to the source are not reflected and edits to the list
/// persist. Lookup queries the source with a KeyEntry and discards the TextState3 output. Bind
/// converts the name to CachedString before storing the value.
/// </summary>
internal sealed class NameResolver2
{
    private readonly DataValueBase source;

    private System.Collections.Generic.List<string> names;

    private ScopeOwner owner;

    private bool resolved;

    private ArrayObject scope;

    internal NameResolver2(ScopeOwner owner, DataValueBase source, bool resolved)
    {
        SetOwner(owner);
        this.source = source;
        SymbolFilter filter = source as SymbolFilter;
        ArrayObject store;
        if (filter != null)
        {
            store = filter.store;
        }
        else
        {
            store = null;
        }
        SetScope(store);
        SetResolved(resolved);
    }

    internal ScopeOwner GetOwner()
    {
        return owner;
    }

    private void SetOwner(ScopeOwner value)
    {
        owner = value;
    }

    internal bool IsResolved()
    {
        return resolved;
    }

    private void SetResolved(bool value)
    {
        resolved = value;
    }

    internal System.Collections.Generic.IList<string> GetNames()
    {
        if (names == null)
        {
            names = new System.Collections.Generic.List<string>(source.GetNames());
        }
        return names;
    }

    internal ArrayObject GetScope()
    {
        return scope;
    }

    private void SetScope(ArrayObject value)
    {
        scope = value;
    }

    public ScriptValue2 Lookup(string name)
    {
        ScriptValue2 result;
        source.TryGetValue(new DataValueBase.KeyEntry(name), true, out TextState3 _, out result);
        return result;
    }

    public void Bind(string name, ScriptValue2 value)
    {
        source.SetValue((CachedString)name, value, true);
    }
}
