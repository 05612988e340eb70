/*
 * Registers five read-write names for SettingsStore4 objects and reports
 * FieldKindRegistry.ElementType as their base type.
 */
using System;

internal sealed class NkeTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static NkeTypeBindings()
    {
        NkeTypeBindings.boundType = typeof(SettingsStore4);
    }

    public override void RegisterNkeProperties()
    {
        // The first three names appear in no other binding class here; the last two are the pair
        // that every TypeBindings class in this set registers.
        this.amip(StringDecoder2.GetString(1580457627), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580383375), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580650873), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return NkeTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
