/*
 * Registers two property names, each with arity 3, for the xio type stored in HelperType, and
 * reports RootObjectBinder.ObjectType as its base type.
 */
using System;
internal sealed partial class ProxyTypeRegistry : BaseMemberBinder
{
    static ProxyTypeRegistry()
    {
        HelperType = typeof(xio);
    }
    public override void RegisterProperties()
    {
        eqhv(StringTable.Lookup(-1427998037), (Arity)3);
        eqhv(StringTable.Lookup(-1427433465), (Arity)3);
    }
    public override Type GetTargetType()
    {
        return HelperType;
    }
    protected override Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}
