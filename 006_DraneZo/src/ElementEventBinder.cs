/*
 * Registers seven event names, each as read-write, for the element binding type set in the static
 * constructor, hosted on FunctionRegistry.BaseObjectType. The last two ids are also registered by
 * EventBinder.
 */
using System;
using System.Text;

internal sealed partial class ElementEventBinder : TypeRegistrationBase
{
    static ElementEventBinder()
    {
        // Assigned once, before any instance or static member of this class is used.
        bindingType = typeof(ElementBinding);
    }
    public override void RegisterEventNames()
    {
        Register(StringTable.GetString(-74894089), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-75354844), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-74626393), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-75354793), RegistrationKind.ReadWrite);
        Register(StringTable.GetString(-74874223), RegistrationKind.ReadWrite);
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
