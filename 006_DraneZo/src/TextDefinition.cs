/*
 * Registers TextElement with the script layer as three string columns behind the shared
 * host-object proxy. It adds no member dispatch, so every call goes to the base class.
 */
using System;

internal sealed class TextDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static TextDefinition()
    {
        modelType = typeof(TextElement);
    }
    public TextDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881743581), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
}
