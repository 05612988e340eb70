/*
 * Registers ElementTypeModel with the script layer as eight string columns behind the shared
 * host-object proxy, and handles the type-name members itself. DispatchCall casts the target to
 * TypedElement and answers two getter names and two setter names. Every other name goes to the
 * base class.
 */
using System;

internal sealed class ElementTypeDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static ElementTypeDefinition()
    {
        modelType = typeof(ElementTypeModel);
    }
    public ElementTypeDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881566189), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881737857), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880884267), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881073038), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881738377), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881143530), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
    protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        var element = (TypedElement)target.Unwrap();
        // Either key reads the type name. The second key of each pair also names the text members
        // in ScriptDefinition and RangeCellDefinition.
        if (name == StringTable.GetString(-881565981) || name == StringTable.GetString(-880989996))
        {
            return FromString(element.GetTypeName());
        }
        if (name == StringTable.GetString(-881565961) || name == StringTable.GetString(-880990044))
        {
            // Needs at least one argument; the setter returns undefined rather than the new value.
            element.SetTypeName(arguments[0].ToString());
            return CreateUndefined();
        }
        return base.DispatchCall(name, target, arguments);
    }
}
