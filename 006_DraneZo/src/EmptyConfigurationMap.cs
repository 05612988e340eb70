/*
 * Describes EmptyConfigurationTarget to the script-object binder without registering any members;
 * the static constructor sets the static targetType.
 */
using System;

internal sealed partial class EmptyConfigurationMap : BindingBase
{
    static EmptyConfigurationMap()
    {
        targetType = typeof(EmptyConfigurationTarget);
    }

    public override void RegisterMembers()
    {
    }

    public override Type TargetType
    {
        get { return targetType; }
    }

    protected override Type BinderType
    {
        get { return ScriptObjectBinder.ObjectType; }
    }
}
