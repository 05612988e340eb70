internal sealed partial class DefaultBinding : PropertyBindingBase
{
    /// <summary>
    /// Registers two names, each decoded at run time from a numeric key, with both read and write
    /// access.
    /// </summary>
    public override void RegisterDefaultFlags()
    {
        Set(StringDecoder2.DecodeString(1580374556), AccessFlags.Read | AccessFlags.Write);
        Set(StringDecoder2.DecodeString(1580917849), AccessFlags.Read | AccessFlags.Write);
    }

    public override System.Type ComponentType()
    {
        return componentType;
    }

    protected override System.Type ParentType()
    {
        return FieldKindRegistry.ParentBindingType;
    }

    /// <summary>
    /// Sets the type that ComponentType reports to XmlNodeBuilder.
    /// </summary>
    static DefaultBinding()
    {
        componentType = typeof(XmlNodeBuilder);
    }
}
