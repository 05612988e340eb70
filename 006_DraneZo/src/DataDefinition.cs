/*
 * Registers the DataElement model with the script layer as six string columns, behind the shared
 * host-object proxy type. The static constructor stores the model type once in a static field.
 */
using System;

internal sealed class DataDefinition : TypeRegistrationBase
{
    private static readonly Type modelType;

    static DataDefinition()
    {
        modelType = typeof(DataElement);
    }
    public DataDefinition()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-881662546), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881838777), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881076787), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881744487), RegistrationKind.String);
        // These last two column keys are registered by every RegisterColumns in this document.
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
    }
    public override Type GetModelType() => modelType;
    protected override Type GetProxyType() => HostObjectBridge.objectType;
}
