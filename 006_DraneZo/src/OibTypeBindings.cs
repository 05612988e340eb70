/*
 * Registers twelve read-write names for SettingsEntry objects and reports
 * FieldKindRegistry.ElementType as their base type. Unlike IcqTypeBindings, it overrides no
 * Create, so requests go to the base class.
 */
using System;

internal sealed class OibTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static OibTypeBindings()
    {
        OibTypeBindings.boundType = typeof(SettingsEntry);
    }

    public override void RegisterOibProperties()
    {
        // Of the first ten names, only the tenth also appears elsewhere, in JawTypeBindings; the
        // last two are the pair that every TypeBindings class in this set registers.
        this.amip(StringDecoder2.GetString(1580716898), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918360), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580674625), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918378), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918391), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918275), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918318), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918325), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918464), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918510), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return OibTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
