/*
 * Registers four read-write names for ServiceRegistry objects, two of its own followed by the pair
 * every TypeBindings class here registers, and reports FieldKindRegistry.ElementType as the base
 * type.
 */
using System;

internal sealed class ValueTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static ValueTypeBindings()
    {
        ValueTypeBindings.boundType = typeof(ServiceRegistry);
    }

    public override void RegisterValueProperties()
    {
        this.amip(StringDecoder2.GetString(1580670927), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917871), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return ValueTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
