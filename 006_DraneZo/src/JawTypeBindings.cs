using System;

/// <summary>
/// Exposes seven read-write members of DefaultTemplate to scripts. ElementBase8's registry
/// (FieldKindRegistry.ElementType) is named as the base binding.
/// </summary>
internal sealed class JawTypeBindings : PropertyBindingBase
{
    private static readonly Type boundType;

    static JawTypeBindings()
    {
        JawTypeBindings.boundType = typeof(DefaultTemplate);
    }

    public override void RegisterJawProperties()
    {
        this.amip(StringDecoder2.GetString(1580719473), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918510), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580434782), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580918527), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580248164), AccessFlags.ReadWrite);
        this.amip(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        // The last two names appear at the end of every binding table in this folder.
        this.amip(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    public override Type GetBoundType()
    {
        return JawTypeBindings.boundType;
    }

    protected override Type GetBaseType()
    {
        return FieldKindRegistry.ElementType;
    }
}
