/*
 * Registers three read-write names for the MappedObject type, which the static constructor caches
 * for ItemType; ResultType returns DefaultTypeHolder.dquq.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class TypeBindingRegistry : RegistrarBase
{
    static TypeBindingRegistry() {
        abgg = typeof(MappedObject);
    }
    public override void RegisterFunctions() {
        asnq(ResourceStrings.zpf(1901987437), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901918798), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901249376), MappingKind.ReadWrite);
    }
    [SpecialName]
    public override Type ItemType() {
        return abgg;
    }
    [SpecialName]
    protected override Type ResultType() {
        return DefaultTypeHolder.dquq;
    }
}
