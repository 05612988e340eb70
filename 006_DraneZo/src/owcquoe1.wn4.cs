/// <summary>
/// Wraps a binding table with an owner, a dirty flag fixed at construction and a parent. Names are
/// read and written straight through the table.
/// </summary>
internal sealed class ValueStore
{
    private readonly ValueBase2 bindings;

    private System.Collections.Generic.List<string> keys;

    private OwnerRef2 owner;

    private bool dirty;

    private ArgumentNode parent;

    internal ValueStore(OwnerRef2 name, ValueBase2 dictionary, bool indirect)
    {
        SetOwner(name);
        bindings = dictionary;
        BindingScope scope = dictionary as BindingScope;
        // The parent is the scope's Table only when the table is a BindingScope. Otherwise it is
        // null.
        SetParent(scope == null ? null : scope.Table);
        SetDirty(indirect);
    }

    internal OwnerRef2 GetOwner()
    {
        return owner;
    }

    private void SetOwner(OwnerRef2 value)
    {
        owner = value;
    }

    internal bool IsDirty()
    {
        return dirty;
    }

    private void SetDirty(bool value)
    {
        dirty = value;
    }

    internal System.Collections.Generic.IList<string> GetKeys()
    {
        if (keys == null)
        {
            // The names are copied on the first call and cached. Bindings added later do not
            // appear in the list.
            keys = new System.Collections.Generic.List<string>(bindings.GetBindingNames());
        }

        return keys;
    }

    internal ArgumentNode GetParent()
    {
        return parent;
    }

    private void SetParent(ArgumentNode value)
    {
        parent = value;
    }

    public Value2 GetValue(string name)
    {
        var key = new ValueBase2.ReferenceKey(name);
        // The success result is ignored. The returned value is whatever TryResolve leaves in its
        // out parameter.
        bindings.TryResolve(key, true, out LayoutFlags2 _, out Value2 value);
        return value;
    }

    public void SetValue(string name, Value2 value)
    {
        // The name goes through an explicit conversion to AttributeName2 before the binding is
        // set.
        bindings.SetMutableBinding((AttributeName2)name, value, true);
    }
}
