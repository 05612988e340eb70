internal sealed partial class EmptyRegistry : EmptyRegistryBase
{
    static EmptyRegistry()
    {
        emptyRecordType = typeof(EmptyRecordType);
    }

    /// <summary>
    /// Declares no fields, so the empty record type has no definitions.
    /// </summary>
    public override void RegisterDefinitions()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ModelType()
    {
        return emptyRecordType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ContextType()
    {
        return TypeCatalog.DefaultContextType;
    }
}
