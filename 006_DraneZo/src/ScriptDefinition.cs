/*
 * Registers ScriptElement with the script layer as four string columns behind the shared
 * host-object proxy. DispatchCall handles one name that reads the element's text and one that
 * replaces it. Every other name goes to the base class.
 */
using System;

internal sealed class ScriptDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static ScriptDefinition()
    {
        modelType = typeof(ScriptElement);
    }
    public ScriptDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881744513), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881143530), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
    protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        var element = (ScriptElement)target.Unwrap();
        // The same two keys name the type-name members in ElementTypeDefinition and the string
        // value in RangeCellDefinition.
        if (name == StringTable.GetString(-880989996))
        {
            return FromString(element.GetText());
        }
        if (name == StringTable.GetString(-880990044))
        {
            // Needs one argument; returns undefined, not the new text.
            element.SetText(arguments[0].ToString());
            return CreateUndefined();
        }
        return base.DispatchCall(name, target, arguments);
    }
}
