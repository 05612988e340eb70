/*
 * Registers two read-write names for RegistryTarget, which the static constructor caches for
 * ItemType; ResultType returns DefaultTypeHolder.dquq.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class DocumentTypeRegistry : RegistrarBase
{
    static DocumentTypeRegistry() {
        adis = typeof(RegistryTarget);
    }
    public override void RegisterFunctions() {
        asnq(ResourceStrings.zpf(1901918798), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901249376), MappingKind.ReadWrite);
    }
    [SpecialName]
    public override Type ItemType() {
        return adis;
    }
    [SpecialName]
    protected override Type ResultType() {
        return DefaultTypeHolder.dquq;
    }
}
