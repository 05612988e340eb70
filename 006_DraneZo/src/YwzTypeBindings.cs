/*
 * Registers for VersionReader objects only the two read-write names that every TypeBindings class
 * here shares, and reports FieldKindRegistry.ElementType as their base type.
 */
using System;

internal sealed class YwzTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static YwzTypeBindings()
    {
        YwzTypeBindings.boundType = typeof(VersionReader);
    }

    public override void RegisterYwzProperties()
    {
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return YwzTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
