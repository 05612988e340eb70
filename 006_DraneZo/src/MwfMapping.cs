/*
 * Reports FirstModel as model type and Provider.alqi as context type, and registers three keys at
 * high priority.
 */
using System;

internal sealed partial class MwfMapping : MappingBase
{
    static MwfMapping()
    {
        cwji = typeof(FirstModel);
    }

    public override void RegisterDependencies()
    {
        // Only this mapping registers this key; the next two also appear in HufMapping and
        // WbqMapping.
        dgdm(RegistryKeys.cnja(1862375798), Priority.High);
        dgdm(RegistryKeys.cnja(1862544030), Priority.High);
        dgdm(RegistryKeys.cnja(1863014153), Priority.High);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetModelType()
    {
        return cwji;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetContextType()
    {
        return Provider.alqi;
    }
}
