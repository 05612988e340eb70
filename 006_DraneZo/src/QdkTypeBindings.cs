/*
 * Registers three read-write names for PlaceholderElement3 objects, one of its own followed by the
 * pair every TypeBindings class here registers, and reports FieldKindRegistry.ElementType as the
 * base type.
 */
using System;

internal sealed class QdkTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static QdkTypeBindings()
    {
        QdkTypeBindings.boundType = typeof(PlaceholderElement3);
    }

    public override void RegisterQdkProperties()
    {
        this.amip(StringDecoder2.GetString(1580704294), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return QdkTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
