/*
 * Reports ThirdModel as model type and Provider.alqi as context type, and registers three keys at
 * high priority.
 */
using System;

internal sealed partial class WbqMapping : MappingBase
{
    static WbqMapping()
    {
        cxag = typeof(ThirdModel);
    }

    public override void RegisterDependencies()
    {
        // Unique to this mapping; the other two keys match HufMapping's.
        dgdm(RegistryKeys.cnja(1863014242), Priority.High);
        dgdm(RegistryKeys.cnja(1862544030), Priority.High);
        dgdm(RegistryKeys.cnja(1863014153), Priority.High);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetModelType()
    {
        return cxag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetContextType()
    {
        return Provider.alqi;
    }
}
