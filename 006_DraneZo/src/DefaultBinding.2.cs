/*
 * Binds the Component type for scripting: it registers two method names taken from the string
 * table, reports Component as the target type and falls back to the object type.
 */
using System;

internal sealed class DefaultBinding : ScriptBase
{
    private static readonly Type boundType;

    static DefaultBinding() => boundType = typeof(Component);

    public override void RegisterNames()
    {
        Register(StringTable.GetString(-31143852), RegistrationKind.Method);
        Register(StringTable.GetString(-30565337), RegistrationKind.Method);
    }

    public override Type GetTargetType() => boundType;

    protected override Type GetFallbackType() => TypeCatalog.ObjectType;
}
