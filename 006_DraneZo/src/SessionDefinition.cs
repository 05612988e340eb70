/*
 * Registers SessionElement with the script layer as six string columns behind the shared
 * host-object proxy. Its DispatchCall only renames members: two specific names get a fixed suffix
 * appended before the base class handles the call. Every other name passes through unchanged.
 */
using System;

internal sealed class SessionDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static SessionDefinition()
    {
        modelType = typeof(SessionElement);
    }
    public SessionDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881322667), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881739438), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881739482), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743363), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
    protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        // Only these two exact names are changed. The base dispatch then looks up the suffixed
        // name, not the one script used.
        if (name == StringTable.GetString(-881567117) || name == StringTable.GetString(-881567165))
        {
            name += StringTable.GetString(-881567149);
        }
        return base.DispatchCall(name, target, arguments);
    }
}
