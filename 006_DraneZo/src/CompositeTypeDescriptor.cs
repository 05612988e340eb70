/*
 * Describes the ValueType model type. Configure registers three read-write fields by looked-up
 * name, ModelType returns the cached typeof(ValueType), and ProviderType returns
 * TypeProvider.aufz.
 */
using System;

internal sealed class CompositeTypeDescriptor : ModelTypeDescriptorBase
{
    private static readonly System.Type modelType;

    static CompositeTypeDescriptor()
    {
        modelType = typeof(ValueType);
    }

    public override void Configure()
    {
        // The last two names here are the same two that ModelTypeDescriptor registers.
        efjb(urk.feam(2090634273), FieldKind.ReadWrite);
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
