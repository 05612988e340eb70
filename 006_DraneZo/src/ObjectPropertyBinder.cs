/*
 * Binds the BoundObject type to four read-write names and routes Invoke calls on its instances by
 * name.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class ObjectPropertyBinder : PropertyBinderBase
{
    static ObjectPropertyBinder() {
        adob = typeof(BoundObject);
    }
    public override void RegisterFunctions() {
        asnq(ResourceStrings.zpf(1901498695), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901918798), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901249376), MappingKind.ReadWrite);
        asnq(ResourceStrings.zpf(1901695201), MappingKind.ReadWrite);
    }
    [SpecialName]
    public override Type ItemType() {
        return adob;
    }
    [SpecialName]
    protected override Type ResultType() {
        return DefaultTypeHolder.dquq;
    }
    protected override ValueBase Invoke(string name, ValueBase target, ValueBase[] args) {
        BoundObject bound = (BoundObject)target.__n0cdc06e5e874f5df8c47a5b5();
        // Read names return a wrapped value at once and never reach base.Invoke.
        if (name == ResourceStrings.zpf(1901498711) || name == ResourceStrings.zpf(1901996338))
        {
            return arbj(bound.fhxf());
        }
        if (name == ResourceStrings.zpf(1901498687))
        {
            return arbg(bound.fhxh());
        }
        if (name == ResourceStrings.zpf(1901498651))
        {
            return arbg(bound.fhxj());
        }
        // Write names apply args[0] to the bound object first, then fall through to base.Invoke
        // with the same name, target and arguments; an unknown name throws before any change is
        // made.
        if (name == ResourceStrings.zpf(1901498667) || name == ResourceStrings.zpf(1901996290))
        {
            bound.fhxg(args[0].__n9a8540bb40f41f75f77d319c());
        }
        else if (name == ResourceStrings.zpf(1901498637))
        {
            // The argument's ToString() text is passed, whatever kind of value it holds.
            bound.fhxi(args[0].ToString());
        }
        else if (name == ResourceStrings.zpf(1901498605))
        {
            bound.fhxk(args[0].ToString());
        }
        else
        {
            throw new UnsupportedException(ResourceStrings.zpf(1901498623));
        }
        return base.Invoke(name, target, args);
    }
}
