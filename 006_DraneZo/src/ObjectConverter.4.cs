/*
 * Gives every object one read-only script member and handles one method name by returning the
 * instance's ToScriptString result wrapped by CreateValue. Any other name throws
 * OperationException instead of reaching a base handler.
 */
using System;

internal sealed class ObjectConverter : FunctionBase
{
    private static readonly Type clrType;

    static ObjectConverter()
    {
        clrType = typeof(object);
    }

    public override void Register()
    {
        RegisterMember(StringTable.GetString(-320150436), AccessLevel.Read);
    }

    public override Type ClrType
    {
        get { return clrType; }
    }

    protected override ScriptValue InvokeMethod(string name, ScriptValue instance, ScriptValue[] args)
    {
        ScriptObject target = (ScriptObject)instance.GetValue();
        if (name == StringTable.GetString(-320841938))
        {
            return CreateValue(target.ToScriptString());
        }
        throw new OperationException(StringTable.GetString(-320842734));
    }
}
