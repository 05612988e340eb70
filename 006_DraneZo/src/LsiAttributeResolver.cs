/*
 * Exposes the cxwa field of an lsi to a name-based resolver: one name returns cxwa through cqvo,
 * another assigns it, and other names go to the base resolver.
 */
using System;

/// <exclude/>
internal sealed partial class LsiAttributeResolver : MethodBinderBase
{
    /// <exclude/>
    static LsiAttributeResolver()
    {
        bapu = typeof(lsi);
    }

    /// <exclude/>
    public override void RegisterMappings()
    {
        acje(StringTable.ypf(1422489763), MappingKind.Property);
    }

    /// <exclude/>
    public override Type GetSourceType()
    {
        return bapu;
    }

    /// <exclude/>
    protected override ResultValue ResolveMember(string name, ResultValue target, ResultValue[] arguments)
    {
        lsi item = (lsi)target.adds();
        if (name == StringTable.ypf(1422489779))
        {
            return cqvo(item.cxwa);
        }
        else if (name == StringTable.ypf(1422489735))
        {
            // Needs at least one argument; after assigning, the call still falls through to the
            // base resolver.
            item.cxwa = arguments[0].ToString();
        }
        return base.ResolveMember(name, target, arguments);
    }
}
