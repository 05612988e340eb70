/*
 * Binds PxzObject with four read-write members and routes method calls by name. Two names read the
 * object's value, two others replace it with the first argument's string form and return
 * undefined, and any other name goes to RegistrationBase.
 */
using System;

internal sealed class PxzBinder : RegistrationBase
{
    private static readonly Type clrType;

    static PxzBinder()
    {
        clrType = typeof(PxzObject);
    }

    public override void Register()
    {
        RegisterMember(StringTable.GetString(-320842598), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
        RegisterMember(StringTable.GetString(-319895551), AccessLevel.ReadWrite);
    }

    public override Type ClrType
    {
        get { return clrType; }
    }

    protected override Type BaseType
    {
        get { return HostObjectBinding.hdkType; }
    }

    protected override ScriptValue InvokeMethod(string name, ScriptValue instance, ScriptValue[] args)
    {
        PxzObject target = (PxzObject)instance.GetValue();
        if (name == StringTable.GetString(-320842582) || name == StringTable.GetString(-320249981))
        {
            return CreateValue(target.GetValue());
        }
        if (name == StringTable.GetString(-320842682) || name == StringTable.GetString(-320249965))
        {
            // The setter names need at least one argument; args[0] on an empty array throws
            // IndexOutOfRangeException.
            target.SetValue(args[0].ToString());
            return CreateUndefined();
        }
        return base.InvokeMethod(name, instance, args);
    }
}
