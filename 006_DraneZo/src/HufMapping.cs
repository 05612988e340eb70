/*
 * Reports SecondModel as the model type and Provider.alqi as the context type, and registers two
 * keys at high priority.
 */
using System;

internal sealed partial class HufMapping : MappingBase
{
    static HufMapping()
    {
        // Cached once at type initialization; GetModelType returns it.
        cwka = typeof(SecondModel);
    }

    public override void RegisterDependencies()
    {
        dgdm(RegistryKeys.cnja(1862544030), Priority.High);
        dgdm(RegistryKeys.cnja(1863014153), Priority.High);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetModelType()
    {
        return cwka;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetContextType()
    {
        return Provider.alqi;
    }
}
