/// <summary>
/// Describes a configurable, non-data property that forwards to a keyed registry under a fixed
/// name. GetPrimary and GetSecondary each build their accessor on the first call and reuse it
/// afterwards. Reading looks up the binding by key and returns its Font value, or Undefined when
/// the lookup fails. Writing stores the new value under the key's name, passing true. Neither
/// accessor uses the receiver it is given.
/// </summary>
internal sealed class SyncedBinding : ValueDescriptor {
    readonly KeyedRegistry2 registry;
    readonly Context6 context;
    readonly DataValueBase.KeyEntry key;
    TransformedNode getter;
    SetterAccessor setter;

    public SyncedBinding(KeyedRegistry2 registry, Context6 context, string name)
    : base(null, BindingFlags2.Configurable)
    {
        flags |= BindingFlags2.NonData;
        this.registry = registry;
        this.context = context;
        key = new DataValueBase.KeyEntry(name);
    }

    internal override ScriptValue2 GetPrimary()
    {
        if (getter == null)
            getter = new TransformedNode(context, ReadValue);
        return getter;
    }

    internal override ScriptValue2 GetSecondary()
    {
        if (setter == null)
            setter = new SetterAccessor(context, WriteValue);
        return setter;
    }

    ScriptValue2 ReadValue(ScriptValue2 thisValue)
    {
        SyncedBinding self = this;
        TextState3 binding;
        ScriptValue2 result;

        if (!self.registry.TryGetBinding(self.key, false, out binding, out result)) {
            return ScriptValue2.Undefined;
        }
        TextState3 found = binding;

        ScriptValue2 value = found.Font;
        return value;
    }

    void WriteValue(ScriptValue2 thisValue, ScriptValue2 value)
    {
        SyncedBinding self = this;

        KeyedRegistry2 target = self.registry;
        CachedString name = self.key.Name;
        ScriptValue2 newValue = value;

        target.SetBinding(name, newValue, true);
    }
}
