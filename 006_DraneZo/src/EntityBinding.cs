/*
 * Binds the Entity type for scripting: RegisterNames adds seven method names from the string
 * table, the last two the same keys the Component binding uses, and DispatchCommand answers two
 * commands itself before handing the rest to the base class.
 */
using System;

internal sealed class EntityBinding : ScriptBase
{
    private static readonly Type boundType;

    static EntityBinding() => boundType = typeof(Entity);

    public override void RegisterNames()
    {
        Register(StringTable.GetString(-30319146), RegistrationKind.Method);
        Register(StringTable.GetString(-31070482), RegistrationKind.Method);
        Register(StringTable.GetString(-31368723), RegistrationKind.Method);
        Register(StringTable.GetString(-31073921), RegistrationKind.Method);
        Register(StringTable.GetString(-30567531), RegistrationKind.Method);
        Register(StringTable.GetString(-31143852), RegistrationKind.Method);
        Register(StringTable.GetString(-30565337), RegistrationKind.Method);
    }

    public override Type GetTargetType() => boundType;

    protected override Type GetFallbackType() => TypeCatalog.ObjectType;

    protected override ResultValue DispatchCommand(string command, ResultValue target, ResultValue[] arguments)
    {
        // A target that does not wrap an Entity makes this cast throw.
        var entity = (Entity)target.GetValue();

        if (command == StringTable.GetString(-30320090))
            return CreateResult(entity.GetText());

        if (command == StringTable.GetString(-30320070))
        {
            // Only the first argument is read, converted with ToString; an empty arguments array
            // throws here.
            entity.SetText(arguments[0].ToString());

            return CreateEmptyResult();
        }

        // Every other command is left to the base dispatcher.
        return base.DispatchCommand(command, target, arguments);
    }
}
