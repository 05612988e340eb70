/*
 * Binds a descriptor provider to TargetRecord and registers two required entries by default; the
 * static constructor sets the type that GetTargetType later returns.
 */
using System;
using System.Text;

internal sealed partial class DescriptorProviderSettings : DescriptorProviderBase
{
    static DescriptorProviderSettings()
    {
        targetType = typeof(TargetRecord);
    }

    public override void RegisterDefaults()
    {
        // Both names come from resource lookup by numeric id, and each is marked Required.
        Register(ResourceLookup.GetString(319031021), RegistrationKind.Required);
        Register(ResourceLookup.GetString(319519492), RegistrationKind.Required);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type GetTargetType()
    {
        return targetType;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type GetReferenceType()
    {
        return ReferenceTypes.DescriptorProvider;
    }
}
