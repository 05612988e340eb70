/*
 * Registers three read-write event names for EventTargetBinding on
 * FunctionRegistry.BaseObjectType; the second and third share their ids with the last two in
 * ElementEventBinder.
 */
using System;
using System.Text;

internal sealed partial class EventBinder : TypeRegistrationBase
{
    static EventBinder()
    {
        bindingType = typeof(EventTargetBinding);
    }
    public override void RegisterEventNames()
    {
        Register(StringTable.GetString(-74585420), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-74710698), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-75355184), RegistrationKind.ReadWrite);
    }
    public override Type GetBindingType()
    {
        return bindingType;
    }
    protected override Type GetHostType()
    {
        return FunctionRegistry.BaseObjectType;
    }
}
