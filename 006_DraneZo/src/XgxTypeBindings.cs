/*
 * Registers thirteen read-write names for SettingsRecord2 objects and reports
 * FieldKindRegistry.ElementType as their base type.
 */
using System;

internal sealed class XgxTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static XgxTypeBindings()
    {
        XgxTypeBindings.boundType = typeof(SettingsRecord2);
    }

    public override void RegisterXgxProperties()
    {
        // The shared pair sits eleventh and twelfth here rather than last, with one more name
        // after it; the seventh name is also registered by ObjectTypeBindings.
        this.amip(StringDecoder2.GetString(1580918863), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918807), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918817), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580691522), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918985), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918996), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580717151), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580919018), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580697638), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580919035), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580412059), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return XgxTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
