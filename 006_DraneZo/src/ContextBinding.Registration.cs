internal sealed partial class ContextBinding : TypeRegistrationBase
{
    static ContextBinding()
    {
        // Sets the static type that ManagedType reports. It runs once, before any instance or
        // static member is used.
        ScriptType = typeof(ContextObject);
    }

    public override void RegisterDefaults()
    {
        RegisterMember(StringTable.Get(-75355072), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74890011), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-74710698), RegistrationKind.Method);
        RegisterMember(StringTable.Get(-75355184), RegistrationKind.Method);
    }

    public override System.Type ManagedType()
    {
        return ScriptType;
    }

    protected override System.Type ProxyType()
    {
        return FunctionRegistry.DefaultProxyType;
    }

    protected override ScriptValue DispatchCall(string name, ScriptValue context, ScriptValue[] args)
    {
        ContextObject target = (ContextObject)context.GetValue();

        // Names are compared by string equality in order, and the first match decides. A name that
        // matches neither string falls through to the base dispatcher.
        if (name == StringTable.Get(-74531184))
        {
            return CreateValue(target.Query());
        }
        else if (name == StringTable.Get(-74531200))
        {
            // Only the first argument is read, as text via ToString. The call returns undefined
            // rather than any result of Apply.
            target.Apply(args[0].ToString());
            return CreateUndefined();
        }
        return base.DispatchCall(name, context, args);
    }
}
