/*
 * Registers five read-write names for BulletArea objects and reports FieldKindRegistry.ElementType
 * as their base type.
 */
using System;

internal sealed class ObjectTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static ObjectTypeBindings()
    {
        ObjectTypeBindings.boundType = typeof(BulletArea);
    }

    public override void RegisterObjectProperties()
    {
        // The third name is also registered by XgxTypeBindings, and the last two are the pair that
        // every TypeBindings class in this set registers.
        this.amip(StringDecoder2.GetString(1580917013), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580671371), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580717151), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return ObjectTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
