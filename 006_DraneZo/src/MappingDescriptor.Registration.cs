internal sealed partial class MappingDescriptor : TypeRegistrationBase
{
    public MappingDescriptor()
    {
    }
    static MappingDescriptor()
    {
        // The static constructor sets mappingType once, before any instance or static member of
        // the class is used.
        mappingType = typeof(MappedElement);
    }
    public override void RegisterMappings()
    {
        // Two names are registered, both with RegistrationKind.Both.
        RegisterName(StringTable.Get(-880829839), RegistrationKind.Both);
        RegisterName(StringTable.Get(-881743377), RegistrationKind.Both);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType()
    {
        return mappingType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        // The base type comes from HostObjectBridge.
        return HostObjectBridge.objectType;
    }
}
