internal sealed partial class TypeBindingDescriptor2 : PropertyBindingBase
{
    /// <summary>
    /// targetType is set once to ProviderDescriptor, which ComponentType returns.
    /// </summary>
    static TypeBindingDescriptor2()
    {
        targetType = typeof(ProviderDescriptor);
    }

    /// <summary>
    /// Registers three readable and writable names. The second and third use the same string keys
    /// as two of MemberAccessor's registrations.
    /// </summary>
    public override void RegisterMethods()
    {
        Set(StringDecoder2.GetString(1580921961), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
        Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ComponentType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ParentType()
    {
        return FieldKindRegistry.RootType;
    }
}
