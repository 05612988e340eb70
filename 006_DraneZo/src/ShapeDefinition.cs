/*
 * Registers ShapeElement with the script layer as five string columns behind the shared
 * host-object proxy, with no member dispatch of its own.
 */
using System;

internal sealed class ShapeDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static ShapeDefinition()
    {
        modelType = typeof(ShapeElement);
    }
    public ShapeDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881155770), RegistrationKind.String);
        AddColumn(StringTable.GetString(-880878384), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881192857), RegistrationKind.String);
        // These two keys are registered by every column-defining class in this document.
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
}
