using System;

/// <summary>
/// Exposes seven read-write properties and handles two methods itself before falling back to the
/// base dispatch.
/// </summary>
internal sealed class ScriptElementSchema : TypeRegistrationBase
{
    private static readonly Type targetType;

    static ScriptElementSchema()
    {
        targetType = typeof(uwh);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74623526), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74943696), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74627347), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75357064), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }
    public override Type TargetType()
    {
        return targetType;
    }
    protected override Type ContainerNamespace()
    {
        return FunctionRegistry.ebgj;
    }
    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
    {
        // The cast runs before any name check, so a target of another type throws even for names
        // the base would handle.
        uwh element = (uwh)target.abcg();
        if (name == StringTable.xmn(-74987799))
        {
            // This method returns the element's value wrapped for the script.
            return bmmu(element.fcda());
        }
        if (name == StringTable.xmn(-74988003))
        {
            // Only the first argument is read, as a string; extra arguments are ignored, and an
            // empty array throws.
            element.fcdb(arguments[0].ToString());
            // The setter returns the empty script value instead of a result.
            return bmmp();
        }
        return base.InvokeMethod(name, target, arguments);
    }
}
