/*
 * Registers five read-write names for ConfigSection objects, three of its own followed by the pair
 * every TypeBindings class here registers, and reports FieldKindRegistry.ElementType as the base
 * type.
 */
using System;

internal sealed class YseTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static YseTypeBindings()
    {
        YseTypeBindings.boundType = typeof(ConfigSection);
    }

    public override void RegisterYseProperties()
    {
        this.amip(StringDecoder2.GetString(1580918459), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1581033310), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1581030613), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return YseTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
