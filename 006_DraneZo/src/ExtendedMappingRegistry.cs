internal sealed partial class ExtendedMappingRegistry : PropertyBindingBase
{
    /// <summary>
    /// The component type is fixed once per process and returned unchanged by ComponentType.
    /// </summary>
    static ExtendedMappingRegistry()
    {
        ExtendedMappingRegistry.componentType = typeof(NoDefaults);
    }

    /// <summary>
    /// Registers seven keys, each as read-write; the last two are the same keys MappingRegistry
    /// registers.
    /// </summary>
    public override void RegisterExtendedMappings()
    {
        this.Set(StringDecoder2.GetString(1580719473), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580918510), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580434782), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580918527), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580248164), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType()
    {
        return ExtendedMappingRegistry.componentType;
    }

    /// <summary>
    /// Shares FieldKindRegistry.BaseType as its parent with MappingRegistry.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ParentType()
    {
        return FieldKindRegistry.BaseType;
    }
}
