/// <summary>
/// Resolves registered names lazily. Register stores an expression and member name under a name,
/// and also adds that name to the base registry with an undefined value. Lookup and TryResolve
/// check the stored registrations first and read the member from the expression's summary on every
/// call, falling back to the base registry for any other key. GetPrevious yields undefined, and
/// IsEmpty reports true whatever has been registered.
/// </summary>
internal sealed class BindingRegistry : KeyedRegistry2
{
    private readonly TieredMap<BindingRegistry.Registration> registrations =
        new TieredMap<BindingRegistry.Registration>();

    internal BindingRegistry(Context6 context) : base(context, false)
    { }

    internal override ScriptValue2 GetPrevious() => ScriptValue2.Undefined;

    public void Register(string name, ExpressionBase2 expression, string memberName)
    {
        // Registering the same name again replaces the earlier expression and member name.
        registrations[name] = new Registration(expression, memberName);
        AddShared(name, true, ScriptValue2.Undefined);
    }

    internal override ScriptValue2 Lookup(CachedString key, bool flag)
    {
        Registration registration;
        if (registrations.TryGetValue(key, out registration))
            return registration.GetHandler().summary.Lookup(registration.GetName(), true);
        return base.Lookup(key, flag);
    }

    internal override bool TryResolve(DataValueBase.KeyEntry entry, bool flag, out TextState3 state, out ScriptValue2 value)
    {
        Registration registration;
        if (registrations.TryGetValue(entry.Name, out registration))
        {
            // The value is fetched here at resolve time; Register never captures it.
            value = registration.GetHandler().summary.Lookup(registration.GetName(), true);
            state = new TextState3(value, false, false, true);
            return true;
        }
        return base.TryResolve(entry, flag, out state, out value);
    }

    internal override bool IsEmpty() => true;

    private struct Registration
    {
        private ExpressionBase2 handler;
        private string name;
        public Registration(ExpressionBase2 expression, string memberName) : this()
        {
            SetHandler(expression);
            SetName(memberName);
        }

        public ExpressionBase2 GetHandler() => handler;

        private void SetHandler(ExpressionBase2 value) => handler = value;

        public string GetName() => name;

        private void SetName(string value) => name = value;
    }
}
