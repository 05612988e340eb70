/*
 * Describes the ModelType type. Configure registers two read-write fields, the same names as the
 * last two in CompositeTypeDescriptor. ModelType returns the cached type and ProviderType returns
 * TypeProvider.aufz.
 */
using System;

internal sealed class ModelTypeDescriptor : ModelTypeDescriptorBase
{
    private static readonly System.Type modelType;

    static ModelTypeDescriptor()
    {
        modelType = typeof(ModelType);
    }

    public override void Configure()
    {
        efjb(urk.feam(2090403584), FieldKind.ReadWrite);
        efjb(urk.feam(2089888158), FieldKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ModelType()
    {
        return modelType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ProviderType()
    {
        return TypeProvider.aufz;
    }
}
