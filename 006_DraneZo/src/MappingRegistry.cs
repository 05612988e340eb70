internal sealed partial class MappingRegistry : PropertyBindingBase
{
    /// <summary>
    /// Fixes the component type once, for ComponentType to return.
    /// </summary>
    static MappingRegistry()
    {
        MappingRegistry.componentType = typeof(DefaultHandler2);
    }

    /// <summary>
    /// Registers three keys, each read-write; two of them also appear in ExtendedMappingRegistry.
    /// </summary>
    public override void RegisterMappings()
    {
        this.Set(StringDecoder2.GetString(1580670957), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        this.Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType()
    {
        return MappingRegistry.componentType;
    }

    /// <summary>
    /// Uses the same parent type as ExtendedMappingRegistry.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ParentType()
    {
        return FieldKindRegistry.BaseType;
    }
}
