/*
 * A property binding for KeyedTask that registers four encoded property names with access flags 3
 * and reports FieldKindRegistry.BaseType as its parent type.
 */
using System;

internal sealed partial class WidgetDescriptor : PropertyBindingBase
{
    static WidgetDescriptor()
    {
        widgetType = typeof(KeyedTask);
    }

    public override void RegisterProperties()
    {
        // Registration happens in RegisterProperties, not in the static constructor, so the names
        // are added only when that method is called.
        Set(StringDecoder2.GetString(1580719473), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580248164), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580374556), (AccessFlags)3);
        Set(StringDecoder2.GetString(1580917849), (AccessFlags)3);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type ComponentType()
    {
        return widgetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ParentType()
    {
        return FieldKindRegistry.BaseType;
    }
}
